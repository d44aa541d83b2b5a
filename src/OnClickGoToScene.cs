/*
 * Resets the static stats that Player carries between levels to fresh-game values. After a short
 * delay, it starts the first level on a click or quits on Escape.
 */
using UnityEngine;

public class OnClickGoToScene : MonoBehaviour {
	public string firstSceneName = "Level1";
	public float clickDelay = 0.6f;
	
	// Use this for initialization
	void Start() {
		// Player.Awake reads these statics, so the first level starts with 4 health, one knife and
		// no bullets or shovel.
		Player.cachedHealth = 4;
		Player.cachedKnifeAmmo = 1;
		Player.cachedBulletAmmo = 0;
		Player.cachedShovelAmmo = 0;
	}
	
	// Update is called once per frame
	void Update() {
		// Input is ignored until clickDelay has run out.
		if (clickDelay > 0) {
			clickDelay -= Time.deltaTime;
		} else {
			if (Input.GetMouseButtonDown(0))
				Application.LoadLevel(firstSceneName);
			
			if (Input.GetKeyDown(KeyCode.Escape))
				Application.Quit();
		}
	}
}
