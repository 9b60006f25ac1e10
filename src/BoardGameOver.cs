/*
 * Runs when the board is enabled: it fills in the score, high score, coins and gems, then adds
 * this round's coins and gems to the saved totals. SetUp runs before SetEarn, so the coin line
 * shows the saved total before the addition, such as "GCOIN: 100 + 20". Disabling the board
 * restores normal time scale.
 */
using UnityEngine;
using MTServices;
using MTGame;

public class BoardGameOver : MonoBehaviour
{
    [SerializeField]
    private TextMesh textScore;
    [SerializeField]
    private TextMesh textHighScore;
    [SerializeField]
    private TextMesh textGcoin;
    [SerializeField]
    private TextMesh textGems;

    private void OnEnable()
    {
        SetUp();
        SetEarn();
    }

    private void SetEarn()
    {
        // Each total is read, increased and written back; GameManager.instance must exist here.
        int gcoin = SaveData.GetCoin();
        gcoin += GameManager.instance.countCoin;
        SaveData.SetCoin(gcoin);
        int gems = SaveData.GetGems();
        gems += GameManager.instance.countGems;
        SaveData.SetGems(gems);
    }

    private void OnDisable()
    {
        // Sets time back to normal speed, so the game is not left frozen by a time scale of 0.
        Time.timeScale = 1;
    }
    private void SetUp()
    {
        int score = GameManager.instance.countScore;
        int highScore = SaveData.GetHighScore();
        // The larger value is reported even when the round did not beat the record. For example, a
        // score of 80 with a high score of 120 reports 120.
        int bestScore = highScore < score ? score : highScore;
        GoogleServices.ReportHighScoresStatic(bestScore);
        // Saved only when strictly greater, so a tie leaves the stored value unchanged.
        if (score > highScore)
        {
            highScore = score;
            SaveData.SetHighScore(highScore);
        }
        textScore.text = "SCORE: " + score;
        textHighScore.text = "HIGH SCORE: " + highScore;
        textGcoin.text = "GCOIN: " + SaveData.GetCoin() + " + " + GameManager.instance.countCoin;
        textGems.text = "GEMS: " + GameManager.instance.countGems;
    }
    /// <summary>
    /// Rebuilds the coin line with an amount from the caller instead of the round's coin count.
    /// </summary>
    public void SetStateGcoin(int gcoin)
    {
        textGcoin.text = "GCOIN: " + SaveData.GetCoin() + " + " + gcoin;
    }
    private void ShowAds()
    {
        GoogleAds.ShowInterstitialStatic(null);
    }
    private void SetUpAchivement()                  // nang cap kill pig + 1
    {
        // Achievements 0 and 2 add up kills and score across rounds, while 3, 4 and 5 are
        // overwritten with this round's values.
        int kill = SaveData.GetAchivement(0);
        kill += GameManager.instance.countKillEnemy;
        SaveData.SaveAchivement(0, kill);
        kill = SaveData.GetAchivement(2);
        kill += GameManager.instance.countScore;
        SaveData.SaveAchivement(2, kill);
        SaveData.SaveAchivement(3, GameManager.instance.countKillEnemy);
        SaveData.SaveAchivement(4, GameManager.instance.countScore);
        SaveData.SaveAchivement(5, GameManager.instance.countKillBoss);

    }
}
