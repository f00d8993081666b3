using UnityEngine;

public class guiControl : MonoBehaviour {
	public static float xval, xdashval, ydashval, zval;
	
	// The same sums as the copies in gameWin, pausescreen and JControlledCar; each line reads the one before.
	public static void buttoncalculations (float buttonwidth, float buttonheight, float pageres, float minscreen) {
		xval = buttonwidth / buttonheight;
		xdashval = buttonwidth * minscreen / pageres;
		ydashval = minscreen / xdashval;
		zval = xval * ydashval;
	}
}
