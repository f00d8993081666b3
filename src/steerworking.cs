/*
 * A touch steering wheel. The first finger to land on it is tracked, and wheelAngle follows that
 * finger around the wheel's centre from where it grabbed. With no finger held, the angle snaps
 * back to 0.
 */
using UnityEngine;

public class steerworking : MonoBehaviour {
	public static float wheelAngle;	// degrees, positive = counter-clockwise on screen (a left turn)
	private int finger = -1;
	private float startTouchAngle, grabAngle;
	
	void Awake () {
		wheelAngle = 0;
	}
	
	void Update () {
		Rect r = guiTexture.GetScreenRect();
		bool held = false;
		foreach (Touch t in Input.touches) {
			if (finger < 0 && t.phase == TouchPhase.Began && r.Contains(t.position)) {
				finger = t.fingerId;
				startTouchAngle = TouchAngle(r, t.position);
				grabAngle = wheelAngle;
			}
			if (t.fingerId != finger || t.phase == TouchPhase.Ended) continue;
			held = true;
			// The change is wrapped into -180..180 so crossing the seam doesn't jump: going from
			// 170 to -170 gives -340, then Repeat(-160, 360) = 200, and 200 minus 180 = 20.
			wheelAngle = grabAngle + Mathf.Repeat(TouchAngle(r, t.position) - startTouchAngle + 180, 360) - 180;
		}
		if (!held) Release();
	}
	
	void OnDisable () {
		Release();
	}
	
	void Release () {
		finger = -1;
		wheelAngle = 0;
	}
	
	float TouchAngle (Rect r, Vector2 p) {
		return Mathf.Atan2(p.y - (r.y + r.height / 2), p.x - (r.x + r.width / 2)) * Mathf.Rad2Deg;
	}
}
