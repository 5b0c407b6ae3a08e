// The start: does the host's part and no more. It builds one scene holding every script of src/, fills their
// [SerializeField] fields before they wake, as Unity loads a scene, then turns typed commands into clicks and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Item_Controller.BuyCurrency;
using static Item_Controller.MultipleSingle;

public static class Program
{
    /// <summary>
    /// Builds the scene and prints it, then reads commands until standard input ends and ReadLine
    /// returns null; each accepted command is followed by a fresh printout.
    /// </summary>
    public static void Main()
    {
        Build();
        Print();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Empty entries are dropped, so several spaces between the two words still give
            // exactly two words.
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 2 && word[0] == "click")
                Click(word[1]);
            else if (word.Length == 2 && word[0] == "frames" && int.TryParse(word[1], out int n))
                Frames(n);
            else
            {
                Console.WriteLine("commands: click NAME, frames N");
                // A bad command prints only the usage and skips the printout.
                continue;
            }
            Print();
        }
    }

    /// <summary>
    /// Searches the scene list in creation order and returns the first match, or null; a destroyed
    /// object is no longer in the list, so it is not found.
    /// </summary>
    public static GameObject Find(string name) => GameObject.scene.Find(g => g.name == name);

    public static void Click(string name)
    {
        Button button = Find(name)?.GetComponent<Button>();
        // This is null when there is no such object or it has no Button. A hidden or
        // non-interactable button is only reported, and its listeners do not run, as a player
        // could not press it.
        if (button == null)
            Console.WriteLine("no button " + name);
        else if (!button.gameObject.activeInHierarchy || !button.interactable)
            Console.WriteLine(name + " is hidden or disabled");
        else
            button.onClick.Invoke();
    }

    /// <summary>
    /// Each step advances one sixtieth of a second, so 30 frames add about half a second to
    /// Time.time.
    /// </summary>
    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            GameObject.Frame(1 / 60f);
    }

    static void Print()
    {
        Console.WriteLine($"-- frame {Time.frameCount}");
        // Only objects active through their whole hierarchy are listed, in creation order, each
        // followed by its components' summaries.
        foreach (GameObject g in GameObject.scene.Where(g => g.activeInHierarchy))
            Console.WriteLine(g.name + string.Concat(g.components.Select(Show)));
    }

    /// <summary>
    /// A Transform shows only a nonzero height, and a MeshRenderer shows its _MainTex offset, which
    /// is 0 before anything sets one. Components not matched here add nothing.
    /// </summary>
    static string Show(Component c) => c switch
    {
        Transform t when t.position.y != 0 => " at y " + t.position.y,
        Text t => $" \"{t.text}\"" + Tint(t.color),
        Image i => (i.sprite == null ? "" : $" [{i.sprite.name}]") + Tint(i.color),
        Button b => b.interactable ? " (button)" : " (disabled)",
        Animation a when a.playing != null => " plays " + a.playing,
        Light l => l.enabled ? " light on" : " light off",
        MeshRenderer m => " offset x " + m.material.offsets.GetValueOrDefault("_MainTex").x,
        MB3_MeshBaker b => " leaves out " + string.Join(",", b.hidden.Select(h => h.name)),
        _ => ""
    };

    /// <summary>
    /// White, the default colour of Text and Image, is left out; other colours print as the
    /// record's text.
    /// </summary>
    static string Tint(Color c) => c == Color.white ? "" : " " + c;

    /// <summary>
    /// Everything is rebuilt from scratch, so each test can call this once, and call it again to
    /// simulate a restart.
    /// </summary>
    public static void Build()
    {
        // Resetting the list and the clock drops objects from an earlier build. ParticleSystem
        // takes its start time from Time.time when it is constructed, so the reset must come
        // before the Effect is built.
        GameObject.scene.Clear();
        Time.frameCount = 0;
        Time.time = 0;
        // The root starts inactive, so components added under it do not wake yet; their fields are
        // filled first, and they all wake together when the root is activated below.
        var root = Hide(new GameObject("Scene"));

        var gui = Add<FlyGUI>("FlyGUI", root);
        // This is the starting balance for a fresh game; FlyGUI's Awake replaces it when a save
        // file exists.
        gui.myData = new GameData { money = 5000, gold = 100 };
        gui.aeroplaneDot = Hide(new GameObject("AeroplaneDot", root));
        gui.warehouseDot = Hide(new GameObject("WarehouseDot", root));

        var dialog = Add<Window_Controller>("Dialog", root);
        Set(dialog, "headerTxt", Add<Text>("Header", dialog.gameObject));
        Set(dialog, "windowTxt", Add<Text>("Body", dialog.gameObject));
        // The three dialog buttons get no listeners here. Each also carries the Text that btnTxt
        // points to.
        Button[] buttons = Enumerable.Range(0, 3).Select(i => Btn("DialogBtn" + i, dialog.gameObject, null)).ToArray();
        Set(dialog, "btns", buttons);
        Set(dialog, "btnTxt", buttons.Select(b => b.gameObject.AddComponent<Text>()).ToArray());

        // The shop window stays hidden, so its scripts and cards wake only when OpenShop first
        // shows it.
        var window = Hide(new GameObject("Shop", root));
        var shop = window.AddComponent<Shop_WindowController>();
        window.AddComponent<WidowSlider_Controller>().winTr = window.transform;
        Btn("OpenShop", root, () => window.SetActive(true));
        Btn("CloseShop", window, () => window.SetActive(false));
        Set(shop, "moneyTxt", Add<Text>("Money", window));
        Set(shop, "goldTxt", Add<Text>("Gold", window));
        var home = new GameObject("Items", window);
        Set(shop, "itemsHome", home.transform);
        Item_Controller[] items =
        {
            Item(0, "item_biplane", 0, 1500, MONEY, SINGLE),
            Item(1, "item_jet", 2, 30, GOLD, SINGLE),
            Item(2, "item_rockets", 1, 200, MONEY, MULTIPLE),
        };
        // Every item gets two cards, ItemN and AllItemN, under the same parent and bound to the
        // same Item_Controller.
        Set(shop, "myShopItems", items.Select(i => Card("Item" + i.id, home, i, shop)).ToArray());
        Set(shop, "myShopItemsAll", items.Select(i => Card("AllItem" + i.id, home, i, shop)).ToArray());
        // The Coins and Boxes cards have no item; their buttons call the purchase methods directly
        // with an amount or a box id.
        var coins = Card("Coins", window, null, shop);
        Btn("BuyCoins", coins.gameObject, () => coins.BuyItemMoney(5));
        var boxes = Card("Boxes", window, null, shop);
        for (int i = 0; i < 3; i++)
        {
            // The copy gives each lambda its own id. The for loop has a single i, so capturing it
            // would make all three buttons pass 3.
            int id = i;
            Btn("BuyBox" + i, boxes.gameObject, () => boxes.BuyItemBox(id));
        }

        // Each script is added after the component it works with, so that component is already on
        // the object when the script wakes.
        Add<MeshRenderer>("Background", root).gameObject.AddComponent<WintBackMove>();
        Add<Light>("Light", root).gameObject.AddComponent<WFX_LightFlicker>();
        Add<ParticleSystem>("Effect", root).gameObject.AddComponent<CFX_AutoDestructShuriken>();
        var test = Add<MB2_TestShowHide>("MeshBaker", root);
        test.mb = test.gameObject.AddComponent<MB3_MeshBaker>();
        test.objs = new[] { new GameObject("Rock0", root), new GameObject("Rock1", root) };

        // Activating the root runs Awake and OnEnable depth first, in creation order, for every
        // component whose own object is active; hidden objects such as the shop stay asleep.
        root.SetActive(true);
        // This runs after activation because FlyGUI's Awake sets FlyGUI.init, and the method group
        // binds that instance now. Run earlier, it would find null, or on a rebuild the FlyGUI
        // from the previous Build.
        dialog.LoadInfo("Welcome, pilot", "Visit the shop?", new[] { "Shop", "Save" },
            new UnityAction[] { () => window.SetActive(true), FlyGUI.init.SaveGameData });
    }

    static Item_Controller Item(int id, string name, int rare, int price, Item_Controller.BuyCurrency currency,
        Item_Controller.MultipleSingle multiple)
    {
        // A null parent makes the item a top-level, active object named after the item, so the
        // tests can find it by that name.
        var item = Add<Item_Controller>(name, null);
        (item.id, item.itemName, item.rare, item.price, item.myCurrency, item.myMultiple) = (id, name, rare, price, currency, multiple);
        item.icon = new Sprite { name = name };
        return item;
    }

    static Shop_ItemController Card(string name, GameObject parent, Item_Controller item, Shop_WindowController shop)
    {
        var card = new GameObject(name, parent);
        // Both clips last half a second. The Animation is added before the controller, so it is
        // already on the card when the controller wakes.
        card.AddComponent<Animation>().clips.AddRange(new AnimationClip[]
            { new() { name = "GUI_Item_SuccesfulBuy", length = 0.5f }, new() { name = "GUI_Item_ErrorBuy", length = 0.5f } });
        var controller = card.AddComponent<Shop_ItemController>();
        Set(controller, "shop", shop);
        // The Coins and Boxes cards stop here, with only the shop set and no Buy button from this
        // method.
        if (item == null)
            return controller;
        Set(controller, "myItem", item);
        Set(controller, "windowImg", card.AddComponent<Image>());
        Set(controller, "myText", Add<Text>(name + "Name", card));
        Set(controller, "countHave", Add<Text>(name + "Count", card));
        Set(controller, "buyTxt", Add<Text>(name + "Price", card));
        Set(controller, "iconImg", Add<Image>(name + "Icon", card));
        Set(controller, "currencyImg", Add<Image>(name + "Currency", card));
        Set(controller, "money", new Sprite { name = "money" });
        Set(controller, "gold", new Sprite { name = "gold" });
        // The Buy button runs the controller's BuyItem; Click checks the button's interactable
        // flag before invoking it.
        Btn(name + "Buy", card, controller.BuyItem);
        return controller;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new() =>
        new GameObject(name, parent).AddComponent<T>();

    static Button Btn(string name, GameObject parent, UnityAction click)
    {
        // With a null click the button gets no listener here; the dialog's buttons get theirs from
        // LoadInfo.
        var button = Add<Button>(name, parent);
        if (click != null)
            button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// Deactivates the object and returns it, so it can be hidden inline where it is created.
    /// </summary>
    static GameObject Hide(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Only a non-public instance field of the target's runtime class is found. A public or
    /// misspelt name yields a null FieldInfo, and the call then throws a NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
