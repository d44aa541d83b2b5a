/*
 * Holds the player's health, three weapons and their ammo. Awake reads these from static cached
 * values, and they are written back when an exit fade completes, so stats carry between levels
 * through GetPsyched. Each frame the player fires on left mouse, switches weapons by scroll or
 * number keys, and casts rays from the screen centre to awaken enemies and use nearby objects.
 * Damage lowers health, and IsDowned then drives a death fade through FadeRed, whose rising amount
 * decides when Menu loads. Collect applies pickups, and static getters expose state to the HUD
 * through instance.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	private int hitLayer, awakenLayer, useLayer;
	public Weapon shotgun;
	public Weapon knifeGun;
	public Weapon shovel;
	public Weapon activeWeapon;
	public FadeRed fadeRed;
	public Collider moveCollider;
	public static Player instance;
	private bool exiting;
	private string nextLevel;
	public int health = 10;
	public int maxHealth = 10;
	public int kills;
	
	public static int cachedHealth = 4;
	public static int cachedKnifeAmmo = 1;
	public static int cachedBulletAmmo = 0;
	public static int cachedShovelAmmo = 0;
	
	public Transform weaponTransform;
	
	private int currentWeaponNum;
	private float switchWeaponDelay;
	protected float awakenAngle;

	private void Awake() {
		instance = this;
		// These layers block the awaken rays. Only the distance to the first hit is used, to cap
		// the Activation ray.
		hitLayer = 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Usable") | 1 << LayerMask.NameToLayer("Nazi");
		awakenLayer = 1 << LayerMask.NameToLayer("Activation");
		useLayer = 1 << LayerMask.NameToLayer("Usable");
		Screen.lockCursor = true;
		knifeGun.gameObject.SetActive(false);
		shovel.gameObject.SetActive(false);
		// Restores stats saved by the previous level's exit, or the fresh-game values set by
		// OnClickGoToScene.
		knifeGun.Ammo = cachedKnifeAmmo;
		shotgun.Ammo = cachedBulletAmmo;
		shovel.Ammo = cachedShovelAmmo;
		health = cachedHealth;
		MathObnozo.SetupLookupTables();
	}
	
	public Vector3 GetVelocity() {
		return GetComponent<PlayerMover>().GetVelocity();
	}
	
	// Use this for initialization
	void Start() {
		// Picks the starting weapon by priority: bullets, then knives, then shovel, from the
		// cached counts. If none is above zero, activeWeapon stays as assigned in the scene.
		if (cachedBulletAmmo > 0) {
			SwitchWeapon(shotgun);
		} else if (cachedKnifeAmmo > 0) {
			TrySwitchKnife();
		} else if (cachedShovelAmmo > 0) {
			TrySwitchShovel();
		}
		
	}
	
	// Update is called once per frame
	void Update() {
		switchWeaponDelay -= Time.deltaTime;
		
		// Firing is blocked once downed or exiting, and the else branch runs the death or exit
		// fade each frame.
		if (!IsDowned && !exiting) {
			if (Input.GetMouseButton(0))
			{
				if (activeWeapon != null) {
					activeWeapon.Fire();
				}
			}
		} else {
			if (!exiting) {
				fadeRed.DeathFade();
				// The death fade rises 0.5 a second, so the view sinks and rolls for the first 0.6
				// s and Menu loads after 2 s.
				if (fadeRed.deathFadeAmount < 0.3f) {
					transform.Translate(Vector3.down * Time.deltaTime * 0.65f);
					transform.Rotate(Vector3.forward, 109.95575f * Time.deltaTime);
				}
				if (fadeRed.deathFadeAmount > 1)
					Application.LoadLevel("Menu");
				
				
			} else {
				fadeRed.DeathFade();
				// At 0.6, which is 1.2 s into the exit fade, stats are saved to the statics that
				// the next level's Awake reads.
				if (fadeRed.deathFadeAmount > 0.6f) {
					cachedHealth = health;
					cachedBulletAmmo = shotgun.Ammo;
					cachedKnifeAmmo = knifeGun.Ammo;
					cachedShovelAmmo = shovel.Ammo;
					if (nextLevel != "End") {
						Application.LoadLevel("GetPsyched");
						// OnTimeGoToScene loads this name after its two-second bar.
						OnTimeGoToScene.nextSceneName = nextLevel;
					} else {
						Application.LoadLevel("End");
					}
				}
			}
		}
		
		float scroll = Input.GetAxis("Mouse ScrollWheel");
		// Scroll switches are at least 0.2 s apart. TrySwitchWeapon moves currentWeaponNum even
		// when it fails, so up to three tries walk past empty weapons. For example, on the shotgun
		// with no knives, scrolling up fails at 1 and lands on the shovel at 2. Three failures
		// wrap back to the start.
		if (Mathf.Abs(scroll) > 0.01f && switchWeaponDelay <= 0) {
			switchWeaponDelay = 0.2f;
			if (scroll > 0) {
				bool switched = TrySwitchWeapon(1);
				if (!switched) switched = TrySwitchWeapon(1);
				if (!switched) switched = TrySwitchWeapon(1);
			} else {
				bool switched = TrySwitchWeapon(-1);
				if (!switched) switched = TrySwitchWeapon(-1);
				if (!switched) switched = TrySwitchWeapon(-1);
			}
		}
		
		// Escape flips the cursor lock and leaves for the menu.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Screen.lockCursor = !Screen.lockCursor;
			Application.LoadLevel("Menu");
		}
		
		if (Input.GetKeyDown(KeyCode.Alpha1)) {
			TrySwitchShotgun();
		}
		if (Input.GetKeyDown(KeyCode.Alpha2)) {
			TrySwitchKnife();
		}
		// Holding Left Alt and pressing Return fills all weapons and sets health to 10000.
		if (Input.GetKeyDown(KeyCode.Return) && Input.GetKey(KeyCode.LeftAlt)) {
			shovel.Ammo = 1;
			knifeGun.Ammo = 20;
			shotgun.Ammo = 30;
			health = 10000;
		}
		if (Input.GetKeyDown(KeyCode.Alpha3)) {
			TrySwitchShovel();
		}
		
		
		// In the editor only, F1 toggles between normal speed and one tenth speed.
		if (Application.isEditor && Input.GetKeyDown(KeyCode.F1)) {
			if (Time.timeScale > 0.9f)
				Time.timeScale = 0.1f;
			else
				Time.timeScale = 1;
		}
		
		// Both ray checks run every frame, even when downed or exiting.
		AwakenNazis();
		UseObjects();
	}
	
	protected bool TrySwitchWeapon(int direction) {
		// The index wraps through 0 shotgun, 1 knife and 2 shovel. The Try methods set it again on
		// success.
		currentWeaponNum += direction;
		if (currentWeaponNum < 0)
			currentWeaponNum = 2;
		else if (currentWeaponNum > 2)
			currentWeaponNum = 0;
		
		switch (currentWeaponNum) {
		case 0:
			return TrySwitchShotgun();
			
		case 1:
			return TrySwitchKnife();
			
		case 2:
			return TrySwitchShovel();
			
		default:
			return false;
		}
	}
	
	protected bool TrySwitchShotgun() {
		if (shotgun.Ammo > 0) {
			currentWeaponNum = 0;
			SwitchWeapon(shotgun);
			return true;
		} else {
			return false;
		}
	}
	
	protected bool TrySwitchKnife() {
		if (knifeGun.Ammo > 0) {
			currentWeaponNum = 1;
			SwitchWeapon(knifeGun);
			return true;
		} else
			return false;
	}
	
	protected bool TrySwitchShovel() {
		if (shovel.Ammo > 0) {
			currentWeaponNum = 2;
			SwitchWeapon(shovel);
			return true;
		} else {
			return false;
		}
	}
	
	private void UseObjects() {
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f));
		float worldHitDistance = 100;
		// The Ground hit distance stops use through walls. Use reach is the nearer of that
		// distance and 2 units.
		if (Physics.Raycast(ray, out hit, 100, 1 << LayerMask.NameToLayer("Ground"))) {
			worldHitDistance = hit.distance;
		}
		if (Physics.Raycast(ray, out hit, Mathf.Min(worldHitDistance, 2), useLayer)) {
			// Any collider on the Usable layer must handle a Use message.
			hit.collider.SendMessage("Use");
		}
	}
	
	private void AwakenNazis() {
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f));
		// The ray is flattened to horizontal, so it scans at camera height whatever the camera's
		// pitch.
		Vector3 forward = ray.direction;
		forward.y = 0;
		ray.direction = forward;
		float worldHitDistance = 100;
		if (Physics.Raycast(ray, out hit, 100, hitLayer)) {
			worldHitDistance = hit.distance;
		}
		if (Physics.Raycast(ray, out hit, worldHitDistance, awakenLayer)) {
			hit.collider.SendMessage("PlayerMovesOver");
		}
		
		// A second ray sweeps around the player, and its angle advances by 8 per second. The
		// circle's y becomes z so the ray lies in the horizontal plane.
		awakenAngle += Time.deltaTime * 8;
		forward = MathObnozo.Point2OnCircle(awakenAngle, 1f);
		forward.z = forward.y;
		forward.y = 0;
		ray.direction = forward;
		worldHitDistance = 100;
		if (Physics.Raycast(ray, out hit, 100, hitLayer)) {
			worldHitDistance = hit.distance;
		}
		if (Physics.Raycast(ray, out hit, worldHitDistance, awakenLayer)) {
			hit.collider.SendMessage("PlayerMovesOver");
		}
		
	}
	
	/// <summary>
	/// Expects activeWeapon to be set already. Select is called on the outgoing weapon before
	/// hiding it and on the incoming weapon after showing it.
	/// </summary>
	private void SwitchWeapon(Weapon newWeapon) {
		activeWeapon.Select();
		activeWeapon.gameObject.SetActive(false);
		activeWeapon = newWeapon;
		activeWeapon.gameObject.SetActive(true);
		activeWeapon.Select();
	}
	
	public void Fire() {
		if (activeWeapon != null)
			activeWeapon.Fire();
	}
	
	public bool IsDowned {
		get {
			return health <= 0;
		}
	}
	
	/// <summary>
	/// Health has no floor, so it can go negative, and IsDowned then stays true.
	/// </summary>
	internal void Damage(int damage) {
		this.health -= damage;
		if (this.health <= 0)
			Die();
	}

	private void Die() {
		// Only movement stops here. Update sees IsDowned and starts the death fade.
		moveCollider.enabled = false;
		GetComponent<PlayerMover>().enabled = false;
	}

	internal void Collect(Collectable collectable) {
		switch (collectable.collectableType) {
		case Collectable.CollectableType.BulletAmmo:
			// These caps match the HUD racks of 100 bullet icons and 30 knife icons.
			shotgun.Ammo = Mathf.Clamp(shotgun.Ammo + 12, 0, 100);
			break;
		case Collectable.CollectableType.KnifeAmmo:
			knifeGun.Ammo = Mathf.Clamp(knifeGun.Ammo + 5, 0, 30);
			break;
		case Collectable.CollectableType.Exit:
			// ExitStairs calls Collect each frame while the player is in range. An exit with no
			// bullets or knives grants one knife, and only once, since knives are then 1.
			if (shotgun.Ammo <= 0 && knifeGun.Ammo <= 0) {
				knifeGun.Ammo = Mathf.Clamp(knifeGun.Ammo + 1, 0, 30);
			}
			nextLevel = collectable.nextLevel;
			exiting = true;
			break;
		case Collectable.CollectableType.Health:
			health = Mathf.Clamp(health + 1, 0, maxHealth);
			break;
		case Collectable.CollectableType.Shovel:
			shovel.Ammo = Mathf.Clamp(shovel.Ammo + 1, 0, 30);
			break;
		case Collectable.CollectableType.SingleKnife:
			knifeGun.Ammo = Mathf.Clamp(knifeGun.Ammo + 1, 0, 30);
			break;
		}
		
			
	}
	
	/// <summary>
	/// The static getters use instance, which Awake sets.
	/// </summary>
	public static int GetBullets() {
		return instance.shotgun.Ammo;
	}
	
	public static int GetShovels() {
		return instance.shovel.Ammo;
	}
	
	public static int GetKnives() {
		return instance.knifeGun.Ammo;
	}
	
	public static int GetHealth() {
		return instance.health;
	}
	
	public static int GetMaxHealth() {
		return instance.maxHealth;
	}

	public static bool IsWieldingPistol() {
		return instance.activeWeapon == instance.shotgun;
	}

	public static bool IsWieldingShovel() {
		return instance.activeWeapon == instance.shovel;
	}
}
