/*
 * Stand-in for the Unity engine: vectors, rotations, colours and the math helpers that the game
 * calls, in Unity's left-handed frame (x right, y up, z forward).
 */
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float length = magnitude; return length > 1E-05f ? this / length : zero; } }
		
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		
		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}
		
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}
		
		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
		
		internal N.Vector3 N { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}
	
	public struct Vector2 {
		public float x, y;
		
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}
	
	public struct Quaternion {
		N.Quaternion q;
		
		Quaternion(N.Quaternion q) {
			this.q = q;
		}
		
		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }
		
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.N), angle * (float)Math.PI / 180));
		}
		
		// The rotation that turns forward (z) to the given direction, keeping up as near as it can.
		public static Quaternion LookRotation(Vector3 forward) {
			// In this stub, a forward along the y axis gives a zero cross product and a NaN
			// rotation, and so does a zero forward; Unity still returns a usable rotation in both
			// cases.
			N.Vector3 z = N.Vector3.Normalize(forward.N);
			N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
			N.Vector3 y = N.Vector3.Cross(z, x);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}
		
		public static Quaternion Inverse(Quaternion rotation) {
			return new Quaternion(N.Quaternion.Inverse(rotation.q));
		}
		
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static Vector3 operator *(Quaternion rotation, Vector3 point) { return Vector3.From(N.Vector3.Transform(point.N, rotation.q)); }
	}
	
	public struct Color {
		public float r, g, b, a;
		
		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		/// <summary>
		/// Only the int overload exists here, while Unity also has a float Clamp.
		/// </summary>
		public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
	}
}
