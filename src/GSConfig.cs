/*
 * Holds the leaderboard id, ten achievement ids and a sign-in flag. It replays the achievements
 * covered by the saved unlock count.
 */
using UnityEngine;

public class GSConfig : MonoBehaviour {
	public static string LB_1 = "YOUR_LEADERBOARD_ID";
	public static string ACH_1 = "YOUR_ACHIEVEMENT_ID_1", ACH_2 = "YOUR_ACHIEVEMENT_ID_2",
		ACH_3 = "YOUR_ACHIEVEMENT_ID_3", ACH_4 = "YOUR_ACHIEVEMENT_ID_4", ACH_5 = "YOUR_ACHIEVEMENT_ID_5",
		ACH_6 = "YOUR_ACHIEVEMENT_ID_6", ACH_7 = "YOUR_ACHIEVEMENT_ID_7", ACH_8 = "YOUR_ACHIEVEMENT_ID_8",
		ACH_9 = "YOUR_ACHIEVEMENT_ID_9", ACH_10 = "YOUR_ACHIEVEMENT_ID_10";
	public static bool isSignG;
	
	// As gameWin maps them: clearing level L saves unlock value L+1 and earns ACH_(L+1).
	public static void checkAchievments () {
		string[] ach = { ACH_1, ACH_2, ACH_3, ACH_4, ACH_5, ACH_6, ACH_7, ACH_8, ACH_9, ACH_10 };
		int u = System.Math.Min(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked), 10);
		// The unlock count is capped at 10. A count of 4 unlocks ACH_2 to ACH_4, and a count of 0
		// or 1 unlocks none.
		for (int n = 2; n <= u; n++)
			PlayGameServices.unlockAchievement(ach[n - 1], true);
	}
}
