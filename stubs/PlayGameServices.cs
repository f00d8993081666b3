// Stand-in of the sign-in, leaderboard and achievements plugin: signs in on request and prints what it is asked.
using UnityEngine;

/// <summary>
/// Sign-in here succeeds at once and raises the success event; scores, achievements and
/// leaderboards are only logged.
/// </summary>
public static class PlayGameServices {
	internal static bool signedIn;
	public static event System.Action<string> authenticationSucceededEvent;

	public static void authenticate () {
		signedIn = true;
		Debug.Log("[play games] signed in as player");
		if (authenticationSucceededEvent != null) authenticationSucceededEvent("player");
	}
	public static bool isSignedIn () { return signedIn; }
	public static void submitScore (string leaderboardId, long score) { Debug.Log("[play games] score " + score + " to " + leaderboardId); }
	public static void unlockAchievement (string id, bool showsCompletionNotification) { Debug.Log("[play games] achievement " + id + " unlocked"); }
	public static void showLeaderboard (string id) { Debug.Log("[play games] show leaderboard " + id); }
	public static void showAchievements () { Debug.Log("[play games] show achievements"); }
}
