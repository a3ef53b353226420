/*
 * Runs one play session. It turns purchased power-up upgrades into durations, makes the
 * PlatformCreator harder at every level distance, and drives pause, the resume countdown, options
 * and the end-of-run screen. Each frame, Update drains the power and star sliders, ticks the
 * resume countdown and checks the level-up threshold. The Activa methods start coroutines that
 * clear the player's power flags when their time ends. EndLevel adds the run's distance and gems
 * to stored lifetime totals, records and leaderboards. Pausing sets timeScale to 0, so the
 * countdown is timed in real time, and the scene-changing buttons restore timeScale before
 * loading.
 */
using System.Collections;

using UnityEngine;

public class GameController : MonoBehaviour
{
	public const int DistanceToLevelUp = 100;

	/// <summary>
	/// Static, so one handle is shared by every instance of this controller; Awake either reuses
	/// the existing singleton or creates one from the AndroidControl prefab.
	/// </summary>
	private static AndroidControll _ac;

	/// <summary>
	/// Indexed by the stored "Bonus" upgrade level from 0 to 4; the entry is the gem count DoBonus
	/// adds.
	/// </summary>
	private readonly int[] _bonusLevelIncrease = new[] { 0, 25, 50, 100, 250 };
	/// <summary>
	/// Indexed by the stored "Double" upgrade level from 0 to 4; the entry is how many seconds
	/// StartStar keeps the star active, and it is also the star slider's denominator.
	/// </summary>
	private readonly int[] _doubleLevelIncrease = new[] { 0, 5, 10, 15, 20 };
	public GameObject AndroidControl;
	public bool[] Achives;
	private int _bonusLevel;

	/// <summary>
	/// The next level-up needs DistanceToLevelUp times this value beyond LastLevelDistance.
	/// </summary>
	private int _currentLevel = 1;

	private int _doubleLevel;
	public GameObject DieScreen;

	/// <summary>
	/// This field and the other Change fields are applied once per level-up in Update, so the
	/// platform settings move by the same step at every level.
	/// </summary>
	public float GemRateChange = 0.05f;

	public GameObject EscolheControlScreen;
	public HUDFPS FPS;
	public UILabel Gemas;
	private int _invencibilityLevel;
	public GameObject Invencibility;
	private int _jetpackLevel;
	public GameObject Jetpack;
	internal float LastLevelDistance;
	public UILocalize LevelUpTextLabel;
	public string[] LevelUpTexts;
	public UITweener LevelUpTween;
	private bool _levelUp;

	public int LevelUpRumble = 200;
	private int _magnetLevel;
	public GameObject Magnet;

	public float MaxSpeedChange = 0.1f;

	public UILabel Metros;
	public GameObject OptionsMenu;
	public float ObstacleRateChange = 0.05f;
	public GameObject PauseMenu;

	public float PlatformGapChange = 0.05f;

	public float PlatformHeightChange = 0.05f;

	public float PlatformLengthChange = 0.05f;

	public float PlatformRotateChange = 0.05f;

	public float PlatformShiftChange = 0.05f;

	public float PlatformWidthChange = 0.05f;
	public bool Paused;
	public GameObject PopUpExit;
	public GameObject PopUpSure;
	public GameObject PowerButton;

	/// <summary>
	///     Cooldown sprite
	/// </summary>
	public UISprite PowerCdSprite;

	public UISlider PowerSlider;
	public UISprite PowerSprite;
	private SwarmController _swarm;
	private Shake _pShake;
	private PlatformCreator _pc;
	private PlayerControls _player;
	private float _savedTimeScale;
	public bool StarActive;
	public UISlider StarSlider;
	public UILabel TotalAcomGems;
	public UILabel TotalDist;

	internal float TotalDistance;

	internal float TotalGems;
	public UILabel TotalGemsLabel;
	public UILabel TotalScore;
	public GameObject Turbo;
	private int _turboLevel;
	/// <summary>
	/// Real-time stamp of the last countdown tick; Update decrements countdown once a full real
	/// second has passed since it.
	/// </summary>
	private float cdTimer;
	public UISprite controlSprite;

	public UILabel countLabel;
	/// <summary>
	/// Seconds left before a resume takes effect; 0 means no countdown is running.
	/// </summary>
	private int countdown;

