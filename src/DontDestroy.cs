using UnityEngine;

public class DontDestroy : MonoBehaviour
{

	public static DontDestroy s_Instance = null;

	private void Awake()
	{
		// Later copies destroy themselves, so only the first instance persists across scene loads.
		if ((Object)s_Instance != (Object)null)
		{
			Object.Destroy((Object)base.gameObject);
		}
		else
		{
			s_Instance = this;
			Object.DontDestroyOnLoad((Object)this);
			Screen.sleepTimeout = 0f;
		}
	}
}
