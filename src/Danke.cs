/*
 * Plays a one-shot Spine animation and a sound when shown, then after about one second hides
 * itself and returns its transform to the "Obstacles" pool.
 */
using UnityEngine;
using Spine.Unity;
using PathologicalGames;

public class Danke:MonoBehaviour
{
	
	float fShowTime = .0f;
	
	void Start() {
		
	}
	
	void Update() {
		fShowTime += Time.deltaTime;
		if(fShowTime > 1f){
			fShowTime = .0f;
			gameObject.SetActive(false);
			PoolManager.Pools["Obstacles"].Despawn(transform);
		}
	}
	
	public void Show(int gunType) {
		gameObject.SetActive(true);
		SkeletonGraphic anim = transform.Find("anim").GetComponent<SkeletonGraphic>();
		anim.AnimationState.ClearTrack(0);
		if(gunType == 18){
			anim.AnimationState.SetAnimation(0, "DanJia2", false);	
		} else { 
			anim.AnimationState.SetAnimation(0, "DanJia", false);
		}
		
		transform.root.GetComponent<SoundMgr>().PlayDanke(false, false);
		// Resetting the timer here restarts the one-second countdown even if Show is called again
		// while the object is already visible.
		fShowTime = .0f;
	}
	
}
