/*
 * Routes reward-video and interstitial requests across Unity Ads, AdMob and Facebook Audience
 * Network, alternating which network is tried first and falling through to the others when one has
 * nothing loaded. Each show records the caller's type, and ad callbacks later read that stored
 * type to send the matching Adjust events. For reward videos, the stored type also picks which
 * game reward to grant. One instance registers itself in Awake and survives scene loads, and other
 * scripts reach it through Instance. The bCanAds flag set by InitCanAds or RemoveAds gates
 * interstitials and is pushed to AdMob and the Facebook interstitial component, but reward videos
 * ignore it.
 */
using UnityEngine;
using com.adjust.sdk;
using UnityEngine.UI;

public class TotalAdsSdkManager : MonoBehaviour {

    [SerializeField]
    private UnityAdsSdk _unityAdsSdk;
    [SerializeField]
    private AdmobSdk _admobSdk;
    [SerializeField]
    private FacebookRewardedVideoAd _reWardedVideoAd;
    [SerializeField]
    private FacebookInterstitialAd _interstitialAd;
    public UmengSdk umengSDK;
    public Text adsLogText;
    public UIReady uiReady;
    public MainGame mainGame;
    public Adjust adjust;
    /// <summary>
    /// Assigned in Awake. A later instance's Awake would overwrite it.
    /// </summary>
    private static TotalAdsSdkManager _instance;
    private bool bCanAds = false;
    /// <summary>
    /// Cycles 0 to 6 and picks which network ShowRewardVideo tries first.
    /// </summary>
    private int showRewardVideoIndex = 0;
    /// <summary>
    /// Cycles 0 to 5. Even values try the Facebook interstitial first, and odd values try AdMob
    /// first.
    /// </summary>
    private int showIntersitialIndex = 0;
    /// <summary>
    /// Kept because click and completion callbacks arrive without a type, so they read this to pick
    /// events and the reward. A second show before completion overwrites it.
    /// </summary>
    public int ShowRewardVideoType = 0;
    public int ShowInterstitialType = 0;
    public void SetBCanAds(bool b = false)
    {
        bCanAds = b;
    }

    /// <summary>
    /// Throws rather than returning null if accessed before this component's Awake has run.
    /// </summary>
    public static TotalAdsSdkManager Instance
    {
        get {
            if (_instance == null)
            {
                throw new System.Exception("单例为空");
            }
            return _instance;
        }
    }

    public void RemoveAds()
    {
        bCanAds = false;
        _admobSdk.SetBCanAds(bCanAds);
        _interstitialAd.SetBCanAds(bCanAds);
    }

    public void ShowBanner(bool bShow)
    {
        _admobSdk.ShowBanner(bShow);
    }

