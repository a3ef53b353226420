/*
 * Runs an NGUI main menu. Awake and Start load saved settings, the gem balance and the selection
 * state from PlayerPrefs and EncryptedPlayerPrefs; after that, button callbacks switch panels in
 * the Menus array, cycle character, game mode and level type, buy store items and gem packs, and
 * finally load the "game" scene. gemas caches the stored "TotalGemas" balance, and each purchase
 * re-reads the stored value before spending. gameMode, gemRush, selectChar and unlockedChars
 * together decide whether the go button reads GO!, Buy or Buy for 100 gems. unlockedChars holds
 * only zeros until StartMenu fills it. Back returns to Menus[0], closes popups, refreshes the
 * buyable badge and swaps the sound icons.
 */
using System.Collections;
using UnityEngine;

public class MenuNGUI : MonoBehaviour
{
	/// <summary>
	/// Number of selectable characters, so indices run 0..3. It sizes unlockedChars and sets the
	/// wrap point in Left and Right.
	/// </summary>
	private const int Chars = 4;
    /// <summary>
    /// Number of level types cycled by LeftLevelType and RightLevelType; toogleLevelType names
    /// types 0 and 1.
    /// </summary>
    private const int LevelTypes = 2;
	/// <summary>
	/// Panels by index. Index 0 is the main menu that Back reactivates. StartMenu opens 1,
	/// StoreMenu 2, StatsMenu 3, OptionsMenu 4, Credits 5, ExitPopup 6 and BuyGems 7; Go hides 8
	/// and shows 9.
	/// </summary>
	public GameObject[] Menus;
	public SwarmController SWARM;
	public GameObject achievementsView;
	/// <summary>
	/// Assigned only by StoreMenu and StatsMenu; Update writes the camera-derived scroll value into
	/// it.
	/// </summary>
	private UIScrollBar scrollBar;
	public GameObject buyableStuff;
	public Transform camView;
	public UILabel charName;
	public UISprite charSprite;
	public UIPopupList controlPop;
	public UISprite controlSprite;
	public bool exit;
	/// <summary>
	/// Read from "GameMode" in Awake (0 when absent). toogleGameMode labels 0 as Classic and any
	/// other value as Gem Rush; NextGameMode cycles it between 0 and 1.
	/// </summary>
	private int gameMode;
	public UILocalize gameModeDesc;
	public UILocalize gameModeLabel;
	public UILocalize LevelTypeName;
	public UILocalize gamemodeTitle;
	/// <summary>
	/// Nonzero once Gem Rush has been bought. StartMenu loads it from "BoughtGemRush" and Go sets
	/// it to 1 after a purchase.
	/// </summary>
	private int gemRush;
	/// <summary>
	/// Cached gem balance shown in gemasLabel. Spending code checks it first, then re-reads the
	/// stored total before deducting.
	/// </summary>
	public int gemas;
	public UILocalize gemasButtonLabel;
	public UILabel gemasLabel;
	public GameObject goButton;
	public UILabel highestRun;
	public UILabel highestScore;
	public UILocalize itemDesc;
	public UILocalize itemTitle;
	public Transform items;
	public GameObject itemsView;
	public UILabel mostGems;
	public GameObject noSound;
	private int numOfBuyable;
	public GameObject popUP;
    public GameObject popUpRate;
    public GameObject popUpSwarm;
	public UILabel price;
	public GameObject scrollB;
	public GameObject scrollBStat;
	/// <summary>
	/// Index into unlockedChars, kept in 0..Chars-1 by Left and Right.
	/// </summary>
	private int selectChar;
    private int _selectedLevelType;
	public Item selectedItem;
	private float sense;
	public UISlider senseSlider;
	public bool showingMenus;
	public GameObject sound;
	/// <summary>
	/// True while the items view is hidden behind the not-enough-gems popup. While it is set, Buy
	/// does nothing; ActivaItemView or Back clears it.
	/// </summary>
	private bool temDeReactivar;
	private float tempVal;
	public UILabel totalDistance;
	public UILabel totalGames;
	public UILabel totalGems;
	/// <summary>
	/// One entry per character; nonzero means playable. After StartMenu, entries 0 and 3 are forced
	/// to 1, and entries 1 and 2 come from "xrs1" and "xrs2", which Buy writes when those items are
	/// bought.
	/// </summary>
	private int[] unlockedChars;
	private float volume;
	public UISlider volumeSlider;
	
