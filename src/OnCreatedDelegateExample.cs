using PathologicalGames;
using UnityEngine;

public class OnCreatedDelegateExample: MonoBehaviour
{
 	void Awake()
 	{
 		// The order functions are added mattaers for obvious reasons.
 		// The earlier added will run first.
 		PoolManager.Pools.AddOnCreatedDelegate(
 			"Audio",
 			// The argument is a SpawnPool instance.			
 			RunMe
 		);
 	}
 
 	/// <summary>
 	/// PoolManager calls this with the new SpawnPool once a pool named "Audio" is created.
 	/// </summary>
 	public void RunMe(SpawnPool pool)
 	{
 		Debug.Log("Delegate ran for pool " + pool.poolName);
 	}
}
