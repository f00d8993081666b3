using UnityEngine;

public class selectedBikeData : MonoBehaviour {
	public static string selectedbike;	// null means truck1
}
