/*
 * Draws a second copy of a gun one screen width to the side of the real gun, so the gun still
 * shows when it crosses a screen edge, and runs that copy's firing. Init finds the child objects
 * and subscribes to Spine completion events; StartGame then supplies the pooled prefabs and the
 * MainGame that collisions are reported to. Each FixedUpdate copies the real gun's rotation,
 * scale, pivot and size, and places the copy horizontally. FireStart clears bNeedEndGUNAnim and
 * starts the animations. The completion handlers then keep replaying fire and spawning shells and
 * bullets until FireEnd sets the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
using PathologicalGames;
using UnityEngine.Advertisements;

public class GunCopy : MonoBehaviour
{
    private const string STR_STARTANI = "start";
    private const string STR_XUNHUAN = "xunhuan";
    private const string STR_END = "end";
    private const string STR_IDLE = "idle";
    private const string STR_FIRE = "fire";
    private const string STR_FIRE_10 = "fire10";
    private static float ScreenHeight=1920f;
    /// <summary>
    /// Only the width is read below, as the horizontal wrap distance in canvas units.
    /// </summary>
    private static float Screenwidth=1080f;

    private Transform dankeTransForPool;//清除弹壳帽要生成的预置体
    private Transform zidanTransForPool;//子弹生成的预置体
    private Transform jidanTransForPool;//雷炸锤要生成的预置
    private Transform dingTransForPool;//钉子预置
    private RectTransform rectTranDanke;//生成子弹壳的位置
    private RectTransform rectTranZidan;//子弹生成的位置
    private ParticleObj paritcleObj;//粒子特效
    /// <summary>
    /// Offsets the 180 to 360 degree half-turn that AddZidanke tests, giving the window from 140 to
    /// 320 degrees.
    /// </summary>
    private float GUN_ROT_DEFAULT=40f;//镜像的枪的旋转的角度
    private RectTransform ownRectTransform;//自己的RectTransform组件
    private SkeletonGraphic GunAnim;//枪的特效
    private SkeletonGraphic YanAnim;//枪的火光的特效
    private GameObject HudunImageObj;//护盾
    private MainGame mainGame;//游戏管理类
    private RectTransform ownGunRectTransform;//所对应的枪的rectTransform

    /// <summary>
    /// Parsed from the object's name; the numbers 7, 10, 21, 28 and 31 each select special handling
    /// below.
    /// </summary>
    private int gunType=-1;//枪帽类型
    /// <summary>
    /// Set by FireEnd and cleared by FireStart; the completion handlers read it to choose between
    /// looping and finishing.
    /// </summary>
    private bool bNeedEndGUNAnim=false;
    private void Start()
    {
        // Init runs only once, whether Start or StartGame calls it first, so the event handlers
        // are never subscribed twice.
        if(ownRectTransform==null)
        {
            Init();
        }
    }
    private void Init()
    {
        // int.Parse throws if the object name is not a plain integer.
        gunType=int.Parse(transform.name);//获取枪帽类型
        ownRectTransform=GetComponent<RectTransform>();//自己的RectTransform组件
        GunAnim=transform.Find("gunAnim").GetComponent<SkeletonGraphic>();//枪的动画组件

        // Every fire cycle after the first is driven from this completion callback, not from a
        // per-frame update.
        GunAnim.AnimationState.Complete+=GUN_AnimationState_Complete;

        Transform tempDanke=transform.Find("dankeAnim");
        if(tempDanke!=null)
        {
            rectTranDanke=tempDanke.GetComponent<RectTransform>();//清除弹壳帽要生成弹壳生成的位置
        }
        Transform tempZidan=transform.Find("zidanAnim");
        if(tempZidan!=null)
        {
            rectTranZidan=tempZidan.GetComponent<RectTransform>();//清除弹壳帽要生成子弹壳生成的位置
        }

        Transform tempYan=transform.Find("yanAnim");
        if(tempYan!=null)
        {
            YanAnim=tempYan.GetComponent<SkeletonGraphic>();
            YanAnim.transform.gameObject.SetActive(false);

            
            YanAnim.AnimationState.Complete+=YAN_AnimationState_Complete;
            
        }
        Transform tempPartilce=GunAnim.transform.Find("particle");
        if(tempPartilce!=null)
        {
            paritcleObj=tempPartilce.GetComponent<ParticleObj>();//粒子特效
            paritcleObj.ShowParticleLoop(false);
        }

        HudunImageObj=GunAnim.transform.Find("hudunAnim").gameObject;
        HudunImageObj.SetActive(false);
        //获取枪的RectTransform组件
        ownGunRectTransform=transform.parent.parent.Find("guns/"+transform.name).GetComponent<RectTransform>();
    }

    public void StartGame(Transform dankeTrans,Transform zidanTrans,Transform jidan,Transform ding,MainGame mainGame){
        if(ownRectTransform==null)
        {
            Init();
        }
        // Parks the copy off to the side; the next FixedUpdate moves it again from the real gun's
        // position.
        ownRectTransform.localPosition=new Vector3(-2000,0);

        this.mainGame=mainGame;
        //清除弹壳帽要生成弹壳预置
        dankeTransForPool=dankeTrans;
        //子弹生成的预置体
        zidanTransForPool=zidanTrans;
        //雷炸锤要生成的预置
        jidanTransForPool=jidan;
        //钉子预置
        dingTransForPool=ding;
    }

    
    private void FixedUpdate()
    {
        //先做旋转同步和大小->大小和旋转是同时变得
        ownRectTransform.localRotation=ownGunRectTransform.localRotation;//旋转
        ownRectTransform.localScale=ownGunRectTransform.localScale;//大小
        ownRectTransform.pivot=ownGunRectTransform.pivot;//旋转中心点
        ownRectTransform.sizeDelta=ownGunRectTransform.sizeDelta;
        ownRectTransform.pivot=ownGunRectTransform.pivot;

        // The real gun's x is first folded into the range above -1080 and up to 540, then shifted
        // one screen width the other way.
        float ownhehuoLocalX=ownGunRectTransform.localPosition.x;
        if(ownhehuoLocalX<-Screenwidth){
            ownhehuoLocalX+=Screenwidth;
        }else if(ownhehuoLocalX>Screenwidth/2f){
            ownhehuoLocalX-=Screenwidth;
        }

        //做移动
        if(ownhehuoLocalX>0 ){
            ownRectTransform.localPosition=new Vector3(ownhehuoLocalX-Screenwidth,ownGunRectTransform.localPosition.y,ownGunRectTransform.localPosition.z);
        }else{
            ownRectTransform.localPosition=new Vector3(ownhehuoLocalX+Screenwidth,ownGunRectTransform.localPosition.y,ownGunRectTransform.localPosition.z);
            
        }
    }
    
    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Depends on StartGame having stored mainGame first; the true argument is passed as given.
        mainGame.TriggerBack(collider.transform,true);
    }
    //显示或隐藏护盾
    public void ShowHudun(bool bShow)
    {
        HudunImageObj.SetActive(bShow);
    }

    //枪的火光动画切换
    private void YAN_AnimationState_Complete(Spine.TrackEntry trackEntry)
    {
        // While not ending, fire replays itself in a loop; gun type 10 plays the flash only once
        // per start.
        if(trackEntry.animation.name==STR_FIRE){//如果开火动画播放完
            if(bNeedEndGUNAnim){//如果需要播放结束的动画
                YanAnim.AnimationState.ClearTrack(0);
                YanAnim.transform.gameObject.SetActive(false);
            }else{
                //如果是秒版枪，原地发射不需要循环播放动画
                if(gunType!=10){
                    YanAnim.AnimationState.SetAnimation(0,STR_FIRE, false);
                }
            }
        }else if(trackEntry.animation.name==STR_STARTANI){//如果是开始播放动画
            if(bNeedEndGUNAnim){//如果需要播放结束的动画
                YanAnim.AnimationState.SetAnimation(0,STR_END, false);
            }else{
                YanAnim.AnimationState.SetAnimation(0, STR_XUNHUAN, true);
            }
        }else if(trackEntry.animation.name==STR_XUNHUAN){//如果是循环动画
            if(bNeedEndGUNAnim){//如果需要播放结束的动画
                YanAnim.AnimationState.SetAnimation(0,STR_END, false);
            }
        }else if(trackEntry.animation.name==STR_END){//如果是结束动画
            YanAnim.AnimationState.ClearTrack(0);
            YanAnim.transform.gameObject.SetActive(false);    
        }
    }

    private void GUN_AnimationState_Complete(Spine.TrackEntry trackEntry)
    {
        // Each finished fire cycle spawns one shell and bullet, then queues the next cycle, which
        // keeps firing continuous.
        if(trackEntry.animation.name==STR_FIRE_10 || trackEntry.animation.name==STR_FIRE)
        {
            if(bNeedEndGUNAnim)
            {
                // Type 31 returns to idle when firing stops; other types keep their last pose.
                if(gunType==31)
                {
                    GunAnim.AnimationState.SetAnimation(0,STR_IDLE,false);
                }
                if(paritcleObj!=null)
                {
                    paritcleObj.ShowParticleLoop(false);
                }
            }
            else
            {
                FireOne();//发射子弹
                // Prefers "fire10" and falls back to "fire" when the skeleton has no such
                // animation.
                string animation=STR_FIRE_10;
                if(GunAnim.AnimationState.Data.skeletonData.FindAnimation(animation)==null)
                {
                    animation=STR_FIRE;
                }
                GunAnim.AnimationState.SetAnimation(0,animation,false);
            }
        }
        else if(trackEntry.animation.name==STR_STARTANI)//如果是旋转枪的开始动画
        {
            if(bNeedEndGUNAnim)//如果需要播放结束动画
            {
                GunAnim.AnimationState.SetAnimation(0,STR_END,false);
                // Undoes the doubled speed that type 28 may have set, so the end animation plays
                // at normal speed.
                GunAnim.AnimationState.TimeScale=1;
            }
            else
            {
                GunAnim.AnimationState.SetAnimation(0,STR_XUNHUAN,true);
                // Type 28's loop plays at double speed until the end animation resets it.
                if(gunType==28)//如果是重锤战士，消除鼓鼓的循环动画时间变快
                {
                    GunAnim.AnimationState.TimeScale=2;
                }
            }
        } 
        else if(trackEntry.animation.name==STR_XUNHUAN)//如果是旋转枪的循环动画
        {
            if(bNeedEndGUNAnim)//如果需要播放结束动画
            {
                GunAnim.AnimationState.SetAnimation(0,STR_END,false);
                GunAnim.AnimationState.TimeScale=1;
            }
        }
        else if(trackEntry.animation.name==STR_END)//如果是旋转枪的结束动画
        {
            if(gunType==31)
            {
                GunAnim.AnimationState.SetAnimation(0,STR_IDLE,false);
            }
            if(paritcleObj!=null)
            {
                paritcleObj.SetParticleLoop(false);
            }
        }
    }
    //生成弹壳帽和子弹
    private void AddZidanke()
    {
        //生成清除弹壳帽的弹壳
        if(rectTranDanke!=null){
            // Spawned under the grandparent, next to the guns, not under this copy, so it does not
            // follow the copy's later moves.
            Transform dankeObj=PoolManager.Pools["Obstacles"].Spawn(dankeTransForPool,transform.parent.parent);
            dankeObj.position=rectTranDanke.transform.position;
            dankeObj.GetComponent<Danke>().Show(gunType);//显示子弹壳
            //如果是在左边发射，需要弹壳装下面转180度
            float tempRandAngle=(ownRectTransform.transform.localEulerAngles.z+360)%360;
            if(tempRandAngle<360-GUN_ROT_DEFAULT && tempRandAngle>180-GUN_ROT_DEFAULT)
            {
                dankeObj.localEulerAngles=new Vector3(0,180,0);
            }
        }
        //生成清除子弹
        if(rectTranZidan!=null){
            Transform zidanObj;
            // Type 7 uses the jidan prefab and type 21 the ding prefab; every other type shares
            // the zidan prefab.
            if(gunType == 7){//是雷炸锤
                zidanObj=PoolManager.Pools["Obstacles"].Spawn(jidanTransForPool,transform.parent.parent);
            }else if(gunType == 21){//是钉子
                zidanObj=PoolManager.Pools["Obstacles"].Spawn(dingTransForPool,transform.parent.parent);
            }else{//其他类型
                zidanObj=PoolManager.Pools["Obstacles"].Spawn(zidanTransForPool,transform.parent.parent);
            }
            zidanObj.position=rectTranZidan.transform.position;
            // The bullet takes the copy's local Euler angles, which FixedUpdate keeps equal to the
            // real gun's rotation.
            zidanObj.localEulerAngles=this.transform.localEulerAngles;
    
            //因为除了雷炸锤外，其他的子弹都是同个预置，所以会修正子弹的图片和起始点
            zidanObj.GetComponent<Zidan>().Show(gunType);
        }
    }
    //开火了一个子弹
    public void FireOne()
    {
        AddZidanke();
    }

    //如果是开始开火
    public void FireStart()
    {
        // Must be cleared before the animations start, or the first completion event would finish
        // the sequence right away.
        bNeedEndGUNAnim=false;
        //这几种枪才有旋转枪的开始动画
        if((gunType==10 || gunType==4 || gunType==19 || gunType==31)
            && (DataMgr.getPtr().dataGun[gunType].isbNeedFireXunhuan())
            && GunAnim.AnimationState.Data.skeletonData.FindAnimation(STR_STARTANI)!=null )
        {
            GunAnim.AnimationState.SetAnimation(0,STR_STARTANI,false);

            //如果是需要显示枪的特效，并且是枪的开始动画
            if(YanAnim!=null)
            {
                // The flash plays "start" if its skeleton has one; otherwise it goes straight to
                // "fire", which then repeats through its own completion handler.
                if(YanAnim.AnimationState.Data.skeletonData.FindAnimation(STR_STARTANI)!=null)
                {
                    YanAnim.transform.gameObject .SetActive(true);
                    YanAnim.AnimationState.SetAnimation(0,STR_STARTANI,false);
                }
                else//如果没有开始动画，就直接播放开火动画
                {
                    YanAnim.transform.gameObject .SetActive(true);
                    YanAnim.AnimationState.SetAnimation(0,STR_FIRE,false);
                }
            }
        }
        else
        {
            string animation=STR_FIRE_10;
            if(GunAnim.AnimationState.Data.skeletonData.FindAnimation(animation)==null)
            {
                animation=STR_FIRE;
            }
            GunAnim.AnimationState.SetAnimation(0,animation,false);
            // Type 28 doubles its speed here as well, so the direct fire path matches the speed of
            // its looping path.
            if(gunType==28)//如果是重锤战士
            {
                GunAnim.AnimationState.TimeScale=2;
            }

            //如果是需要显示枪的特效，并且是枪的开台动画
            if(YanAnim!=null)
            {
                YanAnim.transform.gameObject .SetActive(true);
                YanAnim.AnimationState.SetAnimation(0,STR_FIRE,false);
            }
        }
        if(paritcleObj!=null)
        {
            // The particles start for both paths and are turned off in the gun completion handler
            // once the end is reached.
            paritcleObj.ShowParticleLoop(true,true);
        }
    }
    //需要播放结束动画
    public void FireEnd()
    {
        // Only sets the flag; the running animations finish their current cycle before they stop
        // or play "end".
        bNeedEndGUNAnim = true;
    }
}
