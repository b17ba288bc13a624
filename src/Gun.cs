/*
 * Moves a gun around a UI canvas by its recoil. Each shot looks up a velocity for the gun's
 * current angle, and FixedUpdate turns that velocity, gravity and a damped spin into the
 * RectTransform's position and rotation, wrapping x across the screen width. StartGame must run
 * before any shot, because it stores the pooled projectile prefabs and the MainGame callback that
 * FireOne uses. During a trigger hold, shots come from the Spine complete handlers replaying the
 * fire animation or from a FixedUpdate timer, until FireEnd's flag switches the handlers to 'end'.
 * PauseGame saves the motion, and RestartGame brings it back after three seconds.
 */
using UnityEngine;
using PathologicalGames;

public class Gun : MonoBehaviour {

	private static float ScreenHeight = 1920f;
	/// <summary>
	/// Width of the play area in local units; FixedUpdate wraps x when it passes half of it, ±540
	/// with this value.
	/// </summary>
	private static float Screenwidth = 1080f;
	/// <summary>
	/// Offset added to the transform's z angle before the velocity table lookup, and taken from 270
	/// for the resting pose in StartGame (270 - 40 = 230).
	/// </summary>
	private float GUN_ROT_DEFAULT = 40f;

	// 枪的类型
	private int gunType;

	/// <summary>
	/// Seconds counted toward the next timed shot in FixedUpdate; it resets only when a timed shot
	/// fires, so leftover time carries over between presses.
	/// </summary>
	float fXunhuanTimeFire;


	[Header("角速度阻尼")]
	public float AngularDrag;		//角速度阻尼
	[Header("最小自转速度，一圈为360")]
	public float MinAngularVelocity;		//最小自转速度，一圈为360


	[Header("自转速度，一圈为360")]
	public float AngularVelocity;		//自转速度，一圈为360

	[Header("象限中的各个区间速度")]
	public Vector2[] VelocityOneQuadrant;		//一个象限内的各个区域枪口速度
	[Header("重力加速度")]
	public float DefaultGravity = 1f;			//重力
	[Header("加速器后的垂直速度")]
	public float VerticalVelocityUp;		//加速器后的垂直速度
	[Header("向下最大速度，小于零表示方向向下")]
	public float MinVerticalVelocity;		//向下最大速度
	[Header("同角度枪口向下速度与枪口向上速度比例")]
	public float ReboundBili = 1f;

	/// <summary>
	/// The four quadrants built from VelocityOneQuadrant in Init, laid out one after another;
	/// getVelocity's band number indexes it directly.
	/// </summary>
	Vector2[] allVelocity;

	float curVerticalVelocity;		//当前垂直速度
	float curHorizontalVelocity;		//当前水平速度
	float curAngularVelocity;		//当前角速度
	float curGravity;			//当前重力
	float curAngularDrag;	//当前角速度阻尼
	float curMinAngularDrag;	//当前最小角速度阻尼
	/// <summary>
	/// Snapshot taken by PauseGame and copied back when the RestartGame countdown ends.
	/// </summary>
	float tempVerticalVelocity;		//当前垂直速度
	float tempHorizontalVelocity;		//当前水平速度
	float tempAngularVelocity;		//当前角速度
	float tempGravity;			//当前重力
	float tempAngularDrag;	//当前角速度阻尼


	Transform dankeTransForPool;
	Transform zidanTransForPool;
	Transform jidanTransForPool;
	Transform dingTransForPool;

	RectTransform rectTranDanke;
	RectTransform rectTranZidan;

	ParticleObj paritcleObj;

	RectTransform ownRectTransform;
	private Spine.Unity.SkeletonGraphic GunAnim;
	private Spine.Unity.SkeletonGraphic YanAnim;
	private GameObject HudunImageObj;

	MainGame mainGame;

	public float getCurGravity()
	{
		return curGravity;
	}

	public float getCurVerticalVelocity()
	{
		return curVerticalVelocity;
	}