	private void Awake()
	{
		gameMode = PlayerPrefs.GetInt("GameMode");
		// Every entry is zero until StartMenu fills the array.
		unlockedChars = new int[Chars];
		
		
		//feint dialog
		if (!PlayerPrefs.HasKey("useSwarm"))
		{
			// Appears only while "useSwarm" is unset, and yesUseFeint or noUseFeint writes that
			// key.
			AskSwarm();
		}
		
		//rate me
		if (!PlayerPrefs.HasKey("hasRated"))
		{
			PlayerPrefs.SetInt("hasRated",0);
		}
		else
		{
			// "hasRated" is a launch counter, and -1 (set by noRate or Rate) stops it. Otherwise
			// each Awake adds one, and the popup appears once the new value reaches 3. For
			// example, a stored 2 becomes 3 and shows the popup. A stored -1 is left alone, giving
			// delay+1 = 0, so no popup. laterRate resets the counter to 0, so three more launches
			// pass before the next prompt.
			int delay = PlayerPrefs.GetInt("hasRated",0);
			if (delay>=0)
				PlayerPrefs.SetInt("hasRated",delay+1);
			if (delay+1 >= 3)
				NGUITools.SetActive(popUpRate,true);
		}
	}
	
	private void Start()
	{
		// Runs when the stored "Version" differs from the running version, including when none is
		// stored. It resets the selection to character 3 and level type 1 and records the current
		// version; otherwise the saved selections are restored.
		if(PlayerPrefs.GetString("Version") != AndroidControll.s_Instance.version){
			selectChar=3;
            _selectedLevelType = 1;
			PlayerPrefs.SetString("Version" ,AndroidControll.s_Instance.version);
		}
		else{
			selectChar=PlayerPrefs.GetInt("SelectedChar");
		    _selectedLevelType = PlayerPrefs.GetInt("SelectedLevelType");
		}	
		if (!PlayerPrefs.HasKey("sound")){
			PlayerPrefs.SetFloat("sound",1f);
		}
		// Exactly one of the two sound icons is deactivated: a saved volume of 0 leaves only
		// noSound visible, and any other value leaves only sound visible.
		if (PlayerPrefs.GetFloat("sound")==0f){
			sound.active=false;
		}
		else{
			noSound.active=false;
		}
		gemas = EncryptedPlayerPrefs.GetInt("TotalGemas",0);
		AudioListener.volume=PlayerPrefs.GetFloat("sound");
	}
	
	private void laterRate ()
	{
		PlayerPrefs.SetInt("hasRated",0);
	}
	private void noRate ()
	{
		PlayerPrefs.SetInt("hasRated",-1);
	}
	
	private void Leaderboards()
	{
		SWARM.ShowLeaderboards();
	}
	private void AskSwarm ()
	{
		NGUITools.SetActive(popUpSwarm,true);
	}
	private void yesUseFeint ()
	{
		SWARM.useSwarm=true;
		PlayerPrefs.SetString("useSwarm","true");
		SWARM.Init();
	}
	private void noUseFeint ()
	{
		SWARM.useSwarm=false;
		PlayerPrefs.SetString("useSwarm","false");
	}
	private void Update()
	{
		if (scrollB.active)
    {
        // Maps camera height to the store scrollbar: y from 0 down to -1.7 gives 0..1. For
        // example, y = -0.85 gives 0.5. The scrollbar is set when the store or stats menu opens.
        tempVal = camView.transform.position.y / -1.7f;
        if (tempVal < 0f) tempVal = 0f;
        if (tempVal > 1f) tempVal = 1f;
        scrollBar.scrollValue = tempVal;
    }
    else if (scrollBStat.active)
    {
        // The stats view scrolls over a longer range, with y from 0 to -4 mapping to 0..1. For
        // example, y = -2 gives 0.5, and the clamps hold the value at the ends.
        tempVal = camView.transform.position.y / -4f;
        if (tempVal < 0f) tempVal = 0f;
        if (tempVal > 1f) tempVal = 1f;
        scrollBar.scrollValue = tempVal;
    }
	}
	
	/// <summary>
	/// Maps the popup's option text to the stored "Control" value 0, 1 or 2 and its icon. Any other
	/// string changes nothing; OptionsMenu does the reverse mapping.
	/// </summary>
	private void ControlSelect(string s)
	{
		if (s == "Tilt")
		{
			PlayerPrefs.SetInt("Control",0);
			controlSprite.spriteName = "tilt";
		}
		if (s == "On Screen")
		{
			PlayerPrefs.SetInt("Control",1);
			controlSprite.spriteName = "joystick_tumb";
		}
		if (s == "Xperia Play")
		{
			PlayerPrefs.SetInt("Control",2);
			controlSprite.spriteName = "Xperia-PLAY";
		}
	}
	
