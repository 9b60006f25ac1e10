/*
 * Persists player progress in PlayerPrefs through static getters and setters keyed by a string
 * name plus an index, and derives upgrade prices and stats from inline tables for character
 * skills, attack cooldown, health, pets, missions and daily gifts. The small Info classes are
 * plain result holders that these calculators fill in. The per-character level setters write keys
 * of the form "Level"+name+index, which GetLevel reads back, so each single-argument GetInfo
 * overload looks up the stored level and passes it to its table-based twin. Keys missing from
 * PlayerPrefs read as 0, so a new player starts at level 0 with nothing bought, except that the
 * map index defaults to 1 and character 0 always counts as owned.
 */
using UnityEngine;

//-----INFO-SKILL------
public class InfoMission
{
    /// <summary>
    /// Display name taken from the fixed name list in GetInfoMission.
    /// </summary>
    public string nameMission;
    /// <summary>
    /// Target for the requested mission level; past the end of a table it grows linearly.
    /// </summary>
    public int achive;
    public int reward;
}
/// <summary>
/// Price and both cooldowns for one pet at one level, as filled in by SaveData.GetInfoPET.
/// </summary>
public class InfoPET
{
    public float coolDownAttack;
    public float coolDownSkill;
    public int coin;

    public InfoPET(float coolDownAttack, float coolDownSkill, int coin)
    {
        this.coolDownAttack = coolDownAttack;
        this.coolDownSkill = coolDownSkill;
        this.coin = coin;
    }

    /// <summary>
    /// Reads the same "BoughtPET" key that SaveData.BuyPET writes; a missing key reads 0, which
    /// means not bought.
    /// </summary>
    public static bool IsBought(int indexPET)
    {
        return PlayerPrefs.GetInt("BoughtPET" + indexPET) == 1;
    }
}

/// <summary>
/// Price and timings for one skill level; timeSkillAttack stays 0 for the third skill, and maxLevel
/// tells the caller where upgrades stop.
/// </summary>
public class InfoSkillCharactor
{

    public int coin;
    public float coolDown;
    public float timeSkillAttack;
    public int maxLevel;

    public InfoSkillCharactor(int coin, float coolDown, float timeSkillAttack, int maxLevel)
    {
        this.coin = coin;
        this.coolDown = coolDown;
        this.timeSkillAttack = timeSkillAttack;
        this.maxLevel = maxLevel;
    }
}

/// <summary>
/// Price and attack cooldown for one attack-speed upgrade level.
/// </summary>
public class InfoCoolDownAttack
{
    public int coin;
    public float coolDown;
    public int maxLevel;

    public InfoCoolDownAttack(int coin, float coolDown, int maxLevel)
    {
        this.coin = coin;
        this.coolDown = coolDown;
        this.maxLevel = maxLevel;
    }

}

/// <summary>
/// Price and health value for one health upgrade level.
/// </summary>
public class InfoHealthy
{
    public int coin;
    public int healthy;
    public int maxLevel;

    public InfoHealthy(int coin, int healthy, int maxLevel)
    {
        this.coin = coin;
        this.healthy = healthy;
        this.maxLevel = maxLevel;
    }
}

//------------------------
public class SaveData : MonoBehaviour
{
    public static int ratio = 1;

    #region Player Save data
    public static void SetMapIndex(int mapIndex)
    {
        PlayerPrefs.SetInt("MapIndex", mapIndex);       
    }

    public static int GetMapIndex()
    {
        // Defaults to 1 when nothing is saved, unlike the other getters here, which fall back to
        // 0.
        return PlayerPrefs.GetInt("MapIndex", 1);
    }

    public static int GetCoin()
    {

        // Stored under "Gcoin" and reads 0 on a fresh save; UIManager.BonusGcoin adds to it by
        // reading here and writing back through SetCoin.
        return PlayerPrefs.GetInt("Gcoin");
       
    }

    public static void SetCoin( int countGcoin)
    {       
        PlayerPrefs.SetInt("Gcoin", countGcoin);
    }

    public static int GetGems()
    {
        return PlayerPrefs.GetInt("Gems");
    }

    public static void SetGems( int countGems)
    {
        PlayerPrefs.SetInt("Gems", countGems);
    }

    //------ player charactor save data -----

