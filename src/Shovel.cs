/*
 * Swings at most every 0.4 s, sending Shovel damage to what lies within reach 2 at the screen
 * centre. Owning the shovel is one ammo, and a swing uses none.
 */
using UnityEngine;

public class Shovel : Weapon {
	
	public override void Fire() {
		if (fireDelay > 0 || Ammo <= 0)
			return;
		
		fireDelay = 0.4f;
		recoilOffset = Vector3.forward * 0.5f;
		Strike(DamageType.Shovel, 1, 2);
	}
}
