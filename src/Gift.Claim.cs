/*
 * Handles a tap on the gift. Once no time remains, it adds the coins of the saved day's gift,
 * moves the day on and starts a new wait. While time remains and a rewarded video is loaded,
 * watching the video runs DegreaseTimeWait and redraws the time left.
 */
using UnityEngine;

public partial class Gift
{
    readonly string str_idDayGift = "dayGift";

    void OnMouseUpAsButton()
    {
        TimeMobie t = GetTimeRemain();
        if (t.hour <= 0 && t.minute <= 0 && t.second <= 0)
        {
            int day = PlayerPrefs.GetInt(str_idDayGift);
            SaveData.SetCoin(SaveData.GetCoin() + SaveData.GetGift(day).coin);
            // The day cycles through 0–6, so after day 6 the gifts start again at day 0.
            PlayerPrefs.SetInt(str_idDayGift, (day + 1) % 7);
            NextTimeTarget();
            DisplayTexTimeRemain();
        }
        else if (RewarVideoUnity.IsLoadVideoUnityStatic())
        {
            RewarVideoUnity.ShowVideoRewarUnityStatic(() =>
            {
                DegreaseTimeWait();
                DisplayTexTimeRemain();
            });
        }
    }
}
