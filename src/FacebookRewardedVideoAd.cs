/*
 * Loads and shows an Audience Network rewarded video, rotating through a list of placement IDs.
 * Update drives loading on a timer gated by bNeedLoad. Either a load failure or a show re-arms
 * that timer, so the next placement is requested about 35 seconds later. Click and completion
 * callbacks are forwarded to TotalAdsSdkManager.Instance, which decides what to log and reward.
 */
using System;
using UnityEngine;
using AudienceNetwork;
using UnityEngine.UI;

public class FacebookRewardedVideoAd : MonoBehaviour
{
    private string[] strAdsId =
    {
        "YOUR_PLACEMENT_ID_1",
        "YOUR_PLACEMENT_ID_2",
        "YOUR_PLACEMENT_ID_3",
    };

    private bool bNeedLoad = true;
    /// <summary>
    /// Starts at the 35-second threshold, so the first Update with a positive deltaTime requests an
    /// ad at once instead of waiting.
    /// </summary>
    private float fNeedLoadTime = 35f;

    private AudienceNetwork.RewardedVideoAd rewardedVideoAd;
    private bool isLoaded;
    /// <summary>
    /// Starts past the end of the three-entry list: the first increment gives 6, which wraps to 0,
    /// so the first request uses the first placement.
    /// </summary>
    public int adsIdIndex = 5;

    void Update()
    {
        if (bNeedLoad)
        {
            fNeedLoadTime += Time.deltaTime;
            if (fNeedLoadTime > 35f)
            {
                fNeedLoadTime = 0f;
                // Cleared before loading so Update stops counting until a failure or a show sets
                // it again. Only one request is in flight at a time.
                bNeedLoad = false;
                adsIdIndex++;
                if (adsIdIndex >= strAdsId.Length)
                {
                    adsIdIndex = 0;
                }
                LoadRewardedVideo(strAdsId[adsIdIndex]);

            }
        }
    }

    private void LoadRewardedVideo(string strid)
    {
        // The previous ad object is disposed before being replaced, so this component holds at
        // most one native ad at a time.
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }
        rewardedVideoAd = new RewardedVideoAd(strid);
        // Register the ad with this MonoBehaviour to receive callbacks.
        // NOTE: Call Register before trying to load or show the ad!
        rewardedVideoAd.Register(this.gameObject);
        rewardedVideoAd.RewardedVideoAdDidLoad = () => {
            isLoaded = true;
        };
        rewardedVideoAd.RewardedVideoAdDidFailWithError =
            (string error) => {
                // Re-arms the timer from zero, so the next placement in the rotation is tried 35
                // seconds after the failure.
                fNeedLoadTime = 0f;
                bNeedLoad = true;
                isLoaded = false;
            };

        rewardedVideoAd.RewardedVideoAdWillLogImpression = () => {
        };

        rewardedVideoAd.RewardedVideoAdDidClick = () => {
            TotalAdsSdkManager.Instance.RewardVideoClicked();
        };

        rewardedVideoAd.RewardedVideoAdComplete = () => {
            TotalAdsSdkManager.Instance.RewardVideoComplete();
        };
        // Initiate the request to load the ad.
        rewardedVideoAd.LoadAd();
    }

    public bool ShowRewardedVideo(System.Action completeCallBack)
    {
        bool bResult = isLoaded;
        if (isLoaded)
        {
            rewardedVideoAd.Show();

            // Showing consumes the loaded ad. Re-arming here queues a fresh load of the next
            // placement 35 seconds later.
            fNeedLoadTime = 0f;
            bNeedLoad = true;
            isLoaded = false;
        }
        return bResult;
    }

    void OnDestroy()
    {
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }
    }
}