    /// <summary>
    /// Not gated by bCanAds, so reward videos remain available after RemoveAds.
    /// </summary>
    public void ShowRewardVideo(int type)
    {
        transform.GetComponent<UIFocus>().bShowAds = true;
        ShowRewardVideoType = type;
        AdjustEventManager.AdjustAnalysis(AdjustEventManager.video_show);

        if (ShowRewardVideoType == 1)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_1_show);
        }
        else if (ShowRewardVideoType == 2)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_2_show);
        }
        else if (ShowRewardVideoType == 3)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_3_show);
        }
        else if (ShowRewardVideoType == 4)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_4_show);
        }
        else if (ShowRewardVideoType == 5)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_5_show);
        }
        else if (ShowRewardVideoType == 6)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_6_show);
        }
        else if (ShowRewardVideoType == 7)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_6_show);
        }
        // Rotation over a 7-step cycle. At index 6, Unity Ads goes first. At 0, 2 and 4, Facebook
        // goes first, then AdMob, then Unity. At 1, 3 and 5, AdMob goes first, then Facebook, then
        // Unity. Each fallback runs only when the previous Show call returns false.
        if (showRewardVideoIndex == 6 )
        {
            bool bResult = _unityAdsSdk.ShowUnityAwardVideoAds(null, null, null);
            if (!bResult)
            {
                bResult = _reWardedVideoAd.ShowRewardedVideo(null);
                if (!bResult)
                {
                    _admobSdk.ShowRewardBasedVideo();
                }
            }

        }
        else if (showRewardVideoIndex % 2 == 0)
        {
            bool bResult = _reWardedVideoAd.ShowRewardedVideo(null);
            if (!bResult)
            {
                bResult = _admobSdk.ShowRewardBasedVideo();
                if (!bResult)
                {
                    _unityAdsSdk.ShowUnityAwardVideoAds(null, null, null);
                }
            }
        }
        else
        {
            bool bResult = _admobSdk.ShowRewardBasedVideo();
            if (!bResult)
            {
                bResult = _reWardedVideoAd.ShowRewardedVideo(null);
                if (!bResult)
                {
                    _unityAdsSdk.ShowUnityAwardVideoAds(null, null, null);
                }
            }
        }

        // Advances even when no network had an ad, so the next call still starts from a different
        // network.
        showRewardVideoIndex++;

        // Reset after 6 rather than at 6, giving the seven positions 0 to 6 so the Unity-first
        // branch is reached once per cycle.
        if (showRewardVideoIndex > 6)
        {
            showRewardVideoIndex = 0;
        }
        umengSDK.FirstRequestVideo();
    }

    public void ShowInterstitial(int type)
    {
        // Returns before the counter advances, so disabled calls do not shift the rotation.
        if (!bCanAds)
        {
            return;
        }
        Instance.AddTextLog(" sdk ShowInterstitial type = "+ type);
        transform.GetComponent<UIFocus>().bShowAds = true;
        ShowInterstitialType = type;
        AdjustEventManager.AdjustAnalysis(AdjustEventManager.interstitial_show);

        if (ShowInterstitialType == 1)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.ins_1_show);
        }
        else if (ShowInterstitialType == 2)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.ins_2_show);
        }
        else if (ShowInterstitialType == 3)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.ins_3_show);
        }
        // Even counts try the Facebook interstitial, then AdMob. Odd counts try them in the
        // reverse order, and no third network is tried.
        if (showIntersitialIndex % 2 == 0)
        {
            bool bResult = _interstitialAd.ShowInterstitial();
            if (!bResult)
            {
                bResult = _admobSdk.ShowInterstitial();
                if (bResult)
                {
                    transform.GetComponent<UIFocus>().bShowAds = true;
                }
            }
            else
            {
                transform.GetComponent<UIFocus>().bShowAds = true;
            }
        }
        else
        {
            bool bResult = _admobSdk.ShowInterstitial();
            if (!bResult)
            {
                bResult = _interstitialAd.ShowInterstitial();
                if (bResult)
                {
                    transform.GetComponent<UIFocus>().bShowAds = true;
                }
            }
            else
            {
                transform.GetComponent<UIFocus>().bShowAds = true;
            }
        }
        showIntersitialIndex++;
        // Wraps at 6, so positions 0 to 5 give three Facebook-first and three AdMob-first shows
        // per cycle.
        if (showIntersitialIndex >= 6)
        {
            showIntersitialIndex = 0;
        }
    }

    public void InitCanAds()
    {
        bCanAds = true;
        _admobSdk.SetBCanAds(bCanAds);
        _interstitialAd.SetBCanAds(bCanAds);
    }
    /// <summary>
    /// DontDestroyOnLoad keeps this object and its serialized SDK references alive across scene
    /// changes.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void BannerClicked()
    {
        AdjustEventManager.AdjustAnalysis(AdjustEventManager.banner_click);
        AdjustEventManager.AdjustAnalysis(AdjustEventManager.banner_tap);
    }

    public void InterstitialClicked()
    {
        AdjustEventManager.AdjustAnalysis(AdjustEventManager.interstitial_tap);

        if (ShowInterstitialType == 1)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.ins_1_click);
        }
        else if (ShowInterstitialType == 2)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.ins_2_click);
        }
        else if (ShowInterstitialType == 3)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.ins_3_click);
        }
    }

    public void RewardVideoClicked()
    {

        AdjustEventManager.AdjustAnalysis(AdjustEventManager.video_tap);

        if (ShowRewardVideoType == 1)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_1_click);
        }
        else if (ShowRewardVideoType == 2)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_2_click);
        }
        else if (ShowRewardVideoType == 3)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_3_click);
        }
        else if (ShowRewardVideoType == 4)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_4_click);
        }
        else if (ShowRewardVideoType == 5)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_5_click);
        }
        else if (ShowRewardVideoType == 6)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_6_click);
        }
        else if (ShowRewardVideoType == 7)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_6_click);
        }
    }

    /// <summary>
    /// Called by the Facebook component when a video finishes. It increments the stored watch
    /// count, logs the event, and grants the reward chosen by the stored type. Type 8 grants a
    /// reward without sending an Adjust event, and any unlisted type grants nothing. Owned guns and
    /// the ready screen are refreshed afterwards.
    /// </summary>
    public void RewardVideoComplete()
    {
        DataMgr.getPtr().setrewardvideoCount(DataMgr.getPtr().getrewardvideoCount() + 1);

        if (ShowRewardVideoType == 1)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_1_reward);
            mainGame.ContinueGameAdsBtnOK();
        }
        else if (ShowRewardVideoType == 2)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_2_reward);
            uiReady.AdsJinbBtnOK();
        }
        else if (ShowRewardVideoType == 3)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_3_reward);
            uiReady.OnlineJinbBtnOK();
        }
        else if (ShowRewardVideoType == 4)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_4_reward);
            mainGame.AwardJinbiXNAdsBtnOK();
        }
        else if (ShowRewardVideoType == 5)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_5_reward);
            uiReady.FreshData(false);
        }
        else if (ShowRewardVideoType == 6)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_6_reward);
            mainGame.ShieldObsBtnGetOK();
        }
        else if (ShowRewardVideoType == 7)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_6_reward);
            mainGame.ClearScreenBtnGetOK();
        }
        else if (ShowRewardVideoType == 8)
        {
            mainGame.AwardFreeOnceBtnOK();
        }
        DataMgr.getPtr().UpdateGunHave();
        // The ready screen is refreshed only while it is active in the hierarchy.
        if (uiReady.gameObject.activeInHierarchy)
        {
            uiReady.FreshData(false);
        }
        umengSDK.CompleteVideo();
    }

    /// <summary>
    /// Keeps a rolling on-screen log. Every entry is prefixed with CRLF, so the text always starts
    /// with a separator.
    /// </summary>
    public void AddTextLog(string str)
    {
        string log = Instance.adsLogText.text;
        // Splitting on the characters '\r' and '\n' with empty entries removed counts the log's
        // non-empty lines.
        string[] newStrings = log.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        if (newStrings.Length > 28)
        {
            // Drops the leading CRLF plus the first line. For example, "\r\nA\r\nB" with first
            // entry "A" becomes Substring(3), which is "\r\nB". The log then keeps about 29 lines.
            log = log.Substring(2 + newStrings[0].Length);
        }
        log = log + "\r\n" + str;
        Instance.adsLogText.text = log;
    }
}
