/*
 * Shows the turbo indicator while turbo is active and hides it otherwise.
 */
using UnityEngine;

public class UIIngamePage : MonoBehaviour
{
	public GameObject turbo;	// the turbo indicator

	public void OnTurboActive (bool active)
	{
		turbo.SetActive (active);
	}
}