    public static bool CanUpgradeCharactor(int indexCharactor)
    {
        // The flag is stored inverted: the key holds 1 once the character is fully upgraded, so a
        // missing key (0) means upgrades are still allowed.
        return PlayerPrefs.GetInt("Charactor" + indexCharactor + "IsMaxUpgrade") == 0;
    }

    public static void SetUpgradeCharactor(int indexCharactor, bool canUpgrade)
    {
       
        // true is written as 0 and false as 1, keeping the inverted meaning that
        // CanUpgradeCharactor reads.
        PlayerPrefs.SetInt("Charactor" + indexCharactor + "IsMaxUpgrade", canUpgrade ? 0 : 1);
    }

    public static int GetRatioUpgradeCharactor(int indexCharactor)
    {
        return PlayerPrefs.GetInt("CharactorRatioUpgrade" + indexCharactor);
    }

    public static void SetRatioUpgradeCharactor(int indexCharactor, int ratio)
    {
        PlayerPrefs.SetInt("CharactorRatioUpgrade" + indexCharactor, ratio);
    }

    public static bool IsCharactorUse(int indexCharactor)
    {
        // With no saved selection the key reads 0, so character 0 counts as in use by default.
        return indexCharactor == PlayerPrefs.GetInt("CharactorIndex");
    }

    public static int GetIndexCharactorUse()
    {
        return PlayerPrefs.GetInt("CharactorIndex");

    }

    public static void SetIndexCharactorUse(int indexCharactor)
    {
        PlayerPrefs.SetInt("CharactorIndex", indexCharactor);
    }

    public static bool IsBought( int indexCharactor)
    {
        // Character 0 counts as owned even if it was never bought, which matches the default
        // selection of index 0.
        return PlayerPrefs.GetInt("CharactorIsBought" + indexCharactor) == 1 || indexCharactor == 0;
    }

    public static void Buy( int indexCharactor)
    {
        // Buying also selects the character, so the in-use index and the purchase flag change
        // together.
        SetIndexCharactorUse(indexCharactor);
        PlayerPrefs.SetInt("CharactorIsBought" + indexCharactor, 1);
    }
    //___________________

    //-------------- Skill upgrade ---------------------
    public static InfoSkillCharactor GetInfoSkill1(int level, int indexCharactor)
    {
        // These zeros are what the caller gets for levels above maxLevel or for characters other
        // than 0 and 1.
        int coin = 0;
        float coolDown = 0;
        float timeSkillAttack = 0;
        int maxLevel = 20;
        if (level <= maxLevel)
        {
            // One row per character (0 and 1) and one column per level from 0 to 6; level must not
            // be negative, because it indexes these tables directly.
            int[,] arrCoin = new int[,] { { 0, 600, 800, 1000, 1200, 1600, 2000 }, { 0, 300, 500, 800, 1100, 1500, 2000 } };
            float[,] arrCoolDown = new float[,] { { 40, 39, 38, 37, 36, 35, 38 }, { 38, 37, 36, 35, 34, 33, 36 } };
            float[,] arrTimeSkillAttack = new float[,] { { 7, 7, 7, 7, 7, 7, 8 }, { 8, 8, 8, 8, 8, 8, 9 } };

           
            // Only characters 0 and 1 have data; any other index keeps the zero defaults.
            if (indexCharactor < 2)
            {
                if (level <= 6)
                {
                    coin = arrCoin[indexCharactor, level];
                    coolDown = arrCoolDown[indexCharactor, level];
                    timeSkillAttack = arrTimeSkillAttack[indexCharactor, level];
                }
                else
                {

                    // Past level 6 a formula takes over: price rises 500 per level, cooldown steps
                    // down by one and resets every six levels because of the modulo, and attack
                    // time gains 1 every six levels through integer division. For character 0 at
                    // level 9: coin 2000+3*500=3500, cooldown 38-3=35, time 8+3/6=8; at level 12
                    // cooldown is back to 38 and time is 9.
                    if (indexCharactor == 0)
                    {
                        coin = 2000 + (level - 6) * 500;
                        coolDown = 38 - (level - 6) % 6;
                        timeSkillAttack = 8 + (level - 6) / 6;
                    }
                    else if (indexCharactor == 1)
                    {
                        // Same pattern for character 1, starting from its level 6 values of 36 and
                        // 9; at level 20: coin 2000+14*500=9000, cooldown 36-14%6=34, time
                        // 9+14/6=11.
                        coin = 2000 + (level - 6) * 500;
                        coolDown = 36 - (level - 6) % 6;
                        timeSkillAttack = 9 + (level - 6) / 6;
                    }
                }
            }

           
        }
        return new InfoSkillCharactor(coin, coolDown, timeSkillAttack, maxLevel);
    }

