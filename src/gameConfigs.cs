/*
 * Keeps its latest instance in mee, shows interstitials unless no-ads is saved, and opens fixed
 * links.
 */
using UnityEngine;

public class gameConfigs : MonoBehaviour {
	public static string APP_ID = "YOUR_APP_ID";
	public static gameConfigs mee;
	
	void Awake () {
		mee = this;
	}
	
	public void runActions (string page, int level) {
		// No interstitials once the no-ads purchase is saved.
		if (PlayerPrefs.GetString(gameEnum.NoAds) != "true")
			Interstitials.show(page, level);
	}
	
	public static void postOnFacebook () {
		Application.OpenURL("YOUR_FACEBOOK_PAGE_URL");
	}
	
	public static void moreGames () {
		Application.OpenURL("YOUR_MORE_GAMES_URL");
	}
}
