using UnityEngine;

public class UISharedData : MonoBehaviour
{
	public float InterfaceDistance;		// distance covered, in metres
}
