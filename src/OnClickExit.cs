/*
 * Quits the application on a left click or Escape, but only once the first half second in the
 * scene has passed.
 */
using UnityEngine;

public class OnClickExit : MonoBehaviour {
	protected float delay = 0.5f;
	
	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
		delay -= Time.deltaTime;
		if (delay < 0) {
			if (Input.GetMouseButtonDown(0))
				Application.Quit();
			
			if (Input.GetKeyDown(KeyCode.Escape))
				Application.Quit();
		}
	}
}
