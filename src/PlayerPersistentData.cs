using UnityEngine;

// What the player keeps between runs, in PlayerPrefs.
public class PlayerPersistentData
{
	public static PlayerPersistentData Instance = new PlayerPersistentData ();

	public int Diamonds {
		get { return PlayerPrefs.GetInt ("Diamonds"); }
		set {
			PlayerPrefs.SetInt ("Diamonds", value);
			PlayerPrefs.Save ();
		}
	}
}