	public bool gameOver;
	private bool powerCountingDown;
	private float powerTotalTimer;
	private float sense;

	public UISlider senseSlider;
	private float starTimer;
	/// <summary>
	/// Time.time of the last achievement check, used to throttle checkForAchives.
	/// </summary>
	private float timeCheck;
	/// <summary>
	/// Duration in seconds of the running power, used as the denominator of the power slider.
	/// </summary>
	private int totalToCount;
	private float volume;

	public UISlider volumeSlider;

	#region Powerup Leveling

	/// <summary>
	/// Maps a power and its stored upgrade level to the power's duration in seconds; for example,
	/// Magnet at level 2 lasts 10 seconds. Level 0, levels above 4 and powers without a case give
	/// 0, which RandomEnum treats as not owned.
	/// </summary>
	private static int EscolheNivel(PowerUps p, int level)
	{
		var timeToUp = 0;

		switch (p)
		{
			case PowerUps.Invencible:
				timeToUp = level switch
				{
					1 => 5,
					2 => 8,
					3 => 12,
					4 => 18,
					_ => 0
				};

				break;
			case PowerUps.JetPack:
				timeToUp = level switch
				{
					1 => 3,
					2 => 5,
					3 => 8,
					4 => 12,
					_ => 0
				};

				break;
			case PowerUps.Magnet:
				timeToUp = level switch
				{
					1 => 7,
					2 => 10,
					3 => 15,
					4 => 20,
					_ => 0
				};

				break;
			case PowerUps.Turbo:
				timeToUp = level switch
				{
					1 => 5,
					2 => 10,
					3 => 12,
					4 => 15,
					_ => 0
				};

				break;
		}

		return timeToUp;
	}

	#endregion

	#region Unity Events

	private void Awake()
	{
		// When a control object already exists, its singleton is reused so that only one exists;
		// otherwise one is spawned from the prefab.
		if (GameObject.Find("Android Control"))
		{
			_ac = AndroidControll.s_Instance;
		}
		else
		{
			var ac = Instantiate(AndroidControl, Vector3.zero, Quaternion.identity) as GameObject;
			if (ac != null) _ac = ac.GetComponent<AndroidControll>();
		}

		_pShake = Camera.main.GetComponent<Shake>();
		_player = PlayerControls.player;
		_pc = GameObject.FindWithTag("PlatformCreator").GetComponent<PlatformCreator>();
	}

	private void Start()
	{
		_turboLevel = EscolheNivel(PowerUps.Turbo, EncryptedPlayerPrefs.GetInt("Turbo"));
		_jetpackLevel = EscolheNivel(PowerUps.JetPack, EncryptedPlayerPrefs.GetInt("Jetpack"));
		_invencibilityLevel = EscolheNivel(PowerUps.Invencible, EncryptedPlayerPrefs.GetInt("Invencibility"));
		_magnetLevel = EscolheNivel(PowerUps.Magnet, EncryptedPlayerPrefs.GetInt("Magnet"));

		// These levels index the arrays directly, so the stored values must be 0 to 4 or the
		// lookup throws.
		_doubleLevel = _doubleLevelIncrease[EncryptedPlayerPrefs.GetInt("Double")];
		_bonusLevel = _bonusLevelIncrease[EncryptedPlayerPrefs.GetInt("Bonus")];

		if (GameObject.Find("Swarm")) _swarm = GameObject.Find("Swarm").GetComponent<SwarmController>();

		// Without the Swarm object, a fresh all-false array of the same length is used, so the
		// index checks still work while nothing is reported.
		if (_swarm != null)
			Achives = _swarm.achivs;
		else
			Achives = new bool[Swarm.achievArray.Length];

		if (_ac) _ac.DisableAds();

		timeCheck = Time.time;

		// With no control scheme saved yet, the game starts frozen on the control choice screen;
		// OnTilt or OnScreen saves the choice and starts the resume countdown.
		if (!PlayerPrefs.HasKey("Control"))
		{
			Paused = true;
			countdown = 0;
			countLabel.text = string.Empty;
			Time.timeScale = 0f;
			AudioListener.pause = true;
			NGUITools.SetActive(EscolheControlScreen, true);
		}
	}

	#endregion

	#region Messages Events

