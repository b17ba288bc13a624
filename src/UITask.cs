using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Task screen: three challenges per weapon (height, shots, boosters), each with low, middle and
/// high targets in StandardTask and a coin reward per challenge in awardJinbi, indexed weapon*3 +
/// challenge.
/// </summary>
public class UITask : MonoBehaviour
{
    public Text coinCount;
    public GunTaskCard[] taskCards;

    ///弹出界面变量
    public GameObject PopUp;
    public Image[] PopUpStarImage;
    public Text PopUpTitleText;
    public Text PopUpDescription;
    public Button PopUpButton;

    public DataTask[] StandardTask;
    public int[] awardJinbi;

    static UITask _instance;

    public static UITask Instance
    {
        get
        {
            if (_instance == null)
            {
                throw new System.Exception("UITask没有实例化");
            }
            return _instance;
        }
    }

    /// <summary>
    /// Registers the instance and builds the tables without waiting for Awake.
    /// </summary>
    public void InitUI(UITask ui)
    {
        _instance = ui;
        Awake();
    }

    void Awake()
    {
        _instance = this;
        // Targets grow with the weapon number: weapon 0 asks 50/100/200 m, 20/50/100 shots and
        // 3/6/10 boosters.
        StandardTask = new DataTask[DataMgr.MAX_GUN_COUNT];
        awardJinbi = new int[DataMgr.MAX_GUN_COUNT * 3];
        for (int index = 0; index < DataMgr.MAX_GUN_COUNT; index++)
        {
            StandardTask[index] = new DataTask(index, string.Empty,
                50 + index * 5, 100 + index * 10, 200 + index * 20,
                20 + index, 50 + index * 2, 100 + index * 4,
                3 + index / 10, 6 + index / 5, 10 + index / 3);
            awardJinbi[index * 3 + 0] = 50 + index * 10;
            awardJinbi[index * 3 + 1] = 50 + index * 10;
            awardJinbi[index * 3 + 2] = 100 + index * 10;
        }
    }

    public void CloseUI()
    {
        transform.parent.Find("readybg").gameObject.SetActive(true);
        transform.parent.Find("readybg").GetComponent<UIReady>().FreshData(false);
        gameObject.SetActive(false);
        transform.root.GetComponent<SoundMgr>().PlayUIChange();

        if (Random.Range(0, 10) > 3)
        {
            TotalAdsSdkManager.Instance.ShowInterstitial(2);
        }
    }

    public void Init(int coin, DataTask[] tasks, string strAward)
    {
        coinCount.text = coin.ToString();
        for (int index = 0; index < taskCards.Length; index++)
        {
            taskCards[index].Init(tasks[index], strAward);
        }
    }

    /// <summary>
    /// Rewards waiting to be claimed: an owned weapon's challenge with all three targets met whose
    /// reward is not yet taken.
    /// </summary>
    public int GetFinishCount(DataTask[] tasks)
    {
        string strAward = DataMgr.getPtr().getBTaskGetAward();
        int count = 0;
        foreach (DataTask task in tasks)
        {
            if (!task.IsGain)
            {
                continue;
            }
            DataTask standard = StandardTask[task.ID];
            if (task.FirstTaskSocreLow >= standard.FirstTaskSocreLow && task.FirstTaskSocreMiddle >= standard.FirstTaskSocreMiddle
                && task.FirstTaskSocreHigh >= standard.FirstTaskSocreHigh && strAward[task.ID * 3] != '1')
            {
                count++;
            }
            if (task.SecondTaskSocreLow >= standard.SecondTaskSocreLow && task.SecondTaskSocreMiddle >= standard.SecondTaskSocreMiddle
                && task.SecondTaskSocreHigh >= standard.SecondTaskSocreHigh && strAward[task.ID * 3 + 1] != '1')
            {
                count++;
            }
            if (task.ThirdTaskSocreLow >= standard.ThirdTaskSocreLow && task.ThirdTaskSocreMiddle >= standard.ThirdTaskSocreMiddle
                && task.ThirdTaskSocreHigh >= standard.ThirdTaskSocreHigh && strAward[task.ID * 3 + 2] != '1')
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Highest tier of a challenge that value reaches: -1 none, 0 low, 1 middle, 2 high.
    /// </summary>
    int getFinishIndex(int value, int low, int middle, int high)
    {
        if (value >= high)
        {
            return 2;
        }
        if (value >= middle)
        {
            return 1;
        }
        return value >= low ? 0 : -1;
    }

    public int getFinishIndex0(int gunType, int value)
    {
        return getFinishIndex(value, StandardTask[gunType].FirstTaskSocreLow, StandardTask[gunType].FirstTaskSocreMiddle, StandardTask[gunType].FirstTaskSocreHigh);
    }

    public int getFinishIndex1(int gunType, int value)
    {
        return getFinishIndex(value, StandardTask[gunType].SecondTaskSocreLow, StandardTask[gunType].SecondTaskSocreMiddle, StandardTask[gunType].SecondTaskSocreHigh);
    }

    public int getFinishIndex2(int gunType, int value)
    {
        return getFinishIndex(value, StandardTask[gunType].ThirdTaskSocreLow, StandardTask[gunType].ThirdTaskSocreMiddle, StandardTask[gunType].ThirdTaskSocreHigh);
    }

    /// <summary>
    /// Starts a run with the challenge's weapon, index / 3.
    /// </summary>
    public void ClickTask(int index)
    {
        PopUp.SetActive(false);
        gameObject.SetActive(false);
        transform.parent.Find("readybg").GetComponent<UIReady>().PlayGameBtn(index / 3);
    }
}
