using System.Collections;
using PathologicalGames;
using UnityEngine;

public class ReallySimpleAudioSpawner : MonoBehaviour
{
	public AudioSource prefab, musicPrefab;
	SpawnPool pool;
	public float spawnInterval = 2.0f;
	
	// Use this for initialization
	void Start()
	{
		// The SpawnPool must be on this same GameObject. Spawner starts even when musicPrefab is
		// null.
		pool = GetComponent<SpawnPool>();
		StartCoroutine(Spawner());
		
		if (musicPrefab != null)
		{
			StartCoroutine(MusicSpawner());
		}
	}
	
	/// <summary>
	/// Timeline: spawn at 0 s, despawn at 2 s, spawn at 3 s, stop at 5 s, spawn at 6 s, stop at 8
	/// s.
	/// </summary>
	IEnumerator MusicSpawner()
	{
		AudioSource music = pool.Spawn(musicPrefab);
		
		yield return new WaitForSeconds(2);
		pool.Despawn(music.transform);
		
		yield return new WaitForSeconds(1);
		music = pool.Spawn(musicPrefab);
		
		yield return new WaitForSeconds(2);
		music.Stop();
		
		// This should have no effect because the AudioSource.Play() was called
		// after the AudioSource.Stop()
		yield return new WaitForSeconds(1);
		music = pool.Spawn(musicPrefab);
		
		yield return new WaitForSeconds(2);
		music.Stop();
	}
	
	IEnumerator Spawner()
	{
		while (true)
		{
			// Set the pitch of the returned instance.
			AudioSource inst = pool.Spawn(
				prefab, 
				transform.position, transform.rotation
				);
			// Each spawn gets a random pitch between 0.7 and 1.4, so repeated sounds vary.
			inst.pitch = Random.Range(0.7f, 1.4f);
			
			// Wait our interval.
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
