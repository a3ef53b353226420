using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scenes on a fresh engine and plays typed lines on them, as the example does.
static class Play
{
	public static StringWriter Log;

	public static void Start(Action prefs = null)
	{
		Engine.Reset(1);
		Engine.Output = Log = new StringWriter();
		EncryptedPlayerPrefs.keys = new[] { "k0", "k1", "k2", "k3", "k4" };
		prefs?.Invoke();
		Host.Start();
	}

	// Into a run, past the menu, with a control already chosen.
	public static GameController Game(Action prefs = null)
	{
		Start(() => { PlayerPrefs.SetInt("Control", 0); PlayerPrefs.SetString("Version", "1.30"); prefs?.Invoke(); });
		Run("StartMenu", "Go", "frames 2");
		return Find<GameController>("GameController");
	}

	public static string Run(params string[] lines)
	{
		int from = Log.GetStringBuilder().Length;
		foreach (string line in lines) Host.Run(line);
		return Log.ToString().Substring(from);
	}

	public static void Seconds(float s) { Run("frames " + (int)Math.Round(s / Engine.FrameStep)); }

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static string Text(string name) { return Find<UILabel>(name).text; }

	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	// Plays the run, jumping at each platform's end, until the distance is reached or the run ends.
	public static void RunTo(float distance)
	{
		GameController gc = Find<GameController>("GameController");
		while (gc.TotalDistance < distance && !gc.gameOver)
		{
			Transform p = PlayerControls.player.transform;
			BoxCollider under = GameObject.FindGameObjectsWithTag("Platform").Select(g => g.GetComponent<BoxCollider>())
				.FirstOrDefault(b => b.bounds.min.z <= p.position.z && b.bounds.max.z > p.position.z);
			if (PlayerControls.player.grounded && under && under.bounds.max.z - p.position.z < 1.5f)
				Host.Run("swipe up");
			else
				Host.Frame();
		}
	}
}
