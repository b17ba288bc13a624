/*
 * Settings panel that toggles sound through SoundMgr and vibration through
 * NiceVibrationsDemoManager, both found on the root object, and labels each state as ON or OFF.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;
public class UISet : MonoBehaviour
{
    public Text SoundText;
    public Text VibrationText;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Closing has the same 60% chance of interstitial 2 as the other panels.
    /// </summary>
    public void CloseUI()
    {
        transform.root.GetComponent<SoundMgr>().PlayUIChange();
        //显示插屏广告
        if (UnityEngine.Random.Range(0, 10) > 3)
        {
            TotalAdsSdkManager.Instance.ShowInterstitial(2);
        }
        gameObject.SetActive(false);
    }
    public void SoundsXYBtn()
    {
        // OpenCloseVolume returns the new state, with 0 meaning off; the vibration toggle below
        // reads its result the same way.
        int ret = transform.root.GetComponent<SoundMgr>().OpenCloseVolume();
        if (ret == 0)
        {
            SoundText.text = "Sound:OFF";
        }
        else
        {
            SoundText.text = "Sound:ON";
        }
    }
    public void VibrationXYBtn()
    {
        int ret = transform.root.GetComponent<NiceVibrationsDemoManager>().OpenCloseVibrate();
        if (ret == 0)
        {
            VibrationText.text = "Vibration:OFF";
        }
        else
        {
            VibrationText.text = "Vibration:ON";
        }
    }
    /// <summary>
    /// These two handlers only write a log line.
    /// </summary>
    public void RestorePurchasesXYBtn()
    {
        Debug.Log("RestorePurchasesXYBtn");
    }
    public void TermsPrivacyXYBtn()
    {
        Debug.Log("TermsPrivacyXYBtn");
    }
    /// <summary>
    /// Reads the current states without toggling them, so the labels are right when the panel
    /// opens.
    /// </summary>
    public void Init()
    {
        int ret = transform.root.GetComponent<SoundMgr>().IsOpen();
        if (ret == 0)
        {
            SoundText.text = "Sound:OFF";
        }
        else
        {
            SoundText.text = "Sound:ON";
        }
        int ret2 = transform.root.GetComponent<NiceVibrationsDemoManager>().IsOpen();
        if (ret2 == 0)
        {
            VibrationText.text = "Vibration:OFF";
        }
        else
        {
            VibrationText.text = "Vibration:ON";
        }

    }
}
