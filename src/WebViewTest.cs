/*
 * Holds only a shared static flag, ismoreGamesShowing.
 */
using UnityEngine;

public class WebViewTest : MonoBehaviour {
	public static bool ismoreGamesShowing;
}