	/// <summary>
	/// Set by FireEnd and cleared by FireStart; the Spine complete handlers read it to choose
	/// between continuing the fire cycle and playing 'end'.
	/// </summary>
	bool bNeedEndGUNAnim;
	/// <summary>
	/// Raised by Obstacle so the next FixedUpdate zeros velocity again after that step's gravity
	/// has been applied.
	/// </summary>
	bool bObstacle;

	/// <summary>
	/// True between FireStart and FireEnd; gates the timed shots in FixedUpdate.
	/// </summary>
	bool bAnxia;
	/// <summary>
	/// Pending resume from RestartGame; FixedUpdate counts fRestartGameTime up to 3 seconds.
	/// </summary>
	bool bNeedRestartGame;
	float fRestartGameTime;

	/// <summary>
	/// 根据角度读取相对应的速度
	/// </summary>
	/// <param name="fAnglar">角度</param>
	Vector3 getVelocity(float fAnglar)
	{
		Vector3 speedV = new Vector3();

		if (allVelocity != null)
		{
			// Adding 720 keeps the sum positive before %, so the result lies in [0,360). Example:
			// the resting z of 230 gives (230+40+720)%360 = 270.
			float fRealAnglar = (fAnglar + GUN_ROT_DEFAULT + 720) % 360;
			// Each quadrant splits into VelocityOneQuadrant.Length equal bands of 90 / Length
			// degrees, so the bands line up with the quadrants for any nonzero length. Example:
			// length 3, angle 100 gives band 100/30 = 3.
			int iRealType = (int)(fRealAnglar / (90f / VelocityOneQuadrant.Length));

			// Keeps the index inside allVelocity even if the float division lands exactly on
			// 4*Length.
			if (iRealType >= VelocityOneQuadrant.Length * 4 - 1)
				iRealType = VelocityOneQuadrant.Length * 4 - 1;
			
			// The Vector2 converts with z = 0, and z then takes the spin. Continuing the example
			// with Length 3: 270 / 30 = band 9, which holds (-V[2].x, V[2].y).
			speedV = allVelocity [iRealType];

			// Angles strictly between 90 and 270 spin negative, all others positive; 270 itself
			// spins positive.
			if (fRealAnglar > 90 && fRealAnglar < 270)
				speedV.z = -AngularVelocity;
			else
				speedV.z = AngularVelocity;

			// A shot between 250 and 290 degrees counts as a best fire in DataMgr; the resting 270
			// falls in this range.
			if (fRealAnglar > 250 && fRealAnglar < 290)
				DataMgr.getPtr ().setAllBestFireCount (DataMgr.getPtr ().getAllBestFireCount () + 1);
			
		}

		return speedV;
	}

	// Use this for initialization
	void Start () {
		// ownRectTransform doubles as the initialised marker, so Init runs once whether Start or
		// StartGame comes first.
		if (ownRectTransform == null) {
			Init ();
		}
	}

