/*
 * Flies the thrown knives under gravity. Where a knife's path meets a collider, it sends Knife
 * damage there and is removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileController : MonoBehaviour {
	public static ProjectileController instance;
	public GameObject knife;
	protected List<GameObject> knives = new List<GameObject>();
	protected List<Vector3> velocities = new List<Vector3>();
	
	void Awake() {
		instance = this;
	}
	
	public static void LaunchKnife(Vector3 position, Vector3 velocity) {
		instance.knives.Add(Instantiate(instance.knife, position, Quaternion.LookRotation(velocity)) as GameObject);
		instance.velocities.Add(velocity);
	}
	
	// Update is called once per frame
	void Update() {
		for (int i = knives.Count - 1; i >= 0; i--) {
			Vector3 step = velocities[i] * Time.deltaTime;
			velocities[i] += Vector3.down * 9.81f * Time.deltaTime;
			RaycastHit hit;
			if (Physics.Raycast(new Ray(knives[i].transform.position, step), out hit, step.magnitude)) {
				hit.collider.SendMessage("Damage", new DamageObject(2, DamageType.Knife, hit.point, velocities[i]), SendMessageOptions.DontRequireReceiver);
				Destroy(knives[i]);
				knives.RemoveAt(i);
				velocities.RemoveAt(i);
			} else {
				knives[i].transform.position += step;
			}
		}
	}
}
