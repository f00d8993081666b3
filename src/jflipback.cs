using UnityEngine;

public class JFlipBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// 'r' stops the body and sets it upright, keeping its heading. Held Horizontal input turns
		// it by up to 5 degrees.
		if (Input.GetKeyDown("r")) {
			rigidbody.velocity = new Vector3(0, 0, 0);
			rigidbody.angularVelocity = new Vector3(0, 0, 0);
			Vector3 tAngle = transform.localRotation.eulerAngles;
			tAngle.x = 0;
			tAngle.y = Mathf.Repeat(tAngle.y + Input.GetAxis("Horizontal") * 5, 360);
			tAngle.z = 0;
			transform.localRotation = Quaternion.Euler(tAngle);
			transform.localPosition = transform.localPosition + Vector3.up; // To prevent it stuck to the ground.
		}
	}
}
