/*
 * Fills a progress bar over two seconds, then loads the scene named in the static nextSceneName,
 * which Player sets when leaving a level. Escape goes to the menu instead.
 */
using UnityEngine;

public class OnTimeGoToScene : MonoBehaviour {
	protected float counter;
	
	public static string nextSceneName = "Level1";
	public Transform progressBarBack;
	public Transform progressBarFront;
	public float maxWidth = 11.6f;
	protected bool loaded;
	
	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
		counter += Time.deltaTime;
		
		if (counter > 2) {
			counter = 2;
		}
		// The width grows linearly: at 1 s it is 11.6 * 1 / 2 = 5.8.
		progressBarFront.transform.localScale = new Vector3(maxWidth * counter / 2, progressBarFront.transform.localScale.y, 1);
		
		if (counter >= 2 && !loaded)
		{
			// The flag stops LoadLevel from being called again on every frame after the clamp.
			loaded = true;
			Application.LoadLevel(nextSceneName);
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("Menu");
	}
}
