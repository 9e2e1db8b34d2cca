using UnityEngine;

// The gameplay manager, on the object tagged "GameplayManagers".
public class HighwayGameplay : MonoBehaviour
{
	public static bool isGamePlay;		// a run is on
	public int CoinsCollected;			// coins of this run
	public bool Gameplaystarted;
}
