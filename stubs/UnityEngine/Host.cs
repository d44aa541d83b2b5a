/*
 * Stand-in for the Unity engine: time, screen, input, the application, the log, and the renderers,
 * text and sound that the game drives. The start sets the input and reads the requests to load a
 * scene or quit.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}
	
	public static class Screen {
		public static int width = 800, height = 600;
		public static bool lockCursor;
	}
	
	public enum KeyCode { None, Return, Escape, Alpha1, Alpha2, Alpha3, F1, LeftAlt, Mouse0 }
	
	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		
		public static float GetAxis(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}
	}
	
	public static class Application {
		public static bool isEditor;
		public static string levelToLoad;
		public static bool quitting;
		
		// Takes effect after the frame.
		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void Quit() { quitting = true; }
	}
	
	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
	
	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		
		public void SetColor(string name, Color color) { colors[name] = color; }
		
		public Color GetColor(string name) {
			Color color;
			colors.TryGetValue(name, out color);
			return color;
		}
	}
	
	public class Renderer : Behaviour {
		public Material material;
	}
	
	public class TextMesh : Component {
		public string text;
	}
	
	public class AudioClip : Object {
	}
	
	// There is no sound device: a played clip is written to the log.
	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			Debug.Log("sound " + clip.name + " at " + position);
		}
	}
}
