/*
 * Drives one upgradeable stat row of the character shop, picked by the serialized type: one of
 * three skills, attack cool-down or health. SetProperties reads the shown values, the max level
 * and the next level's price from SaveData into the labels, and caches maxLevel and newCost.
 * Upgrade then relies on those cached values, spends coins through the shared ShopManager
 * instance, saves the new level and calls SetProperties again to redraw. The level bar's width
 * animates toward level divided by max level, with at most one scaling coroutine alive at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropertiesSetup : MonoBehaviour
{
    

    [SerializeField] GameObject propertiesBar;
    [SerializeField] GameObject buttonUpgrade;

    [SerializeField] TextMesh textParameter;
    [SerializeField] TextMesh textCost;

    [SerializeField] TextMesh textProperties1;
    [SerializeField] TextMesh textProperties2;

    /// <summary>
    /// Selects which saved stat this row reads, labels and upgrades; every branch and switch case
    /// below keys off it.
    /// </summary>
    [SerializeField] TypeProperties type;
    /// <summary>
    /// Index 0 is the normal upgrade button sprite, and index 1 is shown once the next level would
    /// pass the maximum.
    /// </summary>
    [SerializeField] Sprite[] stateButtonUpgrade;

    /// <summary>
    /// Only SetProperties fills this, so Upgrade does nothing useful until SetProperties has run
    /// once for the character; before that maxLevel is 0 and no level is below it.
    /// </summary>
    private int maxLevel;
    /// <summary>
    /// Price of the next level, kept from the last SetProperties call; it is left unchanged when
    /// the row is already at max level.
    /// </summary>
    private int newCost;

    /// <summary>
    /// Handle of the running bar animation, so SetState can stop it before starting a new one.
    /// </summary>
    Coroutine scaleTo;

    /// <summary>
    /// Delegates to ShopManager.CanBought paying in coins: on true it has already deducted newCost
    /// and saved the balance, and on false it has blinked the coin tab.
    /// </summary>
    private bool CanBought()
    {
        return ShopManager.shopManager.CanBought(newCost,true);
    }

    public void Upgrade(int indexCharactor)
    {

        // A character that is not owned cannot be upgraded, and the row is not redrawn.
        bool IsBought = SaveData.IsBought(indexCharactor);

        if (!IsBought)
        {
            
            return;
        }

        if(type == TypeProperties.Skill1)
        {
            int level = SaveData.GetLevel("Skill1", indexCharactor);
            // Example: with maxLevel 5 a level-4 stat can rise to 5, but a level-5 stat stops here
            // and nothing is charged.
            if(level < maxLevel)
            {
                
                if (CanBought())
                {
                    // The level is saved only after payment succeeded, so a failed purchase leaves
                    // it untouched.
                    SaveData.SetLevelSkill1(level + 1, indexCharactor); 
                }
            }
        }
        else if(type == TypeProperties.Skill2)
        {
            int level = SaveData.GetLevel("Skill2",indexCharactor);
            
            if (level < maxLevel)
            {
                
                if (CanBought())
                {
                    SaveData.SetLevelSkill2(level + 1, indexCharactor);

                    
                }
            }
        }
        else if (type == TypeProperties.Skill3)
        {
            int level = SaveData.GetLevel("Skill3", indexCharactor);
            
            if (level < maxLevel)
            {
                
                if (CanBought())
                {
                    SaveData.SetLevelSkill3(level + 1, indexCharactor);
                }
            }
        }
        else if(type == TypeProperties.CoolDownAttack)
        {
            int level = SaveData.GetLevel("CoolDownAttack", indexCharactor);
            if (level < maxLevel)
            {
                
                if (CanBought())
                {
                    SaveData.SetLevelCoolDownAttack(level + 1, indexCharactor);
                }
            }
        }
        else if(type == TypeProperties.Healthy)
        {
            int level = SaveData.GetLevel("Healthy", indexCharactor);
            if (level < maxLevel)
            {
                
                if (CanBought())
                {
                    SaveData.SetLevelHealthy(level + 1, indexCharactor);
                }
            }
        }
    
        // Redraws the labels, cost and bar from the saved level, which also refreshes maxLevel and
        // newCost for the next press.
        SetProperties(indexCharactor);
    }

    /// <summary>
    /// Thin GetComponent wrapper, used here to reach the upgrade button's SpriteRenderer.
    /// </summary>
    public T Get<T>(GameObject target)
    {
        return target.GetComponent<T>();
    }

    /// <summary>
    /// Each case takes the shown values and maxLevel from one SaveData lookup, then the price from
    /// a second lookup keyed by currentLevel + 1, so coin is the cost of the next level.
    /// </summary>
    public void SetProperties(int indexCharactor)
    {
        int currentLevel;
        int coin = 0;

        float timeSkillAttack = 0f;
        float coolDown = 0f; 

        // Defaults for the max-level case; each branch below overwrites them only when a next
        // level exists.
        textCost.text = "Max Level";
        Get<SpriteRenderer>(buttonUpgrade).sprite = stateButtonUpgrade[0];

        switch (type)
        {
            case TypeProperties.Skill1:

                InfoSkillCharactor infoSkill1 = SaveData.GetInfoSkill1(indexCharactor);
                timeSkillAttack = infoSkill1.timeSkillAttack;
                coolDown = infoSkill1.coolDown;
                maxLevel = infoSkill1.maxLevel;

                currentLevel = SaveData.GetLevel("Skill1", indexCharactor);
                infoSkill1 = SaveData.GetInfoSkill1(currentLevel + 1, indexCharactor);
                coin = infoSkill1.coin;

                textProperties1.text = "TimeAttack: " + timeSkillAttack + "s";
                textProperties2.text = "CoolDown: " + coolDown + "s";


                // Example: with maxLevel 5 and currentLevel 4 the label shows the level-5 price;
                // at currentLevel 5 it stays "Max Level" and the button switches to sprite index
                // 1.
                if (currentLevel + 1 <= maxLevel)
                {
                    textCost.text = "" + coin;
                    newCost = coin;
                }
                else
                {
                    Get<SpriteRenderer>(buttonUpgrade).sprite = stateButtonUpgrade[1]; 
                }
                break;
            case TypeProperties.Skill2:

                InfoSkillCharactor infoSkill2 = SaveData.GetInfoSkill2(indexCharactor);
                timeSkillAttack = infoSkill2.timeSkillAttack;
                coolDown = infoSkill2.coolDown;
                maxLevel = infoSkill2.maxLevel;

                currentLevel = SaveData.GetLevel("Skill2",indexCharactor);
                infoSkill2 = SaveData.GetInfoSkill2(currentLevel + 1,indexCharactor);
                coin = infoSkill2.coin;

                textProperties1.text = "TimeAttack: " + timeSkillAttack + "s";
                textProperties2.text = "CoolDown: " + coolDown + "s";


                if (currentLevel + 1 <= maxLevel)
                {
                    textCost.text = "" + coin;
                    newCost = coin; 
                }
                else
                {
                    Get<SpriteRenderer>(buttonUpgrade).sprite = stateButtonUpgrade[1];
                }
                break;
            case TypeProperties.Skill3:

                InfoSkillCharactor infoSkill3 = SaveData.GetInfoSkill3(indexCharactor);
                timeSkillAttack = infoSkill3.timeSkillAttack;
                coolDown = infoSkill3.coolDown;
                maxLevel = infoSkill3.maxLevel;

                currentLevel = SaveData.GetLevel("Skill3", indexCharactor);
                infoSkill3 = SaveData.GetInfoSkill3(currentLevel + 1, indexCharactor);
                coin = infoSkill3.coin;

                // This row and the cool-down row show a single value, so the second label is
                // cleared.
                textProperties1.text = "CoolDown: " + coolDown + "s";
                textProperties2.text = "";
                

                if (currentLevel + 1 <= maxLevel)
                {
                    textCost.text = "" + coin;
                    newCost = coin;
                }
                else
                {
                    Get<SpriteRenderer>(buttonUpgrade).sprite = stateButtonUpgrade[1];
                }
                break;

            case TypeProperties.CoolDownAttack:

                InfoCoolDownAttack info = SaveData.GetInfoTimeCoolDownAttack(indexCharactor);
                coolDown = info.coolDown;
                maxLevel = info.maxLevel;

                currentLevel = SaveData.GetLevel("CoolDownAttack", indexCharactor);
                info = SaveData.GetInfoTimeCoolDownAttack(currentLevel + 1, indexCharactor);
                coin = info.coin;

                textProperties1.text = "CoolDown: " + coolDown + "s";
                textProperties2.text = "";


                if (currentLevel + 1 <= maxLevel)
                {
                    textCost.text = "" + coin;
                    newCost = coin;
                }
                else
                {
                    Get<SpriteRenderer>(buttonUpgrade).sprite = stateButtonUpgrade[1];
                }
                break;

            case TypeProperties.Healthy:

                InfoHealthy infoHealthy = SaveData.GetInfoHealthy(indexCharactor);
                // timeSkillAttack is reused here to carry the health value into the label.
                timeSkillAttack = infoHealthy.healthy;
                maxLevel = infoHealthy.maxLevel;

                currentLevel = SaveData.GetLevel("Healthy", indexCharactor);
                infoHealthy = SaveData.GetInfoHealthy(currentLevel + 1, indexCharactor);
                coin = infoHealthy.coin;

                textProperties1.text = "Healthy: " + timeSkillAttack;
                textProperties2.text = "";


                if (currentLevel + 1 <= maxLevel)
                {
                    textCost.text = "" + coin;
                    newCost = coin;
                }
                else
                {
                    Get<SpriteRenderer>(buttonUpgrade).sprite = stateButtonUpgrade[1];
                }
                break;

            // An unlisted type draws the bar at level 0 against whatever maxLevel was last cached.
            default:
                currentLevel = 0;
                break;
        }

        SetState(currentLevel, maxLevel);
    }


    /// <summary>
    /// Only x is changed, to level / maxLevel, and y and z keep their values; example: level 3 of 5
    /// gives 0.6 and the label "3/5".
    /// </summary>
    public void SetState(int level, int maxLevel)
    {
        Vector3 scale = propertiesBar.transform.localScale;
        scale.x = level * (1f / maxLevel);

        textParameter.text = "" + level + "/" + maxLevel;


        // Stopping the earlier animation keeps two coroutines from pulling the same bar toward
        // different widths.
        if (scaleTo != null)
        {
            StopCoroutine(scaleTo);
        }

        scaleTo = StartCoroutine(ScaleTo(propertiesBar, scale));
    }

    /// <summary>
    /// Each frame moves a fraction of the remaining gap equal to five times the frame time, so
    /// motion slows near the target; Unity's Vector3 equality is approximate, which is what lets
    /// this loop end.
    /// </summary>
    IEnumerator ScaleTo(GameObject target, Vector3 scale)
    {
        while (target.transform.localScale != scale)
        {
            target.transform.localScale = Vector3.Lerp(target.transform.localScale, scale, Time.deltaTime * 5f);
            yield return null;
        }
    }
}
