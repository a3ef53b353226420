// Stand-in for the Heyzap social check-in library (outside service, not rebuilt): prints the check-in.
using UnityEngine;

public static class HeyzapLib
{
	public static void checkin() { Debug.Log("Heyzap check-in"); }
	public static void checkin(string message) { Debug.Log("Heyzap check-in: " + message); }
}
