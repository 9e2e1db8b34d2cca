// Stand-in for the Unity engine (namespace UnityEngine), the host that runs GameUI; Unity itself is not rebuilt.
// It holds only the members the game calls, and the state that the example's frame loop keeps: the scene's
// objects (for Find), the frame's key and tap, the pending Invokes and the game's time. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public static List<GameObject> scene = new List<GameObject> ();	// the loaded scene's objects
		public string name, tag;
		public Transform transform;
		public List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		/// <summary>
		/// Only sets the flag; Unity would also run OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Animation animation { get { return GetComponent<Animation> (); } }

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			foreach (Component component in components) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new object[] { value });
			}
		}

		public static GameObject Find (string name)
		{
			return scene.Find (g => g.activeSelf && g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return scene.Find (g => g.activeSelf && g.tag == tag);
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			// Unlike Unity, the old parent keeps this child in its list, and a null parent throws
			// here rather than detaching.
			set { parentTransform = value; value.children.Add (this); }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Transform FindChild (string path)	// "A/B": child A, then its child B
		{
			Transform found = this;
			// A missing name before the last one throws here, where Unity's Transform.Find gives
			// null.
			foreach (string name in path.Split ('/'))
				found = found.children.Find (t => t.gameObject.name == name);
			return found;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>> ();	// method, Time.time it is due at; the host runs them

		public void Invoke (string methodName, float time)
		{
			invokes.Add (new KeyValuePair<string, float> (methodName, Time.time + time));
		}

		public void CancelInvoke (string methodName)
		{
			invokes.RemoveAll (i => i.Key == methodName);
		}

		public void StopCoroutine (string methodName)
		{
			// no coroutine runs in the stand-in
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] {
			get {
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		/// <summary>
		/// Switches at once, ignoring fadeLength and mode; Unity blends over fadeLength.
		/// </summary>
		public void CrossFade (string animation, float fadeLength, PlayMode mode)
		{
			foreach (AnimationState state in states.Values)
				state.enabled = false;
			this [animation].enabled = true;
		}
	}

	public class AnimationState
	{
		public float normalizedTime;
		public bool enabled;	// playing
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static KeyCode keyDown;	// the key the host holds down this frame

		public static bool GetKeyDown (KeyCode key)
		{
			return key == keyDown;
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here; Unity reports the real screen size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Application
	{
		public static event Action quitting;

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit: the game closes");
			if (quitting != null)
				quitting ();
		}
	}

	// Kept in a file outside the repository, a "key<TAB>value" a line, so that they persist between runs.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "UltimateHighwayChase", "PlayerPrefs.txt");
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs ()
		{
			if (prefs == null)
				prefs = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('\t')).ToDictionary (kv => kv [0], kv => kv [1]) : new Dictionary<string, string> ();
			return prefs;
		}

		public static string GetString (string key)
		{
			string value;
			return Prefs ().TryGetValue (key, out value) ? value : string.Empty;
		}

		public static int GetInt (string key)
		{
			int value;
			int.TryParse (GetString (key), out value);
			return value;
		}

		public static void SetString (string key, string value)
		{
			Prefs () [key] = value;
		}

		public static void SetInt (string key, int value)
		{
			SetString (key, value.ToString ());
		}

		public static void DeleteAll ()
		{
			Prefs ().Clear ();
		}

		public static void Save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllLines (path, Prefs ().Select (kv => kv.Key + "\t" + kv.Value));
		}
	}

	public class GUISkin
	{
		public GUIStyle[] customStyles;
	}

	public class GUIStyle
	{
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct RaycastHit
	{
	}

	public enum EventType { Layout, MouseUp, Repaint }

	// OnGUI runs once for each event of a frame: Layout, MouseUp where there is a tap, then Repaint.
	public class Event
	{
		public static Event current = new Event ();
		public EventType type;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static float[] tap;	// x, y of this frame's tap (origin top left), or null

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			return Event.current.type == EventType.MouseUp && tap != null && tap [0] >= position.x && tap [0] < position.x + position.width
				&& tap [1] >= position.y && tap [1] < position.y + position.height;
		}
	}
}
