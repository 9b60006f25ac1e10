/*
 * Tests the missions board and the daily gift. Each test starts the Menu or GamePlay scene through
 * HostTest, writes starting values with SaveData and PlayerPrefs, then clicks and waits. It checks
 * the boards' TextMesh texts and the saved values. The gift tests set how long the gift waits by
 * rewriting a saved target time with SaveTarget. They read the time left from TextTime, which
 * holds a TimeSpan string that Hours turns into a number of hours.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionGiftTests : HostTest
{
    /// <summary>
    /// Key passed to TimeMobie for the gift's target time; the gift tests move the wait by writing
    /// a new time under it.
    /// </summary>
    const string Target = "timeTarget123432";

    /// <summary>Saves the gift's target on today's date, hours from now (past 23 on late clocks).</summary>
    static void SaveTarget(int hours, int days = 0)
    {
        // Both dates come from one reading of the clock, so hour, minute and second match the
        // date's instant; days moves only the date, so days 1 gives tomorrow at the current time.
        DateTime now = DateTime.Now, day = now.AddDays(days);
        // The instance is discarded; the tests rely on its construction storing the time under
        // Target.
        new TimeMobie(Target, day.Year, day.Month, day.Day, now.Hour + hours, now.Minute, now.Second);
    }

    /// <summary>
    /// A shown value such as "04:59:59" parses to about 4.9997 hours.
    /// </summary>
    static double Hours(string text) => TimeSpan.Parse(text).TotalHours;

    [Fact]
    public void J13_BoardShowsMissionsAndClaimPaysTheReward()
    {
        Start("Menu");
        Assert.False(Active("WarningClaim"));
        SaveData.SaveAchivement(3, 50);
        // The warning is checked after a restart, so it comes from the saved progress read when
        // the scene starts.
        Restart("Menu");
        Assert.True(Active("WarningClaim"));
        Do("click ButtonAchivement", "wait 0.5");
        Assert.False(Active("WarningClaim"));
        Assert.Equal("Killer", Text("Mission3/TextName"));
        // Mission 3 at 50 against a goal of 40 can be claimed, while mission 0 at 0 of 200 cannot.
        Assert.Equal("50/40", Text("Mission3/TextProgress"));
        Assert.Equal("0/200", Text("Mission0/TextProgress"));
        Do("click Mission3/ButtonClaim", "wait 0.2");
        // The claim pays 100 coins and raises the mission to level 1, whose goal is 120 and reward
        // 200, so the same progress of 50 is no longer enough.
        Assert.Equal(100, SaveData.GetCoin());
        Assert.Equal("100", Text("BoardAchivement/TextCoin"));
        Assert.Equal(1, SaveData.GetLevelMission(3));
        Assert.Equal("50/120", Text("Mission3/TextProgress"));
        Assert.Equal("200", Text("Mission3/TextReward"));
        Do("click ButtonExitBoardAchivement", "wait 0.2");
        Assert.False(Active("BoardAchivement"));
    }

    [Theory]
    [InlineData(0, 0, 200, 200)]
    [InlineData(0, 10, 14000, 1400)]
    [InlineData(0, 12, 22000, 1400)]
    [InlineData(1, 13, 1200, 1600)]
    [InlineData(2, 11, 7000000, 1800)]
    [InlineData(3, 12, 3800, 3000)]
    [InlineData(4, 11, 1000000, 3000)]
    [InlineData(5, 11, 14, 3000)]
    [InlineData(6, 8, 9, 2000)]
    [InlineData(6, 9, 10, 2000)]
    public void MissionGoalAndRewardPerLevel(int mission, int level, int goal, int reward)
    {
        // Levels count from 0; goals can be small counts, as for mission 6, or large totals, as
        // for mission 2.
        InfoMission info = SaveData.GetInfoMission(mission, level);
        Assert.Equal((goal, reward), (info.achive, info.reward));
    }

    [Fact]
    public void ClaimPaysOnceAndNotBeforeTheGoal()
    {
        Start("Menu");
        SaveData.SaveAchivement(0, 199);
        SaveData.SaveAchivement(1, 4);
        // At 199 of 200 the claim pays nothing and leaves the level at 0.
        Do("click ButtonAchivement", "wait 0.5", "click Mission0/ButtonClaim", "wait 0.2");
        Assert.Equal((0, 0), (SaveData.GetCoin(), SaveData.GetLevelMission(0)));
        // The first claim on mission 1 pays 400 and moves it to level 1; the second click pays
        // nothing because the next goal is 10 and progress is only 4.
        Do("click Mission1/ButtonClaim", "wait 0.2", "click Mission1/ButtonClaim", "wait 0.2");
        Assert.Equal((400, 1), (SaveData.GetCoin(), SaveData.GetLevelMission(1)));
        Assert.Equal("4/10", Text("Mission1/TextProgress"));
    }

    [Theory]
    [InlineData(false, 0, true, false)]
    [InlineData(true, 0, false, true)]
    [InlineData(true, 1, false, false)]
    [InlineData(true, 1, true, true)]
    public void IsClaimFindsReachedMissionsSeenOrNot(bool reached, int seen, bool onClaim, bool expected)
    {
        Start("Menu");
        SaveData.SaveAchivement(5, reached ? 1 : 0);
        // Claim5 set to 1 marks the reached mission as already seen; IsClaim counts an unseen
        // reached mission in either mode, a seen one only when onClaim is true, and an unreached
        // one not at all.
        PlayerPrefs.SetInt("Claim5", seen);
        Assert.Equal(expected, BoardAchivement.IsClaim(onClaim));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EndOfGameSavesAchievementsAndOpensBoardOnlyForNewClaims(bool seen)
    {
        Start("GamePlay");
        SaveData.SaveAchivement(0, 100);
        SaveData.SaveAchivement(3, 60);
        PlayerPrefs.SetInt("Claim3", seen ? 1 : 0);
        PlayerPrefs.SetInt("Claim5", seen ? 1 : 0);
        GameManager game = GameManager.instance;
        // Ten kills are added to the saved 100 for mission 0, and the boss kill makes mission 5
        // read 1, while mission 3 keeps its saved 60.
        game.countKillEnemy = 10;
        game.countKillBoss = 1;
        game.GameOver(false);
        Do("click ButtonNoThanks", "wait 0.2");
        Assert.Equal(110, SaveData.GetAchivement(0));
        Assert.Equal(game.countScore, SaveData.GetAchivement(2));
        Assert.Equal(60, SaveData.GetAchivement(3));
        Assert.Equal(game.countScore, SaveData.GetAchivement(4));
        Assert.Equal(1, SaveData.GetAchivement(5));
        // With the Claim flags at 0 the new claims open the missions board instead of the
        // game-over board; with them at 1 the game-over board shows.
        Assert.Equal(!seen, Active("BoardAchivement"));
        Assert.Equal(seen, Active("BoardGameOver"));
    }

    [Fact]
    public void WinningAMapSavesItsLevelAndTheBoardLeadsToVictory()
    {
        Start("GamePlay");
        // Both statics are set before the win so it counts for map 1; the saved map index then
        // becomes 2 and the board shows before the victory board.
        GameManager.typeEndLess = false;
        GameManager.mapIndex = 1;
        GameManager.instance.GameOver(true);
        Do("wait 2.5");
        Assert.Equal((1, 2), (SaveData.GetAchivement(6), SaveData.GetMapIndex()));
        Assert.True(Active("BoardAchivement"));
        Do("click ButtonExitBoardAchivement", "wait 0.2");
        Assert.True(Active("BoardVictory"));
    }

    [Fact]
    public void J14_DueGiftPaysTheDaysCoinsAndStartsTheWait()
    {
        Start("Menu");
        Do("click ButtonGift", "wait 0.2");
        Assert.True(Active("Note"));
        // On a fresh save the gift is due at once, so no wait is shown.
        Assert.Equal("", Text("TextTime"));
        Do("click Gift", "wait 0.2");
        // Day 0 pays 250 coins and advances dayGift to 1.
        Assert.Equal((250, 1), (SaveData.GetCoin(), PlayerPrefs.GetInt("dayGift")));
        DateTime now = DateTime.Now;
        // The wait is 8 hours up to hour 16 and otherwise runs to 23:59:59 today; at 20:30 that is
        // about 3.4997 hours.
        double expected = now.Hour <= 16 ? 8 : (now.Date.AddDays(1).AddSeconds(-1) - now).TotalHours;
        Assert.InRange(Hours(Text("TextTime")), expected - 0.001, expected + 0.001);
    }

    [Fact]
    public void GiftAfterDaySixPaysItsCoinsAndWraps()
    {
        Start("Menu");
        PlayerPrefs.SetInt("dayGift", 6);
        Do("click ButtonGift", "wait 0.2", "click Gift", "wait 0.2");
        // Day 6 pays 1000 coins and wraps dayGift back to 0.
        Assert.Equal((1000, 0), (SaveData.GetCoin(), PlayerPrefs.GetInt("dayGift")));
    }

    [Theory]
    [InlineData(5, true, true)]
    [InlineData(2, true, false)]
    [InlineData(5, false, false)]
    public void VideoTakesTwoHoursOffOnlyPastTwoHoursLeft(int hoursLeft, bool videoReady, bool cut)
    {
        Start("Menu");
        // With no video instance, Note stays hidden and clicking Gift changes nothing.
        if (!videoReady) RewarVideoUnity.instance = null;
        SaveTarget(hoursLeft);
        Do("click ButtonGift", "wait 0.2");
        double before = Hours(Text("TextTime"));
        // The upper bound is hoursLeft itself, because some time passes between saving the target
        // and reading it.
        Assert.InRange(before, hoursLeft - 0.001, hoursLeft);
        Assert.Equal(cut, Active("Note"));
        Do("click Gift", "wait 0.2");
        double after = Hours(Text("TextTime"));
        // The cut happens only when more than two hours remain and a video is available; no coins
        // are paid while the gift is waiting.
        Assert.Equal(cut, after <= before - 2);
        Assert.Equal(0, SaveData.GetCoin());
    }

    [Fact]
    public void ClockSetBackADayHidesTheGiftAndWarnsOnce()
    {
        Start("Menu");
        // A target a day ahead at the current time hides the gift and shows PopupHack once, with
        // PlayerHack saved as 1.
        SaveTarget(0, 1);
        Do("click ButtonGift", "wait 0.2");
        Assert.False(Active("Gift"));
        Assert.True(Active("PopupHack"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerHack"));
        Obj("PopupHack").SetActive(false);
        Do("click ButtonGift", "wait 0.2");
        // Reopening the gift after closing the popup does not show it again.
        Assert.False(Active("PopupHack"));
        SaveTarget(1);
        Do("click ButtonGift", "wait 0.2");
        // A target one hour ahead clears both PlayerHack and DisplayPobupWarring.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("PlayerHack"), PlayerPrefs.GetInt("DisplayPobupWarring")));
    }
}