	void Init()
	{

		bNeedRestartGame = false;
		fRestartGameTime = 0;

		// The object's name must be a plain integer, or int.Parse throws; the number selects
		// DataMgr.dataGun entries and the gun-specific branches.
		gunType = int.Parse (transform.name);
		ownRectTransform = GetComponent<RectTransform> ();
		// gunAnim and its hudunAnim child are used without null checks; the danke, zidan, yan and
		// particle children are optional and leave their fields null when absent.
		GunAnim = transform.Find ("gunAnim").GetComponent<Spine.Unity.SkeletonGraphic> ();
		GunAnim.AnimationState.Complete += GUN_AnimationState_Complete;


		Transform dankeTran = transform.Find ("dankeAnim");
		if (dankeTran != null) {
			rectTranDanke = dankeTran.GetComponent<RectTransform> ();
		}
		Transform zidanTran = transform.Find ("zidanAnim");
		if (zidanTran != null) {
			rectTranZidan = zidanTran.GetComponent<RectTransform> ();
		}

		Transform yanTran = transform.Find ("yanAnim");
		if (yanTran != null) {
			YanAnim = yanTran.GetComponent<Spine.Unity.SkeletonGraphic> ();
			YanAnim.gameObject.SetActive (false);
			YanAnim.AnimationState.Complete += YAN_AnimationState_Complete;
		}

		Transform particleTran = GunAnim.transform.Find ("particle");
		if (particleTran != null) {
			paritcleObj = particleTran.GetComponent<ParticleObj> ();
			paritcleObj.ShowParticleLoop (false, false);
		}

		HudunImageObj = GunAnim.transform.Find ("hudunAnim").gameObject;
		HudunImageObj.SetActive (false);







		// Quadrants 0 and 3 negate x; quadrants 0 and 1 negate y and divide it by ReboundBili.
		// Quadrants 1 and 3 read the table in reverse, so the two bands meeting at any quadrant
		// boundary use the same entry.
		allVelocity = new Vector2[VelocityOneQuadrant.Length * 4];
		for (int i = 0; i < VelocityOneQuadrant.Length; i++) {
			allVelocity [0 * VelocityOneQuadrant.Length + i] = new Vector2 (-VelocityOneQuadrant [i].x, -VelocityOneQuadrant [i].y / ReboundBili);
		}
		for (int i = 0; i < VelocityOneQuadrant.Length; i++) {
			allVelocity [1 * VelocityOneQuadrant.Length + i] = new Vector2 (VelocityOneQuadrant [VelocityOneQuadrant.Length - 1 - i].x, -VelocityOneQuadrant [VelocityOneQuadrant.Length - 1 - i].y / ReboundBili);
		}
		for (int i = 0; i < VelocityOneQuadrant.Length; i++) {
			allVelocity [2 * VelocityOneQuadrant.Length + i] = new Vector2 (VelocityOneQuadrant [i].x, VelocityOneQuadrant [i].y);
		}
		for (int i = 0; i < VelocityOneQuadrant.Length; i++) {
			allVelocity [3 * VelocityOneQuadrant.Length + i] = new Vector2 (-VelocityOneQuadrant [VelocityOneQuadrant.Length - 1 - i].x, VelocityOneQuadrant [VelocityOneQuadrant.Length - 1 - i].y);
		}

		// The paired GunCopy is found under the grandparent at gunsCopy/<same name>; shots, fire
		// state and shield changes are forwarded to it.
		ownGunCopy = transform.parent.parent.Find ("gunsCopy/" + transform.name).GetComponent<GunCopy> ();
	}

	/// <summary>
	/// Keeps the smoke in step with the gun. 'fire' repeats until the end flag is set (gun 10 does
	/// not repeat) and then hides; 'start' leads into looping 'xunhuan' or 'end'; a finished 'end'
	/// hides the object.
	/// </summary>
	private void YAN_AnimationState_Complete (Spine.TrackEntry trackEntry)
	{
		if (trackEntry.animation.name == "fire") {

			if (bNeedEndGUNAnim) {
				//当前动画结束
				YanAnim.AnimationState.ClearTrack (0);

				YanAnim.gameObject.SetActive (false);
			} else if (gunType != 10) {
				YanAnim.AnimationState.SetAnimation (0, "fire", false);
			}


		} else if (trackEntry.animation.name == "start") {
			if (bNeedEndGUNAnim) {
				//当前动画结束
				YanAnim.AnimationState.SetAnimation (0, "end", false);
			} else {
				YanAnim.AnimationState.SetAnimation (0, "xunhuan", true);
			}
		}else if (trackEntry.animation.name == "xunhuan") {
			if (bNeedEndGUNAnim) {
				//当前动画结束
				YanAnim.AnimationState.SetAnimation (0, "end", false);
			}
		} else if (trackEntry.animation.name == "end") {
			YanAnim.AnimationState.ClearTrack (0);

			YanAnim.gameObject.SetActive (false);
		}



	}

