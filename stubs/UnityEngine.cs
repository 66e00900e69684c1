/*
 * Stand-in for the Unity engine, the host that no registry serves: only the UnityEngine members
 * that the game's scripts call, plus Engine, which does the host's part (scene loads and frames).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		public static T FindObjectOfType<T> ()
		{
			return Engine.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}
		public Transform transform { get { return (Transform)components [0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }
		public bool CompareTag (string value) { return tag == value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		/// <summary>
		/// A message that no component handles is skipped silently in this stub, whereas Unity's
		/// SendMessage by default logs an error when there is no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToList ())
				c.Call (methodName, value);
		}
		public static GameObject Find (string name)
		{
			return Engine.Objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject (parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			copy.transform.SetParent (parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Skip (1)) {
				Component clone = c.Clone ();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add (clone);
			}
			foreach (Transform child in transform)
				child.gameObject.Copy (copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		internal Component Clone () { return (Component)MemberwiseClone (); }
		internal void Call (string methodName, params object[] args)
		{
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : args);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Engine.Invokes.Add ((Time.time + time, this, methodName));
		}
		public void CancelInvoke (string methodName)
		{
			Engine.Invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform> ();
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}
		public void SetParent (Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			parent?.children.Remove (this);
			parent = newParent;
			parent?.children.Add (this);
			position = p;
			rotation = r;
		}
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 target)
		{
			Vector3 d = target - position;
			double toDegrees = 180 / Math.PI;
			rotation = Quaternion.Euler ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * toDegrees), (float)(Math.Atan2 (d.x, d.z) * toDegrees), 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString () { return $"({x:F2}, {y:F2}, {z:F2})"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }
		// Unity's order: about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) { return Axis (0, 1, 0, y) * Axis (1, 0, 0, x) * Axis (0, 0, 1, z); }
		static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}
		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }
		static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static float Angle (Quaternion a, Quaternion b) { return (float)(Math.Acos (Math.Min (Math.Abs (Dot (a, b)), 1)) * 360 / Math.PI); }
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			float d = Dot (a, b);
			if (d < 0) {
				d = -d;
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			}
			double angle = Math.Acos (Math.Min (d, 1)), s = Math.Sin (angle);
			double wa = s < 1e-6 ? 1 - t : Math.Sin ((1 - t) * angle) / s, wb = s < 1e-6 ? t : Math.Sin (t * angle) / s;
			return new Quaternion ((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
		}
	}

	public class Animator : Behaviour
	{
		public Avatar avatar;
		public RuntimeAnimatorController runtimeAnimatorController;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { return bools.GetValueOrDefault (name); }
	}

	public class Avatar : Object { }
	public class RuntimeAnimatorController : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// In this stub, only Play sets this field and nothing clears it; Unity's read-only
		/// isPlaying turns false by itself once the clip ends.
		/// </summary>
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// In this stub, values live in this dictionary for one run only, so each run starts with
		/// no keys; Unity keeps PlayerPrefs in persistent storage between runs.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static string GetString (string key) { return values.TryGetValue (key, out object v) ? (string)v : ""; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Time
	{
		/// <summary>
		/// These are plain fields that Engine.Frame writes; Unity's Time.time and Time.deltaTime
		/// are read-only properties.
		/// </summary>
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute (string tooltip) { }
	}
	public class HideInInspector : Attribute { }

	/// <summary>
	/// Not a Unity type: the stand-in's driver. It builds a scene through the builder the running
	/// program registered for its name, wakes the loaded behaviours, and runs frames: Start once
	/// before the first Update, Update on active objects' enabled behaviours, then the due Invokes,
	/// each frame a fixed step of scaled time.
	/// </summary>
	public static class Engine
	{
		public const float FrameStep = 1f / 60;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static string Scene;
		internal static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static readonly List<(float due, MonoBehaviour target, string method)> Invokes = new List<(float, MonoBehaviour, string)> ();

		public static void Load (string scene)
		{
			foreach (GameObject g in Objects) {
				g.destroyed = true;
				g.components.ForEach (c => c.destroyed = true);
			}
			Objects.Clear ();
			Invokes.Clear ();
			Scene = scene;
			if (Scenes.TryGetValue (scene, out Action build))
				build ();
			Objects.ToList ().ForEach (Wake);
		}
		internal static void Wake (GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ())
				if (!b.awoken && g.activeInHierarchy) {
					b.awoken = true;
					b.Call ("Awake");
				}
		}
		public static void Frame ()
		{
			List<MonoBehaviour> live = Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
			Time.deltaTime = FrameStep * Time.timeScale;
			foreach (MonoBehaviour b in live.Where (b => !b.started).ToList ())
				if (!b.destroyed && b.gameObject.activeInHierarchy) {
					Wake (b.gameObject);
					b.started = true;
					b.Call ("Start");
				}
			foreach (MonoBehaviour b in live)
				if (!b.destroyed && b.started && b.gameObject.activeInHierarchy)
					b.Call ("Update");
			Time.time += Time.deltaTime;
			foreach (var i in Invokes.Where (i => i.due <= Time.time).ToList ()) {
				Invokes.Remove (i);
				if (!i.target.destroyed)
					i.target.Call (i.method);
			}
		}
		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds; t += FrameStep)
				Frame ();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// In this stub, the new scene replaces every object before this call returns; Unity's
		/// LoadScene completes the load in the next frame.
		/// </summary>
		public static void LoadScene (string sceneName) { Engine.Load (sceneName); }
	}
}
