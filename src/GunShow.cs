/*
 * Drives one weapon's Spine UI animations, sounds and vibration through a firing cycle. Start
 * finds the gun skeleton and the optional bullet, shell and smoke skeletons and particle object
 * under it, hides the optional ones, subscribes to their Complete events and reads the gun type
 * from the object's name. FireStart or FirePoint begins the cycle, and from then on each Complete
 * handler picks the next clip by reading the shared bNeedEndGUNAnim flag, which FireEnd sets when
 * the first touch is released. The usual chain is start, then the looping xunhuan, then end or
 * fire2, then idle; guns without a start clip instead replay fire until the flag is set. Sound
 * comes from SoundMgr and vibration from NiceVibrationsDemoManager on the root object, with
 * vibration strength taken from the gun's DataMgr entry.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using MoreMountains.NiceVibrations;

public class GunShow : MonoBehaviour
{
    /// <summary>
    /// Parsed from the GameObject name in Start. It indexes DataMgr.getPtr().dataGun and selects
    /// the per-type branches below, so the name must be an integer string or int.Parse throws.
    /// </summary>
    private int gunType;

    private ParticleObj gunParticleObj;
    private RectTransform ownRectTransform;

    //枪动画
    private SkeletonGraphic GunAnim;

    //烟动画
    private SkeletonGraphic YanAnim;

    //子弹动画
    private SkeletonGraphic ZidanAnim;

    //蛋壳动画
    private SkeletonGraphic DankeAnim;

    /// <summary>
    /// False while firing and true after FireEnd. Handlers only read it when a clip finishes, so a
    /// release takes effect at the next clip boundary rather than at once.
    /// </summary>
    private bool bNeedEndGUNAnim;//预先停止枪动画

    void Start()
    {
        ownRectTransform = GetComponent<RectTransform>();

        // The gun skeleton is required and has no null check, so a missing "gunAnim" child throws
        // here. The bullet, shell, smoke and particle children are optional, and every later use
        // of them checks for null.
        GunAnim = transform.Find("gunAnim").GetComponent<SkeletonGraphic>();
        // In Spine, Complete also fires at the end of every iteration of a looping clip, so these
        // handlers run once per loop of xunhuan and not only when a clip stops.
        GunAnim.AnimationState.Complete += GUN_AnimationState_Complete;
        GunAnim.AnimationState.Event += AnimationState_Event;

        Transform zidanTransform = GunAnim.transform.Find("zidanAnim");
        if (zidanTransform != null)
        {
            ZidanAnim = zidanTransform.GetComponent<SkeletonGraphic>();
            // The optional parts stay hidden until a fire call or a handler turns them on.
            ZidanAnim.transform.gameObject.SetActive(false);
        }

        Transform dankeTransform = GunAnim.transform.Find("dankeAnim");
        if (dankeTransform != null)
        {
            DankeAnim = dankeTransform.GetComponent<SkeletonGraphic>();
            DankeAnim.transform.gameObject.SetActive(false);

            DankeAnim.AnimationState.Complete += DANKE_AnimationState_Complete;
        }

        Transform yanTransform = GunAnim.transform.Find("yanAnim");
        if (yanTransform != null)
        {
            YanAnim = yanTransform.GetComponent<SkeletonGraphic>();
            YanAnim.transform.gameObject.SetActive(false);

            YanAnim.AnimationState.Complete += YAN_AnimationState_Complete;
        }

        Transform particleTransform = GunAnim.transform.Find("particle");
        if (particleTransform != null)
        {
            gunParticleObj = particleTransform.GetComponent<ParticleObj>();
            gunParticleObj.transform.gameObject.SetActive(false);
        }

        gunType = int.Parse(transform.name);
    }

    /// <summary>
    /// Only the gun skeleton raises this. A "danke" event keyed in a gun clip restarts the shell's
    /// DanJia clip and its sound, which keeps shells in step with the gun's frames. The handler
    /// uses DankeAnim without a null check.
    /// </summary>
    private void AnimationState_Event(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.data.name == "danke")
        {
            DankeAnim.transform.gameObject.SetActive(true);
            DankeAnim.AnimationState.ClearTrack(0);
            DankeAnim.AnimationState.SetAnimation(0, "DanJia", false);

            transform.root.GetComponent<SoundMgr>().PlayDanke(false);
        }
    }

    /// <summary>
    /// Runs the shell's own cycle. Gun type 18 returns at once, so its shell is left on its last
    /// frame. DanJia and DanJia2 replay themselves until the stop flag is set, and then the shell
    /// is hidden. The start clip leads into the looping xunhuan, which plays the shell sound on
    /// each iteration until the flag sends it to end, and end hides the shell.
    /// </summary>
    private void DANKE_AnimationState_Complete(TrackEntry trackEntry)
    {
        if (gunType == 18)
        {
            return;
        }
        else if ((trackEntry.animation.name == "DanJia")||(trackEntry.animation.name == "DanJia2"))
        {
            if (bNeedEndGUNAnim)
            {
                DankeAnim.AnimationState.ClearTrack(0);
                DankeAnim.transform.gameObject.SetActive(false);
            }
            else
            {
                DankeAnim.AnimationState.ClearTrack(0);
                // Replays the same clip name that just finished, so a shell started on DanJia2
                // keeps cycling on DanJia2.
                DankeAnim.AnimationState.SetAnimation(0, trackEntry.animation.name, false);
                transform.root.GetComponent<SoundMgr>().PlayDanke(false);
            }
        }
        else if (trackEntry.animation.name == "start")
        {
            if (bNeedEndGUNAnim)
            {
                DankeAnim.AnimationState.ClearTrack(0);
                DankeAnim.AnimationState.SetAnimation(0, "end", false);
                transform.root.GetComponent<SoundMgr>().PlayDanke(false);
            }
            else
            {
                DankeAnim.AnimationState.ClearTrack(0);
                DankeAnim.AnimationState.SetAnimation(0, "xunhuan", true);
                transform.root.GetComponent<SoundMgr>().PlayDanke(false);
                
            }
        }
        else if (trackEntry.animation.name == "xunhuan")
        {
            if (bNeedEndGUNAnim)
            {
                DankeAnim.AnimationState.ClearTrack(0);
                DankeAnim.AnimationState.SetAnimation(0, "end", false);
                transform.root.GetComponent<SoundMgr>().PlayDanke(false);
            }
            else
            {
                transform.root.GetComponent<SoundMgr>().PlayDanke(false);
            }
        }
        else if (trackEntry.animation.name == "end")
        {
            DankeAnim.AnimationState.ClearTrack(0);
            DankeAnim.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs the smoke cycle the same way as the shell cycle. A one-shot fire replays until the flag
    /// hides it, except that gun type 10 lets it finish once and stay. Start leads into xunhuan or
    /// end, and end hides the smoke.
    /// </summary>
    private void YAN_AnimationState_Complete(TrackEntry trackEntry)
    {
        if (trackEntry.animation.name == "fire")
        {
            if (bNeedEndGUNAnim)
            {
                YanAnim.AnimationState.ClearTrack(0);
                YanAnim.transform.gameObject.SetActive(false);
            }
            else
            {
                if(gunType == 10)
                {

                }
                else
                {
                    YanAnim.AnimationState.SetAnimation(0, "fire", false);
                }
            }
        }
        else if (trackEntry.animation.name == "start")
        {
            if (bNeedEndGUNAnim)
            {
                YanAnim.AnimationState.SetAnimation(0, "end", false);
            }
            else
            {
                YanAnim.AnimationState.SetAnimation(0, "xunhuan", true);
            }
        }
        else if (trackEntry.animation.name == "xunhuan")
        {
            // There is no else branch here, because a looping xunhuan goes on by itself while the
            // flag is clear.
            if (bNeedEndGUNAnim)
            {
                YanAnim.AnimationState.SetAnimation(0, "end", false);
            }
        }
        else if (trackEntry.animation.name == "end")
        {
            YanAnim.AnimationState.ClearTrack(0);
            YanAnim.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Gun types in this list use the shell's start, xunhuan and end cycle when the shell skeleton
    /// has a start clip. FireStart gives every other type the one-shot DanJia or DanJia2 clip.
    /// </summary>
    private bool isXunhuanDanke()
    {
        if(gunType == 2||gunType == 6||gunType == 13||gunType == 14||gunType == 15||gunType == 17||gunType == 25)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Acts as the main state machine for the gun skeleton. The finished clip's name and the stop
    /// flag together choose the next clip, the bullet and particle state, the sound and the
    /// vibration.
    /// </summary>
    private void GUN_AnimationState_Complete(TrackEntry trackEntry)
    {
        if (trackEntry.animation.name == "fire")
        {
            if (bNeedEndGUNAnim)//预先释放
            {
                // These four gun types get a looping idle. The others play idle once and hold on
                // its last frame. The same split appears when end or fire2 completes.
                if (gunType == 2 || gunType == 9 || gunType == 17 || gunType == 24)
                {
                    GunAnim.AnimationState.SetAnimation(0, "idle", true);
                }
                else
                {
                    GunAnim.AnimationState.SetAnimation(0, "idle", false);
                }


                if(gunParticleObj != null)
                {
                    gunParticleObj.SetParticleLoop(false);
                }

                if(ZidanAnim != null)
                {
                    ZidanAnim.AnimationState.ClearTrack(0);
                    ZidanAnim.transform.gameObject.SetActive(false);
                }

                // Stop paths call both audio methods with a second argument of true, while firing
                // paths call them without it.
                transform.root.GetComponent<SoundMgr>().PlayGunloopAudio(gunType, true);
                transform.root.GetComponent<SoundMgr>().PlayGunFireAudio(gunType, true);
            }
            else
            {
                // While the flag is clear, fire replays itself, so there is one shot per clip
                // length. Each repeat plays the fire sound, vibrates and restarts the one-shot
                // bullet clip.
                GunAnim.AnimationState.SetAnimation(0, "fire", false);
                transform.root.GetComponent<SoundMgr>().PlayGunFireAudio(gunType);
                // Vibration level 1 gives a light impact, 2 medium and 3 heavy. Any other value
                // gives no vibration. The same ladder is repeated on every firing path.
                if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 1)
                {
                    transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerLightImpact();
                }
                else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 2)
                {
                    transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerMediumImpact();
                }
                else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 3)
                {
                    transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerHeavyImpact();
                }

                if (ZidanAnim != null)
                {
                    ZidanAnim.AnimationState.ClearTrack(0);
                    ZidanAnim.transform.gameObject.SetActive(true);
                    if (gunType == 17)
                    {
                        ZidanAnim.AnimationState.SetAnimation(0, "ZiDan2", false);
                    }
                    else
                    {
                        ZidanAnim.AnimationState.SetAnimation(0, "ZiDan1", false);
                    }
                }
            }
        }
        else if (trackEntry.animation.name == "start")
        {
            // A release during start skips the loop and goes straight to end. Both time scales go
            // back to 1, and the bullet is hidden and left set on its one-shot clip.
            if (bNeedEndGUNAnim)
            {
                GunAnim.AnimationState.SetAnimation(0, "end", false);
                GunAnim.AnimationState.TimeScale = 1;
                if (ZidanAnim != null)
                {
                    ZidanAnim.AnimationState.ClearTrack(0);
                    ZidanAnim.transform.gameObject.SetActive(false);
                    if (gunType == 17)
                    {
                        ZidanAnim.AnimationState.SetAnimation(0, "ZiDan2", false);
                    }
                    else
                    {
                        ZidanAnim.AnimationState.SetAnimation(0, "ZiDan1", false);
                    }
                    ZidanAnim.AnimationState.TimeScale = 1; 
                }
                transform.root.GetComponent<SoundMgr>().PlayGunFireAudio(gunType, true);
                transform.root.GetComponent<SoundMgr>().PlayGunloopAudio(gunType, true);
            }
            else
            {
                // Enters the looping phase. Gun type 17 runs at TimeScale 2, so a loop of 0.5 s
                // completes every 0.25 s, and the per-loop sound and vibration in the xunhuan
                // branch come twice as often.
                GunAnim.AnimationState.SetAnimation(0, "xunhuan", true);
                if(gunType == 17)
                {
                    GunAnim.AnimationState.TimeScale = 2;
                }
                else
                {
                    GunAnim.AnimationState.TimeScale = 1; 
                }
                
                transform.root.GetComponent<SoundMgr>().PlayGunFireAudio(gunType);
                if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 1)
                {
                    transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerLightImpact();
                }
                else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 2)
                {
                    transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerMediumImpact();
                }
                else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 3)
                {
                    transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerHeavyImpact();
                }

                if (ZidanAnim != null)
                {
                    ZidanAnim.AnimationState.ClearTrack(0);
                    ZidanAnim.transform.gameObject.SetActive(true);
                    if (gunType == 17)
                    {
                        ZidanAnim.AnimationState.SetAnimation(0, "ZiDan2", true);
                    }
                    else
                    {
                        ZidanAnim.AnimationState.SetAnimation(0, "ZiDan1", true);
                    }
                    // The bullet loops at 1.5 times speed alongside the gun loop.
                    ZidanAnim.AnimationState.TimeScale = 1.5f;
                }
            }
        }
        else if (trackEntry.animation.name == "xunhuan")
        {
            // A release that arrives mid-loop is handled when the current iteration completes. The
            // gun time scale is reset so end or fire2 plays at normal speed even after type 17's
            // doubled loop.
            if (bNeedEndGUNAnim)
            {
                if(gunType == 17)
                {
                    // Type 17 leaves the loop through "fire2" instead of "end". The ZidanAnim and
                    // sound cleanup is done right here; "fire2" then completes like "end".
                    GunAnim.AnimationState.SetAnimation(0, "fire2", false);
                }
                else
                {
                    GunAnim.AnimationState.SetAnimation(0, "end", false);
                }
                GunAnim.AnimationState.TimeScale = 1;
                if (ZidanAnim != null)
                {
                    ZidanAnim.AnimationState.ClearTrack(0);
                    ZidanAnim.transform.gameObject.SetActive(false);
                    if (gunType == 17)
                    {
                        ZidanAnim.AnimationState.SetAnimation(0, "ZiDan2", false);
                    }
                    else
                    {
                        ZidanAnim.AnimationState.SetAnimation(0, "ZiDan1", false);
                    }
                    ZidanAnim.AnimationState.TimeScale = 1;
                }
                transform.root.GetComponent<SoundMgr>().PlayGunFireAudio(gunType, true);
                transform.root.GetComponent<SoundMgr>().PlayGunloopAudio(gunType, true);
            }
            else
            {
                // This branch runs once per loop iteration, and the loop keeps itself going, so
                // only the fire sound and vibration are repeated here.
                transform.root.GetComponent<SoundMgr>().PlayGunFireAudio(gunType);

                if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 1)
                {
                    transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerLightImpact();
                }
                else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 2)
                {
                    transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerMediumImpact();
                }
                else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 3)
                {
                    transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerHeavyImpact();
                }
            }
        }
        else if (trackEntry.animation.name == "end" || trackEntry.animation.name == "fire2")
        {
            if (gunType == 2 || gunType == 9 || gunType == 17 || gunType == 24)
            {
                GunAnim.AnimationState.SetAnimation(0, "idle", true);
            }
            else
            {
                GunAnim.AnimationState.SetAnimation(0, "idle", false);
            }

            if (ZidanAnim != null)
            {
                ZidanAnim.AnimationState.ClearTrack(0);
                ZidanAnim.transform.gameObject.SetActive(false);
            }

            if(gunParticleObj != null)
            {
                gunParticleObj.SetParticleLoop(false);
            }
        }
        else if(trackEntry.animation.name == "fire1")
        {
            if (bNeedEndGUNAnim)//预先释放
            {
                GunAnim.AnimationState.SetAnimation(0, "fire2", false);
            }
            else
            {
                FireStart();
            }
            transform.root.GetComponent<SoundMgr>().PlayGunFireAudio(gunType);
            if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 1)
            {
                transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerLightImpact();
            }
            else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 2)
            {
                transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerMediumImpact();
            }
            else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 3)
            {
                transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerHeavyImpact();
            }
        }
    }

    private void Update()
    {
        // Only the first touch is checked. Releasing it anywhere on screen, or the system
        // cancelling it, sets the stop flag on every GunShow instance that is updating.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                FireEnd();
            }
        }
    }

    /// <summary>
    /// Clears the stop flag and plays fire1 only when the gun skeleton has that clip. Otherwise it
    /// changes nothing but the flag.
    /// </summary>
    public void FirePoint()
    {
        bNeedEndGUNAnim = false;

        if (GunAnim.AnimationState.Data.skeletonData.FindAnimation("fire1") != null)
        {
            GunAnim.AnimationState.SetAnimation(0, "fire1", false);
        }
    }

    /// <summary>
    /// Clears the stop flag, starts the loop and fire audio, and begins the cycle. Gun types with a
    /// start clip, other than type 27, take the start, xunhuan and end route. All others play a
    /// single fire, which the Complete handler then repeats.
    /// </summary>
    public void FireStart()
    {
        // Resets the component-wide speed. The AnimationState.TimeScale values are set separately
        // in GUN_AnimationState_Complete.
        GunAnim.timeScale = 1;
        bNeedEndGUNAnim = false;
        transform.root.GetComponent<SoundMgr>().PlayGunloopAudio(gunType);
        transform.root.GetComponent<SoundMgr>().PlayGunFireAudio(gunType);

        if (gunType != 27 && GunAnim.AnimationState.Data.skeletonData.FindAnimation("start") != null)
        {
            GunAnim.AnimationState.SetAnimation(0, "start", false);
            

            if (YanAnim != null)
            {
                // The smoke uses its own start cycle when it has one. Otherwise it plays a
                // one-shot fire, which YAN_AnimationState_Complete then repeats.
                if (YanAnim.AnimationState.Data.skeletonData.FindAnimation("start") != null)
                {
                    YanAnim.transform.gameObject.SetActive(true);
                    YanAnim.AnimationState.SetAnimation(0, "start", false);
                }
                else
                {
                    YanAnim.transform.gameObject.SetActive(true);
                    YanAnim.AnimationState.SetAnimation(0, "fire", false);
                }
            }

            if(DankeAnim != null)
            {
                // The shell uses the start cycle only when it has a start clip and the gun type is
                // listed in isXunhuanDanke. Otherwise it plays the one-shot DanJia clip, which
                // DANKE_AnimationState_Complete repeats.
                if (DankeAnim.AnimationState.Data.skeletonData.FindAnimation("start") != null && isXunhuanDanke())
                {
                    DankeAnim.AnimationState.ClearTrack(0);
                    DankeAnim.transform.gameObject.SetActive(true);
                    DankeAnim.AnimationState.SetAnimation(0, "start", false);
                }
                else
                {
                    DankeAnim.transform.gameObject.SetActive(true);
                    DankeAnim.AnimationState.ClearTrack(0);
                    if (gunType == 17)
                    {
                        DankeAnim.AnimationState.SetAnimation(0, "DanJia2", false);
                    }
                    else
                    {
                        DankeAnim.AnimationState.SetAnimation(0, "DanJia", false);
                    }
                }
            }
        }
        else
        {
            GunAnim.AnimationState.SetAnimation(0, "fire", false);
            if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 1)
            {
                transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerLightImpact();
            }
            else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 2)
            {
                transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerMediumImpact();
            }
            else if (DataMgr.getPtr().dataGun[gunType].isbNeedVibrate() == 3)
            {
                transform.root.GetComponent<NiceVibrationsDemoManager>().TriggerHeavyImpact();
            }
            if (YanAnim != null)
            {
                YanAnim.transform.gameObject.SetActive(true);
                YanAnim.AnimationState.SetAnimation(0, "fire", false);
            }

            if (ZidanAnim != null)
            {
                ZidanAnim.AnimationState.ClearTrack(0);
                ZidanAnim.transform.gameObject.SetActive(true);
                if(gunType == 17)
                {
                    ZidanAnim.AnimationState.SetAnimation(0, "ZiDan2", false);
                }
                else
                {
                    ZidanAnim.AnimationState.SetAnimation(0, "ZiDan1", false);
                }
            }

            if (DankeAnim != null)
            {
                if (gunType != 18)//导弹没有
                {
                    DankeAnim.transform.gameObject.SetActive(true);
                    DankeAnim.AnimationState.ClearTrack(0);
                    if (gunType == 17)
                    {
                        DankeAnim.AnimationState.SetAnimation(0, "DanJia2", false);
                    }
                    else
                    {
                        DankeAnim.AnimationState.SetAnimation(0, "DanJia", false);
                    }
                    transform.root.GetComponent<SoundMgr>().PlayDanke(false);

                }
            }
        }

        // Particles are shown on every firing path and are switched off by the idle transitions in
        // GUN_AnimationState_Complete.
        if (gunParticleObj != null)
        {
            gunParticleObj.ShowParticleLoop(true, true);
        }
    }

    /// <summary>
    /// Only raises the flag, and the visible stop happens as each skeleton finishes its current
    /// clip. For example, with a 1 s loop and a release 0.3 s into it, end begins about 0.7 s
    /// later.
    /// </summary>
    public void FireEnd()
    {
        bNeedEndGUNAnim = true;
    }
}
