/*
 * Sends gameplay analytics to Umeng. Start opens the session with the app key and channel set in
 * the Inspector, and the report methods send events as the game calls them. One-time events are
 * gated by flags kept in DataMgr. Each method sets its flag before sending, so the event goes out
 * once per stored flag. Loading time and video completion also send a repeat event on every call.
 */
using System.Collections.Generic;
using Umeng;
using UnityEngine;

public class UmengSdk : MonoBehaviour
{
    /// <summary>
    /// Passed to Umeng as the app key at startup.
    /// </summary>
    public string appId;
    public string channelid;

    /// <summary>
    /// The weapon names, read by DataMgr; BuyGun reports the gun by its index as a string.
    /// </summary>
    internal static string[] _gunName = new string[]
    {
        "Revolver",
        "Venom Gun",
        "Gold AK47",
        "Bugatti Veyron",
        "Water Gun",
        "Electric guitar gun",
        "UMP9",
        "Chicken Gun",
        "Laser Gun",
        "Unicorn",
        "Rocket gun",
        "Godzilla",
        "Energy Cannon",
        "SCAR-L",
        "M416",
        "FNFAL",
        "Trumpet Gun",
        "Justin Gatlin",
        "Winchester",
        "Champagne Gun",
        "Marvelous Conch",
        "Nail Gun",
        "RPG",
        "Electrooptic Gun",
        "Gold Desert Eagle",
        "UZI",
        "VUVUZELLA",
        "Ghotons Gun",
        "Ketchup Gun",
        "Potion Gun",
        "Flamethrower",
        "Fire Extinguisher",
        "Pirate Cannon"
    };

    void Start () {
         try
         {
             // Any exception from starting analytics is ignored, so the game keeps running without
             // it.
             Umeng.Analytics.StartWithAppKeyAndChannelId(appId, channelid);
         }
         catch (System.Exception)
         {
         }
    }

    /// <summary>
    /// gun is reported as its numeric index in string form. count is passed as both the first and
    /// last Pay arguments, with 1 in between.
    /// </summary>
    public void BuyGun(int gun,BUYTYPE type,int count)
    {
        // Starts as COIN, so an unmapped BUYTYPE is reported as a coin purchase.
        Umeng.GA.PaySource tempType = Umeng.GA.PaySource.COIN;
        switch (type)
        {
            case BUYTYPE.COIN:
                tempType = GA.PaySource.COIN;
                break;
            case BUYTYPE.ADVERTISEMENT:
                tempType = GA.PaySource.ADS;
                break;
            case BUYTYPE.LOGIN:
                tempType = GA.PaySource.LOGIN;
                break;
            default:
                break;
        }
        GA.Pay(count, tempType, gun.ToString(), 1, count);
    }
    //i.开始打爆！首次游戏打开
    public void FirstOpenGame()
    {
        if (DataMgr.getPtr().getUmeng(UMENG_TYPE.UMENG_FIRSTOPEN) == false)
        {
            // Setting the flag before sending keeps every later call from reporting again, even in
            // the same session.
            DataMgr.getPtr().setUmeng(UMENG_TYPE.UMENG_FIRSTOPEN, true);
            Umeng.Analytics.Event("FirstOpenGame");
        }
    }
    //ii.首次点击Start Now表示正式开始游戏
    public void FirstPlayGame()
    {
        if (DataMgr.getPtr().getUmeng(UMENG_TYPE.UMENG_FIRSTPLAY) == false)
        {
            DataMgr.getPtr().setUmeng(UMENG_TYPE.UMENG_FIRSTPLAY, true);
            Umeng.Analytics.Event("FirstPlayGame");
        }
    }
    //iii.进入游戏界面，加载时间统计:1-2s/2-3s/3-4s/4-5s/>5s
    public void LoadTime(int seconds)
    {
        // Values of zero or less become 1, so the reported value is always at least one second.
        if (seconds <= 0)
        {
            seconds = 1;
        }
        // The first call sends two CompleteLoading events, one with type firstload and one with
        // type load. Later calls send only the load event.
        if (DataMgr.getPtr().getUmeng(UMENG_TYPE.UMENG_LOAD) == false)
        {
            DataMgr.getPtr().setUmeng(UMENG_TYPE.UMENG_LOAD, true);
            Dictionary<string, string> firstLoadAttributes = new Dictionary<string, string> {
			                                                                        { "type", "firstload" },
			                                                                    };
            Umeng.Analytics.Event("CompleteLoading", firstLoadAttributes, seconds);
        }
        Dictionary<string, string> attributes = new Dictionary<string, string> {
			                                                                        { "type", "load" },
			                                                                    };
        Umeng.Analytics.Event("CompleteLoading", attributes, seconds);

    }
    //首次请求广告视频
    public void FirstRequestVideo()
    {
        if (DataMgr.getPtr().getUmeng(UMENG_TYPE.UMENG_FIRSTREQUEST) == false)
        {
            DataMgr.getPtr().setUmeng(UMENG_TYPE.UMENG_FIRSTREQUEST, true);
            Umeng.Analytics.Event("FirstRequestVideo");
        }
    }

    //视频播放完成（首次播放完视频时上报”FirstCompleteVideo/*， 并且每次完整看完结算时上报”Completevideo/*
    public void CompleteVideo()
    {
        // Same pattern as loading: the first completion also sends FirstCompleteVideo, and every
        // call sends CompleteVideo.
        if (DataMgr.getPtr().getUmeng(UMENG_TYPE.UMENG_FIRSTCOMPLETEVIDEO) == false)
        {
            DataMgr.getPtr().setUmeng(UMENG_TYPE.UMENG_FIRSTCOMPLETEVIDEO, true);
            Umeng.Analytics.Event("FirstCompleteVideo");
        }
        Umeng.Analytics.Event("CompleteVideo");
    }

    //游戏结束报分
    public void GameOverScore(int score)
    {
        Dictionary<string, string> attributes = new Dictionary<string, string> {
			                                                                        { "type", "score" },
			                                                                    };
        // The score is sent as the event's numeric value under type score.
        Umeng.Analytics.Event("GameOverScore", attributes, score);
    }
}
