// A plain stand-in of the Unity 4.6 engine, which no registry serves: only the members that the game's scripts call,
// and the engine's own part that they rely on (Awake once on every component, then frames that run Update).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class GameObject : Object {
		public Transform transform = new Transform ();
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			Engine.objects.Add (this);
		}

		/// <summary>
		/// Unity runs a new MonoBehaviour's Awake inside AddComponent on an active object; this
		/// stub does not, and Engine.Awake calls it later.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this, name = name };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.Find (c => c is T) as T;
		}

		public void SendMessage (string methodName, object value = null) {
			if (!Call (methodName, value, false)) {
				Console.Error.WriteLine ("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal bool Call (string methodName, object value, bool enabledOnly) {
			bool received = false;
			foreach (var component in components.ToArray ()) {
				var method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null && (!enabledOnly || ((Behaviour)component).enabled)) {
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new[] { value });
					received = true;
				}
			}
			return received;
		}
	}

	public class Transform {
		/// <summary>
		/// Unlike Unity, position and localPosition are independent fields, and eulerAngles keeps
		/// any stored value instead of wrapping it into 0 to 360.
		/// </summary>
		public Vector3 position, localPosition, eulerAngles;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return new Vector3 (Mathf.Lerp (a.x, b.x, t), Mathf.Lerp (a.y, b.y, t), Mathf.Lerp (a.z, b.z, t));
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public override string ToString () {
			return FormattableString.Invariant ($"({x:0.00}, {y:0.00}, {z:0.00})");
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color blue { get { return new Color (0f, 0f, 1f, 1f); } }
		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color (0f, 0f, 0f, 1f); } }

		public static Color Lerp (Color a, Color b, float t) {
			return new Color (Mathf.Lerp (a.r, b.r, t), Mathf.Lerp (a.g, b.g, t), Mathf.Lerp (a.b, b.b, t), Mathf.Lerp (a.a, b.a, t));
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Max (0f, Math.Min (1f, t));
		}

		public static float Sin (float f) {
			return (float)Math.Sin (f);
		}

		public static float Cos (float f) {
			return (float)Math.Cos (f);
		}

		public static int RoundToInt (float f) {
			return (int)Math.Round (f);
		}
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// Fixed at 0.02 s for every frame, where Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Input {
		public static HashSet<string> down = new HashSet<string> (), held = new HashSet<string> ();
		public static float mouseX, mouseY;

		public static bool GetKeyDown (string key) {
			return down.Contains (key);
		}

		public static bool GetKey (string key) {
			return down.Contains (key) || held.Contains (key);
		}

		// Unity's axes, unsmoothed: the mouse's move in this frame, and W/S, D/A as -1, 0 or 1.
		public static float GetAxis (string axis) {
			if (axis == "Mouse X") {
				return mouseX;
			}
			if (axis == "Mouse Y") {
				return mouseY;
			}
			if (axis == "Vertical") {
				return Key ("w") - Key ("s");
			}
			return Key ("d") - Key ("a");
		}

		static float Key (string key) {
			return GetKey (key) ? 1f : 0f;
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Screen {
		public static bool lockCursor;
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;

		/// <summary>
		/// Here isPlaying stays true until Stop is called; in Unity it also turns false once a
		/// non-looping clip finishes.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}

	// The engine's own part: a scene's objects, Awake once on each component, then frames of Time.deltaTime.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();

		public static void Clear () {
			objects.Clear ();
			Time.time = 0f;
			Input.down.Clear ();
			Input.held.Clear ();
			Screen.lockCursor = false;
		}

		public static void Awake () {
			foreach (var o in objects.ToArray ()) {
				o.Call ("Awake", null, false);
			}
		}

		public static void Frame () {
			Time.time += Time.deltaTime;
			foreach (var o in objects.ToArray ()) {
				o.Call ("Update", null, true);
			}
			Input.down.Clear ();
			Input.mouseX = Input.mouseY = 0f;
		}

		public static void Run (float seconds) {
			for (int frames = Mathf.RoundToInt (seconds / Time.deltaTime); frames > 0; frames--) {
				Frame ();
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public Color color = Color.black;
		public string text = "";
	}

	public class Button : Behaviour {
	}

	// Like Unity's slider, it keeps its value within minValue and maxValue.
	public class Slider : Behaviour {
		public float minValue;
		private float max = 1f;
		private float current;

		public float maxValue {
			get { return max; }
			set { max = value; this.value = current; }
		}

		public float value {
			get { return current; }
			set { current = Math.Max (minValue, Math.Min (max, value)); }
		}
	}
}