	/// <summary>
	/// Runs each time a gun track animation finishes. A finished fire10 or fire shoots again and
	/// replays, which keeps a held trigger firing. Once FireEnd has set the flag, it instead calls
	/// the loop and fire sound methods with true (FireStart passes false) and turns the particles
	/// off.
	/// </summary>
	private void GUN_AnimationState_Complete (Spine.TrackEntry trackEntry)
	{
		if (trackEntry.animation.name == "fire10" || trackEntry.animation.name == "fire") {
			if (bNeedEndGUNAnim) {
				//当前动画结束
				transform.root.GetComponent<SoundMgr> ().PlayGunloopAudio(gunType, true);
				transform.root.GetComponent<SoundMgr> ().PlayGunFireAudio (gunType, true);

				if (gunType == 31) {
					GunAnim.AnimationState.SetAnimation (0, "idle", false);
				}

				if (paritcleObj != null)
					paritcleObj.ShowParticleLoop (false, false);
			} else {
				FireOne ();
				// Prefers fire10 when the skeleton has it, the same choice FireStart makes.
				string fire10Animiation = GunAnim.AnimationState.Data.skeletonData.FindAnimation ("fire10") != null ? "fire10" : "fire";
				GunAnim.AnimationState.SetAnimation (0, fire10Animiation, false);
			}


		} else if (trackEntry.animation.name == "start") {
			if (bNeedEndGUNAnim) {
				//当前动画结束
				GunAnim.AnimationState.SetAnimation (0, "end", false);
				// Resets the doubled speed set for gun 28, so 'end' plays at normal rate.
				GunAnim.AnimationState.TimeScale = 1;
			} else {
				GunAnim.AnimationState.SetAnimation (0, "xunhuan", true);

				if (gunType == 28) {
					GunAnim.AnimationState.TimeScale = 2f;
				}
			}


		}else if (trackEntry.animation.name == "xunhuan") {
			// A looping track reports completion every cycle; it switches to 'end' only once that
			// is requested.
			if (bNeedEndGUNAnim) {
				//当前动画结束
				GunAnim.AnimationState.SetAnimation (0, "end", false);
				GunAnim.AnimationState.TimeScale = 1;
			}

		} else if (trackEntry.animation.name == "end") {
			if (gunType == 31) {
				GunAnim.AnimationState.SetAnimation (0, "idle", false);
			}

			transform.root.GetComponent<SoundMgr> ().PlayGunloopAudio(gunType, true);
			transform.root.GetComponent<SoundMgr> ().PlayGunFireAudio (gunType, true);

			if (paritcleObj != null)
				paritcleObj.SetParticleLoop (false);
		}
	}

	/// <summary>
	/// Spawns from the 'Obstacles' pool under the grandparent using prefabs stored by StartGame, so
	/// StartGame must run before the first shot.
	/// </summary>
	void AddZidanke()
	{
		if (rectTranDanke != null) {

			Transform danke = PoolManager.Pools ["Obstacles"].Spawn (dankeTransForPool, transform.parent.parent);
			danke.position = rectTranDanke.transform.position;
			danke.GetComponent<Danke> ().Show (gunType);
			// The casing is flipped about y when the gun's angle is strictly between 140 and 320
			// degrees (180-40 and 360-40).
			float ans = (ownRectTransform.transform.localEulerAngles.z + 360f) % 360;
			if (ans<360f-GUN_ROT_DEFAULT && ans>180-GUN_ROT_DEFAULT) {
				danke.localEulerAngles = new Vector3 (0f, 180, 0f);
			}
		}
		if (rectTranZidan != null) {
			Transform zidanObj;
			// Gun 7 fires the jidan prefab, gun 21 the ding prefab, and all others zidan; the
			// bullet takes the gun's local rotation.
			if (gunType == 7) {
				zidanObj = PoolManager.Pools ["Obstacles"].Spawn (jidanTransForPool, transform.parent.parent);
			} else if(gunType==21){
				zidanObj = PoolManager.Pools ["Obstacles"].Spawn (dingTransForPool, transform.parent.parent);
			}else{
				zidanObj = PoolManager.Pools ["Obstacles"].Spawn (zidanTransForPool, transform.parent.parent);
			}
			zidanObj.position = rectTranZidan.transform.position;
			zidanObj.localEulerAngles = transform.localEulerAngles;
			zidanObj.GetComponent<Zidan> ().Show (gunType);
			transform.root.GetComponent<SoundMgr> ().PlayZidan (false);
		}
	}

