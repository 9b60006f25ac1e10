using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Bosses, death and the end boards, pets in battle and the in-game menu (J20 to J23), and the rules they rest on.</summary>
public class BossEndTests : HostTest
{
    static Enemy Boss => Game.boss.GetComponent<Enemy>();

    /// <summary>The knight slides up to the boss and swings once.</summary>
    static void SlideAttack() => Do("hold ButtonRight 1.5", "tap ButtonAttack", "wait 0.5");

    /// <summary>The knight strikes the boss's last hit point.</summary>
    static void KillBoss()
    {
        Boss.HP = 1;
        SlideAttack();
    }

    static int Stars()
    {
        Transform stars = Obj("Stars").transform;
        return Enumerable.Range(0, stars.childCount).Count(i => stars.GetChild(i).gameObject.activeSelf);
    }

    static void Die()
    {
        Knight.Hit(10000);
        Do("wait 4");
    }

    [Fact]
    public void J20_BossBarCallsTheDragonWhoseKillWinsMap1()
    {
        Play(1);
        Do("wait 4.5");
        Assert.True(Game.isBoss);
        Assert.True(Active("BossWarning"));
        Assert.True(Dragon.dragon.transform.position == new Vector3(4.5f, -1f, 0f));
        SlideAttack();
        Assert.Equal(19f, Dragon.dragon.hp);

        KillBoss();
        Assert.True(Dragon.dragon.die);
        Assert.True(Game.countScore >= 2000);
        Do("wait 2.5");
        Assert.Equal(0f, Time.timeScale);
        Do("click ButtonExitBoardAchivement");
        Assert.True(Active("BoardVictory"));
        Assert.Equal(3, Stars());
        Assert.Equal(2, PlayerPrefs.GetInt("MapIndex"));
        Do("click ButtonNextMap", "wait 1");
        Assert.Equal("MAP 2", Text("TextCountMap"));
    }

    [Fact]
    public void BossBar_FillsOverTheBossTimeThenCallsIt()
    {
        Play(0, bossTime: 10f);
        Do("wait 4");
        Assert.InRange(Obj("BossBar").transform.localPosition.x, -1.8f, -1.6f);
        Assert.False(Game.isBoss);
        Do("wait 5");
        Assert.Equal(0f, Obj("BossBar").transform.localPosition.x, 1);
        Assert.True(Game.isBoss);
    }

    [Theory]
    [InlineData(1, "Dragon", 20f, 100f, "350/450")]
    [InlineData(2, "Boss2", 35f, 300f, "150/450")]
    [InlineData(3, "Dragon", 40f, 500f, "0/450")]
    public void BossHpAndDamageGrowByMap_ItsFireOrLaserHurtsTheKnight(int map, string boss, float hp, float damage, string blood)
    {
        Play(map);
        Assert.Equal(boss, Game.boss.name);
        Assert.Equal(hp, Boss.hp);
        Assert.Equal(damage, Boss.damage);
        for (int i = 0; i < 30 && Text("TextBlood") == "450/450"; i++) Do("wait 0.5");
        Assert.Equal(blood, Text("TextBlood"));
    }

    [Theory]
    [InlineData(2, true, "Boss2")]
    [InlineData(3, false, "Boss2")]
    public void AfterAKillOnAMap_TheLastBossWinsAndMapsPast2BringBoss2(int map, bool win, string next)
    {
        Play(map);
        Do("wait 4.5");
        KillBoss();
        Assert.Equal(win, Game.win);
        Assert.Equal(win, Game.gameOver);
        Assert.Equal(next, Game.boss.name);
        Assert.Equal(!win, Boss.hp > 0f);
    }

    [Fact]
    public void AfterAKillInEndless_TheOtherBossComesFasterAndTheKnightIsHealed()
    {
        Play(0);
        float speed = Game.speedDefault;
        Do("tap ButtonSupper", "wait 9");
        Knight.Hit(200);
        KillBoss();
        Assert.Equal("Boss2", Game.boss.name);
        Assert.Equal(2, GameManager.mapIndex);
        Assert.True(Game.speedDefault > speed);
        Assert.Equal(Game.speedDefault, Game.speedRun);
        Assert.Equal("450/450", Text("TextBlood"));
        Assert.False(Game.gameOver);

        Boss.timeLife = 1f;
        Do("wait 3");
        KillBoss();
        Assert.Equal("Dragon", Game.boss.name);
        Assert.Equal(3, GameManager.mapIndex);
        float hp = Boss.hp;
        Boss.timeLife = 60f;
        SlideAttack();
        Assert.Equal(hp, Boss.hp);
        Boss.timeLife = 1f;
        Do("wait 1.5");
        Assert.True(Game.isBoss && Dragon.dragon.gameObject.activeSelf);
    }

    [Fact]
    public void WinningAnOlderMap_UnlocksNothing()
    {
        Play(1, saved: () => SaveData.SetMapIndex(3));
        Do("wait 4.5");
        KillBoss();
        Assert.True(Game.win);
        Assert.Equal(3, SaveData.GetMapIndex());
    }

