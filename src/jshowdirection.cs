/*
 * Turns an arrow toward the finish in the horizontal plane, relative to the car's heading. It
 * stops updating within about 0.32 units (√0.1).
 */
using UnityEngine;

public class JShowDirection : MonoBehaviour {
	
	public JFinish finish;
	public JCar car;
	
	void Update () {
		Vector3 target = finish.Target() - car.transform.position;
		
		target.y = 0;
		
		if (target.sqrMagnitude < 0.1)
			return;
		
		transform.rotation = Quaternion.LookRotation(target) * Quaternion.Inverse(car.transform.rotation);
	}
}
