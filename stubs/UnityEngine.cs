// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): only the
// members that the scripts call, plus PlayerLoop, which does the host's part: Awake, Start, the
// frames, messages, circle triggers and coroutines. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color Lerp (Color a, Color b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.Objects.Add (this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) { activeSelf = value; }

		public static GameObject Find (string name) { return PlayerLoop.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }

		public T GetComponentInChildren<T> () where T : class
		{
			return GetComponent<T> () ?? transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		/// <summary>
		/// Calls the method on every component of this object, private ones too; one that no
		/// component has is an error.
		/// </summary>
		public void SendMessage (string method)
		{
			// A message with no receiver throws here; Unity, by default, logs an error and goes
			// on.
			bool received = false;
			foreach (MonoBehaviour c in components.OfType<MonoBehaviour> ().ToArray ()) received |= PlayerLoop.Call (c, method);
			if (!received)
			{
				throw new MissingMethodException ("SendMessage " + method + " has no receiver on " + name);
			}
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : class { return gameObject.GetComponentInChildren<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) { PlayerLoop.Run (routine); }
		/// <summary>
		/// Only drops the pixel array, while Unity's Destroy removes the object itself.
		/// </summary>
		public static void Destroy (Texture2D texture) { texture.pixels = null; }
	}

	/// <summary>
	/// Position and rotation about z; a child's world position turns with its parents' angles.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles;
		internal List<Transform> children = new List<Transform> ();
		Transform p;

		/// <summary>
		/// Setting a parent never removes the transform from its old parent's children, and setting
		/// null throws; Unity moves the child, and on null makes it a root.
		/// </summary>
		public Transform parent { get { return p; } set { p = value; value.children.Add (this); } }

		float Angle { get { return localEulerAngles.z + (p == null ? 0 : p.Angle); } }

		// The scripts place only objects with no parent, so setting keeps the local position.
		public Vector3 position
		{
			get
			{
				if (p == null) return localPosition;
				double a = p.Angle * Math.PI / 180;
				Vector3 o = p.position, v = localPosition;
				return new Vector3 (o.x + (float)(v.x * Math.Cos (a) - v.y * Math.Sin (a)), o.y + (float)(v.x * Math.Sin (a) + v.y * Math.Cos (a)), o.z + v.z);
			}
			set { localPosition = value; }
		}

		public void Rotate (float x, float y, float z)
		{
			localEulerAngles = new Vector3 (localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);
		}
	}

	public class SpriteRenderer : Component { public Color color; }
	public class TextMesh : Component { public string text = ""; }
	public class CanvasGroup : Component { public float alpha = 1; public bool interactable = true, blocksRaycasts = true; }
	public class Camera : Behaviour { public Color backgroundColor; }
	public class Collider2D : Behaviour { }
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
	public class AudioClip { public string name; }

	public class Animator : Behaviour
	{
		public Dictionary<string, bool> Bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { Bools[name] = value; }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip, float volumeScale) { Debug.Log ("sound: " + clip.name); }
	}

	public static class Time { public static float deltaTime; }

	public static class Random
	{
		static System.Random Source = new System.Random ();
		public static float Range (float min, float max) { return min + (float)Source.NextDouble () * (max - min); }
		public static int Range (int min, int max) { return Source.Next (min, max); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> Values = new Dictionary<string, object> ();
		public static int GetInt (string key) { return Values.TryGetValue (key, out object v) && v is int i ? i : 0; }
		public static void SetInt (string key, int value) { Values[key] = value; }
		public static void SetString (string key, string value) { Values[key] = value; }
	}

	public static class Screen
	{
		public static int width = 180, height = 320;
	}

	public static class Application
	{
		public static string persistentDataPath = Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "lock-game")).FullName;
		/// <summary>
		/// Always false here; Unity gives true when running in the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string identifier = "com.example.lockgame";
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public enum TextureFormat { RGB24 }

	public class Texture2D
	{
		int width, height;
		internal byte[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>
		/// The stand-in screen shows only the background camera's colour.
		/// </summary>
		public void ReadPixels (Rect source, int destX, int destY)
		{
			Color c = PlayerLoop.Objects.Select (o => o.GetComponent<Camera> ()).First (o => o != null).backgroundColor;
			for (int y = destY; y < Math.Min (height, destY + (int)source.height); y++)
			{
				for (int x = destX; x < Math.Min (width, destX + (int)source.width); x++)
				{
					int i = (y * width + x) * 3;
					pixels[i] = (byte)(c.r * 255);
					pixels[i + 1] = (byte)(c.g * 255);
					pixels[i + 2] = (byte)(c.b * 255);
				}
			}
		}

		public void Apply () { }

		public byte[] EncodeToPNG ()
		{
			MemoryStream png = new MemoryStream ();
			new ImageWriter ().WritePng (pixels, width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray ();
		}
	}

	/// <summary>
	/// The host's part: loads the scene (Awake on every component, then Start) and runs frames:
	/// FixedUpdate, trigger enter and exit, Update, then coroutines. Inactive objects and disabled
	/// behaviours get no calls.
	/// </summary>
	public static class PlayerLoop
	{
		class Routine { public IEnumerator Steps; public float Left; }

		public static List<GameObject> Objects = new List<GameObject> ();
		static List<Routine> Routines = new List<Routine> ();
		static HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)> ();
		static Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// A new device: no objects, no coroutines, no saved prefs.
		/// </summary>
		public static void Clear ()
		{
			Objects.Clear ();
			Routines.Clear ();
			Touching.Clear ();
			PlayerPrefs.Values.Clear ();
		}

		public static void Load ()
		{
			Broadcast ("Awake");
			Broadcast ("Start");
		}

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Broadcast ("FixedUpdate");
			Triggers ();
			Broadcast ("Update");
			Resume (false);
			Resume (true);
		}

		public static void Pause ()
		{
			// Sends pause and resume back to back; Unity sends them when the app actually pauses
			// and later returns.
			Broadcast ("OnApplicationPause", true);
			Broadcast ("OnApplicationPause", false);
		}

		// Each message always comes with the same argument types, so a type and a name find the method.
		internal static bool Call (MonoBehaviour c, string method, params object[] args)
		{
			if (!Methods.TryGetValue ((c.GetType (), method), out MethodInfo m))
			{
				Methods[(c.GetType (), method)] = m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Array.ConvertAll (args, a => a.GetType ()), null);
			}
			m?.Invoke (c, BindingFlags.DoNotWrapExceptions, null, args, null);
			return m != null;
		}

		static void Broadcast (string method, params object[] args)
		{
			foreach (GameObject o in Objects.ToArray ())
			{
				foreach (MonoBehaviour c in o.components.OfType<MonoBehaviour> ().ToArray ())
				{
					// Awake also skips disabled behaviours here, unlike Unity, which calls Awake
					// on a disabled script of an active object; so a script disabled before Load
					// gets no Awake.
					if (o.activeInHierarchy && c.enabled) Call (c, method, args);
				}
			}
		}

		static void Triggers ()
		{
			// Any two overlapping circle colliders trigger here, with no trigger flag checked;
			// Unity also needs a Rigidbody2D on one of them and a collider set as trigger.
			List<CircleCollider2D> all = Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<CircleCollider2D> ()).ToList ();
			foreach (CircleCollider2D a in all)
			{
				foreach (CircleCollider2D b in all.Where (b => b != a))
				{
					Vector3 p = a.transform.position, q = b.transform.position;
					bool now = Math.Sqrt ((p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y)) < a.radius + b.radius;
					if (now ? Touching.Add ((a, b)) : Touching.Remove ((a, b)))
					{
						foreach (MonoBehaviour c in a.gameObject.components.OfType<MonoBehaviour> ().ToArray ()) Call (c, now ? "OnTriggerEnter2D" : "OnTriggerExit2D", b);
					}
				}
			}
		}

		internal static void Run (IEnumerator steps)
		{
			Routine r = new Routine { Steps = steps };
			Routines.Add (r);
			Next (r);
		}

		static void Next (Routine r)
		{
			if (!r.Steps.MoveNext ()) Routines.Remove (r);
			else if (r.Steps.Current is WaitForSeconds w) r.Left = w.seconds;
		}

		static void Resume (bool endOfFrame)
		{
			foreach (Routine r in Routines.ToArray ())
			{
				if ((r.Steps.Current is WaitForEndOfFrame) == endOfFrame && !(r.Steps.Current is WaitForSeconds && (r.Left -= Time.deltaTime) > 0)) Next (r);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Color color; }
	public class Toggle : Behaviour { public bool isOn; }
	public class InputField : Behaviour { public string text = ""; }
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IPointerDownHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick (PointerEventData eventData); }
}
