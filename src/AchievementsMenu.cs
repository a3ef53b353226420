/*
 * Draws an achievements list and a stats box on an 800x480 scaled GUI. Start reads the unlock
 * flags, the distance record and the total gems from EncryptedPlayerPrefs once. OnGUI only draws
 * from those cached values. The Sync button forwards to the SwarmController on the "Swarm" object,
 * and Back closes the menu as the About panel does.
 */
using UnityEngine;

public class AchievementsMenu : MonoBehaviour {
	
	public GUISkin GUIskin;

	float guiRatio;
	float guiRatio2;
	/// <summary>
	/// The first instance is kept. Unity's bool test treats a destroyed component as false, so a
	/// later menu replaces a destroyed one.
	/// </summary>
	public static AchievementsMenu instance;
	Vector3 GUIsF;

	int record;
	int gems;

	string[] achivementsText = {"20 Gems" ,"50 Gems" ,"100 Gems" ,"200 Gems" ,"So sloooooooooooow....",
		"Can we go faster?" ,"This game is so hard!", "THIS GAME IS IMPOSSIBLE!", "I'm a Rocket Man", 
		"I can run" ,"Not even tired" ,"I'm starting to sweat" ,"Can I stop now?" ,"IMPOSSIBRU!" ,
		"IT'S OVER 9000!" ,"How can I carry so much?" ,"Wait...What?" ,"Did I grab the edge?" ,
		"I can see my house from here." };
	
	bool[] achivements = new bool[20];
	
	void Awake() 
	{
		if(!instance)
		{
			instance = this;
		}
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		guiRatio = screenWidth / 800.0F;
		guiRatio2 = screenHeight / 480.0F;
		GUIsF = new Vector3(guiRatio, guiRatio2, 1.0F);
	}

	// Use this for initialization
	void Start () {
		checkAchivs();
		record = EncryptedPlayerPrefs.GetInt("Record");
		gems = EncryptedPlayerPrefs.GetInt("TotalGemas");
	}

	public void checkAchivs()
	{
		for(int i = 0; i < 20; i++)
		{
			// Slots above 8 read a key three lower. For example, slot 9 reads Achiv6 and slot 19
			// reads Achiv16, while slots 6 to 8 read Achiv6 to Achiv8 directly.
			if(EncryptedPlayerPrefs.GetInt("Achiv"+(i>8 ? i-3 : i),0) != 0)
			{
				achivements[i] = true;
			}
		}
	}
	
	void OnGUI() 
	{
		GUI.skin = GUIskin;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,
										Quaternion.identity, GUIsF);
		GUI.Box(new Rect(20, 80, 380, 400), "Achievements");
		int j = 0;
		for(int i = 0; i < achivementsText.Length; i++)
		{
			// Entries 6 to 8 are never drawn. That leaves 16 rows, which j packs from y 90 down to
			// y 390 with no gaps.
			if(i<6 || i>8)
			{
				if(achivements[i] == true)
				{
					GUI.Label(new Rect(20, 90+20*j, 380, 20), achivementsText[i], "Achi");
				}else{
					GUI.Label(new Rect(20, 90+20*j, 380, 20), achivementsText[i], "noAchi");
				}
				j++;
			}
		} 
		GUI.Box(new Rect(400, 80, 380, 400), "Stats");
		GUI.Box(new Rect(410,105,350,340), "Total Gems: "+gems+"\n\nDistance Record: "+record,"NewsBox");
		if (GUI.Button(new Rect(500, 350, 200, 40), "Sync", "ButtonTiny")) {
			GameObject.Find("Swarm").GetComponent<SwarmController>().syncAchivs();
		}
		if (GUI.Button(new Rect(300, 425, 200, 40), "Back", "ButtonBig")) {
			Camera.main.GetComponent<MenuNGUI>().showingMenus = false;
			Destroy(gameObject);
		}
	}
}
