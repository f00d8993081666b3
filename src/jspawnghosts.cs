/*
 * Each DoSpawn after the first creates a ghost replaying the record from the previous call's
 * position to the current one. The first call only stores the position.
 */
using UnityEngine;

public class JSpawnGhosts : MonoBehaviour {
	public JGhostCar original;		// The original ghost 
	public JRecordRoute record;		// Record of current game
	private int lastSaved = -1;
	
	private void Spawn(int startStamp, int endStamp)
	{
		JGhostCar ghost = (JGhostCar)Instantiate(original);
		ghost.Activate(startStamp, endStamp);
	}
	
	public void DoSpawn()
	{
		int t = record.GetPos();
		
		if (lastSaved >= 0) {
			Spawn(lastSaved, t);
		}
		
		lastSaved = t;
	}
}
