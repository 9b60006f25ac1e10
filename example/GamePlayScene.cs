using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The run: the game camera follows the knight over the scrolling map; the UI (controls, texts, boards)
    /// sits apart at y = 100 under its own camera, so touches on it reach only it.
    /// </summary>
    static void GamePlay()
    {
        Persistent();
        GamePlayPrefabs();
        GameObject cam = Camera("Main Camera", 0f, 0f);
        cam.Add<CameraMoveFollow>(("speedMoveFollow", 2f));
        cam.Add<G_Camera>();
        cam.Add<MultiScreen>();
        GameObject uiCam = Camera("CameraUI", 0f, 100f);
        uiCam.Add<Camera>(("depth", 1f));

        GameObject map = Obj("Map");
        GameObject background = Obj("Background", map, 0f, 0f, 10f);
        GameObject mountain = Obj("Mountain", map, 0f, 0f, 9f);
        GameObject item = Obj("Item", map, 0f, 0f, 8f);
        GameObject road = Obj("Road", map, 0f, -2.5f);
        GameObject tableau = Obj("Tableau", map, 0f, 0f, -2f);
        map.Add<MapControlMove>(("background", background), ("mountain", mountain), ("item", item), ("road", road), ("Tableau", tableau));
        map.Add<SceneSetup>(("backGround", Tiles("Background", background, 0f)), ("moutain", Tiles("Moutain", mountain, 1f)),
            ("itemInviroment1", Tiles("ItemInviroment1", item, 2f)), ("itemInviroment2", Tiles("ItemInviroment2", item, 2f)),
            ("frontOfGround", Tiles("FrontOfGround", tableau, 0f)));
        GameObject ground = Obj("Ground", null, 0f, -3.6f);
        ground.tag = "RoadBottom";
        ground.layer = LayerRoad;
        ground.Add<BoxCollider2D>(("size", new Vector2(40f, 1f)));
        ground.Add<Floor>();
        GameObject[] spawn = { Obj("SpawnRoad1", null, 14f, -1.5f), Obj("SpawnRoad2", null, 14f, 0f), Obj("SpawnRoad3", null, 14f, 1.5f) };
        GameObject warningLava = Obj("WarningLava", null, 0f, 4f, 0f, false);
        GameObject bat = Obj("Bat", null, 0f, -2.5f, -100f);
        Bosses();

        GameObject ui = Obj("UI", null, 0f, 100f);
        ui.layer = LayerUI;
        GameObject control = Obj("Control", ui, -6.5f, -3.2f);
        Button("ButtonLeft", control, -1.2f, 0f);
        Button("ButtonRight", control, 1.2f, 0f);
        Button("ButtonUp", control, 0f, 1f);
        Button("ButtonDown", control, 0f, -1f);
        GameObject jumpVertical = Button("ButtonUp", ui, 6.5f, 0f, 1f, 1f, false);
        SkillButton("ButtonAttack", ui, 7f, -3.5f);
        SkillButton("ButtonSupper", ui, 5.3f, -3.9f);
        SkillButton("ButtonProtected", ui, 5.5f, -2.2f);
        SkillButton("ButtonSkill", ui, 7.3f, -1.8f);
        GameObject buttonSkillPET = SkillButton("ButtonSkillPET", ui, 3.6f, -4f, false);
        Button("ButtonPause", ui, 8f, 4.3f);

        GameObject bloodBar = Obj("BloodBar", ui, -5f, 4.4f);
        GameObject blood = Obj("Blood", bloodBar);
        blood.Add<SpriteRenderer>();
        blood.Add<Blood>(("bloodGlow", Obj("BloodGlow", bloodBar, 0f, 0f, 0f, false)), ("textBlood", Text("TextBlood", bloodBar)));
        GameObject bossBarFrame = Obj("BossBarFrame", ui, 3f, 4.4f);
        GameObject bossBar = Obj("BossBar", bossBarFrame, -3.3f, 0f);
        GameObject kill = Obj("Kill", ui, 0f, 2f);
        for (int i = 2; i <= 4; i++)
        {
            Text("Kill" + i, kill, 0f, 0f, "Combo x" + i).gameObject.SetActive(false);
        }
        GameObject countPlay = Obj("CountPlay", ui, 0f, 0f, -5f, false);
        countPlay.Add<CountPlay>(("textCountPlay", Text("TextCountPlay", countPlay)));
        countPlay.Add<Clip>(("methods", new[] { "Pop" }), ("at", new[] { 1f }), ("loop", 1f), ("unscaled", true));

        GameObject boardPause = Obj("BoardPause", ui, 0f, 0f, -4f, false);
        boardPause.Add<Animator>();
        foreach (string b in new[] { "ButtonContinue", "ButtonReplay", "ButtonHome", "ButtonShareScreenShot", "ButtonRate", "ButtonShare" })
        {
            Button(b, boardPause, 0f, 0f);
        }
        Layout(boardPause, 2f);
        GameObject buttonAudio = Button("ButtonAudio", boardPause, -1.5f, -2f, 2.5f, 1f);
        Text("Text", buttonAudio);
        GameObject buttonSoundFx = Button("ButtonSoundFx", boardPause, 1.5f, -2f, 2.5f, 1f);
        Text("Text", buttonSoundFx);

        GameObject boardSaveMe = Obj("BoardSaveMe", ui, 0f, 0f, -4f, false);
        Button("ButtonSaveMe", boardSaveMe, -1.5f, -1f, 2f, 1f);
        Button("ButtonNoThanks", boardSaveMe, 1.5f, -1f, 2f, 1f);
        GameObject boardAchivement = AchivementBoard();
        boardAchivement.transform.SetParent(ui.transform, false);
        GameObject boardVictory = EndBoard("BoardVictory", ui, "ButtonNextMap");
        GameObject stars = Obj("Stars", boardVictory, 0f, 2.5f);
        for (int i = 1; i <= 3; i++)
        {
            Obj("Star" + i, stars, i - 2f, 0f).Add<SpriteRenderer>();
        }
        stars.Add<StarManager>();
        GameObject boardGameOver = EndBoard("BoardGameOver", ui, "ButtonShare");
        GameObject bonus = Obj("BoardBonus", ui, 0f, 0f, -6f);
        bonus.Add<BoardBonus>();
        Text("TextBonus", bonus, 0f, 0f, "Bonus!");

        GameObject hud = Obj("Hud", ui, 0f, 4.4f);
        GameObject iconHit = Obj("IconHit", ui, -7f, 3.5f);
        iconHit.Add<Animator>();
        Obj("GameManager").Add<GameManager>(
            ("cameraControl", uiCam), ("bossBar", bossBar), ("bossWarning", Obj("BossWarning", ui, 0f, 3f, 0f, false)), ("waringLava", warningLava),
            ("coinOnRoad", CoinGroups()), ("positionSpawnRoad", spawn), ("coinCountText", Text("TextCoin", hud, -2.5f, 0f, "0")),
            ("score", Text("Score", hud, 0f, 0f, "0")), ("textCountSkill", Text("TextCountSkill", ui, 7.3f, -1.2f)),
            ("scorePlus", Text("ScorePlus", hud, 1.5f, 0f).gameObject), ("countMap", Text("TextCountMap", hud, 0f, -0.6f)),
            ("countPlay", countPlay), ("buttonJumpVertical", jumpVertical), ("cameraEffect", cam), ("parentRoad", road),
            ("glowCoin", Obj("GlowCoin", hud, -2.5f, 0f, 0f, false)), ("coinBoard", Obj("CoinBoard", hud, -2.5f, 0f)),
            ("hitEffect", Obj("HitEffect", ui, 0f, 0f, 0f, false)), ("iconHit", iconHit), ("buttonSkillPET", buttonSkillPET),
            ("kill", kill), ("bat", bat), ("boardSaveMe", boardSaveMe), ("boardAchivement", boardAchivement),
            ("boardVictory", boardVictory), ("boardGameOver", boardGameOver));
        Obj("UIManager").Add<UIManager>(
            ("cameraUI", uiCam), ("layerMask", Mask(LayerUI)), ("boardPause", boardPause), ("countPlay", countPlay),
            ("buttonAudio", buttonAudio), ("buttonSoundFx", buttonSoundFx),
            ("buttonBonusGcoins", new[] { Find(boardGameOver, "ButtonAddGcoin"), Find(boardVictory, "ButtonAddGcoin") }), ("buttonControl", control));
    }

    static GameObject[] Tiles(string name, GameObject parent, float layer)
    {
        GameObject[] tiles = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            tiles[i] = Obj(name + (i + 1), parent, 25.6f * i, 0f);
            tiles[i].Add<SpriteRenderer>();
            tiles[i].Add<BackgroundObject>(("layer", layer));
        }
        return tiles;
    }

    /// <summary>A skill button: its fill Image, an icon (child 0) and its cool-down seconds (child 1).</summary>
    static GameObject SkillButton(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject button = Button(name, parent, x, y, 1.2f, 1.2f, active);
        button.Add<Image>(("fillAmount", 0f));
        Obj("Icon", button).Add<SpriteRenderer>();
        Text("Count", button);
        return button;
    }

    /// <summary>The victory and game-over boards: score, high score, coins and gems, and their buttons.</summary>
    static GameObject EndBoard(string name, GameObject ui, string extraButton)
    {
        GameObject board = Obj(name, ui, 0f, 0f, -4f, false);
        foreach (string b in new[] { "ButtonReplay", "ButtonHome", "ButtonAddGcoin", extraButton })
        {
            Button(b, board, 0f, 0f);
        }
        Layout(board, -2.5f);
        board.Add<BoardGameOver>(("textScore", Text("TextScore", board, 0f, 1.5f)), ("textHighScore", Text("TextHighScore", board, 0f, 0.8f)),
            ("textGcoin", Text("TextGcoin", board, 0f, 0.1f)), ("textGems", Text("TextGems", board, 0f, -0.6f)));
        return board;
    }

    /// <summary>Sets a board's buttons in a row.</summary>
    static void Layout(GameObject board, float y)
    {
        for (int i = 0; i < board.transform.childCount; i++)
        {
            board.transform.GetChild(i).localPosition = new Vector3(2f * i - board.transform.childCount + 1f, y, 0f);
        }
    }
}
