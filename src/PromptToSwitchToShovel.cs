/*
 * Shows this prompt while the player owns a shovel. Once the shovel is wielded, a static flag
 * hides the prompt for good, in later scenes too.
 */
using UnityEngine;

public class PromptToSwitchToShovel : MonoBehaviour {
	
	private static bool hasSwitchedToShovel;
	
	// Update is called once per frame
	void Update(){
		if (!hasSwitchedToShovel) {
			if (Player.GetShovels() > 0) {
				GetComponent<Renderer>().enabled = true;
				if (Player.IsWieldingShovel()) {
					gameObject.SetActive(false);
					hasSwitchedToShovel = true;
				}
			} else {
				GetComponent<Renderer>().enabled = false;
			}
		} else {
			gameObject.SetActive(false);
		}
	}
}