	/// <summary>
	/// Shows the records for the chosen mode. The high score comes from the encrypted store, while
	/// the longest run and the most gems come from plain PlayerPrefs; a string matching no case
	/// updates only the title.
	/// </summary>
	private void OnModeChange(string s)
	{
		gamemodeTitle.key = s;
		gamemodeTitle.UpdateKey();
        switch (s)
        {
            case "Classic":
                highestScore.text = string.Empty + EncryptedPlayerPrefs.GetInt("HSClassic", 0);
                highestRun.text = string.Empty + PlayerPrefs.GetInt("LRClassic", 0);
                mostGems.text = string.Empty + PlayerPrefs.GetInt("MGClassic", 0);
                break;
            case "Gem Rush":
                highestScore.text = string.Empty + EncryptedPlayerPrefs.GetInt("HSGemR", 0);
                highestRun.text = string.Empty + PlayerPrefs.GetInt("LRGemR", 0);
                mostGems.text = string.Empty + PlayerPrefs.GetInt("MGGemR", 0);
                break;
            case "Classic Icy":
                highestScore.text = string.Empty + EncryptedPlayerPrefs.GetInt("HSClassicIcy", 0);
                highestRun.text = string.Empty + PlayerPrefs.GetInt("LRClassicIcy", 0);
                mostGems.text = string.Empty + PlayerPrefs.GetInt("MGClassicIcy", 0);
                break;
            case "Gem Rush Icy":
                highestScore.text = string.Empty + EncryptedPlayerPrefs.GetInt("HSGemRIcy", 0);
                highestRun.text = string.Empty + PlayerPrefs.GetInt("LRGemRIcy", 0);
                mostGems.text = string.Empty + PlayerPrefs.GetInt("MGGemRIcy", 0);
                break;
        }
	}
	
	/// <summary>
	/// Started by Go; the coroutine finishes when the asynchronous load of the "game" scene
	/// completes.
	/// </summary>
	private IEnumerator GOGOGO()
	{
		AsyncOperation async = Application.LoadLevelAsync("game");
        
		yield return async;
	}
	