	/// <summary>
	/// One shot's recoil: reads the velocity for the current angle and applies it, then spawns
	/// projectiles, plays sound and vibration, and notifies MainGame and the GunCopy.
	/// </summary>
	public void FireOne()
	{

		// A shot during the resume countdown cancels it, so the PauseGame snapshot is not written
		// over the new recoil.
		if (bNeedRestartGame) {
			fRestartGameTime = 0;
			bNeedRestartGame = false;
		}
		DataMgr.getPtr ().setAllFireCount (DataMgr.getPtr ().getAllFireCount () + 1);

		Vector3 v = getVelocity (ownRectTransform.localEulerAngles.z);

		// Vertical speed keeps whichever is stronger. An upward shot replaces only a smaller
		// value, and a downward one only a smaller magnitude. Example: with current 200, a shot y
		// of 150 keeps 200, while -300 sets -300.
		if (v.y > 0) {
			if (v.y > curVerticalVelocity)
				curVerticalVelocity = v.y;
		} else {
			if (Mathf.Abs (v.y) > Mathf.Abs (curVerticalVelocity))
				curVerticalVelocity = v.y;
		}


		// Horizontal speed, spin, gravity and drag are replaced outright on every shot; gravity
		// becomes nonzero here after StartGame left it at 0.
		curHorizontalVelocity = v.x;
		curAngularVelocity = v.z;
		curGravity = DefaultGravity;
		curAngularDrag = AngularDrag;
		curMinAngularDrag = MinAngularVelocity;

		AddZidanke ();

		transform.root.GetComponent<SoundMgr> ().PlayGunFireAudio (gunType, false);

		// Vibration levels 1, 2 and 3 map to light, medium and heavy impact; any other value gives
		// no vibration.
		if (DataMgr.getPtr ().dataGun [gunType].isbNeedVibrate () == 1)
			transform.root.GetComponent<MoreMountains.NiceVibrations.NiceVibrationsDemoManager> ().TriggerLightImpact ();
		else if (DataMgr.getPtr ().dataGun [gunType].isbNeedVibrate () == 2)
			transform.root.GetComponent<MoreMountains.NiceVibrations.NiceVibrationsDemoManager> ().TriggerMediumImpact ();
		else if (DataMgr.getPtr ().dataGun [gunType].isbNeedVibrate () == 3)
			transform.root.GetComponent<MoreMountains.NiceVibrations.NiceVibrationsDemoManager> ().TriggerHeavyImpact ();


		mainGame.FireOneCallBack ();	//开炮后的回掉

		ownGunCopy.FireOne ();
	}

	/// <summary>
	/// Begins a trigger hold with one shot now. Guns 10, 4, 19 and 31, when looping fire is enabled
	/// and they have a 'start' animation, go into looping 'xunhuan' and get timed shots from
	/// FixedUpdate. Other guns play a single fire animation whose completion handler keeps firing.
	/// </summary>
	public void FireStart()
	{
		ownGunCopy.FireStart ();
		bNeedEndGUNAnim = false;
		FireOne ();
		transform.root.GetComponent<SoundMgr> ().PlayGunloopAudio(gunType, false);
		if ((gunType == 10 || gunType == 4 || gunType == 19 || gunType == 31)
			&& DataMgr.getPtr ().dataGun [gunType].isbNeedFireXunhuan ()
			&& GunAnim.AnimationState.Data.skeletonData.FindAnimation ("start") != null) {
			GunAnim.AnimationState.SetAnimation (0, "start", false);

			// The smoke uses its own 'start' if it has one, otherwise a plain 'fire'.
			if (YanAnim != null) {
				if (YanAnim.AnimationState.Data.skeletonData.FindAnimation ("start") != null) {
					YanAnim.gameObject.SetActive (true);
					YanAnim.AnimationState.SetAnimation (0, "start", false);
				} else {
					YanAnim.gameObject.SetActive (true);
					YanAnim.AnimationState.SetAnimation (0, "fire", false);
				}

			}
		}else{
			string fireAnimiation = GunAnim.AnimationState.Data.skeletonData.FindAnimation ("fire10") != null ? "fire10" : "fire";
			GunAnim.AnimationState.SetAnimation (0, fireAnimiation, false);
			if (gunType == 28) {
				GunAnim.AnimationState.TimeScale = 2f;
			}

			if (YanAnim != null) {
				YanAnim.gameObject.SetActive (true);
				YanAnim.AnimationState.SetAnimation (0, "fire", false);
			}
		}


		if (paritcleObj != null)
			paritcleObj.ShowParticleLoop (true, true);

		bAnxia = true;



	}


