using UnityEngine;

public class HighwayTutorialManager : MonoBehaviour
{
	public static HighwayTutorialManager Instance;
	public bool TutorialActive;

	void Awake ()
	{
		Instance = this;
		TutorialActive = PlayerPrefs.GetInt (UIStartPage.levelCount) == 7;	// the last level is the tutorial
	}
}
