/*
 * Drives the screen overlay for hits and for death. Flash gives a short red fade, while DeathFade
 * starts a black fade that keeps rising and overrides any flash.
 */
using UnityEngine;

public class FadeRed : MonoBehaviour {
	float counter;
	public float deathFadeAmount;
	bool deathFading;
	
	// Use this for initialization
	void Start() {
		GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update() {
		if (deathFading) {
			
			// This rises by 0.5 a second and never stops. Player reads it: the view sinks until
			// 0.3 (0.6 s), and the scene changes at 0.6 or 1.
			deathFadeAmount += Time.deltaTime / 2;
			GetComponent<Renderer>().enabled = true;
			GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0, 0, 0, deathFadeAmount));
		} else if (counter > 0) {
			counter -= Time.deltaTime;
			
			// Flash sets alpha to 0.7, but from the next frame alpha is counter / 0.8. It starts
			// near 0.31 and reaches 0 after 0.25 s.
			GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 0, 0, counter / 0.8f));
			
			if (counter <= 0) {
				GetComponent<Renderer>().enabled = false;
			}
		}
	}
	
	public void Flash() {
		GetComponent<Renderer>().enabled = true;
		counter = 0.25f;
		GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 0, 0, 0.7f));
	}
	
	internal void DeathFade() {
		deathFading = true;
	}
}