    public static InfoSkillCharactor GetInfoSkill1(int indexCharactor)
    {
        // Reads the level stored under "LevelSkill1"+index, the key SetLevelSkill1 writes, and
        // prices that level.
        return GetInfoSkill1(GetLevel("Skill1", indexCharactor), indexCharactor);       
    }

    public static InfoSkillCharactor GetInfoSkill2(int level, int indexCharactor)
    {
        int coin = 0;
        float coolDown = 0;
        float timeSkillAttack = 0;
        int maxLevel = 20;
        if (level <= maxLevel)
        {
            // Same layout as skill 1: rows for characters 0 and 1, columns for levels 0 to 6.
            int[,] arrCoin = new int[,] { { 0, 400, 500, 700, 900, 1100, 1400 }, { 0, 200, 300, 500, 700, 1000, 1400 } };
            float[,] arrCoolDown = new float[,] { { 36, 35, 34, 33, 32, 31, 34 }, { 34, 33, 32, 31, 30, 29, 32 } };
            float[,] arrTimeSkillAttack = new float[,] { { 5, 5, 5, 5, 5, 5, 6 }, { 6, 6, 6, 6, 6, 6, 7 } };

            if (indexCharactor < 2)
            {
                if (level <= 6)
                {
                    coin = arrCoin[indexCharactor, level];
                    coolDown = arrCoolDown[indexCharactor, level];
                    timeSkillAttack = arrTimeSkillAttack[indexCharactor, level];
                }
                else
                {
                    // Beyond level 6 price rises 400 per level, and cooldown and time follow the
                    // same modulo-6 and divide-by-6 pattern as skill 1. For character 1 at level
                    // 9: coin 1400+3*400=2600, cooldown 32-3=29, time 7+3/6=7.
                    if (indexCharactor == 0)
                    {
                        coin = 1400 + (level - 6) * 400;
                        coolDown = 34 - (level - 6) % 6;
                        timeSkillAttack = 6 + (level - 6) / 6;
                    }
                    else if (indexCharactor == 1)
                    {
                        coin = 1400 + (level - 6) * 400;
                        coolDown = 32 - (level - 6) % 6;
                        timeSkillAttack = 7 + (level - 6) / 6;
                    }
                }
            }

           
        }
        return new InfoSkillCharactor(coin, coolDown, timeSkillAttack, maxLevel);
    }

    public static InfoSkillCharactor GetInfoSkill2(int indexCharactor)
    {
        // The level comes from the key that SetLevelSkill2 writes.
        return GetInfoSkill2(GetLevel("Skill2", indexCharactor), indexCharactor);      
    }

    public static InfoSkillCharactor GetInfoSkill3(int level, int indexCharactor)
    {
        int coin = 0;
        float coolDown = 0;
        float timeSkillAttack = 0;
        // Unlike the first two skills, this one has only these tables and no formula past them.
        int[,] arrCoin = new int[,] { { 0, 900, 1500, 2200, 3000, 4000, 5000 }, { 0, 800, 1500, 2000, 2300, 3500, 4000 } };
        float[,] arrCoolDown = new float[,] { { 12, 11, 10, 9, 8, 7, 6 }, { 10, 9, 8, 7, 6, 5, 4 } };

        // Capped at 6 so that the level always fits the seven table columns; above it, or for
        // characters beyond 1, every value stays 0, and timeSkillAttack is never set.
        int maxLevel = 6;
        if (indexCharactor < 2 && level <= maxLevel)
        {            
            coin = arrCoin[indexCharactor, level];
            coolDown = arrCoolDown[indexCharactor, level];
        }
        return new InfoSkillCharactor(coin, coolDown, timeSkillAttack, maxLevel);
    }

    public static InfoSkillCharactor GetInfoSkill3(int indexCharactor)
    {
        return GetInfoSkill3(GetLevel("Skill3", indexCharactor), indexCharactor);
    }

