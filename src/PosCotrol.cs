/*
 * Runs a swipe-driven horizontal selector over a row of child items. The container's x offset
 * decides which child is nearest the centre, and that index goes to ChooseGun on the UIReady of
 * the root's "readybg" child. Each frame Update recomputes the index. Once the finger is up and
 * the container has stopped, Update tweens the container so the chosen child sits exactly at
 * centre. Clicks on other children tween to them directly. Presses and releases on the centred
 * child go to its GunShow. Start must run first, because every other method indexes
 * childRectTransform.
 */
using UnityEngine;
using DG.Tweening;

//挂在GunSelectShow预设上
public class PosCotrol : MonoBehaviour {



	private RectTransform curRectTransform;
	private Tweener moveDoTween;
	private float lastX;
	private RectTransform[] childRectTransform;

	private int curIndex;
	private bool bAnxia;

	//步是否需要移动,标记当前手指是否移动功能 
	private bool bNotMove = true;
	//需要多大距离才能移动
	private float MAX_NEED_X_NOTMOVE = 1f;
	//多大距离不再移动
	private float MAX_X_NOMOVE = 1f;


	// Use this for initialization
	void Start () {
		//挂这类的GunSelectShow
		curRectTransform = this.transform.GetComponent<RectTransform>();
		// The first and last children are skipped, so child i+1 is stored at index i. For example,
		// 5 children give 3 entries.
		childRectTransform = new RectTransform[this.transform.childCount-2];
		for(int i=0;i<this.transform.childCount-2;i++)
		{
			//得加1，因为transform的第一个孩子并非是枪支之一
			childRectTransform[i] = this.transform.GetChild(i+1).GetComponent<RectTransform>();
		}
	}


	public int GetCurIndexGun()
	{
		// The last index is kept when distances keep shrinking to the end of the row.
		int tempIndex = childRectTransform.Length-1;
		//左滑
		//取第一把枪，并获取到gunshow位置到中间的距离，GunSelectShow预设最开始是在0位置，每滑一下就会增加175的位置，而
		//父类的位置会倒退地减少175位置
		float tempMinX = Mathf.Abs(childRectTransform[0].transform.localPosition.x+curRectTransform.localPosition.x);
		//如果偏移的数值过大，大于等于175，当前可能不是第一支枪，可能是第2支或者是第3支，
		if(tempMinX>=175)
		{
			// The loop finds the first child whose distance grows; the one before it is nearest.
			// For example, distances 350, 175, 0, 175 stop at i=3 and give index 2.
			for(int i=1;i<childRectTransform.Length;i++)
			{
				float tempX = Mathf.Abs(childRectTransform[i].transform.localPosition.x+curRectTransform.localPosition.x);
				//如果大于了上一次缓存的最小控制，表明当前这个就是滑动后的枪支状态(因为是左滑，除非滑动的差距超过175，否则枪支位置的最小值（也就是距离中间位置最小）一直都是第一把枪）
				if(tempX>tempMinX){
					//选中的是第几把枪（应该是2,应该选中的是第二只枪）
					tempIndex = i-1;
					//找到这个就去完了，右滑逻辑也是这样

					break;
				}
				//把这次的值作为下次循环判断的缓存
				tempMinX = tempX;
			}
		}else
		{
			tempIndex = 0;
		}
		//上面写的这些，比如要从第1支枪滑动到第2支枪，
		//需要这些因素：我现在在第几支枪上，我要滑动到第几支枪
		curIndex = tempIndex;
		return curIndex;
	}

    public void ClickGunItem(int index)
	{
		//行动需要超过这个值才有效，否则当做不滑动
		float tempX = Mathf.Abs(childRectTransform[index].transform.localPosition.x+curRectTransform.localPosition.x);
		// Clicks on a child already within 1 unit of centre are ignored, so the selected item does
		// not re-tween.
		if(tempX> MAX_NEED_X_NOTMOVE)
		{
			MoveTo(index);
			curIndex = index;
			// curIndex changes at once, before the tween ends.
			this.transform.root.Find("readybg").GetComponent<UIReady>().ChooseGun(curIndex);
		}

	}

	public void LongClick(int index)
	{
		if(index == curIndex)
		{
			// Only the centred item fires; presses on other indices are ignored.
			childRectTransform[curIndex].GetComponent<GunShow>().FireStart();
		}
	}

