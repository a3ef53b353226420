/*
 * Keeps the player's Swarm opt-in and a per-achievement unlocked flag, both read in Awake, and
 * exposes itself as instance. Every service call goes through CallSwarm, which does nothing unless
 * the player opted in. Unlocks are stored locally either way, so syncAchivs can resend them later.
 */
using UnityEngine;

public class SwarmController : MonoBehaviour
{
	public static SwarmController instance;
	public bool useSwarm;
	public bool[] achivs;

	void Awake()
	{
		instance = this;
		// Only the exact string "true" opts in.
		useSwarm = PlayerPrefs.GetString("useSwarm") == "true";
		achivs = new bool[Swarm.achievArray.Length];
		for (int i = 0; i < achivs.Length; i++)
		{
			achivs[i] = EncryptedPlayerPrefs.GetInt("Achiv" + i, 0) != 0;
		}
		if (useSwarm)
			Init();
	}

	// The Swarm service is reached through its Java plugin, only while the player opted in.
	void CallSwarm(string method, params object[] args)
	{
		if (!useSwarm)
			return;
		AndroidJavaClass jc = new AndroidJavaClass("com.swarmconnect.Swarm");
		jc.CallStatic(method, args);
	}

	public void Init()
	{
		CallSwarm("init", Swarm.App.APP_ID, Swarm.App.APP_AUTH);
	}

	public void getArrayAchive(int i)
	{
		// Saved locally even when not opted in.
		achivs[i] = true;
		EncryptedPlayerPrefs.SetInt("Achiv" + i, 1);
		CallSwarm("unlockAchievement", Swarm.achievArray[i]);
	}

	public void syncAchivs()
	{
		// Resends every stored unlock.
		for (int i = 0; i < achivs.Length; i++)
		{
			if (achivs[i])
				CallSwarm("unlockAchievement", Swarm.achievArray[i]);
		}
	}

	public void ReportScore(int score, int leaderboardId)
	{
		// The call passes the leaderboard first, then the score.
		CallSwarm("submitScore", leaderboardId, score);
	}

	public void ShowLeaderboard(int leaderboardId)
	{
		CallSwarm("showLeaderboard", leaderboardId);
	}

	public void ShowLeaderboards()
	{
		CallSwarm("showLeaderboards");
	}

	public void ShowAchievements()
	{
		CallSwarm("showAchievements");
	}

	public void OpenDash()
	{
		CallSwarm("showDashboard");
	}
}
