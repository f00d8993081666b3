/*
 * Drives a car through its wheel colliders. Each HandleMotor call is passed to the recorder, if
 * one is set, and then sets steering on the front wheels, torque on the driven axle and brakes on
 * all wheels, and derives MotorRPM.
 */
using UnityEngine;

public enum JWheelType { Front, Back, All }

[System.Serializable]
public class WheelData {
	public WheelCollider col;
	public JWheelType axle = JWheelType.Front;	// Front or Back
}

// Base of the player's truck and the ghost. No Awake/Start/Update/FixedUpdate here: the subclasses own them.
public class JCar : MonoBehaviour {
	public WheelData[] wheels;
	public JWheelType wheelDrive = JWheelType.Back;
	public float[] gearRatios = { -12, 12, 8, 5, 3.5f };	// gear 0 is reverse
	public float motorTorque = 25;
	public float brakeTorque = 1500;
	public float maxSteer = 45;
	public JRecordRoute record;
	
	public int CurrentGear { get; private set; } = 1;
	public float MotorRPM { get; private set; }
	public bool MotorRunning { get { return rigidbody && !rigidbody.isKinematic; } }
	/// <summary>
	/// Metres per second times 3.6 gives km/h: 10 m/s reads 36.
	/// </summary>
	public float CurrentSpeed { get { return rigidbody.velocity.magnitude * 3.6f; } }
	public float TotalDistance { get; private set; }
	
	public void ShiftUp () {
		if (CurrentGear < gearRatios.Length - 1) CurrentGear++;
	}
	
	public void ShiftDown () {
		if (CurrentGear > 0) CurrentGear--;
	}
	
	public void HandleMotor (float steer, float accel) {
		if (record) record.Record(this, steer, accel);
		
		TotalDistance += rigidbody.velocity.magnitude * Time.deltaTime;
		
		float ratio = gearRatios[CurrentGear];
		float rpm = 0;
		int driven = 0;
		foreach (WheelData wd in wheels) {
			WheelCollider wc = wd.col;
			if (wd.axle == JWheelType.Front) wc.steerAngle = steer * maxSteer;
			if (wheelDrive == JWheelType.All || wd.axle == wheelDrive) {
				// Reverse's ratio of -12 turns throttle into backward torque: accel 1 gives 1 ×
				// -12 × 25 = -300. A negative accel never drives; it only brakes.
				wc.motorTorque = accel > 0 ? accel * ratio * motorTorque : 0;
				rpm += wc.rpm;
				driven++;
			} else wc.motorTorque = 0;
			wc.brakeTorque = accel < 0 ? -accel * brakeTorque : 0;
		}
		// This is the average rpm of the driven wheels times the gear ratio, made positive: wheels
		// at 100 rpm in gear 1 give 1200.
		MotorRPM = driven > 0 ? Mathf.Abs(rpm / driven * ratio) : 0;
	}
}
