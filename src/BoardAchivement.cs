/*
 * Shows the achievement board with the saved coin count. On wake, if a game is running and no
 * mission reward is waiting, the board hides itself. Disabling the board always hands over to the
 * victory or game-over board, depending on the game result. Clicks on a claim button are passed to
 * the MissionSetup on that button's parent.
 */
using MTGame;
using MTServices;
using UnityEngine;

public class BoardAchivement : MonoBehaviour
{
    public static BoardAchivement instance = null;
    [SerializeField]
    private TextMesh textCoin;

    // Use this for initialization
    void Awake()
    {
        // Set before the claim check, so the instance exists even if the object deactivates itself
        // straight away.
        instance = this;
        // Deactivating here fires OnDisable, so the board is skipped and the result board opens at
        // once.
        if (!IsClaim(false)&& GameManager.instance != null)
            gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        ChangeCoin(SaveData.GetCoin());
    }
    private void OnDisable()
    {
        if (GameManager.instance != null)
        {
            if (GameManager.instance.win)
            {
                GameManager.instance.boardVictory.SetActive(true);
            }
            else
            {
                GameManager.instance.boardGameOver.SetActive(true);
            }
        }
    }
    

    /// <summary>
    /// Returns true at the first of missions 0 to 6 whose achievement count reaches its current
    /// level's target and whose "Claim" preference is 0. With onClaim true, the preference is
    /// ignored. For example, a count of 60 against a target of 50, with the preference unset, gives
    /// true.
    /// </summary>
    public static bool IsClaim(bool onClaim)
    {
        for (int i = 0; i < 7; i++)
        {
            int level = SaveData.GetLevelMission(i);
            InfoMission infoMission = SaveData.GetInfoMission(i, level);
            int achivement = SaveData.GetAchivement(i);
            if (achivement >= infoMission.achive)
            {
                if (PlayerPrefs.GetInt("Claim" + i) == 0 || onClaim)
                {
                    return true;
                }
            }
        }
        return false;
    }
    private void Start()
    {
        OnButton onButton = OnButton.CreateButtonControl();
        onButton.onClick += OnClick;
        onButton.settingButton.radius = 1;                          // vi la sprite nen day nho.
        onButton.settingButton.timeClick = 1;
    }

    private void OnClick(GameObject button)
    {
        if(button.name== "ButtonClaim")
        {
            button.transform.parent.GetComponent<MissionSetup>().OnClaim();
        }
    }
    public void ChangeCoin(int gcoin)
    {
        textCoin.text = string.Empty + gcoin;
    }
}
