/*
 * Fills one slot of a daily login reward strip from the shared EverydayLoginReward data. Init
 * compares the slot's id with the index passed in to set the mask, date label and highlight frame,
 * then shows either a coin amount or a gun picture. EverydayLoginReward must be assigned, and
 * DataGifts must hold an entry at id, before Init runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginGift : MonoBehaviour
{
    [SerializeField]
    private Image _freme;
    [SerializeField]
    private Image _giftImage;
    [SerializeField]
    private Text _giftCount;
    [SerializeField]
    private Text _date;
    [SerializeField]
    private GameObject _mask;
    public EverydayLoginReward EverydayLoginReward;

    /// <summary>
    /// The mask is turned off when index is at least id, so index 3 unmasks slots 0 to 3 and labels
    /// slot 3 TODAY.
    /// </summary>
    public void Init(int id, int index, bool gun1, bool gun2)
    {
        if (index <= id)
        {
            _mask.SetActive(false);
        }
        if (index == id)
        {
            _date.text = "TODAY";
        }
        else
        {
            _date.text = "DAY " + EverydayLoginReward.DataGifts[id].Day.ToString();
        }
        // The frame is shown when index equals this slot's Day minus one, so Day 5 shows it for
        // index 4; nothing here hides it again.
        if (index == (EverydayLoginReward.DataGifts[id].Day - 1))
        {
            _freme.gameObject.SetActive(true);
        }
        // A negative GunID marks a coin reward; otherwise GunID indexes GunSprite.
        if (EverydayLoginReward.DataGifts[id].GunID < 0)
        {
            _giftCount.transform.parent.gameObject.SetActive(true);
            _giftImage.sprite = EverydayLoginReward.CoinSprite;
            _giftCount.text = EverydayLoginReward.DataGifts[id].GiftCount.ToString();
            // Replaces the DAY label set above for coin slots before today (index past id).
            if (index > id)
            {
                _date.text = "CLAIMED";
            }
        }
        else
        {
            // Gun slots hide the count panel but still write the previous entry's count (id - 1).
            _giftCount.transform.parent.gameObject.SetActive(false);
            _giftImage.rectTransform.localPosition = Vector3.zero;
            // With only gun2 set, slot 14 keeps its gun sprite and other gun slots show the coin
            // sprite; with only gun1 set, the same holds for slot 1.
            if (gun1 == false && gun2 == true)
            {
                if(id == 14)
                {
                    _giftImage.sprite = EverydayLoginReward.GunSprite[EverydayLoginReward.DataGifts[id].GunID];
                    _giftCount.text = EverydayLoginReward.DataGifts[id - 1].GiftCount.ToString();
                }
                else
                {
                    _giftImage.sprite = EverydayLoginReward.CoinSprite;
                    _giftCount.text = EverydayLoginReward.DataGifts[id - 1].GiftCount.ToString();
                }
            }
            else if (gun2 == false && gun1 == true)
            {
                if (id == 1)
                {
                    _giftImage.sprite = EverydayLoginReward.GunSprite[EverydayLoginReward.DataGifts[id].GunID];
                    _giftCount.text = EverydayLoginReward.DataGifts[id - 1].GiftCount.ToString();
                }
                else
                {
                    _giftImage.sprite = EverydayLoginReward.CoinSprite;
                    _giftCount.text = EverydayLoginReward.DataGifts[id - 1].GiftCount.ToString();
                }
            }
            else
            { 
                _giftImage.sprite = EverydayLoginReward.GunSprite[EverydayLoginReward.DataGifts[id].GunID];
                _giftCount.text = EverydayLoginReward.DataGifts[id - 1].GiftCount.ToString();
            }
            _giftImage.SetNativeSize();
        }
    }
}
