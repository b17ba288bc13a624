/*
 * Logs the object's name and the pool's name from the OnSpawned and OnDespawned callbacks, each of
 * which receives the SpawnPool involved.
 */
using PathologicalGames;
using UnityEngine;

public class OnSpawnedExample: MonoBehaviour
{
	void OnSpawned( SpawnPool pool )
	{
		Debug.Log(string.Format("OnSpawnedExample | OnSpawned running" +
								" for '{0}' in pool '{1}'.",
								name, pool.poolName));
	}
	
	void OnDespawned( SpawnPool pool )
	{
		Debug.Log(string.Format("OnSpawnedExample | OnDespawned unning" +
								" for '{0}' in pool '{1}'.",
								name, pool.poolName));
	}
}
