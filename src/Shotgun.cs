/*
 * Fires one bullet a shot, at most every 0.5 s. Each shot kicks the model down and sends Bullet
 * damage to what lies at the screen centre.
 */
using UnityEngine;

public class Shotgun : Weapon {
	
	public override void Fire() {
		if (fireDelay > 0 || Ammo <= 0)
			return;
		
		fireDelay = 0.5f;
		Ammo--;
		recoilOffset = Vector3.down;
		Strike(DamageType.Bullet, 2, 100);
	}
}
