/*
 * Shows Unity Ads rewarded videos and routes the result to callbacks supplied by the caller.
 * Initialization is deferred to Update: the timer starts at its 35-second threshold, so the first
 * frame initializes. A show request made while no ad is ready, or a failed video, resets the timer
 * so initialization is retried 35 seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsSdk : MonoBehaviour
{
    private Action _finishedAction;
    private Action _skippedAction;
    private Action _failedAction;

    private bool bNeedLoad = true;
    private float fNeedLoadTime = 35f;

    private void Start()
    {
    }

    private void LoadUnityAds()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        }
    }

    void Update() {
      
        if (bNeedLoad) {
            fNeedLoadTime += Time.deltaTime;

            if (fNeedLoadTime > 35f) {
                fNeedLoadTime = 0f;
                bNeedLoad = false;
                LoadUnityAds();
            }
        }
    }

    /// <summary>
    /// Returns false without showing when no ad is ready. No callback fires in that case, so the
    /// caller must handle the false result itself.
    /// </summary>
    public bool ShowUnityAwardVideoAds(Action finished,Action skipped,Action failed)
    {
        if (Advertisement.IsReady())
        {
            // Callbacks are held in fields until the result arrives, and a second show before then
            // replaces them.
            _finishedAction = finished;
            _skippedAction = skipped;
            _failedAction = failed;
            ShowOptions option = new ShowOptions();

            option.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", option);
            return true;
        }
        fNeedLoadTime = 0f;
        bNeedLoad = true;

        return false;
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (_finishedAction != null)
                {
                    _finishedAction();
                }
                // Finished also notifies TotalAdsSdkManager, even when no finished callback was
                // given.
                TotalAdsSdkManager.Instance.RewardVideoComplete();

                break;
            // Skipped fires only its own callback and does not schedule a reload.
            case ShowResult.Skipped:
                if (_skippedAction != null)
                {
                    _skippedAction();
                }
                break;
            case ShowResult.Failed:
                // Every failure schedules a retry, whether or not a failure callback was supplied.
                fNeedLoadTime = 0f;
                bNeedLoad = true;
                if (_failedAction != null)
                {
                    _failedAction();
                }
                break;
            default:
                break;
        }

    }
}
