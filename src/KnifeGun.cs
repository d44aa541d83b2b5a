/*
 * Throws one knife every 0.3 s while ammo lasts. Each throw kicks the weapon model down, and the
 * model eases back afterwards.
 */
using UnityEngine;

public class KnifeGun : Weapon {
	
	
	
	
	
	// Update is called once per frame
	protected override void Update() {
		fireDelay -= Time.deltaTime;
		transform.localPosition = normalLocalPos + recoilOffset;
		if (Ammo > 0) {
			// Recoil only recovers while ammo remains, so after the last knife the model stays
			// lowered.
			recoilOffset = Vector3.Lerp(recoilOffset, Vector3.zero, Time.deltaTime * 5);
		}
	}
	
	public override void Fire() {
		if (fireDelay > 0 || Ammo <= 0)
			return;
		
		fireDelay = 0.3f;
		Ammo--;
		recoilOffset = Vector3.down * 2;
		// The launch velocity is 25 along the camera's view direction plus 6 upward.
		ProjectileController.LaunchKnife(launchPoint.position, Camera.main.transform.forward * 25 + Vector3.up * 6);
		Sound.PlaySoundEffectAt(Sound.instance.knifeThrow, transform.position, 0.45f);
				
	}
	
}
