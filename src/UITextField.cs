/*
 * Keeps one public string on a game object, editable in the inspector.
 */
using UnityEngine;

public class UITextField : MonoBehaviour
{
	public string text;
}
