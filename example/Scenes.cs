/*
 * Builds each scene that the game loads by name out of GameObjects and the game's scripts, their
 * fields wired as the editor would. Missing art is a blank placeholder object.
 */
using UnityEngine;

/// <summary>
/// Build runs inside PlayerLoop.LoadScene, so no Awake runs until the whole scene is wired.
/// </summary>
public static class Scenes {
	
	/// <summary>
	/// An unknown name builds nothing and leaves the scene empty.
	/// </summary>
	public static void Build(string scene) {
		switch (scene) {
		case "Menu":
			Make("Menu").AddComponent<OnClickGoToScene>();
			GameObject sign = Make("Sign", new Vector3(0, 0, 5));
			FlashTextures flash = sign.AddComponent<FlashTextures>();
			flash.material1 = new Material { name = "Sign A" };
			flash.material2 = new Material { name = "Sign B" };
			// The sign starts with material1, whose name Status prints.
			sign.AddComponent<Renderer>().material = flash.material1;
			break;
		case "GetPsyched":
			OnTimeGoToScene loader = Make("Loader").AddComponent<OnTimeGoToScene>();
			loader.progressBarBack = Make("Bar back").transform;
			loader.progressBarFront = Make("Bar front").transform;
			// The front bar starts at zero width, and Status reports its x scale.
			loader.progressBarFront.localScale = new Vector3(0, 1, 1);
			break;
		case "End":
			Make("End").AddComponent<OnClickExit>();
			break;
		case "Level1":
			// The two levels differ only in where the exit leads: Level1 to Level2, and Level2 to
			// End.
			Level("Level2");
			break;
		case "Level2":
			Level("End");
			break;
		}
	}
	
