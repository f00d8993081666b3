/*
 * Moves an entering rigidbody to dest's x and z, keeping its own height plus 0.1 so it lands just
 * above its old level.
 */
using UnityEngine;

public class JTeleport : MonoBehaviour {

	public Transform dest;
	
	void OnTriggerEnter (Collider colInfo) 
	{
		Vector3 tPos = dest.position;
		tPos.y = colInfo.attachedRigidbody.transform.position.y + 0.1f;
		colInfo.attachedRigidbody.transform.position = tPos;
	}
}