    //------------------------
    //-------------- CoolDown Attack upgrade ---------------------
    public static InfoCoolDownAttack GetInfoTimeCoolDownAttack(int level, int indexCharactor)
    {
        int coin = 0;
        float coolDown = 0;

        int maxLevel = 20;
        if (level <= maxLevel)
        {
            int[,] arrCoin = new int[,] { { 0, 300, 400, 600, 800, 1100, 1400 }, { 0, 200, 300, 400, 600, 900, 1200 } };
            float[,] arrCoolDown = new float[,] { { 0.52f, 0.5f, 0.48f, 0.46f, 0.44f, 0.42f, 0.4f }, { 0.44f, 0.42f, 0.4f, 0.38f, 0.36f, 0.34f, 0.32f } };
          
            if (indexCharactor < 2)
            {
                if (level <= 6)
                {
                    coin = arrCoin[indexCharactor, level];
                    coolDown = arrCoolDown[indexCharactor, level];
                }
                else
                {
                    // Past level 6 price rises 400 per level, and cooldown drops 0.02 per level
                    // without wrapping. For character 0 at level 10: coin 1400+4*400=3000,
                    // cooldown 0.4-4*0.02=0.32; by level 20 it reaches 0.12.
                    if (indexCharactor == 0)
                    {
                        coin = 1400 + (level - 6) * 400;
                        coolDown = 0.4f - (level - 6) * 0.02f;

                    }
                    else if (indexCharactor == 1)
                    {
                        // Character 1 starts from 1200 and 0.32, so at level 20 its cooldown is
                        // 0.32-14*0.02=0.04, still above zero within maxLevel.
                        coin = 1200 + (level - 6) * 400;
                        coolDown = 0.32f - (level - 6) * 0.02f;


                    }
                }
            }
           
        }
        return new InfoCoolDownAttack(coin, coolDown, maxLevel);
    }

    public static InfoCoolDownAttack GetInfoTimeCoolDownAttack(int indexCharactor)
    {
        // The level key is "LevelCoolDownAttack"+index, matching SetLevelCoolDownAttack.
        return GetInfoTimeCoolDownAttack(GetLevel("CoolDownAttack", indexCharactor), indexCharactor);
    }

    //------------------------
    //-------------- Healthy upgrade ---------------------
    public static InfoHealthy GetInfoHealthy(int level, int indexCharactor)
    {
        int coin = 0;
        int healty = 0;

        int maxLevel = 20;
        if (level <= maxLevel)
        {
            // Only levels 0 and 1 are in the tables; column 1 is also the base for every higher
            // level.
            int[,] arrCoin = new int[,] { { 0, 400 }, { 0, 600 } };
            int[,] arrHealthy = new int[,] { { 450, 600 }, { 1000, 1200 } };
           
            if (indexCharactor < 2)
            {
                if(level <= 1)
                {
                    coin = arrCoin[indexCharactor, level];
                    healty = arrHealthy[indexCharactor, level];
                }
                else
                {                   
                    // Linear growth from the level 1 values. For character 0 at level 3: coin
                    // 400+2*800=2000, health 600+2*150=900; for character 1 at level 3: coin
                    // 600+2*900=2400, health 1200+2*200=1600.
                    if (indexCharactor == 0)
                    {
                        coin = arrCoin[indexCharactor, 1] + (level - 1) * 800;
                        healty = arrHealthy[indexCharactor, 1] + (level-1) * 150;

                    }
                    else if (indexCharactor == 1)
                    {
                        coin = arrCoin[indexCharactor, 1] + (level - 1) * 900;
                        healty = arrHealthy[indexCharactor, 1] + (level - 1) * 200;
                    }
                }
            }            

        }

        return new InfoHealthy(coin, healty, maxLevel);
    }

    public static InfoHealthy GetInfoHealthy(int indexCharactor)
    {
        return GetInfoHealthy(GetLevel("Healthy", indexCharactor), indexCharactor);
    }
    //------------------------

    public static void SetLevelSkill1(int level, int indexCharactor)
    {       
        PlayerPrefs.SetInt("LevelSkill1" + indexCharactor, level);
       
    }

    public static void SetLevelSkill2(int level, int indexCharactor)
    {
        
        PlayerPrefs.SetInt("LevelSkill2" + indexCharactor, level);
       
    }