	static void Level(string nextLevel) {
		GameObject body = Make("Player", new Vector3(0, 1, 0));
		Player player = body.AddComponent<Player>();
		body.AddComponent<PlayerMover>();
		BoxCollider moveCollider = body.AddComponent<BoxCollider>();
		moveCollider.size = new Vector3(1, 2, 1);
		player.moveCollider = moveCollider;
		// Tagged MainCamera, so Camera.main, and with it the ray in Weapon.Strike, starts from
		// this view 0.6 above the body.
		GameObject view = Make("Main Camera", new Vector3(0, 0.6f, 0), body.transform);
		view.tag = "MainCamera";
		view.AddComponent<Camera>();
		// One FadeRed serves both the player and the hit receiver.
		player.fadeRed = Overlay("FadeRed", view.transform).AddComponent<FadeRed>();
		// A child at the body's origin, so it moves with the player; the damage command in Play
		// sends its hits here.
		PlayerDamageReceiver receiver = Make("Hitbox", Vector3.zero, body.transform).AddComponent<PlayerDamageReceiver>();
		receiver.player = player;
		receiver.fadeRed = player.fadeRed;
		// The weapon models sit at this holder's origin, so the rest place each weapon takes in
		// Awake is zero in local terms.
		player.weaponTransform = Make("Weapons", new Vector3(0.3f, -0.3f, 0.4f), view.transform).transform;
		player.shotgun = Make("Shotgun", Vector3.zero, player.weaponTransform).AddComponent<Shotgun>();
		player.knifeGun = Make("KnifeGun", Vector3.zero, player.weaponTransform).AddComponent<KnifeGun>();
		player.knifeGun.launchPoint = Make("LaunchPoint", Vector3.zero, player.knifeGun.transform).transform;
		player.shovel = Make("Shovel", Vector3.zero, player.weaponTransform).AddComponent<Shovel>();
		player.activeWeapon = player.shotgun;
		
		// Placed far below the level and left untagged, so it is never Camera.main.
		Camera hud = Make("HUD Camera", new Vector3(0, -100, 0)).AddComponent<Camera>();
		GameObject ammo = Make("AmmoDisplay");
		AlignToCamera align = ammo.AddComponent<AlignToCamera>();
		align.alignCamera = hud;
		align.rightAlign = true;
		// Prefab keeps the icon out of the scene, so Status counts only the copies that are in it.
		ammo.AddComponent<AmmoDisplay>().prefab = Prefab("Bullet icon");
		GameObject knives = Make("KnifeDisplay");
		align = knives.AddComponent<AlignToCamera>();
		align.alignCamera = hud;
		align.leftAlign = true;
		knives.AddComponent<KnifeDisplay>().prefab = Prefab("Knife icon");
		GameObject health = Make("HealthDisplay", new Vector3(0, -102, 5));
		health.AddComponent<HealthDisplay>().healthText = health.AddComponent<TextMesh>();
		Overlay("Shotgun prompt", hud.transform).AddComponent<PromptToSwitchWeapon>();
		Overlay("Shovel prompt", hud.transform).AddComponent<PromptToSwitchToShovel>();
		Overlay("FadeBlack", view.transform).AddComponent<FadeBlack>();
		
		Make("Sound").AddComponent<Sound>().knifeThrow = new AudioClip { name = "knifeThrow" };
		// EffectsController places only an impact whose name is the type asked for, so only a
		// "Flesh" request gives an effect.
		Make("EffectsController").AddComponent<EffectsController>().impacts = new GameObject[] { Prefab("Flesh") };
		Make("ProjectileController").AddComponent<ProjectileController>().knife = Prefab("Knife");
		
		// Layers are looked up by name in TagManager.asset. The wall is 40 wide and 1 deep at z
		// 20, so its near face is at z 19.5.
		Box("Wall", "Ground", new Vector3(0, 2, 20), new Vector3(40, 10, 1));
		Box("Crate", "Usable", new Vector3(-2.4f, 1.5f, 0), new Vector3(1, 1, 1));
		Box("Sentry", "Activation", new Vector3(4, 1.5f, 0), new Vector3(1, 1, 2));
		for (int i = 0; i < 5; i++) {
			// i 0 and 1 give BulletAmmo and KnifeAmmo, and i 2 to 4 give values 3 to 5 (Health,
			// Shovel and SingleKnife), so Exit is skipped. The pickups stand one unit apart from z
			// 3 to 7.
			Collectable.CollectableType type = (Collectable.CollectableType)(i < 2 ? i : i + 1);
			Make(type.ToString(), new Vector3(0, 1, 3 + i)).AddComponent<Collectable>().collectableType = type;
		}
		ExitStairs exit = Make("ExitStairs", new Vector3(0, 1, 12)).AddComponent<ExitStairs>();
		exit.collectableType = Collectable.CollectableType.Exit;
		exit.nextLevel = nextLevel;
	}
	
	static GameObject Make(string name, Vector3 localPosition = default(Vector3), Transform parent = null) {
		GameObject made = new GameObject(name);
		// The parent is set first because setting it keeps the world place; the position set after
		// it is then taken relative to the parent.
		made.transform.parent = parent;
		made.transform.localPosition = localPosition;
		return made;
	}
	
	// A full-screen quad in front of a camera, drawn with its own material.
	static GameObject Overlay(string name, Transform camera) {
		GameObject overlay = Make(name, new Vector3(0, 0, 0.5f), camera);
		overlay.AddComponent<Renderer>().material = new Material();
		return overlay;
	}
	
	// An object kept out of the scene, for the game to copy.
	static GameObject Prefab(string name) {
		GameObject prefab = new GameObject(name);
		// The constructor added it to the scene's objects. Once removed, it gets no Update and is
		// missed by Find and raycasts, yet Instantiate can still copy it.
		PlayerLoop.objects.Remove(prefab);
		return prefab;
	}
	
	static void Box(string name, string layer, Vector3 position, Vector3 size) {
		GameObject box = Make(name, position);
		box.layer = LayerMask.NameToLayer(layer);
		box.AddComponent<BoxCollider>().size = size;
	}
}