	GunCopy ownGunCopy;
	float fFireAnimTime;

	/// <summary>
	/// Only sets flags; the running animation finishes first, and the complete handlers then play
	/// 'end' and stop sound and particles.
	/// </summary>
	public void FireEnd()
	{
		bNeedEndGUNAnim = true;
		bAnxia = false;

		ownGunCopy.FireEnd ();


	}

	void FixedUpdate()
	{
		//线速度s(t+1)
		float xTranslation = curHorizontalVelocity * Time.fixedDeltaTime;
		// Constant-acceleration step: s = v·dt + ½g·dt², then v += g·dt.
		float yTranslation = curVerticalVelocity * Time.fixedDeltaTime + 0.5f * curGravity * Time.fixedDeltaTime * Time.fixedDeltaTime;
		curVerticalVelocity = curVerticalVelocity + curGravity * Time.fixedDeltaTime;


		//进行位移
		ownRectTransform.localPosition += new Vector3(xTranslation, yTranslation, 0);

		//自转角度
		//角速度阻尼
		float lastAngularVelocity = curAngularVelocity;
		// Drag pulls spin toward ±curMinAngularDrag but never past it. Zero spin takes the else
		// branch and becomes -curMinAngularDrag, which is 0 when the minimum is 0.
		if (curAngularVelocity > 0) {
			curAngularVelocity -= curAngularDrag * Time.fixedDeltaTime;
			if (curAngularVelocity < curMinAngularDrag) {
				curAngularVelocity = curMinAngularDrag;
			}

		} else {
			curAngularVelocity += curAngularDrag * Time.fixedDeltaTime;
			if (curAngularVelocity > -curMinAngularDrag) {
				curAngularVelocity = -curMinAngularDrag;
			}
		}
		// Rotation uses the average of old and new spin. Example: 360 dropping to 356.4 with drag
		// 180 over dt 0.02 turns (716.4 × 0.02) / 2 = 7.164 degrees.
		float translationAngle = (lastAngularVelocity + curAngularVelocity) * Time.fixedDeltaTime / 2.0f;
		ownRectTransform.localEulerAngles += new Vector3(0, 0, translationAngle);

		//移动的垂直最小速度
		if (curVerticalVelocity < MinVerticalVelocity)
			curVerticalVelocity = MinVerticalVelocity;

		// The falling-speed cap just above takes effect from the next step's move. x wraps by one
		// width per step: 550 becomes 550 - 1080 = -530, and rebuilding the position sets z to 0.
		float tempX = ownRectTransform.localPosition.x;
		if (tempX < -Screenwidth / 2f) {
			tempX += Screenwidth;
		}else if (tempX > Screenwidth / 2f) {
			tempX -= Screenwidth;
		}
		ownRectTransform.localPosition = new Vector3 (tempX, ownRectTransform.localPosition.y);

		// A second zeroing after an Obstacle call, applied after this step's gravity, so the
		// following step starts from rest.
		if (bObstacle) {
			bObstacle = false;
			curVerticalVelocity = 0;
			curHorizontalVelocity = 0;
			curGravity = DefaultGravity;
		}

		// After 3 seconds of fixed time the PauseGame snapshot returns; the minimum spin comes
		// from the inspector value because it was not saved.
		if (bNeedRestartGame) {
			fRestartGameTime += Time.fixedDeltaTime;
			if (fRestartGameTime > 3) {
				fRestartGameTime = 0;
				bNeedRestartGame = false;
				curVerticalVelocity = tempVerticalVelocity;
				curHorizontalVelocity = tempHorizontalVelocity;
				curAngularVelocity = tempAngularVelocity;
				curGravity = tempGravity;
				curAngularDrag = tempAngularDrag;
				curMinAngularDrag = MinAngularVelocity;
			}
		}

		// Timed auto-fire during a hold, for guns whose DataMgr entry enables looping fire; one
		// shot each time the counter passes the configured interval.
		if (DataMgr.getPtr ().dataGun [gunType].isbNeedFireXunhuan () && bAnxia) {
			fXunhuanTimeFire += Time.fixedDeltaTime;
			if (fXunhuanTimeFire > DataMgr.getPtr ().dataGun [gunType].getfFireXunhuanTime()) {
				fXunhuanTimeFire = 0;
				FireOne ();
			}
		}
	}

