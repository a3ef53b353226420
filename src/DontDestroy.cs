/*
 * Keeps the first instance across scene loads, destroys later copies, and sets the screen sleep
 * timeout to zero.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{

	public static DontDestroy s_Instance = null;

	private void Awake()
	{
		if (s_Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			s_Instance = this;
			DontDestroyOnLoad(this);
			Screen.sleepTimeout = 0f;
		}
	}
}
