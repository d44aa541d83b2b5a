/*
 * The start: plays the engine's part in a console. It loads the scene that the game asks for, runs
 * the frame loop at a fixed 1/30 s, takes each typed line as input held for a time, and prints
 * what the player sees after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Game {
	/// <summary>
	/// The name last passed to Load. Status and the damage command choose what to do by it, and
	/// only scenes whose names start with "Level" are taken to have a player.
	/// </summary>
	public static string scene;
	
	public static void Main(string[] args) {
		Begin(Array.IndexOf(args, "--editor") >= 0);
		Console.WriteLine(Status());
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null)
			Console.WriteLine(Play(line));
	}
	
	/// <summary>
	/// Resets the state the game can change (the quit request, time scale and cursor lock) so that
	/// every call starts alike, then loads Menu.
	/// </summary>
	public static void Begin(bool editor) {
		Application.isEditor = editor;
		Application.quitting = false;
		Time.timeScale = 1;
		Screen.lockCursor = false;
		Load("Menu");
	}
	
	public static void Load(string name) {
		// Cleared first, so a load request made by the old scene is not acted on again after the
		// new one is built.
		Application.levelToLoad = null;
		scene = name;
		PlayerLoop.LoadScene(() => Scenes.Build(name));
	}
	
	// Keys and axes held together, then how many seconds to hold them; prints what is seen after.
	public static string Play(string line) {
		List<string> tokens = new List<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		// "damage Bullet 3" builds a hit 2 units in front of the player, flying back at them at
		// speed 10, and sends it to the Hitbox object. RequireReceiver makes a missing Damage
		// method show in the log.
		if (tokens.Count == 3 && tokens[0] == "damage") {
			DamageType type;
			int damage;
			if (!scene.StartsWith("Level") || !Enum.TryParse(tokens[1], out type) || !int.TryParse(tokens[2], out damage))
				return "cannot " + line;
			Transform player = Player.instance.transform;
			DamageObject hit = new DamageObject(damage, type, player.position + player.forward * 2, -player.forward * 10);
			Find("Hitbox").GetComponent<PlayerDamageReceiver>().SendMessage("Damage", hit, SendMessageOptions.RequireReceiver);
			return Status();
		}
		float seconds;
		// A trailing number is the hold time. It is read with the invariant culture, so "0.5"
		// parses in any locale; without one, a single frame runs.
		if (tokens.Count > 0 && float.TryParse(tokens[tokens.Count - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			tokens.RemoveAt(tokens.Count - 1);
		else
			seconds = 1 / 30f;
		HashSet<KeyCode> keys = new HashSet<KeyCode>();
		Dictionary<string, float> axes = new Dictionary<string, float>();
		foreach (string token in tokens) {
			string[] axis = token.Split('=');
			float value;
			KeyCode key;
			// "Mouse_X=-2" sets the axis "Mouse X", since a token cannot hold a space. A key must
			// start with a letter, so a bare number is not taken as a KeyCode value, and any
			// unknown token rejects the whole line before a frame runs.
			if (axis.Length == 2 && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				axes[axis[0].Replace('_', ' ')] = value;
			else if (char.IsLetter(token[0]) && Enum.TryParse(token, out key) && key != KeyCode.None)
				keys.Add(key);
			else if (token != "wait")
				return "unknown token " + token + ": " + line;
		}
		// At 30 frames a second, 2 seconds gives 60 frames, and 0.01 rounds to 0 but still runs 1.
		int frames = Math.Max(1, (int)Math.Round(seconds * 30));
		for (int i = 0; i < frames && !Application.quitting; i++) {
			Input.held = keys;
			// The keys count as pressed on the first frame only, so GetKeyDown is true once per
			// line while GetKey stays true for the whole hold.
			Input.pressed = i == 0 ? keys : new HashSet<KeyCode>();
			Input.axes = axes;
			PlayerLoop.Frame(1 / 30f);
			// A load asked for during a frame happens after that frame; the rest of the hold then
			// runs in the new scene with the same input.
			if (Application.levelToLoad != null)
				Load(Application.levelToLoad);
		}
		return Status();
	}
	
	public static string Status() {
		if (Application.quitting)
			return "quit";
		if (scene == "Menu")
			return "Menu | sign " + Find("Sign").GetComponent<Renderer>().material.name;
		if (scene == "GetPsyched")
			return "GetPsyched | bar " + Find("Bar front").transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture);
		if (!scene.StartsWith("Level"))
			return scene;
		Player player = Player.instance;
		return scene + " | health " + Find("HealthDisplay").GetComponent<TextMesh>().text + " | weapon " + player.activeWeapon.name
			+ " | bullets " + Count("Bullet icon") + " knives " + Count("Knife icon") + " shovels " + Player.GetShovels()
			+ " | prompts" + (Shows("Shotgun prompt") ? " shotgun" : "") + (Shows("Shovel prompt") ? " shovel" : "")
			+ " | red " + Alpha("FadeRed") + " | fade " + Alpha("FadeBlack") + " | cursor " + (Screen.lockCursor ? "locked" : "free");
	}
	
	static GameObject Find(string name) {
		return PlayerLoop.objects.Find(found => found.name == name);
	}
	
	static int Count(string icon) {
		// StartsWith also counts copies, which Instantiate names with "(Clone)" after the source
		// name; inactive or destroyed ones are left out.
		return PlayerLoop.objects.FindAll(found => found.name.StartsWith(icon) && found.activeInHierarchy).Count;
	}
	
	static bool Shows(string name) {
		GameObject shown = Find(name);
		return shown.activeInHierarchy && shown.GetComponent<Renderer>().enabled;
	}
	
	static string Alpha(string overlay) {
		Renderer renderer = Find(overlay).GetComponent<Renderer>();
		// Gives the alpha of _TintColor with two decimals, or "off" when the renderer is disabled;
		// a colour that was never set reads as 0.
		return renderer.enabled ? renderer.material.GetColor("_TintColor").a.ToString("F2", CultureInfo.InvariantCulture) : "off";
	}
}
