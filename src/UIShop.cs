/*
 * Shop panel that lists only owned guns in a scrolling grid and scrolls to the selected one;
 * UIReady.ShopBtn opens it through Init, and CloseUI brings back the ready screen by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShop : MonoBehaviour
{

    public GameObject[] shopObj;
    public Text coinText;
    public RectTransform gridRectTransform;
    public RectTransform rectScroolRectTrans;
    public RectTransform maskRectTrans;

    public void CloseUI()
    {
        // Finds the sibling readybg by name; renaming that object breaks the return.
        transform.parent.Find("readybg").gameObject.SetActive(true);
        transform.root.GetComponent<SoundMgr>().PlayUIChange();
        gameObject.SetActive(false);
        //显示插屏广告
        if (UnityEngine.Random.Range(0, 10) > 3)
        {
            TotalAdsSdkManager.Instance.ShowInterstitial(2);
        }
    }

    void Awake()
    {

        // Integer height*540/width gives the screen height at a 540-wide scale, e.g. 1920x1080
        // gives 960, plus the scroll rect's y offset.
        rectScroolRectTrans.sizeDelta = new Vector2(rectScroolRectTrans.sizeDelta.x, Screen.height * 540 / Screen.width + this.rectScroolRectTrans.localPosition.y);
        maskRectTrans.sizeDelta = new Vector2(maskRectTrans.sizeDelta.x, Screen.height * 540 / Screen.width + this.rectScroolRectTrans.localPosition.y);
    }
    // Use this for initialization
    public void Init(int coin, int index, bool[] bHave)
    {
        coinText.text = coin.ToString();

        // Counts owned guns before index. Example: owned 0, 2 and 5 with index 5 gives 2, so the
        // grid moves to y 1800, 900 units per cell.
        int cellindex = 0;//单元格下标
        for (int index0 = 0; index0 < bHave.Length; index0++)
        {
            if (bHave[index0])
            {

                if (index0 < index)
                {
                    cellindex++;
                }
            }

            // shopObj must be at least as long as bHave.
            shopObj[index0].SetActive(bHave[index0]);
        }

        gridRectTransform.localPosition = new Vector2(0, cellindex * 900);
        gameObject.SetActive(true);
    }
}