	/// <summary>
	/// Plays when the mode is available (Classic, or Gem Rush already bought) and the selected
	/// character is unlocked. Otherwise, if the character's value is 1, the press buys Gem Rush for
	/// 100 gems; if the character is locked, it returns to the main menu, opens the store and moves
	/// the camera to y = -1.65, which Update maps to a scroll of about 0.97.
	/// </summary>
	private void Go()
	{
		if ((gemRush!=0 || gameMode==0) && unlockedChars[selectChar]!=0)
		{
			PlayerPrefs.SetInt("GameMode",gameMode);
			Menus[8].SetActiveRecursively(false);
			Menus[9].SetActiveRecursively(true);
			StartCoroutine(GOGOGO());
		}
		else
		{
			if (unlockedChars[selectChar]==1)
			{
				// Checks the cached balance first, and shows popUP when that is short. The stored
				// total is checked again below, and when that second check fails nothing happens.
				if (gemas>=100)
				{
					int gold = EncryptedPlayerPrefs.GetInt("TotalGemas",0);
					if (100<=gold)
					{
						EncryptedPlayerPrefs.SetInt("TotalGemas",gold - 100);
						EncryptedPlayerPrefs.SetInt("BoughtGemRush",1);
						// Awards achievement 25 only if it is not already set in SWARM.achivs.
						if (!SWARM.achivs[25])
						SWARM.getArrayAchive(25);
						gemRush=1;
						goButton.GetComponentInChildren<UISlicedSprite>().color=Color.green;
						goButton.GetComponentInChildren<UILocalize>().key = "GO!";
						goButton.GetComponentInChildren<UILocalize>().UpdateKey();			
					}
				}else
				NGUITools.SetActive(popUP,true);
			}
			else
			{				
				Back();
				StoreMenu();
				camView.transform.position = new Vector3 (camView.transform.position.x,-1.65f,camView.transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Outside the main menu it acts as Back; on the main menu it swaps Menus[0] for the exit panel
	/// Menus[6].
	/// </summary>
	public void ExitPopup()
	{
		if(!Menus[0].active){			
			Back();
		}
		else
		{
			NGUITools.SetActive(Menus[0],false);	
			NGUITools.SetActive(Menus[6],true);	
		}
	}
	//Exit game
	private void ExitGame()
	{
		GameObject.Find("Android Control").GetComponent<AndroidControll>().DisableAds();
		Application.Quit();
	}
	
	/// <summary>
	/// Starts from the stored total rather than the cache, so a negative toAdd subtracts; the
	/// result is written back and shown.
	/// </summary>
	public void UpdateGems(int toAdd)
	{
		gemas=EncryptedPlayerPrefs.GetInt("TotalGemas",0);
		gemas+=toAdd;
		EncryptedPlayerPrefs.SetInt("TotalGemas",gemas);
		gemasLabel.text = gemas + string.Empty;
	}
	
	/// <summary>
	/// An item costs initialCost*(level*3+1). For example, an initialCost of 50 costs 50 at level
	/// 0, 200 at level 1 and 500 at level 3. Buying is allowed while the level is at most 3 and no
	/// shortfall popup is pending. A purchase writes level+1 under the item's prefsName, awards the
	/// matching achievement, then re-reads the balance and refreshes the item with init and Select.
	/// </summary>
	private void Buy()
	{
		if (!selectedItem)
			return;
		if (selectedItem.level <= 3 && !temDeReactivar)
		{
			if (gemas >= selectedItem.initialCost*(selectedItem.level*3+1))
			{
				int gold = EncryptedPlayerPrefs.GetInt("TotalGemas",0);
				// The stored total must also cover the cost; a cached balance above the stored one
				// buys nothing.
				if (selectedItem.initialCost*(selectedItem.level*3+1)<=gold)
				{
					EncryptedPlayerPrefs.SetInt("TotalGemas",gold - selectedItem.initialCost*(selectedItem.level*3+1));
						EncryptedPlayerPrefs.SetInt(selectedItem.prefsName,selectedItem.level +1);
					if (selectedItem.prefsName=="xrs2")
						SWARM.getArrayAchive(23);
					if (selectedItem.prefsName=="xrs1")
						SWARM.getArrayAchive(24);
					if (selectedItem.prefsName=="Turbo")
						SWARM.getArrayAchive(26);
					if (selectedItem.prefsName=="Invencibility")
						SWARM.getArrayAchive(27);
					if (selectedItem.prefsName=="Jetpack")
						SWARM.getArrayAchive(28);
					if (selectedItem.prefsName=="Magnet")
						SWARM.getArrayAchive(29);
					if (selectedItem.prefsName=="Double")
						SWARM.getArrayAchive(30);
					if (selectedItem.prefsName=="Bonus")
						SWARM.getArrayAchive(31);
					gemas = EncryptedPlayerPrefs.GetInt("TotalGemas",0);
					gemasLabel.text = gemas + string.Empty;
					selectedItem.init();
					selectedItem.Select();
				}
			}
			else
			{
				// Hides the items view and raises the shortfall popup; temDeReactivar stays set
				// until ActivaItemView or Back.
				NGUITools.SetActive(itemsView,false);
				NGUITools.SetActive(popUP,true);
				temDeReactivar=true;
			}
		}
	}
	private void MoreAchievs()
	{
		SWARM.ShowAchievements();
	}
	private void Buy1000()
	{
		BuyGemsStore("1000_gems");
	}
	private void Buy2000()
	{
		BuyGemsStore("2000_gems");
	}
	private void Buy5000()
	{
		BuyGemsStore("5000_gems2");
	}
	private void Buy10000()
	{
		BuyGemsStore("10000_gems3");
	}
	private void Buy20000()
	{
		BuyGemsStore("20000_gems");
	}
	/// <summary>
	/// Passes the product id to AndroidPurchases.PurchaseItem, then closes the pack panel and
	/// reopens the store, which re-reads the balance at that moment.
	/// </summary>
	private void BuyGemsStore(string productID)
	{
		AndroidPurchases.PurchaseItem(productID);
		NGUITools.SetActive(Menus[7],false);
		StoreMenu();
	}
	private void BuyGems()
	{
		// Back reactivates Menus[0], so it is hidden again here before the pack panel is shown.
		Back();
		NGUITools.SetActive(Menus[0],false);
		NGUITools.SetActive(Menus[7],true);
	}
	/// <summary>
	/// Restores the items view that Buy hid and re-enables Buy; when no shortfall is pending it
	/// does nothing.
	/// </summary>
	public void ActivaItemView()
	{
		if (temDeReactivar)
		{
			temDeReactivar=false;
			NGUITools.SetActive(itemsView,true);
		}
	}
	private void OpenFeint()
	{
		SWARM.OpenDash();
	}		
	private void Site()
	{
		Application.OpenURL("http://www.studio.example/");
	}	
	private void Heyzap()
	{
		// Ads are disabled around the external call and re-enabled afterwards; Rate, Facebook,
		// Twitter and Wrath follow the same pattern.
		GameObject.Find("Android Control").GetComponent<AndroidControll>().DisableAds();
		HeyzapLib.checkin();
		GameObject.Find("Android Control").GetComponent<AndroidControll>().EnableAds();
	}
	private void TopApps()
	{
		Application.OpenURL("http://ad.leadboltads.net/show_app_wall?section_id=YOUR_SECTION_ID");
	}
	private void Rate()
	{
		// Writing -1 stops the launch counter in Awake from prompting again.
		PlayerPrefs.SetInt("hasRated",-1);
		GameObject.Find("Android Control").GetComponent<AndroidControll>().DisableAds();
		Application.OpenURL("market://details?id=com.example.caverun3d");
		GameObject.Find("Android Control").GetComponent<AndroidControll>().EnableAds();
	}
	private void StartMenu()
	{
		//load gem rush status
		NGUITools.SetActive(Menus[0],false);
		NGUITools.SetActive(Menus[1],true);
		
		// Reloads the purchase state before the toggles below read it.
		gemRush = EncryptedPlayerPrefs.GetInt("BoughtGemRush",0);		
		gemas = EncryptedPlayerPrefs.GetInt("TotalGemas",0);
		// Reads "xrs1" to "xrs3" for indices 1..3. Indices 0 and 3 are then forced to 1, which
		// overrides whatever "xrs3" held.
		for(int i = 1;i<Chars;i++){
			unlockedChars[i] = EncryptedPlayerPrefs.GetInt("xrs"+i,0);
		}
		
		unlockedChars[0] = 1;
		unlockedChars[3] = 1;
		// Order matters: toogleGameMode sets the button for the mode, toogleChar then overrides it
		// for the character, and toogleLevelType sets only the level label.
		toogleGameMode();
		toogleChar();
		toogleLevelType();
	}
    /// <summary>
    /// Sets the level label for types 0 and 1 and always saves the selection, even for a value that
    /// matches no case.
    /// </summary>
    private void toogleLevelType()
    {
        switch (_selectedLevelType)
        {
            case 0:
                LevelTypeName.key = "Lava Cave";
                LevelTypeName.UpdateKey();
                break;
            case 1:
                LevelTypeName.key = "Icy Cave";
                LevelTypeName.UpdateKey();
                break;
        }
        PlayerPrefs.SetInt("SelectedLevelType", _selectedLevelType);
    }
	/// <summary>
	/// When the mode is playable, unlocked characters get a green GO! and locked ones a red Buy.
	/// When Gem Rush is not yet bought, locked characters get a red Buy and unlocked ones a yellow
	/// offer. Characters 0 and 3 set no button text in that case, so the text from toogleGameMode
	/// stays. The selection is saved at the end.
	/// </summary>
	private void toogleChar()
	{
		switch (selectChar)
		{
		case 0:
			charName.text = "Explorer";
			charSprite.spriteName = "player";
			if (gameMode==0 || (gameMode==1&&gemRush==1))
			{
			goButton.GetComponentInChildren<UISlicedSprite>().color=Color.green;
			goButton.GetComponentInChildren<UILocalize>().key = "GO!";
			goButton.GetComponentInChildren<UILocalize>().UpdateKey();
			}
			break;
		case 1:
			charName.text = "Astro";
			charSprite.spriteName = "astro";
			if (gameMode==0 || (gameMode==1&&gemRush==1))
			{
				if (unlockedChars[1]>=1)
				{
					goButton.GetComponentInChildren<UISlicedSprite>().color=Color.green;
					goButton.GetComponentInChildren<UILocalize>().key = "GO!";
					goButton.GetComponentInChildren<UILocalize>().UpdateKey();
				}
				else
				{
					goButton.GetComponentInChildren<UISlicedSprite>().color=Color.red;
					goButton.GetComponentInChildren<UILocalize>().key = "Buy";
					goButton.GetComponentInChildren<UILocalize>().UpdateKey();
				}
			}
			else
			{
				if (unlockedChars[1]==0)
				{
					goButton.GetComponentInChildren<UISlicedSprite>().color=Color.red;
					goButton.GetComponentInChildren<UILocalize>().key = "Buy";
					goButton.GetComponentInChildren<UILocalize>().UpdateKey();					
				}
				else
				{
					goButton.GetComponentInChildren<UISlicedSprite>().color=Color.yellow;
					goButton.GetComponentInChildren<UILocalize>().key = "Buy for 100 gems!";
					goButton.GetComponentInChildren<UILocalize>().UpdateKey();					
				}
			}
			break;
		case 2:
			charName.text = "Fiona";
			charSprite.spriteName = "girl";
			if (gameMode==0 || (gameMode==1&&gemRush==1))
			{
				if (unlockedChars[2]>=1)
				{
					goButton.GetComponentInChildren<UISlicedSprite>().color=Color.green;
					goButton.GetComponentInChildren<UILocalize>().key = "GO!";
					goButton.GetComponentInChildren<UILocalize>().UpdateKey();
				}
				else
				{
					goButton.GetComponentInChildren<UISlicedSprite>().color=Color.red;
					goButton.GetComponentInChildren<UILocalize>().key = "Buy";
					goButton.GetComponentInChildren<UILocalize>().UpdateKey();
				}
			}
			else
			{
				if (unlockedChars[2]==0)
				{
					goButton.GetComponentInChildren<UISlicedSprite>().color=Color.red;
					goButton.GetComponentInChildren<UILocalize>().key = "Buy";
					goButton.GetComponentInChildren<UILocalize>().UpdateKey();					
				}
				else
				{
					goButton.GetComponentInChildren<UISlicedSprite>().color=Color.yellow;
					goButton.GetComponentInChildren<UILocalize>().key = "Buy for 100 gems!";
					goButton.GetComponentInChildren<UILocalize>().UpdateKey();					
				}
			}
			break;
		case 3:
			charName.text = "Santa";
			charSprite.spriteName = "santa";
			if (gameMode==0 || (gameMode==1&&gemRush==1))
			{
			goButton.GetComponentInChildren<UISlicedSprite>().color=Color.green;
			goButton.GetComponentInChildren<UILocalize>().key = "GO!";
			goButton.GetComponentInChildren<UILocalize>().UpdateKey();
			}
			break;
		default:
			break;
		}
		PlayerPrefs.SetInt("SelectedChar",selectChar);
	}

    /// <summary>
    /// Wraps below zero to the last type, so with two types the value alternates between 0 and 1.
    /// </summary>
    private void LeftLevelType()
    {
        _selectedLevelType--;
        if (_selectedLevelType < 0)
            _selectedLevelType = LevelTypes-1;
        toogleLevelType();
    }

    private void RightLevelType()
    {
        _selectedLevelType++;
        if (_selectedLevelType >= LevelTypes)
            _selectedLevelType = 0;
        toogleLevelType();
    }

	private void Right()
	{
		selectChar++;
		if (selectChar>=Chars)
			selectChar=0;
		toogleChar();
	}
	
	/// <summary>
	/// Wraps from 0 to Chars-1, which is 3.
	/// </summary>
	private void Left()
	{
		selectChar--;
		if (selectChar<0)
			selectChar=Chars-1;
		toogleChar();
	}
	
	/// <summary>
	/// Sets the mode label and a base button state; the locked-character check at the end runs
	/// last, so it wins. For example, with Gem Rush unbought and character 1 locked, the button
	/// first turns yellow and then becomes a red Buy.
	/// </summary>
	private void toogleGameMode()
	{
		if (gameMode==0)
		{
			gameModeLabel.key="Classic";
			gameModeDesc.key="classicDescription";
			goButton.GetComponentInChildren<UISlicedSprite>().color=Color.green;
			goButton.GetComponentInChildren<UILocalize>().key = "GO!";
			goButton.GetComponentInChildren<UILocalize>().UpdateKey();
		}
		else
		{
			gameModeLabel.key="Gem Rush";
			gameModeDesc.key="gemrushDescription";
			if (gemRush==0)
			{
				goButton.GetComponentInChildren<UISlicedSprite>().color=Color.yellow;
				goButton.GetComponentInChildren<UILocalize>().key = "Buy for 100 gems!";
				goButton.GetComponentInChildren<UILocalize>().UpdateKey();
			}
			else
			{
				goButton.GetComponentInChildren<UISlicedSprite>().color=Color.green;
				goButton.GetComponentInChildren<UILocalize>().key = "GO!";
				goButton.GetComponentInChildren<UILocalize>().UpdateKey();
			}
		}
		if (unlockedChars[selectChar]==0)
		{
			goButton.GetComponentInChildren<UISlicedSprite>().color=Color.red;
			goButton.GetComponentInChildren<UILocalize>().key = "Buy";
			goButton.GetComponentInChildren<UILocalize>().UpdateKey();					
		}
		gameModeLabel.UpdateKey();
		gameModeDesc.UpdateKey();
	}
	
	/// <summary>
	/// Cycles 0 to 1 and back to 0, then saves the mode before refreshing the labels.
	/// </summary>
	private void NextGameMode()
	{
		gameMode++;
		if (gameMode==2)
			gameMode=0;
		PlayerPrefs.SetInt("GameMode",gameMode);
		toogleGameMode();
	}
	
	/// <summary>
	/// Counts children of items whose Item component reports canBeBought, then shows the badge with
	/// that count when it is above zero. It never hides the badge itself; Back hides it when the
	/// count is zero.
	/// </summary>
	public void numOfBuys()
	{
		numOfBuyable=0;
		gemas=EncryptedPlayerPrefs.GetInt("TotalGemas",0);
		foreach(Transform t in items)
		{
			if(t.GetComponent<Item>()!=null)
			{
				if(t.GetComponent<Item>().canBeBought())
				{
					numOfBuyable++;
				}
			}
		}
		if (numOfBuyable>0)
		{
			NGUITools.SetActive(buyableStuff,true);
			buyableStuff.GetComponentInChildren<UILabel>().text = numOfBuyable + string.Empty;
		}
	}
	
	/// <summary>
	/// Resets the camera to the origin, clears any selected item and its description, disables the
	/// UIAnchor on the items view's parent, and turns off the camera's SpringPosition when one is
	/// present. It then points scrollBar at the store scrollbar that Update drives.
	/// </summary>
	private void StoreMenu()
	{
		NGUITools.SetActive(Menus[0],false);
		camView.localPosition = Vector3.zero;
		gemas = EncryptedPlayerPrefs.GetInt("TotalGemas",0);
		NGUITools.SetActive(itemsView,true);
		gemasLabel.text = gemas + string.Empty;
		itemTitle.key = "Description";
		itemTitle.UpdateKey();
		itemDesc.key = "Select an item from the left side.";
		itemDesc.UpdateKey();
		gemasButtonLabel.key = "Buy";
		gemasButtonLabel.UpdateKey();
		price.text = string.Empty;
		if (selectedItem)
			selectedItem.unSelect();
		selectedItem=null;
		itemsView.transform.parent.GetComponent<UIAnchor>().enabled=false;		
		NGUITools.SetActive(Menus[2],true);	
		
		if (camView.GetComponent<SpringPosition>()!=null)
			camView.GetComponent<SpringPosition>().enabled=false;
		
		scrollBar = scrollB.GetComponent<UIScrollBar>();
	}
	
	/// <summary>
	/// Fills lifetime totals from plain PlayerPrefs and opens the achievements view. It prepares
	/// the camera the same way as StoreMenu but binds scrollBar to the stats scrollbar.
	/// </summary>
	private void StatsMenu()
	{		
		NGUITools.SetActive(Menus[0],false);
		
		totalGames.text = string.Empty + PlayerPrefs.GetInt("TotalGames",0);
		totalDistance.text = string.Empty + PlayerPrefs.GetInt("TotalDistanceLife",0);
		totalGems.text = string.Empty + PlayerPrefs.GetInt("TotalGemsLife",0);
		
		achievementsView.transform.parent.GetComponent<UIAnchor>().enabled=false;
		NGUITools.SetActive(achievementsView,true);
		NGUITools.SetActive(Menus[3],true);	
		
		if (camView.GetComponent<SpringPosition>()!=null)
			camView.GetComponent<SpringPosition>().enabled=false;
		
		camView.localPosition = Vector3.zero;
		scrollBar = scrollBStat.GetComponent<UIScrollBar>();
	}
	
	public void Back()
	{
		// The loop starts at 1, so Menus[0] is left to the explicit activation below.
		for(int i=1;i<Menus.Length;i++)
		{
			if (Menus[i].active){
				NGUITools.SetActive(Menus[i],false);
			}
		}
		if (popUP.active){
			NGUITools.SetActive(popUP,false);
		}
		if (itemsView.active){
			NGUITools.SetActive(itemsView,false);
		}
		if (achievementsView.active){
			NGUITools.SetActive(achievementsView,false);
		}
		NGUITools.SetActive(Menus[0],true);
		// numOfBuys re-reads the balance and recounts the items; the badge is hidden here only
		// when nothing is buyable.
		numOfBuys();
		if (numOfBuyable==0)
		{
			NGUITools.SetActive(buyableStuff,false);
		}
		if (temDeReactivar)
		{
			temDeReactivar=false;
		}
		// trocaSons runs on every Back and swaps which sound icon is active.
		trocaSons();
	}
	
	/// <summary>
	/// Switches from the options panel to the credits panel.
	/// </summary>
	private void Credits()
	{
		NGUITools.SetActive(Menus[4],false);
		NGUITools.SetActive(Menus[5],true);
	}
	private void OptionsMenu()
	{
		int selec = PlayerPrefs.GetInt("Control",0);
		if (selec==0)
		{
			controlPop.selection = "Tilt";
			controlSprite.spriteName = "tilt";
		}
		if (selec==1)
		{
			controlPop.selection = "On Screen";
			controlSprite.spriteName = "joystick_tumb";
		}
		if (selec==2)
		{
			controlPop.selection = "Xperia Play";
			controlSprite.spriteName = "Xperia-PLAY";
		}
		// Sensitivity is stored on a 0..100 scale (default 40) and the slider uses 0..1, so 40
		// becomes 0.4. Volume defaults to 1.
		sense = PlayerPrefs.GetFloat("Sense",40);
		volume = PlayerPrefs.GetFloat("sound",1f);
		
		senseSlider.sliderValue=sense/100f;
		volumeSlider.sliderValue=volume;
		NGUITools.SetActive(Menus[0],false);
		NGUITools.SetActive(Menus[4],true);
	}
	private void Facebook()
	{
		GameObject.Find("Android Control").GetComponent<AndroidControll>().DisableAds();
		Application.OpenURL("https://www.facebook.com/ExampleStudio");
		GameObject.Find("Android Control").GetComponent<AndroidControll>().EnableAds();
	}
	private void Twitter()
	{
		GameObject.Find("Android Control").GetComponent<AndroidControll>().DisableAds();
		Application.OpenURL("https://www.twitter.com/example_dev");
		GameObject.Find("Android Control").GetComponent<AndroidControll>().EnableAds();
	}
	private void Wrath()
	{
		GameObject.Find("Android Control").GetComponent<AndroidControll>().DisableAds();
		Application.OpenURL("http://partner.example/blog");
		GameObject.Find("Android Control").GetComponent<AndroidControll>().EnableAds();
	}
	
	/// <summary>
	/// Scales the slider value, so 0.25 gives 25; it is saved only when SenseLetGo runs.
	/// </summary>
	private void SenseChange(float t)
	{
		sense=t*100;
	}
	private void SenseLetGo()
	{
		PlayerPrefs.SetFloat("Sense",sense);
	}
	/// <summary>
	/// Volume applies at once but is saved only when VolumeLetGo runs.
	/// </summary>
	private void VolumeChange(float t)
	{
		volume=t;
		AudioListener.volume=volume;
	}
	private void VolumeLetGo()
	{
		PlayerPrefs.SetFloat("sound",volume);
	}
	/// <summary>
	/// If the sound icon is showing, the icons are swapped and the game is muted to 0; otherwise
	/// the icons are swapped back and full volume 1 is restored and saved.
	/// </summary>
	private void Sound()
	{
		if (sound.active){
			trocaSons();
			PlayerPrefs.SetFloat("sound",0f);
			AudioListener.volume=0;
		}
		else{		
			trocaSons();
			PlayerPrefs.SetFloat("sound",1f);
			AudioListener.volume=1;
		}
	}
	/// <summary>
	/// Only flips the public exit flag.
	/// </summary>
	public void exitGame()
	{
		exit = !exit;
	}
	
	/// <summary>
	/// When both icons are active, the current listener volume decides which to hide: 0 keeps
	/// noSound and anything else keeps sound. Otherwise the two icons simply swap.
	/// </summary>
	private void trocaSons()
	{
		if (sound.active && noSound.active)
			{
				if (AudioListener.volume==0)
				{
					sound.active=false;
				}
				else
				{
					noSound.active=false;
				}
			}
			else if (sound.active)
			{
				sound.active=false;
				noSound.active = true;
			}
			else
			{
				sound.active=true;
				noSound.active=false;
			}
	}
}
