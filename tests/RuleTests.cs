/*
 * Checks rules that hang on numbers: power-up length by level, the jetpack cancel, invincibility,
 * per-mode records, store price growth and cap, gem shortfall popups, GO button states, the rate
 * prompt schedule, the resume countdown and achievement thresholds. Each case starts from
 * Play.Start or Play.Game, so prefs seeded in the callback are the whole starting state.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void PowerUpLastsTheTimeOfItsLevel()
	{
		// Each row holds pref key, upgrade level, power and expected seconds: Jetpack at level 4
		// lasts 12, Invencibility at level 1 lasts 5.
		var table = new[] { ("Turbo", 2, PowerUps.Turbo, 10f), ("Jetpack", 4, PowerUps.JetPack, 12f), ("Invencibility", 1, PowerUps.Invencible, 5f), ("Magnet", 3, PowerUps.Magnet, 15f) };
		foreach (var (pref, level, power, seconds) in table)
		{
			// Play.Game resets the engine, so each row runs on a fresh scene.
			Play.Game(() => { PlayerPrefs.SetInt("GameMode", 1); EncryptedPlayerPrefs.SetInt("BoughtGemRush", 1); EncryptedPlayerPrefs.SetInt(pref, level); });
			PlayerControls player = PlayerControls.player;
			// The power is handed over directly rather than earned at a level mark.
			player.temPower = power;
			Play.Run("swipe down");
			// Still active 0.2 seconds before the end and gone 0.1 seconds after it, which pins
			// the length to that window.
			Play.Seconds(seconds - 0.2f);
			Assert.Equal(power, player.temPower);
			// A jetpack holds the player at height 5.
			if (power == PowerUps.JetPack)
				Assert.Equal(5f, player.transform.position.y, 1);
			Play.Seconds(0.3f);
			Assert.Equal(PowerUps.None, player.temPower);
			Assert.False(player.jetpack || player.turbo || player.invencible || player.magnet);
		}
	}

	[Fact]
	public void JetpackButtonCancelsTheJetpack()
	{
		Play.Game(() => EncryptedPlayerPrefs.SetInt("Jetpack", 1));
		PlayerControls.player.temPower = PowerUps.JetPack;
		// OnPowerUp sent to Player toggles the jetpack; the second call ends it, clears the held
		// power and sets JetpackOffset to 1.
		Play.Run("@Player OnPowerUp");
		Assert.True(PlayerControls.player.jetpack);
		Play.Run("@Player OnPowerUp");
		Assert.False(PlayerControls.player.jetpack);
		Assert.Equal(PowerUps.None, PlayerControls.player.temPower);
		Assert.Equal(1f, Play.Find<PlatformCreator>("PlatformCreator").JetpackOffset);
	}

	[Fact]
	public void InvincibleIgnoresObstacles()
	{
		Play.Game(() => EncryptedPlayerPrefs.SetInt("Invencibility", 1));
		PlayerControls player = PlayerControls.player;
		player.temPower = PowerUps.Invencible;
		Play.Run("swipe down");
		float speed = player.Speed;
		PlatformCreator pc = Play.Find<PlatformCreator>("PlatformCreator");
		// The obstacle that cuts speed to 80% elsewhere must not slow an invincible player.
		PoolManager.Pools["Obstacles"].Spawn(pc.Obstacle[0], player.transform.position, Quaternion.identity);
		Host.Frame();
		Assert.True(player.Speed >= speed);
	}

	[Fact]
	public void RecordsAreKeptPerModeAndLevelTypeOnlyWhenBeaten()
	{
		// Level type 1, an unbeatable high score and a stored longest run of 10.
		GameController gc = Play.Game(() => { PlayerPrefs.SetInt("SelectedLevelType", 1); EncryptedPlayerPrefs.SetInt("HSClassicIcy", 99999); PlayerPrefs.SetInt("LRClassicIcy", 10); });
		gc.TotalDistance = 50;
		gc.TotalGems = 3;
		// Only beaten records change: 99999 stays, the longest run rises to 50, and only suffixed
		// keys are written; all 3 gems bank and Record becomes 50.
		gc.EndLevel();
		Assert.Equal(99999, EncryptedPlayerPrefs.GetInt("HSClassicIcy"));
		Assert.Equal(50, PlayerPrefs.GetInt("LRClassicIcy"));
		Assert.Equal(3, PlayerPrefs.GetInt("MGClassicIcy"));
		Assert.Equal(0, PlayerPrefs.GetInt("LRClassic"));
		Assert.Equal(3, EncryptedPlayerPrefs.GetInt("TotalGemas"));
		Assert.Equal(50, EncryptedPlayerPrefs.GetInt("Record"));
	}

	[Fact]
	public void StorePriceGrowsWithLevelAndStopsAfterLevelFour()
	{
		Play.Start(() => { EncryptedPlayerPrefs.SetInt("TotalGemas", 2000); EncryptedPlayerPrefs.SetInt("Magnet", 3); });
		// At level 3 Magnet costs 500; buying reaches level 4 with 1500 gems left, and a further
		// Buy at 4 changes nothing.
		Play.Run("StoreMenu", "@Magnet OnClick");
		Assert.Equal("500", Play.Text("Price"));
		Play.Run("Buy");
		Assert.Equal(4, EncryptedPlayerPrefs.GetInt("Magnet"));
		Assert.Equal(1500, EncryptedPlayerPrefs.GetInt("TotalGemas"));
		Play.Run("Buy");
		Assert.Equal(4, EncryptedPlayerPrefs.GetInt("Magnet"));
		Assert.Equal(1500, EncryptedPlayerPrefs.GetInt("TotalGemas"));
	}

	[Fact]
	public void TooFewGemsInTheStoreShowsThePopup()
	{
		Play.Start(() => EncryptedPlayerPrefs.SetInt("TotalGemas", 40));
		// 40 gems cannot pay for Jetpack: the popup replaces the item view and gems stay 40 until
		// ActivaItemView restores it.
		Play.Run("StoreMenu", "@Jetpack OnClick", "Buy");
		Assert.True(Play.Shown("Not Enough Gems"));
		Assert.False(Play.Shown("Items View"));
		Assert.Equal(40, EncryptedPlayerPrefs.GetInt("TotalGemas"));
		Play.Run("ActivaItemView");
		Assert.True(Play.Shown("Items View"));
	}

	[Fact]
	public void GoButtonFollowsModeAndCharacter()
	{
		Play.Start(() => { PlayerPrefs.SetString("Version", "1.30"); EncryptedPlayerPrefs.SetInt("TotalGemas", 100); });
		// The unbought mode shows yellow with a 100-gem price; the next character, unowned, shows
		// red Buy, and Go opens the store with the camera at y -1.65.
		Play.Run("StartMenu", "NextGameMode");
		UISlicedSprite go = Play.Find<UISlicedSprite>("GO Background");
		Assert.Equal(Color.yellow, go.color);
		Assert.Equal("Buy for 100 gems!", Play.Text("GO Label"));
		Play.Run("Right");
		Assert.Equal(Color.red, go.color);
		Assert.Equal("Buy", Play.Text("GO Label"));
		Play.Run("Go");
		Assert.True(Play.Shown("Store"));
		Assert.Equal(-1.65f, Play.Find<MenuNGUI>("MenuManager").camView.position.y);
		// Back on the first character Go buys the mode: 100 spent, flag set, GO green, scene still
		// menu.
		Play.Run("StartMenu", "Left", "Go");
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("TotalGemas"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("BoughtGemRush"));
		Assert.Equal(Color.green, go.color);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void GemRushWithoutGemsShowsThePopup()
	{
		Play.Start(() => PlayerPrefs.SetString("Version", "1.30"));
		// With no gems, Go on the unbought mode shows the popup and loads nothing.
		Play.Run("StartMenu", "NextGameMode", "Go");
		Assert.True(Play.Shown("Not Enough Gems"));
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void RatePopupShowsFromTheFourthMenuLoadUntilRated()
	{
		// Play.Start is the first menu load; the loop makes loads 2 to 4 and the popup appears
		// only after the fourth.
		Play.Start();
		for (int load = 2; load <= 4; load++)
		{
			Assert.False(Play.Shown("Rate Popup"));
			Application.LoadLevel("menu");
			Host.Frame();
		}
		Assert.True(Play.Shown("Rate Popup"));
		// laterRate leaves hasRated at 0; noRate sets -1, and after that a reload shows no popup.
		Play.Run("laterRate");
		Assert.Equal(0, PlayerPrefs.GetInt("hasRated"));
		Play.Run("noRate");
		Application.LoadLevel("menu");
		Play.Run("frames 1");
		Assert.False(Play.Shown("Rate Popup"));
		Assert.Equal(-1, PlayerPrefs.GetInt("hasRated"));
	}

	[Fact]
	public void ResumeCountsDownThreeTwoOne()
	{
		GameController gc = Play.Game();
		// Steps of 1.04 seconds land just past each digit change; time stays frozen through "1"
		// and resumes when the label empties.
		Play.Run("key Escape", "OnResume");
		Assert.Equal("3", Play.Text("Countdown"));
		Play.Seconds(1.04f);
		Assert.Equal("2", Play.Text("Countdown"));
		Play.Seconds(1.04f);
		Assert.Equal("1", Play.Text("Countdown"));
		Assert.Equal(0f, Time.timeScale);
		Play.Seconds(1.04f);
		Assert.Equal("", Play.Text("Countdown"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(gc.Paused);
	}

	[Fact]
	public void AchievementsUnlockAtTheirThresholds()
	{
		GameController gc = Play.Game(() => { PlayerPrefs.SetInt("TotalGames", 9); PlayerPrefs.SetInt("TotalDistanceLife", 9990); });
		// Achiv0 unlocks at 20 gems, not 19, within 5.1 seconds, and is saved as Achiv0 1.
		gc.TotalGems = 19;
		Play.Seconds(5.1f);
		Assert.False(gc.Achives[0]);
		gc.TotalGems = 20;
		Play.Seconds(5.1f);
		Assert.True(gc.Achives[0]);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Achiv0"));
		Assert.False(gc.Achives[1]);
		// On top of 9 prior games and 9990 lifetime metres, EndLevel unlocks 16 and 20 but not 17.
		gc.EndLevel();
		Assert.True(gc.Achives[16]);
		Assert.True(gc.Achives[20]);
		Assert.False(gc.Achives[17]);
	}
}
