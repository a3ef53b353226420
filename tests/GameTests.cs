/*
 * Drives the game scene through the Play helpers and checks its rules: the first-run control
 * choice, levelling and track building, pickups and obstacles, power-ups, pause and options, and
 * scoring at the end of a Gem Rush run. Each test begins with Play.Start or Play.Game, which reset
 * the engine and seed prefs before the scene starts, so no state carries between tests. Checks
 * read live components found by name, the prefs stores, and the log text that Play.Run returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Places an object from the named pool with no rotation; tests drop pickups or obstacles onto
	/// the player this way, then step one frame so the contact resolves.
	/// </summary>
	static Transform Spawn(string pool, Transform prefab, Vector3 at)
	{
		return PoolManager.Pools[pool].Spawn(prefab, at, Quaternion.identity);
	}

	/// <summary>
	/// Must run inside the prefs callback, before the scene starts: GameMode 1 plus the encrypted
	/// BoughtGemRush flag.
	/// </summary>
	static void GemRush()
	{
		PlayerPrefs.SetInt("GameMode", 1);
		EncryptedPlayerPrefs.SetInt("BoughtGemRush", 1);
	}

	/// <summary>
	/// Looked up on each access, so it follows the current scene's PlatformCreator.
	/// </summary>
	static PlatformCreator Creator { get { return Play.Find<PlatformCreator>("PlatformCreator"); } }

	[Fact]
	public void FirstRunWaitsForTheControlChoice()
	{
		// Play.Start leaves Control unset, unlike Play.Game, which is what brings up the chooser.
		Play.Start();
		Play.Run("StartMenu", "Go", "frames 2");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Shown("Control Chooser"));
		// OnScreen saves Control 1, hides the chooser and starts a three-second countdown; time
		// stays frozen until it ends.
		Play.Run("OnScreen");
		Assert.Equal(1, PlayerPrefs.GetInt("Control"));
		Assert.False(Play.Shown("Control Chooser"));
		Assert.Equal("3", Play.Text("Countdown"));
		Play.Seconds(3.1f);
		Assert.Equal(1f, Time.timeScale);
		Play.Run("tilt -1", "frames 10");
		Assert.True(PlayerControls.player.transform.position.x < -1);
	}

	[Fact]
	public void RunLevelsUpOnTheTrackThatNeverEndsUntilAMissedJump()
	{
		// RunTo jumps near each platform end, so the run only ends once the loop below stops
		// jumping.
		GameController gc = Play.Game(GemRush);
		PlayerControls player = PlayerControls.player;
		// At 99 metres no level has come, so LastLevelDistance is 0; crossing 100 sets it to
		// 100..101, raises MaxSpeed to 15.1 and starts a camera shake.
		Play.RunTo(99);
		Assert.Equal(0f, gc.LastLevelDistance);
		Transform cam = Camera.main.transform;
		Vector3 place = cam.position;
		Play.RunTo(101);
		Assert.InRange(gc.LastLevelDistance, 100, 101);
		Assert.Equal(15.1f, player.MaxSpeed, 3);
		Assert.True(cam.GetComponent<Shake>().shake > 0);
		// At 299 LastLevelDistance is still near 100, so no level comes at 200, and the camera is
		// back where it was.
		Play.RunTo(299);
		Assert.InRange(gc.LastLevelDistance, 100, 101);
		Assert.Equal(place, cam.position);
		Play.RunTo(610);
		Assert.False(gc.gameOver);
		Assert.InRange(gc.LastLevelDistance, 600, 601);
		Assert.Equal("610", Play.Text("Distance"));
		Assert.Equal(player.MaxSpeed, player.Speed);
		// Only three platforms exist at once, the farthest beyond z = 20.
		GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");
		Assert.Equal(3, platforms.Length);
		Assert.True(platforms.Max(p => p.transform.position.z) > 20);
		// Plain frames with no swipe miss the next platform end; 2000 frames caps the wait.
		for (int i = 0; i < 2000 && !gc.gameOver; i++) Host.Frame();
		Assert.True(gc.gameOver);
		Assert.True(Play.Shown("Die Screen"));
	}

	[Fact]
	public void RecordMarkerStandsAtTheOldRecord()
	{
		// A stored Record of 500 places the LastRecord marker.
		GameController gc = Play.Game(() => { GemRush(); EncryptedPlayerPrefs.SetInt("Record", 500); });
		Transform marker = GameObject.Find("LastRecord").transform;
		while (!marker.parent && !gc.gameOver) Play.RunTo(gc.TotalDistance + 5);
		// The loop above advanced 5 metres at a time until the marker gained a parent, the
		// platform named "Plataform"; its z plus the distance run must fall in 455..600.
		Assert.Equal("Plataform", marker.parent.name);
		Assert.InRange(marker.position.z + gc.TotalDistance, 500 - 45, 500 + 100);
	}

	[Fact]
	public void PickupsAndObstacles()
	{
		// Double 1 and Bonus 2 are the upgrades in force for this run.
		GameController gc = Play.Game(() => { EncryptedPlayerPrefs.SetInt("Double", 1); EncryptedPlayerPrefs.SetInt("Bonus", 2); });
		PlayerControls player = PlayerControls.player;
		// A point 0.8 below the player; a gem spawned there is collected on the next frame.
		Vector3 feet = player.transform.position + Vector3.up * -0.8f;
		Spawn("Gems", Creator.Gem[0], feet);
		Host.Frame();
		Assert.Equal(1f, gc.TotalGems);
		Assert.Equal("1", Play.Text("Gems"));
		Spawn("Gems", Creator.Star, player.transform.position);
		Host.Frame();
		Assert.True(gc.StarActive);
		Spawn("Gems", Creator.Gem[1], feet);
		Host.Frame();
		// While the star is active the total goes 1, then 3 after Gem[1], then 53 after the
		// Cluster, so Gem[1] adds 2 and the Cluster 50.
		Assert.Equal(3f, gc.TotalGems);
		Spawn("Gems", Creator.Cluster, player.transform.position);
		Host.Frame();
		Assert.Equal(53f, gc.TotalGems);
		Play.Seconds(5.1f);
		Assert.False(gc.StarActive);

		float speed = player.Speed;
		// Obstacle[0] cuts speed to 80% (10 becomes 8), throws the player up faster than 5, drops
		// TurnDamping to 0.1 and sets GoingDown; damping recovers past 0.5 within a second.
		Spawn("Obstacles", Creator.Obstacle[0], player.transform.position);
		Host.Frame();
		Assert.Equal(speed * 0.8f, player.Speed, 1);
		Assert.True(player.rigidbody.velocity.y > 5);
		Assert.Equal(0.1f, player.TurnDamping, 1);
		Assert.Equal(JumpStates.GoingDown, player.JumpState);
		Assert.Equal("explorer hit", Play.Find<AudioSource>("AudioManager").lastPlayed.name);
		Play.Seconds(1);
		Assert.True(player.TurnDamping > 0.5f);

		// Obstacle[2] sticks to the player and halves JumpChange to 0.5.
		Transform bat = Spawn("Obstacles", Creator.Obstacle[2], player.transform.position);
		Host.Frame();
		Assert.True(bat.GetComponent<Obstacle>().StuckToPlayer);
		Assert.Equal(0.5f, player.JumpChange);
		// After both visibility messages and a frame the bat sits 1.5 above the player; 3.1
		// seconds later it is inactive and JumpChange is back to 1.
		bat.gameObject.SendMessage("OnBecameInvisible");
		bat.gameObject.SendMessage("OnBecameVisible");
		Host.Frame();
		Assert.Equal(player.transform.position.y + 1.5f, bat.position.y, 2);
		Play.Seconds(3.1f);
		Assert.False(bat.gameObject.active);
		Assert.Equal(1f, player.JumpChange);
	}

	[Fact]
	public void PowerUpComesAtLevelUpAndEndsByItself()
	{
		GameController gc = Play.Game(() => { GemRush(); EncryptedPlayerPrefs.SetInt("Magnet", 1); });
		PlayerControls player = PlayerControls.player;
		// Reaching 100 metres grants the Magnet power and its icon.
		Play.RunTo(101);
		Assert.Equal(PowerUps.Magnet, player.temPower);
		Assert.Equal("magnet", Play.Find<UISprite>("Power Icon").spriteName);
		Play.Run("swipe down");
		Assert.True(player.magnet);
		Assert.True(Play.Shown("Magnet Effect"));
		// Taken out of its pool parent, a gem 5 to the side and 2 ahead must be pulled in and
		// collected within half a second.
		Transform gem = Spawn("Gems", Creator.Gem[0], player.transform.position + new Vector3(5, 0, 2));
		gem.parent = null;
		Play.Seconds(0.5f);
		Assert.False(gem.gameObject.active);
		// Seven more seconds end the magnet, clear the held power and hide the cooldown.
		Play.Seconds(7);
		Assert.False(player.magnet);
		Assert.Equal(PowerUps.None, player.temPower);
		Assert.False(Play.Shown("Power Cooldown"));
	}

	[Fact]
	public void PauseAndOptionsInTheRun()
	{
		GameController gc = Play.Game();
		Play.Run("key Escape");
		Assert.True(gc.Paused);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Shown("Pause Menu"));
		// Sense 0.2 is stored as 20 on the player, scaled by 100; volume 0.3 goes to the sound
		// pref.
		Play.Run("OnOptions", "SenseChange 0.2", "SenseLetGo", "VolumeChange 0.3", "VolumeLetGo", "ControlSelect On Screen", "OnFps");
		Assert.Equal(20f, PlayerControls.player.sense, 3);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("Control"));
		Assert.True(gc.FPS.enabled);
		Play.Run("Back", "ExitPopup");
		Assert.True(Play.Shown("Exit Popup"));
		Play.Run("Back", "MainMenuPopup");
		Assert.True(Play.Shown("Main Menu Popup"));
		Play.Run("OnResume");
		Play.Seconds(3.1f);
		Assert.False(gc.Paused);
		Play.Run("tilt 1", "frames 10");
		Assert.True(PlayerControls.player.transform.position.x > 1);
		// ExitGame is checked only through its log line.
		Assert.Contains("Application.Quit", Play.Run("ExitGame"));
		// Restart reloads the scene, so the controller is found again by name.
		Play.Run("key Escape", "OnRestart", "frames 2");
		Assert.True(Play.Find<GameController>("GameController").TotalDistance < 1);
		Assert.False(AudioListener.pause);
		Play.Run("key Escape", "GoMainMenu", "frames 2");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(AudioListener.pause);
		// Returning to the menu must leave exactly one CallJavaCode object.
		Assert.Single(Object.FindObjectsOfType(typeof(CallJavaCode)));
	}

	[Fact]
	public void EndOfAGemRushRunScoresRecordsAndBanksHalf()
	{
		// useSwarm enables score submission; 10 gems are already banked.
		GameController gc = Play.Game(() =>
		{
			PlayerPrefs.SetString("useSwarm", "true");
			GemRush();
			EncryptedPlayerPrefs.SetInt("TotalGemas", 10);
		});
		gc.TotalDistance = 250;
		gc.TotalGems = 15;
		// Tilting right for 200 frames runs the player off the track.
		string log = Play.Run("tilt 1", "frames 200");
		Assert.True(gc.gameOver);
		// Score is metres times 10 plus 1500 for this run's 15 gems: 252 metres gives 4020.
		int metres = (int)gc.TotalDistance, score = metres * 10 + 1500;
		Assert.Contains("Swarm.submitScore(705, " + score + ")", log);
		// Records go to the GemR keys only; Classic keys stay 0.
		Assert.Equal(score, EncryptedPlayerPrefs.GetInt("HSGemR"));
		Assert.Equal(metres, PlayerPrefs.GetInt("LRGemR"));
		Assert.Equal(15, PlayerPrefs.GetInt("MGGemR"));
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("HSClassic"));
		// 17 is the 10 already banked plus 7, half of 15 with the fraction dropped.
		Assert.Equal(17, EncryptedPlayerPrefs.GetInt("TotalGemas"));
		Assert.Equal("17", Play.Text("Banked Gems"));
		Assert.Equal(metres + "M X 10", Play.Text("Run Distance"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalGames"));
		Play.Seconds(2.1f);
		Assert.Equal(score.ToString(), Play.Text("Score"));
		Assert.Contains("Swarm.showLeaderboard(705)", Play.Run("ShowLeaderboard"));
		Assert.Contains("I just scored " + score, Play.Run("HeyZap"));
	}
}