    [Theory]
    [InlineData(8500, 3, 3)]
    [InlineData(5000, 2, 2)]
    [InlineData(2000, 1, 2)]
    [InlineData(0, 0, 2)]
    public void Stars_ByScoreAgainstEnemiesMet_BestKept(int score, int stars, int saved)
    {
        Play(1);
        SaveData.SetStar(1, 2);
        StarManager.countStar = 3;
        Game.countAllEnemy = 100;
        Game.countScore = score;
        Do("wait 4.5");
        KillBoss();
        Do("wait 2.5", "click ButtonExitBoardAchivement");
        Assert.True(Active("BoardVictory"));
        Assert.Equal(stars, Stars());
        Assert.Equal(saved, SaveData.GetStar(1));
    }

    [Fact]
    public void J21_DeathSaveMeThenNoThanksShowsTheGameOverBoard()
    {
        Play(0, bossTime: 60f);
        Game.countCoin = 30;
        Game.countGems = 2;
        Do("wait 1");
        Knight.Hit(10000);
        Do("wait 0.2");
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(Game.cameraEffect.orthographicSize < 5f);
        Do("wait 4");
        Assert.True(Active("BoardSaveMe"));
        Assert.Equal(0f, Time.timeScale);

        Do("click ButtonSaveMe");
        Assert.Equal("3", Text("TextCountPlay"));
        Assert.Equal("450/450", Text("TextBlood"));
        Do("wait 3.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(5f, Game.cameraEffect.orthographicSize);

        Die();
        Do("click ButtonNoThanks");
        Assert.True(Active("BoardGameOver"));
        Assert.Equal(Game.countScore, SaveData.GetAchivement(2));
        Assert.Equal("SCORE: " + Game.countScore, Text("TextScore"));
        Assert.Equal(Game.countScore, SaveData.GetHighScore());
        Assert.Equal(30, SaveData.GetCoin());
        Assert.Equal(2, SaveData.GetGems());

        Do("click ButtonAddGcoin");
        Assert.True(Active("BoardBonus"));
        Assert.Equal(40, SaveData.GetCoin());
        Assert.False(Active("ButtonAddGcoin"));
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(0, 5)]
    public void Reborns_RunOut(int map, int reborns)
    {
        Play(map, bossTime: 60f);
        for (int i = 0; i < reborns; i++)
        {
            Die();
            Do("click ButtonSaveMe", "wait 3.5");
            Assert.True(Knight.isControlPlayer);
        }
        Die();
        Do("click ButtonSaveMe", "wait 3.5");
        Assert.True(Active("BoardSaveMe"));
        Assert.True(Knight.isDie);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(100000, false)]
    public void GameOverBoard_SavesTheHighScoreOnlyWhenBeaten_AddsTheRunOnceAfterTheMissions(int high, bool beaten)
    {
        Play(1, bossTime: 60f);
        SaveData.SetHighScore(high);
        SaveData.SetCoin(50);
        SaveData.SaveAchivement(0, 10000);
        Game.countCoin = 30;
        Die();
        Do("click ButtonNoThanks");
        Assert.True(Active("BoardAchivement"));
        Assert.False(Active("BoardGameOver"));
        Do("click ButtonExitBoardAchivement");
        Assert.True(Active("BoardGameOver"));
        Assert.Equal(beaten ? Game.countScore : high, SaveData.GetHighScore());
        Assert.Equal(80, SaveData.GetCoin());
    }

    [Fact]
    public void AddGcoin_ShowsOnlyWithAVideoReady()
    {
        Start("GamePlay");
        Die();
        Do("click ButtonNoThanks");
        Assert.True(Active("BoardGameOver"));
        Assert.False(Active("ButtonAddGcoin"));
    }

    [Fact]
    public void J22_AttackPetFollowsShootsOnItsCoolDownAndFiresItsSuper()
    {
        Play(0, pet: 0, bossTime: 60f);
        GameObject enemy = Spawn(2f);
        Assert.Equal("PET0", Game.pet.name);
        Do("wait 10.5");
        Assert.True(enemy.GetComponent<Enemy>().die);
        Assert.True(Vector3.Distance(Game.pet.transform.position, Knight.transform.position + new Vector3(-0.3f, 1.8f, 0f)) < 0.1f);

        Do("tap ButtonSkillPET", "wait 0.7");
        Assert.Equal(36, Engine.Objects.Count(o => o.name == "SupperSkillPET0(Clone)" && o.activeSelf));
        Assert.Equal("85", Obj("ButtonSkillPET/Count").GetComponent<TextMesh>().text);
    }

    static GameObject Spawn(float x)
    {
        GameObject enemy = Object.Instantiate(Resources.Load<GameObject>("Enemy/Enemy1"), new Vector3(x, -2.5f, 0f), Quaternion.identity);
        enemy.name = "Enemy1";
        return enemy;
    }

    [Theory]
    [InlineData(0, 0, 9.6f, 86f)]
    [InlineData(1, 1, 7.8f, 76f)]
    [InlineData(2, 5, 5.5f, 85f)]
    [InlineData(3, 3, 0f, 84f)]
    public void PetCoolDowns_ComeFromItsLevel(int pet, int level, float attack, float super)
    {
        Play(0, pet, saved: () => SaveData.SetLevelPET(pet, level));
        Do("wait 0.1");
        Assert.Equal(attack, Game.pet.GetComponent<Pet>().coolDown, 3);
        Assert.Equal(super, Game.pet.GetComponent<Pet>().coolDownSupperSkill, 3);
    }

    [Fact]
    public void AttackPet_ShootsOnlyLiveActiveEnemiesAhead()
    {
        Play(0, pet: 0, bossTime: 60f);
        Enemy ahead = Spawn(2f).GetComponent<Enemy>(), behind = Spawn(-5f).GetComponent<Enemy>();
        Enemy inactive = Spawn(3f).GetComponent<Enemy>(), dead = Spawn(1f).GetComponent<Enemy>();
        inactive.active = false;
        dead.die = true;
        Do("wait 10.5");
        Assert.True(ahead.die);
        Assert.Single(Game.pet.GetComponent<Pet>().listSkill);
        Assert.False(behind.die || inactive.die);
    }

    [Fact]
    public void LaserPetSuper_StrikesEnemiesButNotTheBoss()
    {
        Play(0, pet: 1);
        Do("wait 4.5");
        GameObject enemy = Spawn(2f);
        float bossHp = Boss.hp;
        Do("tap ButtonSkillPET", "wait 1");
        Assert.True(enemy.GetComponent<Enemy>().die);
        Assert.Equal(bossHp, Boss.hp);
    }

    [Fact]
    public void HealPet_HealsOnItsCoolDownAndFullyWithItsSuper()
    {
        Play(0, pet: 2, bossTime: 60f);
        Knight.Hit(300);
        Do("wait 5");
        Assert.Equal("150/450", Text("TextBlood"));
        Do("wait 2");
        Assert.Equal("200/450", Text("TextBlood"));
        Do("tap ButtonSkillPET");
        Assert.Equal("450/450", Text("TextBlood"));
    }

    [Fact]
    public void CoinPet_FetchesCoinsThatCountFourTimesFor10sAfterItsSuper()
    {
        Play(0, pet: 3, bossTime: 60f);
        Do("tap ButtonSkillPET");
        Assert.True(Game.x4Coin);
        Do("wait 9");
        Assert.True(Game.countCoin > 0);
        Assert.Equal(0, Game.countCoin % 4);
        Do("wait 1.5");
        Assert.False(Game.x4Coin);
        Assert.False(Active("X4Coin"));
    }

    [Fact]
    public void J23_PauseStopsTimeAndSound_ContinueResumesAfterTheCount()
    {
        Start("GamePlay");
        Do("click ButtonPause");
        Assert.True(Active("BoardPause"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Obj("AudioPlay").GetComponent<AudioSource>().isPlaying);
        Do("tap ButtonAttack", "tap ButtonSupper");
        Assert.True(Enabled("ButtonAttack") && Enabled("ButtonSupper"));
        Do("click ButtonRate", "click ButtonShare");
        Assert.True(Logged("OpenURL: https://play.google.com/store"));
        Assert.True(Logged("OpenURL: https://www.facebook.com/dialog/share"));

        Do("click ButtonContinue");
        Assert.False(Active("BoardPause"));
        Assert.Equal("3", Text("TextCountPlay"));
        Assert.True(Obj("AudioPlay").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0f, Time.timeScale);
        Do("wait 3.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Knight.isControlPlayer);
        Do("tap ButtonAttack");
        Assert.False(Enabled("ButtonAttack"));
    }

    [Fact]
    public void EscapeAndFocusLoss_PauseOnlyWhileTheGameIsOn()
    {
        Start("GamePlay");
        Do("key Escape");
        Assert.True(Active("BoardPause"));
        Do("key Escape");
        Assert.False(Active("BoardPause"));
        Do("wait 3.5", "focus off");
        Assert.True(Active("BoardPause"));
        Do("click ButtonContinue", "wait 3.5");
        Knight.Hit(10000);
        Do("wait 0.1", "focus off");
        Assert.False(Active("BoardPause"));
    }

    [Theory]
    [InlineData("ButtonReplay", "GamePlay")]
    [InlineData("ButtonHome", "Menu")]
    public void PauseBoardButtons_LoadTheirScene(string button, string scene)
    {
        Play(2, bossTime: 60f);
        Do("click ButtonPause", "click " + button, "wait 1");
        Assert.True(Logged("GoogleAds: interstitial"));
        Assert.Equal(scene, Engine.scene);
        Assert.False(Active("BoardPause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, GameManager.mapIndex);
        if (scene == "GamePlay")
        {
            Do("tap ButtonSupper");
            Assert.False(Enabled("ButtonSupper"));
        }
    }
}
