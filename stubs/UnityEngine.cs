// Stand-in for the Unity engine (namespace UnityEngine), which no registry serves and which is not rebuilt here:
// only the members that the game's scripts and the example call, doing the work that the scripts rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public class Object {
		string ownName;
		internal bool destroyed;
		internal static List<(GameObject obj, float at)> pendingDestroys = new List<(GameObject, float)>();

		public virtual string name { get { return ownName; } set { ownName = value; } }
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy();
			// Unlike Unity, whose clone keeps the original's active state, the copy is always made
			// active here; the rotation argument is ignored.
			copy.activeSelf = true;
			copy.transform.position = position;
			copy.Enable();
			return copy;
		}
		// Takes effect at the end of the frame in which the delay has passed.
		public static void Destroy(Object obj, float t = 0) {
			// A component passed here throws on the cast, while Unity removes just that component.
			pendingDestroys.Add(((GameObject)obj, Time.now + t));
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; }

		public GameObject(string name) : this() {
			this.name = name;
			activeSelf = true;
			// Unity gives a new GameObject a plain Transform; this stub gives it a RectTransform.
			AddComponent<RectTransform>();
		}
		GameObject() {
			scene.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		internal bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			// Only the flag changes: unlike Unity, no OnEnable or OnDisable runs.
			activeSelf = value;
		}
		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
		// A null public string field is left "" as Unity's serializer leaves it.
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { owner = this };
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
			components.Add(c);
			// Awake is never called in this stub, while Unity calls it before OnEnable.
			if (activeInHierarchy) Call(c, "OnEnable");
			return c;
		}
		public static GameObject Find(string name) {
			return scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
		public static GameObject FindWithTag(string tag) {
			return scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}

		internal GameObject Copy() {
			GameObject g = new GameObject { name = name, tag = tag, activeSelf = activeSelf };
			foreach (Component c in components) g.components.Add(c.CopyTo(g));
			foreach (Transform child in transform.children) child.gameObject.Copy().transform.SetParent(g.transform, false);
			return g;
		}
		internal void Enable() {
			if (!activeSelf) return;
			foreach (Component c in components.ToList()) Call(c, "OnEnable");
			foreach (Transform child in transform.children.ToList()) child.gameObject.Enable();
		}
		internal void Remove() {
			destroyed = true;
			scene.Remove(this);
			foreach (Transform child in transform.children) child.gameObject.Remove();
		}
		internal static void Call(Component c, string method, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Component : Object {
		internal GameObject owner;
		internal bool started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() {
			return owner.GetComponent<T>();
		}
		internal virtual Component CopyTo(GameObject g) {
			Component c = (Component)MemberwiseClone();
			c.owner = g;
			c.started = false;
			return c;
		}
	}
	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }
	public class ScriptableObject : Object { }

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal Vector3 lossyScale {
			get { return parent == null ? localScale : Scale(parent.lossyScale, localScale, false); }
		}
		// World position: the parent's position plus the parent's scale times the local position.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition, false); }
			set { localPosition = parent == null ? value : Scale(parent.lossyScale, value - parent.position, true); }
		}
		public Transform GetChild(int index) {
			return children[index];
		}
		// Every caller passes worldPositionStays false: the local values are kept.
		public void SetParent(Transform p, bool worldPositionStays) {
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
		}
		internal override Component CopyTo(GameObject g) {
			Transform t = (Transform)base.CopyTo(g);
			t.parent = null;
			t.children = new List<Transform>();
			return t;
		}
		static Vector3 Scale(Vector3 s, Vector3 v, bool divide) {
			return divide ? new Vector3(v.x / s.x, v.y / s.y, v.z / s.z) : new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		}
	}
	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (length <= maxDistanceDelta) return target;
			float k = maxDistanceDelta / length;
			return current + new Vector3(d.x * k, d.y * k, d.z * k);
		}
	}
	// The stand-in draws nothing, so rotations are not kept.
	public struct Quaternion {
		public static Quaternion identity;
	}
	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Time {
		public static float deltaTime;
		internal static float now;
	}
	public static class Random {
		static System.Random generator = new System.Random();
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}
	public static class Debug {
		static StreamWriter log = new StreamWriter(Path.Combine(AppContext.BaseDirectory, "Player.log")) { AutoFlush = true };
		public static void Log(object message) {
			log.WriteLine(message);
		}
	}
	public static class PlayerPrefs {
		static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		static Dictionary<string, int> prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(path)) : new Dictionary<string, int>();
		public static int GetInt(string key) {
			return prefs.GetValueOrDefault(key);
		}
		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}
		public static void Save() {
			// Values reach the file only here; Unity also writes them when the application quits.
			File.WriteAllText(path, JsonSerializer.Serialize(prefs));
		}
	}
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			// A missing file throws here, whereas Unity's Resources.Load returns null.
			return JsonSerializer.Deserialize<T>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public class Sprite : Object { }
	public class Material : Object { }
	public class Canvas : Behaviour { }
	public class Camera : Behaviour {
		public static Camera main {
			get { GameObject g = GameObject.FindWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; }
		}
	}
	public class AudioSource : Behaviour {
		public bool mute;
		// A field here, so that the host can tell which sounds played since it last looked.
		public bool isPlaying;
		public void Play() {
			isPlaying = true;
		}
	}
	public class Animator : Behaviour {
		public void Play(string stateName) {
			// Only logs the call; no animation state changes.
			Debug.Log("Animator " + name + " plays " + stateName);
		}
	}
	public class BoxCollider2D : Behaviour {
		public Vector2 size;
	}
	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}
}