	/// <summary>
	/// Scheme 0 is tilt and 1 is on-screen, the same values ControlSelect stores.
	/// </summary>
	private void OnTilt()
	{
		PlayerPrefs.SetInt("Control", 0);
		_player.ChangeControl(0);
		NGUITools.SetActive(EscolheControlScreen, false);
		OnResume();
	}

	private void OnScreen()
	{
		PlayerPrefs.SetInt("Control", 1);
		_player.ChangeControl(1);
		NGUITools.SetActive(EscolheControlScreen, false);
		OnResume();
	}

	#endregion

	#region MonoBehaviour Function Events

	/// <summary>
	/// Runs at most once per time seconds. With 0, as EndLevel passes, it runs at once because
	/// Time.time is never below timeCheck. Each achievement is reported only while its Achives flag
	/// is false, and achievement 13 needs gameOver, so it can only fire from EndLevel.
	/// </summary>
	private void checkForAchives(int time)
	{
		if (Time.time < timeCheck + time || !_swarm)
			return;

		if (!Achives[0] && TotalGems >= 20) _swarm.getArrayAchive(0);
		if (!Achives[1] && TotalGems >= 50) _swarm.getArrayAchive(1);
		if (!Achives[2] && TotalGems >= 100) _swarm.getArrayAchive(2);
		if (!Achives[3] && TotalGems >= 200) _swarm.getArrayAchive(3);
		if (!Achives[4] && _player.slowAchiv) _swarm.getArrayAchive(4);
		if (!Achives[5] && _player.fastAchiv) _swarm.getArrayAchive(5);
		if (!Achives[6] && TotalDistance >= 1000) _swarm.getArrayAchive(6);
		if (!Achives[7] && TotalDistance >= 2000) _swarm.getArrayAchive(7);
		if (!Achives[8] && TotalDistance >= 3000) _swarm.getArrayAchive(8);
		if (!Achives[9] && TotalDistance >= 4000) _swarm.getArrayAchive(9);
		if (!Achives[10] && TotalDistance >= 5000) _swarm.getArrayAchive(10);
		if (!Achives[11] && TotalDistance >= 9000) _swarm.getArrayAchive(11);
		if (!Achives[12] && TotalGems >= 500) _swarm.getArrayAchive(12);
		if (!Achives[13] && TotalGems == 0 && gameOver) _swarm.getArrayAchive(13);
		if (!Achives[14] && _player.didIAchiv) _swarm.getArrayAchive(14);
		if (!Achives[15] && _player.highAchiv) _swarm.getArrayAchive(15);

		timeCheck = Time.time;
	}

	public void PauseGame()
	{
		// On the death screen the pause button goes to the main menu instead.
		if (gameOver)
		{
			GoMainMenu();
			return;
		}

		// When already paused, OnResume closes any open popup; the lines below cancel the
		// countdown it starts, so the pause menu simply reopens.
		if (Paused)
			OnResume();

		Paused = true;
		countdown = 0;
		countLabel.text = string.Empty;
		_ac.EnableAds();
		Time.timeScale = 0f;
		AudioListener.pause = true;
		NGUITools.SetActive(PauseMenu, true);
	}

	private void UnPauseGame()
	{
		Paused = false;
		_ac.DisableAds();
		Time.timeScale = 1;
		AudioListener.pause = false;
		Camera.main.audio.Play();
	}

	public PowerUps RandomEnum()
	{
		// Returns None without showing the power button when no power has a nonzero duration,
		// which also keeps the loop below from spinning forever.
		if (_turboLevel <= 0 && _jetpackLevel <= 0 && _magnetLevel <= 0 && _invencibilityLevel <= 0) return PowerUps.None;

		NGUITools.SetActive(PowerButton, true);

		// The int overload of Random.Range excludes its upper bound, so each draw is 1 to 4 with
		// equal odds and an unowned power repeats the loop. Each sprite name sets both the icon
		// and its cooldown overlay.
		while (true)
			switch (Random.Range(1, 5))
			{
				case 1:
					if (_jetpackLevel > 0)
					{
						PowerCdSprite.spriteName = PowerSprite.spriteName = "jetpack";
						PowerSprite.MakePixelPerfect();
						return PowerUps.JetPack;
					}

					break;
				case 2:
					if (_invencibilityLevel > 0)
					{
						PowerCdSprite.spriteName = PowerSprite.spriteName = "Shield";
						PowerSprite.MakePixelPerfect();
						return PowerUps.Invencible;
					}

					break;
				case 3:
					if (_turboLevel > 0)
					{
						PowerCdSprite.spriteName = PowerSprite.spriteName = "speed";
						PowerSprite.MakePixelPerfect();
						return PowerUps.Turbo;
					}

					break;
				case 4:
					if (_magnetLevel > 0)
					{
						PowerCdSprite.spriteName = PowerSprite.spriteName = "magnet";
						PowerSprite.MakePixelPerfect();
						return PowerUps.Magnet;
					}

					break;
				default:
					return PowerUps.None;
			}
	}

