/*
 * Shows a fixed "About" panel with a logo and credits text, scaled from an 800x480 layout to the
 * real screen size. Pressing Back closes the panel, tells the main camera's MenuNGUI that no menu
 * is showing, and destroys this object.
 */
using UnityEngine;

public class About : MonoBehaviour {
	
	public GUISkin GUIskin;
	
	public Texture2D logo;
	
	string aboutText = "Original Game and Idea:\n" +
		"Alex Example\n"+
		"Mobile Adaption:\n" +
		" Sam Example\n" +
		"2012\n"+
		"Music by\n" +
		"Example Studio (http://studio.example/blog)";
	float guiRatio;
	float guiRatio2;
	Vector3 GUIsF;

	void Awake() 
	{
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		// The scale factors are computed once in Awake. On a 1600x960 screen both are 2, so a rect
		// at (20, 80) is drawn at (40, 160).
		guiRatio = screenWidth / 800.0F;
		guiRatio2 = screenHeight / 480.0F;
		GUIsF = new Vector3(guiRatio, guiRatio2, 1.0F);
	}
	
	void OnGUI() 
	{
		GUI.skin = GUIskin;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,
										Quaternion.identity, GUIsF);
		GUI.Box(new Rect(20, 80, 760, 400), "");

		GUI.BeginGroup (new Rect (40, 100, 740, 300), "About the game", "Box");
		GUI.DrawTexture(new Rect(230, 35, 256, 64), logo);
		GUI.Label (new Rect (10, 100, 700, 200), aboutText);
		GUI.EndGroup ();
		
		if (GUI.Button(new Rect(300, 425, 200, 40), "Back", "ButtonBig")) {
			Camera.main.GetComponent<MenuNGUI>().showingMenus = false;
			Destroy(gameObject);
		}

	}
}
