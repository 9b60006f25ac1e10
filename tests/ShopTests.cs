/*
 * Tests the Menu shop. Each test calls Menu, which starts the scene and writes the PlayerPrefs
 * values given. The test then opens panels, drags carousels and clicks buy, select and upgrade
 * buttons, and checks the texts shown and the saved values. xUnit makes a new instance for each
 * test and calls Dispose after it, so every test also fails if any error was recorded or "Error:"
 * was logged. Refused purchases are found by Blinks, which expects the coin or gem tag's sprite to
 * be hidden during a blink.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The Menu scene's shop: heroes, upgrades, pets, coins and gems.</summary>
public class ShopTests : HostTest, System.IDisposable
{
    /// <summary>No script threw or logged an error.</summary>
    public void Dispose()
    {
        // Dispose runs after every test, so each test also checks that no errors occurred.
        Assert.Empty(Engine.errors);
        Assert.False(Logged("Error:"));
    }

    /// <summary>The menu with the saved values given, then the commands.</summary>
    static void Menu(params (string key, int value)[] prefs)
    {
        Start("Menu");
        // The values are written after the scene has started, before the panels that read them are
        // opened.
        foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
    }

    static bool Blinks(string tag)
    {
        // 0.15 s after the refused click the tag is expected to be in the off half of its blink.
        Do("wait 0.15");
        return !Obj(tag).GetComponent<SpriteRenderer>().enabled;
    }

    [Fact]
    public void J9_HeroIsBoughtSelectedAndShownOnTheMenu()
    {
        Menu(("Gcoin", 10000));
        Do("click ButtonShop", "wait 0.5");
        Assert.Equal("Knight", Text("NameCharactor"));
        Assert.Equal("In Battle", Text("TextCostCharactor"));
        // Dragging left by 3 centres the next hero, Ronin, priced at 8000.
        Do("drag ScrollCharactor -3 0", "wait 1");
        Assert.Equal("Ronin", Text("NameCharactor"));
        Assert.Equal("8000", Text("TextCostCharactor"));
        Do("click ButtonSelectCharactor", "wait 0.5");
        Assert.Equal("In Battle", Text("TextCostCharactor"));
        // Buying also selects the hero and leaves 10000 - 8000 = 2000 coins.
        Assert.Equal("2000", Text("TextGcoinShop"));
        Assert.Equal(2000, PlayerPrefs.GetInt("Gcoin"));
        Do("click ButtonExitShop", "wait 0.5");
        Assert.False(Active("Shop"));
        // The menu's hero shows the bought hero's skin.
        Assert.Equal("skins 1", Obj("Knight").GetComponent<SkeletonAnimation>().Skeleton.skin);
    }

    [Fact]
    public void J10_UpgradesRaiseLevelsAndTheGameUsesThem()
    {
        Menu(("Gcoin", 700));
        // With 700 coins both level-0 upgrades go through and use up every coin.
        Do("click ButtonShop", "wait 0.5", "click PropertiesHealthy/ButtonUpgradeSkill", "click PropertiesCoolDownAttack/ButtonUpgradeSkill", "wait 0.5");
        Assert.Equal("1/20", Text("PropertiesHealthy/TextParameter"));
        Assert.Equal("Healthy: 600", Text("PropertiesHealthy/TextProperties1"));
        Assert.Equal("1200", Text("PropertiesHealthy/ButtonUpgradeSkill/TextCost"));
        Assert.Equal("CoolDown: 0.5s", Text("PropertiesCoolDownAttack/TextProperties1"));
        Assert.Equal("0", Text("TextGcoinShop"));
        Do("click ButtonExitShop", "click ButtonPlayEndLess", "wait 2");
        Assert.Equal("GamePlay", Engine.scene);
        Assert.Equal("600/600", Text("TextBlood"));
        // The endless game reads the upgraded health of 600 and the sword's cool-down of 0.5 s.
        Assert.Equal(0.5f, Engine.Objects.Select(o => o.GetComponent<Sword>()).First(s => s != null).coolDown);
    }

    [Fact]
    public void J11_PetIsBoughtUpgradedAndShownOnTheMenu()
    {
        Menu(("Gcoin", 6000));
        Do("click ButtonPET", "wait 0.5");
        Assert.Equal("Fighter", Text("NamePET"));
        Assert.Equal("Shoots the nearest enemy", Text("DescriptionPET"));
        Assert.Equal("$5000", Text("TextCoinBuyPET"));
        // Each pair shows the current value and, after the slash, the value at level 20.
        Assert.Equal("9.6/5.6", Text("TextParameterProperties1"));
        Assert.Equal("86/46", Text("TextParameterProperties2"));
        Do("click ButtonSelectPET", "wait 0.5");
        Assert.Equal("UNSELECT", Text("TextCoinBuyPET"));
        Assert.Equal("500", Text("TextCoinUpgrade"));
        Do("click ButtonUpgradePET", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelPET0"));
        Assert.Equal("9.4/5.6", Text("TextParameterProperties1"));
        Assert.Equal("700", Text("TextCoinUpgrade"));
        // 6000 - 5000 for the pet - 500 for the upgrade leaves 500.
        Assert.Equal("500", Text("TextGcoinShop"));
        Do("click ButtonExitShop", "wait 0.5");
        // The bought and selected pet appears on the menu.
        Assert.True(Active("PET0"));
    }

    [Fact]
    public void J12_TagsSwitchPanelsAndGemsBuyCoins()
    {
        Menu(("Gems", 100));
        Do("click ButtonShop", "wait 0.5", "click TagGcoin", "wait 0.2");
        Assert.True(Active("PanelGcoin"));
        Assert.False(Active("PanelHero"));
        Assert.Equal("10", Obj("Gcoin1000/TextPrice").GetComponent<TMPro.TextMeshPro>().text);
        Do("click Gcoin1000", "wait 0.1");
        Assert.Equal(90, PlayerPrefs.GetInt("Gems"));
        // The saved values change at once.
        Assert.Equal(1000, PlayerPrefs.GetInt("Gcoin"));
        int shown = int.Parse(Text("TextGcoinShop"));
        // The shown coin count climbs toward 1000 and reaches it within 2 s.
        Assert.InRange(shown, 1, 999);
        Do("wait 2");
        Assert.Equal("1000", Text("TextGcoinShop"));
        Assert.Equal("90", Text("TextGemsShop"));
    }

    [Theory]
    [InlineData("ButtonShop", "drag ScrollCharactor -3 0", "ButtonSelectCharactor", "CharactorIsBought1")]
    [InlineData("ButtonPET", "wait 0", "ButtonSelectPET", "BoughtPET0")]
    [InlineData("ButtonShop", "wait 0", "PropertiesSkill1/ButtonUpgradeSkill", "LevelSkill10")]
    public void TooFewCoinsChargeNothingAndBlinkTheGcoinTag(string open, string centre, string buy, string key)
    {
        Menu(("Gcoin", 100));
        // "wait 0" is used for rows whose item is already centred.
        Do("click " + open, "wait 0.5", centre, "wait 1", "click " + buy);
        Assert.True(Blinks("TagGcoin"));
        Assert.Equal(100, PlayerPrefs.GetInt("Gcoin"));
        // The coins stay at 100 and the item's key stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void SelectButtonShowsInBattleSelectOrPriceAndHidesForHeroesNotForSale()
    {
        Menu(("Gcoin", 100), ("CharactorIsBought1", 1));
        // Hero1 is owned through its saved key, so centring it offers Select instead of a price.
        Do("click ButtonHero", "wait 0.5", "click Hero1", "wait 1");
        Assert.Equal("Select", Text("TextCostCharactor"));
        Do("click ButtonSelectCharactor");
        Assert.Equal("In Battle", Text("TextCostCharactor"));
        Assert.Equal(1, PlayerPrefs.GetInt("CharactorIndex"));
        // Selecting a hero that is already owned costs nothing.
        Assert.Equal(100, PlayerPrefs.GetInt("Gcoin"));
        Do("click Hero0", "wait 1");
        Assert.Equal("Select", Text("TextCostCharactor"));
        Do("drag ScrollCharactor -6 0", "wait 1");
        Assert.Equal("Coming Soon", Text("NameCharactor"));
        // The Coming Soon slot hides the select button and shows MaskGradient.
        Assert.False(Active("ButtonSelectCharactor"));
        Assert.True(Active("MaskGradient"));
    }

    [Theory]
    [InlineData("Skill1", 6, "6/20", "2500", "TimeAttack: 8s", "CoolDown: 38s")]
    [InlineData("Skill1", 7, "7/20", "3000", "TimeAttack: 8s", "CoolDown: 37s")]
    [InlineData("Healthy", 3, "3/20", "2800", "Healthy: 900", null)]
    [InlineData("Healthy", 20, "20/20", "Max Level", "Healthy: 3450", null)]
    [InlineData("Skill3", 6, "6/6", "Max Level", "CoolDown: 6s", null)]
    public void UpgradeCostsAndValuesFollowTheLevel(string row, int level, string shown, string cost, string value1, string value2)
    {
        // The key ends with the hero's index, 0 here, as LevelSkill11 is read for Hero1 below.
        Menu(("Gcoin", 5000), ("Level" + row + "0", level));
        Do("click ButtonShop", "wait 0.5");
        Assert.Equal(shown, Text("Properties" + row + "/TextParameter"));
        // Skill1 costs 2500 at level 6 and 3000 at level 7. Healthy rises by 150 a level, from 600
        // at level 1 to 900 at 3 and 3450 at 20.
        Assert.Equal(cost, Text("Properties" + row + "/ButtonUpgradeSkill/TextCost"));
        Assert.Equal(value1, Text("Properties" + row + "/TextProperties1"));
        if (value2 != null) Assert.Equal(value2, Text("Properties" + row + "/TextProperties2"));
        Do("click Properties" + row + "/ButtonUpgradeSkill");
        bool max = cost == "Max Level";
        Assert.Equal(max ? level : level + 1, PlayerPrefs.GetInt("Level" + row + "0"));
        // At the maximum level the click changes nothing; otherwise the shown cost is taken from
        // the 5000 coins.
        Assert.Equal(max ? 5000 : 5000 - int.Parse(cost), PlayerPrefs.GetInt("Gcoin"));
    }

    [Fact]
    public void UpgradesAreOnlyForOwnedHeroes()
    {
        Menu(("Gcoin", 5000));
        // Hero1 is centred but not owned.
        Do("click ButtonShop", "wait 0.5", "click Hero1", "wait 1", "click PropertiesSkill1/ButtonUpgradeSkill");
        Assert.Equal("0/20", Text("PropertiesSkill1/TextParameter"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelSkill11"));
        // The level stays at 0 and no coins are taken.
        Assert.Equal(5000, PlayerPrefs.GetInt("Gcoin"));
    }

    [Theory]
    [InlineData(1, "9.4/5.6", "84/46", "700")]
    [InlineData(2, "9.2/5.6", "82/46", "900")]
    [InlineData(19, "5.8/5.6", "48/46", "4300")]
    [InlineData(20, "5.6/5.6", "46/46", "Max Level")]
    public void PetLevelsShowTheirCoolDownsAndUpgradeToTheMaximum(int level, string attack, string skill, string cost)
    {
        // The attack cool-down falls 0.2 a level from 9.6 and the skill 2 a level from 86. The
        // cost is 500 + 200 × level, for example 4300 at level 19.
        Menu(("Gcoin", 5000), ("BoughtPET0", 1), ("LevelPET0", level));
        Do("click ButtonPET", "wait 0.5");
        Assert.Equal(attack, Text("TextParameterProperties1"));
        Assert.Equal(skill, Text("TextParameterProperties2"));
        Assert.Equal(cost, Text("TextCoinUpgrade"));
        Do("click ButtonUpgradePET");
        // Level 20 is the cap: 19 goes up to 20, and 20 stays at 20.
        Assert.Equal(System.Math.Min(level + 1, 20), PlayerPrefs.GetInt("LevelPET0"));
        if (level == 19) Assert.Equal("Max Level", Text("TextCoinUpgrade"));
    }

    [Fact]
    public void UnselectedPetShowsNeitherInTheMenuNorInTheGame()
    {
        Menu(("BoughtPET2", 1), ("PETIndex", 2));
        // Dragging left by 6 centres pet 2, the saved selection.
        Do("click ButtonPET", "wait 0.5", "drag ScrollPET -6 0", "wait 1");
        Assert.Equal("UNSELECT", Text("TextCoinBuyPET"));
        Do("click ButtonSelectPET");
        Assert.Equal("SELECT", Text("TextCoinBuyPET"));
        // Unselecting saves -1.
        Assert.Equal(-1, PlayerPrefs.GetInt("PETIndex"));
        Do("click ButtonExitShop", "wait 0.5");
        Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("PET") && o.activeInHierarchy);
        Do("click ButtonPlayEndLess", "wait 2");
        Assert.Equal("GamePlay", Engine.scene);
        // With no pet selected, the game shows no pet skill button.
        Assert.False(Active("ButtonSkillPET"));
    }

    [Theory]
    [InlineData("drag ScrollPET -3 0")]
    [InlineData("click Laser")]
    public void CarouselCentresTheNextItemOnce(string command)
    {
        Menu();
        Do("click ButtonPET", "wait 0.5");
        ScrollView scroll = Obj("ScrollPET").GetComponent<ScrollView>();
        int centres = 0, outs = 0;
        ScrollView.EventDelegate onCenter = scroll.OnCenter, onOut = scroll.OnOutCenter;
        // The hooks wrap the shop's own handlers, so they still run while the calls are counted.
        scroll.OnCenter = () => { centres++; onCenter(); };
        scroll.OnOutCenter = () => { outs++; onOut(); };
        Do(command, "wait 1");
        Assert.Equal("Laser", scroll.main.name);
        Assert.Equal("Laser", Text("NamePET"));
        // A drag or a click on Laser centres it once, calling each handler exactly once.
        Assert.Equal((1, 1), (centres, outs));
    }

    [Fact]
    public void TooFewGemsBuyNoCoinsAndBlinkTheGemsTag()
    {
        Menu(("Gems", 5));
        Do("click ButtonShop", "wait 0.5", "click TagGcoin", "click Gcoin1000");
        Assert.True(Blinks("TagGems"));
        // 5 gems are fewer than the 10 that 1000 coins cost.
        Assert.Equal((5, 0), (PlayerPrefs.GetInt("Gems"), PlayerPrefs.GetInt("Gcoin")));
    }

    [Fact]
    public void GemPurchaseUnpaidLogsAndPaidAddsTheProductsGems()
    {
        Menu();
        Do("click ButtonShop", "wait 0.5", "click TagGems", "click Gems500", "wait 0.2");
        // Here the purchase fails and is only logged.
        Assert.True(Logged("OnPurchaseFailed"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
        // A direct ProcessPurchase for the gems500 product then adds its 500 gems.
        Purchaser.instance.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("crazyknigh.gems500", ProductType.Consumable))));
        Assert.Equal(500, PlayerPrefs.GetInt("Gems"));
    }

    [Theory]
    [InlineData("TagGems", "FreeGems", "Gems", 5)]
    [InlineData("TagGcoin", "FreeGcoin", "Gcoin", 500)]
    public void FreeGemsAndCoinsComeAfterAVideoThroughTheBonusBoard(string tag, string button, string key, int number)
    {
        Menu();
        Do("click ButtonShop", "wait 0.5", "click " + tag, "click " + button, "wait 0.2");
        Assert.True(Logged("Video completed"));
        Assert.True(Active("BoardBonus"));
        Assert.Equal(number, PlayerPrefs.GetInt(key));
        // MaskFreeGem shows only after free gems.
        Assert.Equal(key == "Gems", Active("MaskFreeGem"));
        Do("wait 2");
        // The bonus board closes by itself within 2 s.
        Assert.False(Active("BoardBonus"));
    }

    [Fact]
    public void NoFreeGemsWithoutALoadedVideo()
    {
        Menu();
        // A timeLoadVideo of 1000 gives the no-video case this test checks.
        Build.Set(RewarVideoUnity.instance, ("timeLoadVideo", 1000f));
        Do("click ButtonShop", "wait 0.5", "click TagGems", "click FreeGems", "wait 0.2");
        Assert.True(Active("MaskButtonFree"));
        Assert.False(Active("BoardBonus"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
    }

    [Fact]
    public void RewardVideo_EndsItsShowingWithoutACallBackAndWhenSkipped()
    {
        Menu();
        RewarVideoUnity video = RewarVideoUnity.instance;
        RewarVideoUnity.ShowVideoRewarUnityStatic();
        // When called this way, the static show leaves showingVideo false.
        Assert.False(video.showingVideo);

        video.showingVideo = true;
        // The ad service answers a skipped video.
        typeof(RewarVideoUnity).GetMethod("HandleShowResult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(video, new object[] { UnityEngine.Advertisements.ShowResult.Skipped });
        // A skipped result also clears showingVideo.
        Assert.False(video.showingVideo);
    }
}
