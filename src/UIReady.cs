/*
 * Drives the pre-game screen. Start loads saved data through DataMgr, shows coins and best score,
 * resumes the four-hour free-gift countdown and, on the first launch of a later day, opens the
 * daily login reward. Its buttons open the task, achievement, settings and shop panels, each
 * rebuilt from DataMgr values as it opens, and start a game with the selected gun. ChooseGun lays
 * out the purchase buttons and GunBuy reads them back, using the "/" in a label to tell an
 * ad-count button from a coin button. Update refreshes the finished-task count every ten seconds
 * and ticks the gift countdown, whose "OPEN" label also gates OnlineJinbBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReady : MonoBehaviour
{

    /// <summary>
    /// Panels opened from this screen. Start hides every one of them, and the task and achievement
    /// panels get InitUI once before they are first used.
    /// </summary>
    public UITask taskUI;
    public UIAchievement achievementUI;
    public UIShop shopUI;
    public UISet setUI;
    public EverydayLoginReward everydayLoginUI;

    /// <summary>
    /// Coin and best-score labels, rewritten by FreshData and by each coin reward handler.
    /// </summary>
    public Text readyJinbiText;
    public Text readyBestScoreText;

    /// <summary>
    /// Game view that PlayGameBtn activates; Start keeps it hidden until then.
    /// </summary>
    public MainGame mainGame;
    /// <summary>
    /// Supplies the selected gun index read by GunBuy, FreshData, ShopBtn and PlayGameBtn.
    /// </summary>
    public PosCotrol posControl;

    /// <summary>
    /// 活动和在线翻牌
    /// </summary>
    public Text OnlineText;
    /// <summary>
    /// Number of tasks that taskUI counts as finished, set by UpdateTaskCount.
    /// </summary>
    public Text finishAchievementCountText;



    /// <summary>
    ///购买发射器按钮相关
    /// </summary>
    public Text gunName;
    public GameObject gunNameBg;
    public Text gunPropBtnText0;
    public Text gunPropBtnText1;
    public GameObject gunProBtn0;
    public GameObject gunProBtn1;
    public GameObject gunPlayBtn;
    public GameObject gunProBtnIcon0;
    public GameObject gunProBtnIcon1;
    public GameObject gunProBtn29;
    /// <summary>
    /// ChooseGun uses entries 0, 1 and 2 for guns 2, 12 and 27.
    /// </summary>
    public Sprite[] gunNameBgSprite;
    /// <summary>
    /// Entry 0 is the ad-count icon and entry 1 the coin icon on the purchase buttons.
    /// </summary>
    public Sprite[] gunBuySprite;
    /// <summary>
    /// Prompt shown by OnlineJinbBtn when an early ad gift is allowed; OKGetGift and CancleGetGift
    /// close it.
    /// </summary>
    public GameObject getGiftObj;

    /// <summary>
    /// Stays false until the first Update, so FirstOpenGame is reported once per instance.
    /// </summary>
    bool bGameInMainScene = false;
    /// <summary>
    /// Used only for InitCanAds; every other ad call in this class goes through
    /// TotalAdsSdkManager.Instance.
    /// </summary>
    public TotalAdsSdkManager adsSDKMgr;
    void Start()
    {
        // Saved data must be read before FreshData and the time checks below, since all of them
        // read DataMgr.
        DataMgr.getPtr().ReadAllData();
        FreshData();
        // Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds, the unit that
        // setLastOnlineAwardTime stores.
        lLoadStartTime = System.DateTime.Now.Ticks / 10000000L;
        // 14400 seconds is four hours. Example: an award 3600 s ago leaves 14400 - 3600 = 10800 s,
        // first shown as 3:0:0; an award more than four hours ago shows OPEN at once.
        if (lLoadStartTime - DataMgr.getPtr().getLastOnlineAwardTime() > 14400)
        {
            bNeedOnlineDaojishi = false;
            OnlineText.text = "OPEN";
        }
        else
        {
            StartOnlineDaojishi(14400 - (int)(lLoadStartTime - DataMgr.getPtr().getLastOnlineAwardTime()));
        }

        // Each panel starts hidden and is shown only by its button.
        taskUI.gameObject.SetActive(false);
        taskUI.InitUI(taskUI);
        achievementUI.gameObject.SetActive(false);
        achievementUI.InitUI(achievementUI);

        shopUI.gameObject.SetActive(false);
        setUI.gameObject.SetActive(false);
        mainGame.gameObject.SetActive(false);
        everydayLoginUI.gameObject.SetActive(false);
        // yyyyMMdd strings are fixed-width digits, so CompareTo orders them as dates; a positive
        // result means this is the first run on a later day than the last login.
        string timenow = System.DateTime.Now.ToString("yyyyMMdd");
        if (timenow.CompareTo(DataMgr.getPtr().getLastLoginTime()) > 0)
        {
            transform.root.GetComponent<SoundMgr>().PlayUIChange();

            //设置登录每天的奖励图标
            everydayLoginUI.gameObject.SetActive(true);
            System.Globalization.DateTimeFormatInfo myDateTimeFormat = new System.Globalization.DateTimeFormatInfo();
            myDateTimeFormat.ShortDatePattern = "yyyyMMdd";
            // Parsing both dates lets the gap be measured in whole days rather than by string.
            System.DateTime date1 = System.DateTime.ParseExact(timenow, myDateTimeFormat.ShortDatePattern, myDateTimeFormat);
            System.DateTime date2 = System.DateTime.ParseExact(DataMgr.getPtr().getLastLoginTime(), myDateTimeFormat.ShortDatePattern, myDateTimeFormat);
            System.TimeSpan sp = date1.Subtract(date2);
            int logday = 0;
            // Only a login on the very next day extends the streak, and the streak wraps after day
            // 15: a stored 15 gives 16, which resets to 1. A gap of two or more days restarts at
            // 1.
            if (sp.Days == 1)
            {
                logday = DataMgr.getPtr().getContinueDaysLogin() + 1;
                if (logday > 15)
                {
                    logday = 1;
                }
            }
            else
            {
                logday = 1;
            }

            // The day is passed zero-based, so streak day 1 becomes 0; the two flags say whether
            // guns 21 and 30 are already owned.
            everydayLoginUI.Init(DataMgr.getPtr().getJINBI(), logday - 1, DataMgr.getPtr().dataGun[21].getIsHave() == 1, DataMgr.getPtr().dataGun[30].getIsHave() == 1);
        }


        adsSDKMgr.InitCanAds();
    }
    /// <summary>
    /// Handles both purchase buttons; btnIndex 0 reads gunProBtn0's label and 1 reads gunProBtn1's.
    /// </summary>
    public void GunBuy(int btnIndex)
    {
        string name = gunPropBtnText0.text;
        if (btnIndex == 1)
        {
            name = gunPropBtnText1.text;
        }
        int curgun = posControl.GetCurIndexGun();
        // ChooseGun writes an ad button as count/needed, such as 1/3, and a coin button as a bare
        // price, so a slash marks the ad path.
        if (name.Contains("/"))//次数购买
        {
            // Requests rewarded video 5; no gun is granted in this method on this path.
            TotalAdsSdkManager.Instance.ShowRewardVideo(5);
        }
        else//金币购买
        {
            // With too few coins nothing happens. Example: 800 coins and a price of 500 leave 300
            // and mark the gun owned.
            if (DataMgr.getPtr().getJINBI() >= DataMgr.getPtr().gunBuyCoin[curgun])
            {
                DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI() - DataMgr.getPtr().gunBuyCoin[curgun]);
                DataMgr.getPtr().dataGun[curgun].setIsHave(1);
                TotalAdsSdkManager.Instance.umengSDK.BuyGun(curgun, BUYTYPE.COIN, DataMgr.getPtr().gunBuyCoin[curgun]);
                // Called without bNeedChooseGun, so only the labels and the task data are
                // refreshed.
                FreshData();
            }
        }
    }
    /// <summary>
    /// Redraws the name banner and the buttons for a gun index; only guns 2, 12 and 27 get a
    /// banner.
    /// </summary>
    public void ChooseGun(int gunType)
    {
        gunName.text = DataMgr.getPtr().dataGun[gunType].getName();
        gunNameBg.SetActive(true);
        if (gunType == 2)
        {
            gunNameBg.GetComponent<Image>().sprite = gunNameBgSprite[0];
        }
        else if (gunType == 12)
        {
            gunNameBg.GetComponent<Image>().sprite = gunNameBgSprite[1];
        }
        else if (gunType == 27)
        {
            gunNameBg.GetComponent<Image>().sprite = gunNameBgSprite[2];
        }
        else
        {
            gunNameBg.SetActive(false);
        }

        // Every button is hidden first, so nothing from the previously chosen gun stays visible.
        gunProBtn0.SetActive(false);
        gunProBtn1.SetActive(false);
        gunPlayBtn.SetActive(false);
        gunProBtn29.SetActive(false);
        gunProBtnIcon0.SetActive(false);
        gunProBtnIcon1.SetActive(false);
        if (DataMgr.getPtr().dataGun[gunType].getIsHave() == 1)
        {
            gunPlayBtn.SetActive(true);
        }
        else
        {
            // Guns 21 and 30 show only the separate gunProBtn29 instead of price buttons; Start's
            // login reward also checks whether these two are owned.
            if (gunType == 30 || gunType == 21)
            {
                gunProBtn29.SetActive(true);
            }
            else
            {//分为按钮上按钮下
                // ibtnNum counts filled slots: an ad price takes the upper slot, and a coin price
                // takes the next free one. Example: 3 ads and 500 coins give 1/3 on button 0 and
                // 500 on button 1; a coin price alone goes on button 0.
                int ibtnNum = 0;
                if (DataMgr.getPtr().gunBuyAds[gunType] > 0)
                {
                    ibtnNum++;
                    if (ibtnNum == 1)
                    {
                        gunProBtn0.SetActive(true);
                        // This slash is what GunBuy tests for.
                        gunPropBtnText0.text = DataMgr.getPtr().getrewardvideoCount() + "/" + DataMgr.getPtr().gunBuyAds[gunType];
                        gunProBtnIcon0.SetActive(true);
                        gunProBtnIcon0.GetComponent<Image>().sprite = gunBuySprite[0];
                    }
                    else if (ibtnNum == 2)
                    {
                        gunProBtn1.SetActive(true);
                        gunPropBtnText1.text = DataMgr.getPtr().getrewardvideoCount() + "/" + DataMgr.getPtr().gunBuyAds[gunType];
                        gunProBtnIcon1.SetActive(true);
                        gunProBtnIcon1.GetComponent<Image>().sprite = gunBuySprite[0];
                    }


                }

                if (ibtnNum < 2)
                {
                    if (DataMgr.getPtr().gunBuyCoin[gunType] > 0)
                    {
                        ibtnNum++;
                        if (ibtnNum == 1)
                        {
                            gunProBtn0.SetActive(true);
                            gunPropBtnText0.text = DataMgr.getPtr().gunBuyCoin[gunType].ToString();
                            gunProBtnIcon0.SetActive(true);
                            gunProBtnIcon0.GetComponent<Image>().sprite = gunBuySprite[1];
                        }
                        else if (ibtnNum == 2)
                        {
                            gunProBtn1.SetActive(true);
                            gunPropBtnText1.text = DataMgr.getPtr().gunBuyCoin[gunType].ToString();
                            gunProBtnIcon1.SetActive(true);
                            gunProBtnIcon1.GetComponent<Image>().sprite = gunBuySprite[1];
                        }
                    }
                }


            }
        }
    }
    /// <summary>
    /// Refreshes the coin and best-score labels; bNeedChooseGun also redraws the selected gun's
    /// buttons, and the task panel is rebuilt only while it is shown.
    /// </summary>
    public void FreshData(bool bNeedChooseGun = false)
    {
        readyJinbiText.text = DataMgr.getPtr().getJINBI().ToString();
        readyBestScoreText.text = DataMgr.getPtr().getMaxOneGameScore().ToString();
        if (bNeedChooseGun)
        {
            ChooseGun(posControl.GetCurIndexGun());
        }

        if (taskUI.gameObject.activeInHierarchy)
        {
            // One DataTask per gun: each of its three stats (best score, most shots, most
            // speed-ups) is passed three times, followed by whether the gun is owned.
            DataTask[] dataTask = new DataTask[DataMgr.MAX_GUN_COUNT];
            for (int index = 0; index < DataMgr.MAX_GUN_COUNT; index++)
            {
                dataTask[index] = new DataTask(index,
                       string.Empty,
                       DataMgr.getPtr().dataGun[index].getMaxGunScore(),
                      DataMgr.getPtr().dataGun[index].getMaxGunScore(),
                       DataMgr.getPtr().dataGun[index].getMaxGunScore(),
                       DataMgr.getPtr().dataGun[index].getMaxGunFireCount(),
                       DataMgr.getPtr().dataGun[index].getMaxGunFireCount(),
                       DataMgr.getPtr().dataGun[index].getMaxGunFireCount(),
                       DataMgr.getPtr().dataGun[index].getMaxGunCollideSpeedUp(),
                       DataMgr.getPtr().dataGun[index].getMaxGunCollideSpeedUp(),
                       DataMgr.getPtr().dataGun[index].getMaxGunCollideSpeedUp(),
                       DataMgr.getPtr().dataGun[index].getIsHave() == 1);
            }
            taskUI.Init(DataMgr.getPtr().getJINBI(), dataTask, DataMgr.getPtr().getBTaskGetAward());
        }
    }
    float fAchievementTime = 60.0f;//初始60.0是为了让开始游戏就直接判断一次
    void Update()
    {
        fAchievementTime += Time.deltaTime;
        // On the first frame 60 exceeds 10, so the count updates at once and then every ten
        // seconds.
        if (fAchievementTime > 10.0f)
        {
            fAchievementTime = 0;
            UpdateTaskCount();
        }


        // Runs only on the first frame.
        if (!bGameInMainScene)
        {
            bGameInMainScene = true;
            TotalAdsSdkManager.Instance.umengSDK.FirstOpenGame();
        }

        if (bNeedOnlineDaojishi)
        {
            fOnlineDaojishi += Time.deltaTime;
            // The label refreshes about five times a second; the whole elapsed chunk is
            // subtracted, so no time is lost between refreshes.
            if (fOnlineDaojishi > 0.2)
            {
                fTotalDaojishi -= fOnlineDaojishi;
                fOnlineDaojishi = 0;
                // Fields are not zero-padded: 3725 s shows as 1:2:5.
                int hour = ((int)fTotalDaojishi) / 3600;
                int mintues = ((int)fTotalDaojishi % 3600) / 60;
                int seconds = ((int)fTotalDaojishi) % 60;
                OnlineText.text = hour + ":" + mintues + ":" + seconds;
                // Once below zero the label becomes OPEN, which OnlineJinbBtn checks before
                // granting the gift.
                if (fTotalDaojishi < 0)
                {
                    bNeedOnlineDaojishi = false;
                    OnlineText.text = "OPEN";
                }
            }
        }
    }
    /// <summary>
    /// Builds the same per-gun data as FreshData, but only to set the finished-count label; the
    /// task panel itself is not reinitialised.
    /// </summary>
    public void UpdateTaskCount()
    {
        DataTask[] dataTask = new DataTask[DataMgr.MAX_GUN_COUNT];
        for (int index = 0; index < DataMgr.MAX_GUN_COUNT; index++)
        {
            dataTask[index] = new DataTask(index,
                   string.Empty,
                   DataMgr.getPtr().dataGun[index].getMaxGunScore(),
                  DataMgr.getPtr().dataGun[index].getMaxGunScore(),
                   DataMgr.getPtr().dataGun[index].getMaxGunScore(),
                   DataMgr.getPtr().dataGun[index].getMaxGunFireCount(),
                   DataMgr.getPtr().dataGun[index].getMaxGunFireCount(),
                   DataMgr.getPtr().dataGun[index].getMaxGunFireCount(),
                   DataMgr.getPtr().dataGun[index].getMaxGunCollideSpeedUp(),
                   DataMgr.getPtr().dataGun[index].getMaxGunCollideSpeedUp(),
                   DataMgr.getPtr().dataGun[index].getMaxGunCollideSpeedUp(),
                   DataMgr.getPtr().dataGun[index].getIsHave() == 1);
        }
        finishAchievementCountText.text = taskUI.GetFinishCount(dataTask).ToString();
    }
    /// <summary>
    /// Adds a fixed 50 coins and updates the label.
    /// </summary>
    public void AdsJinbBtnOK()
    {
        DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI() + 50);
        readyJinbiText.text = DataMgr.getPtr().getJINBI().ToString();
    }
    /// <summary>
    /// Allows at most three ad coin requests per calendar day. Example: the first tap of a new day
    /// stores the date and count 1, taps two and three raise it to 3, and a fourth shows nothing.
    /// The count rises before the video is requested. A stored date later than today blocks the ad.
    /// </summary>
    public void AdsJinbBtn()
    {
        bool bShowADS = false;
        string timenow = System.DateTime.Now.ToString("yyyyMMdd");
        int icompare = timenow.CompareTo(DataMgr.getPtr().getLastAdsCionTime());
        if (icompare > 0)//如果是新的日期
        {
            DataMgr.getPtr().setLastAdsCionTime(timenow);//设置为今天
            DataMgr.getPtr().setTodayAdsCionCount(1);
            bShowADS = true;
        }
        else if (icompare == 0)//如果是今天
        {
            if (DataMgr.getPtr().getTodayAdsCionCount() < 3)
            {
                bShowADS = true;
                DataMgr.getPtr().setTodayAdsCionCount(DataMgr.getPtr().getTodayAdsCionCount() + 1);
            }

        }
        if (bShowADS)//显示广告领金币
        {
            TotalAdsSdkManager.Instance.ShowRewardVideo(2);
        }
    }
    /// <summary>
    /// Grants the 100-coin gift: records now in seconds, restarts the four-hour countdown and adds
    /// one to the gift total that the open-gift achievements read.
    /// </summary>
    public void OnlineJinbBtnOK()
    {
        DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI() + 100);
        readyJinbiText.text = DataMgr.getPtr().getJINBI().ToString();
        //设置获得奖励时间
        DataMgr.getPtr().setLastOnlineAwardTime(System.DateTime.Now.Ticks / 10000000L);
        StartOnlineDaojishi(14400);
        DataMgr.getPtr().setAllGetOnlineAward(DataMgr.getPtr().getAllGetOnlineAward() + 1);
    }
    public void OKGetGift()
    {
        // Requests rewarded video 3, then closes the prompt.
        TotalAdsSdkManager.Instance.ShowRewardVideo(3);

        getGiftObj.SetActive(false);
    }
    public void CancleGetGift()
    {
        getGiftObj.SetActive(false);
    }
    /// <summary>
    /// Load time in whole seconds, captured once in Start.
    /// </summary>
    long lLoadStartTime = 0;
    /// <summary>
    /// When the countdown has finished, grants 100 coins directly with the same steps as
    /// OnlineJinbBtnOK; otherwise the player may ask for an ad gift early.
    /// </summary>
    public void OnlineJinbBtn()
    {
        if (OnlineText.text == "OPEN")
        {
            DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI() + 100);
            readyJinbiText.text = DataMgr.getPtr().getJINBI().ToString();
            //设置获得奖励时间
            DataMgr.getPtr().setLastOnlineAwardTime(System.DateTime.Now.Ticks / 10000000L);
            StartOnlineDaojishi(14400);
            DataMgr.getPtr().setAllGetOnlineAward(DataMgr.getPtr().getAllGetOnlineAward() + 1);
        }
        else
        {
            bool bShowADS = false;
            // The stored last-ad time must be a 14-character yyyyMMddHHmmss string: Substring
            // needs at least 8 characters and ParseExact throws FormatException on any other
            // format.
            string timenow = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            string timenowDay = timenow.Substring(0, 8);
            string lasttimenowDay = DataMgr.getPtr().getLastAdsOnlineTime().Substring(0, 8);
            System.Globalization.DateTimeFormatInfo myDateTimeFormat = new System.Globalization.DateTimeFormatInfo();
            myDateTimeFormat.ShortDatePattern = "yyyyMMddHHmmss";
            System.DateTime date1 = System.DateTime.ParseExact(timenow, myDateTimeFormat.ShortDatePattern, myDateTimeFormat);
            System.DateTime date2 = System.DateTime.ParseExact(DataMgr.getPtr().getLastAdsOnlineTime(), myDateTimeFormat.ShortDatePattern, myDateTimeFormat);
            System.TimeSpan sp = date1.Subtract(date2);
            // An early ad gift needs more than four hours since the last one, and at most three
            // per day. Example: last ad at 10:00, now 13:00 gives 10800 s, so nothing happens; at
            // 14:01 the gap passes and the daily count decides.
            if (sp.TotalSeconds > 14400)
            {
                int iComparetime = timenowDay.CompareTo(lasttimenowDay);
                if (iComparetime > 0)//如果是新的日期
                {
                    // A new day resets the count to 1 and stores the time.
                    DataMgr.getPtr().setLastAdsOnlineTime(timenow);//设置为今天
                    DataMgr.getPtr().setTodayAdsOnlineCount(1);
                    bShowADS = true;
                }
                else if (iComparetime == 0)//如果是今天
                {
                    if (DataMgr.getPtr().getTodayAdsOnlineCount() < 3)
                    {
                        DataMgr.getPtr().setLastAdsOnlineTime(timenow);//设置为今天
                        bShowADS = true;
                        DataMgr.getPtr().setTodayAdsOnlineCount(DataMgr.getPtr().getTodayAdsOnlineCount() + 1);
                    }

                }
                if (bShowADS)//显示广告领金币
                {
                    // Only the prompt is shown; the video is requested from OKGetGift.
                    getGiftObj.SetActive(true);
                }
            }

        }
    }

    /// <summary>
    /// Countdown state: whether it runs, the time since the last label refresh, and the seconds
    /// left.
    /// </summary>
    bool bNeedOnlineDaojishi = false;
    float fOnlineDaojishi = 0.0f;
    float fTotalDaojishi = 0.0f;
    /// <summary>
    /// Starts a countdown of the given seconds; zero or less only stops it and leaves the label
    /// unchanged.
    /// </summary>
    void StartOnlineDaojishi(int seconds)
    {
        if (seconds > 0)
        {
            fTotalDaojishi = seconds;
            fOnlineDaojishi = 0.0f;
            bNeedOnlineDaojishi = true;
        }
        else
        {
            bNeedOnlineDaojishi = false;
        }

    }

    /// <summary>
    /// Replaces this screen with the task panel; the finished count is refreshed before the panel
    /// is initialised.
    /// </summary>
    public void TaskBtn()
    {
        gameObject.SetActive(false);
        transform.root.GetComponent<SoundMgr>().PlayUIChange();
        DataTask[] dataTask = new DataTask[DataMgr.MAX_GUN_COUNT];
        taskUI.gameObject.SetActive(true);
        UpdateTaskCount();
        for (int index = 0; index < DataMgr.MAX_GUN_COUNT; index++)
        {
            dataTask[index] = new DataTask(index,
                   string.Empty,
                   DataMgr.getPtr().dataGun[index].getMaxGunScore(),
                  DataMgr.getPtr().dataGun[index].getMaxGunScore(),
                   DataMgr.getPtr().dataGun[index].getMaxGunScore(),
                   DataMgr.getPtr().dataGun[index].getMaxGunFireCount(),
                   DataMgr.getPtr().dataGun[index].getMaxGunFireCount(),
                   DataMgr.getPtr().dataGun[index].getMaxGunFireCount(),
                   DataMgr.getPtr().dataGun[index].getMaxGunCollideSpeedUp(),
                   DataMgr.getPtr().dataGun[index].getMaxGunCollideSpeedUp(),
                   DataMgr.getPtr().dataGun[index].getMaxGunCollideSpeedUp(),
                   DataMgr.getPtr().dataGun[index].getIsHave() == 1);
        }


        taskUI.Init(DataMgr.getPtr().getJINBI(), dataTask, DataMgr.getPtr().getBTaskGetAward());
        //显示插屏广告
        if (UnityEngine.Random.Range(0, 10) > 3)
        {
            // Random.Range with ints excludes 10, so only 4 to 9 pass: about 60% of openings show
            // interstitial 2.
            TotalAdsSdkManager.Instance.ShowInterstitial(2);
        }
    }
    /// <summary>
    /// Builds all 31 achievements from lifetime counters; each entry pairs an enum index and label
    /// with its current progress value, followed by 0, Level.LOW and false.
    /// </summary>
    public void AchievementBtn()
    {
        transform.root.GetComponent<SoundMgr>().PlayUIChange();
        achievementUI.gameObject.SetActive(true);

        DataAchievement[] dataAchievement = new DataAchievement[31];
        dataAchievement[(int)DataAchievement.Achievement.ac0] = new DataAchievement((int)DataAchievement.Achievement.ac0, "Hit 100 ft", DataMgr.getPtr().getMaxOneGameScore(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac1] = new DataAchievement((int)DataAchievement.Achievement.ac1, "Hit 250 ft", DataMgr.getPtr().getMaxOneGameScore(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac2] = new DataAchievement((int)DataAchievement.Achievement.ac2, "Hit 1000 ft", DataMgr.getPtr().getMaxOneGameScore(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac3] = new DataAchievement((int)DataAchievement.Achievement.ac3, "Shoot 500 times", DataMgr.getPtr().getAllFireCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac4] = new DataAchievement((int)DataAchievement.Achievement.ac4, "Shoot 2000 times", DataMgr.getPtr().getAllFireCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac5] = new DataAchievement((int)DataAchievement.Achievement.ac5, "Shoot 5000 times", DataMgr.getPtr().getAllFireCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac6] = new DataAchievement((int)DataAchievement.Achievement.ac6, "Play 10 games", DataMgr.getPtr().getAllGameCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac7] = new DataAchievement((int)DataAchievement.Achievement.ac7, "Play 20 games", DataMgr.getPtr().getAllGameCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac8] = new DataAchievement((int)DataAchievement.Achievement.ac8, "Play 40 games", DataMgr.getPtr().getAllGameCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac9] = new DataAchievement((int)DataAchievement.Achievement.ac9, "Fire 10 vertical shots", DataMgr.getPtr().getAllBestFireCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac10] = new DataAchievement((int)DataAchievement.Achievement.ac10, "Fire 100 vertical shots", DataMgr.getPtr().getAllBestFireCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac11] = new DataAchievement((int)DataAchievement.Achievement.ac11, "Fire 1000 vertical shots", DataMgr.getPtr().getAllBestFireCount(), 0, Level.LOW, false);
        // Entries 12 to 14 have a blank label but still carry the power-up count.
        dataAchievement[(int)DataAchievement.Achievement.ac12] = new DataAchievement((int)DataAchievement.Achievement.ac12, " ", DataMgr.getPtr().getAllGetPowerCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac13] = new DataAchievement((int)DataAchievement.Achievement.ac13, " ", DataMgr.getPtr().getAllGetPowerCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac14] = new DataAchievement((int)DataAchievement.Achievement.ac14, " ", DataMgr.getPtr().getAllGetPowerCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac15] = new DataAchievement((int)DataAchievement.Achievement.ac15, "Collect 1000 coins", DataMgr.getPtr().getAllGetCoinCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac16] = new DataAchievement((int)DataAchievement.Achievement.ac16, "Collect 5000 coins", DataMgr.getPtr().getAllGetCoinCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac17] = new DataAchievement((int)DataAchievement.Achievement.ac17, "Collect 10000 coins", DataMgr.getPtr().getAllGetCoinCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac18] = new DataAchievement((int)DataAchievement.Achievement.ac18, "Collect 50 coins in one game", DataMgr.getPtr().getOneGameGetCionCount50(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac19] = new DataAchievement((int)DataAchievement.Achievement.ac19, "Collect 100 coins in one game", DataMgr.getPtr().getOneGameGetCionCount100(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac20] = new DataAchievement((int)DataAchievement.Achievement.ac20, "Collect 200 coins in one game", DataMgr.getPtr().getOneGameGetCionCount200(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac21] = new DataAchievement((int)DataAchievement.Achievement.ac21, "open 15 gifts", DataMgr.getPtr().getAllGetOnlineAward(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac22] = new DataAchievement((int)DataAchievement.Achievement.ac22, "open 25 gifts", DataMgr.getPtr().getAllGetOnlineAward(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac23] = new DataAchievement((int)DataAchievement.Achievement.ac23, "open 50 gifts", DataMgr.getPtr().getAllGetOnlineAward(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac24] = new DataAchievement((int)DataAchievement.Achievement.ac24, "Play 3 days", DataMgr.getPtr().getContinueDaysGame(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac25] = new DataAchievement((int)DataAchievement.Achievement.ac25, "Play 7 days", DataMgr.getPtr().getContinueDaysGame(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac26] = new DataAchievement((int)DataAchievement.Achievement.ac26, "Play 15 days", DataMgr.getPtr().getContinueDaysGame(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac27] = new DataAchievement((int)DataAchievement.Achievement.ac27, "Hit booster 500 times", DataMgr.getPtr().getAllGetSpeedUpCount(), 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac28] = new DataAchievement((int)DataAchievement.Achievement.ac28, "Get weapon through daily gift", DataMgr.getPtr().getLoginGetGunCount(), 0, Level.LOW, false);


        // Counts owned guns over the whole dataGun array, and separately the owned ones flagged by
        // isbLimit, for the last two achievements.
        int getGunLimitCount = 0;
        int getGunCount = 0;
        for (int index = 0; index < DataMgr.getPtr().dataGun.Length; index++)
        {
            if (DataMgr.getPtr().dataGun[index].getIsHave() == 1)
            {
                if (DataMgr.getPtr().dataGun[index].isbLimit())
                {
                    getGunLimitCount++;
                }
                getGunCount++;
            }
        }
        dataAchievement[(int)DataAchievement.Achievement.ac29] = new DataAchievement((int)DataAchievement.Achievement.ac29, "Unlock all unique weapons", getGunLimitCount, 0, Level.LOW, false);
        dataAchievement[(int)DataAchievement.Achievement.ac30] = new DataAchievement((int)DataAchievement.Achievement.ac30, "Unlock all  weapons", getGunCount, 0, Level.LOW, false);

        achievementUI.Init(DataMgr.getPtr().getJINBI(), dataAchievement);
        // The ready screen is hidden only after the achievement panel is set up.
        gameObject.SetActive(false);


        //显示插屏广告
        if (UnityEngine.Random.Range(0, 10) > 3)
        {
            TotalAdsSdkManager.Instance.ShowInterstitial(2);
        }
    }
    /// <summary>
    /// Settings open over this screen, which stays active; Init reads the current sound and
    /// vibration state first.
    /// </summary>
    public void SetBtn()
    {
        transform.root.GetComponent<SoundMgr>().PlayUIChange();
        setUI.gameObject.SetActive(true);
        setUI.Init();

        //显示插屏广告
        if (UnityEngine.Random.Range(0, 10) > 3)
        {
            TotalAdsSdkManager.Instance.ShowInterstitial(2);
        }
    }
    /// <summary>
    /// Hides this screen and passes the shop the coin total, the selected gun and an owned flag per
    /// gun; the shop activates itself in Init.
    /// </summary>
    public void ShopBtn()
    {
        transform.root.GetComponent<SoundMgr>().PlayUIChange();
        gameObject.SetActive(false);
        bool[] bHave = new bool[DataMgr.MAX_GUN_COUNT];
        for (int index = 0; index < DataMgr.MAX_GUN_COUNT; index++)
        {
            bHave[index] = DataMgr.getPtr().dataGun[index].getIsHave() == 1;
        }
        shopUI.Init(DataMgr.getPtr().getJINBI(), posControl.GetCurIndexGun(), bHave);
    }
    /// <summary>
    /// An index of -1 (the default) plays with the gun selected in posControl; any other value goes
    /// to StartGame as it is. The banner is hidden before the game starts.
    /// </summary>
    public void PlayGameBtn(int index = -1)
    {
        gameObject.SetActive(false);
        transform.root.GetComponent<SoundMgr>().PlayStartGun();


        gameObject.SetActive(false);
        mainGame.gameObject.SetActive(true);
        TotalAdsSdkManager.Instance.ShowBanner(false);
        if (index == -1)
            mainGame.StartGame(posControl.GetCurIndexGun());
        else
            mainGame.StartGame(index);
    }
}
