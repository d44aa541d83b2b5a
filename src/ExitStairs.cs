/*
 * Hands itself to the player's Collect every frame the player stands within four units of it.
 */
using UnityEngine;

public class ExitStairs : Collectable {
	
	protected override void Awake() {
		base.Awake();
		// Set after base.Awake so this range replaces whatever the base class assigned.
		range = 4;
	}
	
	protected override void Update () {
		if (Vector3.Distance(transform.position, player.transform.position) < range) {
			player.Collect(this);
		}
	}
}
