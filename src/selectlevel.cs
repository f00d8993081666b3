using UnityEngine;

public class selectlevel : MonoBehaviour {
	public static string kklevelname;
	public static int kkmaxtime = 180;	// seconds; room for the bronze band over 120
	public static int goodscount;	// cargo loaded on the truck
}
