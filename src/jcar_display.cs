using UnityEngine;

public class JDisplayDrive : MonoBehaviour {
	public JCar car;
	private float reading = 0;
	public float factor = 51;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		int tBias = 0;
		// Needle targets are Front 0, All 51 and Back 102 degrees at the default factor.
		switch (car.wheelDrive) {
		case JWheelType.Front: tBias = 0; break;
		case JWheelType.Back: tBias = +2; break;
		case JWheelType.All: tBias = +1; break;
		}
		// Eases 20% toward the target each frame instead of jumping.
		reading = 0.8f * reading + 0.2f * tBias * factor;
		transform.localRotation = Quaternion.Euler(reading, 0, 0);
	}
}

public class JDisplayGear : MonoBehaviour {
	public JCar car;
	private float reading = 0;
	public float factor = -36;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Gear 2 at factor -36 targets -72 degrees.
		reading = 0.8f * reading + 0.2f * car.CurrentGear * factor;
		transform.localRotation = Quaternion.Euler(reading, 0, 0);
	}
}

public class JDisplayGearMode : MonoBehaviour {
	public JControlledCar car;
	private float reading = 0;
	public float factor = 35;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Automatic targets 0 degrees, manual targets 35.
		reading = 0.8f * reading + 0.2f * (car.automatic ? 0 : 1 ) * factor;
		transform.localRotation = Quaternion.Euler(reading, 0, 0);
	}
}

public class JDisplayRPM : MonoBehaviour {
	public JCar car;
	private float reading = 0;
	public float factor = 0.0372f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// 3000 RPM at factor 0.0372 is about 111.6 degrees. The needle returns to 0 when the motor
		// stops.
		reading = 0.8f * reading + 0.2f * (car.MotorRunning ? car.MotorRPM * factor : 0);
		transform.localRotation = Quaternion.Euler(0, reading, 0);
	}
}

public class JDisplaySpeed : MonoBehaviour {
	public JCar car;
	public Transform[] dials;
	public float factor = 1.2f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.localRotation = Quaternion.Euler(0, car.CurrentSpeed * factor, 0);
		
		// Odometer: a negative total wraps by 100000000. The last two digits become a fraction so
		// dials roll smoothly.
		int val = (int)car.TotalDistance;
		if (val < 0) val = 100000000 + val;
		int carry = val % 100;
		val /= 100;
		for (int i = 0; i < dials.Length; i++) {
			int dig = val % 10;
			float angle = (dig + carry * 0.01f) * 36f;
			// A higher dial keeps rolling only while every lower digit is 9. 1995 gives dial0 at
			// 358.2 degrees and dial1 at 70.2 degrees.
			if (dig < 9) carry = 0;
			val /= 10;
			dials[i].localRotation = Quaternion.Euler(-angle, 0, 0);
		}
	}
}