    public static void SetLevelSkill3(int level, int indexCharactor)
    {
        
        PlayerPrefs.SetInt("LevelSkill3" + indexCharactor, level);
       
    }

    public static void SetLevelCoolDownAttack(int level, int indexCharactor)
    {
       
        PlayerPrefs.SetInt("LevelCoolDownAttack" + indexCharactor, level);
       
    }

    public static void SetLevelHealthy(int level, int indexCharactor)
    {
       
        PlayerPrefs.SetInt("LevelHealthy" + indexCharactor, level);
      
    }

    /// <summary>
    /// Builds "Level"+name+index, so name must be exactly "Skill1", "Skill2", "Skill3",
    /// "CoolDownAttack" or "Healthy" to match the setters above; any other name reads an unset key
    /// and returns 0.
    /// </summary>
    public static int GetLevel(string name, int indexCharactor)
    {
        return PlayerPrefs.GetInt("Level" + name + indexCharactor);
    }

    //------------------------

    //-------PET--------------
    public static bool IsPETUse(int indexPET)
    {
        // A missing selection reads 0, so pet 0 counts as selected by default, while ownership is
        // tracked separately by InfoPET.IsBought.
        return indexPET == PlayerPrefs.GetInt("PETIndex");
    }

    public static int GetIndexPETUse()
    {
        return PlayerPrefs.GetInt("PETIndex");

    }

    public static void SetIndexPETUse(int indexPET)
    {
       
        PlayerPrefs.SetInt("PETIndex", indexPET);
       
    }

    public static int GetLevelPET(int indexPET)
    {
        return PlayerPrefs.GetInt("LevelPET" + indexPET);
    }

    /// <summary>
    /// Takes the pet index first and the level second, the reverse of the character level setters.
    /// </summary>
    public static void SetLevelPET( int indexPET,int level)
    {
        
        PlayerPrefs.SetInt("LevelPET" + indexPET, level);
        
    }

    public static int GetMaxLevelPET(int indexPET)
    {
        // One entry per pet, so valid pet indices are 0 to 3; every pet caps at level 20.
        int[] arrLevel = new int[] { 20, 20, 20, 20 };
        return arrLevel[indexPET];
    }

    public static InfoPET GetInfoPET(int indexPET,int level)
    {
        // Each row is one pet (0 to 3); column 0 holds the level 0 value, column 1 the level 1
        // value, and column 2 the step applied per level above 1.
        int[,] costLevelPET = new int[,] { { 5000, 500, 200 }, { 8000, 800, 300 }, { 18000, 1000, 400 }, { 12000, 1400, 250 } };
        float[,] coolDownAttackPET = new float[,] { { 9.6f, 9.4f, 0.2f }, { 8f, 7.8f, 0.2f }, { 6f, 5.9f, 0.1f }, { 0, 0, 0 } };
        float[,] coolDownSkillPET = new float[,] { { 86, 84, 2 }, { 78, 76, 2 }, { 100, 97, 3 }, { 90, 88, 2 } };

        
        int coin = 0;
        float coolDownAttack = 0;
        float coolDownSkill = 0;
        // Levels 0 and 1 read columns 0 and 1 directly.
        if(level < 2)
        {
            coin = costLevelPET[indexPET, level];
            coolDownAttack = coolDownAttackPET[indexPET, level];
            coolDownSkill = coolDownSkillPET[indexPET, level];
        }
        else
        {
            // Higher levels add the step to the price and subtract it from both cooldowns. For pet
            // 0 at level 3: coin 500+2*200=900, attack cooldown 9.4-2*0.2=9.0, skill cooldown
            // 84-2*2=80. Pet 3's attack row is all zeros, so its attack cooldown stays 0.
            coin = costLevelPET[indexPET,1] + (level - 1) * costLevelPET[indexPET, 2];
            coolDownAttack = coolDownAttackPET[indexPET, 1] - (level-1) * coolDownAttackPET[indexPET, 2];
            coolDownSkill = coolDownSkillPET[indexPET, 1] - (level - 1) * coolDownSkillPET[indexPET, 2];
        }
        
        // The constructor takes the cooldowns first and the coin last, unlike the other Info
        // types.
        return new InfoPET(coolDownAttack, coolDownSkill, coin);
    }

    public static void BuyPET(int indexPET)
    {
        // Selects the pet as well as marking it bought, under the key that InfoPET.IsBought reads.
        SetIndexPETUse(indexPET);
        PlayerPrefs.SetInt("BoughtPET" + indexPET, 1);
    }