	/// <summary>
	/// The power bar shows the fraction of time left, so a 10 second power with 4 seconds left sets
	/// 0.4, and the bar hides when time runs out. The star bar works the same way over _doubleLevel
	/// seconds.
	/// </summary>
	private void Update()
	{
		//Cooldown visual
		if (powerCountingDown)
			if (Time.time < powerTotalTimer)
				PowerSlider.sliderValue = (powerTotalTimer - Time.time) / totalToCount;
			else
			{
				powerCountingDown = false;
				NGUITools.SetActive(PowerSlider.transform.parent.gameObject, false);
			}

		if (StarActive)
			if (Time.time < starTimer)
				StarSlider.sliderValue = (starTimer - Time.time) / _doubleLevel;
			else
			{
				StarActive = false;
				NGUITools.SetActive(StarSlider.transform.parent.gameObject, false);
			}

		checkForAchives(5);

		// Timed with realtimeSinceStartup because timeScale is 0 while paused and Time.time stands
		// still. After OnResume sets 3, the label shows 2 and then 1 on the next two real seconds,
		// and the third tick clears it and unpauses.
		if (countdown > 0 && Time.realtimeSinceStartup > cdTimer + 1f)
		{
			cdTimer = Time.realtimeSinceStartup;
			countdown--;

			if (countdown == 0)
			{
				countLabel.text = string.Empty;
				UnPauseGame();
			}
			else
			{
				countLabel.text = string.Empty + countdown;
			}
		}

		Metros.text = ((int)TotalDistance).ToString();

		// The threshold is measured from the last level-up. Starting from 0, the first level-up
		// comes at 100; LastLevelDistance then becomes 100, and the next needs 200 more, at 300;
		// the one after comes at 300 + 300 = 600.
		if (!_levelUp && TotalDistance >= DistanceToLevelUp * _currentLevel + LastLevelDistance)
		{
			_levelUp = true;
			// Shows a random localisation key and restarts the banner tween; a power is granted
			// only if the player holds none.
			LevelUpTextLabel.key = LevelUpTexts[Random.Range(0, LevelUpTexts.Length)];
			LevelUpTextLabel.UpdateKey();
			LevelUpTween.Reset();
			LevelUpTween.enabled = true;
			//AUTO PU
			if (_player.temPower == PowerUps.None)
				_player.temPower = RandomEnum();

			LastLevelDistance = TotalDistance;
			_currentLevel++;
			_pShake.shake = LevelUpRumble;
			_player.MaxSpeed += MaxSpeedChange;
			_pc.PlatformWidthRange.x += PlatformWidthChange;
			_pc.PlatformWidthRange.y += PlatformWidthChange;
			// Length bounds grow only once they are above 1.
			if (_pc.PlatformLengthRange.x > 1) _pc.PlatformLengthRange.x += PlatformLengthChange;
			if (_pc.PlatformLengthRange.y > 1) _pc.PlatformLengthRange.y += PlatformLengthChange;
			// The height, rotate and shift ranges widen on both sides, while the width and gap
			// ranges only move upward.
			_pc.PlatformHeightRange.x -= PlatformHeightChange;
			_pc.PlatformHeightRange.y += PlatformHeightChange;
			_pc.PlatformGapRange.x += PlatformGapChange;
			_pc.PlatformGapRange.y += PlatformGapChange;
			_pc.PlatformRotateRange.x -= PlatformRotateChange;
			_pc.PlatformRotateRange.y += PlatformRotateChange;
			_pc.PlatformShiftRange.x -= PlatformShiftChange;
			_pc.PlatformShiftRange.y += PlatformShiftChange;
			_pc.ObstacleRate += ObstacleRateChange;
			_pc.GemRate += GemRateChange;
			_levelUp = false;
		}
	}

