/*
 * Drives the menu scene from a fresh start and checks what its screens save or show: the Swarm
 * prompt, character and level choice, the store and in-app gem packs, offer points, stats,
 * options, Swarm screens, the Escape key and links. Calls to outside services are checked as lines
 * in the log text Play.Run returns.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Looked up by name on each access.
	/// </summary>
	static MenuNGUI Menu { get { return Play.Find<MenuNGUI>("MenuManager"); } }

	[Fact]
	public void FirstLaunchAsksForSwarmAndSavesTheAnswer()
	{
		Play.Start();
		Assert.True(Play.Shown("Swarm Popup"));
		Assert.Contains("Swarm.init(342", Play.Run("yesUseFeint"));
		Assert.Equal("true", PlayerPrefs.GetString("useSwarm"));
		// Answering no afterwards overwrites the saved answer and starts no init.
		Assert.DoesNotContain("Swarm.init", Play.Run("noUseFeint"));
		Assert.Equal("false", PlayerPrefs.GetString("useSwarm"));
	}

	[Fact]
	public void ChosenCharacterModeAndLevelTypeStartTheGame()
	{
		Play.Start(() => PlayerPrefs.SetString("Version", "1.30"));
		// Three Rights step to Santa and RightLevelType to Icy Cave; the green GO background means
		// this choice can start a run.
		Play.Run("StartMenu", "Right", "Right", "Right", "RightLevelType");
		Assert.Equal("Santa", Play.Text("Char Name"));
		Assert.Equal("santa", Play.Find<UISprite>("Char Sprite").spriteName);
		Assert.Equal("Icy Cave", Play.Text("Level Type"));
		Assert.Equal(Color.green, Play.Find<UISlicedSprite>("GO Background").color);
		Play.Run("Go", "frames 2");
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal(Chars.Santa, PlayerControls.player.selectedChar);
		// No Lava object exists in the Icy Cave game scene.
		Assert.False(Play.Shown("Lava"));
	}

	[Fact]
	public void StoreSpendsGemsAndLevelsTheItemUp()
	{
		Play.Start(() => EncryptedPlayerPrefs.SetInt("TotalGemas", 500));
		// "@Turbo OnClick" sends OnClick to the Turbo object; at level 0 the price is 50, and
		// buying leaves 450 of 500, raises Turbo to 1, shows the next price 200 and sets Achiv26.
		Play.Run("StoreMenu", "@Turbo OnClick");
		Assert.Equal("50", Play.Text("Price"));
		Play.Run("Buy");
		Assert.Equal("450", Play.Text("Gems"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Turbo"));
		Assert.Equal("200", Play.Text("Price"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Achiv26"));
		Play.Run("Back");
		Assert.Equal("8", Play.Text("Badge Count"));
	}

	[Fact]
	public void GemPackIsNeverPaidUntilThePluginSaysPurchased()
	{
		Play.Start();
		// Buying a pack only logs the plugin request; gems stay 0 until the receiver gets a
		// message.
		Assert.Contains("UnityAndroidInterface.PurchaseItem(5000_gems2)", Play.Run("BuyGems", "Buy5000"));
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("TotalGemas"));
		// The receiver splits this on '|' into order, product and state and forwards it; PURCHASED
		// for 5000_gems2 banks 5000.
		Play.Run("@UnityGameObjectReceiver PurchaseStateChanged 7|5000_gems2|PURCHASED");
		Assert.Equal(5000, EncryptedPlayerPrefs.GetInt("TotalGemas"));
		Assert.Equal("5000", Play.Text("Gems"));
	}

	[Fact]
	public void OfferPointsAreSpentIntoGems()
	{
		Play.Start(() => EncryptedPlayerPrefs.SetInt("TotalGemas", 5));
		Play.Run("StoreMenu");
		// 30 offer points on 5 banked gems; GetObsidian and 1.1 seconds turn them into 35 gems in
		// prefs, label and menu, leaving 0 points.
		TapjoyPlugin.AwardTapPoints(30);
		Play.Run("@CallJavaCode GetObsidian");
		Play.Seconds(1.1f);
		Assert.Equal(35, EncryptedPlayerPrefs.GetInt("TotalGemas"));
		Assert.Equal("35", Play.Text("Gems"));
		Assert.Equal(35, Menu.gemas);
		Assert.Equal(0, TapjoyPlugin.QueryTapPoints());
	}

	[Fact]
	public void StatsShowLifetimeAndPerModeRecords()
	{
		Play.Start(() =>
		{
			PlayerPrefs.SetInt("TotalGames", 4);
			PlayerPrefs.SetInt("TotalDistanceLife", 900);
			EncryptedPlayerPrefs.SetInt("HSGemRIcy", 4200);
			PlayerPrefs.SetInt("LRGemRIcy", 300);
			EncryptedPlayerPrefs.SetInt("Achiv5", 1);
		});
		// The Gem Rush Icy mode reads the GemRIcy keys.
		Play.Run("StatsMenu", "OnModeChange Gem Rush Icy");
		Assert.Equal("4", Play.Text("Total Games"));
		Assert.Equal("900", Play.Text("Total Distance"));
		Assert.Equal("4200", Play.Text("High Score"));
		Assert.Equal("300", Play.Text("Longest Run"));
		// Row 5's achievement is set and shows green; Row 6's is not and shows red.
		Assert.Equal(new Color(0.1f, 0.5f, 0.1f, 1), Play.Find<UISlicedSprite>("Row 5").color);
		Assert.Equal(new Color(0.5f, 0.1f, 0.1f, 1), Play.Find<UISlicedSprite>("Row 6").color);
	}

	[Fact]
	public void OptionsAreSaved()
	{
		Play.Start();
		// Xperia Play saves Control 2 and its icon; slider 0.7 is stored as 70.
		Play.Run("OptionsMenu", "ControlSelect Xperia Play", "SenseChange 0.7", "SenseLetGo", "VolumeChange 0.5", "VolumeLetGo");
		Assert.Equal(2, PlayerPrefs.GetInt("Control"));
		Assert.Equal("Xperia-PLAY", Play.Find<UISprite>("Control Icon").spriteName);
		Assert.Equal(70f, PlayerPrefs.GetFloat("Sense"), 3);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("sound"));
		// The menu's Sound button mutes: pref and listener volume drop to 0 and the Off icon
		// shows.
		Play.Run("Back", "Sound");
		Assert.Equal(0f, PlayerPrefs.GetFloat("sound"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(Play.Shown("Sound On"));
		Assert.True(Play.Shown("Sound Off"));
	}

	[Fact]
	public void SwarmScreensReachTheService()
	{
		Play.Start(() => PlayerPrefs.SetString("useSwarm", "true"));
		// With useSwarm true each button logs its Swarm call.
		string log = Play.Run("Leaderboards", "MoreAchievs", "OpenFeint");
		Assert.Contains("Swarm.showLeaderboards()", log);
		Assert.Contains("Swarm.showAchievements()", log);
		Assert.Contains("Swarm.showDashboard()", log);
	}

	[Fact]
	public void EscapeAndLinks()
	{
		Play.Start();
		// A first Escape opens the exit popup; a second closes it back to the main menu.
		Play.Run("key Escape");
		Assert.True(Play.Shown("Exit Popup"));
		Play.Run("key Escape");
		Assert.False(Play.Shown("Exit Popup"));
		Assert.True(Play.Shown("Main Menu"));
		// After these buttons hasRated reads -1.
		string log = Play.Run("Site", "Rate", "Heyzap", "ExitGame");
		Assert.Contains("OpenURL http://www.studio.example/", log);
		Assert.Contains("OpenURL market://details?id=", log);
		Assert.Contains("Heyzap check-in", log);
		Assert.Contains("Application.Quit", log);
		Assert.Equal(-1, PlayerPrefs.GetInt("hasRated"));
	}
}
