using UnityEngine;

// Goes on from the loading scene to the level it names.
public class LoadNext : MonoBehaviour
{
	public string level;

	void Start()
	{
		LoadingScreen.Load(level);
	}
}
