// Stands in for the Unity engine: objects, components and the scene's look-ups.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static Object Instantiate(Object original) {
			Component part = original as Component;
			GameObject source = part != null ? part.gameObject : (GameObject)original;
			GameObject copy = source.Clone();
			return part != null ? copy.GetComponent(part.GetType()) : copy;
		}

		/// <summary>
		/// The rotation is ignored in this stub, whereas Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			(copy as GameObject ?? ((Component)copy).gameObject).transform.position = position;
			return copy;
		}

		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects) {
				found.AddRange(go.components.FindAll(type.IsInstanceOfType));
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}

		public static T FindObjectOfType<T>() where T : Object {
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public static GameObject Find(string name) {
			return Engine.objects.Find(go => go.name == name);
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			Engine.Serialize(part);
			Engine.Send(part, "Awake");
			return part;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal GameObject Clone() {
			// The copy keeps the source's name in this stub. Unity appends "(Clone)", so
			// GameObject.Find by the prefab name succeeds here where it would fail in Unity.
			GameObject copy = new GameObject(name) { tag = tag };
			copy.components.Clear();
			foreach (Component part in components) {
				Component clone = part.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
				Engine.Serialize(clone);
			}
			foreach (Component part in copy.components.ToArray()) {
				Engine.Send(part, "Awake");
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public void Translate(float x, float y, float z) {
			position = new Vector3(position.x + x, position.y + y, position.z + z);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(System.Collections.IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines() {
			Engine.routines.ForEach(r => r.done |= r.owner == this);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>Remembers the clip it plays; moves nothing.</summary>
	public class Animation : Behaviour {
		public string clip;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Play(string name) {
			clip = name;
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		/// <summary>
		/// The body is empty in this stub, whereas Unity's Rewind resets the playing animations to
		/// their start.
		/// </summary>
		public void Rewind() {
		}
	}

	/// <summary>A box of the given size, centred on the object's position.</summary>
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size;

		internal bool Holds(Vector3 p, Vector3 extent) {
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) * 2 < size.x + extent.x && Math.Abs(p.y - c.y) * 2 < size.y + extent.y;
		}
	}
}
