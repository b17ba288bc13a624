/*
 * Drives the daily login reward panel. Awake builds a fixed table of gift entries, and Init, which
 * needs that table, takes the coin total, day index and two gun flags to set the header, the icon
 * and the claim button, and spawns one LoginGift per entry. Claiming saves today's date and the
 * streak in DataMgr, hides the panel, grants coins or a gun, and refreshes the readybg sibling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EverydayLoginReward : MonoBehaviour
{
    public DataGift[] DataGifts;
    public Image GiftIcon;
    public Text DayBottomText;
    public Text CoinBottomText;
    public LoginGift LoginGift;
    public Transform LoginGiftGird;
    public Button GetButton;
    public Sprite[] GunSprite;
    public Sprite CoinSprite;
    public Text coinText;
    /// <summary>
    /// Sets both the length of DataGifts and how many LoginGift copies Init spawns, keeping the
    /// table and the grid the same size.
    /// </summary>
    private int _dataGiftsCount = 15;
    private void Awake()
    {
        // Init tells coin days from gun days by GunID < 0, and the click handler does so by
        // GiftCount == 0, so every gun entry needs a non-negative GunID and a zero GiftCount.
        DataGifts = new DataGift[_dataGiftsCount];
        DataGifts[0] = new DataGift(0, string.Empty, 1, 100,-1);
        DataGifts[1] = new DataGift(1, string.Empty, 2, 0, 21 );
        DataGifts[2] = new DataGift(2, string.Empty,3, 100, -1 );
        DataGifts[3] = new DataGift(3, string.Empty,4, 100, -1 );
        DataGifts[4] = new DataGift(4, string.Empty,5, 100, -1 );
        DataGifts[5] = new DataGift(5, string.Empty,6, 100, -1 );
        DataGifts[6] = new DataGift(6, string.Empty,7, 100, -1 );
        DataGifts[7] = new DataGift(7, string.Empty,8, 100, -1 );
        DataGifts[8] = new DataGift(8, string.Empty,9, 100, -1 );
        DataGifts[9] = new DataGift(9, string.Empty,10, 100,-1 );
        DataGifts[10] = new DataGift(10, string.Empty,11, 100,-1 );
        DataGifts[11] = new DataGift(11, string.Empty,12, 100,-1 );
        DataGifts[12] = new DataGift(12, string.Empty,13, 100,-1 );
        DataGifts[13] = new DataGift(13, string.Empty, 14, 100, -1 );
        DataGifts[14] = new DataGift(14, string.Empty, 15, 0, 30 );
    }
    // Use this for initialization
    void Start () {
		
	}
	public void Init (int coin ,int index, bool gun1, bool gun2)
    {
        
        coinText.text = coin.ToString();
        SettingButtonClickEvent(index);
        DayBottomText.text = "DAY " + DataGifts[index].Day.ToString();
        if (DataGifts[index].GunID < 0)
        {
            CoinBottomText.transform.parent.gameObject.SetActive(true);
            CoinBottomText.text = DataGifts[index].GiftCount.ToString();
            GiftIcon.sprite = CoinSprite;
        }
        else
        {
            CoinBottomText.transform.parent.gameObject.SetActive(false);
            // On a gun day, the coin icon is shown if exactly one of gun1 or gun2 is true; if both
            // flags match, the sprite at GunSprite[GunID] is used.
            if (gun1 == false && gun2 == true)
            {
                GiftIcon.sprite = CoinSprite;
            }
            else if (gun1 == true && gun2 == false)
            {
                GiftIcon.sprite = CoinSprite;
            }
            else
            {
                GiftIcon.sprite = GunSprite[DataGifts[index].GunID];
                GiftIcon.SetNativeSize();
            }
        }
        for (int i = 0; i < _dataGiftsCount; i++)
        {
            var obj =Instantiate(LoginGift);
            obj.transform.SetParent(LoginGiftGird);
            obj.transform.localPosition = Vector3.zero;
            // Scale is reset after SetParent because reparenting keeps world scale, which would
            // distort the copy under a scaled grid.
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<LoginGift>().Init(i,index,gun1,gun2);
            obj.gameObject.SetActive(true);
        }
    }
    void SettingButtonClickEvent (int index)
    {
        // The delegate captures index, and the saved streak is index + 1; for example, claiming
        // index 4 stores 5.
        GetButton.onClick.AddListener(delegate()
        {
            print("获取按钮ID     " + index);
            transform.root.GetComponent<SoundMgr>().PlayUIChange();
            string date = System.DateTime.Now.ToString("yyyyMMdd");
            DataMgr.getPtr().setLastLoginTime(date);  //存储上交登录的时间
            DataMgr.getPtr().setContinueDaysLogin(index +1); //更新连续玩游戏的天数
            gameObject.SetActive(false);
            //领取礼包
            if (DataGifts[index].GiftCount == 0)
            {
                //切换了新的枪支
                if (DataMgr.getPtr().dataGun[DataGifts[index].GunID].getIsHave() == 0)
                {
                    DataMgr.getPtr().dataGun[DataGifts[index].GunID].setIsHave(1);
                    //统计--购买枪支 type=登录
                    TotalAdsSdkManager.Instance.umengSDK.BuyGun(DataGifts[index].GunID, BUYTYPE.LOGIN, 0);
                    DataMgr.getPtr().setLoginGetGunCount(DataMgr.getPtr().getLoginGetGunCount() + 1);
                }
                else
                {
                    DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI() + DataGifts[index-1].GiftCount);
                }
            }
            else
            {
                DataMgr.getPtr().setJINBI(DataMgr.getPtr().getJINBI() + DataGifts[index].GiftCount);
            }
            transform.parent.Find("readybg").GetComponent<UIReady>().FreshData(false);
        });
    }
}
