/*
 * Drives the in-game UI: a touch controller enlarges buttons while a finger is over them, and a
 * button controller reports releases to OnUpOver, which dispatches by GameObject name to pause,
 * resume, replay, sharing, reward, sound and revive actions. Pause freezes time and shows the
 * pause board, and the Escape key or losing application focus also pauses. Replay and going home
 * load their scenes inside the callback given to GoogleAds.ShowInterstitialStatic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    private Camera cameraUI;

    [SerializeField]
    private LayerMask layerMask;

    [SerializeField]
    private GameObject boardPause;
    [SerializeField]
    private GameObject countPlay;

    [SerializeField]
    private GameObject buttonAudio;
    [SerializeField]
    private GameObject buttonSoundFx;

    [SerializeField]
    private GameObject[] buttonBonusGcoins;

    [SerializeField]
    private GameObject buttonControl;

    #endregion

    private static System.Action OnButtonClick;
	// Use this for initialization
	void Start ()
    {
        OnTouchButton touchController = OnTouchButton.CreateTouchControl(cameraUI, layerMask);
        touchController.onEnter = OnEnter;
        touchController.onExit = OnExit;

        OnButton buttonController = OnButton.CreateButtonControl();
        buttonController.onUpOver += OnUpOver;

        SetStateButtonAudio();
        SetStateButtonSoundFx();

        // The bonus coin buttons show only if a rewarded video reports as loaded at start.
        buttonBonusGcoins[0].SetActive( RewarVideoUnity.IsLoadVideoUnityStatic());
        buttonBonusGcoins[1].SetActive(RewarVideoUnity.IsLoadVideoUnityStatic());

        // In portrait layout the control button moves by a fixed world offset.
        if(Screen.width < Screen.height)
        {
            buttonControl.transform.position += new Vector3(1.2f, 1, 0);
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Escape toggles the pause, using the pause board's active state as the current pause
        // state.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
           
                if (!boardPause.activeSelf)
                {
                    Pause();
                }
                else
                {
                    Continue();
                }
                
            
        }
	}

    private void OnEnter(GameObject button)
    {
        // OnEnter and OnExit must pair up, since one multiplies and the other divides by 1.5; a
        // missed exit leaves the button enlarged.
        button.transform.localScale *= 1.5f;
    }

    private void OnExit(GameObject button)
    {
        button.transform.localScale /= 1.5f;
    }

    private void OnUpOver(GameObject button)
    {
        // Dispatch relies on exact GameObject names, so renaming a button in the scene silently
        // drops its action.
        if (button.name == "ButtonShare")
        {
            Share();
        }
        else if(button.name == "ButtonReplay")
        {
            Replay();
        }
        else if (button.name == "ButtonHome")
        {
            GoHome();
        }
        else if(button.name == "ButtonRate")
        {
            Rate();
        }
        else if(button.name == "ButtonShareScreenShot")
        {
            AudioManager.PlayStatic("TakeScreenShot");
            GeneralSharing generalSharing = GetComponent<GeneralSharing>();
            if(generalSharing == null)
            {
                generalSharing = gameObject.AddComponent<GeneralSharing>();
            }
            // The pause board is hidden and its animator disabled while sharing, and the
            // completion callback shows the board again.
            boardPause.SetActive(false);
            boardPause.GetComponent<Animator>().enabled = false;
            generalSharing.OnShareTextWithImage( () => { boardPause.SetActive(true);} );
        }
        else if(button.name == "ButtonNextMap")
        {
            NextMap();
        }
        else if(button.name == "ButtonAddGcoin")
        {
            // The bonus board opens only from the rewarded video callback, with BonusGcoin as its
            // result handler.
            RewarVideoUnity.ShowVideoRewarUnityStatic(()=> 
                                                      {
                                                          BoardBonus.CallBoardBonus(BonusGcoin);
                                                      });
           
           
        }
        else if (button.name == "ButtonPause")
        {
            Pause();
        }
        else if(button.name == "ButtonContinue")
        {
            Continue();
        }
        else if(button.name == "ButtonSoundFx")
        {
            ChangeSound(button);
        }
        else if(button.name == "ButtonAudio")
        {
            ChangeAudio(button);
        }
        else if(button.name == "ButtonExitBoardAchivement")
        {
            BoardAchivement.instance.gameObject.SetActive(false);
        }
        else if (button.name == "ButtonSaveMe")
        {
            // Reviving is allowed only while countReborn is above zero; the counter drops before
            // Reborn is called.
            if (GameManager.instance.countReborn > 0)
            {
                GameManager.instance.countReborn--;
                button.transform.parent.gameObject.SetActive(false);
                GameManager.instance.Reborn();
            }
        }
        else if (button.name == "ButtonNoThanks")
        {
            button.transform.parent.gameObject.SetActive(false);
            GameManager.instance.SendMessage("EndGame");
        }
        
    }

   
    /// <summary>
    /// Unity passes true on gaining focus, so this pauses when focus is lost and the game is not
    /// over.
    /// </summary>
    private void OnApplicationFocus(bool isPause)
    {
        if (!isPause && !GameManager.instance.gameOver)
        {
            Pause();
        }
    }

    #region func
    private void GoHome()
    {
        GoogleAds.ShowInterstitialStatic(()=> 
                                         {
                                             StartCoroutine(LoadSceneHome());
                                         });
        

    }

    private IEnumerator LoadSceneHome()
    {
        yield return new WaitForEndOfFrame();
        // Pause sets timeScale to 0, so it is set back to 1 before the menu loads.
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }

    private void Share()
    {
        Application.OpenURL("https://www.facebook.com/dialog/share?app_id=YOUR_FACEBOOK_APP_ID&display=popup&caption=CrazyKnight&href=https://play.google.com/store/apps/details?id=com.Drabevia.Crazy.Knight");
    }

    private void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Drabevia.Crazy.Knight");
    }

    private void Replay()
    {
        GoogleAds.ShowInterstitialStatic(()=> 
                                         {                                           
                                             SceneManager.LoadScene("GamePlay");
                                         });
    }

    private void NextMap()
    {
        // Raises the static map index before reloading the game scene through Replay.
        GameManager.mapIndex++;       
        Replay();
    }

    private void BonusGcoin()
    {
        buttonBonusGcoins[0].SetActive(false);
        buttonBonusGcoins[1].SetActive(false);

        // The board shows about 1.3 times the run's coins, while a third of them, rounded down by
        // integer division, is added to the saved balance: with 300 coins the balance gains 100.
        int countGcoin = GameManager.instance.countCoin;
       

        GameManager.instance.boardGameOver.GetComponent<BoardGameOver>().SetStateGcoin((int)(countGcoin * 1.3f));

        countGcoin /= 3;
        countGcoin *= 1;

        countGcoin += SaveData.GetCoin();

        SaveData.SetCoin(countGcoin);
    }

    private void Pause()
    {
        // timeScale 0 freezes time-based gameplay; LoadSceneHome sets it back to 1.
        Time.timeScale = 0;
        GameManager.gameState = GameManager.GameState.pause;
        AudioManager.PauseStatic();
        countPlay.SetActive(false);
        boardPause.GetComponent<Animator>().enabled = true;
        boardPause.SetActive(true);
    }

    private void Continue()
    {
        AudioManager.ResumeStatic();
        countPlay.SetActive(true);
        boardPause.SetActive(false);
    }

    private void ChangeSound(GameObject button)
    {
        // Subtracting from 1 flips a volume of 0 or 1; other values are mirrored instead, so 0.3
        // becomes 0.7.
        AudioManager.control.volumeSoundFx = 1 - AudioManager.control.volumeSoundFx;

        SetStateButtonSoundFx();
    }

    private void SetStateButtonSoundFx()
    {
        string text = null;

        // The label follows AudioManager.VOLUMESOUNDFX, with zero meaning off; the button's first
        // child must carry a TextMesh.
        if (AudioManager.VOLUMESOUNDFX == 0)
        {
            text = "SOUND OFF";
        }
        else
        {
            text = "SOUND ON";
        }

        buttonSoundFx.transform.GetChild(0).GetComponent<TextMesh>().text = text;
    }

    private void ChangeAudio(GameObject button)
    {
        AudioManager.control.volumeAudio = 1 - AudioManager.control.volumeAudio;

        SetStateButtonAudio();
    }

    private void SetStateButtonAudio()
    {
        string text = null;

        // Same as the sound label, but it reads AudioManager.VOLUMEAUDIO and writes to the audio
        // button's first child.
        if (AudioManager.VOLUMEAUDIO == 0)
        {
            text = "AUDIO OFF";
        }
        else
        {
            text = "AUDIO ON";
        }


        buttonAudio.transform.GetChild(0).GetComponent<TextMesh>().text = text;
    }

    #endregion

}
