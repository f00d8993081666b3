/*
 * Stores one sample of the player's car per HandleMotor call (pose, velocity, inputs and gear),
 * indexed from 0 in recording order, for reading back by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class JCarPoint {
	public Vector3 pos;
	public Quaternion rot;
	public Vector3 vel;
	public float steer, accel;
	public int gear;
}

public class JRecordRoute : MonoBehaviour {
	private List<JCarPoint> history = new List<JCarPoint>();
	private JControlledCar car;
	
	void Update () {
		// The player's truck is spawned at runtime, so the recorder hands itself to it.
		if (!car) {
			car = (JControlledCar)FindObjectOfType(typeof(JControlledCar));
			// Once attached, JCar.HandleMotor records every call. If the car is destroyed, the
			// next car found is attached again.
			if (car) car.record = this;
		}
	}
	
	public void Record (JCar c, float steer, float accel) {
		JCarPoint p = new JCarPoint();
		p.pos = c.transform.position;
		p.rot = c.transform.rotation;
		p.vel = c.rigidbody.velocity;
		p.steer = steer;
		p.accel = accel;
		p.gear = c.CurrentGear;
		history.Add(p);
	}
	
	/// <summary>
	/// This is the number of samples, which is also the index the next sample will get.
	/// </summary>
	public int GetPos () {
		return history.Count;
	}
	
	public bool IsValid (int i) {
		return i >= 0 && i < history.Count;
	}
	
	public JCarPoint GetHistory (int i) {
		return history[i];
	}
}
