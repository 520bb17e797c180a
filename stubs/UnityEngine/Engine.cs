// Stands in for the Unity engine: the scene, the frame loop and the messages it sends to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>The fixed frame step, in seconds, that WaitForSeconds counts in.</summary>
		public const float deltaTime = 0.1f;
		public static int frameCount;
		public static bool quit;
		/// <summary>The host's scene builders, by level index.</summary>
		public static Action[] levels;
		internal static int levelToLoad = -1;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<GameObject> hovered = new HashSet<GameObject>();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeFrame;
			public bool done;
		}

		/// <summary>Clears the scene and builds level index again.</summary>
		public static void Load(int index) {
			Array.ForEach(objects.ToArray(), Doom);
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			hovered.Clear();
			levelToLoad = -1;
			levels[index]();
		}

		public static void Frame() {
			frameCount++;
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts) {
				if (!script.started && !script.destroyed) {
					script.started = true;
					Send(script, "Start");
				}
			}
			Triggers();
			Mouse();
			foreach (MonoBehaviour script in scripts) {
				if (script.enabled && !script.destroyed) {
					Send(script, "Update");
				}
			}
			foreach (Routine routine in routines.ToArray()) {
				if (!routine.done && routine.resumeFrame <= frameCount) {
					Step(routine);
				}
			}
			foreach (Object obj in doomed.ToArray()) {
				Doom(obj);
			}
			doomed.Clear();
			routines.RemoveAll(r => r.done || r.owner.destroyed);
			Input.Release();
			if (levelToLoad >= 0) {
				Load(levelToLoad);
			}
		}

		static void Doom(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				objects.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			} else {
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		static Collider[] Colliders() {
			return Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.enabled);
		}

		/// <summary>Enter when two enabled boxes meet, Exit when they part; a disabled or destroyed
		/// collider sends nothing.</summary>
		static void Triggers() {
			Collider[] colliders = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (a.Holds(b.transform.position, b.size)) {
						now.Add(Tuple.Create(a, b));
					}
				}
			}
			foreach (Tuple<Collider, Collider> pair in now) {
				if (!touching.Contains(pair)) {
					Tell(pair, "OnTriggerEnter");
				}
			}
			foreach (Tuple<Collider, Collider> pair in touching) {
				if (!now.Contains(pair) && Live(pair.Item1) && Live(pair.Item2)) {
					Tell(pair, "OnTriggerExit");
				}
			}
			touching = now;
		}

		static bool Live(Collider c) {
			return !c.destroyed && c.enabled;
		}

		static void Tell(Tuple<Collider, Collider> pair, string message) {
			SendAll(pair.Item1.gameObject, message, pair.Item2);
			SendAll(pair.Item2.gameObject, message, pair.Item1);
		}

		/// <summary>OnMouseExit to the objects the mouse point left, then OnMouseOver to those whose box
		/// holds it.</summary>
		static void Mouse() {
			HashSet<GameObject> now = new HashSet<GameObject>();
			foreach (Collider c in Colliders()) {
				if (c.Holds(Input.mousePosition, new Vector3())) {
					now.Add(c.gameObject);
				}
			}
			foreach (GameObject go in hovered) {
				if (!now.Contains(go) && !go.destroyed) {
					SendAll(go, "OnMouseExit");
				}
			}
			foreach (GameObject go in now) {
				SendAll(go, "OnMouseOver");
			}
			hovered = now;
		}

		static void SendAll(GameObject go, string message, params object[] args) {
			foreach (Component part in go.components.ToArray()) {
				Send(part, message, args);
			}
		}

		/// <summary>Calls the script's method of that name, public or private, if it has one; an
		/// exception is logged and play goes on.</summary>
		internal static void Send(Component part, string message, params object[] args) {
			MethodInfo method = part is MonoBehaviour ? part.GetType().GetMethod(message,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (method == null) {
				return;
			}
			try {
				method.Invoke(part, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		/// <summary>Public List fields of a script are lists of their own, never null.</summary>
		internal static void Serialize(Component part) {
			foreach (FieldInfo field in part.GetType().GetFields()) {
				if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)) {
					object list = field.GetValue(part);
					field.SetValue(part, list == null ? Activator.CreateInstance(field.FieldType)
						: Activator.CreateInstance(field.FieldType, list));
				}
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		/// <summary>Runs a coroutine up to its next yield: WaitForSeconds waits that many frame steps,
		/// anything else one frame.</summary>
		static void Step(Routine routine) {
			try {
				routine.done |= !routine.body.MoveNext();
			} catch (Exception e) {
				Console.Error.WriteLine(e);
				routine.done = true;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeFrame = frameCount + (wait == null ? 1 : Math.Max(1, (int)Math.Round(wait.seconds / deltaTime)));
		}
	}
}
