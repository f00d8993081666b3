/*
 * Spawns a particle prefab at each contact involving handleMe. Emission is ten times the squared
 * impact speed, split across all contacts. For example, speed 3 with 2 contacts gives 45.
 */
using UnityEngine;

public class JCollide : MonoBehaviour {
	public GameObject prefab;
	public Collider handleMe;
	
	void OnCollisionEnter(Collision c) 
	{
		int tCount = c.contacts.Length;
		foreach (ContactPoint tPoint in c.contacts) 
		{
			float force = c.relativeVelocity.magnitude;
			if (tPoint.thisCollider != handleMe && tPoint.otherCollider != handleMe)
				continue;
			GameObject tPE = (GameObject)Instantiate(prefab, tPoint.point, Quaternion.identity);
			tPE.particleEmitter.minEmission = force * force * 10 / tCount;
			tPE.particleEmitter.maxEmission = force * force * 10 / tCount;
			tPE.particleEmitter.emit = true;
			tPE.particleEmitter.emitterVelocityScale = 0.01f * force / tCount;
		}
	}
}
