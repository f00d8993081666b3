using UnityEngine;

public class multitouch : MonoBehaviour {
	public static bool accelG, deAccelG;
	public static GameObject controls;
	public GUITexture accelerator, brake;
	
	void Awake () {
		controls = gameObject;
		// Hidden until JControlledCar's start button shows it.
		gameObject.SetActive(false);
	}
	
	void Update () {
		bool a = false, b = false;
		foreach (Touch t in Input.touches) {
			if (t.phase == TouchPhase.Ended) continue;
			if (accelerator.GetScreenRect().Contains(t.position)) a = true;
			if (brake.GetScreenRect().Contains(t.position)) b = true;
		}
		accelG = a;
		deAccelG = b;
	}
	
	void OnDisable () {
		// A finger lifted while hidden is never seen.
		accelG = false;
		deAccelG = false;
	}
}
