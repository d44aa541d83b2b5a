/*
 * Builds a rack of 30 knife icons and, each frame, shows one icon per knife the player holds.
 */
using UnityEngine;

public class KnifeDisplay : MonoBehaviour {
	
	public GameObject prefab;
	protected GameObject[] items;
	
	// Use this for initialization
	void Start() {
		items = new GameObject[30];
		for (int i = 0; i < items.Length; i++) {
			int group = i / 12;
			// The 30 icons sit in rows of 12, giving rows of 12, 12 and 6, with rows 0.3 apart.
			// Collect caps knives at 30, so every knife has an icon.
			items[i] = Instantiate(prefab, transform.position - Vector3.right * 0.4f * (i % 12) + (Vector3.up + Vector3.forward * 0.1f) * group * 0.3f, Quaternion.identity) as GameObject;
			items[i].transform.parent = transform;
		}
	}
	
	// Update is called once per frame
	void Update() {
		int num = Player.GetKnives();
		for (int i = 0; i < items.Length; i++) {
			if (num > i)
				items[i].SetActive(true);
			else
				items[i].SetActive(false);
		}
	
	}
}
