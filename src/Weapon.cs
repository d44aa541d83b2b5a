/*
 * Base of the player's weapons: ammo, the delay before the next use, and a recoil offset that
 * eases the model back to the place it had at start. Each weapon fires in its own way.
 */
using UnityEngine;

public abstract class Weapon : MonoBehaviour {
	public int Ammo;
	public float fireDelay;
	public Vector3 normalLocalPos;
	public Vector3 recoilOffset;
	public Transform launchPoint;
	
	protected virtual void Awake() {
		normalLocalPos = transform.localPosition;
	}
	
	// Update is called once per frame
	protected virtual void Update() {
		fireDelay -= Time.deltaTime;
		transform.localPosition = normalLocalPos + recoilOffset;
		recoilOffset = Vector3.Lerp(recoilOffset, Vector3.zero, Time.deltaTime * 5);
	}
	
	public abstract void Fire();
	
	// Puts the model back in its place, with no recoil.
	public void Select() {
		recoilOffset = Vector3.zero;
		transform.localPosition = normalLocalPos;
	}
	
	// Sends damage to the first collider that a ray from the screen centre meets within reach.
	protected void Strike(DamageType damageType, int damage, float reach) {
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f));
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, reach)) {
			hit.collider.SendMessage("Damage", new DamageObject(damage, damageType, hit.point, ray.direction * 100), SendMessageOptions.DontRequireReceiver);
		}
	}
}
