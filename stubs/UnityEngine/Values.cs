// Stands in for the Unity engine: value types and the static services the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public void Set(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color black = new Color(0, 0, 0, 1);

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}
	}

	/// <summary>Seeded once, so that the same input plays the same game.</summary>
	public static class Random {
		static System.Random random = new System.Random(1);

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	/// <summary>Holds the assets (prefabs and sprites) that the host adds.</summary>
	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, Object asset) {
			assets[path] = asset;
			Engine.objects.Remove(asset as GameObject);
		}

		public static Object Load(string path) {
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}

		public static T Load<T>(string path) where T : Object {
			Object asset = Load(path);
			GameObject go = asset as GameObject;
			return asset as T ?? (go != null ? go.GetComponent(typeof(T)) as T : null);
		}
	}

	public enum KeyCode { Space, Escape }

	/// <summary>The host presses a button or holds a key for the next frame, and moves the mouse point
	/// (in world units).</summary>
	public static class Input {
		public static Vector3 mousePosition = new Vector3(float.MaxValue, float.MaxValue, 0);
		static HashSet<object> down = new HashSet<object>();

		public static void Press(int button) {
			down.Add(button);
		}

		public static void Hold(KeyCode key) {
			down.Add(key);
		}

		internal static void Release() {
			down.Clear();
		}

		public static bool GetMouseButtonDown(int button) {
			return down.Contains(button);
		}

		public static bool GetKey(KeyCode key) {
			return down.Contains(key);
		}
	}

	public static class Application {
		public static void Quit() {
			Engine.quit = true;
		}

		public static void LoadLevel(int index) {
			Engine.levelToLoad = index;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