	/// <summary>
	/// Writes val only when it beats the stored value, going through the encrypted store when enc
	/// is true. A missing key counts as 0, so any positive first value is stored and an equal value
	/// is not rewritten.
	/// </summary>
	public static void ReplaceIfGreater(string pref, int val, bool enc)
	{
		int recVal;

		if (!enc)
			recVal = PlayerPrefs.GetInt(pref, 0);
		else
			recVal = EncryptedPlayerPrefs.GetInt(pref, 0);

		if (val <= recVal) return;

		if (!enc)
			PlayerPrefs.SetInt(pref, val);
		else
			EncryptedPlayerPrefs.SetInt(pref, val);
	}

	public void EndLevel()
	{
		gameOver = true;
		_player.rigidbody.velocity = Vector3.zero;

		NGUITools.SetActive(PowerButton, false);

		// A last achievement pass without throttling, with gameOver already set.
		checkForAchives(0);

		var gameMode = PlayerPrefs.GetInt("GameMode");
		var levelType = PlayerPrefs.GetInt("SelectedLevelType");

		var i = PlayerPrefs.GetInt("TotalGames");
		// The += both increments the local count and stores the new total, so the checks below
		// include this game.
		PlayerPrefs.SetInt("TotalGames", i += 1);

		if (_swarm)
		{
			if (!Achives[16] && i >= 10) _swarm.getArrayAchive(16);
			if (!Achives[17] && i >= 20) _swarm.getArrayAchive(17);
			if (!Achives[18] && i >= 50) _swarm.getArrayAchive(18);
			if (!Achives[19] && i >= 100) _swarm.getArrayAchive(19);
			if (!Achives[32] && i >= 1000) _swarm.getArrayAchive(32);

			// Rounding happens only here, when the Swarm object exists; otherwise the later int
			// casts truncate the distance.
			TotalDistance = Mathf.RoundToInt(TotalDistance);

			i = PlayerPrefs.GetInt("TotalDistanceLife");
			i += (int)TotalDistance;
			PlayerPrefs.SetInt("TotalDistanceLife", i);

			if (!Achives[20] && i >= 10000) _swarm.getArrayAchive(20);
			if (!Achives[21] && i >= 21100) _swarm.getArrayAchive(21);
			if (!Achives[22] && i >= 42200) _swarm.getArrayAchive(22);
		}

		// Any mode other than 0 adds only half the gems, truncated, to the lifetime totals, so 15
		// gems add 7.
		i = PlayerPrefs.GetInt("TotalGemsLife") + (gameMode == 0 ? (int)TotalGems : (int)(TotalGems / 2));
		PlayerPrefs.SetInt("TotalGemsLife", i);

		i = EncryptedPlayerPrefs.GetInt("TotalGemas") + (gameMode == 0 ? (int)TotalGems : (int)(TotalGems / 2));
		EncryptedPlayerPrefs.SetInt("TotalGemas", i);

		PlayerPrefs.SetInt("TotalDistance", (int)TotalDistance);
		PlayerPrefs.SetInt("TotalGems", (int)TotalGems);

		if ((int)TotalDistance > EncryptedPlayerPrefs.GetInt("Record")) EncryptedPlayerPrefs.SetInt("Record", (int)TotalDistance);

		// The score is 10 per metre plus 100 per gem, so 250 m and 12 gems give 2500 + 1200 =
		// 3700.
		var score = (int)TotalDistance * 10 + (int)TotalGems * 100;
		// levelType 0 uses the plain keys and leaderboards, and any other value uses the Icy ones.
		// Modes other than 0 and 1 store no records but are still reported to the gem rush
		// leaderboard.
		if (levelType == 0)
		{
			if (gameMode == 0)
			{
				ReplaceIfGreater("HSClassic", score, true);
				ReplaceIfGreater("LRClassic", (int)TotalDistance, false);
				ReplaceIfGreater("MGClassic", (int)TotalGems, false);
			}

			if (gameMode == 1)
			{
				ReplaceIfGreater("HSGemR", score, true);
				ReplaceIfGreater("LRGemR", (int)TotalDistance, false);
				ReplaceIfGreater("MGGemR", (int)TotalGems, false);
			}

			if (_swarm != null) _swarm.ReportScore(score, gameMode == 0 ? Swarm.Leaderboard.CLASSIC_ID : Swarm.Leaderboard.GEM_RUSH_ID);
		}
		else
		{
			if (gameMode == 0)
			{
				ReplaceIfGreater("HSClassicIcy", score, true);
				ReplaceIfGreater("LRClassicIcy", (int)TotalDistance, false);
				ReplaceIfGreater("MGClassicIcy", (int)TotalGems, false);
			}

			if (gameMode == 1)
			{
				ReplaceIfGreater("HSGemRIcy", score, true);
				ReplaceIfGreater("LRGemRIcy", (int)TotalDistance, false);
				ReplaceIfGreater("MGGemRIcy", (int)TotalGems, false);
			}

			if (_swarm != null) _swarm.ReportScore(score, gameMode == 0 ? Swarm.Leaderboard.CLASSIC_ICY_ID : Swarm.Leaderboard.GEM_RUSH_ICY_ID);
		}

		TotalDist.text = (int)TotalDistance + "M X 10";
		TotalGemsLabel.text = (int)TotalGems + " X 100";
		// Hands the score to the label's CountingEffect component instead of writing the text
		// directly.
		TotalScore.GetComponent<CountingEffect>().total = score;
		TotalAcomGems.text = EncryptedPlayerPrefs.GetInt("TotalGemas").ToString();

		NGUITools.SetActive(DieScreen, true);
		if (_ac) _ac.EnableAds();
	}

