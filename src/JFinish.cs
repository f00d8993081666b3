using UnityEngine;

public class JFinish : MonoBehaviour {
	
	void Update () {
		// The arrow rides in the truck spawned at runtime, so the finish hands itself to it.
		foreach (JShowDirection arrow in FindObjectsOfType(typeof(JShowDirection)))
			if (!arrow.finish) arrow.finish = this;
	}
	
	public Vector3 Target () {
		return transform.position;
	}
	
	void OnTriggerEnter (Collider other) {
		Rigidbody body = other.attachedRigidbody;
		if (body && body.gameObject.GetComponent<JControlledCar>())
			GetComponent<JSpawnGhosts>().DoSpawn();
	}
}