    //------------------

    public static void SetHighScore(int score)
    {
        // Writes without comparing, so any check against the old score belongs to the caller.
        PlayerPrefs.SetInt("HighScore", score);
    }

    public static int GetHighScore()
    {       

        return PlayerPrefs.GetInt("HighScore");
    }

    public static void RestoreAds()
    {
        // Passes BuyAdsComplete to Purchaser as the callback for restored purchases.
        Purchaser.instance.RestorePurchases(BuyAdsComplete);
    }
   
    public static void BuyAdsComplete(string productID)
    {
        // Only the no-ads product ID sets the flag, and any other ID is ignored; nothing here
        // clears the flag again.
        if(productID == "crazyknight.noads")
        {
            PlayerPrefs.SetInt("NoAds", 1);
        }
    }

    public static bool IsNoAds()
    {
        // True only after BuyAdsComplete has stored 1.
        return PlayerPrefs.GetInt("NoAds") == 1;
    }


    //--------MISSION------------
    //--- mission --------------
    //index : Angry:0, Decision: 1, Tenacity: 2, Killer:3, Record: 4, Skill Up: 5, LevelUp: 6

    public static void SaveLevelMission(int indexMission, int level)
    {
        // Stores the current level for each mission index, using the index order listed above.
        PlayerPrefs.SetInt("LevelMission" + indexMission, level);
    }

    public static int GetLevelMission(int indexMission)
    {
        return PlayerPrefs.GetInt("LevelMission" + indexMission);
    }

    public static InfoMission GetInfoMission(int indexMission, int level)
    {
        // Valid indices are 0 to 6, the length of the name list; any other index fails on the name
        // lookup before any branch runs.
        InfoMission infoMission = new InfoMission();

        string[] arrName = new string[] { "Angry", "Decision", "Tenacity", "Killer", "Record", "Skill Up", "Level Up" };

        infoMission.nameMission = arrName[indexMission];

        // Each mission branch uses its table while the level is inside it; past the end it adds a
        // fixed amount per extra level to the last target and keeps the last reward. For Angry at
        // level 12: 14000+4000*(12-10)=22000, reward 1400.
        if(indexMission == 0)
        {
            int[] arrAchive = new int[] { 200, 500, 800, 1200, 2000, 3000, 4500, 6000, 8000, 11000, 14000 };
            int[] arrReward = new int[] { 200, 400, 600, 800, 1000, 1200, 1400, 1400, 1400, 1400, 1400 };
            if(level < arrAchive.Length)
            {
                infoMission.achive = arrAchive[level];
                infoMission.reward = arrReward[level];
            }
            else
            {
                
                infoMission.achive = arrAchive[arrAchive.Length - 1] + 4000 * (level - (arrAchive.Length - 1));
                infoMission.reward = arrReward[arrReward.Length - 1];
            }
        }


        // Decision adds 200 per level past its table: level 12 gives 600+200*2=1000.
        if(indexMission == 1)
        {
            int[] arrAchive = new int[] { 4, 10, 16, 24, 40, 60, 100, 160, 240, 400, 600 };
            int[] arrReward = new int[] { 400, 800, 1000, 1200, 1400, 1600, 1600, 1600, 1600, 1600, 1600 };
            if (level < arrAchive.Length)
            {
                infoMission.achive = arrAchive[level];
                infoMission.reward = arrReward[level];
            }
            else
            {
                
                infoMission.achive = arrAchive[arrAchive.Length - 1] + 200 * (level - (arrAchive.Length - 1));
                infoMission.reward = arrReward[arrReward.Length - 1];
            }
        }

        if (indexMission == 2)
        {
            int[] arrAchive = new int[] { 100000, 250000, 500000, 900000, 1400000, 2000000, 2600000, 3200000, 4000000, 5000000, 6000000 };
            int[] arrReward = new int[] { 500, 600, 800, 1400, 1800, 1800, 1800, 1800, 1800, 1800, 1800 };
            if (level < arrAchive.Length)
            {
                infoMission.achive = arrAchive[level];
                infoMission.reward = arrReward[level];
            }
            else
            {                 
                infoMission.achive = arrAchive[arrAchive.Length - 1] + 1000000 * (level - (arrAchive.Length - 1));
                infoMission.reward = arrReward[arrReward.Length - 1];
            }
        }

        if (indexMission == 3)
        {
            int[] arrAchive = new int[] { 40, 120, 240, 400, 600, 1000, 1400, 1800, 2200, 2600, 3000 };
            int[] arrReward = new int[] { 100, 200, 400, 800, 1200, 2000, 3000, 3000, 3000, 3000, 3000 };
            if (level < arrAchive.Length)
            {
                infoMission.achive = arrAchive[level];
                infoMission.reward = arrReward[level];
            }
            else
            {                 
                infoMission.achive = arrAchive[arrAchive.Length - 1] + 400 * (level - (arrAchive.Length - 1));
                infoMission.reward = arrReward[arrReward.Length - 1];
            }
        }

        if (indexMission == 4)
        {
            int[] arrAchive = new int[] { 20000, 50000, 100000, 180000, 300000, 400000, 500000, 600000, 700000, 800000, 900000 };
            int[] arrReward = new int[] { 300, 500, 800, 1200, 2000, 2500, 3000, 3000, 3000, 3000, 3000 };
            if (level < arrAchive.Length)
            {
                infoMission.achive = arrAchive[level];
                infoMission.reward = arrReward[level];
            }
            else
            {                 
                infoMission.achive = arrAchive[arrAchive.Length - 1] + 100000 * (level - (arrAchive.Length - 1));
                infoMission.reward = arrReward[arrReward.Length - 1];
            }
        }

        if (indexMission == 5)
        {
            // Skill Up adds 2 per level past its table: level 12 gives 12+2*(12-10)=16.
            int[] arrAchive = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12 };
            int[] arrReward = new int[] { 400, 1000, 2000, 3000, 3000, 3000, 3000, 3000, 3000, 3000, 3000 };
            if (level < arrAchive.Length)
            {
                infoMission.achive = arrAchive[level];
                infoMission.reward = arrReward[level];
            }
            else
            {                 
                infoMission.achive = arrAchive[arrAchive.Length - 1] + 2 * (level - (arrAchive.Length - 1));
                infoMission.reward = arrReward[arrReward.Length - 1];
            }
        }

