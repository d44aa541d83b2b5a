/*
 * Places impact effects: the one in impacts whose name is the type asked for, at the hit, facing
 * the given direction.
 */
using UnityEngine;

public class EffectsController : MonoBehaviour {
	public static EffectsController instance;
	public GameObject[] impacts;
	
	void Awake() {
		instance = this;
	}
	
	public static void CreateBulletImpact(string type, Vector3 position, Vector3 direction) {
		foreach (GameObject impact in instance.impacts) {
			if (impact.name == type)
				Instantiate(impact, position, Quaternion.LookRotation(direction));
		}
	}
}
