using UnityEngine;
using AudienceNetwork;

/// <summary>
/// Facebook interstitials, shown only while ads are allowed. Loads at once and again 35 seconds
/// after a failed load or a show, moving to the next placement id each time.
/// </summary>
public class FacebookInterstitialAd : MonoBehaviour
{
    private string[] strAdsId =
    {
        "YOUR_INTERSTITIAL_PLACEMENT_ID_1",
        "YOUR_INTERSTITIAL_PLACEMENT_ID_2",
        "YOUR_INTERSTITIAL_PLACEMENT_ID_3",
    };

    private bool bNeedLoad = true;
    private float fNeedLoadTime = 35f;

    private AudienceNetwork.InterstitialAd interstitialAd;
    private bool isLoaded;
    private bool bCanAds;
    public int adsIdIndex = 5;

    public void SetBCanAds(bool b)
    {
        bCanAds = b;
    }

    void Update()
    {
        if (bNeedLoad)
        {
            fNeedLoadTime += Time.deltaTime;
            if (fNeedLoadTime > 35f)
            {
                fNeedLoadTime = 0f;
                bNeedLoad = false;
                adsIdIndex++;
                if (adsIdIndex >= strAdsId.Length)
                {
                    adsIdIndex = 0;
                }
                LoadInterstitial(strAdsId[adsIdIndex]);
            }
        }
    }

    private void LoadInterstitial(string strid)
    {
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
        interstitialAd = new AudienceNetwork.InterstitialAd(strid);
        interstitialAd.Register(this.gameObject);
        interstitialAd.InterstitialAdDidLoad = () => {
            isLoaded = true;
        };
        interstitialAd.InterstitialAdDidFailWithError = (string error) => {
            fNeedLoadTime = 0f;
            bNeedLoad = true;
            isLoaded = false;
        };
        interstitialAd.InterstitialAdDidClick = () => {
            TotalAdsSdkManager.Instance.InterstitialClicked();
        };
        interstitialAd.LoadAd();
    }

    public bool ShowInterstitial()
    {
        bool bResult = isLoaded && bCanAds;
        if (bResult)
        {
            interstitialAd.Show();
            fNeedLoadTime = 0f;
            bNeedLoad = true;
            isLoaded = false;
        }
        return bResult;
    }

    void OnDestroy()
    {
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
    }
}
