// The start page's choices.
public class UIStartPage
{
	public static string levelCount = "level";			// PlayerPrefs key of the chosen level number (1 to 7); "levelchallange" in challenge mode
	public static int timeTex, enemyTex, distanceTex;	// challenge mode: time (s), enemies, distance (km)
}
