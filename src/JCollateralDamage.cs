/*
 * Frees an object when it is hit hard. Above impactFactor relative speed, it lifts the object and
 * the contact point by yOffset, turns kinematic off, applies the impact and upward forces, then
 * removes this script so this happens only once.
 */
using UnityEngine;

public class JCollateralDamage : MonoBehaviour {
	public float forceFactor = 20;
	public float yOffset = 0.5f;
	public float impactFactor = 5f;
	
	void OnCollisionEnter(Collision col) {
		if (col.relativeVelocity.magnitude > impactFactor) {
			Vector3 tPos = transform.position;
			tPos.y += yOffset;
			Vector3 tForcePos = col.contacts[0].point;
			tForcePos.y += yOffset;
			transform.position = tPos;
			rigidbody.isKinematic = false;
			rigidbody.AddForceAtPosition(col.relativeVelocity * forceFactor, tForcePos);
			rigidbody.AddForce(Vector3.up * col.relativeVelocity.magnitude);
			Destroy(this);
		}
	}
}
