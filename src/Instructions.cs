/*
 * Shows a "How to play" screen laid out in an 800x480 design space and stretched to the real
 * screen. Awake works out the per-axis scale once, and every OnGUI pass applies it before drawing
 * a fixed instructions panel and a picker panel. In the picker, the chosen image's index picks
 * both the large picture and its caption. The Back button returns control to the menu.
 */
using UnityEngine;

public class Instructions : MonoBehaviour
{
	public GUISkin GUIskin;
	float guiRatio;
	float guiRatio2;
	public Texture[] images;
	int sel;

	string InstructionsText="Move by tilting the device or via on screen controls \n Swipe to jump \n Swipe again to Double Jump \n Swipe down to activate power ups \n Collect Gems, avoid obstacles \n and don’'t fall!";
	
	Texture infoImage;
	string infoAbout;
	
	Vector3 GUIsF;

	void Awake()
	{
		float w =Screen.width;
		float h=Screen.height;
		// Each axis scales on its own, so a 1600x960 screen gives 2 and 2, while a 1024x480 screen
		// gives 1.28 and 1 and stretches the layout.
		guiRatio = w/ 800;
		guiRatio2 = h/ 480;
		
		GUIsF = new  Vector3(guiRatio,guiRatio2, 1.0f); 

	}


	void OnGUI () {
		GUI.skin=GUIskin;
		// Because the scale is in the GUI matrix, every rect below is written in 800x480 units.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, GUIsF); 
		GUI.BeginGroup( new Rect( 20f,80f ,760f,400f ), "How to play" ,"Box");
		
		GUI.BeginGroup( new Rect( 20f ,40f ,360f,300f ),"Instructions" ,"Box");                
		// Group rects offset their contents, so this label's corner lands at 20+20, 80+40+40,
		// which is 40,160 in design units.
		GUI.Label( new Rect( 20	,40 ,320f,240f ), InstructionsText);
		GUI.EndGroup();
		
		GUI.BeginGroup( new Rect( 380f ,40f ,360f,300f ), "More Info" ,"Box");
		// SelectionGrid returns the clicked index, or the current sel when nothing is clicked;
		// with four columns, images wrap onto more rows.
		sel = GUI.SelectionGrid (new Rect(20, 40, 320, 100),sel,images,4);
		
		infoImage=images[sel];
		
		// An index with no case keeps the caption from the last matching one.
		switch(sel) {
		case 0:
			infoAbout="You can control the game tilting the device,swiping up to jump and double jump and down to activate power ups";
			break;
		case 1:
			infoAbout="Alternatively you can control the game with on screen arrows, and swiping outside to jump and activate power ups.";
			break;
		case 2:
			infoAbout="Bats make you loose control for a period of time and reduce the jump."; 
			break;
		case 3:
			infoAbout="Rocks give you a little nudge and make loose control for a split second.";
			break;
		case 4:
			infoAbout="Trees give you a little nudge and make loose control for a split second.";
			break;
		case 5:
			infoAbout="Ice speeds you up";
			break;
		case 6:
			infoAbout="Mud reduces the speed";
			break;
		}
		GUI.DrawTexture( new Rect( 10f ,140f ,150f,150f ), infoImage);
		GUI.Label( new Rect( 160	,150 ,200f,150f ), infoAbout);
		GUI.EndGroup();
		GUI.EndGroup();
		
		if (GUI.Button( new Rect( 300f ,425f ,200f,40f ), "Back" ,"ButtonBig"))
		{
			// Needs a MenuNGUI on the main camera; clearing its flag and destroying this object hands
			// the screen back.
			Camera.main.GetComponent<MenuNGUI>().showingMenus = false;
			Destroy(gameObject);
		}
	}
}
