/*
 * Plain fields describing one shop item: id, name, rarity, price, icon, paying currency and
 * single-or-multiple kind.
 */
using UnityEngine;

public class Item_Controller : MonoBehaviour
{
    public enum BuyCurrency { MONEY, GOLD }
    public enum MultipleSingle { SINGLE, MULTIPLE }

    public int id;
    public string itemName;
    public int rare;
    public int price;
    public Sprite icon;
    public BuyCurrency myCurrency;
    public MultipleSingle myMultiple;
}
