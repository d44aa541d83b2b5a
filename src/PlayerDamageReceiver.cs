/*
 * Applies any damage that is not knife damage to the player and flashes the red overlay. It then
 * spawns a flesh impact halfway between a point 0.5 ahead of this object and the hit position,
 * facing back along the shot.
 */
using UnityEngine;

public class PlayerDamageReceiver : MonoBehaviour {

	public Player player;
	public FadeRed fadeRed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Damage(DamageObject damageObject) {
		if (damageObject.damageType != DamageType.Knife) {
			player.Damage(damageObject.damage);
			fadeRed.Flash();
			EffectsController.CreateBulletImpact("Flesh", (transform.position + transform.forward * 0.5f + damageObject.position) / 2, -damageObject.velocity.normalized);
		}
	}	
}
