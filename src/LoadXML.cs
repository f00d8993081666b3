/*
 * Holds the level-complete scene's name as a shared static string.
 */
using UnityEngine;

public class LoadXML : MonoBehaviour {
	public static string LEVELCOMPLETE_page = "levelcomplete";
}
