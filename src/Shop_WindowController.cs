/*
 * Runs the shop window: it shows the money and gold balances from FlyGUI's saved data and settles
 * purchases against them. Each purchase method checks the balance, then changes myData, saves, and
 * refreshes the balance labels before returning true. A failed check returns false and changes
 * nothing. Item entries call these methods and react to the result.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class Shop_WindowController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to be enabled and not cleared on disable, so later instances don't
    /// replace it.
    /// </summary>
    public static Shop_WindowController init;

    [SerializeField] private Text moneyTxt;
    [SerializeField] private Text goldTxt;
    [SerializeField] private Transform itemsHome;
    /// <summary>
    /// Indexed in parallel with myData.myItems: entry i here and in myShopItemsAll belongs to item
    /// id i.
    /// </summary>
    [SerializeField] private Shop_ItemController[] myShopItems;
    [SerializeField] private Shop_ItemController[] myShopItemsAll;


    private GameObject[] items;

    private void OnEnable()
    {
        if(init == null)
        {
            init = this;
        }
        UpdateData();
        LoadItems();
    }
    private void OnDisable()
    {
        Debug.Log("Shop Disable");
    }
    public void UpdateData()
    {
        moneyTxt.text = "x" + FlyGUI.init.myData.money;
        goldTxt.text = "x" + FlyGUI.init.myData.gold;
    }

    public void LoadItems()
    {
        if (FlyGUI.init == null)
            return;
        for (int i = 0; i < myShopItems.Length; i++)
        {
            // Only a stored 0 shows the entry in both lists. Any nonzero value, whether owned or
            // stocked, hides it.
            if (FlyGUI.init.myData.myItems[i] == 0)
            {
                myShopItems[i].gameObject.SetActive(true);
                myShopItemsAll[i].gameObject.SetActive(true);
            }
            else
            {
                myShopItems[i].gameObject.SetActive(false);
                myShopItemsAll[i].gameObject.SetActive(false);
            }
        }
    }
    public bool BuyItem(int _id, int _price, Item_Controller.BuyCurrency _currency, Item_Controller.MultipleSingle _multiple)
    {
        FlyGUI _gui = FlyGUI.init;
        if (_currency == Item_Controller.BuyCurrency.MONEY)
        {
            // The >= check lets an exact balance pay, so money can reach zero here but not go
            // below it.
            if (_gui.myData.money >= _price)
            {
                if (_multiple == Item_Controller.MultipleSingle.SINGLE)
                {
                    _gui.myData.myItems[_id] = 1;
                    // Buying a single item switches on the aeroplane notification dot.
                    FlyGUI.init.aeroplaneDot.SetActive(true);
                }
                else
                {
                    // A stackable item goes from 0 to 4 on its first purchase and gains 1 each
                    // time after that. This matches the count display in Shop_ItemController,
                    // which subtracts 3.
                    if (_gui.myData.myItems[_id] == 0)
                    {
                        _gui.myData.myItems[_id] += 4;
                    }
                    else
                    {
                        _gui.myData.myItems[_id]++;
                    }
                }
                // The currency is deducted and saved only after the inventory change, and then the
                // labels refresh.
                _gui.myData.money -= _price;
                _gui.SaveGameData();
                UpdateData();
                return true;
            }
            
        }
        else
        {
            // Any currency other than MONEY is paid in gold, with the same inventory rules as the
            // money branch.
            if (_gui.myData.gold >= _price)
            {
                if (_multiple == Item_Controller.MultipleSingle.SINGLE)
                {
                    _gui.myData.myItems[_id] = 1;
                    FlyGUI.init.aeroplaneDot.SetActive(true);
                }
                else
                {
                    if (_gui.myData.myItems[_id] == 0)
                    {
                        _gui.myData.myItems[_id] += 4;
                    }
                    else
                    {
                        _gui.myData.myItems[_id]++;
                    }
                }
                _gui.myData.gold -= _price;
                _gui.SaveGameData();
                UpdateData();
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Spends _price gold for _price × 2000 money, so 3 gold buys 6000 money.
    /// </summary>
    public bool BuyMoney(int _price)
    {
        FlyGUI _gui = FlyGUI.init;
            if (_gui.myData.gold >= _price)
            {
                _gui.myData.money += _price * 2000;
                _gui.myData.gold -= _price;
                _gui.SaveGameData();
                UpdateData();
                return true;
            }
        
        return false;
    }
    public bool BuyBox(int _id)
    {
        FlyGUI _gui = FlyGUI.init;
        int _countGold = 0;
        // Box prices in gold: id 0 costs 10, 1 costs 40 and 2 costs 200. Any other id leaves the
        // price at 0.
        switch (_id)
        {
            case 0:
                _countGold = 10;
                break;
            case 1:
                _countGold = 40;
                break;
            case 2:
                _countGold = 200;
                break;
            default:
                break;
        }
        if (_gui.myData.gold >= _countGold)
        {
            // Box counts are kept in myBoxes by id, and the warehouse dot signals a new box.
            _gui.myData.myBoxes[_id]++;
            _gui.myData.gold -= _countGold;
            _gui.SaveGameData();
            UpdateData();
            FlyGUI.init.warehouseDot.SetActive(true);
            return true;
        }
        return false;
    }
}
