using UnityEngine;

// The player's car, on the object named "Player".
public class PlayerKinematics : MonoBehaviour
{
	public static int diamondCount;			// diamonds of this life
	public static float speed;				// in Km/h
	public static bool onDiamondCollision;	// set when the car picks up a diamond

	public void OnTimeEndedForReal ()
	{
		speed = 0;
		HighwayGameplay.isGamePlay = false;
	}
}
