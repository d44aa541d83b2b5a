/*
 * Builds a rack of 100 bullet icons under this object and, each frame, shows as many icons as the
 * player has bullets and hides the rest.
 */
using UnityEngine;

public class AmmoDisplay : MonoBehaviour {
	
	public GameObject prefab;
	protected GameObject[] items;
	
	// Use this for initialization
	void Start() {
		items = new GameObject[100];
		for (int i = 0; i < items.Length; i++) {
			int group = i / 12;
			// Rows of 12 run leftward, and each row is raised and pushed back. Icon 25 is row 2,
			// column 1: 0.4 left, 0.7 up and 0.07 forward. Collect caps bullets at 100, which
			// matches the icon count.
			items[i] = Instantiate(prefab, transform.position - Vector3.right * 0.4f * (i % 12) + (Vector3.up + Vector3.forward * 0.1f) * group * 0.35f, Quaternion.identity) as GameObject;
			items[i].transform.parent = transform;
			items[i].name += " " + i;
		}
	}
	
	// Update is called once per frame
	void Update() {
		int num = Player.GetBullets();
		for (int i = 0; i < items.Length; i++) {
			if (num > i)
				items[i].SetActive(true);
			else
				items[i].SetActive(false);
		}
	
	}
}
