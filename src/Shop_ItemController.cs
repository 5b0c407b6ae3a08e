/*
 * Drives one shop entry. On enable it shows either the owned count for a stackable item or a
 * rarity-coloured frame for a single item, then fills in the name, price, icon and currency
 * sprite. The purchase buttons hand off to Shop_WindowController, which checks and changes the
 * saved balances. This entry then only plays a success or error animation and refreshes its own
 * display from FlyGUI's data.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class Shop_ItemController : MonoBehaviour
{
    [SerializeField] private Text myText;
    [SerializeField] private Text countHave;
    [SerializeField] private Text buyTxt;
    [SerializeField] private Image windowImg;
    [SerializeField] private Image iconImg;
    [SerializeField] private Image currencyImg;
    [SerializeField] private Sprite money;
    [SerializeField] private Sprite gold;
    [SerializeField] private Item_Controller myItem;
    [SerializeField] private Shop_WindowController shop;

    private void OnEnable()
    {
        if (myItem == null)
            return;
        if (myItem.myMultiple == Item_Controller.MultipleSingle.MULTIPLE)
        {
            countHave.gameObject.SetActive(true);
            // Stackable counts are stored offset by 3 and clamped to 3..253 before subtracting. A
            // stored 0 shows 0, a first purchase (stored 4) shows 1, and each later purchase adds
            // one.
            int _count = Mathf.Clamp(FlyGUI.init.myData.myItems[myItem.id], 3, 253);
            _count -= 3;
            countHave.text = _count + "";
        }
        else
        {
            // Rarity 0 to 4 picks the frame tint. Any other value keeps the frame's current
            // colour, which the name text then copies.
            switch (myItem.rare)
            {
                case 0:
                    windowImg.color = Color.white;
                    break;
                case 1:
                    windowImg.color = new Color(0.211f, 0.8f, 0.45f);
                    break;
                case 2:
                    windowImg.color = new Color(0.223f, 0.568f, 0.737f);
                    break;
                case 3:
                    windowImg.color = new Color(1, 0.659f, 0.266f);
                    break;
                case 4:
                    windowImg.color = new Color(1, 0.4f, 0.266f);
                    break;
                default:
                    break;
            }
            myText.color = windowImg.color;
            if (countHave != null)
            {
                countHave.gameObject.SetActive(false);
            }
        }
        LoadInfo(myItem);
    }
    public void LoadInfo(Item_Controller _item)
    {
        // The shown tier is rarity plus one, so rarity 0 reads as 1.
        myText.text = Localization.getLocalizedString(_item.itemName) + " " + (_item.rare + 1);
        // The "0,0" format adds the culture's group separators and pads to at least two digits, so
        // 5 shows as 05.
        buyTxt.text = _item.price.ToString("0,0") + " -";
        iconImg.sprite = _item.icon;
        if(_item.myCurrency == Item_Controller.BuyCurrency.MONEY)
        {
            currencyImg.sprite = money;
        }
        else if(_item.myCurrency == Item_Controller.BuyCurrency.GOLD)
        {
            currencyImg.sprite = gold;
        }
    }
    public void BuyItem()
    {
        // The shop deducts the currency and saves. This method only updates the entry's UI from
        // the returned result.
        if (shop.BuyItem(myItem.id, myItem.price, myItem.myCurrency, myItem.myMultiple))
        {
            GetComponent<Animation>().Play("GUI_Item_SuccesfulBuy");
            if (myItem.myMultiple == Item_Controller.MultipleSingle.MULTIPLE)
            {
                countHave.gameObject.SetActive(true);
                int _count = Mathf.Clamp(FlyGUI.init.myData.myItems[myItem.id], 3, 253);
                _count -= 3;
                countHave.text = _count + "";
            }
            else
            {
                // A single item is marked owned with 1 and saved again.
                FlyGUI.init.myData.myItems[myItem.id] = 1;
                FlyGUI.init.SaveGameData();
                // The button is disabled while the success clip plays, and the entry is hidden
                // once the clip's length has passed.
                GetComponentInChildren<Button>().interactable = false;
                Invoke("HideBtn", GetComponent<Animation>().GetClip("GUI_Item_SuccesfulBuy").length);
            }
        }
        else
        {
            GetComponent<Animation>().Play("GUI_Item_ErrorBuy");
        }
    }
    private void HideBtn()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Converts gold to money through the shop; count is the amount of gold spent.
    /// </summary>
    public void BuyItemMoney(int count)
    {
        if (shop.BuyMoney(count))
        {
            GetComponent<Animation>().Play("GUI_Item_SuccesfulBuy");
        }
        else
        {
            GetComponent<Animation>().Play("GUI_Item_ErrorBuy");
        }
    }
    /// <summary>
    /// id selects a box tier whose gold price is set in Shop_WindowController.BuyBox.
    /// </summary>
    public void BuyItemBox(int id)
    {
        if (shop.BuyBox(id))
        {
            GetComponent<Animation>().Play("GUI_Item_SuccesfulBuy");
        }
        else
        {
            GetComponent<Animation>().Play("GUI_Item_ErrorBuy");
        }
    }
}
