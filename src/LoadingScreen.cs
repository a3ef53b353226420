/*
 * Keeps a single image alive across scene loads and shows it while a level loads. The first
 * instance persists, and any later copy destroys itself. The static Load methods show the image
 * and then start the load, and OnLevelWasLoaded hides it again.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	public Texture2D texture;

	static LoadingScreen instance = null;

	void Awake()
	{
		if(instance) {
			Destroy(this.gameObject);
			return;
		}

		instance = this;

		gameObject.AddComponent<GUITexture>().enabled = false;
		guiTexture.texture = texture;

		// GUITexture places by viewport coordinates, so 0.5,0.5 centres the image.
		transform.position = new Vector3(0.5f, 0.5f, 0.0f);

		DontDestroyOnLoad(this);
	}
		
	public static void Load(int index)
	{
		if(NoInstance()) {
			return;
		}

		instance.guiTexture.enabled = true;

		Application.LoadLevel(index);
	}

	public static void Load(string name)
	{
		if(NoInstance()) {
			return;
		}

		instance.guiTexture.enabled = true;
    	
		Application.LoadLevel(name);
	}

	// The load runs after this frame, so the image is hidden once the level is there.
	void OnLevelWasLoaded(int level)
	{
		guiTexture.enabled = false;
	}

	static bool NoInstance()
	{
		if(!instance) {
			Debug.LogError("Loading Screen is not existing in scene.");
		}
		return !instance;
	}
}
