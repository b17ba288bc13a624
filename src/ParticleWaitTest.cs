using System.Collections;
using UnityEngine;
using PathologicalGames;

public class ParticleWaitTest : MonoBehaviour
{
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;
	
	/// <summary>
	/// This runs forever. Each cycle waits spawnInterval, then shows three ways to deal with the
	/// end of a spawned effect.
	/// </summary>
	IEnumerator Start()
	{
		SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];
		var prefab = particleSystemPrefab;
		var prefabPos = particleSystemPrefab.transform.position;
		var prefabRot = particleSystemPrefab.transform.rotation;
		
		while (true)
		{
			yield return new WaitForSeconds(spawnInterval);
			var emitter = particlesPool.Spawn(prefab, prefabPos,prefabRot);
			
			// Polling every 3 seconds means an emitter that died just after a check holds the loop
			// up to 3 seconds more.
			while (emitter.IsAlive(true))
			{
				yield return new WaitForSeconds(3.0f);
			}
			
			// ParticleEmitter's "IsAlive" isn't perfect, this is an idea of how
			// you might deal with the imperfection. It just means that
			// sometimes the break would be too soon, but if you wait longer you
			// lose the efficiency that you might get from pooling.
			// 
			// An alternative is to add a script on the foreground most object
			// of your effect that despawns it after a time.
			var particles = particlesPool.Spawn(prefab, prefabPos, prefabRot);
			// The 2-second delayed despawn matches the 2-second wait below, so this instance
			// should be back in the pool before the next spawn.
			particlesPool.Despawn(
				// Despawn after some time, blocking that time.
				particles.transform, 2.0f
			);
			
			yield return new WaitForSeconds(2f);
			
			// This ignores the return so we don't have to wait around for it
			// to end.
			particlesPool.Spawn(prefab, prefabPos, prefabRot);
		}
	}
}
