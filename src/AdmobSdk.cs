using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob banner, interstitial and rewarded video. Each loads at once and again 35 seconds after a
/// failed load or a show. Interstitials and the banner appear only while ads are allowed.
/// </summary>
public class AdmobSdk : MonoBehaviour
{
    private const int BANNER = 0;
    private const int INTERSTITIAL = 1;
    private const int REWARD = 2;

    private string strBannerId = "YOUR_ADMOB_BANNER_ID";
    private string strInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
    private string strRewardId = "YOUR_ADMOB_REWARDED_ID";

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardedAd rewardedAd;

    private bool bCanAds;
    private bool bShowBanner = true;

    /// <summary>
    /// One load timer per ad kind; starting above 35 loads each on the first Update.
    /// </summary>
    private bool[] bNeedLoad = { true, true, true };
    private float[] fNeedLoadTime = { 35f, 35f, 35f };

    public void SetBCanAds(bool b)
    {
        bCanAds = b;
    }

    void Update()
    {
        for (int i = 0; i < bNeedLoad.Length; i++)
        {
            if (bNeedLoad[i])
            {
                fNeedLoadTime[i] += Time.deltaTime;
                if (fNeedLoadTime[i] > 35f)
                {
                    fNeedLoadTime[i] = 0f;
                    bNeedLoad[i] = false;
                    Load(i);
                }
            }
        }
    }

    private void NeedLoad(int kind)
    {
        fNeedLoadTime[kind] = 0f;
        bNeedLoad[kind] = true;
    }

    private void Load(int kind)
    {
        AdRequest request = new AdRequest.Builder().Build();
        if (kind == BANNER)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.banner_x_require);
            bannerView = new BannerView(strBannerId, AdSize.Banner, AdPosition.Bottom);
            bannerView.OnAdLoaded += (sender, args) => {
                AdjustEventManager.AdjustAnalysis(AdjustEventManager.banner_x_loaded);
                ShowBanner(bShowBanner);
            };
            bannerView.OnAdFailedToLoad += (sender, args) => NeedLoad(BANNER);
            bannerView.OnAdClicked += (sender, args) => TotalAdsSdkManager.Instance.BannerClicked();
            bannerView.LoadAd(request);
        }
        else if (kind == INTERSTITIAL)
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.ins_x_require);
            interstitial = new InterstitialAd(strInterstitialId);
            interstitial.OnAdLoaded += (sender, args) => AdjustEventManager.AdjustAnalysis(AdjustEventManager.ins_x_loaded);
            interstitial.OnAdFailedToLoad += (sender, args) => NeedLoad(INTERSTITIAL);
            interstitial.OnAdClicked += (sender, args) => TotalAdsSdkManager.Instance.InterstitialClicked();
            interstitial.LoadAd(request);
        }
        else
        {
            AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_x_require);
            rewardedAd = new RewardedAd(strRewardId);
            rewardedAd.OnAdLoaded += (sender, args) => AdjustEventManager.AdjustAnalysis(AdjustEventManager.rw_x_loaded);
            rewardedAd.OnAdFailedToLoad += (sender, args) => NeedLoad(REWARD);
            rewardedAd.OnAdClicked += (sender, args) => TotalAdsSdkManager.Instance.RewardVideoClicked();
            rewardedAd.OnUserEarnedReward += (sender, reward) => TotalAdsSdkManager.Instance.RewardVideoComplete();
            rewardedAd.LoadAd(request);
        }
    }

    /// <summary>
    /// Remembers whether the banner is wanted; a loaded banner shows only while ads are allowed.
    /// </summary>
    public void ShowBanner(bool bShow)
    {
        bShowBanner = bShow;
        if (bannerView != null && bannerView.IsLoaded())
        {
            if (bShow && bCanAds)
            {
                bannerView.Show();
            }
            else
            {
                bannerView.Hide();
            }
        }
    }

    public bool ShowInterstitial()
    {
        if (!bCanAds || interstitial == null || !interstitial.IsLoaded())
        {
            return false;
        }
        interstitial.Show();
        NeedLoad(INTERSTITIAL);
        return true;
    }

    public bool ShowRewardBasedVideo()
    {
        if (rewardedAd == null || !rewardedAd.IsLoaded())
        {
            return false;
        }
        rewardedAd.Show();
        NeedLoad(REWARD);
        return true;
    }

    void OnDestroy()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        if (rewardedAd != null)
        {
            rewardedAd.Destroy();
        }
    }
}
