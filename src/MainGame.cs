/*
 * Runs one round of a vertical-scrolling game on a Unity UI canvas. A gun flies upward, and once
 * it passes the middle of the screen the view stops following it. Instead it eases the gun back
 * down and scrolls three background panels down by the same amount. A panel that falls below the
 * screen jumps back to the top and is refilled with pooled obstacles laid out on a 12-by-7 grid.
 * FixedUpdate drives the score, scrolling, shake and bomb tip on every physics step. The gun's
 * callbacks (FireStart, FireOneCallBack, TriggerBack) feed coins, speed-ups, damage, streak badges
 * and task progress. When the gun falls off the bottom, EndGame opens a chain of continue, award
 * and free-trial panels, and their buttons lead to the ad manager, to Tongji for saving stats, and
 * back to the ready screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Spine.Unity;

public class MainGame : MonoBehaviour {
	/// <summary>
	/// Y is the canvas reference width. Init takes half of it and scales it by the screen aspect to
	/// place the top and bottom bars.
	/// </summary>
	const float Y =1080;
	const float X =1920;
	/// <summary>
	/// Health left this run. InitMaxBloodCount loads it from the gun's data, ReduceShowBlood lowers
	/// it, and FireStart ends the game once it reaches zero.
	/// </summary>
	private int gameCanUseBloodCount;
	/// <summary>
	/// One icon per health point. The icon whose index equals the new health count is hidden on
	/// each hit.
	/// </summary>
	GameObject[] bloodList;//用来显示的
	RectTransform bgBlood;
	
	public UIReady readyUI;
	public Text gaoduText;
	public Text awardJinbiText;
	public Text awardJinbiXNText;
	public Text rewardXNText;
	public Text curScoreText;
	public GameObject overContinueGameObj;
	public GameObject overAwardObj;
	public GameObject overOnceFreeObj;
	/// <summary>
	/// Coins picked up this run. The award panel shows this value and multiplies it, and Tongji
	/// sorts the run into coin bands with it.
	/// </summary>
	private int gameGetJinbiCount;
	private int gameGetSpeedUpCount;
	private int gameGetBombCount;
	/// <summary>
	/// Shots fired this run. It drives the bullet task and is saved by Tongji.
	/// </summary>
	private int gameUseBulletCount;
	/// <summary>
	/// How many times a panel has been recycled to the top. JudgeScore turns it into climbed
	/// height, and ShowMiImage turns it into height markers.
	/// </summary>
	private int movedBgCount;
	/// <summary>
	/// Continues taken this run. From the third one on, EndGame skips the continue offer and goes
	/// straight to the award panel.
	/// </summary>
	private int adsContinueGameCount;
	/// <summary>
	/// Keeps the new-record badge to one showing per run.
	/// </summary>
	private bool bShowMaxScore;
	private bool bCanFire;
	public Text HudunCountText;
	public Text ClearScreenCountText;
	public Image guliImage;
	public Sprite[] guliSprite;
	/// <summary>
	/// Seconds the badge has been visible. FixedUpdate hides it after 2 seconds, and ShowGuli
	/// resets the timer.
	/// </summary>
	private float showGuliTime;
	private int curGunIndex;
	private Gun curGun;
	private RectTransform[] gunRectTransform;
	private RectTransform[] gunCopyRectTransform;

	/// <summary>
	/// The three scrolling panels. Their index order matters because JudgeScore picks the lowest
	/// panel as movedBgCount modulo 3.
	/// </summary>
	private RectTransform[] gameBgsRectTransform=new RectTransform[MAX_BG_COUNT];//轮流用的
	public Transform[] obsTransform;
	public Transform dankeTrans;
	public Transform zidanTrans;
	public Transform jidanTrans;
	public Transform dingTrans;
	public SkeletonGraphic bombBgAnim;
	private RectTransform bgRectTransform;
	public GameObject PauseUI;
	private bool bCanMoveDown=true;
	public Text curCoinText;
	//道具充值解
	public Sprite[] gunIcon;
	public Image OnceFreeGunImage;
	/// <summary>
	/// Gun index offered for a free trial run, or -1 when every gun is owned.
	/// </summary>
	private int onceFreeGunType;

	/// <summary>
	/// Starts as a fraction and is rescaled in place by Init into canvas units, so Init must run
	/// only once. For example, on a 1080x1920 screen it becomes 1080*1920/1080*0.25 = 480.
	/// </summary>
	private float GUN_Y_MAX=0.25f;
	//连续弹跳抢激光数目
	int lianxuQiangJinbi;
	/// <summary>
	/// Number of shots in a row that each hit at least one speed-up. The second shot shows badge 5,
	/// and the fifth shows badge 1 and resets the count.
	/// </summary>
	int lianxuQiangJiasu;
	/// <summary>
	/// Speed-ups hit since the last shot was fired. FireOneCallBack reads it to keep or break the
	/// streak and then zeroes it.
	/// </summary>
	int lianxuJiasuOneQiang;
	int lianxuJinbiOneQiang;
	/// <summary>
	/// Shots in a row fired with the gun angle between 220 and 240 degrees (see JudgeUp90).
	/// </summary>
	int lianxu90Qiang;
	bool bLastHaveObs;//上一次spawn是否已经有障碍物,防止障碍物太密
	bool bLastHaveBomb;//上一次spawn是否已经有炸弹图，防止障碍物太密
	bool bLastHaveCombine;//是否需要组合障碍物
	//mi级别
	public SkeletonGraphic[] miAnim;
	public SkeletonGraphic starsAnim;
	//震动
	public RectTransform shakeRectTransform;
	public RectTransform zhadanTipRectTransform;
	public RectTransform zhadanTipBgRectTransform;
	public RectTransform upUI;
	public RectTransform downUI;
	private bool bSixBg;
	//完成任务的动画UI
	public TaskFinishMgr taskFinishUIMgr;
	public GameObject getDaojuObj;
	public Text daojuText;
	/// <summary>
	/// The grid has MAX_X_GE rows counted from the top and MAX_Y_GE columns, and cell index =
	/// row*MAX_Y_GE + col. The panel design size is ScreenHeight by Screenwidth.
	/// </summary>
	private static int MAX_X_GE=12;
	private static int MAX_Y_GE=7;
	private static int MAX_BG_COUNT=3;
	private static float ScreenHeight = 1920;
	private static float Screenwidth=1080;
	
	//任务完成数目4，如果和记录相同，则说明没有新任务完成,-1表示没有检查
	//0：任务高度
	//1：子弹数目
	//2：加速碰撞数目
	private int taskIndexFinish0=-1;
	private int taskIndexFinish1=-1;
	private int taskIndexFinish2=-1;
	/// <summary>
	/// StartGame may already have run Init, so the null check keeps the one-time rescaling of
	/// GUN_Y_MAX from happening twice. setShake keeps the starting amplitude so that Shake can
	/// restore it.
	/// </summary>
	private void Start(){
		if(gunRectTransform==null){
			Init();
		}
		setShake=shake;
	}
	/// <summary>
	/// Current shake amplitude in canvas units. UpdateShake shrinks it each step.
	/// </summary>
	float shake=15;
	float setShake;
	bool shakeSwitch;
	/// <summary>
	/// Restarts the shake at full amplitude, even if a shake is still running.
	/// </summary>
	public void Shake(){
        shake = setShake;
		shakeSwitch=true;
	}
	
	/// <summary>
	/// Points the bomb tip at the nearest bomb or block (obstacle type 2 or 3) that is still above
	/// the visible top. Only panels whose top edge reaches above the screen are searched. Each
	/// child's canvas height is its local y plus its panel's y. 10000 marks "none found", and the
	/// tip is hidden in that case.
	/// </summary>
	void UpdateZhadanTip(){
		// Visible canvas height in design units, computed with integers. For example, a 1080x2340
		// screen gives 2340*1080/1080 = 2340, so objects above y 1170 are off screen.
		float maxheight = Screen.height*1080/Screen.width;
		float needCheckY=10000;
		float needCheckX=0;
		for(int i=0;i<gameBgsRectTransform.Length;i++){
			if(gameBgsRectTransform[i].localPosition.y+ScreenHeight/2>maxheight/2){
				for(int j=0;j<gameBgsRectTransform[i].childCount;j++){
					Transform tempTran=gameBgsRectTransform[i].GetChild(j);
					if(tempTran.gameObject.activeInHierarchy){
						Obstacle tempO = tempTran.GetComponent<Obstacle>();
						RectTransform tempR=tempTran.GetComponent<RectTransform>();
						if(tempO!=null){
							if(tempO.type==2||tempO.type==3){
								float tempY=tempR.localPosition.y+tempTran.parent.GetComponent<RectTransform>().localPosition.y;
								if(tempY>maxheight/2&&tempY<needCheckY){
									needCheckY=tempY;
									needCheckX=tempR.localPosition.x;
								}
							}
						}
					}
				}
			}
		}
		if(needCheckY<9999){
			zhadanTipBgRectTransform.gameObject.SetActive(true);
			zhadanTipRectTransform.localPosition=new Vector2(needCheckX,zhadanTipRectTransform.localPosition.y);
		}else{
			zhadanTipBgRectTransform.gameObject.SetActive(false);
		}
	}

	void UpdateShake(){
		if(shakeSwitch){
			// Offsets the shaking container horizontally by a random amount within plus or minus
			// the amplitude. The amplitude is then divided by 1.2 on each step. Starting from 15,
			// it drops below 1 after 15 steps, and the container snaps back to zero.
			shakeRectTransform.localPosition=new Vector3(UnityEngine.Random.Range(0,shake*2)-shake,0,0);
			shake=shake/1.2f;
			if(shake<1){
				shake=0;
				shakeSwitch=false;
				shakeRectTransform.localPosition=new Vector3(0,0,0);
			}
		}
	}
	bool bNeedMove;
	/// <summary>
	/// Caches scene objects by hierarchy path, so the names upUI/bloodlist/..., shake/bg0..bg2,
	/// shake/bg, shake/guns and shake/gunsCopy must exist. It also places the top and bottom bars
	/// at plus and minus half the reference width times the screen aspect. For example, on a
	/// 1080x1920 screen that is 540*1920/1080 = 960.
	/// </summary>
	void Init(){
		GUN_Y_MAX = 1080*Screen.height/Screen.width*GUN_Y_MAX;
		upUI.localPosition=new Vector3(0,(int)(Y/2f)*Screen.height/Screen.width);
		downUI.localPosition=new Vector3(0,(int)(-Y/2f)*Screen.height/Screen.width);
		bgBlood= transform.Find("upUI/bloodlist/bg").GetComponent<RectTransform>();
		Transform bloodListTran=transform.Find("upUI/bloodlist/bloods");
		// Provisional value only. InitMaxBloodCount replaces it with the chosen gun's health.
		gameCanUseBloodCount=bloodListTran.childCount;
		bloodList=new GameObject[bloodListTran.childCount];
		for(int i=0;i<bloodList.Length;i++){
			bloodList[i]=bloodListTran.GetChild(i).gameObject;
		}
		//用于顺序运动的

		for(int i=0;i<MAX_BG_COUNT;i++){
			gameBgsRectTransform[i] = transform.Find("shake/bg"+i).GetComponent<RectTransform>();
		}
		bgRectTransform = transform.Find("shake/bg").GetComponent<RectTransform>();
		// The start backdrop begins half a screen below the origin. MoveBgAndEndGame scrolls it
		// until it is a full screen down and then hides it.
		bgRectTransform.localPosition=new Vector2(0,-ScreenHeight/2f);
		Transform gunList = transform.Find("shake/guns");
		Transform gunCopyList=transform.Find("shake/gunsCopy");
		gunRectTransform = new RectTransform[gunList.childCount];
		gunCopyRectTransform= new RectTransform[gunCopyList.childCount];
		// Guns and their copies are paired by child index, so gunsCopy needs at least as many
		// children as guns.
		for(int i=0;i<gunList.childCount;i++){
			gunRectTransform[i]=gunList.GetChild(i).GetComponent<RectTransform>();
			gunCopyRectTransform[i]=gunCopyList.GetChild(i).GetComponent<RectTransform>();
		}
		guliImage.gameObject.SetActive(false);
		PauseUI.SetActive(false);
	}
	public void PauseGame(){
		// Pausing is refused while any end-of-run panel is open, so a pause cannot stack on top of
		// them.
		if(!overAwardObj.activeInHierarchy&&!overOnceFreeObj.activeInHierarchy&&!overContinueGameObj.activeInHierarchy){
			curGun.PauseGame();
			PauseUI.SetActive(true);
		}
	}
	public void RestartGame(){
		// Shows the stored coin total again before resuming.
		curCoinText.text = DataMgr.getPtr().getJINBI()+"";
		curGun.RestartGame();
		PauseUI.SetActive(false);
	}
	/// <summary>
	/// Leaves the round. It reports the shown score, hides this screen and every overlay, and
	/// brings back the ready screen with fresh data and the banner ad. int.Parse expects the score
	/// text to hold a number, which StartGame ensures by setting it to "0".
	/// </summary>
	void ToReadyUI(){
		TotalAdsSdkManager.Instance.umengSDK.GameOverScore(int.Parse(curScoreText.text));
		gameObject.SetActive(false);
		readyUI.FreshData(false);
		overContinueGameObj.SetActive(false);
		getDaojuObj.SetActive(false);
		overAwardObj.SetActive(false);
		overOnceFreeObj.SetActive(false);
		PauseUI.SetActive(false);
		readyUI.gameObject.SetActive(true);
		readyUI.UpdateTaskCount();
		TotalAdsSdkManager.Instance.ShowBanner(true);
	}
	public void HomeGame(){
		ToReadyUI();
		transform.root.GetComponent<SoundMgr>().PlayUIChange();
		// Range(0,10) gives 0 to 9, so the interstitial appears on 6 out of 10 returns home.
		if(UnityEngine.Random.Range(0,10)>=4){
			TotalAdsSdkManager.Instance.ShowInterstitial(2);
		}
	}
	/// <summary>
	/// Computes the height score as 50 points per six screens climbed. The shown score only ever
	/// rises, while task and record checks use the current value.
	/// </summary>
	void JudgeScore(){
		int tempScore=0;
		// posy is the total scrolled distance plus the gun's height. The lowest panel, index
		// movedBgCount%3, starts at 960 and is lifted 5760 each time it is recycled. For example,
		// after one recycle with panel 1 at -960 and the gun at y 0, posy = 1920 + 0 + 960 + 960 =
		// 3840, which is the distance scrolled. That gives 3840*50/11520 = 16 points.
		float posy=movedBgCount*ScreenHeight+gunRectTransform[curGunIndex].localPosition.y-gameBgsRectTransform[movedBgCount%gameBgsRectTransform.Length].localPosition.y+ScreenHeight/2;
		tempScore=(int)(posy*(50)/(6*ScreenHeight));
		int curShowGaodu=int.Parse(curScoreText.text);
		if(tempScore>curShowGaodu){
			curScoreText.text=tempScore+"";
		}
		// The task index grows with height. Only a tier higher than the last one announced is
		// shown.
		int index0 = UITask.Instance.getFinishIndex0(curGunIndex,tempScore);
		if(index0>taskIndexFinish0){
			taskIndexFinish0=index0;
			taskFinishUIMgr.AddShow(curGunIndex,0,taskIndexFinish0);
		}
		if(!bShowMaxScore){
			if(tempScore>DataMgr.getPtr().getMaxOneGameScore()){
				DataMgr.getPtr().setMaxOneGameScore(tempScore);
				bShowMaxScore=true;
				ShowGuli(0,true);
			}
		}
	}
	/// <summary>
	/// Called when the last panel is refilled. The toggle on bSixBg makes only every second refill
	/// show a marker, and the refill done inside StartGame uses up the first toggle. So markers
	/// appear at movedBgCount 3, 9, 15 and so on, reading 50, 100, 150 metres. The marker animation
	/// used and how often a marker shows depend on the height band. miAnim needs at least five
	/// entries.
	/// </summary>
	void ShowMiImage(){
		starsAnim.gameObject.SetActive(false);
        int tempScore = 50*(movedBgCount/6+1);
		for (int i = 0; i < 5; i++)
		{
			miAnim[i].gameObject.SetActive(false);
            gaoduText.text = string.Empty;
        }
		if(!bSixBg){
			bSixBg=!bSixBg;
			return;
		}
		bSixBg=!bSixBg;
        if(tempScore<200){
			miAnim[0].gameObject.SetActive(true);
			miAnim[0].AnimationState.SetAnimation(0, "DJ", false);
            gaoduText.text=tempScore+"m";
        }
		else if(tempScore<500){
			
			miAnim[1].gameObject.SetActive(true);
			miAnim[1].AnimationState.SetAnimation(0, "DJ", false);
            gaoduText.text=tempScore+"m";
        }
		else if(tempScore<1000){
			// From 500 metres up, only round heights get a marker: multiples of 100 below 1000,
			// and multiples of 200 above that.
			if(tempScore%100==0){
				miAnim[2].gameObject.SetActive(true);
				miAnim[2].AnimationState.SetAnimation(0, "DJ", false);
                gaoduText.text=tempScore+"m";
            }
		}
		else if(tempScore<2000){
			if(tempScore%200==0){
			miAnim[3].gameObject.SetActive(true);
			miAnim[3].AnimationState.SetAnimation(0, "DJ", false);
                gaoduText.text=tempScore+"m";
            }
		}
		else{
			if(tempScore%200==0){
			miAnim[4].gameObject.SetActive(true);
			miAnim[4].AnimationState.SetAnimation(0, "DJ", false);
                gaoduText.text=tempScore+"m";
            }
		}
	}
	/// <summary>
	/// Scrolls the world and detects the fall that ends the game. While the gun is above the
	/// center, it moves down by the larger of y/8 and (y - GUN_Y_MAX + y/8), and all panels move by
	/// the same amount. For example, with GUN_Y_MAX 480 and the gun at 600, the move is 195 and the
	/// gun ends at 405. With the gun at 400, the move is 50.
	/// </summary>
	private void MoveBgAndEndGame(){
		if(gunRectTransform[curGunIndex].localPosition.y>0){
			float down =gunRectTransform[curGunIndex].localPosition.y/8f;
			float temDown = gunRectTransform[curGunIndex].localPosition.y-GUN_Y_MAX+down;
			if(temDown<down){
					temDown=down;
            }
			gunRectTransform[curGunIndex].localPosition=gunRectTransform[curGunIndex].localPosition-new Vector3(0,temDown);
			if(bgRectTransform.localPosition.y>-ScreenHeight){
				bgRectTransform.localPosition=bgRectTransform.localPosition-new Vector3(0,temDown);
			}else{
				bgRectTransform.gameObject.SetActive(false);
			}
			for(int i=0;i<MAX_BG_COUNT;i++){
				bCanMoveDown=true;
				gameBgsRectTransform[i].localPosition=gameBgsRectTransform[i].localPosition-new Vector3(0,temDown);
				// A panel more than 1.5 screens below the origin is lifted by three screen heights
				// and refilled. For example, -2890 becomes 2870, just above the highest panel.
				if(gameBgsRectTransform[i].localPosition.y<-ScreenHeight*(3f/2f)){
					movedBgCount++;
					gameBgsRectTransform[i].localPosition=gameBgsRectTransform[i].localPosition+new Vector3(0,MAX_BG_COUNT*ScreenHeight,0);
					ResetBgObstacle(gameBgsRectTransform[i].transform);
				}
            }
						if(gunRectTransform[curGunIndex].localPosition.y<0||curGun.getCurVerticalVelocity()<0){
                bNeedMove=false;
            }
        }

   
		// Clamps the gun at GUN_Y_MAX and scrolls everything by the amount of overshoot.
		if(gunRectTransform[curGunIndex].localPosition.y>GUN_Y_MAX){
			float down =(gunRectTransform[curGunIndex].localPosition.y-GUN_Y_MAX);
			gunRectTransform[curGunIndex].localPosition=new Vector3(gunRectTransform[curGunIndex].localPosition.x,GUN_Y_MAX);
			if(bgRectTransform.localPosition.y>-ScreenHeight){
				bgRectTransform.localPosition=bgRectTransform.localPosition-new Vector3(0,down);
			}else{
				bgRectTransform.gameObject.SetActive(false);
            }
			for(int i=0;i<MAX_BG_COUNT;i++){
                bCanMoveDown = true;
                gameBgsRectTransform[i].localPosition=gameBgsRectTransform[i].localPosition-new Vector3(0,down);
				if(gameBgsRectTransform[i].localPosition.y<-ScreenHeight*(3f/2f)){
					movedBgCount++;
					gameBgsRectTransform[i].localPosition=gameBgsRectTransform[i].localPosition+new Vector3(0,MAX_BG_COUNT*ScreenHeight,0);
					ResetBgObstacle(gameBgsRectTransform[i].transform);
				}
			}
			bNeedMove=true;
        }

		// The run ends when the gun drops below -560 times the screen aspect, which is -995 on a
		// 1080x1920 screen. Checking for open overlays stops EndGame from firing again on every
		// step while a panel is showing.
		if(gunRectTransform[curGunIndex].localPosition.y<-560*Screen.height/Screen.width&&!overAwardObj.activeInHierarchy&&!overOnceFreeObj.activeInHierarchy&&!overContinueGameObj.activeInHierarchy&&!PauseUI.activeInHierarchy){
			EndGame();
		}		
	}
	
	/// <summary>
	/// Order matters: the score is read before this step's scroll moves the panels.
	/// </summary>
	private void FixedUpdate()
	{
		if(gunRectTransform[curGunIndex]!=null){
			//检查背景是否需要复制或者移动，是否到达天花板
			JudgeScore();
			MoveBgAndEndGame();
            UpdateShake();
			UpdateZhadanTip();
		}
		//显示
		if(guliImage.gameObject.activeInHierarchy){
			showGuliTime += Time.fixedDeltaTime;
			if(showGuliTime>2.0f){
				showGuliTime=0;
				ShowGuli(0,false);
			}
		}
	}
	/// <summary>
	/// Loads health from the current gun and sizes the health bar at 64 units per point. Icons are
	/// centered on the bar; with 3 points the bar is 192 wide and the icons sit at x -64, 0 and 64.
	/// Icons past the health count are hidden.
	/// </summary>
	void InitMaxBloodCount(){
		gameCanUseBloodCount=DataMgr.getPtr().dataGun[curGunIndex].getBloodCount();
		bgBlood.sizeDelta=new Vector2(gameCanUseBloodCount*64,128);
		for(int i=0;i<bloodList.Length;i++){
			if(i<gameCanUseBloodCount){
				bloodList[i].SetActive(true);
				bloodList[i].GetComponent<RectTransform>().localPosition=new Vector2(-bgBlood.sizeDelta.x/2f+i*64+32f,0);
            }else{
				bloodList[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Resumes the same run after a continue. Height, score, panels and pickups are kept, health is
	/// refilled and streaks are cleared.
	/// </summary>
	public void ContinueGame(){
		InitMaxBloodCount();
		bCanFire=true;
		adsContinueGameCount++;
		bCanMoveDown=true;
		lianxuQiangJinbi=0;
		lianxuQiangJiasu=0;
		lianxuJiasuOneQiang=0;
		lianxuJinbiOneQiang=0;
		lianxu90Qiang=0;
		curGun.StartGame(dankeTrans,zidanTrans,jidanTrans,dingTrans,this);
	}
	/// <summary>
	/// Sets the task baselines from the gun's best height, best shot count and best speed-up count
	/// saved in earlier runs.
	/// </summary>
	void InitFinish(){
		taskIndexFinish0 = UITask.Instance.getFinishIndex0(curGunIndex,DataMgr.getPtr().dataGun[curGunIndex].getMaxGunScore());
		taskIndexFinish1 = UITask.Instance.getFinishIndex1(curGunIndex,DataMgr.getPtr().dataGun[curGunIndex].getMaxGunFireCount());
		taskIndexFinish2 = UITask.Instance.getFinishIndex2(curGunIndex,DataMgr.getPtr().dataGun[curGunIndex].getMaxGunCollideSpeedUp());
	}
	/// <summary>
	/// Full reset for a new run with the given gun. curGun and curGunIndex must be set before
	/// InitFinish and InitMaxBloodCount, which read them. Only the chosen gun and its copy stay
	/// active.
	/// </summary>
	public void StartGame(int gunIndex){
		if(gunRectTransform==null){
			Init();
		}
		bCanMoveDown=true;
		curGunIndex=gunIndex;
		curGun = gunRectTransform[curGunIndex].transform.GetComponent<Gun>();
		InitFinish();
		InitMaxBloodCount();
		gameGetJinbiCount=0;
		gameGetSpeedUpCount=0;
		gameGetBombCount=0;
		gameUseBulletCount=0;
		bCanFire=true;
		movedBgCount=0;
		adsContinueGameCount=0;
		gaoduText.text="50m";
		curScoreText.text="0";
		bShowMaxScore=false;
		bSixBg=false;

        bgRectTransform.localPosition = new Vector2(0, -ScreenHeight / 2f);
		zhadanTipBgRectTransform.gameObject.SetActive(false);
		// Starts the bomb tip at the top of the visible area, half the screen height in canvas
		// units.
		zhadanTipBgRectTransform.localPosition=new Vector2(0,Screen.height*1080/Screen.width/2);

        bLastHaveObs=false;
		bLastHaveBomb=false;
		bLastHaveCombine=false;
		lianxuQiangJinbi=0;
		lianxuQiangJiasu=0;
		lianxuJiasuOneQiang=0;
		lianxuJinbiOneQiang=0;
		lianxu90Qiang=0;
		//初始化枪的位置
		for (int i = 0; i < gunRectTransform.Length; i++)
		{
			if(i==curGunIndex){
				gunRectTransform[i].gameObject.SetActive(true);
				curGun.StartGame(dankeTrans,zidanTrans,jidanTrans,dingTrans,this);
				gunCopyRectTransform[i].gameObject.SetActive(true);
				gunCopyRectTransform[i].GetComponent<GunCopy>().StartGame(dankeTrans,zidanTrans,jidanTrans,dingTrans,this);
			}else{
				gunRectTransform[i].gameObject.SetActive(false);
				gunCopyRectTransform[i].gameObject.SetActive(false);
			}
		}
		for(int i=0;i<MAX_BG_COUNT;i++){
			// Panels are stacked at 960, 2880 and 4800, and each is refilled. Refilling panel 2
			// also toggles the height-marker state.
			gameBgsRectTransform[i].localPosition=new Vector2(0,ScreenHeight*i+ScreenHeight/2f);
			ResetBgObstacle(gameBgsRectTransform[i].transform);
		}
		bgRectTransform.gameObject.SetActive(true);
		overOnceFreeObj.SetActive(false);
		overContinueGameObj.SetActive(false);
		overAwardObj.SetActive(false);
		PauseUI.SetActive(false);
		getDaojuObj.SetActive(false);

		HudunCountText.text=DataMgr.getPtr().getHudunCount()+"";
		bombBgAnim.gameObject.SetActive(false);

		TotalAdsSdkManager.Instance.umengSDK.FirstPlayGame();
    }
	/// <summary>
	/// Stops firing and ends the gun's flight. After three continues the award panel opens right
	/// away, with a random multiplier from 3 to 6, since Range(3,7) excludes 7. Otherwise the
	/// continue offer opens.
	/// </summary>
	void EndGame(){
		bCanFire=false;
		curGun.EndGame();
		if(adsContinueGameCount>=3){
			int a=UnityEngine.Random.Range(3,7);
			rewardXNText.text=""+a;
			awardJinbiText.text = ""+gameGetJinbiCount;
			awardJinbiXNText.text=""+a*gameGetJinbiCount;
			overAwardObj.SetActive(true);
        }else{
			overContinueGameObj.SetActive(true);
		}
	}
	/// <summary>
	/// Closes the continue offer and resumes through ContinueGame.
	/// </summary>
	public void ContinueGameAdsBtnOK(){
		overContinueGameObj.SetActive(false);
		ContinueGame();
	}
	public void ContinueGameAdsBtn(){
		// Only asks the ad manager for reward video 1; it does not resume the run itself.
		TotalAdsSdkManager.Instance.ShowRewardVideo(1);
	}
	/// <summary>
	/// Declining to continue opens the award panel with a fresh multiplier from 3 to 6 and an
	/// interstitial ad.
	/// </summary>
	public void ContinueGameOverBtn(){
		overContinueGameObj.SetActive(false);
		int a=UnityEngine.Random.Range(3,7);
		rewardXNText.text=""+a;
		awardJinbiText.text = ""+gameGetJinbiCount;
		awardJinbiXNText.text=""+a*gameGetJinbiCount;
		TotalAdsSdkManager.Instance.ShowInterstitial(1);
		overAwardObj.SetActive(true);
	}
	/// <summary>
	/// Saves this run: it bumps the coin-band counters, saves the gun's height, shots and speed-up
	/// results, and raises the best single-run score if needed.
	/// </summary>
	private void Tongji(){
		// Each run counts once, in the highest band it reached: 51 to 100, 101 to 200, or over 200
		// coins.
		if(gameGetJinbiCount>200){
			DataMgr.getPtr().setOneGameGetCionCount200(DataMgr.getPtr().getOneGameGetCionCount200()+1);
		}else if(gameGetJinbiCount>100){
			DataMgr.getPtr().setOneGameGetCionCount100(DataMgr.getPtr().getOneGameGetCionCount100()+1);
		}else if(gameGetJinbiCount>50){
			DataMgr.getPtr().setOneGameGetCionCount50(DataMgr.getPtr().getOneGameGetCionCount50()+1);
		}
		// Reads the score from the shown text, which holds the highest height reached this run.
		int score=int.Parse(curScoreText.text);
		DataMgr.getPtr().dataGun[curGunIndex].setData(score,gameUseBulletCount,gameGetSpeedUpCount);
		if(score>DataMgr.getPtr().getMaxOneGameScore()){
			DataMgr.getPtr().setMaxOneGameScore(score);
		}
	}
	
	/// <summary>
	/// Picks a random gun the player does not own, meaning getIsHave() is not 1, or returns -1 when
	/// there is none. For example, if guns 1 and 3 are unowned, the list is [1,3] and Range(0,2)
	/// picks one of them.
	/// </summary>
	private int getTryGunType(){
		int tryType=-1;
		int tryTypeIndex=0;
		int[] tryTypeList = new int[DataMgr.MAX_GUN_COUNT];
		for (int i = 0; i < DataMgr.MAX_GUN_COUNT; i++)
		{
			if(DataMgr.getPtr().dataGun[i].getIsHave()!=1){
				tryTypeList[tryTypeIndex]=i;
				tryTypeIndex++;
			}
		}
		if(tryTypeIndex>0){
            tryType = tryTypeList[UnityEngine.Random.Range(0, tryTypeIndex)];
		}
		return tryType;
	}
	public void AwardFreeOnceBtn(){
		TotalAdsSdkManager.Instance.ShowRewardVideo(8);
	}
	public void AwardFreeOnceBtnOK(){
		// Starts a new run with the trial gun right away, skipping the ready screen.
		overOnceFreeObj.SetActive(false);
		StartGame(onceFreeGunType);
	}
	public void CancleFreeOnceBtn(){
		// Same exit as returning home, including the 60% interstitial chance, but without the UI
		// sound.
		ToReadyUI();
		if(UnityEngine.Random.Range(0,10)>=4){
			TotalAdsSdkManager.Instance.ShowInterstitial(2);
		}
	}
	
	/// <summary>
	/// Takes the plain reward. Coins were already credited one by one during the run, so only stats
	/// are saved here. Then it offers a trial gun, or returns to the ready screen if every gun is
	/// owned.
	/// </summary>
	public void AwardJinbiX1Btn(){
		Tongji();
		onceFreeGunType = getTryGunType();
		if(onceFreeGunType<0){
			ToReadyUI();
			if(UnityEngine.Random.Range(0,10)>=4){
				TotalAdsSdkManager.Instance.ShowInterstitial(2);
			}
		}else{
			overAwardObj.SetActive(false);
			OnceFreeGunImage.sprite = gunIcon[onceFreeGunType];
			overOnceFreeObj.SetActive(true);
		}
	}
	public void AwardJinbiXNAdsBtnOK(){
		Tongji();
		// Adds (N-1) times the run's coins because one share was already credited during play. For
		// example, with N = 4 and 30 coins it adds 90, so the run pays 120 in total.
		DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI()+(int.Parse(rewardXNText.text)-1)*int.Parse(awardJinbiText.text));
		onceFreeGunType = getTryGunType();
		if(onceFreeGunType<0){
			ToReadyUI();
			if(UnityEngine.Random.Range(0,10)>=4){
				TotalAdsSdkManager.Instance.ShowInterstitial(2);
			}
		}else{
			overAwardObj.SetActive(false);
			OnceFreeGunImage.sprite = gunIcon[onceFreeGunType];
			overOnceFreeObj.SetActive(true);
		}
	}
	public void AwardJinbiXNAdsBtn(){
		TotalAdsSdkManager.Instance.ShowRewardVideo(4);
	}
	public void ShieldObsBtnGetOK(){
		// Grants one stored shield and refreshes its counter.
		DataMgr.getPtr().setHudunCount(DataMgr.getPtr().getHudunCount()+1);
		HudunCountText.text = DataMgr.getPtr().getHudunCount()+"";
	}
	/// <summary>
	/// When the gun's gravity magnitude is under 5, the button offers a shield ad instead of using
	/// one. The offer is limited per calendar day: yyyyMMdd strings sort in date order, a new day
	/// resets the count to this first offer, and the same day allows 3. An earlier date gives no
	/// offer. Otherwise the button only raises the gun's shield if one is owned; the stored count
	/// drops in TriggerBack when the shield takes a hit.
	/// </summary>
	public void ShieldObsBtn(){
		if(Mathf.Abs(curGun.getCurGravity())<5){
			bool bHaveAddDaoju=false;
			string curdate =System.DateTime.Now.ToString("yyyyMMdd");
			int cmpResult=curdate.CompareTo(DataMgr.getPtr().getLastAdsHundunTime());
			if(cmpResult>0){
				DataMgr.getPtr().setLastAdsHundunTime(curdate);
				DataMgr.getPtr().setTodayAdsHundunCount(1);
				bHaveAddDaoju=true;
            }
			else if(cmpResult==0){
				if(DataMgr.getPtr().getTodayAdsHundunCount()<3){
					bHaveAddDaoju=true;
					DataMgr.getPtr().setTodayAdsHundunCount(DataMgr.getPtr().getTodayAdsHundunCount()+1);
				}
			}
			if(bHaveAddDaoju){
                daojuText.text = "Get a shield ？";
				getDaojuObj.SetActive(true);
            }
        }
        else
        {
            if (DataMgr.getPtr().getHudunCount() > 0)
            {
                curGun.ShowHudun(true);
            }

        }
    }
	public void OKGetDaoju(){
		// The reward slot is chosen from the prompt text, so only the shield prompt may contain
		// "shield".
		if(daojuText.text.Contains("shield")){
			TotalAdsSdkManager.Instance.ShowRewardVideo(6);
		}else{
			TotalAdsSdkManager.Instance.ShowRewardVideo(7);
		}
		getDaojuObj.SetActive(false);
	}
	public void CancleGetDaoju(){
		getDaojuObj.SetActive(false);
	}
	public void ClearScreenBtnGetOK(){
		DataMgr.getPtr().setClearScreenCount(DataMgr.getPtr().getClearScreenCount()+1);
		ClearScreenCountText.text = DataMgr.getPtr().getClearScreenCount()+"";
	}
	/// <summary>
	/// Works like the shield button but for clear-screen charges. The offer side uses its own daily
	/// counter. The use side spends one charge and sends every active obstacle overlapping the
	/// central screen band to TriggerBack with bReal false. So coins and speed-ups there are
	/// collected, speed boosts included.
	/// </summary>
	public void ClearScreenBtn(){
		if(Mathf.Abs(curGun.getCurGravity())<5){
			bool bHaveAddDaoju=false;
			string curdate =System.DateTime.Now.ToString("yyyyMMdd");
			int cmpResult=curdate.CompareTo(DataMgr.getPtr().getLastAdsClearScreenTime());
			if(cmpResult>0){
				DataMgr.getPtr().setLastAdsClearScreenTime(curdate);
				DataMgr.getPtr().setTodayAdsClearScreenCount(1);
				bHaveAddDaoju=true;
            }
			else if(cmpResult==0){
				if(DataMgr.getPtr().getTodayAdsClearScreenCount()<3){
					bHaveAddDaoju=true;
					DataMgr.getPtr().setTodayAdsClearScreenCount(DataMgr.getPtr().getTodayAdsClearScreenCount()+1);
				}
			}
			if(bHaveAddDaoju){
                daojuText.text = "Gain the ability to clear the screen once？";
				getDaojuObj.SetActive(true);
            }
        }
        else
        {
            if (DataMgr.getPtr().getClearScreenCount() > 0)
            {
                DataMgr.getPtr().setClearScreenCount(DataMgr.getPtr().getClearScreenCount() - 1);
                ClearScreenCountText.text = DataMgr.getPtr().getClearScreenCount() + "";
                Transform tempG = null;
				for (int i = 0; i < gameBgsRectTransform.Length; i++)
				{
					for (int j = 0; j < gameBgsRectTransform[i].childCount; j++)
					{
						tempG = gameBgsRectTransform[i].GetChild(j);
						if(tempG.gameObject.activeInHierarchy){
							Obstacle tempO=tempG.GetComponent<Obstacle>();
							RectTransform tempR=tempG.GetComponent<RectTransform>();
							if(tempO!=null){
								float tempY=tempR.localPosition.y+tempG.parent.GetComponent<RectTransform>().localPosition.y;
								// An obstacle is cleared only if its box overlaps the central
								// one-screen band; bombs and blocks are removed without a hit.
								if(tempY-tempR.sizeDelta.y/2f<ScreenHeight/2f){
									if(tempY+tempR.sizeDelta.y/2f>-ScreenHeight/2f){
                                        TriggerBack(tempG,false);
                                    }
								}
							}
						}
					}
				}
            }
        }
    }
	
	/// <summary>
	/// Counts shots fired with the gun's z angle, normalised to 0 to 359, strictly between 220 and
	/// 240 degrees. For example, 230 counts. Five such shots in a row show badge 4 and restart the
	/// count, and any other angle breaks the streak.
	/// </summary>
	void JudgeUp90(){
		bool bCanAdd=false;
		int tempEL=(int)((gunRectTransform[curGunIndex].transform.localEulerAngles.z+360)%360);
		if(tempEL<240 && tempEL>220){
			bCanAdd=true;
		}
		if(bCanAdd){
			lianxu90Qiang++;
			if(lianxu90Qiang>=5){
				ShowGuli(4,true);
				lianxu90Qiang=0;
			}
		}else{
			lianxu90Qiang=0;
		}
	}
	/// <summary>
	/// Per-shot bookkeeping, called for each shot. It advances the bullet task first. If no coin,
	/// or no speed-up, was picked up since the previous shot, that streak is broken. Then the
	/// per-shot counts are zeroed for the new shot.
	/// </summary>
	public void FireOneCallBack(){
		gameUseBulletCount++;
		//任务判断
		int index1 = UITask.Instance.getFinishIndex1(curGunIndex,gameUseBulletCount);
		if(index1>taskIndexFinish1){
			taskIndexFinish1=index1;
			taskFinishUIMgr.AddShow(curGunIndex,1,taskIndexFinish1);
		}
		if(lianxuJinbiOneQiang==0){
			lianxuQiangJinbi=0;
		}
		if(lianxuJiasuOneQiang==0){
			lianxuQiangJiasu=0;
		}
		lianxuJinbiOneQiang=0;
		lianxuJiasuOneQiang=0;
		JudgeUp90();
    }
	
	public void FireStart(){
		// A fire attempt with no health left, or after firing was disabled, ends the run instead,
		// so the end panels appear.
		if(gameCanUseBloodCount<=0||!bCanFire){
			EndGame();
			return;
        }
		bNeedMove=false;
		curGun.FireStart();
	}
	
    public void FireEnd(){
		curGun.FireEnd();
	}
	public void EndDead(Transform trans){
		// Returns a finished hit effect to the "Obstacles" pool and moves it off the panel.
		// Otherwise ResetBgObstacle, which despawns the Obstacle children of a panel, would meet
		// it again.
		PathologicalGames.PoolManager.Pools["Obstacles"].Despawn(trans);
		trans.SetParent(transform);
	}
	/// <summary>
	/// Handles a contact reported for a panel child. A height marker without an Obstacle component
	/// gives a speed-up of 1 and a stars burst, once per marker animation. For obstacle types 0 to
	/// 5 it applies the pickup, spawns a hit effect from the prefab list, and hides the object,
	/// which stays on its panel until the next refill. Types 6 and above are ignored. With bReal
	/// false, types 2 and 3 are only hidden.
	/// </summary>
	public void TriggerBack(Transform colliderTransform,bool bReal=true){
		Obstacle tempO=colliderTransform.GetComponent<Obstacle>();
		if(tempO==null){
			if(colliderTransform.parent.name=="miImage")
			{
				SkeletonGraphic miAnim = colliderTransform.GetComponent<SkeletonGraphic>();
				if(miAnim!=null)
				{
                    // Checking for the "cutin" animation keeps repeated contacts from boosting the
                    // gun again while the marker is already playing it.
                    if (miAnim.AnimationState.GetCurrent(0).animation.name != "cutin")
                    {
                        miAnim.AnimationState.ClearTrack(0);
						miAnim.AnimationState.SetAnimation(0, "cutin", false);
						curGun.SpeedUp(1);
						starsAnim.gameObject.SetActive(true);
						starsAnim.AnimationState.ClearTrack(0);
						starsAnim.AnimationState.SetAnimation(0, "animation", false);
						starsAnim.rectTransform.localPosition=new Vector3(gunRectTransform[curGunIndex].localPosition.x,starsAnim.rectTransform.localPosition.y);
                    }
                }
				return;
			}
			return;
		}
		if(tempO.type<6){
			if(tempO.type==0){
				// Only the first coin of each shot advances the coin streak, so five coins from
				// one shot count as one.
				if(lianxuJinbiOneQiang==0){
					lianxuQiangJinbi++;
					if(lianxuQiangJinbi>=5){
						lianxuQiangJinbi=0;
						ShowGuli(3,true);
					}
				}
				lianxuJinbiOneQiang++;

				DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI()+1);
				curCoinText.text = DataMgr.getPtr().getJINBI()+"";
				gameGetJinbiCount++;
                // The effect prefab is found six entries after the obstacle's own prefab. Both
                // types 4 and 5 use effect 7 instead.
                Transform tempT = PathologicalGames.PoolManager.Pools["Obstacles"].Spawn(obsTransform[tempO.type+6], colliderTransform.parent);
                tempT.GetComponent<Obstacle>().StartDead(this);
				transform.root.GetComponent<SoundMgr>().PlayGetCoin();
				tempT.GetComponent<RectTransform>().localPosition = colliderTransform.GetComponent<RectTransform>().localPosition;
				DataMgr.getPtr().setAllGetCoinCount(DataMgr.getPtr().getAllGetCoinCount()+1);

            }else if(tempO.type==1){
				if(lianxuJiasuOneQiang==0){
					lianxuQiangJiasu++;
					if(lianxuQiangJiasu>=5){
						lianxuQiangJiasu=0;
						ShowGuli(1,true);
					}else if(lianxuQiangJiasu==2){
						ShowGuli(5,true);
                    }
                }
				lianxuJiasuOneQiang++;
				// Five speed-ups within a single shot show badge 2, apart from the streak across
				// shots.
				if(lianxuJiasuOneQiang>=5){
					lianxuJiasuOneQiang=0;
					ShowGuli(2,true);
				}

				Shake();
				transform.root.GetComponent<SoundMgr>().PlayGetSpeedup();
				transform.root.GetComponent<MoreMountains.NiceVibrations.NiceVibrationsDemoManager>().TriggerMediumImpact();
				
				gameGetSpeedUpCount++;
				int index2 = UITask.Instance.getFinishIndex2(curGunIndex,gameGetSpeedUpCount);
				if(index2>taskIndexFinish2){
					taskIndexFinish2=index2;
					taskFinishUIMgr.AddShow(curGunIndex,2,taskIndexFinish2);
				}
				curGun.SpeedUp(1);

                Transform tempT = PathologicalGames.PoolManager.Pools["Obstacles"].Spawn(obsTransform[tempO.type+6], colliderTransform.parent);
                tempT.GetComponent<Obstacle>().StartDead(this);
                tempT.GetComponent<RectTransform>().localPosition = colliderTransform.GetComponent<RectTransform>().localPosition;
				DataMgr.getPtr().setAllGetSpeedUpCount(DataMgr.getPtr().getAllGetSpeedUpCount()+1);

            }else if(tempO.type==2&&bReal){
                gameGetBombCount++;
				// A shield absorbs the hit only if the gun shows one and a stored shield remains.
				// It uses up one stored shield and lowers the gun's shield. Otherwise a bomb costs
				// one health point.
				if(curGun.IsHaveHudun()&&DataMgr.getPtr().getHudunCount()>0){
					DataMgr.getPtr().setHudunCount(DataMgr.getPtr().getHudunCount()-1);
					HudunCountText.text = DataMgr.getPtr().getHudunCount()+"";
					curGun.ShowHudun(false);
                }else{
					ReduceShowBlood();
				}
				Shake();
				transform.root.GetComponent<SoundMgr>().PlayGetSpeedup();
				transform.root.GetComponent<MoreMountains.NiceVibrations.NiceVibrationsDemoManager>().TriggerLightImpact();
				transform.root.GetComponent<SoundMgr>().PlayGetBomb();

				bombBgAnim.gameObject.SetActive(true);
				bombBgAnim.AnimationState.ClearTrack(0);
				bombBgAnim.AnimationState.SetAnimation(0, "shanshuo", false);
	
				Transform tempT = PathologicalGames.PoolManager.Pools["Obstacles"].Spawn(obsTransform[tempO.type+6], colliderTransform.parent);
				tempT.GetComponent<Obstacle>().StartDead(this);
				tempT.GetComponent<RectTransform>().localPosition = colliderTransform.GetComponent<RectTransform>().localPosition;
			}else if(tempO.type==3&&bReal){
				if(curGun.IsHaveHudun()&&DataMgr.getPtr().getHudunCount()>0){
					DataMgr.getPtr().setHudunCount(DataMgr.getPtr().getHudunCount()-1);
					HudunCountText.text = DataMgr.getPtr().getHudunCount()+"";
					curGun.ShowHudun(false);
                }else{
					// An unshielded hit on type 3 is passed to the gun's Obstacle handler instead
					// of costing health.
					curGun.Obstacle();
                }
            }else if(tempO.type==4){
				if(lianxuJiasuOneQiang==0){
					lianxuQiangJiasu++;
					if(lianxuQiangJiasu>=5){
						lianxuQiangJiasu=0;
						ShowGuli(1,true);
					}else if(lianxuQiangJiasu==2){
						ShowGuli(5,true);
                    }
                }
				lianxuJiasuOneQiang++;
				if(lianxuJiasuOneQiang>=5){
					lianxuJiasuOneQiang=0;
					ShowGuli(2,true);
				}

				gameGetSpeedUpCount++;
				int index2 = UITask.Instance.getFinishIndex2(curGunIndex,gameGetSpeedUpCount);
				if(index2>taskIndexFinish2){
					taskIndexFinish2=index2;
					taskFinishUIMgr.AddShow(curGunIndex,2,taskIndexFinish2);
				}
				Shake();
				transform.root.GetComponent<SoundMgr>().PlayGetSpeedup();
				transform.root.GetComponent<MoreMountains.NiceVibrations.NiceVibrationsDemoManager>().TriggerMediumImpact();
				
				curGun.SpeedUp(4);
				
				Transform tempT = PathologicalGames.PoolManager.Pools["Obstacles"].Spawn(obsTransform[7], colliderTransform.parent);
				tempT.GetComponent<Obstacle>().StartDead(this);
				tempT.GetComponent<RectTransform>().localPosition = colliderTransform.GetComponent<RectTransform>().localPosition;
				DataMgr.getPtr().setAllGetSpeedUpCount(DataMgr.getPtr().getAllGetSpeedUpCount()+1);
			}else if(tempO.type==5){
				if(lianxuJiasuOneQiang==0){
					lianxuQiangJiasu++;
					if(lianxuQiangJiasu>=5){
						lianxuQiangJiasu=0;
						ShowGuli(1,true);
					}else if(lianxuQiangJiasu==2){
						ShowGuli(5,true);
                    }
                }
				lianxuJiasuOneQiang++;
				if(lianxuJiasuOneQiang>=5){
					lianxuJiasuOneQiang=0;
					ShowGuli(2,true);
				}

				gameGetSpeedUpCount++;
				int index2 = UITask.Instance.getFinishIndex2(curGunIndex,gameGetSpeedUpCount);
				if(index2>taskIndexFinish2){
					taskIndexFinish2=index2;
					taskFinishUIMgr.AddShow(curGunIndex,2,taskIndexFinish2);
				}
				Shake();
				transform.root.GetComponent<SoundMgr>().PlayGetSpeedup();
				transform.root.GetComponent<MoreMountains.NiceVibrations.NiceVibrationsDemoManager>().TriggerMediumImpact();
				
				curGun.SpeedUp(5);
				
				Transform tempT = PathologicalGames.PoolManager.Pools["Obstacles"].Spawn(obsTransform[7], colliderTransform.parent);
				tempT.GetComponent<Obstacle>().StartDead(this);
				tempT.GetComponent<RectTransform>().localPosition = colliderTransform.GetComponent<RectTransform>().localPosition;
				DataMgr.getPtr().setAllGetSpeedUpCount(DataMgr.getPtr().getAllGetSpeedUpCount()+1);
			}
			colliderTransform.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Health icons are hidden from the highest index down, so the bar shrinks from its right end.
	/// </summary>
	private void ReduceShowBlood(){
		// A hit at zero health costs nothing more; FireStart ends the game at zero.
		if(gameCanUseBloodCount<=0){
			return;
		}
		gameCanUseBloodCount--;
		bloodList[gameCanUseBloodCount].SetActive(false);
	}
	
	/// <summary>
	/// Refills a recycled panel. The steps are: clear the old children, choose a stored layout or
	/// an empty grid, add random pickups, apply the spacing rules, then spawn one pooled obstacle
	/// per non-zero cell. Cell value v spawns prefab v-1. So 1 is a coin, 2, 5 and 6 are speed-ups,
	/// 3 is a bomb and 4 is type 3.
	/// </summary>
	private void ResetBgObstacle(Transform curparent){
		if(curparent==gameBgsRectTransform[MAX_BG_COUNT-1].transform){
			ShowMiImage();
		}	   
				
		// The loop runs backwards because SetParent removes a child from this panel and shifts the
		// later indices. The marker holder named "miImage" is kept.
		for(int i=curparent.childCount-1;i>=0;i--){
			Transform self = curparent.GetChild(i).transform;
			if(self.name=="miImage")continue;
			self.gameObject.SetActive(false);
			if(self.GetComponent<Obstacle>()!=null){
				PathologicalGames.PoolManager.Pools["Obstacles"].Despawn(self);
				self.SetParent(transform);
            }
		}
		// Chooses whether to use a stored layout. After a stored layout there is a 35% chance of
		// another; after a random panel, 65%.
		if(bLastHaveCombine){
			if(UnityEngine.Random.Range(0,100)<35){
				bLastHaveCombine=true;
			}else{
				bLastHaveCombine=false;
			}
        }else{
			if(UnityEngine.Random.Range(0,100)<65){
				bLastHaveCombine=true;
			}else{
				bLastHaveCombine=false;
			}
		}
		
		int startC =0;
		int curScore =int.Parse(curScoreText.text);
		if(bLastHaveCombine){
			// Counts stored layouts whose start score is below the current score. Only those can
			// be used.
			for(int i=0;i<DataMgr.getPtr().JiguanStartScore.Length;i++){
				if(DataMgr.getPtr().JiguanStartScore[i]<curScore){
					startC++;
				}
			}
		}
		int[] tempJiguan=new int[MAX_X_GE*MAX_Y_GE];
		int tempMoveCount=0;
		bool bHaveDanke=false;
		bool bHaveBomb=false;
		bool bHaveJinbi=false;
		if(startC>0){
			// Picks the (tempRan+1)-th eligible layout. For example, with start scores
			// [0,100,300], a score of 150 and tempRan = 1, the search stops at index 1. That
			// layout's cells are read from jiguanData starting at 84.
			int tempRan=UnityEngine.Random.Range(0,startC);
			startC=0;
			for(int i=0;i<DataMgr.getPtr().JiguanStartScore.Length;i++){
				if(DataMgr.getPtr().JiguanStartScore[i]<curScore){
					startC++;
				}
				if(startC>tempRan){
					tempRan=i;
					break;
				}
			}
			int trueStart=tempRan*MAX_X_GE*MAX_Y_GE;
			for(int i=0;i<MAX_X_GE*MAX_Y_GE;i++){
				tempJiguan[i] = DataMgr.getPtr().jiguanData[trueStart+i];
				if(tempJiguan[i]==1){
					tempMoveCount++;
				}else if(tempJiguan[i]==2||tempJiguan[i]==5 ||tempJiguan[i]==6){
					bHaveDanke=true;
				}else if(tempJiguan[i]==3){
					bHaveBomb=true;
				}
				else if(tempJiguan[i]==4){
					bHaveJinbi=true;
				}
			}
		}else{
			for (int i=0;i<MAX_X_GE*MAX_Y_GE;i++){
				tempJiguan[i]=0;
            }
        }

		
		
		// The number of random coin cells depends on how many the layout already has. With none,
		// Range(2,6) adds 2 to 5. With 3 already, Range(0,3) adds 0 to 2. With 6 or more,
		// Range(0,0) adds none. Cells land in rows 1 to 10 and columns 1 to 5, never on the
		// border, and may overwrite each other.
		int max = 2-tempMoveCount;
		if(max<0){
			max=0;
		}
		int max2=6-tempMoveCount;
		if(max2<0){
			max2=0;
		}

		int moveCount=UnityEngine.Random.Range(max,max2);
		int xge=0;
		int yge=0;
		for(int i=0;i<moveCount;i++){
			xge = UnityEngine.Random.Range(1,MAX_X_GE-1);
			yge = UnityEngine.Random.Range(1,MAX_Y_GE-1);
			tempJiguan[xge*MAX_Y_GE+yge] =1;
		}

		// Every panel gets a speed-up if the layout had none: value 5 at 10%, value 6 at 10%, and
		// otherwise value 2.
		if(!bHaveDanke){
			xge = UnityEngine.Random.Range(1,MAX_X_GE-1);
			yge = UnityEngine.Random.Range(1,MAX_Y_GE-1);
			int tempR = UnityEngine.Random.Range(0,100);
			if(tempR<10){
				tempJiguan[xge*MAX_Y_GE+yge] =5;
			}
			else if(tempR<20){
				tempJiguan[xge*MAX_Y_GE+yge] =6;
			}
			else{
				tempJiguan[xge*MAX_Y_GE+yge] =2;
			}	
		}
		if(!bHaveBomb){
			int tempNumber=0;
			// The chance of a random bomb grows with score: 20% below 500, then 40%, 70%, and 90%
			// from 900.
			if(curScore>=900){
				tempNumber=90;
            }else if (curScore>=700){
				tempNumber=70;
			}else if(curScore>=500){
				tempNumber=40;
			}else{
				tempNumber=20;
			}
			
			if(UnityEngine.Random.Range(0,100)<tempNumber){
				xge = UnityEngine.Random.Range(1,MAX_X_GE-1);
				yge = UnityEngine.Random.Range(1,MAX_Y_GE-1);
				tempJiguan[xge*MAX_Y_GE+yge] =3;
			}
		}
		if(curScore>100&&!bHaveJinbi){
			xge = UnityEngine.Random.Range(1,MAX_X_GE-1);
			yge = UnityEngine.Random.Range(1,MAX_Y_GE-1);
			tempJiguan[xge*MAX_Y_GE+yge] =4;

		}
		//防止出现边缘
		for(int i=0;i<MAX_X_GE*MAX_Y_GE;i++){
			if(tempJiguan[i]==3){
				if(bLastHaveBomb){
					tempJiguan[i]=1;
					bLastHaveBomb=false;
				}else{
					bLastHaveBomb=true;
					ClearRound(tempJiguan,i);
				}
			}else if(tempJiguan[i]==4){
				if(bLastHaveObs){
					tempJiguan[i]=1;
					bLastHaveObs=false;
				}else{
					bLastHaveObs=true;
					ClearRound(tempJiguan,i);
				}
			}
		}
		//障碍物检查后新增加障碍物
		for(int i=0;i<MAX_X_GE*MAX_Y_GE;i++){
			if(tempJiguan[i]>0){
				AddObstacle(tempJiguan[i]-1,i/MAX_Y_GE,i%MAX_Y_GE,curparent);
			}
		}
	}
	/// <summary>
	/// Zeroes the up to eight cells around index and leaves the center alone. The bounds checks
	/// drop neighbours off the grid. For example, index 8 (row 1, column 1) clears 0, 1, 2, 7, 9,
	/// 14, 15 and 16.
	/// </summary>
	private void ClearRound(int[] jiguan,int index){
		int row=index/MAX_Y_GE;
        int col=index%MAX_Y_GE;
        if(row>=1&&col>=1){
            jiguan[(row-1) * MAX_Y_GE + col - 1]=0;
        }
        if(row>=1){
            jiguan[(row - 1) * MAX_Y_GE + col]=0;
        }
        if(row>=1&&col<MAX_Y_GE-1){
            jiguan[(row - 1) * MAX_Y_GE + col + 1]=0;
        }
        if(row <MAX_X_GE-1){
            jiguan[(row + 1) * MAX_Y_GE + col]=0;
        }
        if(row < MAX_X_GE-1 && col >= 1){
            jiguan[(row + 1) * MAX_Y_GE + col - 1]=0;
        }
        if (row < MAX_X_GE-1 && col < MAX_Y_GE-1){
            jiguan[(row + 1) * MAX_Y_GE + col + 1]=0;
        }
        if(col>=1){
            jiguan[row * MAX_Y_GE + col - 1]=0;
        }
        if(col<MAX_Y_GE-1){
            jiguan[row * MAX_Y_GE + col + 1]=0;
        }
    }
	/// <summary>
	/// Spawns a pooled obstacle and centers it in its grid cell. Cells are 1080/7 ≈ 154.3 wide and
	/// 1920/12 = 160 tall, and row 0 is at the top. For example, row 0, column 0 lands at about
	/// (-462.9, 880). Types 4 and 5 are tilted to +45 and -45 degrees. A negative type is treated
	/// as 0.
	/// </summary>
	private void AddObstacle(int type,int xGe,int yGe,Transform parent){
		if(type<0){
			type=0;
		}
		Transform newObj=PathologicalGames.PoolManager.Pools["Obstacles"].Spawn(obsTransform[type], parent);
		newObj.GetComponent<Obstacle>().StartRotJinbiAnim();
		RectTransform tran=newObj.GetComponent<RectTransform>();
		float subX=Screenwidth/MAX_Y_GE;
		float subY=ScreenHeight/MAX_X_GE;
		float xPos=yGe*subX+subX/2f-Screenwidth/2;
		float yPos=ScreenHeight/2-(xGe*subY+subY/2);
        tran.localPosition = new Vector2(xPos, yPos);
        if (type == 4)
        {

            tran.localEulerAngles = new Vector3(0, 0, 45);
        }else if(type==5){
			tran.localEulerAngles = new Vector3(0, 0, -45);
		}
	}
	/// <summary>
	/// Shows badge sprite type at its native size and restarts the 2-second timer that FixedUpdate
	/// uses to hide it; false hides it at once. The indices used are 0 to 5, so guliSprite needs at
	/// least six entries.
	/// </summary>
	private void ShowGuli(int type,bool bShow){
		if(bShow){
			guliImage.gameObject.SetActive(true);
			guliImage.sprite=guliSprite[type];
			guliImage.SetNativeSize();
			showGuliTime=0;
        }else{
			guliImage.gameObject.SetActive(false);
        }
    }

}
