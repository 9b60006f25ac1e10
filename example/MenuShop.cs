/*
 * Builds the shop board for the menu. There are five tag buttons, each with its own panel; a hero
 * panel with a carousel, a select button and five property rows; a pet panel with a carousel and a
 * PETObject holding its buttons and texts; and gem and coin panels of purchase buttons. Everything
 * is then handed to one ShopManager as named fields. ShopBoard reads Main Camera and
 * WarningFreeGem from the scene, so Scenes.Menu must have built them first. Carousel, CarouselItem
 * and BuyButton make the repeated pieces.
 */
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The shop: tags, tab panels (ShopManager.TagItem order), the hero and pet carousels, the property rows, the coin
    /// and gem buttons; and the bonus board for the free gems and coins.
    /// </summary>
    static GameObject ShopBoard()
    {
        // First throws if no object has that name; this camera is passed to both carousels as
        // cameraControl.
        Camera cam = Engine.Objects.First(o => o.name == "Main Camera").GetComponent<Camera>();
        GameObject warningFreeGem = Engine.Objects.First(o => o.name == "WarningFreeGem");
        warningFreeGem.Add<SpriteRenderer>();
        // Three objects are named PosWarningGem: this one beside WarningFreeGem in the menu bar,
        // one on the gem tag and one on the free gems button. ShopManager gets them as pos1 to
        // pos3, so Host.Find needs a path or #n to reach a given one.
        GameObject pos2 = Obj("PosWarningGem", warningFreeGem.transform.parent.gameObject, warningFreeGem.transform.localPosition.x, warningFreeGem.transform.localPosition.y);

        GameObject shop = Obj("Shop", null, 0f, 0f, -3f, false);
        string[] tagNames = { "TagHero", "TagPet", "TagSkill", "TagGems", "TagGcoin" };
        GameObject[] tags = new GameObject[tagNames.Length];
        GameObject[] panels = new GameObject[tagNames.Length];
        for (int i = 0; i < tags.Length; i++)
        {
            // Tags step 2.2 from x -7: TagHero at -7, TagPet at -4.8, TagSkill at -2.6, TagGems at
            // -0.4 and TagGcoin at 1.8. The TagShop tag is one of the marks Host.Clickable looks
            // for.
            tags[i] = Button(tagNames[i], shop, -7f + 2.2f * i, 4f, 2f, 0.8f);
            tags[i].tag = "TagShop";
            // The loop index is cast to ShopManager.TagItem, so tagNames must follow that enum's
            // numeric order or a tag gets paired with the wrong item.
            tags[i].Add<TagShop>(("tagItem", (ShopManager.TagItem)i));
            // Substring(3) drops the Tag prefix, giving PanelHero, PanelPet, PanelSkill, PanelGems
            // and PanelGcoin, each at the same index as its tag.
            panels[i] = Obj("Panel" + tagNames[i].Substring(3), shop, 0f, 0f, 0f, false);
        }
        // textGems and textCoin hang off tags[3] and tags[4], which ties them to the places of
        // TagGems and TagGcoin in tagNames.
        TextMesh textGems = Text("TextGemsShop", tags[3]);
        TextMesh textCoin = Text("TextGcoinShop", tags[4]);
        GameObject addCoin = Obj("AddCoin", tags[4], 0.8f, 0f, 0f, false);
        GameObject pos1 = Obj("PosWarningGem", tags[3], 0.8f, 0.3f);
        Button("ButtonExitShop", shop, 8f, 4f);
        GameObject used = Obj("Used", shop, 0f, 0f, 0f, false);
        Sprite[] stateButtonSelect = { Blank("InBattle"), Blank("Select"), Blank("Buy") };

        // Heroes: the carousel, the select button and the property rows.
        GameObject hero = panels[0];
        GameObject scrollHero = Carousel("ScrollCharactor", hero, cam, -4f);
        string[] heroNames = { "Knight", "Ronin", "Coming Soon" };
        int[] heroCosts = { 0, 8000, 0 };
        for (int i = 0; i < heroNames.Length; i++)
        {
            // Only Knight and Ronin get buyEnable, and the costs are 0, 8000 and 0.
            GameObject item = CarouselItem("Hero" + i, scrollHero, i);
            item.Add<CharactorShop>(("nameCharactor", heroNames[i]), ("buyEnable", i < 2), ("indexCharactor", i), ("cost", heroCosts[i]),
                ("lockCharactor", Obj("Lock", item)), ("usedCharactor", Obj("UsedCharactor", item, 0f, -1f)));
        }
        GameObject buttonSelect = Button("ButtonSelectCharactor", hero, -4f, -2.5f, 2.5f, 1f);
        Sprite[] stateButtonUpgrade = { Blank("Upgrade"), Blank("MaxLevel") };
        PropertiesSetup[] rows = new PropertiesSetup[5];
        for (int i = 0; i < rows.Length; i++)
        {
            // There is one row per TypeProperties value 0 to 4, named Properties plus that value's
            // name and stepped down 1.2 from y 2.6. Every row's button is named
            // ButtonUpgradeSkill, so Host needs the row name as a path or #n to pick one.
            GameObject row = Obj("Properties" + (TypeProperties)i, hero, 3f, 2.6f - 1.2f * i);
            GameObject button = Button("ButtonUpgradeSkill", row, 4f, 0f, 1.5f, 0.8f);
            rows[i] = row.Add<PropertiesSetup>(("type", (TypeProperties)i), ("stateButtonUpgrade", stateButtonUpgrade),
                ("propertiesBar", Obj("Bar", row, 0f, -0.3f)), ("buttonUpgrade", button), ("textParameter", Text("TextParameter", row, 2f)),
                ("textCost", Text("TextCost", button)), ("textProperties1", Text("TextProperties1", row, -1f)), ("textProperties2", Text("TextProperties2", row, 1f)));
        }

        // Pets: the carousel, the select and upgrade buttons and the level bars.
        GameObject pet = panels[1];
        GameObject scrollPET = Carousel("ScrollPET", pet, cam, 4.5f);
        string[] petNames = { "Fighter", "Laser", "Healer", "Collector" };
        string[] petTexts = { "Shoots the nearest enemy", "Burns enemies with its laser", "Heals the knight", "Fetches coins" };
        for (int i = 0; i < petNames.Length; i++)
        {
            GameObject item = CarouselItem(petNames[i], scrollPET, i);
            // Each pet item has a SkeletonAnimation added first, which is passed in as a field;
            // idle serves as both the disappear state and the idle state.
            item.Add<PETShop>(("description", petTexts[i]), ("indexPET", i), ("skeletonAnimation", item.Add<SkeletonAnimation>()),
                ("stateAppear", "appear"), ("stateDisappear", "idle"), ("stateIdle", "idle"), ("lockPET", Obj("Lock", item)), ("usedPET", Obj("UsedPET", item, 0f, -1f)));
        }
        GameObject buttonSelectPET = Button("ButtonSelectPET", pet, 3f, -2.5f, 2.5f, 1f);
        GameObject buttonUpgradePET = Button("ButtonUpgradePET", pet, 6f, -2.5f, 2.5f, 1f);
        // PETObject is built with an object initializer and only gathers the pet panel's buttons,
        // texts and property objects for ShopManager. The After objects share the x and y of the
        // ones before them and sit 0.1 further along z.
        PETObject petObject = new PETObject
        {
            textMeshCoinBuyPET = Text("TextCoinBuyPET", buttonSelectPET), spriteButtonSelect = buttonSelectPET.GetComponent<SpriteRenderer>(),
            buttonUpgradePET = buttonUpgradePET, textMeshCoinUpgrade = Text("TextCoinUpgrade", buttonUpgradePET),
            Properties1PET = Obj("Properties1PET", pet, -6f, 1f), Properties2PET = Obj("Properties2PET", pet, -6f, 0f),
            Properties1PETAfter = Obj("Properties1PETAfter", pet, -6f, 1f, 0.1f), Properties2PETAfter = Obj("Properties2PETAfter", pet, -6f, 0f, 0.1f),
            textParameterProperties1 = Text("TextParameterProperties1", pet, -3f, 1f), textParameterProperties2 = Text("TextParameterProperties2", pet, -3f, 0f)
        };

        // Gems (free after a video, or bought) and coins (free after a video, or for gems).
        GameObject freeGems = BuyButton("FreeGems", panels[3], -6f, true, true, 0, 5);
        GameObject pos3 = Obj("PosWarningGem", freeGems, 0.8f, 0.5f);
        // The free gems button gets a mask child with a SpriteRenderer just in front of it at z
        // -0.1.
        GameObject maskButtonFree = Obj("MaskButtonFree", freeGems, 0f, 0f, -0.1f);
        maskButtonFree.Add<SpriteRenderer>();
        // Gem and coin buttons are 3 apart from x -6, and the last two numbers are cost and
        // amount. Gems500 costs 399 and gives 500, and the free buttons cost 0 and give 5 gems or
        // 500 coins.
        BuyButton("Gems100", panels[3], -3f, true, false, 99, 100);
        BuyButton("Gems500", panels[3], 0f, true, false, 399, 500);
        BuyButton("Gems1200", panels[3], 3f, true, false, 799, 1200);
        BuyButton("FreeGcoin", panels[4], -6f, false, true, 0, 500);
        BuyButton("Gcoin1000", panels[4], -3f, false, false, 10, 1000);
        BuyButton("Gcoin6000", panels[4], 0f, false, false, 50, 6000);
        BuyButton("Gcoin15000", panels[4], 3f, false, false, 100, 15000);
        // BuyInShop and ShopManager both sit on the shop object, and PushBuy, EffectPush and
        // EffectPushUpgrade are all made at z -100.
        shop.Add<BuyInShop>(("push", Obj("PushBuy", shop, 0f, 0f, -100f)));

        shop.Add<ShopManager>(("shop", shop), ("scrollCharactorLeft", scrollHero), ("scrollPETLeft", scrollPET),
            ("nameCharactor", Text("NameCharactor", hero, -4f, 2.5f)), ("namePET", Text("NamePET", pet, 4.5f, 2.5f)),
            ("descriptionPET", Text("DescriptionPET", pet, -4f, 2.5f)), ("textBlood", Text("TextBloodHero", hero, -4f, -1.6f)),
            ("buttonSelectCharactor", buttonSelect), ("textCostCharactor", Text("TextCostCharactor", buttonSelect)),
            ("tagItemShop", tags), ("allTagItem", panels), ("stateButtonSelect", stateButtonSelect),
            ("maskGradient", Obj("MaskGradient", hero, -4f, 0.5f, -0.2f)), ("petObject", petObject), ("propertiesSetup", rows),
            ("textCoin", textCoin), ("textGems", textGems), ("addCoin", addCoin),
            ("effectPush", Obj("EffectPush", shop, 0f, 0f, -100f)), ("effectPushButtonUpgradeSkill", Obj("EffectPushUpgrade", shop, 0f, 0f, -100f)),
            ("maskButtonFree", maskButtonFree), ("warningFreeGems", warningFreeGem), ("pos1", pos1), ("pos2", pos2), ("pos3", pos3),
            ("used", used), ("materialDefaut", new Material()));

        // The bonus board is made at the scene root rather than under the shop, at z -7.
        GameObject bonus = Obj("BoardBonus", null, 0f, 0f, -7f);
        Text("TextBonus", bonus, 0f, 0f, "Bonus!");
        bonus.Add<BoardBonus>();
        return shop;
    }

    /// <summary>
    /// A carousel snapping to items 3 units apart, dragged or tapped within its box. All carousels hear every tap, so
    /// their boxes don't overlap.
    /// </summary>
    static GameObject Carousel(string name, GameObject panel, Camera cam, float x)
    {
        // The box is 8 by 3 around x, so the hero carousel at -4 covers -8 to 0 and the pet one at
        // 4.5 covers 0.5 to 8.5, and the two never overlap.
        GameObject scroll = Obj(name, panel, x, 0.5f);
        scroll.Add<BoxCollider2D>(("size", new Vector2(8f, 3f)));
        scroll.Add<ScrollView>(("cameraControl", cam), ("typeMove", TypeMove.FollowTarget), ("friction", 1f), ("distance", 3f),
            ("scaleMin", 0.6f), ("alphaFade", 0.5f));
        return scroll;
    }

    static GameObject CarouselItem(string name, GameObject scroll, int index)
    {
        // Item i sits 3 * i along its carousel (0, 3, 6), matching the distance of 3 given to
        // ScrollView.
        GameObject item = Button(name, scroll, 3f * index, 0f, 2f, 2.5f);
        // ItemScrollView is one of the marks Host.Clickable checks, so carousel items are listed
        // as buttons.
        item.Add<ItemScrollView>();
        return item;
    }

    /// <summary>A coin or gem button: its price (first child) and amount.</summary>
    static GameObject BuyButton(string name, GameObject panel, float x, bool gems, bool free, int cost, int number)
    {
        GameObject button = Button(name, panel, x, 0f, 2.5f, 2.5f);
        // This tag also makes the button clickable for Host. The price text is the first child and
        // reads FREE only on free buttons.
        button.tag = "ButtonInappPurchase";
        Obj("TextPrice", button, 0f, -1f).Add<TextMeshPro>(("text", free ? "FREE" : ""));
        // TextNumber is made as the second child, after TextPrice.
        button.Add<InfoBuy>(("isBuyGems", gems), ("free", free), ("cost", cost), ("number", number),
            ("textNumber", Obj("TextNumber", button, 0f, 0.5f).Add<TextMeshPro>()));
        return button;
    }
}
