/*
 * Shows this prompt while the player has bullets. Once the shotgun slot, which IsWieldingPistol
 * checks, is wielded, a static flag hides the prompt for good.
 */
using UnityEngine;

public class PromptToSwitchWeapon : MonoBehaviour {
	
	private static bool hasSwitchedToPistol;
	
	// Update is called once per frame
	void Update() {
		if (!hasSwitchedToPistol) {
			if (Player.GetBullets() > 0) {
				GetComponent<Renderer>().enabled = true;
				if (Player.IsWieldingPistol()) {
					gameObject.SetActive(false);
					hasSwitchedToPistol = true;
				}
			} else {
				GetComponent<Renderer>().enabled = false;
			}
		} else {
			gameObject.SetActive(false);
		}
	}
}
