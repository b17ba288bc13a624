/*
 * Shows one finished task as a line of text and up to three stars for one second, then hides its
 * own GameObject. Update only runs while the object is active, so the timer counts display time.
 * ShowTaskFinish resets the timer, so a new notice gets the full second.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskFinishUI : MonoBehaviour
{

    private float fShowTime = 0f;
    private float MAX_SHOW_TIME = 1f;
    public Text infoText;
    public GameObject[] stars;
    

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        fShowTime += Time.deltaTime;
        if (fShowTime > MAX_SHOW_TIME)
        {
            fShowTime = 0f;
            gameObject.SetActive(false);
        }
    }


    public void ShowTaskFinish(int gunType,int index,int score)
    {
        fShowTime = 0f;
        gameObject.SetActive(true);

        // index picks the task: 0 for points, 1 for shots, 2 for boosts. Each lists the
        // low/middle/high targets from UITask's table for that gun. Any other index leaves the
        // previous text in place.
        if (index == 0)
        {
            infoText.text = string.Format("Get {0}/{1}/{2} points", UITask.Instance.StandardTask[gunType].FirstTaskSocreLow, UITask.Instance.StandardTask[gunType].FirstTaskSocreMiddle, UITask.Instance.StandardTask[gunType].FirstTaskSocreHigh) ;
        }
        else if(index == 1)
        {
            infoText.text = string.Format("Shoot {0}/{1}/{2} times", UITask.Instance.StandardTask[gunType].SecondTaskSocreLow, UITask.Instance.StandardTask[gunType].SecondTaskSocreMiddle, UITask.Instance.StandardTask[gunType].SecondTaskSocreHigh);
        }
        else if(index == 2)
        {
            infoText.text = string.Format("Booste {0}/{1}/{2} times", UITask.Instance.StandardTask[gunType].ThirdTaskSocreLow, UITask.Instance.StandardTask[gunType].ThirdTaskSocreMiddle,UITask.Instance.StandardTask[gunType].ThirdTaskSocreHigh);
        }

        for (int i = 0; i < 3; i++)
        {
            // Stars up to and including score light up. Score 0 shows one star, 1 shows two, and 2
            // or more shows all three. A negative score shows none.
            if (i <= score)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }
    }
}