	#endregion

	/// <summary>
	/// Shows the power bar and sets its end time; Update drains it and hides it once Time.time
	/// passes powerTotalTimer.
	/// </summary>
	private void StartPowerCd(int time)
	{
		totalToCount = time;
		NGUITools.SetActive(PowerSlider.transform.parent.gameObject, true);
		powerTotalTimer = Time.time + time;
		powerCountingDown = true;
	}

	/// <summary>
	/// Lasts _doubleLevel seconds; with the Double upgrade at 0 that is 0, and Update ends the star
	/// on its next check.
	/// </summary>
	public void StartStar()
	{
		NGUITools.SetActive(StarSlider.transform.parent.gameObject, true);
		starTimer = Time.time + _doubleLevel;
		StarActive = true;
	}

	/// <summary>
	/// Adds the Bonus upgrade's gem count, from 0 to 250.
	/// </summary>
	public void DoBonus()
	{
		TotalGems += _bonusLevel;
		Gemas.text = TotalGems.ToString();
	}

	#region Power-Ups Function

	#region PU - Jetpack

	/// <summary>
	/// Works as a toggle: the first call starts the jetpack and its timer, and a call while it is
	/// active ends it early. StopAllCoroutines stops every coroutine started by this component, not
	/// only JetPackTimer.
	/// </summary>
	public void ActivaJet()
	{
		if (!_player.jetpack)
		{
			NGUITools.SetActive(Jetpack, true);

			if (_player.selectedChar == Chars.Astro)
			{
				Jetpack.transform.FindChild("A").gameObject.active = false;
				Jetpack.transform.FindChild("B").gameObject.active = false;
			}

			_player.jetpack = true;
			StartPowerCd(_jetpackLevel);
			StartCoroutine(JetPackTimer(_jetpackLevel));
		}
		else
		{
			_player.jetpack = false;
			NGUITools.SetActive(Jetpack, false);
			NGUITools.SetActive(PowerButton, false);
			NGUITools.SetActive(PowerSlider.transform.parent.gameObject, false);
			powerCountingDown = false;
			StopAllCoroutines();
			_pc.JetpackOffset = 1;
			_player.powerUpEnding = false;
			_player.temPower = PowerUps.None;
		}
	}

	/// <summary>
	/// All the power timers share this shape: 70% of the duration at full power, powerUpEnding for
	/// the last 30%, then everything is cleared, so a 5 second jetpack signals its end after 3.5
	/// seconds. JetpackOffset stays 5 for the whole flight.
	/// </summary>
	private IEnumerator JetPackTimer(float waitTime)
	{
		_pc.JetpackOffset = 5f;
		yield return new WaitForSeconds(waitTime * 0.7f);
		_player.powerUpEnding = true;
		yield return new WaitForSeconds(waitTime * 0.3f);
		_pc.JetpackOffset = 1;
		_player.powerUpEnding = false;
		_player.jetpack = false;
		NGUITools.SetActive(Jetpack, false);
		NGUITools.SetActive(PowerButton, false);
		_player.temPower = PowerUps.None;
	}

