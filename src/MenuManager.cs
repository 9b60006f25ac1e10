/*
 * Runs the main menu scene: it sends OnButton events to menu actions by object name, handles the
 * Escape key, copies saved settings into the UI, and starts GamePlay. Start begins loading
 * GamePlay in the background with activation held back. PlayGame plays the character's click
 * animation, and ChangeScene fades a black sprite in, allows activation, then fades out. The back
 * button doubles as the exit button: its child sprite (stateBack or stateExit) and its name are
 * always swapped together, and both Update and OnUpOver decide what to do from that state. The
 * static instance, set in Awake, lets other scripts reach the warning objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.SceneManagement;
using TMPro;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in every Awake without a check, so the most recently woken menu replaces any
    /// earlier one.
    /// </summary>
    public static MenuManager instance = null;

    [SerializeField] private GameObject black;
    [SerializeField] private SkeletonAnimation menuSkeleton;
    [SerializeField] private GameObject[] pets;
    [SerializeField] private ScrollMap scrollMap;
    [SerializeField] private GameObject buttonStart;
    [SerializeField] private GameObject buttonEndLess;
    [SerializeField] private GameObject buttonBack;
    [SerializeField] private Sprite stateBack;
    [SerializeField] private Sprite stateExit;
    [SerializeField] private GameObject boardExit;    
    [SerializeField] private GameObject boardAchivement;
    [SerializeField] private GameObject shop;
    [SerializeField] private GameObject boardGift;
    [SerializeField] private GameObject buttonAds;
    [SerializeField] private GameObject buttonRestore;
    [SerializeField] private GameObject warningNoAds;
    [SerializeField] private GameObject buttonRewardGift;
    /// <summary>
    /// Shown at Start when a rewarded video is loaded; BuyInShop hides it and turns maskFreeGem on
    /// after a free gem claim.
    /// </summary>
    public GameObject warningFreeGem;
    public GameObject maskFreeGem;
    public GameObject warningClaim;
    /// <summary>
    /// BuyInShop turns this off and on again when a purchase callback returns a null product ID.
    /// </summary>
    public GameObject warning;

    [HideInInspector]
    public OnResizeResolution onResizeResolution;    
    /// <summary>
    /// Local copies of the AudioManager volumes, switched between 0 and 1 by the sound buttons.
    /// </summary>
    private float volumeAudio;
    private float volumeSound;
    [SerializeField] private GameObject buttonSound;
    [SerializeField] private GameObject buttonAudio;
    private bool setting;
    [SerializeField] private float speed = 1f;   
    /// <summary>
    /// Held by Start with allowSceneActivation false until ChangeScene releases it.
    /// </summary>
    private AsyncOperation loadGamPlay;

    public delegate void OnResizeResolution();

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back button's sprite tells the mode. In exit mode, Escape toggles the exit
            // board, but it opens only while the achievement board and the shop are closed.
            // Scrolling takes the board's state from before the toggle, so opening the board
            // disables scrolling and closing it enables scrolling again.
            if (buttonBack.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite == stateExit)
            {
                scrollMap.enableScroll = boardExit.activeSelf;
                boardExit.SetActive(!boardExit.activeSelf && !boardAchivement.activeSelf && !shop.activeSelf);
            }
            else
            {
                // In back mode, Escape does the same as pressing ButtonBack: it returns to the
                // start buttons and restores exit mode.
                buttonStart.SetActive(true);
                buttonEndLess.SetActive(true);
                scrollMap.gameObject.SetActive(false);
                menuSkeleton.loop = true;
                menuSkeleton.AnimationName = "animation1";
                buttonBack.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = stateExit;
                buttonBack.name = "ButtonExit";
            }
        }
    }

    private void Start()
    {
        AudioManager.ChangeAudioBackgroundStatic("AudioMenu");

        OnButton onButton = OnButton.CreateButtonControl();
        onButton.onUpOver += OnUpOver;
        onButton.onClick += OnClick;
        onButton.onDown += OnDown;
        onButton.onExit += OnTurnOff;
        onButton.onUp += OnTurnOff;
        onButton.settingButton.radius = 1f;
        onButton.settingButton.timeClick = 5f;

        volumeAudio = AudioManager.VOLUMEAUDIO;
        volumeSound = AudioManager.VOLUMESOUNDFX;
        SetStateSound();

        SetSkill();        

        SetStateButtonAds();

        // GamePlay is loaded in the background but held from activating until the fade ends.
        loadGamPlay = SceneManager.LoadSceneAsync("GamePlay", LoadSceneMode.Single);
        loadGamPlay.allowSceneActivation = false;
        // Any exception from these two checks is swallowed, so Start still finishes and the scene
        // load above keeps going.
        try
        {
            warningFreeGem.SetActive(RewarVideoUnity.IsLoadVideoUnityStatic());
            
            warningClaim.SetActive(BoardAchivement.IsClaim(true));
        }
        catch
        {
        }
    }

    private void SetStateButtonAds()
    {
        buttonAds.SetActive(!SaveData.IsNoAds());
        buttonRestore.SetActive(!SaveData.IsNoAds());
        warningNoAds.SetActive(!SaveData.IsNoAds());
    }

    private void SetSkill()
    {
        // Skin names are "skins " plus the saved character index, e.g. index 2 selects "skins 2".
        menuSkeleton.Skeleton.SetSkin("skins " + SaveData.GetIndexCharactorUse());
        SetPET();
    }

    private void SetPET()
    {
        // All pets are hidden first so that at most one shows; the saved pet index is used
        // directly as an array index, so it must be below pets.Length.
        for (int i = 0; i < pets.Length; i++)
        {
            pets[i].SetActive(false);
        }

        int iPet = SaveData.GetIndexPETUse();
        if (InfoPET.IsBought(iPet))
        {
            pets[iPet].SetActive(true);
        }
    }

    private void OnUpOver(GameObject button)
    {
        if (button.name == "ButtonPlay")
        {
            buttonBack.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = stateBack;
            buttonBack.name = "ButtonBack";
            // Story mode first shows the map; the level is chosen later by clicking a Land in
            // OnClick.
            GameManager.typeEndLess = false;
            buttonStart.SetActive(false);
            buttonEndLess.SetActive(false);
            ChooseMap();
        }
        else if (button.name == "ButtonPlayEndLess")
        {
            // Endless mode always uses map 1 and starts the game at once, without showing the map.
            GameManager.mapIndex = 1;
            AudioManager.PlayStatic("ChooseMap");
            GameManager.typeEndLess = true;
            buttonStart.SetActive(false);
            buttonEndLess.SetActive(false);
            PlayGame();
        }
        else if (button.name == "ButtonShop")
        {
            // ButtonShop and ButtonHero both open the shop on the Hero tab.
            Shop(ShopManager.TagItem.Hero);
        }
        else if (button.name == "ButtonHero")
        {
            Shop(ShopManager.TagItem.Hero);
        }
        else if (button.name == "ButtonPET")
        {
            Shop(ShopManager.TagItem.Pet);
        }
        else if (button.name == "ButtonAchivement")
        {
            warningClaim.SetActive(false);
            scrollMap.enableScroll = false;
            boardAchivement.SetActive(true);
        }
        else if (button.name == "ButtonExitBoardAchivement")
        {
            scrollMap.enableScroll = true;
            boardAchivement.SetActive(false);
        }
        else if (button.name == "ButtonSetting")
        {
            // The flag flips on each press and drives the Animator bool "Setting" on the button's
            // first child.
            setting = !setting;
            button.transform.GetChild(0).GetComponent<Animator>().SetBool("Setting", setting);
        }
        else if(button.name == "ButtonNoAds")
        {
            Purchaser.instance.BuyProductID("crazyknight.noads", OnBuyAdsComplete);
        }
        else if (button.name == "ButtonRestoreNoAds")
        {
            SaveData.RestoreAds();
        }
        else if (button.name == "ButtonShare")
        {
            AudioManager.PlayStatic("TakeScreenShot");
            GeneralSharing generalSharing = GetComponent<GeneralSharing>();
            if (generalSharing == null)
            {
                generalSharing = this.gameObject.AddComponent<GeneralSharing>();
            }
            generalSharing.OnShareTextWithImage(null);
        }
        else if (button.name == "ButtonLeaderBoard")
        {
            MTServices.GoogleServices.ShowLeaderboardStatic();
        }
        else if (button.name == "ButtonBack")
        {
            buttonStart.SetActive(true);
            buttonEndLess.SetActive(true);
            scrollMap.gameObject.SetActive(false);
            menuSkeleton.loop = true;
            menuSkeleton.AnimationName = "animation1";
            buttonBack.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = stateExit;
            buttonBack.name = "ButtonExit";
        }
        else if (button.name == "ButtonExit")
        {
            scrollMap.enableScroll = false;
            boardExit.SetActive(true);
        }
        else if (button.name == "ButtonExitYES")
        {
            Application.Quit();
        }
        else if (button.name == "ButtonExitNO")
        {
            boardExit.SetActive(false);
            scrollMap.enableScroll = true;
        }
        else if (button.name == "ButtonAudio")
        {
            // 1 - v switches between 1 and 0; child 0 is shown only when the volume is exactly 1,
            // child 1 otherwise.
            volumeAudio = 1f - volumeAudio;
            AudioManager.control.volumeAudio = volumeAudio;            
            bool b = volumeAudio == 1f;
            buttonAudio.transform.GetChild(0).gameObject.SetActive(b);
            buttonAudio.transform.GetChild(1).gameObject.SetActive(!b);
        }
        else if (button.name == "ButtonSound")
        {
            volumeSound = 1f - volumeSound;
            AudioManager.control.volumeSoundFx = volumeSound;
            bool b = volumeSound == 1f;
            buttonSound.transform.GetChild(0).gameObject.SetActive(b);
            buttonSound.transform.GetChild(1).gameObject.SetActive(!b);
        }
        else if (button.name == "ButtonExitShop")
        {
            // The skin and pet are applied again before the shop closes, since the character in
            // use may have changed there.
            SetSkill();
            Shop(false);
        }
        else if (button.name == "ButtonGift")
        {
            OnRewardGift(button);
        }
        else if(button.name == "ButtonRotation")
        {
            if(Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
            else
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }

            // Cancelling first means several taps within 0.5 s give a single resize call.
            CancelInvoke("ResizeResolution");
            Invoke("ResizeResolution", 0.5f);
        }
    }

    private void OnClick(GameObject button)
    {
        if (button.name == "Land")
        {
            int iMap = button.GetComponent<MapManager>().mapIndex;
            // A land can be played only up to the saved map index, e.g. with 3 saved, lands 1 to 3
            // start the game and higher ones are ignored.
            if (iMap <= SaveData.GetMapIndex())
            {
                GameManager.mapIndex = iMap;
                AudioManager.PlayStatic("ChooseMap");
                PlayGame();
            }
        }
    }

    private void ResizeResolution()
    {
        instance.onResizeResolution();
    }

    private void SetStateSound()
    {
        bool b = volumeAudio == 1f;

        buttonAudio.transform.GetChild(0).gameObject.SetActive(b);
        buttonAudio.transform.GetChild(1).gameObject.SetActive(!b);

        b = volumeSound == 1f;
        buttonSound.transform.GetChild(0).gameObject.SetActive(b);
        buttonSound.transform.GetChild(1).gameObject.SetActive(!b);
    }

    /// <summary>
    /// Together with OnTurnOff, hides the play button's sprite while it is held and shows it again
    /// on release or exit.
    /// </summary>
    private void OnDown(GameObject button)
    {
        if (button.name == "ButtonPlay")
        {
            button.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    private void OnTurnOff(GameObject button)
    {
        if (button.name == "ButtonPlay")
        {
            button.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Opening activates the shop object and selects a tab, while Shop(false) closes it through
    /// ShopManager.TurnShop; both set map scrolling to the opposite of the shop's state.
    /// </summary>
    private void Shop(ShopManager.TagItem tagItem)
    {
        shop.SetActive(true);
        ShopManager.shopManager.SetTagItem(tagItem);
        scrollMap.enableScroll = false;
    }

    private void Shop(bool turnOn)
    {
        ShopManager.shopManager.TurnShop(turnOn);
        scrollMap.enableScroll = !turnOn;
    }

    private void PlayGame()
    {
        menuSkeleton.loop = false;
        menuSkeleton.AnimationName = "click play";
        StartCoroutine(ChangeScene());
    }

    private void ChooseMap()
    {
        // ChangeAnimation then sets loop back to true and switches to "clickplay3" in the same
        // frame.
        menuSkeleton.loop = false;
        ChangeAnimation();
    }

    private void ChangeAnimation()
    {
        scrollMap.gameObject.SetActive(true);
        menuSkeleton.loop = true;
        menuSkeleton.AnimationName = "clickplay3";
    }

    // Change Scene
    IEnumerator ChangeScene()
    {
        float a = 0f;
        Color c = black.GetComponent<SpriteRenderer>().color;
        // With speed 1, alpha rises by 0.02 per frame, taking about 40 frames to reach 0.8, then
        // by 0.1 per frame for a few more frames until it is at least 1.1.
        while (a < 0.8f)
        {
            a += speed / 50f;
            black.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, a);
            yield return null;
        }
        while (a < 1.1f)
        {
            a += speed / 10f;
            black.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, a);
            yield return null;
        }

        // Activation is allowed only once the screen is black, so the switch to GamePlay is hidden
        // behind the fade.
        loadGamPlay.allowSceneActivation = true;

        // Alpha is set to 1 before the fade out starts; since GamePlay loads in Single mode, this
        // scene may be unloaded before the loop ends.
        black.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, 1f);
        while (a > 0f)
        {
            a -= speed / 10f;
            black.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, a);
            yield return null;
        }
    }

     private void OnRewardGift(GameObject button)
    {
        boardGift.SetActive(true);
        Gift.DisplayTextTimeRemainStatic();
    }   

    private void OnBuyAdsComplete(string productID)
    {
        // The no-ads buttons and warning are hidden before SaveData records the product ID.
        buttonAds.SetActive(false);
        buttonRestore.SetActive(false);
        warningNoAds.SetActive(false);

        SaveData.BuyAdsComplete(productID);
    }
}
