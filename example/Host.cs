// The example host: plays Unity's part for GameUI, and no more. It builds the scene, runs Awake then Start, then reads
// commands from standard input, one a line (see README.md): frames, keys, taps, button presses and what the rest
// of the game does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// Instance members of any visibility, so Call can reach the private Awake, Start, Update and
	/// OnGUI of each behaviour as well as public button handlers.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	/// <summary>
	/// DeclaredOnly keeps inherited public fields out: without it the wiring loop would also
	/// replace the inherited gameObject field with a fresh panel, and Show would list it.
	/// </summary>
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;	// GameUI's own public fields
	public GameUI ui;

	public Host ()
	{
		// The scene list is static and outlives a Host, so without this a second Host would also
		// run the previous host's behaviours in Awake, Start and every frame.
		GameObject.scene.Clear ();
		Time.time = 0;
		Time.timeScale = 1;
		GameObject game = new GameObject ("Game");
		// The tag lets GameObject.FindGameObjectWithTag("GameplayManagers") return this object
		// while it is active.
		game.tag = "GameplayManagers";
		game.AddComponent<HighwayGameplay> ();
		new GameObject ("Player").AddComponent<PlayerKinematics> ();
		// UIRoot and UISharedData sit on one object; UIRoot's Awake registers it, so
		// Manager<UIRoot>.Get returns it only after the Awake pass below.
		new GameObject ("UIRoot").AddComponent<UIRoot> ().gameObject.AddComponent<UISharedData> ();
		new GameObject ("TutorialManager").AddComponent<HighwayTutorialManager> ();
		new GameObject ("RewardedAds").AddComponent<RewardedAds> ();
		ui = new GameObject ("GameUI").AddComponent<GameUI> ();
		// Each field GameUI declares gets a new object by type: a panel, four numbered objects for
		// an array, or a new object carrying a component of the field's type. Other types, such as
		// guiSkin, are set further down.
		foreach (FieldInfo field in typeof (GameUI).GetFields (Fields)) {
			if (field.FieldType == typeof (GameObject)) {
				GameObject panel = new GameObject (field.Name);
				// Popups start hidden, as do gamePlayCanvas and buttonsBar; everything else starts
				// active. For example "purchaseCoinPopUp" contains "popup" once lowercased, so it
				// is hidden, while "menuCam" stays active.
				panel.SetActive (!field.Name.ToLower ().Contains ("popup") && field.Name != "gamePlayCanvas" && field.Name != "buttonsBar");
				field.SetValue (ui, panel);
			} else if (field.FieldType == typeof (GameObject[]))
				field.SetValue (ui, Enumerable.Range (0, 4).Select (i => new GameObject (field.Name + i)).ToArray ());
			else if (typeof (Component).IsAssignableFrom (field.FieldType))
				field.SetValue (ui, new GameObject (field.Name).AddComponent (field.FieldType));
		}
		// The lock must be each level's first child, because Show and the tests read it as
		// GetChild(0).
		foreach (GameObject level in new[] { ui.level2, ui.level3, ui.level4, ui.level5 })
			Child (level, "Lock");
		// Children are kept in creation order, so Page2 is GetChild(2).
		for (int i = 0; i < 3; i++)
			Child (ui.purchasePopUp, "Page" + i);
		// This nesting is the path that Currency looks up; only the coins field gets a preset
		// text.
		Child (Child (ui.currencyBar, "DiamondsItem"), "ValueTextField").AddComponent<UITextField> ();
		Child (Child (ui.currencyBar, "CoinsItem"), "ValueTextField").AddComponent<UITextField> ().text = "0";
		// Gives the camera and each weapon mesh an Animation, so their animation property is not
		// null and named states can be read.
		ui.fpsCam.AddComponent<Animation> ();
		foreach (GameObject mesh in ui.weaponMesh)
			mesh.AddComponent<Animation> ();
		foreach (GameObject gun in ui.guns)
			gun.AddComponent<WeaponBehavior> ().bulletsLeft = 100;
		// The camera starts disabled, so a test can tell whether Start turned it on.
		ui.gamePlayCam.AddComponent<Camera> ().enabled = false;
		// Show prints the timer as hidden whenever this parent object is inactive.
		ui.timerUI.transform.parent = new GameObject ("Timer").transform;
		ui.ingamePage.turbo = Child (ui.ingamePage.gameObject, "Turbo");
		ui.ingamePage.turbo.SetActive (false);
		ui.guiSkin = new GUISkin { customStyles = new[] { new GUIStyle (), new GUIStyle (), new GUIStyle (), new GUIStyle () } };
		// Every active behaviour gets Awake before any gets Start. Behaviours is collected again
		// for each message, so an object activated during Awake still gets Start.
		foreach (string message in new[] { "Awake", "Start" })
			foreach (MonoBehaviour behaviour in Behaviours ())
				Call (behaviour, message);
	}

	/// <summary>
	/// The parent setter also appends to the parent's children, which fixes the index that GetChild
	/// uses.
	/// </summary>
	static GameObject Child (GameObject parent, string name)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// A snapshot of active objects only, so behaviours that activate or create objects while being
	/// called do not break the loops that use it.
	/// </summary>
	static List<MonoBehaviour> Behaviours ()
	{
		return GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
	}

	/// <summary>
	/// A behaviour without the named method is skipped silently; arguments are null, so only
	/// parameterless methods can be called.
	/// </summary>
	static void Call (object target, string method)
	{
		MethodInfo info = target.GetType ().GetMethod (method, Members);
		if (info != null)
			info.Invoke (target, null);
	}

	// One frame of 1/30 s: Update, then OnGUI for each of the frame's events, on every behaviour, then the Invokes that are due.
	public void Frame ()
	{
		// Frames are 1/30 s scaled by timeScale, so at timeScale 0 the game's time stands still
		// while frames still run.
		Time.deltaTime = Time.timeScale / 30f;
		Time.time += Time.deltaTime;
		List<MonoBehaviour> behaviours = Behaviours ();
		foreach (MonoBehaviour behaviour in behaviours)
			Call (behaviour, "Update");
		// GUI.Button only reports a press during MouseUp, so a tap can press buttons during just
		// this one pass of the frame.
		foreach (EventType type in GUI.tap != null ? new[] { EventType.Layout, EventType.MouseUp, EventType.Repaint } : new[] { EventType.Layout, EventType.Repaint }) {
			Event.current.type = type;
			foreach (MonoBehaviour behaviour in behaviours)
				Call (behaviour, "OnGUI");
		}
		// The list is copied before the loop, so invoked methods can add or cancel invokes. Remove
		// returns false for an entry that a call earlier in this loop cancelled, and that entry is
		// skipped.
		foreach (MonoBehaviour behaviour in behaviours)
			foreach (KeyValuePair<string, float> invoke in behaviour.invokes.ToList ())
				if (invoke.Value <= Time.time && behaviour.invokes.Remove (invoke))
					Call (behaviour, invoke.Key);
		// Keys and taps last one frame: "key Escape" followed by "wait 0.1" delivers the key to
		// the first of its three frames only.
		Input.keyDown = KeyCode.None;
		GUI.tap = null;
	}

	public void Do (string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words [0]) {
		case "wait":
			// Seconds become rounded frames: "wait 0.1" runs 3, "wait 1.5" runs 45; zero or
			// negative runs none.
			for (int i = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) * 30); i > 0; i--)
				Frame ();
			break;
		case "key":
			Input.keyDown = (KeyCode)Enum.Parse (typeof (KeyCode), words [1]);
			break;
		case "click":
			GUI.tap = new[] { float.Parse (words [1], CultureInfo.InvariantCulture), float.Parse (words [2], CultureInfo.InvariantCulture) };
			break;
		case "press":
			// Runs a GameUI method directly, outside any frame, as a UI button's callback would.
			Call (ui, words [1]);
			break;
		case "set":
			Set (words [1].Split ('.'), words [2]);
			break;
		case "pref":
			int number;
			// "pref level 3" stores an int; anything that is not an integer is stored as a string.
			if (int.TryParse (words [2], out number))
				PlayerPrefs.SetInt (words [1], number);
			else
				PlayerPrefs.SetString (words [1], words [2]);
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	// A static field, or a field or property of each of the scene's components of that type.
	void Set (string[] name, string value)
	{
		// Looks the type up by name in GameUI's assembly. A field is used before a property of the
		// same name. A static member is set once; an instance member is set on every matching
		// component, active or not, so "set WeaponBehavior.bulletsLeft 0" empties all four guns.
		// "87.9" converts to a float and "true" to a bool.
		Type type = typeof (GameUI).Assembly.GetType (name [0]);
		FieldInfo field = type.GetField (name [1]);
		PropertyInfo property = type.GetProperty (name [1]);
		object converted = Convert.ChangeType (value, field != null ? field.FieldType : property.PropertyType, CultureInfo.InvariantCulture);
		bool isStatic = field != null ? field.IsStatic : property.GetMethod.IsStatic;
		IEnumerable<object> targets = isStatic ? new object[] { null } : GameObject.scene.SelectMany (g => g.components).Where (type.IsInstanceOfType);
		foreach (object target in targets) {
			if (field != null)
				field.SetValue (target, converted);
			else
				property.SetValue (target, converted);
		}
	}

	public string Currency (string item)
	{
		// The item's ValueTextField child, as wired in the constructor.
		return ui.currencyBar.transform.FindChild (item + "/ValueTextField").GetComponent<UITextField> ().text;
	}

	void Show ()
	{
		// A timer is reported only while its parent object is active.
		Console.WriteLine ("hits " + ui.hitCountText.text + " | diamonds " + ui.diamondCountText.text + " | speed " + ui.speedText.text
			+ " | coins " + ui.coinCount.text + " | timer " + (ui.timerUI.transform.parent.gameObject.activeSelf ? ui.timerUI.text : "hidden"));
		Console.WriteLine ("health " + ui.healthBar.fillAmount.ToString (CultureInfo.InvariantCulture)
			+ " | currency diamonds " + Currency ("DiamondsItem") + ", coins " + Currency ("CoinsItem"));
		Console.WriteLine ("leveltext " + ui.leveltext.text.Replace ("\n", "/"));
		// Names of GameUI's panel fields that are currently active.
		Console.WriteLine ("active " + string.Join (" ", typeof (GameUI).GetFields (Fields)
			.Select (f => f.GetValue (ui) as GameObject).Where (g => g != null && g.activeSelf).Select (g => g.name)));
		// Levels whose first child, the lock, is active.
		Console.WriteLine ("locked " + string.Join (" ", new[] { ui.level2, ui.level3, ui.level4, ui.level5 }
			.Where (l => l.transform.GetChild (0).gameObject.activeSelf).Select (l => l.name)) + " | turbo " + (ui.ingamePage.turbo.activeSelf ? "on" : "off"));
		Console.WriteLine ("isGamePlay " + HighwayGameplay.isGamePlay + " | timeScale " + Time.timeScale.ToString (CultureInfo.InvariantCulture));
	}

	static void Main ()
	{
		Host host = new Host ();
		bool quit = false;
		Application.quitting += () => quit = true;
		string line;
		// Stops at end of input, or after Application.Quit raises quitting.
		while (!quit && (line = Console.ReadLine ()) != null)
			host.Do (line);
		// Writes the prefs file once, at exit.
		PlayerPrefs.Save ();
	}
}
