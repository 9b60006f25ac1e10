using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The Menu scene's shop: heroes, upgrades, pets, coins and gems.</summary>
public class ShopTests : HostTest
{
    /// <summary>The menu with the saved values given, then the commands.</summary>
    static void Menu(params (string key, int value)[] prefs)
    {
        Start("Menu");
        foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
    }

    static bool Blinks(string tag)
    {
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
        Do("drag ScrollCharactor -3 0", "wait 1");
        Assert.Equal("Ronin", Text("NameCharactor"));
        Assert.Equal("8000", Text("TextCostCharactor"));
        Do("click ButtonSelectCharactor", "wait 0.5");
        Assert.Equal("In Battle", Text("TextCostCharactor"));
        Assert.Equal("2000", Text("TextGcoinShop"));
        Assert.Equal(2000, PlayerPrefs.GetInt("Gcoin"));
        Do("click ButtonExitShop", "wait 0.5");
        Assert.False(Active("Shop"));
        Assert.Equal("skins 1", Obj("Knight").GetComponent<SkeletonAnimation>().Skeleton.skin);
    }

    [Fact]
    public void J10_UpgradesRaiseLevelsAndTheGameUsesThem()
    {
        Menu(("Gcoin", 700));
        Do("click ButtonShop", "wait 0.5", "click PropertiesHealthy/ButtonUpgradeSkill", "click PropertiesCoolDownAttack/ButtonUpgradeSkill", "wait 0.5");
        Assert.Equal("1/20", Text("PropertiesHealthy/TextParameter"));
        Assert.Equal("Healthy: 600", Text("PropertiesHealthy/TextProperties1"));
        Assert.Equal("1200", Text("PropertiesHealthy/ButtonUpgradeSkill/TextCost"));
        Assert.Equal("CoolDown: 0.5s", Text("PropertiesCoolDownAttack/TextProperties1"));
        Assert.Equal("0", Text("TextGcoinShop"));
        Do("click ButtonExitShop", "click ButtonPlayEndLess", "wait 2");
        Assert.Equal("GamePlay", Engine.scene);
        Assert.Equal("600/600", Text("TextBlood"));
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
        Assert.Equal("9.6/5.6", Text("TextParameterProperties1"));
        Assert.Equal("86/46", Text("TextParameterProperties2"));
        Do("click ButtonSelectPET", "wait 0.5");
        Assert.Equal("UNSELECT", Text("TextCoinBuyPET"));
        Assert.Equal("500", Text("TextCoinUpgrade"));
        Do("click ButtonUpgradePET", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelPET0"));
        Assert.Equal("9.4/5.6", Text("TextParameterProperties1"));
        Assert.Equal("700", Text("TextCoinUpgrade"));
        Assert.Equal("500", Text("TextGcoinShop"));
        Do("click ButtonExitShop", "wait 0.5");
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
        Assert.Equal(1000, PlayerPrefs.GetInt("Gcoin"));
        int shown = int.Parse(Text("TextGcoinShop"));
        Assert.InRange(shown, 1, 999);
        Do("wait 2");
        Assert.Equal("1000", Text("TextGcoinShop"));
        Assert.Equal("90", Text("TextGemsShop"));
    }
}
