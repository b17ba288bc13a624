/*
 * Drives an achievements screen of 31 cards. Awake sizes the scroll area, wires the popup's close
 * button and builds the 31 DataAchievement records. Init then copies in saved scores and calls
 * ResetCard on each record. ResetCard picks finished or pending sprites for the card whose index
 * equals the record's ID, sets its progress slider, and registers a click handler through
 * rigisterOnClick that fills and shows the shared popup. The arrays image, _button,
 * AchievementSlider, fremeImage and bgImage are indexed by ID for every card, so each needs at
 * least 31 entries, and Awake must run before Init because Init writes into _dataAchievement.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A single instance is published through the static Instance property, set by Awake and by InitUI.
/// </summary>
public class UIAchievement : MonoBehaviour
{

    ///成就界面的图片
    public Sprite[] imageFinish;
    /// <summary>
    /// Pending-state icons indexed by achievement ID like imageFinish; ResetCard shows entry ID
    /// when the card is neither unlocked nor at its threshold.
    /// </summary>
    public Sprite[] imageFinishNo;
    /// <summary>
    /// Frame sprites: entries 0, 1 and 2 are the finished tiers and entry 3 is the pending frame,
    /// so at least four entries are needed. Cards 0–26 use tier ID % 3 (for example ID 13 gives
    /// tier 1), card 27 uses tier 1 and cards 28–30 use tier 2.
    /// </summary>
    public Sprite[] fremeSprite;
    /// <summary>
    /// Background sprites laid out like fremeSprite, with 0–2 for finished tiers and 3 for pending;
    /// card 27 takes background 2 even though its frame is tier 1.
    /// </summary>
    public Sprite[] bgSprite;
    ///它的image变量名，按ID顺序排列

    ///使用的相对位置
    public Image[] image;

    ///它的rect变量名
    public Button[] _button;

    ///它的进度条进度变量名
    public Slider[] AchievementSlider;

    ///它的外框image变量名
    public Image[] fremeImage;

    ///它的背景颜色image变量名
    public Image[] bgImage;

    //金币
    public Text CoinText;

    ///弹出界面变量
    public GameObject _popUp;

    /// <summary>
    /// Receives a copy of the clicked card's current icon, so the popup shows whichever finished or
    /// pending art the card holds at click time.
    /// </summary>
    public Image _popUpImage;

    /// <summary>
    /// Popup frame, taken from fremeSprite's finished tiers even when the clicked card is still
    /// pending.
    /// </summary>
    public Image _popUpFreme;

    /// <summary>
    /// Popup background, chosen the same way as _popUpFreme but from bgSprite.
    /// </summary>
    public Image _popUpBg;

    /// <summary>
    /// Shows the achievement's Name, a line break, then score over threshold, for example "Hit 250
    /// ft" above "120/250".
    /// </summary>
    public Text _popUpText;

    /// <summary>
    /// Hides the popup; its single listener is installed in Awake.
    /// </summary>
    public Button _popUpButton;

    ///中途计算变量
    static UIAchievement _instance;

    /// <summary>
    /// Records shown on the cards, one per ID, built in Awake with score 0; Init overwrites only
    /// their Score. Click handlers keep references to these objects and read Score when clicked, so
    /// a later change to a record's Score shows in the popup on the next click.
    /// </summary>
    DataAchievement[] _dataAchievement;
    /// <summary>
    /// Second table of 31 records whose third constructor argument is the same number ResetCard
    /// uses as the threshold for that ID, for example 1000 for ID 2 and 25 for ID 19.
    /// </summary>
    DataAchievement[] _standardDataAchievement;

    /// <summary>
    /// Scroll area whose height Awake recomputes from the screen size; its localPosition.y also
    /// feeds the mask's height.
    /// </summary>
    public RectTransform rectScroolRectTrans;
    /// <summary>
    /// Mask over the scroll area, kept at the same height as rectScroolRectTrans by Awake.
    /// </summary>
    public RectTransform maskRectTrans;

    /// <summary>
    /// Length of both data tables. ResetCard and rigisterOnClick have cases only for IDs 0–30, so
    /// raising this also needs new switch cases and longer UI arrays.
    /// </summary>
    int _achievementCount = 31;

    /// <summary>
    /// Returns the object whose Awake or InitUI ran last; if several objects carry this component,
    /// each Awake overwrites the static field.
    /// </summary>
    public static UIAchievement Instance
    {
        get
        {
            if (_instance == null)
            {

                //假如某物或者某玩家需要引用UIManager实例，但由于这样或那样的使用方式而导致AwakeInit并没有执行
                //则你在调用Instance时候会如同以下代码抛出异常便于即时发现错误
                throw new System.Exception("UIAchievement没有实例化");
            }
            return _instance;
        }
    }

    /// <summary>
    /// Calls Awake directly, so all of its setup runs again: both data tables are rebuilt with zero
    /// scores and the close listener is replaced. Awake then sets _instance to this, so after the
    /// call Instance is the object InitUI was called on, not ui, whenever the two differ.
    /// </summary>
    public void InitUI(UIAchievement ui)
    {
        _instance = ui;
        Awake();
    }

    /// <summary>
    /// Runs automatically when the component first wakes and again on every InitUI call, so
    /// everything here must tolerate running more than once.
    /// </summary>
    void Awake()
    {

        // New height is Screen.height * 540 / Screen.width in integer arithmetic, so the fraction
        // is truncated, plus the scroll rect's local y; the width is kept. For example, on a
        // 1080×1920 portrait screen 1920 * 540 / 1080 = 960, and with a local y of -200 the height
        // becomes 760.
        rectScroolRectTrans.sizeDelta = new Vector2(rectScroolRectTrans.sizeDelta.x, Screen.height * 540 / Screen.width + rectScroolRectTrans.localPosition.y);
        // The mask gets the same value, using the scroll rect's offset rather than its own, so
        // both heights stay equal.
        maskRectTrans.sizeDelta = new Vector2(maskRectTrans.sizeDelta.x, Screen.height * 540 / Screen.width + rectScroolRectTrans.localPosition.y);
        // Overrides whatever InitUI stored just before calling Awake.
        _instance = this;
        // The popup's close button hides the popup and plays the UI sound. Old listeners are
        // cleared first, so InitUI running Awake again leaves a single one.
        _popUpButton.onClick.RemoveAllListeners();
        _popUpButton.onClick.AddListener(() =>
        {
            _popUp.SetActive(false);
            // SoundMgr is looked up on the hierarchy root at click time; if the root lacks it,
            // GetComponent yields null and this call throws.
            transform.root.GetComponent<SoundMgr>().PlayUIChange();
        });

        // Display records: ID, the name the popup shows, then zeros, Level.LOW and false for the
        // other fields. Position and ID must agree, because Init pairs scores by position while
        // ResetCard and the popup index UI arrays by ID.
        _dataAchievement = new DataAchievement[_achievementCount];
        _dataAchievement[0] = new DataAchievement(0, "Hit 100 ft", 0, 0, Level.LOW, false);
        _dataAchievement[1] = new DataAchievement(1, "Hit 250 ft", 0, 0, Level.LOW, false);
        _dataAchievement[2] = new DataAchievement(2, "Hit 1000 ft", 0, 0, Level.LOW, false);
        _dataAchievement[3] = new DataAchievement(3, "Shoot 500 times", 0, 0, Level.LOW, false);
        _dataAchievement[4] = new DataAchievement(4, "Shoot 2000 times", 0, 0, Level.LOW, false);
        _dataAchievement[5] = new DataAchievement(5, "Shoot 5000 times", 0, 0, Level.LOW, false);
        _dataAchievement[6] = new DataAchievement(6, "Play 10 games", 0, 0, Level.LOW, false);
        _dataAchievement[7] = new DataAchievement(7, "Play 20 games", 0, 0, Level.LOW, false);
        _dataAchievement[8] = new DataAchievement(8, "Play 40 games", 0, 0, Level.LOW, false);
        _dataAchievement[9] = new DataAchievement(9, "Fire 10 vertical shots", 0, 0, Level.LOW, false);
        _dataAchievement[10] = new DataAchievement(10, "Fire 100 vertical shots", 0, 0, Level.LOW, false);
        _dataAchievement[11] = new DataAchievement(11, "Fire 1000 vertical shots", 0, 0, Level.LOW, false);
        // IDs 12–14 carry a single space as name, so their popup's first line holds only that
        // space before the score line.
        _dataAchievement[12] = new DataAchievement(12, " ", 0, 0, Level.LOW, false);
        _dataAchievement[13] = new DataAchievement(13, " ", 0, 0, Level.LOW, false);
        _dataAchievement[14] = new DataAchievement(14, " ", 0, 0, Level.LOW, false);
        _dataAchievement[15] = new DataAchievement(15, "Collect 1000 coins", 0, 0, Level.LOW, false);
        _dataAchievement[16] = new DataAchievement(16, "Collect 5000 coins", 0, 0, Level.LOW, false);
        _dataAchievement[17] = new DataAchievement(17, "Collect 10000 coins", 0, 0, Level.LOW, false);
        _dataAchievement[18] = new DataAchievement(18, "Collect 50 coins in one game", 0, 0, Level.LOW, false);
        _dataAchievement[19] = new DataAchievement(19, "Collect 100 coins in one game", 0, 0, Level.LOW, false);
        _dataAchievement[20] = new DataAchievement(20, "Collect 200 coins in one game", 0, 0, Level.LOW, false);
        _dataAchievement[21] = new DataAchievement(21, "open 15 gifts", 0, 0, Level.LOW, false);
        _dataAchievement[22] = new DataAchievement(22, "open 25 gifts", 0, 0, Level.LOW, false);
        _dataAchievement[23] = new DataAchievement(23, "open 50 gifts", 0, 0, Level.LOW, false);
        _dataAchievement[24] = new DataAchievement(24, "Play 3 days", 0, 0, Level.LOW, false);
        _dataAchievement[25] = new DataAchievement(25, "Play 7 days", 0, 0, Level.LOW, false);
        _dataAchievement[26] = new DataAchievement(26, "Play 15 days", 0, 0, Level.LOW, false);
        _dataAchievement[27] = new DataAchievement(27, "Hit booster 500 times", 0, 0, Level.LOW, false);
        _dataAchievement[28] = new DataAchievement(28, "Get weapon through daily gift", 0, 0, Level.LOW, false);
        _dataAchievement[29] = new DataAchievement(29, "Unlock all unique weapons", 0, 0, Level.LOW, false);
        _dataAchievement[30] = new DataAchievement(30, "Unlock all  weapons", 0, 0, Level.LOW, false);

        // Same IDs with the target in third position. These targets are repeated as literals in
        // ResetCard's thresholds and slider factors and in the popup text, so changing one here
        // means changing those as well.
        _standardDataAchievement = new DataAchievement[_achievementCount];
        _standardDataAchievement[0] = new DataAchievement(0, "单关最高分", 100, 0, Level.LOW, false);
        _standardDataAchievement[1] = new DataAchievement(1, "单关最高分", 250, 0, Level.LOW, false);
        _standardDataAchievement[2] = new DataAchievement(2, "单关最高分", 1000, 0, Level.LOW, false);
        _standardDataAchievement[3] = new DataAchievement(3, "累计开枪次数", 500, 0, Level.LOW, false);
        _standardDataAchievement[4] = new DataAchievement(4, "累计开枪次数", 2000, 0, Level.LOW, false);
        _standardDataAchievement[5] = new DataAchievement(5, "累计开枪次数", 5000, 0, Level.LOW, false);
        _standardDataAchievement[6] = new DataAchievement(6, "累计玩游戏场数", 10, 0, Level.LOW, false);
        _standardDataAchievement[7] = new DataAchievement(7, "累计玩游戏场数", 20, 0, Level.LOW, false);
        _standardDataAchievement[8] = new DataAchievement(8, "累计玩游戏场数", 40, 0, Level.LOW, false);
        _standardDataAchievement[9] = new DataAchievement(9, "累计垂直开火次数", 10, 0, Level.LOW, false);
        _standardDataAchievement[10] = new DataAchievement(10, "累计垂直开火次数", 100, 0, Level.LOW, false);
        _standardDataAchievement[11] = new DataAchievement(11, "累计垂直开火次数", 1000, 0, Level.LOW, false);
        _standardDataAchievement[12] = new DataAchievement(12, "累计收集爱心数", 50, 0, Level.LOW, false);
        _standardDataAchievement[13] = new DataAchievement(13, "累计收集爱心数", 200, 0, Level.LOW, false);
        _standardDataAchievement[14] = new DataAchievement(14, "累计收集爱心数", 500, 0, Level.LOW, false);
        _standardDataAchievement[15] = new DataAchievement(15, "累计收集硬币数", 1000, 0, Level.LOW, false);
        _standardDataAchievement[16] = new DataAchievement(16, "累计收集硬币数", 5000, 0, Level.LOW, false);
        _standardDataAchievement[17] = new DataAchievement(17, "累计收集硬币数", 10000, 0, Level.LOW, false);
        _standardDataAchievement[18] = new DataAchievement(18, "单关收集硬币数达到50", 10, 0, Level.LOW, false);
        _standardDataAchievement[19] = new DataAchievement(19, "单关收集硬币数达到100", 25, 0, Level.LOW, false);
        _standardDataAchievement[20] = new DataAchievement(20, "单关收集硬币数达到200", 50, 0, Level.LOW, false);
        _standardDataAchievement[21] = new DataAchievement(21, "打开礼物次数", 15, 0, Level.LOW, false);
        _standardDataAchievement[22] = new DataAchievement(22, "打开礼物次数", 25, 0, Level.LOW, false);
        _standardDataAchievement[23] = new DataAchievement(23, "打开礼物次数", 50, 0, Level.LOW, false);
        _standardDataAchievement[24] = new DataAchievement(24, "连续玩游戏天数", 3, 0, Level.LOW, false);
        _standardDataAchievement[25] = new DataAchievement(25, "连续玩游戏天数", 7, 0, Level.LOW, false);
        _standardDataAchievement[26] = new DataAchievement(26, "连续玩游戏天数", 15, 0, Level.LOW, false);
        _standardDataAchievement[27] = new DataAchievement(27, "碰到加速器次数", 500, 0, Level.LOW, false);
        _standardDataAchievement[28] = new DataAchievement(28, "获得签到武器", 1, 0, Level.LOW, false);
        _standardDataAchievement[29] = new DataAchievement(29, "收集所有限定武器", 4, 0, Level.LOW, false);
        _standardDataAchievement[30] = new DataAchievement(30, "解锁所有武器", 33, 0, Level.LOW, false);

    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Returns to the previous screen: it re-enables the sibling named "readybg", hides this object
    /// and plays the UI sound. Transform.Find on the parent searches only the parent's direct
    /// children, so readybg must sit beside this object.
    /// </summary>
    public void CloseUI()
    {

        transform.parent.Find("readybg").gameObject.SetActive(true);
        gameObject.SetActive(false);
        transform.root.GetComponent<SoundMgr>().PlayUIChange();

        // Random.Range with int arguments excludes the upper bound, so it yields 0–9 and values
        // 4–9 pass: an interstitial is requested on about 6 closes out of 10.
        if (UnityEngine.Random.Range(0, 10) > 3)
        {
            TotalAdsSdkManager.Instance.ShowInterstitial(2);
        }
    }

    /// <summary>
    /// Call only after Awake. achievements is matched to the display records by array position, not
    /// by ID, and may hold at most 31 entries; a longer array throws IndexOutOfRangeException at
    /// index 31. Only Score is copied, and names and other fields keep the values built in Awake.
    /// </summary>
    public void Init(int coin, DataAchievement[] achievements)
    {
        // The coin total is shown as a plain integer with no grouping, for example 12500 becomes
        // "12500".
        CoinText.text = coin.ToString();

        for (int i = 0; i < achievements.Length; i++)
        {
            // Scores past the end of a shorter input array stay as they were, which is 0 right
            // after Awake.
            _dataAchievement[i].Score = achievements[i].Score;
        }

        // Refreshes every card. A null entry stops the method with return, which also skips the
        // resizing passes below; after Awake no entry is null.
        foreach (DataAchievement ach in _dataAchievement)
        {
            if (ach != null)
            {
                ResetCard(ach);

            }
            else
            { return; }
        }

        // Resizes each icon, frame and background to its sprite's pixel size once all sprites have
        // been swapped.
        foreach (Image b in image) { b.SetNativeSize(); }
        foreach (Image b in fremeImage) { b.SetNativeSize(); }
        foreach (Image b in bgImage) { b.SetNativeSize(); }
    }


   /// <summary>
   /// Updates the card at index achievement.ID. It registers the click handler, then compares Score
   /// with that ID's threshold. If Unlock is set or Score is at or above the threshold, the card
   /// gets the finished icon, a tier frame and background, and its slider is hidden. Otherwise it
   /// gets the pending icon, frame 3 and background 3, with the slider shown. In both cases the
   /// slider value is Score times 1/threshold. An ID outside 0–30 matches no case but still reaches
   /// rigisterOnClick and the resizing.
   /// </summary>
   public void ResetCard(DataAchievement achievement)
    {
           

        // Listeners are replaced on each call, so refreshing a card repeatedly still leaves one
        // click handler.
        rigisterOnClick(_button[achievement.ID], achievement);

        switch (achievement.ID)
        {
            // Threshold 100, factor 0.01: a Score of 40 sets the slider to 0.4. Unity's Slider
            // clamps its value to its range, so scores above 100 cannot push it past its maximum.
            case 0:
                {
                    // Unlock alone marks the card finished even when Score is below 100.
                    if (achievement.Unlock || achievement.Score >= 100)
                    {
                        AchievementSlider[0].gameObject.SetActive(false);
                        image[0].sprite = imageFinish[0];
                        fremeImage[0].sprite = fremeSprite[0];
                        bgImage[0].sprite = bgSprite[0];
                    }
                    else
                    {
                        image[0].sprite = imageFinishNo[0];
                        fremeImage[0].sprite = fremeSprite[3];
                        bgImage[0].sprite = bgSprite[3];
                        AchievementSlider[0].gameObject.SetActive(true);
                    }
                    // Set after the branch, so a finished card's hidden slider still holds the
                    // scaled value.
                    AchievementSlider[0].value = 0.01f * achievement.Score;
                }
                break;
            // Threshold 250, factor 0.004 = 1/250, so a Score of 125 gives 0.5; finished uses tier
            // 1 frame and background.
            case 1:
                {
                    if (achievement.Unlock || achievement.Score >= 250)
                    {
                        AchievementSlider[1].gameObject.SetActive(false);
                        image[1].sprite = imageFinish[1];
                        fremeImage[1].sprite = fremeSprite[1];
                        bgImage[1].sprite = bgSprite[1];
                    }
                    else
                    {
                        image[1].sprite = imageFinishNo[1];
                        fremeImage[1].sprite = fremeSprite[3];
                        bgImage[1].sprite = bgSprite[3];
                        AchievementSlider[1].gameObject.SetActive(true);
                    }
                    AchievementSlider[1].value = 0.004f * achievement.Score;
                }
                break;
            // Threshold 1000, factor 0.001, tier 2 when finished; a Score of 999 gives 0.999 and
            // the card stays pending.
            case 2:
                {
                    if (achievement.Unlock || achievement.Score >= 1000)
                    {
                        fremeImage[2].sprite = fremeSprite[2];
                        bgImage[2].sprite = bgSprite[2];
                        AchievementSlider[2].gameObject.SetActive(false);
                        image[2].sprite = imageFinish[2];
                    }
                    else
                    {
                        image[2].sprite = imageFinishNo[2];
                        fremeImage[2].sprite = fremeSprite[3];
                        bgImage[2].sprite = bgSprite[3];
                        AchievementSlider[2].gameObject.SetActive(true);
                    }
                    AchievementSlider[2].value = 0.001f * achievement.Score;
                }
                break;
            // Cases 3–5 repeat the tier 0, 1, 2 pattern of cases 0–2 with thresholds 500, 2000 and
            // 5000; here 0.002 × 250 = 0.5.
            case 3:
                {
                    if (achievement.Unlock || achievement.Score >= 500)
                    {
                        AchievementSlider[3].gameObject.SetActive(false);
                        image[3].sprite = imageFinish[3];
                        bgImage[3].sprite = bgSprite[0];
                        fremeImage[3].sprite = fremeSprite[0];
                    }
                    else
                    {
                        image[3].sprite = imageFinishNo[3];
                        fremeImage[3].sprite = fremeSprite[3];
                        bgImage[3].sprite = bgSprite[3];
                        AchievementSlider[3].gameObject.SetActive(true);
                    }
                    AchievementSlider[3].value = 0.002f * achievement.Score;
                }
                break;
            // 0.0005 = 1/2000, so a Score of 1500 gives 0.75.
            case 4:
                {
                    if (achievement.Unlock || achievement.Score >= 2000)
                    {
                        AchievementSlider[4].gameObject.SetActive(false);
                        image[4].sprite = imageFinish[4];
                        fremeImage[4].sprite = fremeSprite[1];
                        bgImage[4].sprite = bgSprite[1];
                    }
                    else
                    {
                        image[4].sprite = imageFinishNo[4];
                        fremeImage[4].sprite = fremeSprite[3];
                        bgImage[4].sprite = bgSprite[3];
                        AchievementSlider[4].gameObject.SetActive(true);
                    }
                    AchievementSlider[4].value = 0.0005f * achievement.Score;
                }
                break;
            // 0.0002 = 1/5000, so a Score of 1000 gives 0.2.
            case 5:
                {
                    if (achievement.Unlock || achievement.Score >= 5000)
                    {
                        AchievementSlider[5].gameObject.SetActive(false);
                        image[5].sprite = imageFinish[5];
                        fremeImage[5].sprite = fremeSprite[2];
                        bgImage[5].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[5].sprite = imageFinishNo[5];
                        fremeImage[5].sprite = fremeSprite[3];
                        bgImage[5].sprite = bgSprite[3];
                        AchievementSlider[5].gameObject.SetActive(true);
                    }
                    AchievementSlider[5].value = 0.0002f * achievement.Score;
                }
                break;
            // Threshold 10 with factor 0.1, so a Score of 7 gives 0.7; tier 0 when finished.
            case 6:
                {
                    if (achievement.Unlock || achievement.Score >= 10)
                    {
                        AchievementSlider[6].gameObject.SetActive(false);
                        image[6].sprite = imageFinish[6];
                        bgImage[6].sprite = bgSprite[0];
                        fremeImage[6].sprite = fremeSprite[0];
                    }
                    else
                    {
                        image[6].sprite = imageFinishNo[6];
                        fremeImage[6].sprite = fremeSprite[3];
                        bgImage[6].sprite = bgSprite[3];
                        AchievementSlider[6].gameObject.SetActive(true);
                    }
                    AchievementSlider[6].value = 0.1f * achievement.Score;
                }
                break;
            // 0.05 = 1/20, so a Score of 15 gives 0.75.
            case 7:
                {
                    if (achievement.Unlock || achievement.Score >= 20)
                    {
                        AchievementSlider[7].gameObject.SetActive(false);
                        image[7].sprite = imageFinish[7];
                        fremeImage[7].sprite = fremeSprite[1];
                        bgImage[7].sprite = bgSprite[1];
                    }
                    else
                    {
                        image[7].sprite = imageFinishNo[7];
                        fremeImage[7].sprite = fremeSprite[3];
                        bgImage[7].sprite = bgSprite[3];
                        AchievementSlider[7].gameObject.SetActive(true);
                    }
                    AchievementSlider[7].value = 0.05f * achievement.Score;
                }
                break;
            // 0.025 = 1/40, so a Score of 10 gives 0.25; tier 2 when finished.
            case 8:
                {
                    if (achievement.Unlock || achievement.Score >= 40)
                    {
                        AchievementSlider[8].gameObject.SetActive(false);
                        image[8].sprite = imageFinish[8];
                        fremeImage[8].sprite = fremeSprite[2];
                        bgImage[8].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[8].sprite = imageFinishNo[8];
                        fremeImage[8].sprite = fremeSprite[3];
                        bgImage[8].sprite = bgSprite[3];
                        AchievementSlider[8].gameObject.SetActive(true);
                    }
                    AchievementSlider[8].value = 0.025f * achievement.Score;
                }
                break;
            // Same threshold and factor as case 6, tier 0 when finished.
            case 9:
                {
                    if (achievement.Unlock || achievement.Score >= 10)
                    {
                        AchievementSlider[9].gameObject.SetActive(false);
                        image[9].sprite = imageFinish[9];
                        bgImage[9].sprite = bgSprite[0];
                        fremeImage[9].sprite = fremeSprite[0];
                    }
                    else
                    {
                        image[9].sprite = imageFinishNo[9];
                        fremeImage[9].sprite = fremeSprite[3];
                        bgImage[9].sprite = bgSprite[3];
                        AchievementSlider[9].gameObject.SetActive(true);
                    }
                    AchievementSlider[9].value = 0.1f * achievement.Score;
                }
                break;
            // Threshold 100, factor 0.01, tier 1 when finished.
            case 10:
                {
                    if (achievement.Unlock || achievement.Score >= 100)
                    {
                        AchievementSlider[10].gameObject.SetActive(false);
                        image[10].sprite = imageFinish[10];
                        fremeImage[10].sprite = fremeSprite[1];
                        bgImage[10].sprite = bgSprite[1];
                    }
                    else
                    {
                        image[10].sprite = imageFinishNo[10];
                        fremeImage[10].sprite = fremeSprite[3];
                        bgImage[10].sprite = bgSprite[3];
                        AchievementSlider[10].gameObject.SetActive(true);
                    }
                    AchievementSlider[10].value = 0.01f * achievement.Score;
                }
                break;
            // Threshold 1000, factor 0.001, tier 2 when finished.
            case 11:
                {
                    if (achievement.Unlock || achievement.Score >= 1000)
                    {
                        AchievementSlider[11].gameObject.SetActive(false);
                        image[11].sprite = imageFinish[11];
                        fremeImage[11].sprite = fremeSprite[2];
                        bgImage[11].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[11].sprite = imageFinishNo[11];
                        fremeImage[11].sprite = fremeSprite[3];
                        bgImage[11].sprite = bgSprite[3];
                        AchievementSlider[11].gameObject.SetActive(true);
                    }
                    AchievementSlider[11].value = 0.001f * achievement.Score;
                }
                break;
                // 0.02 = 1/50, so a Score of 25 gives 0.5.
                case 12:
                {
                    if (achievement.Unlock || achievement.Score >= 50)
                    {
                        AchievementSlider[12].gameObject.SetActive(false);
                        image[12].sprite = imageFinish[12];
                        bgImage[12].sprite = bgSprite[0];
                        fremeImage[12].sprite = fremeSprite[0];
                    }
                    else
                    {
                        image[12].sprite = imageFinishNo[12];
                        fremeImage[12].sprite = fremeSprite[3];
                        bgImage[12].sprite = bgSprite[3];
                        AchievementSlider[12].gameObject.SetActive(true);
                    }
                    AchievementSlider[12].value = 0.02f * achievement.Score;
                }
                break;
            // 0.005 = 1/200, so a Score of 100 gives 0.5.
            case 13:
                {
                    if (achievement.Unlock || achievement.Score >= 200)
                    {
                        AchievementSlider[13].gameObject.SetActive(false);
                        image[13].sprite = imageFinish[13];
                        fremeImage[13].sprite = fremeSprite[1];
                        bgImage[13].sprite = bgSprite[1];
                    }
                    else
                    {
                        image[13].sprite = imageFinishNo[13];
                        fremeImage[13].sprite = fremeSprite[3];
                        bgImage[13].sprite = bgSprite[3];
                        AchievementSlider[13].gameObject.SetActive(true);
                    }
                    AchievementSlider[13].value = 0.005f * achievement.Score;
                }
                break;
            // 0.002 = 1/500, so a Score of 250 gives 0.5; tier 2 when finished.
            case 14:
                {
                    if (achievement.Unlock || achievement.Score >= 500)
                    {
                        AchievementSlider[14].gameObject.SetActive(false);
                        image[14].sprite = imageFinish[14];
                        fremeImage[14].sprite = fremeSprite[2];
                        bgImage[14].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[14].sprite = imageFinishNo[14];
                        fremeImage[14].sprite = fremeSprite[3];
                        bgImage[14].sprite = bgSprite[3];
                        AchievementSlider[14].gameObject.SetActive(true);
                    }
                    AchievementSlider[14].value = 0.002f * achievement.Score;
                }
                break;
            // Threshold 1000 with factor 0.001, tier 0 when finished.
            case 15:
                {
                    if (achievement.Unlock || achievement.Score >= 1000)
                    {
                        AchievementSlider[15].gameObject.SetActive(false);
                        image[15].sprite = imageFinish[15];
                        bgImage[15].sprite = bgSprite[0];
                        fremeImage[15].sprite = fremeSprite[0];
                    }
                    else
                    {
                        image[15].sprite = imageFinishNo[15];
                        fremeImage[15].sprite = fremeSprite[3];
                        bgImage[15].sprite = bgSprite[3];
                        AchievementSlider[15].gameObject.SetActive(true);
                    }
                    AchievementSlider[15].value = 0.001f * achievement.Score;
                }
                break;
            // 0.0002 = 1/5000, so a Score of 2500 gives 0.5.
            case 16:
                {
                    if (achievement.Unlock || achievement.Score >= 5000)
                    {
                        AchievementSlider[16].gameObject.SetActive(false);
                        image[16].sprite = imageFinish[16];
                        fremeImage[16].sprite = fremeSprite[1];
                        bgImage[16].sprite = bgSprite[1];
                    }
                    else
                    {
                        image[16].sprite = imageFinishNo[16];
                        fremeImage[16].sprite = fremeSprite[3];
                        bgImage[16].sprite = bgSprite[3];
                        AchievementSlider[16].gameObject.SetActive(true);
                    }
                    AchievementSlider[16].value = 0.0002f * achievement.Score;
                }
                break;
            // 0.0001 = 1/10000, so a Score of 2500 gives 0.25.
            case 17:
                {
                    if (achievement.Unlock || achievement.Score >= 10000)
                    {
                        AchievementSlider[17].gameObject.SetActive(false);
                        image[17].sprite = imageFinish[17];
                        fremeImage[17].sprite = fremeSprite[2];
                        bgImage[17].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[17].sprite = imageFinishNo[17];
                        fremeImage[17].sprite = fremeSprite[3];
                        bgImage[17].sprite = bgSprite[3];
                        AchievementSlider[17].gameObject.SetActive(true);
                    }
                    AchievementSlider[17].value = 0.0001f * achievement.Score;
                }
                break;
            // Threshold 10, factor 0.1, tier 0 when finished.
            case 18:
                {
                    if (achievement.Unlock || achievement.Score >= 10)
                    {
                        AchievementSlider[18].gameObject.SetActive(false);
                        image[18].sprite = imageFinish[18];
                        bgImage[18].sprite = bgSprite[0];
                        fremeImage[18].sprite = fremeSprite[0];
                    }
                    else
                    {
                        image[18].sprite = imageFinishNo[18];
                        fremeImage[18].sprite = fremeSprite[3];
                        bgImage[18].sprite = bgSprite[3];
                        AchievementSlider[18].gameObject.SetActive(true);
                    }
                    AchievementSlider[18].value = 0.1f * achievement.Score;
                }
                break;
            // 0.04 = 1/25, so a Score of 10 gives 0.4.
            case 19:
                {
                    if (achievement.Unlock || achievement.Score >= 25)
                    {
                        AchievementSlider[19].gameObject.SetActive(false);
                        image[19].sprite = imageFinish[19];
                        fremeImage[19].sprite = fremeSprite[1];
                        bgImage[19].sprite = bgSprite[1];
                    }
                    else
                    {
                        image[19].sprite = imageFinishNo[19];
                        fremeImage[19].sprite = fremeSprite[3];
                        bgImage[19].sprite = bgSprite[3];
                        AchievementSlider[19].gameObject.SetActive(true);
                    }
                    AchievementSlider[19].value = 0.04f * achievement.Score;
                }
                break;
            // 0.02 = 1/50, so a Score of 20 gives 0.4; tier 2 when finished.
            case 20:
                {
                    if (achievement.Unlock || achievement.Score >= 50)
                    {
                        AchievementSlider[20].gameObject.SetActive(false);
                        image[20].sprite = imageFinish[20];
                        fremeImage[20].sprite = fremeSprite[2];
                        bgImage[20].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[20].sprite = imageFinishNo[20];
                        fremeImage[20].sprite = fremeSprite[3];
                        bgImage[20].sprite = bgSprite[3];
                        AchievementSlider[20].gameObject.SetActive(true);
                    }
                    AchievementSlider[20].value = 0.02f * achievement.Score;
                }
                break;
            // 0.06666667 is 1/15 as a float literal, so a Score of 6 gives about 0.4.
            case 21:
                {
                    if (achievement.Unlock || achievement.Score >= 15)
                    {
                        AchievementSlider[21].gameObject.SetActive(false);
                        image[21].sprite = imageFinish[21];
                        bgImage[21].sprite = bgSprite[0];
                        fremeImage[21].sprite = fremeSprite[0];
                    }
                    else
                    {
                        image[21].sprite = imageFinishNo[21];
                        fremeImage[21].sprite = fremeSprite[3];
                        bgImage[21].sprite = bgSprite[3];
                        AchievementSlider[21].gameObject.SetActive(true);
                    }
                    AchievementSlider[21].value = 0.06666667f * achievement.Score;
                }
                break;
            // 0.04 = 1/25, tier 1 when finished.
            case 22:
                {
                    if (achievement.Unlock || achievement.Score >= 25)
                    {
                        AchievementSlider[22].gameObject.SetActive(false);
                        image[22].sprite = imageFinish[22];
                        fremeImage[22].sprite = fremeSprite[1];
                        bgImage[22].sprite = bgSprite[1];
                    }
                    else
                    {
                        image[22].sprite = imageFinishNo[22];
                        fremeImage[22].sprite = fremeSprite[3];
                        bgImage[22].sprite = bgSprite[3];
                        AchievementSlider[22].gameObject.SetActive(true);
                    }
                    AchievementSlider[22].value = 0.04f * achievement.Score;
                }
                break;
            // 0.02 = 1/50, tier 2 when finished.
            case 23:
                {
                    if (achievement.Unlock || achievement.Score >= 50)
                    {
                        AchievementSlider[23].gameObject.SetActive(false);
                        image[23].sprite = imageFinish[23];
                        fremeImage[23].sprite = fremeSprite[2];
                        bgImage[23].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[23].sprite = imageFinishNo[23];
                        fremeImage[23].sprite = fremeSprite[3];
                        bgImage[23].sprite = bgSprite[3];
                        AchievementSlider[23].gameObject.SetActive(true);
                    }
                    AchievementSlider[23].value = 0.02f * achievement.Score;
                }
                break;
            // 0.33333334 is about 1/3, so a Score of 2 gives about 0.67.
            case 24:
                {
                    if (achievement.Unlock || achievement.Score >= 3)
                    {
                        AchievementSlider[24].gameObject.SetActive(false);
                        image[24].sprite = imageFinish[24];
                        bgImage[24].sprite = bgSprite[0];
                        fremeImage[24].sprite = fremeSprite[0];
                    }
                    else
                    {
                        image[24].sprite = imageFinishNo[24];
                        fremeImage[24].sprite = fremeSprite[3];
                        bgImage[24].sprite = bgSprite[3];
                        AchievementSlider[24].gameObject.SetActive(true);
                    }
                    AchievementSlider[24].value = 0.33333334f * achievement.Score;
                }
                break;
            // 0.14285715 is about 1/7, so a Score of 5 gives about 0.71.
            case 25:
                {
                    if (achievement.Unlock || achievement.Score >= 7)
                    {
                        AchievementSlider[25].gameObject.SetActive(false);
                        image[25].sprite = imageFinish[25];
                        fremeImage[25].sprite = fremeSprite[1];
                        bgImage[25].sprite = bgSprite[1];
                    }
                    else
                    {
                        image[25].sprite = imageFinishNo[25];
                        fremeImage[25].sprite = fremeSprite[3];
                        bgImage[25].sprite = bgSprite[3];
                        AchievementSlider[25].gameObject.SetActive(true);
                    }
                    AchievementSlider[25].value = 0.14285715f * achievement.Score;
                }
                break;
            // Same 1/15 factor as case 21, with a tier 2 finish.
            case 26:
                {
                    if (achievement.Unlock || achievement.Score >= 15)
                    {
                        AchievementSlider[26].gameObject.SetActive(false);
                        image[26].sprite = imageFinish[26];
                        fremeImage[26].sprite = fremeSprite[2];
                        bgImage[26].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[26].sprite = imageFinishNo[26];
                        fremeImage[26].sprite = fremeSprite[3];
                        bgImage[26].sprite = bgSprite[3];
                        AchievementSlider[26].gameObject.SetActive(true);
                    }
                    AchievementSlider[26].value = 0.06666667f * achievement.Score;
                }
                break;
            // This case does not follow the ID % 3 pattern: a finished card takes frame tier 1
            // with background tier 2, and rigisterOnClick repeats this pairing for the popup.
            case 27:
                {
                    if (achievement.Unlock || achievement.Score >= 500)
                    {
                        AchievementSlider[27].gameObject.SetActive(false);
                        image[27].sprite = imageFinish[27];
                        fremeImage[27].sprite = fremeSprite[1];
                        bgImage[27].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[27].sprite = imageFinishNo[27];
                        fremeImage[27].sprite = fremeSprite[3];
                        bgImage[27].sprite = bgSprite[3];
                        AchievementSlider[27].gameObject.SetActive(true);
                    }
                    AchievementSlider[27].value = 0.002f * achievement.Score;
                }
                break;
            // Threshold 1 with factor 1, so the slider reads 0 until the first point, which also
            // finishes the card.
            case 28:
                {
                    if (achievement.Unlock || achievement.Score >= 1)
                    {
                        AchievementSlider[28].gameObject.SetActive(false);
                        image[28].sprite = imageFinish[28];
                        fremeImage[28].sprite = fremeSprite[2];
                        bgImage[28].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[28].sprite = imageFinishNo[28];
                        fremeImage[28].sprite = fremeSprite[3];
                        bgImage[28].sprite = bgSprite[3];
                        AchievementSlider[28].gameObject.SetActive(true);
                    }
                    AchievementSlider[28].value = 1f * achievement.Score;
                }
                break;
            // 0.25 = 1/4, so a Score of 3 gives 0.75; tier 2 when finished.
            case 29:
                {
                    if (achievement.Unlock || achievement.Score >= 4)
                    {
                        AchievementSlider[29].gameObject.SetActive(false);
                        image[29].sprite = imageFinish[29];
                        fremeImage[29].sprite = fremeSprite[2];
                        bgImage[29].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[29].sprite = imageFinishNo[29];
                        fremeImage[29].sprite = fremeSprite[3];
                        bgImage[29].sprite = bgSprite[3];
                        AchievementSlider[29].gameObject.SetActive(true);
                    }
                    AchievementSlider[29].value = 0.25f * achievement.Score;
                }
                break;
            // 0.030303031 is about 1/33, so a Score of 11 gives about 0.33.
            case 30:
                {
                    if (achievement.Unlock || achievement.Score >= 33)
                    {
                        AchievementSlider[30].gameObject.SetActive(false);
                        image[30].sprite = imageFinish[30];
                        fremeImage[30].sprite = fremeSprite[2];
                        bgImage[30].sprite = bgSprite[2];
                    }
                    else
                    {
                        image[30].sprite = imageFinishNo[30];
                        fremeImage[30].sprite = fremeSprite[3];
                        bgImage[30].sprite = bgSprite[3];
                        AchievementSlider[30].gameObject.SetActive(true);
                    }
                    AchievementSlider[30].value = 0.030303031f * achievement.Score;
                }
                break;
        }

        // Resizes every card's images, not only this one's, so a single ResetCard call also leaves
        // the other cards at their sprites' native sizes.
        foreach (Image b in image){b.SetNativeSize();}
        foreach (Image b in fremeImage) { b.SetNativeSize(); }
        foreach (Image b in bgImage) { b.SetNativeSize(); }
    }

    /// <summary>
    /// Replaces btn's listeners with one that fills and shows the shared popup. The closure keeps
    /// the achievement object and reads its ID and Score when clicked, so the text reflects the
    /// score at that moment, while the icon is copied from the card's image, which holds whatever
    /// ResetCard last set.
    /// </summary>
    void rigisterOnClick(Button btn, DataAchievement achievement)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            _popUp.SetActive(true);
            // Same root SoundMgr lookup as the close button, done on each click.
            transform.root.GetComponent<SoundMgr>().PlayUIChange();

            // Copies the card's current sprite, finished or pending, so the popup matches the
            // card.
            _popUpImage.sprite = image[achievement.ID].sprite;
            // IDs 0–26 get tier ID % 3 for frame and background, for example ID 14 gives tier 2,
            // even when the card is pending. IDs 27–30 skip this line and get their sprites inside
            // their cases.
            if (achievement.ID < 27) { _popUpFreme.sprite = fremeSprite[achievement.ID % 3]; _popUpBg.sprite = bgSprite[achievement.ID % 3]; }
            // Each case writes Name, a newline, then Score over that ID's threshold. The divisor
            // is literal text and must match the number ResetCard tests. An ID outside 0–30
            // matches no case and leaves the popup text from the previous click.
            switch (achievement.ID)
            {
                case 0:
                    // For example, a Score of 37 gives "Hit 100 ft" on the first line and "37/100"
                    // on the second.
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/100", achievement.Score);
                    break;
                case 1:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/250", achievement.Score);
                    break;
                case 2:
                    // Score is printed as is, not capped, so a finished card can read for example
                    // "1200/1000".
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/1000", achievement.Score);
                    break;
                case 3:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/500", achievement.Score);
                    break;
                case 4:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/2000", achievement.Score);
                    break;
                case 5:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/5000", achievement.Score);
                    break;
                case 6:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/10", achievement.Score);
                    break;
                case 7:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/20", achievement.Score);
                    break;
                case 8:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/40", achievement.Score);
                    break;
                case 9:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/10", achievement.Score);
                    break;
                case 10:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/100", achievement.Score);
                    break;
                case 11:
                    // Same divisor as ID 2, matching ResetCard's threshold for ID 11.
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/1000", achievement.Score);
                    break;
                case 12:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/50", achievement.Score);
                    break;
                case 13:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/200", achievement.Score);
                    break;
                case 14:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/500", achievement.Score);
                    break;
                case 15:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/1000", achievement.Score);
                    break;
                case 16:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/5000", achievement.Score);
                    break;
                case 17:
                    // The largest threshold: the popup may read for example "2500/10000" while the
                    // slider sits at 0.25.
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/10000", achievement.Score);
                    break;
                case 18:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/10", achievement.Score);
                    break;
                case 19:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/25", achievement.Score);
                    break;
                case 20:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/50", achievement.Score);
                    break;
                case 21:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/15", achievement.Score);
                    break;
                case 22:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/25", achievement.Score);
                    break;
                case 23:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/50", achievement.Score);
                    break;
                case 24:
                    // Divisor 3 for ID 24, matching its threshold in ResetCard.
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/3", achievement.Score);
                    break;
                case 25:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/7", achievement.Score);
                    break;
                case 26:
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/15", achievement.Score);
                    break;
                case 27:
                    // Frame tier 1 with background tier 2, the same pair ResetCard gives card 27
                    // when finished.
                    _popUpFreme.sprite = fremeSprite[1];
                    _popUpBg.sprite = bgSprite[2];
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/500", achievement.Score);
                    break;
                case 28:
                    // IDs 28–30 all use tier 2 for frame and background, matching their finished
                    // cards.
                    _popUpFreme.sprite = fremeSprite[2];
                    _popUpBg.sprite = bgSprite[2];
                    // Divisor 1, so the popup reads "0/1" before the first point.
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/1", achievement.Score);
                    break;
                case 29:
                    _popUpFreme.sprite = fremeSprite[2];
                    _popUpBg.sprite = bgSprite[2];
                    // Divisor 4 matches ResetCard's threshold and its 0.25 factor for ID 29.
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/4", achievement.Score);
                    break;
                case 30:
                    _popUpFreme.sprite = fremeSprite[2];
                    _popUpBg.sprite = bgSprite[2];
                    // Divisor 33 matches ResetCard's threshold and its 1/33 factor for ID 30.
                    _popUpText.text = achievement.Name + "\n" + String.Format("{0}/33", achievement.Score);
                    break;
            }
        });
    }
}
