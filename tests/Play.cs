using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scenes on a fresh engine and plays typed lines on them, as the example does.
static class Play
{
	public static StringWriter Log;

	public static void Start(int seed = 1)
	{
		Engine.Reset(seed);
		Engine.Output = Log = new StringWriter();
		Host.Start();
	}

	public static string Run(params string[] lines)
	{
		int from = Log.GetStringBuilder().Length;
		foreach (string line in lines) Host.Run(line);
		return Log.ToString().Substring(from);
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static string Text(string name) { return Find<UILabel>(name).text; }

	// Plays a run in the game scene, jumping at each platform's end, until the distance is reached or the run ends.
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
