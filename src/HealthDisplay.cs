/*
 * Writes the player's health as a whole percentage of max health.
 */
using UnityEngine;

public class HealthDisplay : MonoBehaviour {
	public TextMesh healthText;
	
	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update () {
		// The cast truncates: 4 of 10 gives 40%, and 3 of 7 gives 42%.
		int health = (int)(100 * ((float)Player.GetHealth() / Player.GetMaxHealth()));
		healthText.text = health + "%";
	}
}
