/*
 * Plays the game's sound effects through six AudioSources on the same object, with each channel
 * reused by several clips, so a new clip cuts off whatever that channel was playing. Init binds
 * the sources by component order and applies the saved on/off volume. Start calls Init, and
 * PlayUIChange also calls it when it runs before Start. Gun sounds are split by gun type: most
 * types get one-shot fire sounds, and a fixed set gets looping sounds. OpenCloseVolume toggles and
 * stores the mute state for every channel.
 */
using UnityEngine;

class SoundMgr : MonoBehaviour
{
    private AudioSource qiangFireAudioSource;
    private AudioSource uiAudioSource;
    private AudioSource getCoinAudioSource;
    private AudioSource getBombAudioSource;
    private AudioSource qiangloopAudioSource;
    private AudioSource zidanAudioSource;

    public AudioClip playClip;
    public AudioClip dankeClip;
    public AudioClip uichangeClip;
    public AudioClip getCoinClip;
    public AudioClip getSpeedupClip;
    public AudioClip getbombClip;

    public AudioClip[] zidanClip;
    public AudioClip[] gunloopClip;
    public AudioClip[] gunfireClip;

    public AudioClip[] gun5FireClip;
    private int gun5fireIndex = 0;

    public AudioClip[] gun16FireClip;

    private int zidanIndex = 0;
    private void Start()
    {
        // qiangFireAudioSource doubles as the initialized flag, so Init is skipped if PlayUIChange
        // already ran it.
        if (qiangFireAudioSource == null)
        {
            Init();
        }
    }

    public int Init()
    {
        // Needs at least six AudioSource components on this object. The order in which they are
        // returned decides which channel each becomes, so reordering them swaps channels.
        AudioSource[] audioSources = transform.GetComponents<AudioSource>();
        qiangFireAudioSource = audioSources[0];
        getBombAudioSource = audioSources[1];
        uiAudioSource = audioSources[2];
        getCoinAudioSource = audioSources[3];
        qiangloopAudioSource = audioSources[4];
        zidanAudioSource = audioSources[5];
        // Volume is stored as an int, 1 for on and 0 for muted. It defaults to on when nothing is
        // saved.
        int curVolume = PlayerPrefs.GetInt("SoundVolume", 1);

        qiangFireAudioSource.volume = curVolume;
        uiAudioSource.volume = curVolume;
        getBombAudioSource.volume = curVolume;
        getCoinAudioSource.volume = curVolume;
        qiangloopAudioSource.volume = curVolume;
        zidanAudioSource.volume = curVolume;
        return curVolume;
    }

    public void PlayGetSpeedup()
    {
        // Shares the bomb channel, so a speed-up pickup interrupts a playing bomb sound and vice
        // versa.
        getBombAudioSource.clip = getSpeedupClip;
        getBombAudioSource.loop = false;
        getBombAudioSource.Play();
    }

    public void PlayZidan(bool bloop = false)
    {
        // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1 and about
        // half the calls play nothing.
        if (Random.Range(0, 2) == 1)
        {
            return;
        }

        // Cycles through zidanClip in order: with three clips, successive played calls use 0, 1,
        // 2, 0. This requires a non-empty zidanClip.
        zidanAudioSource.clip = zidanClip[zidanIndex];
        zidanIndex++;
        if (zidanIndex >= zidanClip.Length)
        {
            zidanIndex = 0;
        }
        zidanAudioSource.loop = bloop;
        zidanAudioSource.Play();
    }

    public void PlayGetBomb()
    {
        getBombAudioSource.clip = getbombClip;
        getBombAudioSource.loop = false;
        getBombAudioSource.Play();
    }

    public void PlayGetCoin()
    {
        getCoinAudioSource.clip = getCoinClip;
        getCoinAudioSource.loop = false;
        getCoinAudioSource.Play();
    }

