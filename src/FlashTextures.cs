/*
 * Swaps the renderer between two materials about every 0.066 s, which is roughly 15 swaps a
 * second.
 */
using UnityEngine;

public class FlashTextures : MonoBehaviour {
	public Material material1, material2;
	protected float counter;
	protected int count;
	
	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
		
		counter += Time.deltaTime;
		if (counter > 0.066f) {
			// Subtracting keeps the leftover time, but at most one swap happens per frame.
			counter -= 0.066f;
			count++;
			if (count % 2 == 0) {
				GetComponent<Renderer>().material = material1;
			} else {
				GetComponent<Renderer>().material = material2;
			}
		}
	}
}
