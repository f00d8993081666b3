/*
 * Moves its object toward each waypoint in turn at speed units per second.
 */
using UnityEngine;

public class wpobstacle : MonoBehaviour {
	public Transform[] waypoints;
	public float speed = 5;
	private int current;
	
	void Update () {
		if (waypoints == null || waypoints.Length == 0) return;
		Vector3 target = waypoints[current].position;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		// Within 0.1 of a waypoint counts as arrival, and after the last waypoint it wraps back to
		// the first.
		if ((transform.position - target).magnitude < 0.1f)
			current = (current + 1) % waypoints.Length;
	}
}