	public void ClickDown(int index)
	{
		// This flag is set while a finger is down and cleared in Update on Ended or Canceled.
		// Snapping waits until it is cleared.
		bAnxia = true;
		if(index == curIndex)
		{
            childRectTransform[curIndex].GetComponent<GunShow>().FireStart();
        }
	}

	public void ClickDownLong(int index)
	{
		if(index == curIndex)
		{
			childRectTransform[curIndex].GetComponent<GunShow>().FirePoint();
		}
	}



	public void ClickUp(int index)
	{
		if(index == curIndex)
		{
			//开火散开
			childRectTransform[curIndex].GetComponent<GunShow>().FireEnd();
		}
	}

	//带有动画的
	private void MoveTo(int index)
	{
		//初始值允许为0
		moveDoTween = this.curRectTransform.DOLocalMoveX(-childRectTransform[index].transform.localPosition.x,0.2f);
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				bAnxia = false;
			}
		}
		//如果是移动ui之后的回弹处理，要先更新，以保持处理点击的时候选中气泡正常
		//选中动画的时候更新处于的最后一支枪
		int tempIndex = childRectTransform.Length-1;
		//左滑
		//取第一把枪，并获取到gunshow位置到中间的距离，GunSelectShow预设最开始是在0位置，每滑一下就会增加175的位置，而
		//父类的位置会倒退地减少175位置
		float tempMinX = Mathf.Abs(childRectTransform[0].transform.localPosition.x+curRectTransform.localPosition.x);
		//如果偏移的数值过大，大于等于175，当前可能不是第一支枪，可能是第2支或者是第3支，
		if(tempMinX>=175)
		{
			for(int i=1;i<childRectTransform.Length;i++)
			{
				float tempX = Mathf.Abs(childRectTransform[i].transform.localPosition.x+curRectTransform.localPosition.x);
				//如果大于了上一次缓存的最小控制，表明当前这个就是滑动后的枪支状态(因为是左滑，除非滑动的差距超过175，否则枪支位置的最小值（也就是距离中间位置最小）一直都是第一把枪）
				if(tempX>tempMinX){
					//选中的是第几把枪（应该是2,应该选中的是第二只枪）
					tempIndex = i-1;
					//找到这个就去完了，右滑逻辑也是这样
					break;
				}
				//把这次的值作为下次循环判断的缓存
				tempMinX = tempX;
			}
		}else
		{
			tempIndex = 0;
		}
		// Notifies only when the nearest index changes during dragging or tweening.
		if(tempIndex != curIndex)
		{
			curIndex = tempIndex;
		this.transform.root.Find("readybg").GetComponent<UIReady>().ChooseGun(curIndex);
		}
		//手指离开后自动选中


		//以下逻辑专门动画处理

		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				bAnxia = false;
			}
		}
		if(!bAnxia)
		{
			//如果滑动起来的时候的距离旧值和新值的偏移小于某个值，认为正常,必须得出一个布尔值来标记是否滑动了
			if(Mathf.Abs(lastX - curRectTransform.localPosition.x) < MAX_X_NOMOVE)
			{
				//不移动
				bNotMove = false;
			}else
			{
				//滑动了
				bNotMove = true;
			}
			lastX = curRectTransform.localPosition.x;
			if(!bNotMove)
			{
				//如果没有动画在执行，才可以开启下一段动画(有的时候手指太快，还没执行完就又选中了下一个，等这个情况过了又选中了当前执行动画结尾的
				//那一个)
				if(moveDoTween == null || !moveDoTween.IsPlaying())
				{
					
					//切换，放到更新显示那里写一份 
					this.transform.root.Find("readybg").GetComponent<UIReady>().ChooseGun(curIndex);
					//在根据当前最近的位置，来获取应该选中的那一把枪，滑动一点点不动的时候
					//回弹阻尼的时候，就算数据是变化的，是下一支枪了，但是气泡还没动，这个时候还要判断一次

					float tempMinX1 = Mathf.Abs(childRectTransform[curIndex].transform.localPosition.x+curRectTransform.localPosition.x);
					// The 1-unit threshold keeps a settled selector from starting a new tween
					// every frame.
					if(tempMinX1>MAX_NEED_X_NOTMOVE)

					{
						MoveTo(curIndex);
					}

				}
			}
		}
	}
}