	/// <summary>
	/// Every trigger contact is passed to MainGame, which only StartGame sets.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider)
	{
		mainGame.TriggerBack(collider.transform, true);
	}

	/// <summary>
	/// 加速
	/// </summary>
	public void SpeedUp(int type)
	{

		// Types 4 and 5 always end with a sideways push of a third of VerticalVelocityUp, left for
		// 4 and right for 5. Example: 900 gives horizontal -300 for type 4. Vertical speed only
		// rises to VerticalVelocityUp, never drops.
		if (type == 4) {
				if (VerticalVelocityUp > curVerticalVelocity) {
					curVerticalVelocity = VerticalVelocityUp;
					curHorizontalVelocity = 0f;
				}
				curHorizontalVelocity = -VerticalVelocityUp / 3f;

		} else if (type == 5)
		{
			if (VerticalVelocityUp > curVerticalVelocity) {
				curVerticalVelocity = VerticalVelocityUp;
				curHorizontalVelocity = 0f;
			}
			curHorizontalVelocity = VerticalVelocityUp / 3f;

		} else {
			// Other types only lift: horizontal speed is zeroed when vertical speed was raised and
			// kept otherwise.
			if (VerticalVelocityUp > curVerticalVelocity) {
				curVerticalVelocity = VerticalVelocityUp;
				curHorizontalVelocity = 0f;
			}
		}
		// Gravity is restored here too, so a boost right after StartGame also starts the fall.
		curGravity = DefaultGravity;
	}

