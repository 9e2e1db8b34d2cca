using UnityEngine;

// Hands out the scene's one T, which registers itself when it wakes.
public class Manager<T> : MonoBehaviour where T : Manager<T>
{
	static T instance;

	protected void Awake ()
	{
		instance = (T)this;
	}

	public static T Get ()
	{
		return instance;
	}
}
