/*
 * Replays a recorded route as a driven car. Activate must come first: it places the car at the
 * start stamp's pose and activates it, or destroys it if the stamp is invalid. Each physics step
 * then reads one recorded point and copies its position, rotation and velocity. It shifts toward
 * the point's gear and feeds the recorded steer and acceleration to HandleMotor. Once past endPos,
 * the ghost destroys itself.
 */
using UnityEngine;

public class JGhostCar : JCar
{
	public JRecordRoute playback;		// Where we store positions..
	public int playbackPos;		// Record keeper's current read position.
	public int endPos;
	
	public void Activate(int startStamp, int endStamp) {
		playbackPos = startStamp;
		endPos = endStamp;
		if (playback.IsValid(playbackPos)) {
			JCarPoint point = playback.GetHistory(playbackPos);
			transform.localPosition = point.pos;
			transform.localRotation = point.rot;
			gameObject.SetActiveRecursively(true); 
		} else Destroy(gameObject);
	}
	
	void FixedUpdate() {
		if (playback == null) 
			return;
		float steer = 0;
		float accel = 0;
		int gear = CurrentGear;
		
		if (playbackPos > endPos) {
			Destroy(gameObject);
			return;
		}
		JCarPoint point = playback.GetHistory(playbackPos++);
		steer = point.steer;
		accel = point.accel;
		gear = point.gear;
		transform.localPosition = point.pos;
		transform.localRotation = point.rot;
		rigidbody.velocity = point.vel;
		// Only one shift happens per step, so a gap of several gears closes over several steps.
		if (gear > CurrentGear)
			ShiftUp();
		else if (gear < CurrentGear)
			ShiftDown();
		HandleMotor(steer, accel);
	}
}
