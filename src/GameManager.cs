/*
 * Runs one play session of a side-scrolling runner. Awake loads the chosen character and pet from
 * Resources, builds the road pool and collects the enemy and barrier prefabs. Start sets the run
 * speed, the reborn count and the first boss from mapIndex, then starts coroutines that place
 * roads, coins, items and a bat over time. Each frame, touches on named collider buttons drive the
 * Player component, the boss bar advances, and distance adds score. Assigning speedRun restarts
 * the road spawner, and boss kills either end a map run through GameOver or, in endless mode,
 * raise mapIndex and speed and swap bosses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start reads Dragon.dragon or Boss2.boss2, and AfterKillBoss reads Boss2.boss2, so those static
/// references must be set by then.
/// </summary>
public class GameManager : MonoBehaviour {

    public enum GameState
    {
        play, pause
    }

    /// <summary>
    /// Signature shared by SpawnMonster and SpawnBarrier, so SpawnOnRoad can keep them in one list
    /// and pick one at random; maxCount bounds the prefab index that is drawn.
    /// </summary>
    delegate void EventDelegate(Vector3 position, int maxCount);

    [Header("Gameplay")]
    [SerializeField]
    Camera cameraControl;
    [SerializeField]
    GameObject bossBar;
    [SerializeField]
    GameObject bossWarning;
    public GameObject waringLava;
    [SerializeField]
    GameObject[] coinOnRoad;
    [SerializeField]
    Transform[] positionSpawnRoad;
    [SerializeField]
    TextMesh coinCountText;
    [SerializeField]
    TextMesh score;
    public TextMesh textCountSkill;
    [SerializeField]
    GameObject scorePlus;
    public TextMesh countMap;
    [SerializeField]
    GameObject countPlay;
    [SerializeField]
    GameObject buttonJumpVertical;
    /// <summary>
    /// Start sets this and countMaxReborn to 2 in map mode and to 5 in endless mode.
    /// </summary>
    [HideInInspector]
    public int countReborn;
    [HideInInspector]
    public int countMaxReborn;
    public int countScore;
    public int countCoin;
    public int countGems;
    public Camera cameraEffect;
    public GameObject parentRoad;
    [HideInInspector]
    public GameObject boss;
    public GameObject glowCoin; 
    public GameObject coinBoard;
    public GameObject hitEffect;
    public GameObject iconHit;
    /// <summary>
    /// Assigned in Awake; methods in this class read their own fields through it as well.
    /// </summary>
    public static GameManager instance;
    /// <summary>
    /// Set to play in Start; while it is pause, ControlPlayer and ControlBossBar return before
    /// doing anything.
    /// </summary>
    public static GameState gameState;
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public GameObject pet;
    [HideInInspector]
    public bool gameOver;
    [SerializeField]
    Image buttonSkillPET;
    [SerializeField]
    GameObject kill;
    [SerializeField]
    GameObject bat;

    int indexTime;
    /// <summary>
    /// When true, CountCoin(int) multiplies each coin bonus by 4; the plain CountCoin() ignores it.
    /// </summary>
    public bool x4Coin;

    #region float
    /// <summary>
    /// Backing value for speedRun; writing the property instead also retimes road spawning and the
    /// player animator.
    /// </summary>
    float SpeedRun = 1;
    #endregion

    #region List
    List<GameObject> listRoad = new List<GameObject>();
    List<GameObject> listEnemy = new List<GameObject>();
    List<GameObject> listBarrier = new List<GameObject>();
    public List<GameObject> listCoin = new List<GameObject>();
    public float speedDefault = 2;
    /// <summary>
    /// Ten pools, one per listEnemy index, each handed to MyLib.PullingObject together with the
    /// prefab at the same index; ten matches the ten load attempts in GetAllEnemy.
    /// </summary>
    List<GameObject>[] listMonsterArray = new List<GameObject>[]
    {
        new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(),
        new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(),
    };
    /// <summary>
    /// Per-index barrier pools; SpawnBarrier uses only the first three, because higher indices are
    /// instantiated fresh.
    /// </summary>
    List<GameObject>[] listBarrierArray = new List<GameObject>[]
    {
        new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(),
        new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(),
    };
    #endregion

    #region Script
    Player playerControl;
    #endregion

    #region bool
    [HideInInspector]
    public bool isBoss;
    [HideInInspector]
    public bool win;
    /// <summary>
    /// Latch so ControlBossBar activates the boss only once after the bar fills; CallBoss clears it
    /// for the next boss.
    /// </summary>
    bool callBoss;
    #endregion

    #region float
    [HideInInspector]
    public float timeGame;
    #endregion

    #region Coroutine
    /// <summary>
    /// Handle of the running ControlSpawnRoad, kept so the speedRun setter can stop it before it
    /// starts another; without the stop, two spawners would place roads at once.
    /// </summary>
    Coroutine spawnRoad;
    #endregion

    [SerializeField]
    GameObject boardSaveMe, boardAchivement;
    public GameObject boardVictory, boardGameOver;

    public int countKillEnemy;
    public int countAllEnemy;
    public int countKillBoss;

    /// <summary>
    /// Index of the coin pattern placed last; -1 means none yet. SpawnCoinOnRoad uses it to skip a
    /// spawn after the final pattern.
    /// </summary>
    int oldIndexCoin = -1;

    /// <summary>
    /// Static, so it keeps its value outside this instance; Start forces it to 1 in endless mode,
    /// and AfterKillBoss increases it there.
    /// </summary>
    public static int mapIndex = 1;
    public static bool typeEndLess = true;
    public float speedRun
    {
        get
        {
            return SpeedRun;
        }
        set
        {
            SpeedRun = value;
            // The road coroutine computes its wait from speedRun, so it is restarted to pick up
            // the new speed at once instead of finishing a wait based on the old one.
            if (spawnRoad != null)
            {
                StopCoroutine(spawnRoad);
            }
            spawnRoad = StartCoroutine(ControlSpawnRoad());
            // The animator runs at half the run speed (a speed of 2 plays at 1) unless the player
            // cannot die, in which case it plays at normal rate; playerControl must already be
            // set, so the property cannot be assigned before Awake.
            if (!playerControl.cantDie)
            {
                playerControl.bodyAnimator.speed = SpeedRun / 2;
            }
            else
            {
                playerControl.bodyAnimator.speed = 1;
            }
        }
    }
    private void Awake()
    {
        // Set first so anything that runs during the loads below can already reach this manager.
        instance = this;
        AudioManager.ChangeAudioBackgroundStatic("AudioPlay");
        // Frame-rate targets are not applied while vSync is on, so vSync is turned off before the
        // 60 fps target is set.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        // Must run before the next line, because it is what instantiates the player whose Player
        // component is read.
        LoadCharactor();
        playerControl = player.GetComponent<Player>();
        GetAllRoad();
        GetAllEnemy();
        GetAllBarrier();
        GetAllItem();
    }

    /// <summary>
    /// Builds the prefab path from the saved character index, such as "Charactor/Player2", and
    /// spawns it at (-3, 3, 0); a pet is spawned at the same point only if its index is bought and
    /// not negative.
    /// </summary>
    private void LoadCharactor()
    {
        int indexCharactor = SaveData.GetIndexCharactorUse();
        GameObject charactor = Resources.Load("Charactor/Player" + indexCharactor) as GameObject;
        player = Instantiate(charactor, new Vector3(-3,3,0), Quaternion.identity);
        player.name = charactor.name;
        int indexPET = SaveData.GetIndexPETUse();
        if (InfoPET.IsBought(indexPET) && indexPET >= 0)
        {
            GameObject PET = Resources.Load("PET/PET" + indexPET) as GameObject;
            pet = Instantiate(PET, new Vector3(-3, 3, 0), Quaternion.identity);
            pet.name = PET.name;
            // The pet skill button is shown only when a pet exists; ControlPlayer's
            // "ButtonSkillPET" branch reads pet, so the button must stay hidden without one.
            buttonSkillPET.gameObject.SetActive(true);

            Sprite buttonSkillPETImage = Resources.Load<Sprite>("MapGame/ButtonSkillPET" + indexPET);
            buttonSkillPET.sprite = buttonSkillPETImage;
            // The same sprite goes on the Image and on the SpriteRenderer of child 0, so both
            // layers of the button show the pet's icon.
            buttonSkillPET.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = buttonSkillPETImage;
        }
    }
    // Use this for initialization
    void Start()
    {
        // GameOver and EndGame freeze time at 0, so a new session starts by restoring normal time.
        Time.timeScale = 1;
        gameState = GameState.play;
        if (!typeEndLess)
        {
            countMaxReborn = countReborn = 2;
            instance.countMap.text = "MAP " + mapIndex;
        }
        else
        {
            // Endless runs always begin on map 1, with more reborns than a map run.
            mapIndex = 1;
            countMaxReborn = countReborn = 5;
            instance.countMap.text = "Run EndLess";
        }
        gameOver = false;
        // Speed rises by a twelfth per map; with the field's default of 2, map 3 gives 2 + 3/12 =
        // 2.25.
        speedDefault += mapIndex/ 12f;
        // Assigned through the property so the road spawner starts here.
        speedRun = speedDefault;
        // Map 2 opens with Boss2; every other map opens with the dragon.
        if (mapIndex != 2)
            CallBoss(Dragon.dragon.gameObject);
        if(mapIndex == 2)
            CallBoss(Boss2.boss2.gameObject);
        // The vertical jump button appears only in portrait, where the screen is taller than it is
        // wide.
        buttonJumpVertical.SetActive(Screen.width < Screen.height);
        StartCoroutine(ControlSpawnItem());
        StartCoroutine(ControlSpawnCoin());

        StartCoroutine(SpawnBat());
    }

    /// <summary>
    /// Every 10 to 40 seconds moves the bat into view at (0, -2.5) for 3 seconds, then pushes it to
    /// z = -100; the loop stops once bat becomes null.
    /// </summary>
    IEnumerator SpawnBat()
    {
        while(bat != null)
        {
            yield return new WaitForSeconds(Random.Range(10f, 40f));
            bat.transform.position = new Vector3(0, -2.5f, 0);
            yield return new WaitForSeconds(3);
            bat.transform.position = new Vector3(0, -2.5f, -100);

        }
    }

    // Update is called once per frame
    void Update() {
        // Touch input and the boss bar stop after game over, but the clock and distance score keep
        // running.
        if (!gameOver)
        {
            ControlPlayer();
            ControlBossBar();
        }
        // timeGame advances at the ratio of current to default speed: at speedRun 1 with
        // speedDefault 2 it gains half a second per second, and at speed 0 it stops, which holds
        // back the spawn difficulty bands.
        timeGame += Time.deltaTime * speedRun / speedDefault;
        // One point per unit the road parent has moved since the last award; because xRoad is then
        // reset to the current x, a 2.5-unit jump in one frame still earns only 1 point.
        if (Mathf.Abs(parentRoad.transform.position.x - xRoad) > 1)
        {
            xRoad = parentRoad.transform.position.x;
            AddScore(1);
        }
    }

    /// <summary>
    /// CallBoss puts the bar at local x = -3.3, and it moves right at 4 / timeLife units per second
    /// scaled by speedRun / speedDefault; with timeLife 40 at default speed that is 0.1 units per
    /// second, so the boss arrives after about 33 seconds.
    /// </summary>
    void ControlBossBar()
    {
        if (gameState == GameState.pause)
        {
            return;
        }
        if (bossBar.transform.localPosition.x < 0)
        {
            bossBar.transform.Translate(Vector2.right * 4 * Time.deltaTime / boss.GetComponent<Enemy>().timeLife * speedRun/speedDefault);
        }
        else
        {
            if (!callBoss)
            {
                callBoss = true;
                AudioManager.ChangeAudioBackgroundStatic("AudioVsBoss");
                // Deactivating and then reactivating makes the boss's disable and enable callbacks
                // run again before Action is called.
                boss.SetActive(false);
                boss.SetActive(true);
                boss.GetComponent<Enemy>().Action();
            }
        }
    }

    public void WarningBoss()
    {
        // The off-then-on toggle replays the warning's enable callbacks even if it is already
        // active.
        bossWarning.SetActive(false);
        bossWarning.SetActive(true);
    }

    /// <summary>
    /// Rearms the bar and the given boss; hp and damage are added to whatever the boss already
    /// holds, so on map 3 it gains +20 hp and +400 damage on each call, and repeated calls in
    /// endless mode add up.
    /// </summary>
    public void CallBoss(GameObject boss)
    {
        this.boss = boss;
        boss.SetActive(false);
        boss.GetComponent<Enemy>().die = false;
        boss.GetComponent<Enemy>().hp += (mapIndex-1) * 10;
        boss.GetComponent<Enemy>().damage += (mapIndex - 1) *200;
        isBoss = false;
        callBoss = false;
        bossBar.transform.localPosition = new Vector3(-3.3f,0,0);
    }

    public void AddScore(int offset)
    {
        // Distance points go through here and refresh the score text; PlusScore adds to the same
        // counter without refreshing it, so its points show on the next call here.
        countScore += offset;
        score.text = "" + countScore;
    }

    float xRoad;

    #region Game Play

    /// <summary>
    /// Each touch is raycast from cameraControl, and the hit collider's name selects the action.
    /// Skill buttons react only on a touch's first frame and start their cooldown only when the
    /// Player method reports success. Direction buttons react on every frame they are held.
    /// </summary>
    void ControlPlayer()
    {
        if (gameState == GameState.pause)
        {
            return;
        }
        int countTouch = Input.touchCount;
        for (int i=0;i< countTouch; i++)
        {
            Ray ray = cameraControl.ScreenPointToRay(Input.GetTouch(i).position);
            RaycastHit2D rayAction = Physics2D.Raycast(ray.origin, ray.direction);
            if (rayAction.collider != null)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    GameObject skillAction = rayAction.collider.gameObject;
                    if (skillAction.name == "ButtonAttack")
                    {
                        if (playerControl.Attack())
                        {
                            StartCoroutine(ControlCoolDown(skillAction, playerControl.infoSkill.sword.GetComponent<Skill>().coolDown));
                        }
                    }
                    if (skillAction.name == "ButtonSupper")
                    {
                        if (playerControl.Supper())
                        {
                            StartCoroutine(ControlCoolDown(skillAction, playerControl.infoSkill.flyEffect.GetComponent<Supper>().coolDown));
                        }
                    }
                    if (skillAction.name == "ButtonProtected")
                    {
                        if (playerControl.BuildArmor())
                        {
                            StartCoroutine(ControlCoolDown(skillAction, playerControl.infoSkill.armor.GetComponent<Skill>().coolDown));
                        }
                    }
                    if (skillAction.name == "ButtonSkill")
                    {
                        if (playerControl.AttackSkill3())
                        {
                            StartCoroutine(ControlCoolDown(skillAction, playerControl.coolDownSkill3));
                        }
                    }
                    // Unlike the other skills, the pet skill starts its cooldown without checking
                    // a result.
                    if (skillAction.name == "ButtonSkillPET")
                    {
                        StartCoroutine(ControlCoolDown(skillAction, pet.GetComponent<Pet>().coolDownSupperSkill));
                        OnSkillPET();
                    }
                }
            }

            // Checked for any touch phase, so holding a direction button keeps its flag set every
            // frame.
            if (rayAction.collider != null)
            {
                GameObject direction = rayAction.collider.gameObject;
                if (direction.name == "ButtonRight")
                {

                    holdSlide = true;

                }
                if (direction.name == "ButtonLeft")
                {
                    holdLeft = true;
                }
                if (direction.name == "ButtonUp")
                {
                    // flagUp records a touch in this frame and holdUp carries last frame's state,
                    // so the first frame of a hold jumps and later frames of the same hold return
                    // gravity to normal.
                    flagUp = true;
                    if (!holdUp)
                    {
                        holdUp = true;
                        OnUp();
                    }
                    else
                    {
                        OnNormal();
                    }

                }
                if (direction.name == "ButtonDown")
                {
                    // Same pattern as up: the first frame of a hold pulls down with gravity 6, and
                    // later frames restore gravity 3.
                    flagDown = true;
                    if (!holdDown)
                    {
                        holdDown = true;
                        OnDown();
                    }
                    else
                    {
                        OnNormal();
                    }
                }
            }
        }

        // The slide flag is used up every frame, so the player slides only while the button is
        // touched and is sent back to the start position on every other frame.
        if (holdSlide)
        {
            holdSlide = false;
            playerControl.Slide();
        }
        else
        {
            playerControl.ReturnStartPosition();
        }
        // Rotation gets -1 while left is held and +1 otherwise, so releasing the button turns the
        // player back.
        if (holdLeft)
        {
            holdLeft = false;
            playerControl.Rotation(-1);
        }
        else
        {
            playerControl.Rotation(+1);
        }
        // The hold state for the next frame is this frame's flags; releasing up or down for one
        // frame lets the next press jump or dive again.
        holdUp = flagUp;
        holdDown = flagDown;
        flagUp = false;
        flagDown = false;
    }
    bool holdSlide, holdLeft, holdUp, flagUp, holdDown, flagDown;
    /// <summary>
    /// Counts kills into a chain; each kill cancels the pending reset and schedules a new one 2
    /// seconds later, so kills at 0, 1 and 2.5 seconds count 1, 2 and 3, and the chain restarts
    /// after 2 seconds with no kill.
    /// </summary>
    public void CheckKill()
    {
        countKill++;
        Kill(countKill);
        CancelInvoke("ResetKill");
        Invoke("ResetKill", 2);
    }
    int countKill;
    void ResetKill()
    {
        countKill = 0;
    }
    public void PlusScore(int scoreAdd)
    {
        countScore += scoreAdd;
        scorePlus.SetActive(false);
        scorePlus.SetActive(true);
        scorePlus.GetComponent<TextMesh>().text = "+" + scoreAdd;
    }
    //Call Coroutine Kill
    Coroutine callKill;
    /// <summary>
    /// Adds 100 points per place in the chain, so a chain of three pays 100 + 200 + 300. Banners
    /// exist only for chains of 2 to 4; from 5 on there are points only.
    /// </summary>
    void Kill(int indexKill)
    {
        PlusScore(indexKill * 100);
        if (indexKill >= 5)
        {
            return;
        }
        if (indexKill >= 2 && indexKill <= 4)
        {
            // A newer chain stops the pending banner coroutine so only the latest count is shown.
            if (callKill != null)
            {
                StopCoroutine(callKill);
            }
            callKill = StartCoroutine(CallKill(indexKill));
        }
    }
    /// <summary>
    /// After 0.1 seconds shows banner child 0, 1 or 2 for a chain of 2, 3 or 4 and plays the
    /// matching "Kill0" to "Kill2" sound; the toggle replays the banner if it is already showing.
    /// </summary>
    IEnumerator CallKill(int indexKill)
    {
        yield return new WaitForSeconds(0.1f);
        GameObject countHit = kill.transform.GetChild(indexKill - 2).gameObject;
        AudioManager.PlayStatic("Kill" + (indexKill - 2));
        countHit.SetActive(false);
        countHit.SetActive(true);
    }
    void OnSkillPET()
    {
        pet.GetComponent<Pet>().SupperAttack();
    }
    void OnUp()
    {
        // gravityDown is set before Jump is called, so the jump uses 1.5.
        playerControl.gravityDown = 1.5f;
        playerControl.Jump();
    }
    void OnDown()
    {
        playerControl.ChangeGravity(6);
        playerControl.Down();
    }
    void OnNormal()
    {
        playerControl.ChangeGravity(3);
    }

    #endregion

    #region Skill

    /// <summary>
    /// Disables the button, then counts down using scaled time, so the cooldown stops while
    /// timeScale is 0. Above one second the label shows whole seconds; below it, tenths rounded
    /// down. A 3-second cooldown reads 3, 2, 1, then 0.9 down to 0.1, then blank. The fill shows
    /// the fraction left. A cooldown of zero or less skips both loops and re-enables the button in
    /// the same frame.
    /// </summary>
    IEnumerator ControlCoolDown(GameObject skill ,float coolDown)
    {
        SetOff(skill);
        float root = coolDown; 
        while (coolDown > 1f)
        {
            skill.transform.GetChild(1).GetComponent<TextMesh>().text = "" + (int)coolDown;
            skill.GetComponent<Image>().fillAmount = coolDown / root;
            coolDown -= Time.deltaTime;
            yield return null;
        }
        while (coolDown > 0)
        {
            skill.GetComponent<Image>().fillAmount = coolDown / root;
            coolDown -= Time.smoothDeltaTime;
            // Truncating to tenths sends values under 0.1 to 0, and those show as an empty label
            // instead of "0".
            float timeCoolDown = (int)(coolDown * 10) * 0.1f;
            skill.transform.GetChild(1).GetComponent<TextMesh>().text = ""+ (timeCoolDown > 0 ? timeCoolDown.ToString() : string.Empty);
            yield return null;
        }
        skill.transform.GetChild(1).GetComponent<TextMesh>().text = string.Empty;
        SetOn(skill);
    }
    /// <summary>
    /// Turning the collider off makes ControlPlayer's raycast stop finding the button, which is
    /// what blocks reuse during the cooldown.
    /// </summary>
    void SetOff(GameObject skillAction)
    {
        skillAction.GetComponent<Image>().fillAmount = 1f;
        skillAction.GetComponent<Collider2D>().enabled = false;
    }
    void SetOn(GameObject skillAction)
    {
        skillAction.GetComponent<Image>().fillAmount = 0;
        skillAction.GetComponent<Collider2D>().enabled = true;
    }

    #endregion

    #region GetAll
    /// <summary>
    /// One inactive instance each of Road1 to Road5, in that order, so index i holds Road(i+1);
    /// SpawnRoad appends copies to the same list when it needs more.
    /// </summary>
    void GetAllRoad()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject roadOrigin = Resources.Load<GameObject>("Road/Road" + (i + 1));
            GameObject road = Instantiate(roadOrigin);
            road.name = roadOrigin.name;
            listRoad.Add(road);
            road.SetActive(false);
        }
    }
    /// <summary>
    /// The level is the lowest prefab index allowed, capped at 4: level 0 draws any of the five
    /// roads, level 3 only index 3 or 4, level 4 only index 4.
    /// </summary>
    void SpawnRoad(int level)
    {
        if(level > 4)
        {
            level = 4;
        }
        int index = Random.Range(level, 5);
        GameObject road = listRoad[index];
        // When the drawn instance is in use, the list is searched for an inactive copy with the
        // same name; copies added later share the name, so any of them can be reused.
        if (listRoad[index].activeSelf)
        {
            for (int i = 0; i < listRoad.Count; i++)
            {
                if (listRoad[i].name == road.name)
                {
                    if (!listRoad[i].activeSelf)
                    {
                        road = listRoad[i];
                        break;
                    }
                }
            }
        }
        // If no inactive copy was found, a new one is created and kept in the list for reuse.
        if (road.activeSelf)
        {
            GameObject temp = Instantiate(road);
            temp.name = road.name;
            listRoad.Add(temp);
            road = temp;
        }
        else
        {
            road.SetActive(true);
        }

        index = Random.Range(0, positionSpawnRoad.Length);
        road.transform.position = positionSpawnRoad[index].position;
        road.transform.SetParent(parentRoad.transform);
        // Roads placed while a boss is active carry no monsters or barriers.
        if (!isBoss)
        {
            SpawnOnRoad(road);
        }
    }

    /// <summary>
    /// Loads Enemy1 to Enemy10 and skips any that are missing, so a gap shifts later prefabs down
    /// one index; if Enemy3 were missing, Enemy4 would become index 2 and pick up SpawnMonster's
    /// special cases for that index.
    /// </summary>
    void GetAllEnemy()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject enemyOrigin = Resources.Load<GameObject>("Enemy/Enemy" + (i + 1));
            if (enemyOrigin != null)
            {
                listEnemy.Add(enemyOrigin);
            }
        }
    }
    /// <summary>
    /// Same loading as for enemies; a missing Barrier file shifts which prefab lands on the pooled
    /// indices 0 to 2 and on the lava index 4.
    /// </summary>
    void GetAllBarrier()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject barrierOrigin = Resources.Load<GameObject>("Barrier/Barrier" + (i + 1));
            if (barrierOrigin != null)
            {
                listBarrier.Add(barrierOrigin);
            }
        }
    }
    void GetAllItem()
    {
    }
    #endregion

    #region Spawn
    /// <summary>
    /// Each pass picks a wait from a table keyed by mapIndex and timeGame, then spawns a road whose
    /// level follows the time band. Waits are divided by speedRun, so at speed 2.25 on map 1 with
    /// timeGame 30 the wait is 4/2.25 to 10/2.25, about 1.8 to 4.4 seconds. A mapIndex below 1
    /// keeps the 10-unit default.
    /// </summary>
    IEnumerator ControlSpawnRoad()
    {
        while (true)
        {
            float randomTime = 10;
            if(mapIndex == 1)
            {
                
                if (timeGame < 8)
                {
                    randomTime = 5 / speedRun;
                }
                else if (timeGame < 50)
                {
                    randomTime = Random.Range(2f, 5f) * 2 / speedRun;
                }
                else if (timeGame < 120)
                {
                    randomTime = Random.Range(1.5f, 4) * 2 / speedRun;
                }
                else
                {
                    randomTime = Random.Range(1.5f, 3.5f) * 2 / speedRun;
                }
            }
            if (mapIndex == 2)
            {
                if (timeGame < 8)
                {
                    randomTime = 8 / speedRun;
                }
                else if (timeGame < 50)
                {
                    randomTime = Random.Range(2, 4.5f) * 2 / speedRun;
                }
                else if (timeGame < 120)
                {
                    randomTime = Random.Range(1.5f, 4) * 2 / speedRun;
                }
                else
                {
                    randomTime = Random.Range(1.5f, 3.5f) * 2 / speedRun;
                }
            }
            if (mapIndex == 3)
            {
                if (timeGame < 8)
                {
                    randomTime = 6 / speedRun;
                }
                else if (timeGame < 50)
                {
                    randomTime = Random.Range(2f, 4f) * 2 / speedRun;
                }
                else if (timeGame < 120)
                {
                    randomTime = Random.Range(2f, 4f) * 2 / speedRun;
                }
                else
                {
                    randomTime = Random.Range(2.5f, 4.5f) * 2 / speedRun;
                }
            }
            if (mapIndex >= 4)
            {
                if (timeGame < 8)
                {
                    randomTime = Random.Range(2, 3f) * 2 / speedRun;
                }
                else if (timeGame < 50)
                {
                    randomTime = Random.Range(2f, 4f) * 2 / speedRun;
                }
                else if (timeGame < 120)
                {
                    randomTime = Random.Range(2.2f, 4f) * 2 / speedRun;
                }
                else
                {
                    randomTime = Random.Range(2.5f, 4.5f) * 2 / speedRun;
                }
            }
                // A speed of 0 makes this wait infinite, but any new speed restarts the whole
                // coroutine through the speedRun setter.
                yield return new WaitForSeconds(randomTime);
                // The band is checked again after the wait, so the level follows timeGame as it is
                // at spawn time, which can differ from the band used for the wait.
                if (timeGame < 8)
                {
                    SpawnRoad(0);
                }
                else if (timeGame < 50)
                {
                    SpawnRoad(1);
                }
                else if (timeGame < 120)
                {
                    SpawnRoad(2);
                }
                else
                {
                    SpawnRoad(3);
                }
        }
    }

    /// <summary>
    /// Integer Random.Range excludes the upper bound, so the base wait is 2 or 3 early on and 4 to
    /// 17 later, scaled by speedDefault / speedRun; a base of 10 at double the default speed waits
    /// 5 seconds.
    /// </summary>
    IEnumerator ControlSpawnCoin()
    {
        while (true)
        {
            float randomTime = 10;
            if (timeGame < 8)
            {
                randomTime = Random.Range(2,4);
            }
            else
            {
                randomTime = Random.Range(4,18);
            }
            // No wait is timed while the run stands still (speed 0 from a death until the reborn).
            yield return new WaitUntil(() => speedRun > 0);
            yield return new WaitForSeconds(randomTime * speedDefault/speedRun);
            SpawnCoin();
        }
    }
    /// <summary>
    /// Waits 10 to 15 units scaled like the coin spawner; the WaitUntil guard keeps the division
    /// from running at speed 0.
    /// </summary>
    IEnumerator ControlSpawnItem()
    {
        while (true)
        {
            float randomTime = 10;
            yield return new WaitUntil(() => speedRun > 0);
            randomTime = Random.Range(10, 16)*speedDefault/speedRun;
            
            yield return new WaitForSeconds(randomTime);
            SpawnItem();
        }
    }
    /// <summary>
    /// Builds two parallel lists, spawn functions and their index limits, from a table keyed by
    /// timeGame band and mapIndex, then fills the road's points in order with randomly chosen
    /// spawns until countSpawn runs out. Map 1 before 8 seconds has no entry, so countSpawn stays 0
    /// and the road is left empty. When countSpawn is larger than the number of points, the extra
    /// spawns are dropped.
    /// </summary>
    void SpawnOnRoad(GameObject road)
    {
        Transform[] positionOnRoad = road.GetComponent<RoadControl>().positionOnRoad;
        int countSpawn = 0;
        List<EventDelegate> listEventDelegate = new List<EventDelegate>();
        List<int> listMaxCount = new List<int>();
        if (timeGame < 8)
        {
            if (mapIndex == 2)
            {
                countSpawn = 1;
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                listMaxCount.Add(3);
                listMaxCount.Add(1);
            }
            if (mapIndex == 3)
            {
                countSpawn = 1;
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                listMaxCount.Add(3);
                listMaxCount.Add(2);
            }
            if(mapIndex >= 4)
            {
                countSpawn = 1;
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                // For map 4 and up, the limits grow by one per map (map 6 allows indices below 6
                // for enemies and below 4 for barriers) and are capped at the number of prefabs
                // loaded, so the index drawn always stays inside the list.
                int maxEnemy = 4 + (mapIndex - 4);
                int maxBarrier = 2 + (mapIndex - 4);
                if(maxEnemy > listEnemy.Count)
                {
                    maxEnemy = listEnemy.Count;
                }
                if(maxBarrier > listBarrier.Count)
                {
                    maxBarrier = listBarrier.Count;
                }
                listMaxCount.Add(maxEnemy);
                listMaxCount.Add(maxBarrier);
            }
        }
        else if (timeGame < 50)
        {
            if (mapIndex == 1)
            {
                countSpawn = 1;
                listEventDelegate.Add(SpawnMonster);
                listMaxCount.Add(1);
            }
            if (mapIndex == 2)
            {
                countSpawn = 1;
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                listMaxCount.Add(3);
                listMaxCount.Add(1);
            }
            if (mapIndex == 3)
            {
                countSpawn = Random.Range(1, 3);
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                listMaxCount.Add(3);
                listMaxCount.Add(2);
            }
            if(mapIndex >= 4)
            {
                // 20% of the time one spawn, otherwise 2 or 3.
                countSpawn = Random.Range(0, 10) < 2?1: Random.Range(2,4);
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                int maxEnemy = 4 + (mapIndex - 4);
                int maxBarrier = 2 + (mapIndex - 4);
                if (maxEnemy > listEnemy.Count)
                {
                    maxEnemy = listEnemy.Count;
                }
                if (maxBarrier > listBarrier.Count)
                {
                    maxBarrier = listBarrier.Count;
                }
                listMaxCount.Add(maxEnemy);
                listMaxCount.Add(maxBarrier);
            }
        }
        else if (timeGame < 120)
        {
            if (mapIndex == 1)
            {
                countSpawn = 1;
                listEventDelegate.Add(SpawnMonster);
                listMaxCount.Add(2);
            }
            if (mapIndex == 2)
            {
                countSpawn = Random.Range(1, 3);
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                listMaxCount.Add(3);
                listMaxCount.Add(1);
            }
            if (mapIndex == 3)
            {
                countSpawn = Random.Range(1, 4);
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                listMaxCount.Add(3);
                listMaxCount.Add(2);
            }
            if(mapIndex >= 4)
            {
                // 30% of the time 1 or 2 spawns, otherwise 3 or 4.
                countSpawn = Random.Range(0, 10) < 3? Random.Range(1, 3): Random.Range(3, 5);
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                int maxEnemy = 4 + (mapIndex - 4);
                int maxBarrier = 2 + (mapIndex - 4);
                if (maxEnemy > listEnemy.Count)
                {
                    maxEnemy = listEnemy.Count;
                }
                if (maxBarrier > listBarrier.Count)
                {
                    maxBarrier = listBarrier.Count;
                }
                listMaxCount.Add(maxEnemy);
                listMaxCount.Add(maxBarrier);
            }
        }
        else
        {
            if (mapIndex == 1)
            {
                countSpawn = Random.Range(1, 3);
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                listMaxCount.Add(2);
                listMaxCount.Add(1);
            }
            if (mapIndex == 2)
            {
                countSpawn = Random.Range(1, 4);
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                listMaxCount.Add(3);
                listMaxCount.Add(1);
            }
            if (mapIndex == 3)
            {
                countSpawn = Random.Range(1, 5);
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                listMaxCount.Add(3);
                listMaxCount.Add(2);
            }
            if(mapIndex >= 4)
            {
                // 10% of the time 2 spawns, otherwise 3 to 5.
                countSpawn = Random.Range(0, 10) < 1 ? 2 : Random.Range(3, 6);
                listEventDelegate.Add(SpawnMonster);
                listEventDelegate.Add(SpawnBarrier);
                int maxEnemy = 4 + (mapIndex - 4);
                int maxBarrier = 2 + (mapIndex - 4);
                if (maxEnemy > listEnemy.Count)
                {
                    maxEnemy = listEnemy.Count;
                }
                if (maxBarrier > listBarrier.Count)
                {
                    maxBarrier = listBarrier.Count;
                }
                listMaxCount.Add(maxEnemy);
                listMaxCount.Add(maxBarrier);
            }
        }
        for (int i = 0; i < positionOnRoad.Length; i++)
        {
            Vector3 positionSpawn = positionOnRoad[i].position;
            if (countSpawn > 0)
            {
                int index = Random.Range(0, listEventDelegate.Count);
                listEventDelegate[index].Invoke(positionSpawn, listMaxCount[index]);
                countSpawn--;
            }
        }
    }

    #region Spawn Monsters
    /// <summary>
    /// Draws a prefab index below maxCount; half the time, and always for indices 2, 4 and 7, the
    /// height is moved to the road parent's y. Each spawn adds to countAllEnemy, which GameOver
    /// uses to set the star thresholds.
    /// </summary>
    void SpawnMonster(Vector3 position , int maxCount)
    {
        int index = Random.Range(0, maxCount);
        int random = Random.Range(0, 2);
        if (random == 0 || index == 2 || index == 7 || index == 4)
        {
            position.y = parentRoad.transform.position.y;
        }
        GameObject monsterOrigin = listEnemy[index];
        GameObject enemy = MyLib.PullingObject(listMonsterArray[index], listEnemy[index]);
        enemy.transform.position = position;
        enemy.transform.rotation = monsterOrigin.transform.rotation;
        enemy.name = monsterOrigin.name;
        enemy.transform.SetParent(parentRoad.transform);
        countAllEnemy++;
    }
    #endregion

    #region Spawn Barrier
    /// <summary>
    /// Half the time the barrier is moved to the road parent's height. Indices 0 to 2 come from the
    /// pools; higher indices are new instances.
    /// </summary>
    void SpawnBarrier(Vector3 position, int maxCount)
    {
        int index = Random.Range(0, maxCount);
        int random = Random.Range(0, 2);
        if (random == 0)
        {
            position.y = parentRoad.transform.position.y;
        }
        // Index 4 shows the lava warning again and starts 10 units higher and 3 further along x.
        if(index == 4)
        {
            waringLava.SetActive(false);
            waringLava.SetActive(true);
            position.y += 10;
            position.x += 3;
        }
        GameObject barrier = null;
        if (index < 3 )
        {
            barrier = MyLib.PullingObject(listBarrierArray[index], listBarrier[index]);
        }
        else
        {
            barrier = Instantiate(listBarrier[index]);
        }
        barrier.transform.position = position;
        barrier.transform.rotation = listBarrier[index].transform.rotation;
        barrier.name = listBarrier[index].name;
        // Other barriers scroll with the road; the index-4 barrier is unparented so it stays in
        // world space. Its prefab must carry a Lava component, whose xDrop sets the warning's x.
        if (index != 4)
        {
            barrier.transform.SetParent(parentRoad.transform);
        }
        else
        {
            Vector3 pos = waringLava.transform.position;
            pos.x = barrier.GetComponent<Lava>().xDrop;
            waringLava.transform.position = pos;
            barrier.transform.SetParent(null);
        }
    }
    #endregion
    #region SpawnItem
    /// <summary>
    /// Integer draw 0 to 9, so indices 0 to 3 (40%) give blood and the other 60% give a magnet, one
    /// unit above a random spawn point.
    /// </summary>
    void SpawnItem()
    {
        int indexItem = Random.Range(0, 10);
        int indexPoint = Random.Range(0, positionSpawnRoad.Length);
        Vector3 position = positionSpawnRoad[indexPoint].position;
        if (indexItem < 4)
        {
            SpawnBlood(position);
        }
        else
        {
            SpawnMagnet(position);
        }
    }
    void SpawnCoin()
    {
        int index = Random.Range(0, positionSpawnRoad.Length);
        Vector3 position = positionSpawnRoad[index].position;
        SpawnCoinOnRoad(position);
    }

    void SpawnBlood(Vector3 position)
    {
        GameObject bloodOriginal = Resources.Load<GameObject>("Items/BloodAdd");
        GameObject blood = Instantiate(bloodOriginal, position + new Vector3(0, 1, 0), Quaternion.identity);
        blood.name = bloodOriginal.name;
        blood.transform.SetParent(parentRoad.transform);
    }

    void SpawnMagnet(Vector3 position)
    {
        GameObject magnetOriginal = Resources.Load<GameObject>("Items/Magnet");
        GameObject magnet = Instantiate(magnetOriginal, position + new Vector3(0, 1, 0), Quaternion.identity);
        magnet.name = magnetOriginal.name;
        magnet.transform.SetParent(parentRoad.transform);
    }

    void SpawnCoinOnRoad(Vector3 position)
    {
        int index = 0;
        // Right after the final pattern, or while the player has isSupper set, this spawn is
        // skipped and the marker reset, so the final pattern never appears twice in a row.
        if (oldIndexCoin == coinOnRoad.Length - 1 || playerControl.isSupper)
        {
            oldIndexCoin = 0;
            return;
        }

        index = Random.Range(0, coinOnRoad.Length);
        // A draw of the final pattern is rerolled among the others 60% of the time; with five
        // patterns it appears 8% of the time and each other pattern 23%.
        if(index == coinOnRoad.Length - 1 && Random.Range(0, 10)<6)
        {
            index = Random.Range(0, coinOnRoad.Length - 1);
        }
        oldIndexCoin = index;
        GameObject coin = Instantiate(coinOnRoad[index], position + new Vector3(0, 1, 0), Quaternion.identity);
        coin.name = coinOnRoad[index].name;
        coin.transform.SetParent(parentRoad.transform);
    }
    #endregion

    #endregion

    #region Coin
    /// <summary>
    /// Adds one coin with no sound and no x4 multiplier, unlike the overload below.
    /// </summary>
    public void CountCoin()
    {
        countCoin++;
        coinCountText.text = countCoin.ToString();
    }

    public void CountCoin(int cointBonus)
    {
        AudioManager.PlayStatic("CollectGcoin");
        if (x4Coin)
        {
            cointBonus *= 4;
        }
        countCoin += cointBonus;
        coinCountText.text = countCoin.ToString();
    }
    #endregion

    #region Reborn
    /// <summary>
    /// Restarts the play music, replays the countdown object through the off-then-on toggle, and
    /// hands the rest to the player; countReborn is not changed here.
    /// </summary>
    public void Reborn()
    {
        AudioManager.ResetAudioStatic();
        AudioManager.ChangeAudioBackgroundStatic("AudioPlay");
        countPlay.SetActive(false);
        countPlay.SetActive(true);

        playerControl.Reborn();
    }
    #endregion

    #region GameOver
    /// <summary>
    /// Stars compare the score with countAllEnemy using integer division: with 9 enemies, 900 or
    /// more gives 3, 600 gives 2, 300 gives 1. Score also includes distance and boss points, and
    /// with no enemies spawned any score earns 3 stars.
    /// </summary>
    public void GameOver(bool win)
    {
        this.win = win;

        if (countScore >= countAllEnemy * 100)
        {
            StarManager.countStar = 3;
        }
        else if (countScore >= countAllEnemy * 200 / 3)
        {
            StarManager.countStar = 2;
        }
        else if (countScore >= countAllEnemy * 100 / 3)
        {
            StarManager.countStar = 1;
        }
        else
        {
            StarManager.countStar = 0;
        }

        // Progress is saved only on a map-mode win on the highest unlocked map, so replaying an
        // earlier map unlocks nothing.
        if (win && !typeEndLess)
        {
            
            int index = SaveData.GetMapIndex();
            if (mapIndex == index)
            {
                SaveData.SaveAchivement(6, index);
                SaveData.SetMapIndex(index + 1);
            }
        }
        // A win slows the run to 0.2, which also retimes road spawning, locks the player, and ends
        // the game after 2 seconds of scaled time. A loss freezes time at once and shows the
        // save-me board, which a win keeps hidden.
        if (win)
        {
            speedRun = 0.2f;
            playerControl.cantDie = true;
            playerControl.isControlPlayer = false;
            Invoke("EndGame", 2);
        }
        else
        {
            Time.timeScale = 0;
        }
        boardSaveMe.SetActive(!win);
    }

    /// <summary>
    /// Achievements are recorded before time is frozen and the board is shown.
    /// </summary>
    void EndGame()
    {
        SetUpAchivement();
        Time.timeScale = 0;
        boardAchivement.SetActive(true);
    }
    #endregion
    /// <summary>
    /// Slots 0 and 2 add this run's kills and score to running totals; slots 3, 4 and 5 keep the
    /// best single-run kills, score and boss kills. Slot 1 is kept in AfterKillBoss and slot 6 in
    /// GameOver.
    /// </summary>
    void SetUpAchivement()
    {
        int indexAchivement = SaveData.GetAchivement(0);
        indexAchivement += instance.countKillEnemy;
        SaveData.SaveAchivement(0, indexAchivement);

        indexAchivement = SaveData.GetAchivement(2);
        indexAchivement += instance.countScore;
        SaveData.SaveAchivement(2, indexAchivement);

        //best - achivement
        SaveData.SaveAchivement(3, Mathf.Max(SaveData.GetAchivement(3), instance.countKillEnemy));
        SaveData.SaveAchivement(4, Mathf.Max(SaveData.GetAchivement(4), instance.countScore));
        SaveData.SaveAchivement(5, Mathf.Max(SaveData.GetAchivement(5), instance.countKillBoss));
    }

    /// <summary>
    /// Each boss kill adds to achievement slot 1 and pays 2000 points. In map mode, a kill on map
    /// 1, or of Boss2, ends the run as a win unless the player is dead; on maps above 2, Boss2 is
    /// also called next, so the dragon is followed by Boss2. In endless mode the map count and
    /// speed rise and the two bosses alternate.
    /// </summary>
    public void AfterKillBoss()
    {
        int indexAchivement = SaveData.GetAchivement(1);
        indexAchivement ++;
        SaveData.SaveAchivement(1, indexAchivement);
        
        PlusScore(2000);

        if (!typeEndLess)
        {
            if (mapIndex == 1 || boss == Boss2.boss2.gameObject)
            {
                
                AudioManager.ChangeAudioBackgroundStatic("AudioPlayEnd");
                gameOver = true;
                GameOver(!playerControl.isDie);
            }
            if (mapIndex > 2)
            {
                CallBoss(Boss2.boss2.gameObject);
            }
        }
        else
        {
            countKillBoss++;
            mapIndex++;
            // With mapIndex now 2, the default rises by 2/12 (about 0.17). A run at or below the
            // old default jumps to the new one, and through the setter the road spawner restarts;
            // a faster run keeps its current speed and only the baseline changes.
            if(speedRun <= speedDefault)
            {
                speedDefault += mapIndex / 12f;
                speedRun = speedDefault;
            }
            else
            {
                speedDefault += mapIndex / 12f;
            }
            playerControl.AddBlood();
            if (boss == Boss2.boss2.gameObject)
            {
                CallBoss(Dragon.dragon.gameObject);
            }
            else
            {
                CallBoss(Boss2.boss2.gameObject);
            }
            
        }
    }
}
