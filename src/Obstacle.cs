/*
 * Runs per-frame timers for one obstacle: a looping frame animation on its image for type 0, and a
 * one-second death countdown that ends by handing the object back through MainGame.EndDead.
 * StartRotJinbiAnim and StartDead activate the object and arm these timers, and Update advances
 * them. StartDead also plays a one-shot Spine clip for types 6 to 8. The MainGame passed to
 * StartDead is stored and used when the countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Obstacle : MonoBehaviour
{
	//一般第几种障碍
	public int type;
	//是否需要旋转
	private bool bNeedRot;
	private float fRotTime;
	//金币障碍才有用，就算想让金币图片换掉，但是每次销毁再生产刚开始播放的动画也会变回去
	public Image jinbiImage;
	//帧动画图片集合
	public Sprite[] animSprites;
	public float animFPSTime = 0.1f;
	private bool bNeedDead;
	private float fDeadTime;
	private MainGame mainGame;
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		//死亡
		if(bNeedDead)
		{
			fDeadTime += Time.deltaTime;
			//到点了
			if(fDeadTime > 1)
			{
				// The flag is cleared before EndDead so the callback fires only once per
				// StartDead.
				bNeedDead = false;
				mainGame.EndDead(transform);
			}
		}

		if(bNeedRot)
		{
			fRotTime += Time.deltaTime;
			if(fRotTime > animFPSTime)
			{
				fRotTime = 0;
				//获取现在的图片是第几张图
				var spriteName = jinbiImage.sprite.name;
				// Sprite names must contain '_' followed by an integer frame index, or the parse
				// throws. For example, "x_3" gives 3, so frame 4 is shown next.
				int i = int.Parse(spriteName.Split('_')[1]);
				i += 1;
				// This wraps the index: with 8 sprites, 7 becomes 8 and then 0.
				if(i >= animSprites.Length)
				{
					i = 0;
				}
				if(type == 0)
				{
					jinbiImage.sprite = animSprites[i];
				}
			}
		}




	}



	public void StartRotJinbiAnim()
	{
		gameObject.SetActive(true);
		if(type == 0)
		{
			bNeedRot = true;
			fRotTime = 0;
			// Starting on a random frame means separately spawned obstacles need not show the same
			// frame.
			jinbiImage.sprite = animSprites[Random.Range(0,animSprites.Length)];
		}

	}

	/// <summary>
	/// 开始死亡  mainGame这个参数用来调这个类的方法的
	/// </summary>
	public void StartDead(MainGame mainGame)
	{
		this.mainGame = mainGame;
		gameObject.SetActive(true);
		bNeedDead = true;
		fDeadTime = 0;
		if(type == 6)
		{
			var anim = transform.Find("deadAnim").GetComponent<Spine.Unity.SkeletonGraphic>();
			// Clearing track 0 drops any running clip, so each type's death clip plays from its
			// start.
			anim.AnimationState.ClearTrack(0);
			//第三个参数表示是否需要循环
			anim.AnimationState.SetAnimation(0, "jinbi", false);
		}
		else if(type == 7)
		{
			var anim = transform.Find("deadAnim").GetComponent<Spine.Unity.SkeletonGraphic>();
			anim.AnimationState.ClearTrack(0);
			//第三个参数表示是否需要循环
			anim.AnimationState.SetAnimation(0, "1", false);

		}
		else if(type == 8)
		{
			var anim = transform.Find("deadAnim").GetComponent<Spine.Unity.SkeletonGraphic>();
			anim.AnimationState.ClearTrack(0);
			//第三个参数表示是否需要循环
			anim.AnimationState.SetAnimation(0, "baozha", false);
		}
	}

}
