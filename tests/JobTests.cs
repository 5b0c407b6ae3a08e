/*
 * xUnit tests that drive the whole scene through Program's Build, Click and Frames, then check the
 * texts, images, clips and saved data that the shop, dialog and effect scripts leave behind. xUnit
 * makes a new instance for each test, so the constructor rebuilds the scene every time, after
 * pointing the save folder at a new temporary directory so that no test reads another's save.
 * Parallel runs are turned off because the scene list, the clock and FlyGUI.init are static.
 * ANewStartReadsTheSaveBack calls Build a second time to check what a restart keeps.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests()
    {
        // The invariant culture fixes number formats, such as the comma in "1,500 -".
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Build();
    }

    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static Image Image(string name) => Find(name).GetComponent<Image>();
    static string Clip(string name) => Find(name).GetComponent<Animation>().playing;
    /// <summary>
    /// This reads the data of whichever FlyGUI woke last, so after a second Build it is the
    /// reloaded data.
    /// </summary>
    static GameData Data => FlyGUI.init.myData;

    [Fact]
    public void OpeningTheShopShowsBalancesAndHidesOwnedItems()
    {
        // Item 1 is marked owned before OpenShop, which is when the cards first wake.
        Data.myItems[1] = 1;
        Click("OpenShop");
        Assert.Equal(("x5000", "x100"), (Text("Money"), Text("Gold")));
        Assert.True(Find("Item0").activeSelf && Find("AllItem2").activeSelf);
        Assert.False(Find("Item1").activeSelf || Find("AllItem1").activeSelf);
    }

    [Fact]
    public void ACardShowsItsItemAndOnlyRarities0To4ColourIt()
    {
        Click("OpenShop");
        Assert.Equal(("Biplane 1", "1,500 -"), (Text("Item0Name"), Text("Item0Price")));
        Assert.Equal(("item_biplane", "money", "gold"), (Image("Item0Icon").sprite.name,
            Image("Item0Currency").sprite.name, Image("Item1Currency").sprite.name));
        // Item1 is the jet, rarity 2. The expected colour appears on both the card image and the
        // name text.
        Assert.Equal(new Color(0.223f, 0.568f, 0.737f), Image("Item1").color);
        Assert.Equal(Image("Item1").color, Find("Item1Name").GetComponent<Text>().color);
        Assert.False(Find("Item0Count").activeSelf);
        // The single biplane shows no count, while the multiple rockets show 0.
        Assert.Equal("0", Text("Item2Count"));

        // The name shows rarity plus one, so Biplane 1 has rarity 0 and the jet becomes Jet 6.
        // Re-enabling runs OnDisable and OnEnable again, and rarity 5 leaves the earlier colour.
        Find("item_jet").GetComponent<Item_Controller>().rare = 5;
        Find("Item1").SetActive(false);
        Find("Item1").SetActive(true);
        Assert.Equal(("Jet 6", new Color(0.223f, 0.568f, 0.737f)), (Text("Item1Name"), Image("Item1").color));
    }

    [Fact]
    public void BuyingASingleItemGrantsItAndHidesItsCard()
    {
        Click("OpenShop");
        Click("Item0Buy");
        // 1500 is taken from 5000, leaving 3500, and item slot 0 now holds 1.
        Assert.Equal((1, "x3500"), ((int)Data.myItems[0], Text("Money")));
        Assert.True(Find("AeroplaneDot").activeSelf);
        Assert.Equal("GUI_Item_SuccesfulBuy", Clip("Item0"));
        Assert.False(Find("Item0Buy").GetComponent<Button>().interactable);
        // The success clip lasts 0.5 s, which is 30 frames at 1/60 s, so the card still shows
        // after 29 frames and is hidden after 30.
        Frames(29);
        Assert.True(Find("Item0").activeSelf);
        Frames(1);
        Assert.False(Find("Item0").activeSelf);
        Assert.True(Find("AllItem0").activeSelf);
        Click("CloseShop");
        Click("OpenShop");
        // AllItem0 stays visible until the shop is reopened, when the owned item's card is hidden.
        Assert.False(Find("AllItem0").activeSelf);
    }

    [Fact]
    public void AStackableItemStores4ThenCountsUp()
    {
        Click("OpenShop");
        Click("Item2Buy");
        // The first purchase stores 4 while the count shows 1. After the second purchase the count
        // shows 2, and two purchases at 200 leave 5000 - 400 = 4600.
        Assert.Equal((4, "1"), ((int)Data.myItems[2], Text("Item2Count")));
        Click("Item2Buy");
        Assert.Equal(("2", "x4600"), (Text("Item2Count"), Text("Money")));
    }

    [Fact]
    public void ShortOfThePriceNothingChangesAndTheErrorClipPlays()
    {
        // With 100 money and 4 gold, every purchase below is short: 1500 money, 30 gold, 5 gold
        // for coins and 10 gold for box 0.
        Data.money = 100;
        Data.gold = 4;
        Click("OpenShop");
        foreach (string button in new[] { "Item0Buy", "AllItem1Buy", "BuyCoins", "BuyBox0" })
            Click(button);
        Assert.Equal(("x100", "x4"), (Text("Money"), Text("Gold")));
        Assert.Equal((0, 0, 0), ((int)Data.myItems[0], (int)Data.myItems[1], (int)Data.myBoxes[0]));
        foreach (string card in new[] { "Item0", "AllItem1", "Coins", "Boxes" })
            Assert.Equal("GUI_Item_ErrorBuy", Clip(card));
        Assert.False(Find("AeroplaneDot").activeSelf || Find("WarehouseDot").activeSelf);
    }

    [Fact]
    public void GoldBuysCoins()
    {
        Click("OpenShop");
        Click("BuyCoins");
        // BuyItemMoney(5) spends 5 gold and adds 10000 money, so gold goes 100 - 5 = 95 and money
        // 5000 + 10000 = 15000.
        Assert.Equal(("x15000", "x95"), (Text("Money"), Text("Gold")));
    }

    [Fact]
    public void GoldBuysABox()
    {
        Click("OpenShop");
        Click("BuyBox1");
        // Box 1 costs 40 gold here: 100 - 40 = 60.
        Assert.Equal((1, "x60"), ((int)Data.myBoxes[1], Text("Gold")));
        Assert.True(Find("WarehouseDot").activeSelf);
    }

    [Fact]
    public void ANewStartReadsTheSaveBack()
    {
        Click("OpenShop");
        Click("Item1Buy");
        Click("BuyBox0");
        // The second Build wakes a new FlyGUI, which reads back the save left by the purchases.
        // Gold is 100 - 30 for the jet - 10 for box 0 = 60, and money stays 5000.
        Build();
        Click("OpenShop");
        Assert.Equal(("x5000", "x60", 1), (Text("Money"), Text("Gold"), (int)Data.myBoxes[0]));
        Assert.False(Find("Item1").activeSelf);
    }

    [Fact]
    public void TheDialogShowsItsButtonsAndRunsOnlyTheNewActions()
    {
        Assert.Equal(("Welcome, pilot", "Visit the shop?", "Shop"), (Text("Header"), Text("Body"), Text("DialogBtn0")));
        Assert.False(Find("DialogBtn2").activeSelf);
        int runs = 0;
        // A second LoadInfo with one title hides the buttons it does not use and replaces the
        // earlier listeners. Clicking then runs only the new action and closes the dialog without
        // opening the shop.
        Find("Dialog").GetComponent<Window_Controller>().LoadInfo("h", "t", new[] { "One" }, new UnityAction[] { () => runs++ });
        Assert.False(Find("DialogBtn1").activeSelf);
        Click("DialogBtn0");
        Assert.Equal(1, runs);
        Assert.False(Find("Shop").activeSelf || Find("Dialog").activeSelf);
    }

    [Fact]
    public void TheShopSlides700DownOnEachEnable()
    {
        Click("OpenShop");
        Click("CloseShop");
        Click("OpenShop");
        // Two enables of 700 each give -1400.
        Assert.Equal(-1400, Find("Shop").transform.position.y);
    }

    [Fact]
    public void TheBackgroundScrollsOneTileASecond()
    {
        Frames(30);
        // 30 frames are half a second, and one tile a second gives an offset of 0.5, compared to 3
        // decimals.
        Assert.Equal(0.5, Find("Background").GetComponent<MeshRenderer>().material.offsets["_MainTex"].x, 3);
    }

    [Fact]
    public void TheLightTogglesAndHoldsItsTime()
    {
        var states = new List<bool>();
        for (int i = 0; i < 9; i++)
        {
            Frames(1);
            states.Add(Find("Light").GetComponent<Light>().enabled);
        }
        // The light starts off and holds each state for three frames.
        Assert.Equal(new[] { false, false, false, true, true, true, false, false, false }, states);
    }

    [Fact]
    public void TheEffectIsDestroyedOnceItsParticlesDie()
    {
        // The Effect is still present after 59 frames and gone by frame 90.
        Frames(59);
        Assert.NotNull(Find("Effect"));
        Frames(31);
        Assert.Null(Find("Effect"));
    }

    [Fact]
    public void OnlyDeactivateKeepsTheEffectAndChecksAgainOnEnable()
    {
        var effect = Find("Effect");
        // OnlyDeactivate keeps the object in the scene, only inactive. Its particle timer started
        // at build time and has already run out, so re-enabling it leads to another deactivation
        // within 31 frames.
        effect.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Frames(90);
        Assert.False(effect.activeSelf);
        Assert.NotNull(Find("Effect"));
        effect.SetActive(true);
        Frames(31);
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void TheMeshBakerHidesAtFrame100AndShowsAt200()
    {
        var baker = Find("MeshBaker").GetComponent<MB3_MeshBaker>();
        // Rock0 and Rock1 are left out of the bake at frame 100 and brought back at frame 200.
        Frames(99);
        Assert.Empty(baker.hidden);
        Frames(1);
        Assert.Equal(2, baker.hidden.Count);
        Frames(100);
        Assert.Empty(baker.hidden);
    }
}
