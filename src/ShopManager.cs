/*
 * Runs the shop screen. It registers for press events from OnButton and for centering callbacks
 * from two ScrollViews, then routes each release by tag or name to tab switching, skill upgrades,
 * character buying or selecting, and PET buying, selecting or upgrading. Every purchase goes
 * through CanBought, which deducts coins or gems and saves the balance via SetGcoin or SetGems, or
 * blinks the matching tab when funds are short. Balances animate as counting text, and PET stat
 * bars animate with MoveTowards, each kept to one running coroutine per slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke last; PropertiesSetup calls CanBought through it, so
    /// it must be set before any upgrade press.
    /// </summary>
    public static ShopManager shopManager = null;

    [SerializeField] GameObject shop;

    [SerializeField] ScrollView scrollCharactorLeft;
    [SerializeField] ScrollView scrollPETLeft;

    [SerializeField] TextMesh nameCharactor;
    [SerializeField] TextMesh namePET;
    [SerializeField] TextMesh descriptionPET;
    [SerializeField] TextMesh textBlood;

    [SerializeField] GameObject buttonSelectCharactor;
    [SerializeField] TextMesh textCostCharactor;

    [SerializeField] GameObject[] tagItemShop;
    [SerializeField] GameObject[] allTagItem;

    [SerializeField] Sprite[] stateButtonSelect;

    [SerializeField] GameObject maskGradient;

    [SerializeField] PETObject petObject;

    [SerializeField] PropertiesSetup[] propertiesSetup;

    [SerializeField] TextMesh textCoin;
    [SerializeField] TextMesh textGems;

    [SerializeField] GameObject addCoin;

    [SerializeField] GameObject effectPush;
    [SerializeField] GameObject effectPushButtonUpgradeSkill;

    [SerializeField] GameObject maskButtonFree;

    [SerializeField] GameObject warningFreeGems;
    [SerializeField] GameObject pos1;
    [SerializeField] GameObject pos2;
    [SerializeField] GameObject pos3;

    public GameObject used;

    void Awake()
    {
        shopManager = this;
    }


    private void OnEnable()
    {
        // Passing the saved value back leaves the balance unchanged; start equals end, so the
        // counting effect skips its loop and only writes the number.
        SetGcoin(SaveData.GetCoin());
        SetGems(SaveData.GetGems());

        // The free-gems button stays masked while the rewarded video is not loaded.
        maskButtonFree.SetActive(!RewarVideoUnity.IsLoadVideoUnityStatic());

        // The gem warning marker is parented to pos1 while the shop is enabled, to pos2 when it is
        // disabled, and to pos3 once the Gems tab is chosen.
        SetWarningGem(pos1);
    }

    [SerializeField] Material materialDefaut;

    private void SetWarningGem(GameObject pos)
    {
        warningFreeGems.transform.position = pos.transform.position;
        warningFreeGems.transform.SetParent(pos.transform);
        warningFreeGems.GetComponent<Renderer>().material = materialDefaut;
    }

    private void OnDisable()
    {
        SetWarningGem(pos2);
    }

    void Start()
    {
        // Handlers cover release over a button, press, release and exit; the scroll views report
        // when an item becomes centered, and the PET view also reports when it leaves the center.
        OnButton onButton = OnButton.CreateButtonControl();
        onButton.onUpOver += OnUpOver;
        onButton.onDown += OnDown;
        onButton.onUp += OnUp;
        onButton.onExit += OnExit;

        scrollCharactorLeft.OnCenter = OnCenterScrollViewCharactor;

        scrollPETLeft.OnCenter = OnCenterScrollViewPET;
        scrollPETLeft.OnOutCenter = OnOutCenterScrollViewPET;
    }

    public void TurnShop(bool on)
    {
        shop.SetActive(on);
    }

    /// <summary>
    /// Shop tabs are recognised by tag and every other button by its exact GameObject name, so
    /// renaming a button in the scene drops its action.
    /// </summary>
    private void OnUpOver(GameObject button)
    {
        if(button.tag == "TagShop")
        {
            TagItem tag = button.GetComponent<TagShop>().tagItem;
            SetTagItem(tag);
        }
        else if(button.name == "ButtonUpgradeSkill")
        {

            // Skill upgrades apply to whichever character is centered, through the PropertiesSetup
            // row that owns the pressed button.
            CharactorShop charactorShop = scrollCharactorLeft.main.GetComponent<CharactorShop>();
            button.GetComponentInParent<PropertiesSetup>().Upgrade(charactorShop.indexCharactor);
        }

        //PET
        else if(button.name == "ButtonSelectPET")
        {
            SellectPET(scrollPETLeft.main);
        }
        else if(button.name == "ButtonUpgradePET")
        {
            UpgradePET(scrollPETLeft.main.GetComponent<PETShop>());
        }
        else if(button.name == "ButtonSelectCharactor")
        {
            CharactorShop charactorShop = scrollCharactorLeft.main.GetComponent<CharactorShop>();

            OnSelectCharactor(charactorShop);
            
        }
    }

    private void OnDown(GameObject button)
    {
        if(button.name == "ButtonSelectCharactor" || button.name == "ButtonSelectPET" || button.name == "ButtonUpgradePET")
        {
            // While the button is held, the press effect sits 0.1 in front of it on z.
            effectPush.transform.position = button.transform.position + new Vector3(0,0,-0.1f);
        }

        


        if (button.name == "ButtonUpgradeSkill")
        {
            effectPushButtonUpgradeSkill.transform.position = button.transform.position + new Vector3(0, 0, -0.1f);
        }

        // Pressing the centered PET replays its appear animation.
        if(button == scrollPETLeft.main)
        {
            button.GetComponent<PETShop>().Appear();
        }
    }

    private void OnUp(GameObject button)
    {
        if (button.name == "ButtonSelectCharactor" || button.name == "ButtonSelectPET" || button.name == "ButtonUpgradePET")
        {
            // On release, and likewise on exit, the effect is shifted 100 units along negative z,
            // away from the button.
            effectPush.transform.position += new Vector3(0f, 0f, -100f);
        }


        if (button.name == "ButtonUpgradeSkill")
        {
            effectPushButtonUpgradeSkill.transform.position +=  new Vector3(0f, 0f, -100f);
        }
    }

    private void OnExit(GameObject button)
    {
        if (button.name == "ButtonSelectCharactor" || button.name == "ButtonSelectPET" || button.name == "ButtonUpgradePET")
        {
            effectPush.transform.position +=  new Vector3(0f, 0f, -100f);
        }


        if (button.name == "ButtonUpgradeSkill")
        {
            effectPushButtonUpgradeSkill.transform.position += new Vector3(0f, 0f, -100f);
        }
    }

    private void ShowProperties(int indexCharactor)
    {

        for (int i = 0; i < propertiesSetup.Length; i++)
        {
            propertiesSetup[i].SetProperties(indexCharactor);
        }
    }

    private void OnCenterScrollViewCharactor()
    {
        GameObject main = scrollCharactorLeft.main;

        CharactorShop charactorShop = main.GetComponent<CharactorShop>();

        nameCharactor.text = charactorShop.nameCharactor;

        ShowProperties(charactorShop.indexCharactor);

        StateButtonSelectCharactor(charactorShop);
       
        // Only indices 0 and 1 set the blood bonus text; other characters keep the previous value.
        if(charactorShop.indexCharactor == 0)
        {
            textBlood.text = "+150";
        }
        else if(charactorShop.indexCharactor == 1)
        {
            textBlood.text = "+200";
        }

        AudioManager.PlayStatic("Swipe");
    }

    /// <summary>
    /// Plays Disappear on the PET that was centered when it scrolls away from the center.
    /// </summary>
    private void OnOutCenterScrollViewPET()
    {
        PETShop petShop = scrollPETLeft.main.GetComponent<PETShop>();
        petShop.Disappear();
    }

    private void OnCenterScrollViewPET()
    {
        AudioManager.PlayStatic("Swipe");

        GameObject main = scrollPETLeft.main;
        PETShop petShop = main.GetComponent<PETShop>();

        // The PET's display name is taken from its GameObject name.
        namePET.text = main.name;
        descriptionPET.text = petShop.description;


        petShop.SetState();
        petShop.Appear();

        SetStateButtonSelectPET(petShop);

        int indexPET = petShop.indexPET;
        SetStateInfoPET(indexPET);

        SetStateButtonUpgradePET(indexPET);
    }

    /// <summary>
    /// Sprite index 0 marks the character in battle, 1 an owned character and 2 a price; the in-use
    /// check runs last, so it overrides the owned state.
    /// </summary>
    private void StateButtonSelectCharactor(CharactorShop charactorShop)
    {
        if (charactorShop.buyEnable)
        {
            buttonSelectCharactor.SetActive(true);
            maskGradient.SetActive(false);
            if (SaveData.IsBought(charactorShop.indexCharactor))
            {
                buttonSelectCharactor.GetComponent<SpriteRenderer>().sprite = stateButtonSelect[1];
                textCostCharactor.text = "Select";
            }
            else
            {
                buttonSelectCharactor.GetComponent<SpriteRenderer>().sprite = stateButtonSelect[2];
                int cost = charactorShop.cost;
                textCostCharactor.text = "" + cost;
                maskGradient.SetActive(true);
            }

            if (charactorShop.indexCharactor == SaveData.GetIndexCharactorUse())
            {
                buttonSelectCharactor.GetComponent<SpriteRenderer>().sprite = stateButtonSelect[0];
                textCostCharactor.text = "In Battle";
            }
        }
        else
        {
            // A character not for sale gets no button and stays behind the gradient mask.
            maskGradient.SetActive(true);
            buttonSelectCharactor.SetActive(false);
            buttonSelectCharactor.GetComponent<SpriteRenderer>().sprite = null;
            nameCharactor.text = charactorShop.nameCharactor;
        }
            
    }

    private void OnSelectCharactor(CharactorShop charactorShop)
    {
        // An unowned character that is for sale is bought only if the coins cover its cost; an
        // owned one is made the character in use.
        if (!SaveData.IsBought(charactorShop.indexCharactor) && charactorShop.buyEnable)
        {
            if(CanBought(charactorShop.cost,true))
            {
                SaveData.Buy(charactorShop.indexCharactor);
            }
        }
        else
        {
            SaveData.SetIndexCharactorUse(charactorShop.indexCharactor);
        }
                             
        // The shop item and the button are refreshed even when the purchase failed.
        charactorShop.SetState(); 
        
        StateButtonSelectCharactor(charactorShop);
    }

    /// <summary>
    /// Each entry's numeric value is its index into tagItemShop and allTagItem, so both arrays must
    /// follow this order, from Hero at 0 to Gcoin at 4.
    /// </summary>
    public enum TagItem
    {
        Hero,
        Pet,
        Skill,
        Gems,
        Gcoin,
    }

    public void SetWarningTagItem(TagItem tagItem)
    {
        int indexTag = (int)tagItem;

        tagItemShop[indexTag].GetComponent<TagShop>().Warning();
    }

    public void SetTagItem(TagItem tagItem)
    {

        if (tagItem == TagItem.Gems)
        {
            SetWarningGem(pos3);
        }

        int indexTag = (int)tagItem;

        // Hides the coin-gain indicator that a running coin animation may have left visible.
        addCoin.SetActive(false);

        EnableAllTagItem(indexTag);
        SetStateTagItem(indexTag);
    }

    /// <summary>
    /// The loop runs over allTagItem but also indexes tagItemShop, so tagItemShop needs at least as
    /// many entries; every tab stops blinking and every panel hides, then the chosen panel shows.
    /// </summary>
    private void EnableAllTagItem(int index)
    {
        for (int i = 0; i < allTagItem.Length; i++)
        {

            tagItemShop[i].GetComponent<TagShop>().ReturnDefault();
            allTagItem[i].SetActive(false);
        }

        allTagItem[index].SetActive(true);
    }

    private void SetStateTagItem(int index)
    {
        for (int i = 0; i < tagItemShop.Length; i++)
        {
            tagItemShop[i].GetComponent<SpriteRenderer>().enabled = true;
        }

        // The chosen tab's sprite is hidden and all the others are shown.
        tagItemShop[index].GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>
    /// Spends as well as checks: on success the balance is already reduced and saved. Example: 500
    /// coins at cost 300 leaves 200 and returns true; cost 600 blinks the Gcoin tab and returns
    /// false with nothing spent.
    /// </summary>
    public bool CanBought(int cost,bool byGcoin)
    {
        if(byGcoin)
        {
            if(OnBuyByCoin(cost))
            {
                return true;
            }
            SetWarningTagItem(TagItem.Gcoin);
        }
        else
        {
            if (OnBuyByGems(cost))
            {
                return true;
            }
            SetWarningTagItem(TagItem.Gems);
        }

        return false;
        
    }

    private bool OnBuyByCoin(int cost)
    {
        int coin = SaveData.GetCoin();
        // A cost equal to the balance is allowed and leaves zero.
        if (cost <= coin)
        {
            coin -= cost;
            SetGcoin(coin);
            return true;
        }

        return false;
    }

    private bool OnBuyByGems(int cost)
    {
        int gems = SaveData.GetGems();
        if (cost <= gems)
        {
            gems -= cost;
            SetGems(gems);
            return true;
        }

        return false;

    }

    Coroutine setGcoin = null;

    public void SetGcoin(int gcoin)
    {
        // The old value must be read before saving, so the animation knows where to count from.
        int coinStart = SaveData.GetCoin();
        SaveData.SetCoin(gcoin);

        // Only one counting animation runs per currency; a new change restarts it from the old
        // saved value.
        if(setGcoin != null)
        {
            StopCoroutine(setGcoin);
        }

        setGcoin = StartCoroutine(Effect(textCoin, coinStart, gcoin,true));
    }

    

    Coroutine setGems = null;
    public void SetGems(int gems)
    {
        int gemsStart = SaveData.GetGems();
        SaveData.SetGems(gems);

        if(setGems != null)
        {
            StopCoroutine(setGems);
        }
        setGems = StartCoroutine(Effect(textGems, gemsStart, gems,false));
    }

    /// <summary>
    /// Counts the label up in growing steps every 0.1 seconds with a sound at each step, then
    /// writes the exact end value. Example from 0 to 100: offset becomes 20, 30, 40 and 50, and the
    /// label reads 20, 50, 90 and 140 before settling on 100. When the value falls or stays the
    /// same, the loop is skipped and the end value appears at once.
    /// </summary>
    IEnumerator Effect(TextMesh textMesh, int coinStart, int CoinEnd,bool isCoin)
    {
        int offset = 10;

        if (isCoin)
        {
            // The coin-gain indicator is visible only while coins are counting.
            addCoin.SetActive(true);
        }
        else
        {
            addCoin.SetActive(false);
        }

        while (coinStart < CoinEnd)
        {
            AudioManager.PlayStatic("CollectGcoin");
            coinStart += offset += 10;

            
            textMesh.text = "" + coinStart;

            yield return new WaitForSeconds(0.1f);
        }

        if (isCoin)
        {
            textMesh.text = "" + SaveData.GetCoin();
        }
        else
        {
            textMesh.text = "" + SaveData.GetGems();
        }

        addCoin.SetActive(false);


        textMesh.text = "" + CoinEnd;
    }


    /// <summary>
    /// One slot per stat bar, indexed 0 to 2, so each bar has at most one running animation.
    /// </summary>
    Coroutine[] setScaleNext = new Coroutine[3];

    private void SetScaleNext(GameObject bar,float scale, int indexProperties)
    {
        if (setScaleNext[indexProperties] != null)
        {
            StopCoroutine(setScaleNext[indexProperties]);
        }


        // While this object's own active flag is off, no animation starts and the bar keeps its
        // old scale.
        if (gameObject.activeSelf)
        {
            setScaleNext[indexProperties] = StartCoroutine(ScaleTo(bar,new Vector3(scale,1f,1f)));
        }
    }


    Coroutine[] setScale = new Coroutine[3];
    private void SetScale(GameObject bar, float scale,int indexProperties)
    {
        if (setScale[indexProperties] != null)
        {
            StopCoroutine(setScale[indexProperties]);
        }


        if (gameObject.activeSelf)
        {
            setScale[indexProperties] = StartCoroutine(ScaleTo(bar, new Vector3(scale, 1f, 1f)));
        }
    }
    /// <summary>
    /// Moves x, y and z toward the target at half a unit per second of smoothed frame time, so an
    /// empty-to-full bar takes about two seconds; MoveTowards lands exactly on the target, which
    /// ends the loop.
    /// </summary>
    IEnumerator ScaleTo(GameObject target,Vector3 scaleEnd)
    {
        while (target.transform.localScale != scaleEnd)
        {
            target.transform.localScale = Vector3.MoveTowards(target.transform.localScale, scaleEnd, Time.smoothDeltaTime / 2f);
            yield return null;
        }
    }


    //Shop PET
    private void SetStateButtonSelectPET(PETShop petShop)
    {
        int indexPET = petShop.indexPET;

        // An unowned PET hides the upgrade button and shows its level-0 price; an owned one shows
        // SELECT or UNSELECT depending on whether it is in use.
        if(! InfoPET.IsBought(indexPET))
        {
            petObject.buttonUpgradePET.SetActive(false);

            petObject.spriteButtonSelect.sprite = stateButtonSelect[2];
            petObject.textMeshCoinBuyPET.text = "$" + SaveData.GetInfoPET(indexPET, 0).coin;
        }
        else
        {
            petObject.buttonUpgradePET.SetActive(true);

            bool IsPETUse = SaveData.IsPETUse(petShop.indexPET);
            if (IsPETUse)
            {
                petObject.spriteButtonSelect.sprite = stateButtonSelect[0];
                petObject.textMeshCoinBuyPET.text = "UNSELECT";
            }
            else
            {
                petObject.textMeshCoinBuyPET.text = "SELECT";
                petObject.spriteButtonSelect.sprite = stateButtonSelect[1];
            }
        }
    }

    private void SellectPET(GameObject pet) 
    {
        PETShop petShop = pet.GetComponent<PETShop>();
        int indexPET = petShop.indexPET;

        int cost = SaveData.GetInfoPET(indexPET, 0).coin;

        

        if (!InfoPET.IsBought(indexPET))
        {
            if (CanBought(cost,true))
            {
                SaveData.BuyPET(indexPET);
            }
        }
        else
        {

            // Pressing the button for the PET in use saves -1, so no PET is in use; otherwise this
            // PET replaces the current one.
            if (SaveData.GetIndexPETUse() != indexPET)
            {

                SaveData.SetIndexPETUse(indexPET);
            }
            else
            {
                SaveData.SetIndexPETUse(-1);
            }

            
        }

        petShop.SetState();                   
        SetStateButtonSelectPET(petShop);
    }

    private void UpgradePET(PETShop petShop)
    {
        int indexPET = petShop.indexPET;
        int levelPET = SaveData.GetLevelPET(indexPET);

        // The charge is the price of level + 1; at max level nothing is charged or changed.
        if (levelPET < SaveData.GetMaxLevelPET(indexPET))
        {
            int cost = SaveData.GetInfoPET(indexPET, levelPET + 1).coin;
            if (CanBought(cost,true))
            {
                // The pre-increment saves the new level, and the labels, PET and price refresh
                // only after a successful payment.
                SaveData.SetLevelPET(indexPET, ++levelPET);

                SetStateInfoPET(indexPET);
                petShop.SetState();
                SetStateButtonUpgradePET(indexPET);
            }
        }
    }

    private void SetStateButtonUpgradePET(int indexPET)
    {
        int currentLevel = SaveData.GetLevelPET(indexPET);

        if (currentLevel < SaveData.GetMaxLevelPET(indexPET))
        {
            petObject.textMeshCoinUpgrade.text = SaveData.GetInfoPET(indexPET, currentLevel + 1).coin + "";
        }
        else
        {
            petObject.textMeshCoinUpgrade.text = "Max Level";
        }
    }

    private void SetStateInfoPET(int indexPET)
    {
        int currentLevel = SaveData.GetLevelPET(indexPET);
        int maxLevel = SaveData.GetMaxLevelPET(indexPET);

        InfoPET infoPETCurrent = SaveData.GetInfoPET(indexPET, currentLevel);
        // Holds the info for the max level, so each label reads current/max, such as the level-2
        // cool-down beside the top-level one.
        InfoPET infoPETNext = SaveData.GetInfoPET(indexPET, maxLevel);



        petObject.textParameterProperties1.text = "" + MyLib.Round(infoPETCurrent.coolDownAttack,1) + "/" + MyLib.Round(infoPETNext.coolDownAttack,1);
        petObject.textParameterProperties2.text = "" + MyLib.Round(infoPETCurrent.coolDownSkill,1) + "/" + MyLib.Round(infoPETNext.coolDownSkill,1);

        // Bars show currentLevel / maxLevel; example: level 2 of 5 gives 0.4, with the preview
        // bars set to 0.6.
        SetScale(petObject.Properties1PET, (1f * currentLevel) / maxLevel,0);
        SetScale(petObject.Properties2PET, (1f * currentLevel) / maxLevel,1);

        // At max level the preview bars are not rescaled and keep their last width.
        if (currentLevel < maxLevel)
        {
            SetScaleNext(petObject.Properties1PETAfter, (currentLevel + 1f) / maxLevel, 0);
            SetScaleNext(petObject.Properties2PETAfter, (currentLevel + 1f) / maxLevel, 1);
        }
    }

    
}
