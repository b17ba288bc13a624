using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Survives scene loads so the interstitial-on-resume check keeps running across scenes.
/// </summary>
public class UIFocus : MonoBehaviour
{

    public bool bShowAds;
    static UIFocus _instance;
    void Awake()
    {
        // A scene loaded again brings a new copy; as TotalAdsSdkManager keeps the newest, the
        // older persistent copy is destroyed so only one shows interstitials.
        if (_instance != null && _instance != this)
        {
            Destroy(_instance.gameObject);
        }
        _instance = this;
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
