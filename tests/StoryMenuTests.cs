/*
 * Drives the Story and Menu scenes with scripted input and checks scene changes, UI state, saved
 * preferences, purchases, sharing and screen rotation. Each test calls Start with a scene, passes
 * Do a sequence of commands such as click, wait, drag and key, and then asserts on text, active
 * objects, saved data, the engine log or camera values. Tests that call Restart reload the scene
 * to show that saved state is read back rather than held only in memory.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoryMenuTests : HostTest
{
    [Fact]
    public void J1_SkipFadesTheStoryIntoTheMenu()
    {
        Start("Story");
        Assert.Equal("Crazy Knight..\n..was born in period of prosperity, happiness.", Text("TextStory"));
        // At 0.2 seconds after the skip the scene is still Story, and by 1.2 seconds it is Menu,
        // so the fade must finish within that window.
        Do("click ButtonSkip", "wait 0.2");
        Assert.Equal("Story", Engine.scene);
        Do("wait 1");
        Assert.Equal("Menu", Engine.scene);
        Assert.True(Active("ButtonPlay"));
    }

    [Fact]
    public void J2_MapBoardScrollsOnItsDiagonalAndAnOpenLandStartsItsMap()
    {
        Start("Menu");
        // The drag is not along the diagonal, yet the asserts require x to equal y and y to exceed
        // 1, so the board must project its movement onto the diagonal.
        Do("click ButtonPlay", "wait 2", "drag Land#3 1.5 0.5");
        Vector3 board = Obj("ScrollMap").transform.position;
        Assert.Equal(board.x, board.y, 3);
        Assert.True(board.y > 1f);
        Do("click Land#1", "wait 2");
        Assert.Equal("GamePlay", Engine.scene);
        Assert.Equal("MAP 1", Text("TextCountMap"));
    }

    [Fact]
    public void J3_EndlessRunStartsWithFiveReborns()
    {
        Start("Menu");
        Do("click ButtonPlayEndLess", "wait 2");
        Assert.Equal("GamePlay", Engine.scene);
        Assert.Equal("Run EndLess", Text("TextCountMap"));
        Assert.Equal(5, GameManager.instance.countReborn);
    }

    [Fact]
    public void J4_SoundSettingsAreAppliedSavedAndReadByThePauseBoard()
    {
        Start("Menu");
        // Both Audio and Sound are switched off here, which is why the pause board later shows
        // AUDIO OFF and SOUND OFF.
        Do("click ButtonSetting", "click ButtonAudio", "click ButtonSound");
        Assert.True(Obj("Settings").GetComponent<Animator>().GetBool("Setting"));
        Assert.True(Active("Off") && !Active("On"));
        Assert.Equal(0f, Obj("AudioManager/AudioMenu").GetComponent<AudioSource>().volume);

        Do("click ButtonPlayEndLess", "wait 2", "click ButtonPause");
        Assert.Equal("AUDIO OFF", Text("ButtonAudio/Text"));
        Assert.Equal("SOUND OFF", Text("ButtonSoundFx/Text"));
        // Turning audio back on in the pause board must carry over to the menu, where the music
        // volume is expected to be 0.6 rather than 0.
        Do("click BoardPause/ButtonAudio");
        Assert.Equal("AUDIO ON", Text("ButtonAudio/Text"));

        Do("click ButtonHome", "wait 1");
        Assert.Equal("Menu", Engine.scene);
        Assert.NotNull(Obj("ButtonAudio/On"));
        Assert.NotNull(Obj("ButtonSound/Off"));
        Assert.Equal(0.6f, Obj("AudioManager/AudioMenu").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void J5_BackLeavesTheMapAndTheExitBoardClosesOrQuits()
    {
        Start("Menu");
        Do("click ButtonPlay", "wait 1", "click ButtonBack");
        Assert.False(Active("ScrollMap"));
        Assert.True(Active("ButtonPlay") && Active("ButtonExit"));
        Do("key Escape");
        Assert.True(Active("BoardExit"));
        Do("click ButtonExitNO");
        Assert.False(Active("BoardExit"));
        Do("click ButtonExit", "click ButtonExitYES");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void J6_RotationFlipsTheScreenAndResizesTheCamera()
    {
        Start("Menu");
        Do("click ButtonRotation", "wait 0.6");
        Assert.True(Screen.width < Screen.height);
        // The expected size is 5 × (16/9) × (1920/1080) ≈ 5 × 1.778 × 1.778 ≈ 15.80; turning back
        // to landscape restores it to 5.
        Assert.Equal(5f * 16f / 9f * 1920f / 1080f, Obj("Main Camera").GetComponent<Camera>().orthographicSize, 3);
        Do("click ButtonRotation", "wait 0.6");
        Assert.True(Screen.width > Screen.height);
        Assert.Equal(5f, Obj("Main Camera").GetComponent<Camera>().orthographicSize, 3);
    }

    [Fact]
    public void J7_NoAdsIsRefusedUnpaidAndHidesTheAdButtonsWhenPaid()
    {
        Start("Menu");
        Do("click ButtonNoAds");
        Assert.True(Logged("OnPurchaseFailed"));
        Assert.True(Active("ButtonNoAds"));
        Assert.False(SaveData.IsNoAds());

        // Calling ProcessPurchase directly with the no-ads product id stands in for a completed
        // store payment.
        Purchaser.instance.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("crazyknight.noads", ProductType.NonConsumable))));
        Assert.False(Active("ButtonNoAds") || Active("ButtonRestoreNoAds") || Active("WarningNoAds"));
        Assert.True(SaveData.IsNoAds());

        // After a reload the ad buttons must stay hidden, so the no-ads flag has to come from
        // SaveData.
        Restart("Menu");
        Assert.False(Active("ButtonNoAds") || Active("ButtonRestoreNoAds") || Active("WarningNoAds"));
    }

    [Fact]
    public void J8_ScreenshotsAreSharedAndTheLeaderboardHoldsTheReportedBest()
    {
        Start("Menu");
        Do("click ButtonPlayEndLess", "wait 2", "click ButtonPause", "click ButtonShareScreenShot");
        Assert.True(Logged("Shared "));
        Assert.True(Active("BoardPause"));

        Do("click ButtonContinue", "wait 4");
        Obj("Player0").GetComponent<Player>().Hit(10000f); // as an enemy's blow would
        Do("wait 5", "click ButtonNoThanks", "wait 1");
        int best = SaveData.GetHighScore();
        Assert.True(best > 0);
        Assert.Equal("HIGH SCORE: " + best, Text("TextHighScore"));

        // The log is cleared so that the next "Shared " entry can only come from the home menu's
        // share button and not from the earlier pause-board share.
        Engine.log.Clear();
        Do("click ButtonHome", "wait 1", "click ButtonShare", "wait 0.1", "click ButtonLeaderBoard");
        Assert.True(Logged("Shared "));
        Assert.True(Logged("Leaderboard: best score " + best));
    }

    [Fact]
    public void MapBoard_OnlyOpenLandsStartAndEscapeComesBack()
    {
        Start("Menu");
        // Only map index 1 is saved, so Land#2 is locked and clicking it must leave the scene on
        // Menu.
        Do("click ButtonPlay", "wait 2", "click Land#2", "wait 2");
        Assert.Equal("Menu", Engine.scene);
        Assert.True(Active("ScrollMap"));
        Assert.Equal(1, SaveData.GetMapIndex());

        Do("key Escape");
        Assert.False(Active("ScrollMap"));
        Assert.True(Active("ButtonPlay") && Active("ButtonExit"));
    }

    [Theory]
    [InlineData("ButtonAchivement", "BoardAchivement")]
    [InlineData("ButtonShop", "Shop")]
    public void ExitBoard_DoesNotOpenOverAnotherBoard(string button, string board)
    {
        Start("Menu");
        // Pressing Escape while another board is open must not stack the exit board on top of it.
        Do("click " + button, "key Escape");
        Assert.True(Active(board));
        Assert.False(Active("BoardExit"));
    }

    [Theory]
    [InlineData("ButtonAudio", "VolumeAudio")]
    [InlineData("ButtonSound", "VolumeSoundFx")]
    public void Volume_FlipsOffAndOnAndIsReadBackAfterARestart(string button, string key)
    {
        Start("Menu");
        Do("click " + button);
        // The fallback of 1 means that reading 0 proves a 0 was actually stored; the later read
        // uses a fallback of 0 for the same reason.
        Assert.Equal(0f, PlayerPrefs.GetFloat(key, 1f));

        Restart("Menu");
        Assert.NotNull(Obj(button + "/Off"));
        Do("click " + button);
        Assert.Equal(1f, PlayerPrefs.GetFloat(key, 0f));
        Assert.NotNull(Obj(button + "/On"));
    }

    [Theory]
    [InlineData("Top", 4.3f, 4.3f + 5f * (16f / 9f * 1920f / 1080f - 1f))]
    [InlineData("Bottom", -4.3f, -4.3f - 5f * (16f / 9f * 1920f / 1080f - 1f))]
    [InlineData("ButtonPlay", 0.5f, 0.5f * 16f / 9f * 1920f / 1080f)]
    public void Rotation_ResizesOnceHalfASecondAfterTheLastTap(string anchored, float before, float after)
    {
        Start("Menu");
        // There are three taps, at 0, 0.3 and 0.6 seconds, and the screen ends up in portrait. At
        // 0.4 seconds after the last tap nothing has moved yet, but by 0.55 seconds it has, so
        // only the last tap triggers the resize. For example, Top moves from 4.3 to 4.3 + 5 ×
        // (3.1605 − 1) ≈ 15.10.
        Do("click ButtonRotation", "wait 0.3", "click ButtonRotation", "wait 0.3", "click ButtonRotation", "wait 0.4");
        Assert.Equal(before, Obj(anchored).transform.position.y, 3);
        Do("wait 0.15");
        Assert.Equal(after, Obj(anchored).transform.position.y, 3);
    }

    [Fact]
    public void NoAds_AnUnknownProductAndARestoreOffAppleSaveNothing()
    {
        Start("Menu");
        // Restore is expected to fail on this platform and must leave the no-ads flag unset.
        Do("click ButtonRestoreNoAds");
        Assert.True(Logged("RestorePurchases FAIL. Not supported on this platform"));
        Assert.False(SaveData.IsNoAds());

        Do("click ButtonNoAds");
        // A product id that does not match is logged as unrecognized, and nothing is saved.
        Purchaser.instance.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("crazyknight.other", ProductType.NonConsumable))));
        Assert.True(Logged("Unrecognized product: 'crazyknight.other'"));
        Assert.False(SaveData.IsNoAds());
    }
}
