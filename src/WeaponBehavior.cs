using UnityEngine;

// A gun of GameUI.guns.
public class WeaponBehavior : MonoBehaviour
{
	public int bulletsLeft;
	public static int hitCount;			// enemies hit
	public static bool fireButton;		// firing is allowed
}
