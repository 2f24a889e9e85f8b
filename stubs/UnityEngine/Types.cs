// A stand-in for the Unity engine, not Unity's code: the values and components that the game's scripts use. No display, sound device or animation controller stands behind them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		// Turns a towards b about the origin while its length goes from a's to b's.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0, 1);
			float ma = a.magnitude, mb = b.magnitude, cos = (a.x * b.x + a.y * b.y + a.z * b.z) / (ma * mb);
			double angle = Math.Acos(Math.Clamp(cos, -1, 1));
			if (!(angle > 1e-4 && angle < 3.14)) return a + (b - a) * t;
			Vector3 u = a * (1 / ma), w = (b * (1 / mb) - u * cos).normalized;
			return (u * (float)Math.Cos(angle * t) + w * (float)Math.Sin(angle * t)) * (ma + (mb - ma) * t);
		}

		public override string ToString () { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	public struct Color {
		/// <summary>
		/// No alpha, unlike Unity's Color.
		/// </summary>
		public float r, g, b;
		public static readonly Color black = new Color(0, 0, 0), white = new Color(1, 1, 1), green = new Color(0, 1, 0), cyan = new Color(0, 1, 1);

		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

		public override string ToString () { return $"RGB({r}, {g}, {b})"; }
	}

	public enum KeyCode { None, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Random {
		static System.Random draw = new System.Random();

		public static int Range (int min, int max) { return draw.Next(min, max); }
		public static float Range (float min, float max) { return min + (float)draw.NextDouble() * (max - min); }
	}

	public static class Screen {
		/// <summary>
		/// Does nothing here, while Unity changes the resolution.
		/// </summary>
		public static void SetResolution (int width, int height, bool fullScreen) { }
	}

	public class Light : Component { public Color color; }
	public class Material : Object { public Color color; public Shader shader; }
	/// <summary>
	/// Gives a shader for any name here, where Unity gives null for a shader it cannot find.
	/// </summary>
	public class Shader : Object { public static Shader Find (string name) { return new Shader { name = name }; } }
	public class Renderer : Behaviour { public Material[] materials; }
	public class MeshRenderer : Renderer { }
	public class TextMesh : Component { public string text; }
	public class Sprite : Object { }
	public class AudioClip : Object { public float length; }
	public class BoxCollider : Behaviour { }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }

	public class Animation : Component {
		public bool played;

		public void Play () { played = true; }
	}

	// No controller: it keeps what it is told, a trigger as a count, and is in no named state.
	public class Animator : Component {
		public Dictionary<string, int> parameters = new Dictionary<string, int>();

		public void SetTrigger (string name) { parameters[name] = parameters.GetValueOrDefault(name) + 1; }
		public void SetInteger (string name, int value) { parameters[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) { return new AnimatorStateInfo(); }
	}

	public struct AnimatorStateInfo {
		/// <summary>
		/// Always false in this stub, while Unity compares the name with the animator's current
		/// state.
		/// </summary>
		public bool IsName (string name) { return false; }
	}

	public class AudioSource : Component {
		public AudioClip clip;
		float end;

		public bool isPlaying { get { return clip != null && Time.time < end; } }

		public void Play () { end = Time.time + (clip?.length ?? 0); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
	public class Image : Behaviour { public Sprite sprite; public Color color = Color.white; }
	public class Scrollbar : Component { public float size; }
	public class Button : Component { public Action onClick; }
}