    public void PlayStartGun()
    {
        uiAudioSource.clip = playClip;
        uiAudioSource.loop = false;
        uiAudioSource.Play();
    }

    public void PlayDanke(bool bLoop = false,bool bEnd = false)
    {
        
        uiAudioSource.clip = dankeClip;
        uiAudioSource.loop = false;
        // With bEnd the ui channel stops whatever it holds, including a UI-change or start sound,
        // not only the danke clip.
        if (bEnd)
        {
            uiAudioSource.Stop();
        }
        else
        {
            uiAudioSource.Play();
        }
    }

    public void PlayUIChange()
    {
        if (qiangFireAudioSource == null)
        {
            Init();
        }
        uiAudioSource.clip = uichangeClip;
        uiAudioSource.loop = false;
        uiAudioSource.Play();
    }

    public void PlayGunFireAudio(int guntype,bool bEnd = false)
    {
        // These gun types have looping sounds played by PlayGunloopAudio, so they get no fire
        // sound here. The same list appears there, and the two lists must stay in step.
        if (guntype == 4 || guntype == 9 || guntype == 10
            || guntype == 11 || guntype == 16 || guntype == 17 || guntype == 19)
        {
            return;
        }
        // gunfireClip is indexed directly by gun type, so it needs an entry for every non-looping
        // type used.
        qiangFireAudioSource.clip = gunfireClip[guntype];
     
        Debug.Log("PlayGunFireAudio guntype" + guntype + " bEnd" + bEnd);
        if (guntype == 5 && !bEnd)
        {
            // The index advances before use, so with three gun5FireClip entries the first shot
            // plays entry 1, then 2, then 0. A stop call (bEnd) leaves the index unchanged.
            gun5fireIndex++;
            if (gun5fireIndex >= gun5FireClip.Length)
            {
                gun5fireIndex = 0;
            }
           
            qiangFireAudioSource.clip = gun5FireClip[gun5fireIndex];

        }
        qiangFireAudioSource.loop = false;
        if (bEnd)
        {
            qiangFireAudioSource.Stop();
        }
        else
        {
            qiangFireAudioSource.Play();
        }


    }

    /// <summary>
    /// 播放枪持续声
    /// </summary>
    public void PlayGunloopAudio(int guntype,bool bEnd = false)
    {
        Debug.Log("PlayGunloopAudio guntype" + guntype + " bEnd" + bEnd);
        // Only the looping gun types are handled, and any other type does nothing.
        if (guntype == 4 || guntype == 9 || guntype == 10 || guntype == 11 || guntype == 16 || guntype == 17 || guntype == 19)
        {
            qiangloopAudioSource.clip = gunloopClip[guntype];
            qiangloopAudioSource.loop = true;
            // Type 10 is in the looping set but plays its clip once.
            if (guntype == 10)
            {
                qiangloopAudioSource.loop = false;
            }

            if (bEnd)
            {
                qiangloopAudioSource.Pause();
            }
            else
            {
                qiangloopAudioSource.Play();
            }
        }
    }

    public int OpenCloseVolume()
    {

        // Reads the current state from the ui channel's volume, which only Init and this method
        // set, so it is 0 or 1.
        int curVolume = (int)uiAudioSource.volume;
        if (curVolume == 0)
        {
            curVolume = 1;
        }
        else
        {
            curVolume = 0;
        }

        // Saved so that Init restores the same state on the next launch.
        PlayerPrefs.SetInt("SoundVolume", curVolume);

        qiangFireAudioSource.volume = curVolume;
        uiAudioSource.volume = curVolume;
        getBombAudioSource.volume = curVolume;
        getCoinAudioSource.volume = curVolume;
        qiangloopAudioSource.volume = curVolume;
        zidanAudioSource.volume = curVolume;
        return curVolume;
    }

    public int IsOpen()
    {
        // Returns 1 when sound is on and 0 when muted, read back from the ui channel.
        return (int)uiAudioSource.volume;
    }
}
