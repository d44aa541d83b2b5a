/*
 * Fades a tinted overlay from opaque to clear over fadeTime. It starts faded in unless
 * startVisible is off, and Flash restarts the fade at full opacity.
 */
using UnityEngine;

public class FadeBlack : MonoBehaviour {
	public float counter;
	public float fadeTime = 0.9f;
	public Color color;
	public float deathFadeAmount;
	public bool startVisible = true;
	
	// Use this for initialization
	void Start() {
		if (!startVisible) {
			GetComponent<Renderer>().enabled = false;
		}
		else
			counter = fadeTime;
	}
	
	// Update is called once per frame
	void Update() {
		if (counter > 0) {
			counter -= Time.deltaTime;
			
			// Alpha is counter / fadeTime: with 0.9 s, 0.45 s left gives an alpha of 0.5.
			GetComponent<Renderer>().material.SetColor("_TintColor", new Color(color.r, color.g, color.b, counter / fadeTime));
			
			if (counter <= 0) {
				// The renderer is hidden when the fade ends, and Flash shows it again.
				GetComponent<Renderer>().enabled = false;
			}
		}
	}
	
	public void Flash() {
		GetComponent<Renderer>().enabled = true;
		counter = fadeTime;
		GetComponent<Renderer>().material.SetColor("_TintColor", new Color(color.r, color.g, color.b, 1));
	}
}
