/*
 * Keeps shared static string values in one place so other code can use them by field name. The
 * names don't always match the values: Truck2UnLocked holds "bike1data".
 */
using UnityEngine;

public class gameEnum : MonoBehaviour {


	public static	string 	Score				=	"Score";
	public static string 	LevelsUnlocked		=	"LevelsUnlocked";
	
	public static string 	Truck2UnLocked		= "bike1data";
	public static string 	Truck3UnLocked		= "bike2data";
	public static string 	Truck4UnLocked		= "bike3data";
	public static string 	Truck5UnLocked		= "bike4data";
	public static string 	NoAds 				= "NoAds";
						
	public static string 	gplusclicked		= "gplus";                  

	// Use this for initialization
	void Start () {
	
	}
}