	#endregion

	#region PU - Invincible

	public void ActivaInvenci()
	{
		NGUITools.SetActive(Invencibility, true);
		_player.invencible = true;
		StartCoroutine(InvenciTimer(_invencibilityLevel));
		StartPowerCd(_invencibilityLevel);
	}

	/// <summary>
	/// Shortens the particle lifetime to 0.5 during the ending phase and restores it to 2
	/// afterwards.
	/// </summary>
	private IEnumerator InvenciTimer(float waitTime)
	{
		yield return new WaitForSeconds(waitTime * .7f);
		_player.powerUpEnding = true;
		var pe = Invencibility.transform.GetChild(0).GetComponent<ParticleEmitter>();
		pe.maxEnergy = .5f;
		pe.minEnergy = .5f;
		yield return new WaitForSeconds(waitTime * .3f);
		_player.powerUpEnding = false;
		NGUITools.SetActive(Invencibility, false);
		pe.maxEnergy = 2f;
		pe.minEnergy = 2f;

		_player.temPower = PowerUps.None;
		_player.invencible = false;
	}

	#endregion

	public void ActivaTurbo()
	{
		// Lifts the player to height 4 and the turbo effect to 3 before starting; turbo also sets
		// invencible, which TurboTimer clears.
		_player.transform.position = new Vector3(
				_player.transform.position.x,
				4,
				_player.transform.position.z);

		Turbo.transform.position = new Vector3(
				Turbo.transform.position.x,
				3,
				Turbo.transform.position.z);
		NGUITools.SetActive(Turbo, true);
		_player.invencible = true;
		_player.turbo = true;
		StartCoroutine(TurboTimer(_turboLevel));
		StartPowerCd(_turboLevel);
	}

	private IEnumerator TurboTimer(float waitTime)
	{
		yield return new WaitForSeconds(waitTime * .7f);
		_player.powerUpEnding = true;
		yield return new WaitForSeconds(waitTime * .3f);
		_player.powerUpEnding = false;
		NGUITools.SetActive(Turbo, false);
		_player.temPower = PowerUps.None;
		_player.turbo = false;
		_player.invencible = false;
	}

	#region PU - Magnet

	public void ActivaMagnet()
	{
		NGUITools.SetActive(Magnet, true);
		_player.magnet = true;
		StartCoroutine(MagnetTimer(_magnetLevel));
		StartPowerCd(_magnetLevel);
	}

	private IEnumerator MagnetTimer(float waitTime)
	{
		yield return new WaitForSeconds(waitTime * .7f);
		_player.powerUpEnding = true;
		yield return new WaitForSeconds(waitTime * .3f);
		_player.powerUpEnding = false;
		NGUITools.SetActive(Magnet, false);
		_player.temPower = PowerUps.None;
		_player.magnet = false;
	}

	#endregion

	#endregion

