/*
 * Stand-in for the Unity engine (a host these machines lack): objects, GameObjects, components,
 * transforms and scripts, whose Awake, Start, Update and messages are called by name as Unity does,
 * and the player loop that the start drives one frame at a time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		
		// Copies a GameObject with its components; the copies' Awake then runs.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			// Children are not copied, and component fields are copied as they stand, so a
			// reference to a part of the source still points at the source. Unity copies the whole
			// hierarchy and remaps such references to the copy.
			foreach (Component component in source.components) {
				if (component is Transform)
					continue;
				Component clone = (Component)component.MemberwiseClone();
				if (clone is MonoBehaviour)
					((MonoBehaviour)clone).awoken = ((MonoBehaviour)clone).started = false;
				copy.Add(clone);
			}
			copy.Awaken();
			return copy;
		}
		
		public static void Destroy(Object obj) {
			// This takes effect at once, and a component passed in removes its whole GameObject.
			// Unity waits for the end of the frame and removes only that component.
			GameObject gameObject = obj as GameObject ?? ((Component)obj).gameObject;
			gameObject.destroyed = true;
			PlayerLoop.objects.Remove(gameObject);
		}
		
		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject gameObject in PlayerLoop.objects) {
				T found = gameObject.activeInHierarchy ? gameObject.GetComponent<T>() : null;
				if (found != null)
					return found;
			}
			return null;
		}
	}
	
	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		public readonly Transform transform = new Transform();
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		
		public GameObject(string name) {
			this.name = name;
			Add(transform);
			PlayerLoop.objects.Add(this);
		}
		
		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		
		public void SetActive(bool value) {
			activeSelf = value;
			Awaken();
		}
		
		public T GetComponent<T>() {
			foreach (Component component in components)
				if (component is T)
					return (T)(object)component;
			return default(T);
		}
		
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Add(component);
			Awaken();
			return component;
		}
		
		internal void Add(Component component) {
			component.gameObject = this;
			components.Add(component);
		}
		
		internal void Awaken() {
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour)
					((MonoBehaviour)component).Awaken();
		}
	}
	
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		
		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
		
		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}
		
		// Calls the named method on every script of this object, as Unity does.
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component component in gameObject.components.ToArray())
				if (component is MonoBehaviour && ((MonoBehaviour)component).Call(methodName, value))
					received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}
	
	public class Behaviour : Component {
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		
		// Awake runs once, when the object is first active and its scene has loaded.
		internal void Awaken() {
			if (!awoken && !PlayerLoop.loading && gameObject.activeInHierarchy) {
				awoken = true;
				Call("Awake", null);
			}
		}
		
		// Calls a method of this script by name, private ones and those of base classes included.
		internal bool Call(string methodName, object value) {
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int count = method.GetParameters().Length;
					if (method.Name == methodName && count <= 1) {
						method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : new object[] { value }, null);
						return true;
					}
				}
			}
			return false;
		}
	}
	
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		
		public Vector3 position {
			// A parent's scale is left out of the position here, whereas Unity scales the child's
			// offset by it.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}
		
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		
		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform = value;
				position = worldPosition;
				rotation = worldRotation;
			}
		}
		
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		
		public void Translate(Vector3 translation) {
			position += rotation * translation;
		}
		
		public void Rotate(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}
	
	public static class PlayerLoop {
		public static List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		
		// Replaces the scene with the one that build makes; Awake runs once all of it is wired.
		public static void LoadScene(Action build) {
			objects.Clear();
			loading = true;
			build();
			loading = false;
			foreach (GameObject gameObject in objects.ToArray())
				gameObject.Awaken();
		}
		
		// Start runs before a script's first Update; Update on active objects and enabled scripts.
		public static void Frame(float seconds) {
			// Only Start and Update are called here, while Unity also calls FixedUpdate,
			// LateUpdate and others.
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour script in Running()) {
				if (!script.started) {
					script.started = true;
					script.Call("Start", null);
				}
			}
			foreach (MonoBehaviour script in Running())
				if (script.started && script.enabled && script.gameObject.activeInHierarchy)
					script.Call("Update", null);
		}
		
		static List<MonoBehaviour> Running() {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects.ToArray())
				foreach (Component component in gameObject.components)
					if (component is MonoBehaviour && ((MonoBehaviour)component).enabled && gameObject.activeInHierarchy)
						scripts.Add((MonoBehaviour)component);
			return scripts;
		}
	}
}
