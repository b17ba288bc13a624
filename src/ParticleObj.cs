/*
 * Replays the particle system on this object, either looping or as a one-shot that hides the
 * object about one second later. ShowParticleLoop arms the hide timer only for non-looping
 * playback, and Update counts it down.
 */
using UnityEngine;

/// <summary>
/// 挂在预设上，方便处理循环问题
/// </summary>
public class ParticleObj : MonoBehaviour
{
	private bool bNeedHide;
	private float fTime;
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if(bNeedHide)
		{
			fTime += Time.deltaTime;
			if(fTime > 1f)
			{
				this.transform.gameObject.SetActive(false);
				bNeedHide = false;
				fTime = 0;
			}
		}
	}

	//注意预设上的Looping开关也要打开了
	public void SetParticleLoop(bool bLoop)
	{
		this.transform.GetComponent<ParticleSystem>().loop = bLoop;
	}

	/// <summary>
	/// 设置循环以及是否显示
	/// </summary>
	public void ShowParticleLoop(bool bLoop,bool bShow = true)
	{
		if(bShow)
		{
			// Going inactive and then active restarts an effect that is already showing.
			this.transform.gameObject.SetActive(false);
			this.transform.gameObject.SetActive(true);
			this.bNeedHide = !bLoop;
			this.fTime = 0;



			this.transform.GetComponent<ParticleSystem>().loop = bLoop;
		}
		else
		{
			this.transform.gameObject.SetActive(false);
		}
	}
}
