// Stand-in of the rating prompt plugin: prints the prompt.
using UnityEngine;

public static class RateMe {
	public static void askToRate (string appId, string title, string message, string rateButton, string laterButton, System.Action<bool> callback) {
		Debug.Log("[rate] " + title + " / " + message);
	}
}
