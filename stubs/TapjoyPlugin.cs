// Stand-in for the Tapjoy offers/ads plugin (outside service, not rebuilt): a points balance that starts at 0 and
// answers by SendMessage to the callback handler object; ads and offer walls show nothing.
using UnityEngine;

public static class TapjoyPlugin
{
	static string handler;
	static int points;

	static void Send(string message, string arg)
	{
		GameObject target = GameObject.Find(handler);
		if (target) target.SendMessage(message, arg);
	}

	public static void EnableLogging(bool enable) { }
	public static void SetCallbackHandler(string handlerName) { handler = handlerName; }
	public static void RequestTapjoyConnect(string appID, string secretKey) { Debug.Log("Tapjoy connect " + appID); }
	public static int QueryTapPoints() { return points; }
	public static void GetTapPoints() { Send("TapPointsLoaded", points.ToString()); }

	public static void SpendTapPoints(int amount)
	{
		if (amount > points)
		{
			Send("TapPointsSpendError", "Balance too low");
			return;
		}
		points -= amount;
		Send("TapPointsSpent", points.ToString());
	}

	public static void AwardTapPoints(int amount)
	{
		points += amount;
		Send("TapPointsAwarded", points.ToString());
	}

	public static void ShowOffers() { Debug.Log("Tapjoy offers wall (nothing shown)"); }
	public static void GetDisplayAd() { Debug.Log("Tapjoy display ad (nothing shown)"); }
	public static void ShowDisplayAd() { }
	public static void ShowFullScreenAd() { }
}
