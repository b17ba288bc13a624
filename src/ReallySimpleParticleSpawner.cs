using System.Collections;
using UnityEngine;
using PathologicalGames;

public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1.0f;
	
	// Use this for initialization
	void Start()
	{
		StartCoroutine(ParticleSpawner());
	}
	
	/// <summary>
	/// This loop never ends. The pool is looked up by name on every spawn, so poolName must stay
	/// registered while this runs.
	/// </summary>
	IEnumerator ParticleSpawner()
	{
		while (true)
		{
			// Get the pool with PoolManager and call Spawn on it to spawn the
			// prefab.
			PoolManager.Pools[poolName].Spawn(
				prefab, 
				transform.position, transform.rotation
				);
			
			// Wait our spawn interval.
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
