/*
 * Draws a mode-selection screen laid out for 800x480 and scaled to the real screen. Classic can
 * always start, while Gem Rush needs a one-time purchase of 100 gems taken from the stored total.
 * Starting saves the chosen mode and loads the loading scene. Back clears the main camera's
 * MenuNGUI flag and destroys this menu.
 */
using UnityEngine;

public class StartGameMenu : MonoBehaviour {
	public GUISkin GUIskin;
	private float guiRatio;
	private float guiRatio2;
	
	private int toogleGameMode;
	private int gemRush;
	private int gemas;
	private Vector3 GUIsF;
	
	private string[] modos = new []{"Classic","Gem Rush"};
	
	void Awake () {
		gemRush = EncryptedPlayerPrefs.GetInt("BoughtGemRush",0);
		gemas = EncryptedPlayerPrefs.GetInt("TotalGemas",0) ;
		// PlayerPrefs.GetInt returns 0 when no mode has been saved, so Classic is selected first.
		toogleGameMode = PlayerPrefs.GetInt("GameMode");
		
		float screenW = Screen.width;
		float screenH = Screen.height;
		
		// On a 1600x960 screen both ratios are 2, so the outer box at (20,80) is drawn at
		// (40,160).
		guiRatio = screenW / 800f;
		guiRatio2 = screenH / 480f;
		
		GUIsF = new Vector3(guiRatio,guiRatio2,1);
		
	}
	
	
	void OnGUI () {
		
		GUI.skin = GUIskin;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, GUIsF);
			
		GUI.Box(new Rect(20,
						80,
						760,
						400
						),
			"Select Character and Game Mode");
		
		GUI.BeginGroup(new Rect(   40,   //X del tamaño de esta ventanita
							120, //Y del tamaño de esta ventanita
							360,
							300
							),"Characters","Box");
		
		
		GUI.Label(new Rect(20,20,300,100), "Coming Soon");
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(   400,   //X del tamaño de esta ventanita
							120, //Y del tamaño de esta ventanita
							360,
							300
							),"Game Modes","Box");
		
		toogleGameMode = GUI.Toolbar (new Rect (10, 40, 320, 100), toogleGameMode, modos);
		
		if(toogleGameMode == 0){
			GUI.Label(new Rect(10,150,320,150), "Try to run as far as you can, while grabbing gems and avoiding the enemies.");
		} else {
			GUI.Label(new Rect(10,150,320,150), "In this game mode there are no enemies, but there will be a penalty on the total gems sum of half the gems colected.");
		}
		
		GUI.EndGroup();
		//Boton
		if(gemRush != 0 || toogleGameMode == 0){
			if(GUI.Button (new Rect( 195, 
									 425, 
									 200, 
									 40
									),
						"Start!",
						"ButtonBig")){
				PlayerPrefs.SetInt("GameMode",toogleGameMode);
				
				Application.LoadLevel("loading");
			}
		} else if(gemas >= 100){
			if(GUI.Button (new Rect( 195, 
									 425, 
									 200, 
									 40
									),
						"Buy for\n100 Gems",
						"ButtonTiny")){
				// Re-reads the stored total instead of the cached count before deducting. Setting
				// gemRush makes the next OnGUI pass show Start.
				int buy = EncryptedPlayerPrefs.GetInt("TotalGemas",0);
				
				if(100 <= buy){
					EncryptedPlayerPrefs.SetInt("TotalGemas",buy-100);
					EncryptedPlayerPrefs.SetInt("BoughtGemRush",1);
					gemRush = 1;
				}
			}
		} else {
			GUI.Label(new Rect(195,425,200,40),"You need 100 Gems");
		}
	
		if(GUI.Button (new Rect( 400, 
								 425, 
								 200, 
								 40
								),
					"Back",
					"ButtonBig")){
						Camera.main.GetComponent<MenuNGUI>().showingMenus=false;
			GameObject.Destroy(this.gameObject);
		}
	}
}
