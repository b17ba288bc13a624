/*
 * Fills one task card, which holds three challenges, each rated from zero to three stars, together
 * with coin reward labels, lock overlays and an icon. Init writes the reward texts, then
 * SettingTaskCardStar counts stars by comparing DataTask properties with
 * UITask.Instance.StandardTask[task.ID] through reflection, then rigisterOnClickButton wires the
 * three challenge buttons, and SettingTaskIcon sets the sprite. Challenge k of a task uses slot
 * task.ID * 3 + k in awardJinbi, in the strAward string and in the award flags. A click either
 * collects coins when that challenge's award marker is showing or opens the shared UITask popup
 * for the challenge.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunTaskCard : MonoBehaviour
{
    /// <summary>
    /// awardGameObj and awardText are indexed by challenge. Init loops to awardGameObj.Length over
    /// both arrays, so awardText must be at least as long.
    /// </summary>
    public GameObject[] awardGameObj;
    public Text[] awardText;
    /// <summary>
    /// Holds three images per challenge, nine in all. Star[1] marks a met threshold and Star[0] an
    /// unmet one.
    /// </summary>
    public Image[] StarImage;
    public Sprite[] Star;
    public Image TaskIcon;
    public Sprite[] GunSprite;

    [SerializeField]
    private Button[] _taskButton;
    [SerializeField]
    private Sprite _lockIcon;
    [SerializeField]
    private GameObject[] _lock;

    void Start()
    {

    }

    public void Init(DataTask task, string strAward)
    {
        // Every award marker is hidden first, and SettingTaskCardStar shows again only the ones
        // that are earned and unclaimed. For example, with task.ID 2 and iTemp 1, the label reads
        // awardJinbi[7].
        for (int iTemp = 0; iTemp < awardGameObj.Length; ++iTemp)
        {
            awardGameObj[iTemp].SetActive(false);
            awardText[iTemp].text = "+" + UITask.Instance.awardJinbi[task.ID * 3 + iTemp];
        }

        SettingTaskCardStar(task, strAward);
        rigisterOnClickButton(task);
        SettingTaskIcon(task);
    }

    private void SettingTaskCardStar(DataTask task, string strAward)
    {
        // When IsGain is false every lock overlay is shown, and when it is true every overlay is
        // hidden.
        if (task.IsGain == false)
        {
            foreach (var item in _lock)
            {
                
                item.SetActive(true);
            }

        }
        else
        {

            foreach (var item in _lock)
            {
                item.SetActive(false);
            }

        }


        int iFirstSocre = 0;
        int iSecondSocre = 0;
        int iThirdSocre = 0;
        System.Type type = typeof(DataTask);
        // The grouping below expects the properties at indices 2–4, 5–7 and 8–10 to be the three
        // thresholds of challenges 1, 2 and 3, each castable to int.
        System.Reflection.PropertyInfo[] taskProperties = type.GetProperties();
        for (int iTemp = 0; iTemp < taskProperties.Length; ++iTemp)
        {
            if (iTemp >= 2 && iTemp <= 4)
            {
                // Each property is checked against the same property of the task's standard entry.
                // For example, a value of 120 against thresholds of 100, 200 and 300 meets only
                // the first, which gives one star.
                if ((int)taskProperties[iTemp].GetValue(task, null) >= (int)taskProperties[iTemp].GetValue(UITask.Instance.StandardTask[task.ID], null))
                {
                    iFirstSocre++;
                }
            }
            else if (iTemp >= 5 && iTemp <= 7)
            {
                if ((int)taskProperties[iTemp].GetValue(task, null) >= (int)taskProperties[iTemp].GetValue(UITask.Instance.StandardTask[task.ID], null))
                {
                    iSecondSocre++;
                }
            }
            else if (iTemp >= 8 && iTemp <= 10)
            {
                if ((int)taskProperties[iTemp].GetValue(task, null) >= (int)taskProperties[iTemp].GetValue(UITask.Instance.StandardTask[task.ID], null))
                {
                    iThirdSocre++;
                }
            }
        }

        for (int i = 0; i < 3; ++i)
        {
            if (i < iFirstSocre)
            {
                StarImage[i].sprite = Star[1];
            }
            else
            {
                StarImage[i].sprite = Star[0];
            }
        }

        for (int i = 3; i < 6; ++i)
        {
            if ((i - 3) < iSecondSocre)
            {
                StarImage[i].sprite = Star[1];
            }
            else
            {
                StarImage[i].sprite = Star[0];
            }
        }

        for (int i = 6; i < 9; ++i)
        {
            if ((i - 6) < iThirdSocre)
            {
                StarImage[i].sprite = Star[1];
            }
            else
            {
                StarImage[i].sprite = Star[0];
            }
        }

        //统计是否生成可领取的大幅星星
        if (task.IsGain == true)
        {
            // Each task has three characters in strAward, and '1' marks a claimed reward. A marker
            // appears only for three stars with no claim recorded, so strAward must be at least
            // task.ID * 3 + 3 characters long.
            if (iFirstSocre == 3 && strAward[task.ID * 3] != '1')
            {
                awardGameObj[0].SetActive(true);
            }
            if (iSecondSocre == 3 && strAward[task.ID * 3 + 1] != '1')
            {
                awardGameObj[1].SetActive(true);
            }
            if (iThirdSocre == 3 && strAward[task.ID * 3 + 2] != '1')
            {
                awardGameObj[2].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Removing the old listeners first keeps repeated Init calls from piling up handlers. The
    /// property array is fetched once and captured by all three delegates.
    /// </summary>
    private void rigisterOnClickButton(DataTask task)
    {
        var deleButton = _taskButton[0];
        deleButton.onClick.RemoveAllListeners();

        System.Type type = typeof(DataTask);
        System.Reflection.PropertyInfo[] taskProperties = type.GetProperties();
        deleButton.onClick.AddListener(delegate ()
        {
            // A visible marker means the reward can be claimed. The click adds the coins,
            // refreshes the coin label, records the claim and hides the marker, so a second click
            // opens the popup instead.
            if (awardGameObj[0].activeInHierarchy)
            {
                DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI() + UITask.Instance.awardJinbi[task.ID * 3 + 0]);
                UITask.Instance.coinCount.text = DataMgr.getPtr().getJINBI().ToString();
                DataMgr.getPtr().setBTaskGetAward(task.ID * 3 + 0, true);
                awardGameObj[0].SetActive(false);
            }
            else
            {
                // Stars are recounted at click time, so the popup reflects the task's values at
                // that moment rather than the values from Init.
                int iSocre = 0;
                for (int iTemp = 2; iTemp < 5; ++iTemp)
                {
                    if ((int)taskProperties[iTemp].GetValue(task, null) >= (int)taskProperties[iTemp].GetValue(UITask.Instance.StandardTask[task.ID], null))
                    {
                        iSocre++;
                    }
                }

                for (int i = 0; i < UITask.Instance.PopUpStarImage.Length; ++i)
                {
                    if (i < iSocre)
                    {
                        UITask.Instance.PopUpStarImage[i].sprite = Star[1];
                    }
                    else
                    {
                        UITask.Instance.PopUpStarImage[i].sprite = Star[0];
                    }
                }

                UITask.Instance.PopUp.SetActive(true);

                transform.root.GetComponent<SoundMgr>().PlayUIChange();
                UITask.Instance.PopUpTitleText.text = "CHALLENGE\n1";
                UITask.Instance.PopUpDescription.text = string.Format("Get {0}/{1}/{2} points", UITask.Instance.StandardTask[task.ID].FirstTaskSocreLow, UITask.Instance.StandardTask[task.ID].FirstTaskSocreMiddle, UITask.Instance.StandardTask[task.ID].FirstTaskSocreHigh);
                // The popup is shared, so its listeners are replaced on each open. This passes
                // only the latest challenge's slot to ClickTask.
                UITask.Instance.PopUpButton.onClick.RemoveAllListeners();
                UITask.Instance.PopUpButton.onClick.AddListener(delegate ()
                {
                    UITask.Instance.ClickTask(task.ID * 3 + 0);
                });
            }
        });

        // Follows the same pattern for challenge 2, using property indices 5–7 and slot task.ID *
        // 3 + 1.
        var secondButton = _taskButton[1];
        secondButton.onClick.RemoveAllListeners();
        secondButton.onClick.AddListener(delegate ()
        {
            if (awardGameObj[1].activeInHierarchy)
            {
                DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI() + UITask.Instance.awardJinbi[task.ID * 3 + 1]);
                UITask.Instance.coinCount.text = DataMgr.getPtr().getJINBI().ToString();
                DataMgr.getPtr().setBTaskGetAward(task.ID * 3 + 1, true);
                awardGameObj[1].SetActive(false);
            }
            else
            {
                int iSocre = 0;
                for (int iTemp = 5; iTemp < 8; ++iTemp)
                {
                    if ((int)taskProperties[iTemp].GetValue(task, null) >= (int)taskProperties[iTemp].GetValue(UITask.Instance.StandardTask[task.ID], null))
                    {
                        iSocre++;
                    }
                }

                for (int i = 0; i < UITask.Instance.PopUpStarImage.Length; ++i)
                {
                    if (i < iSocre)
                    {
                        UITask.Instance.PopUpStarImage[i].sprite = Star[1];
                    }
                    else
                    {
                        UITask.Instance.PopUpStarImage[i].sprite = Star[0];
                    }
                }

                UITask.Instance.PopUp.SetActive(true);

                transform.root.GetComponent<SoundMgr>().PlayUIChange();
                UITask.Instance.PopUpTitleText.text = "CHALLENGE\n2";
                UITask.Instance.PopUpDescription.text = string.Format("Shoot {0}/{1}/{2} times", UITask.Instance.StandardTask[task.ID].SecondTaskSocreLow, UITask.Instance.StandardTask[task.ID].SecondTaskSocreMiddle, UITask.Instance.StandardTask[task.ID].SecondTaskSocreHigh);
                UITask.Instance.PopUpButton.onClick.RemoveAllListeners();
                UITask.Instance.PopUpButton.onClick.AddListener(delegate ()
                {
                    UITask.Instance.ClickTask(task.ID * 3 + 1);
                });

            }
        });

        // Follows the same pattern for challenge 3, using property indices 8–10 and slot task.ID *
        // 3 + 2.
        var thridButton = _taskButton[2];
        thridButton.onClick.RemoveAllListeners();
        thridButton.onClick.AddListener(delegate ()
        {
            if (awardGameObj[2].activeInHierarchy)
            {
                DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI() + UITask.Instance.awardJinbi[task.ID * 3 + 2]);
                UITask.Instance.coinCount.text = DataMgr.getPtr().getJINBI().ToString();
                DataMgr.getPtr().setBTaskGetAward(task.ID * 3 + 2, true);
                awardGameObj[2].SetActive(false);
            }
            else
            {
                int iSocre = 0;
                for (int iTemp = 8; iTemp < 11; ++iTemp)
                {
                    if ((int)taskProperties[iTemp].GetValue(task, null) >= (int)taskProperties[iTemp].GetValue(UITask.Instance.StandardTask[task.ID], null))
                    {
                        iSocre++;
                    }
                }

                for (int i = 0; i < UITask.Instance.PopUpStarImage.Length; ++i)
                {
                    if (i < iSocre)
                    {
                        UITask.Instance.PopUpStarImage[i].sprite = Star[1];
                    }
                    else
                    {
                        UITask.Instance.PopUpStarImage[i].sprite = Star[0];
                    }
                }

                UITask.Instance.PopUp.SetActive(true);

                transform.root.GetComponent<SoundMgr>().PlayUIChange();
                UITask.Instance.PopUpTitleText.text = "CHALLENGE\n3";
                UITask.Instance.PopUpDescription.text = string.Format("Booste {0}/{1}/{2} times", UITask.Instance.StandardTask[task.ID].ThirdTaskSocreLow, UITask.Instance.StandardTask[task.ID].ThirdTaskSocreMiddle, UITask.Instance.StandardTask[task.ID].ThirdTaskSocreHigh);
                UITask.Instance.PopUpButton.onClick.RemoveAllListeners();
                UITask.Instance.PopUpButton.onClick.AddListener(delegate ()
                {
                    UITask.Instance.ClickTask(task.ID * 3 + 2);
                });
            }
        });
    }


    /// <summary>
    /// GunSprite is indexed by task ID, so it needs one sprite for each task.
    /// </summary>
    public void SettingTaskIcon(DataTask task)
    {
        TaskIcon.sprite = GunSprite[task.ID];
    }
}
