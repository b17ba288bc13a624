using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Survives scene loads so the interstitial-on-resume check keeps running across scenes.
/// </summary>
public class UIFocus : MonoBehaviour
{

    public bool bShowAds;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause == true)
        {
            return;
        }
        else
        {
            // A set flag swallows exactly one resume, then clears; any later resume shows an
            // interstitial.
            if(bShowAds)
            {
                bShowAds = false;
            }
            else
            {
                TotalAdsSdkManager.Instance.ShowInterstitial(3);
            }
        }
    }
}