	/// <summary>
	/// 游戏开始
	/// </summary>
	public void StartGame(Transform dankeTrans, Transform zidanTrans, Transform jidan, Transform ding, MainGame mainGame)
	{
		// The four transforms are the pooled prefabs AddZidanke spawns. Gravity and all velocities
		// are zeroed, so the gun hangs still at the origin until the first shot or boost.
		if (ownRectTransform == null) {
			Init ();
		}

		this.mainGame = mainGame;
		dankeTransForPool = dankeTrans;
		zidanTransForPool = zidanTrans;
		jidanTransForPool = jidan;
		dingTransForPool = ding;
		curVerticalVelocity = 0;
		curHorizontalVelocity = 0;
		curAngularVelocity = 0;
		curGravity = 0;
		curMinAngularDrag = 0;
		curAngularDrag = 0;


		ownRectTransform.localPosition = new Vector3 (0, 0, 0);
		// The resting pose of 230 degrees maps to 270 in the velocity table; gun 7 starts 17
		// degrees further.
		ownRectTransform.localEulerAngles = new Vector3 (0, 0, 270f - GUN_ROT_DEFAULT);

		if (gunType == 7) {//特殊处理机关炮
			ownRectTransform.localEulerAngles = new Vector3 (0, 0, 270f - GUN_ROT_DEFAULT + 17);
		}

		DataMgr.getPtr ().setAllGameCount (DataMgr.getPtr ().getAllGameCount () + 1);

		// Day streak: yyyyMMdd strings compare in date order, so this runs only on the first game
		// of a later day. A gap of exactly one day adds to the streak and may raise the maximum.
		// Any other gap, or a stored value that does not parse, resets the streak to 1.
		string today = System.DateTime.Now.ToString("yyyyMMdd");
		string lastGameTime = DataMgr.getPtr ().getLastGameTime ();
		if (today.CompareTo (lastGameTime) > 0) {
			DataMgr.getPtr ().setLastGameTime (today);

			//连续游戏
			System.Globalization.DateTimeFormatInfo dtFormat=new System.Globalization.DateTimeFormatInfo();
			dtFormat.ShortDatePattern="yyyyMMdd";
			System.DateTime t1 = System.DateTime.ParseExact(today,dtFormat.ShortDatePattern,dtFormat);
			System.DateTime t2;
			if (System.DateTime.TryParseExact(lastGameTime, "yyyyMMdd", dtFormat, System.Globalization.DateTimeStyles.None, out t2) && (t1 - t2).Days == 1) {
				DataMgr.getPtr ().setContinueDaysGame (DataMgr.getPtr ().getContinueDaysGame () + 1);
				if (DataMgr.getPtr ().getContinueDaysGame () > DataMgr.getPtr ().getMaxContinueDaysGame ()) {
					DataMgr.getPtr ().setMaxContinueDaysGame (DataMgr.getPtr ().getContinueDaysGame ());
				}
			} else {
				DataMgr.getPtr ().setContinueDaysGame (1);
			}


		}
	}

	/// <summary>
	/// Stops all motion and ends firing; with gravity at 0 the gun stays frozen in place.
	/// </summary>
	public void EndGame()
	{
		curVerticalVelocity = 0;
		curHorizontalVelocity = 0;
		curAngularVelocity = 0;
		curGravity = 0;
		curAngularDrag = 0;
		curMinAngularDrag = 0;
		FireEnd();
	}


	/// <summary>
	/// Stops movement and sets gravity back to the default; spin is left unchanged.
	/// </summary>
	public void Obstacle()
	{
		bObstacle = true;

		curVerticalVelocity = 0;
		curHorizontalVelocity = 0;
		curGravity = DefaultGravity;
	}

	/// <summary>
	/// 是否拥有护盾
	/// </summary>
	/// <returns><c>true</c>, if the shield is shown, <c>false</c> otherwise.</returns>
	public bool IsHaveHudun()
	{
		// Uses activeInHierarchy, so the shield also reads as absent while any parent is inactive.
		return HudunImageObj.activeInHierarchy;
	}

	/// <summary>
	/// 显示护盾
	/// </summary>
	/// <param name="bShow"><c>true</c> if b show; otherwise, <c>false</c>.</param>
	public void ShowHudun(bool bShow)
	{
		HudunImageObj.SetActive (bShow);
		ownGunCopy.ShowHudun (bShow);
	}

	/// <summary>
	/// Saves motion for RestartGame, then stops everything through EndGame, which also ends firing;
	/// the minimum spin is not saved.
	/// </summary>
	public void PauseGame()
	{
		tempVerticalVelocity = curVerticalVelocity;
		tempHorizontalVelocity = curHorizontalVelocity;
		tempAngularVelocity = curAngularVelocity;
		tempGravity = curGravity;
		tempAngularDrag = curAngularDrag;
		
		EndGame ();
	}

	/// <summary>
	/// Only starts the countdown; FixedUpdate restores the snapshot 3 seconds later unless FireOne
	/// cancels it first.
	/// </summary>
	public void RestartGame()
	{
		bNeedRestartGame = true;
		fRestartGameTime = 0;
	}
}
