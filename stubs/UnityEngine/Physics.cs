/*
 * Stand-in for the Unity engine: cameras, rays, box colliders and the layers named in
 * ProjectSettings/TagManager.asset.
 */
using System;
using System.IO;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin;
		Vector3 normal;
		
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			normal = direction.normalized;
		}
		
		public Vector3 direction { get { return normal; } set { normal = value.normalized; } }
	}
	
	public struct RaycastHit {
		public float distance;
		public Vector3 point;
		public Collider collider;
	}
	
	public class Collider : Behaviour {
	}
	
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}
	
	public static class Physics {
		// Meets the nearest enabled box on the mask's layers; a ray that starts inside a box passes it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1) {
			hitInfo = new RaycastHit();
			foreach (GameObject gameObject in PlayerLoop.objects) {
				BoxCollider box = gameObject.GetComponent<BoxCollider>();
				// The default mask of -1 hits every layer here, whereas Unity's default mask
				// leaves out Ignore Raycast.
				if (box == null || !box.enabled || !gameObject.activeInHierarchy || (layerMask & 1 << gameObject.layer) == 0)
					continue;
				Quaternion back = Quaternion.Inverse(gameObject.transform.rotation);
				Vector3 start = back * (ray.origin - gameObject.transform.position);
				Vector3 step = back * ray.direction;
				// The box is centred on the object and unscaled here, whereas Unity adds the
				// collider's center and the transform's scale.
				float[] from = { start.x, start.y, start.z }, along = { step.x, step.y, step.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float t1 = (-half[i] - from[i]) / along[i], t2 = (half[i] - from[i]) / along[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > 0 && near <= far && near <= maxDistance && (hitInfo.collider == null || near < hitInfo.distance)) {
					hitInfo.distance = near;
					hitInfo.point = ray.origin + ray.direction * near;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}
	
	public struct LayerMask {
		static string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
		
		public static int NameToLayer(string layerName) {
			int first = Array.IndexOf(lines, "  layers:") + 1;
			int at = Array.IndexOf(lines, "  - " + layerName, first);
			return at < 0 ? -1 : at - first;
		}
	}
	
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		
		// The camera tagged MainCamera.
		public static Camera main {
			get {
				// There is no check that the camera is enabled, which Unity requires.
				foreach (GameObject gameObject in PlayerLoop.objects)
					if (gameObject.tag == "MainCamera" && gameObject.activeInHierarchy && gameObject.GetComponent<Camera>() != null)
						return gameObject.GetComponent<Camera>();
				return null;
			}
		}
		
		// A screen point as a view direction one unit deep, for a perspective view.
		Vector3 View(Vector3 position) {
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * tan, 1);
		}
		
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return transform.position + transform.rotation * (View(position) * position.z);
		}
		
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position, transform.rotation * View(position));
		}
	}
}
