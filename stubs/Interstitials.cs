// Stand-in of the interstitial ad plugin: prints the ad it shows.
using UnityEngine;

public static class Interstitials {
	public static void show (string page, int level) { Debug.Log("[ad] interstitial on " + page + " (level " + level + ")"); }
}
