/*
 * One test a job, each driving the scenes that the start builds through its frame loop and input.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Records the messages that the game sends to the object it sits on.
public class Receiver : MonoBehaviour {
	/// <summary>
	/// Keeps every message in arrival order, so tests can compare the exact sequence as well as
	/// check for membership.
	/// </summary>
	public List<string> got = new List<string>();
	/// <summary>
	/// Records the damage type so a test can tell which weapon landed the hit.
	/// </summary>
	void Damage(DamageObject hit) { got.Add("Damage " + hit.damageType); }
	void Use() { got.Add("Use"); }
	void PlayerMovesOver() { got.Add("PlayerMovesOver"); }
}

/// <summary>
/// Tests run one at a time because they share static game state: the loaded scene, the cached
/// player stats and the prompt flags.
/// </summary>
public class GameTests {
	
	/// <summary>
	/// Begin runs first so the cached stats set afterwards survive. Loading Level1 directly skips
	/// the menu, which would reset them. Health always starts at 4.
	/// </summary>
	static void Level(int bullets, int knives, int shovels) {
		Game.Begin(false);
		Player.cachedHealth = 4;
		Player.cachedBulletAmmo = bullets;
		Player.cachedKnifeAmmo = knives;
		Player.cachedShovelAmmo = shovels;
		Game.Load("Level1");
	}
	
	/// <summary>
	/// Returns the first live object with that name, or null, which is how tests check that a
	/// pickup was removed.
	/// </summary>
	static GameObject Find(string name) {
		return PlayerLoop.objects.Find(found => found.name == name);
	}
	
	/// <summary>
	/// Moves and resizes the shared Wall, which tests use as ground that blocks rays.
	/// </summary>
	static void Wall(Vector3 position, Vector3 size) {
		Find("Wall").transform.position = position;
		Find("Wall").GetComponent<BoxCollider>().size = size;
	}
	
	static Receiver Watch(string name) {
		return Find(name).AddComponent<Receiver>();
	}
	
	/// <summary>
	/// Input on the menu is ignored for the first half second and honoured by 0.7 seconds. Any
	/// input resets the stats to 4 health and 1 knife, even though bullets were set to 50
	/// beforehand.
	/// </summary>
	[Fact]
	public void MenuResetsStatsThenClickStartsLevelOrEscapeQuits() {
		Game.Begin(false);
		Player.cachedBulletAmmo = 50;
		Assert.StartsWith("Menu", Game.Play("Mouse0 0.5"));
		Assert.Equal(new[] { 4, 1, 0, 0 }, new[] { Player.cachedHealth, Player.cachedKnifeAmmo, Player.cachedBulletAmmo, Player.cachedShovelAmmo });
		Game.Play("Escape");
		Assert.Equal("Menu", Game.scene);
		Game.Play("wait 0.2");
		Game.Play("Mouse0");
		Assert.Equal("Level1", Game.scene);
		Game.Begin(false);
		Game.Play("wait 0.7");
		Assert.Equal("quit", Game.Play("Escape"));
	}
	
	/// <summary>
	/// Neither a 0.4-second click nor an Escape quits, but a click once half a second has passed
	/// does.
	/// </summary>
	[Fact]
	public void EndScreenQuitsOnlyAfterHalfASecond() {
		Game.Begin(false);
		Game.Load("End");
		Assert.Equal("End", Game.Play("Mouse0 0.4"));
		Assert.Equal("End", Game.Play("Escape"));
		Game.Play("wait 0.1");
		Assert.Equal("quit", Game.Play("Mouse0"));
	}
	
	/// <summary>
	/// After two seconds the scene named in OnTimeGoToScene.nextSceneName loads. Escape interrupts
	/// this and goes to the menu.
	/// </summary>
	[Fact]
	public void LoadingBarGrowsForTwoSecondsThenLoadsNextLevelOrEscapeGoesToMenu() {
		Game.Begin(false);
		OnTimeGoToScene.nextSceneName = "Level2";
		Game.Load("GetPsyched");
		Assert.Equal("GetPsyched | bar 5.80", Game.Play("wait 1"));
		Game.Play("wait 1.1");
		Assert.Equal("Level2", Game.scene);
		Game.Load("GetPsyched");
		Game.Play("Escape");
		Assert.Equal("Menu", Game.scene);
	}
	
	/// <summary>
	/// The weapon order is Shotgun if there are bullets, then KnifeGun, then Shovel. With nothing
	/// at all it falls back to Shotgun. Health 4 shows as 40%.
	/// </summary>
	[Fact]
	public void LevelStartTakesCarriedStatsAndPicksWeaponByPriority() {
		Level(3, 1, 1);
		Assert.StartsWith("Level1 | health 40% | weapon Shotgun | bullets 3 knives 1 shovels 1", Game.Play(""));
		Assert.True(Screen.lockCursor);
		Level(0, 1, 1);
		Assert.Contains("weapon KnifeGun", Game.Play(""));
		Level(0, 0, 1);
		Assert.Contains("weapon Shovel", Game.Play(""));
		Level(0, 0, 0);
		Assert.Contains("weapon Shotgun", Game.Play(""));
	}
	
	/// <summary>
	/// Holding fire for 0.5 seconds throws at about 0 and 0.33 seconds, taking 3 knives down to 1.
	/// The gun dips below -1 and is back at 0 within a second. All three knives hit the wall.
	/// </summary>
	[Fact]
	public void KnivesAreThrownEveryThirdOfASecondAndHitWhatTheyMeet() {
		Level(0, 3, 0);
		Receiver wall = Watch("Wall");
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Game.Play("Mouse0 0.5");
		Assert.Equal(1, Player.GetKnives());
		Assert.Contains("sound knifeThrow at (0.3, 1.3, 0.4)", log.ToString());
		Assert.True(Player.instance.knifeGun.transform.localPosition.y < -1);
		Game.Play("wait 1");
		Assert.Equal(0f, Player.instance.knifeGun.transform.localPosition.y, 1);
		Game.Play("Mouse0 1");
		Game.Play("wait 1");
		Assert.Equal(0, Player.GetKnives());
		Assert.Equal(new[] { "Damage Knife", "Damage Knife", "Damage Knife" }, wall.got);
	}
	
	/// <summary>
	/// A single click spends one bullet and damages what is straight ahead.
	/// </summary>
	[Fact]
	public void ShotgunTakesABulletAndHitsTheCentre() {
		Level(3, 0, 0);
		Receiver wall = Watch("Wall");
		Assert.Contains("bullets 2", Game.Play("Mouse0"));
		Assert.Equal(new[] { "Damage Bullet" }, wall.got);
	}
	
	/// <summary>
	/// The wall ahead is out of reach. Turning left for a second faces the crate, which is hit, and
	/// the shovel is not used up.
	/// </summary>
	[Fact]
	public void ShovelHitsOnlyWithinReach() {
		Level(0, 0, 1);
		Receiver wall = Watch("Wall"), crate = Watch("Crate");
		Game.Play("Mouse0");
		Assert.Empty(wall.got);
		Game.Play("Mouse_X=-1 1");
		Game.Play("Mouse0");
		Assert.Contains("Damage Shovel", crate.got);
		Assert.Equal(1, Player.GetShovels());
	}
	
	/// <summary>
	/// A scroll straight after a switch leaves the weapon unchanged. After 0.2 seconds scrolling
	/// works again and skips the empty Shotgun.
	/// </summary>
	[Fact]
	public void WeaponsSwitchOnlyToArmedOnesAndScrollSkipsEmpty() {
		Level(0, 1, 1);
		Assert.Contains("weapon KnifeGun", Game.Play("Alpha1"));
		Assert.Contains("weapon Shovel", Game.Play("Mouse_ScrollWheel=0.1 0.067"));
		Assert.False(Player.instance.knifeGun.gameObject.activeSelf);
		Assert.Contains("weapon Shovel", Game.Play("Mouse_ScrollWheel=-0.1"));
		Game.Play("wait 0.2");
		Assert.Contains("weapon KnifeGun", Game.Play("Mouse_ScrollWheel=0.1"));
	}
	
	/// <summary>
	/// Return alone does nothing. With LeftAlt held it sets 10000 health, 30 bullets, 20 knives and
	/// 1 shovel.
	/// </summary>
	[Fact]
	public void CheatNeedsLeftAltHeldWithReturn() {
		Level(0, 1, 0);
		Game.Play("Return");
		Assert.Equal(4, Player.GetHealth());
		Game.Play("LeftAlt Return");
		Assert.Equal(new[] { 10000, 30, 20, 1 }, new[] { Player.GetHealth(), Player.GetBullets(), Player.GetKnives(), Player.GetShovels() });
	}
	
	/// <summary>
	/// A bullet hit takes one health, spawns a Flesh clone and sets the red overlay to 0.70, which
	/// is gone by 0.25 seconds. Knife damage of 3 changes nothing.
	/// </summary>
	[Fact]
	public void DamageLowersHealthFlashesRedAndPlacesFleshButKnivesDoNothing() {
		Level(0, 1, 0);
		Game.Play("");
		Assert.Contains("red 0.70", Game.Play("damage Bullet 1"));
		Assert.Equal(3, Player.GetHealth());
		Assert.NotNull(Find("Flesh(Clone)"));
		Assert.Contains("red off", Game.Play("wait 0.25"));
		Assert.Contains("red off", Game.Play("damage Knife 3"));
		Assert.Equal(3, Player.GetHealth());
	}
	
	/// <summary>
	/// Shovel damage of 4 kills at 4 health. Forward input and fire then neither move the player
	/// forward nor throw a knife. The menu loads between 1.4 and 1.5 seconds later.
	/// </summary>
	[Fact]
	public void DyingStopsMovingAndFiringSinksTheViewThenLoadsMenu() {
		Level(0, 1, 0);
		Game.Play("damage Shovel 4");
		Assert.Contains("red 0.30", Game.Play("Vertical=1 Mouse0 0.6"));
		Assert.Equal("(0.2, 0.7, 0.0)", Player.instance.transform.position.ToString());
		Assert.Equal(1, Player.GetKnives());
		Game.Play("wait 1.4");
		Assert.Equal("Level1", Game.scene);
		Game.Play("wait 0.1");
		Assert.Equal("Menu", Game.scene);
	}
	
	/// <summary>
	/// After 0.4 seconds of walking the bullet pickup is still there. By 1.6 seconds all pickups
	/// are collected and the bullet pickup is removed.
	/// </summary>
	[Fact]
	public void PickupsAddWithinRangeUpToTheirCaps() {
		Level(0, 1, 0);
		Game.Play("Vertical=1 0.4");
		Assert.NotNull(Find("BulletAmmo"));
		Game.Play("Vertical=1 1.2");
		Assert.Equal(new[] { 5, 12, 7, 1 }, new[] { Player.GetHealth(), Player.GetBullets(), Player.GetKnives(), Player.GetShovels() });
		Assert.Null(Find("BulletAmmo"));
		Level(95, 28, 0);
		// Set after loading, because Level fixes the starting health at 4. This checks the caps of
		// 10 health, 100 bullets and 30 knives.
		Player.instance.health = 10;
		Game.Play("Vertical=1 1.6");
		Assert.Equal(new[] { 10, 100, 30 }, new[] { Player.GetHealth(), Player.GetBullets(), Player.GetKnives() });
	}
	
	/// <summary>
	/// Standing at the stairs grants a knife even with nothing to throw. That knife is carried
	/// through GetPsyched into Level2, whose stairs lead to End.
	/// </summary>
	[Fact]
	public void ExitStairsGrantAKnifeCarryStatsAndLeadToTheNextLevelOrEnd() {
		Level(0, 0, 0);
		Player.instance.transform.position = new Vector3(0, 1, 9);
		Game.Play("Mouse0");
		Assert.Equal(1, Player.GetKnives());
		Game.Play("wait 1.3");
		Assert.Equal("GetPsyched", Game.scene);
		Assert.Equal(1, Player.cachedKnifeAmmo);
		Game.Play("wait 2");
		Assert.Equal("Level2", Game.scene);
		Player.instance.transform.position = new Vector3(0, 1, 9);
		Game.Play("wait 1.3");
		Assert.Equal("End", Game.scene);
	}
	
	/// <summary>
	/// The sentry gets PlayerMovesOver within 0.8 seconds. With a tall wall to the right and the
	/// player turned towards it, nothing arrives.
	/// </summary>
	[Fact]
	public void AwakenRaysFindActivationUnlessGroundIsInTheWay() {
		Level(0, 1, 0);
		Receiver sentry = Watch("Sentry");
		Game.Play("wait 0.8");
		Assert.Contains("PlayerMovesOver", sentry.got);
		Level(0, 1, 0);
		sentry = Watch("Sentry");
		Wall(new Vector3(2, 2, 0), new Vector3(1, 10, 40));
		Game.Play("Mouse_X=1 1");
		Game.Play("wait 1");
		Assert.Empty(sentry.got);
	}
	
	/// <summary>
	/// Of the two silent frames, the first puts ground between player and crate. The second moves
	/// the crate three units away, past the reach of two.
	/// </summary>
	[Fact]
	public void UseReachesUsableWithinTwoButNotThroughGround() {
		Level(0, 1, 0);
		Receiver crate = Watch("Crate");
		Game.Play("Mouse_X=-1 1");
		Assert.Contains("Use", crate.got);
		crate.got.Clear();
		Wall(new Vector3(-1.5f, 2, 0), new Vector3(0.2f, 10, 40));
		Game.Play("");
		Wall(new Vector3(0, 2, 20), new Vector3(40, 10, 1));
		Find("Crate").transform.position = new Vector3(-3, 1.5f, 0);
		Game.Play("");
		Assert.Empty(crate.got);
	}
	
	/// <summary>
	/// Escape unlocks the cursor as well as loading the menu.
	/// </summary>
	[Fact]
	public void EscapeInALevelFlipsTheCursorAndLoadsMenu() {
		Level(0, 1, 0);
		Game.Play("");
		Game.Play("Escape");
		Assert.Equal("Menu", Game.scene);
		Assert.False(Screen.lockCursor);
	}
	
	/// <summary>
	/// F1 is ignored until Application.isEditor is true. It then toggles timeScale between 0.1 and
	/// 1.
	/// </summary>
	[Fact]
	public void F1TogglesSlowTimeInTheEditorOnly() {
		Level(0, 1, 0);
		Game.Play("F1");
		Assert.Equal(1f, Time.timeScale);
		Application.isEditor = true;
		Game.Play("F1");
		Assert.Equal(0.1f, Time.timeScale);
		Game.Play("F1");
		Assert.Equal(1f, Time.timeScale);
	}
	
	/// <summary>
	/// With 3 health out of a maximum of 7, the health is 42.86%, shown as 42%.
	/// </summary>
	[Fact]
	public void HudShowsIconsPerAmmoAndTruncatedHealthPercent() {
		Level(3, 2, 0);
		Player.instance.maxHealth = 7;
		Game.Play("damage Bullet 1");
		Assert.Contains("health 42% | weapon Shotgun | bullets 3 knives 2", Game.Play(""));
	}
	
	[Fact]
	public void PromptsShowWhileOwnedAndHideForGoodOnceWielded() {
		typeof(PromptToSwitchWeapon).GetField("hasSwitchedToPistol", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(PromptToSwitchToShovel).GetField("hasSwitchedToShovel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Level(0, 1, 0);
		Assert.Contains("prompts |", Game.Play(""));
		Player.instance.shotgun.Ammo = 2;
		Player.instance.shovel.Ammo = 1;
		Assert.Contains("prompts shotgun shovel |", Game.Play(""));
		Game.Play("Alpha1");
		Assert.Contains("prompts shovel |", Game.Play("Alpha2"));
		Game.Play("Alpha3");
		Level(2, 1, 1);
		Assert.Contains("prompts |", Game.Play(""));
	}
	
	/// <summary>
	/// The fade is at 0.96 after the first frame and off by 0.9 seconds. Flash puts it back to
	/// full. Turning off startVisible before the first frame means it never shows.
	/// </summary>
	[Fact]
	public void FadeBlackClearsOverItsTimeAndFlashRestartsIt() {
		Level(0, 1, 0);
		Assert.Contains("fade 0.96", Game.Play(""));
		Assert.Contains("fade off", Game.Play("wait 0.9"));
		Find("FadeBlack").GetComponent<FadeBlack>().Flash();
		Assert.Contains("fade 1.00", Game.Status());
		Level(0, 1, 0);
		Find("FadeBlack").GetComponent<FadeBlack>().startVisible = false;
		Assert.Contains("fade off", Game.Play(""));
	}
	
	/// <summary>
	/// Successive frames show A, then B, then A again by the fourth frame.
	/// </summary>
	[Fact]
	public void SignSwapsMaterialsEveryFifteenthOfASecond() {
		Game.Begin(false);
		Assert.Equal("Menu | sign Sign A", Game.Play(""));
		Assert.Equal("Menu | sign Sign B", Game.Play(""));
		Game.Play("");
		Assert.Equal("Menu | sign Sign A", Game.Play(""));
	}
	
	/// <summary>
	/// The two racks mirror each other at x of plus and minus 3.8.
	/// </summary>
	[Fact]
	public void HudRacksAlignToTheBottomCornersOfTheirCamera() {
		Level(0, 1, 0);
		Game.Play("");
		Assert.Equal("(3.8, -102.9, 5.0)", Find("AmmoDisplay").transform.position.ToString());
		Assert.Equal("(-3.8, -102.9, 5.0)", Find("KnifeDisplay").transform.position.ToString());
	}
	
	/// <summary>
	/// Moving forward for 0.5 seconds covers 2 units, a speed of 4. After a second of turning,
	/// forward points along x. The axis is set directly so the velocity can be read without running
	/// a frame.
	/// </summary>
	[Fact]
	public void AxesMoveAndTurnThePlayer() {
		Level(0, 1, 0);
		Game.Play("Vertical=1 0.5");
		Assert.Equal("(0.0, 1.0, 2.0)", Player.instance.transform.position.ToString());
		Game.Play("Mouse_X=1 1");
		Input.axes["Vertical"] = 1;
		Assert.Equal("(4.0, 0.0, 0.0)", Player.instance.GetVelocity().ToString());
	}
}