	/// <summary>
	/// WaitForSeconds counts scaled time, so this delay does not advance while the game is paused.
	/// </summary>
	private IEnumerator WaitAndDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		Application.LoadLevel("end");
	}

	/// <summary>
	/// Any timeScale of 0 counts as paused, which covers both the pause menu and the first-run
	/// control screen.
	/// </summary>
	private bool IsGamePaused()
	{
		return Time.timeScale == 0f;
	}

	#region Button Functions

	private void OnFps()
	{
		FPS.enabled = !FPS.enabled;
	}

	/// <summary>
	/// Closes every menu and popup and starts the three-second countdown that Update turns into an
	/// unpause; time stays frozen until it ends.
	/// </summary>
	private void OnResume()
	{
		NGUITools.SetActive(PopUpExit, false);
		NGUITools.SetActive(PauseMenu, false);
		NGUITools.SetActive(PopUpSure, false);
		NGUITools.SetActive(OptionsMenu, false);

		countdown = 3;
		cdTimer = Time.realtimeSinceStartup;
		countLabel.text = "3";
	}

	private void ExitPopup()
	{
		NGUITools.SetActive(PauseMenu, false);
		NGUITools.SetActive(PopUpExit, true);
	}

	private void MainMenuPopup()
	{
		NGUITools.SetActive(PauseMenu, false);
		NGUITools.SetActive(PopUpSure, true);
	}

	/// <summary>
	/// Returns to the pause menu from the options panel or either popup.
	/// </summary>
	private void Back()
	{
		NGUITools.SetActive(PauseMenu, true);
		if (OptionsMenu.active) NGUITools.SetActive(OptionsMenu, false);
		if (PopUpExit.active) NGUITools.SetActive(PopUpExit, false);
		if (PopUpSure.active) NGUITools.SetActive(PopUpSure, false);
	}

	private void ExitGame()
	{
		_ac.DisableAds();
		Application.Quit();
	}

	/// <summary>
	/// timeScale and the audio pause are restored before loading because a paused game would carry
	/// into the next scene.
	/// </summary>
	private void GoMainMenu()
	{
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Application.LoadLevel(0);
	}

	private void ShowLeaderboard()
	{
		if (!_swarm)
			return;
		if (PlayerPrefs.GetInt("SelectedLevelType") == 0)
			_swarm.ShowLeaderboard(PlayerPrefs.GetInt("GameMode") == 0 ? Swarm.Leaderboard.CLASSIC_ID : Swarm.Leaderboard.GEM_RUSH_ID);
		else
			_swarm.ShowLeaderboard(PlayerPrefs.GetInt("GameMode") == 0 ? Swarm.Leaderboard.CLASSIC_ICY_ID : Swarm.Leaderboard.GEM_RUSH_ICY_ID);
	}

	/// <summary>
	/// Restores timeScale and audio before reloading, as GoMainMenu does.
	/// </summary>
	private void OnRestart()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel("game");
	}

	#region Options Panel

	/// <summary>
	/// Sense is stored on a 0 to 100 scale with a default of 40 and shown on a 0 to 1 slider, so
	/// the default sets 0.4. Volume is stored and shown as 0 to 1, with a default of 1.
	/// </summary>
	private void OnOptions()
	{
		sense = PlayerPrefs.GetFloat("Sense", 40);
		volume = PlayerPrefs.GetFloat("sound", 1);
		senseSlider.sliderValue = sense / 100f;
		volumeSlider.sliderValue = volume;
		NGUITools.SetActive(PauseMenu, false);
		NGUITools.SetActive(OptionsMenu, true);
	}

	/// <summary>
	/// Dragging only updates the local value; SenseLetGo saves and applies it on release.
	/// </summary>
	private void SenseChange(float t)
	{
		sense = t * 100;
	}

	private void SenseLetGo()
	{
		PlayerPrefs.SetFloat("Sense", sense);
		_player.sense = sense;
	}

	/// <summary>
	/// Applied live while dragging, but VolumeLetGo saves it only on release.
	/// </summary>
	private void VolumeChange(float t)
	{
		volume = t;
		AudioListener.volume = volume;
	}

	private void VolumeLetGo()
	{
		PlayerPrefs.SetFloat("sound", volume);
	}

	/// <summary>
	/// Maps the option text to control scheme 0, 1 or 2 and its sprite. An unmatched string saves
	/// nothing but still switches the player to scheme 0.
	/// </summary>
	private void ControlSelect(string s)
	{
		var i = 0;
		if (s == "Tilt")
		{
			PlayerPrefs.SetInt("Control", 0);
			controlSprite.spriteName = "tilt";
			i = 0;
		}

		if (s == "On Screen")
		{
			PlayerPrefs.SetInt("Control", 1);
			controlSprite.spriteName = "joystick_tumb";
			i = 1;
		}

		if (s == "Xperia Play")
		{
			PlayerPrefs.SetInt("Control", 2);
			controlSprite.spriteName = "Xperia-PLAY";
			i = 2;
		}

		_player.ChangeControl(i);
	}

	/// <summary>
	/// Posts a check-in message with the score held by the total score label's counting effect.
	/// </summary>
	private void HeyZap()
	{
		HeyzapLib.checkin("I just scored " + TotalScore.GetComponent<CountingEffect>().total + " in Cave Run 3D!");
	}

	#endregion

	#endregion
}