        if (indexMission == 6)
        {
            // This table has 9 entries rather than 11, so extrapolation starts after level 8:
            // level 10 gives 9+1*(10-8)=11.
            int[] arrAchive = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            int[] arrReward = new int[] { 200, 500, 1000, 2000, 2000, 2000, 2000, 2000, 2000 };
            if (level < arrAchive.Length)
            {
                infoMission.achive = arrAchive[level];
                infoMission.reward = arrReward[level];
            }
            else
            {                
                infoMission.achive = arrAchive[arrAchive.Length - 1] + 1 * (level - (arrAchive.Length - 1));
                infoMission.reward = arrReward[arrReward.Length - 1];
            }
        }

        return infoMission;
    }


    ///------- achivement --------------
    public static void SaveAchivement(int indexMisson, int achive)
    {
        // Progress value per mission index, kept separate from the mission level that
        // SaveLevelMission stores.
        PlayerPrefs.SetInt("SaveAchivement" + indexMisson, achive);
    }

    public static int GetAchivement(int indexMisson)
    {
        return PlayerPrefs.GetInt("SaveAchivement" + indexMisson);
    }
    

    //--------------------------

    public static void SetStar(int mapIndex, int countStar)
    {
        // Star count per map index; maps with no saved value read 0.
        PlayerPrefs.SetInt("CountStar" + mapIndex, countStar);
    }

    public static int GetStar(int mapIndex)
    {
        return PlayerPrefs.GetInt("CountStar" + mapIndex);
    }

    //-------- DAILY GIFT ---------
    public class Gift
    {
        public int day;
        public int coin;
    }
    /// <summary>
    /// Days above 6 wrap to day 0, so the seven rewards repeat (day 7 gives 250); day must not be
    /// negative. Only coin is filled in, and day on the returned Gift stays 0.
    /// </summary>
    public static Gift GetGift(int day)
    {
        if(day > 6)
        {
            day = 0;
        }

        Gift gift = new Gift();
        int[] arrCoin = new int[] { 250, 300, 400, 500, 600, 800, 1000 };
        gift.coin = arrCoin[day];
        return gift;
    }
    #endregion


}
