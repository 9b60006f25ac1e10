/*
 * Runs the player character. Input methods act only while isControlPlayer is true, and each frame
 * Update checks ground contact, pulls coins under a magnet and clamps the height. Health goes
 * through the healthy property, which clamps it, refreshes the blood bar and triggers Die once.
 * The skills share AfterSkill, a blast that damages or removes nearby enemies and plays a growing,
 * fading ring. SetProperties reads the skill objects from infoSkill, so Start must fill infoSkill
 * before calling it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Player : MonoBehaviour, Charactor
{
    public Animator bodyAnimator;
    public Animator knightAnimator;
    [SerializeField] private GameObject armor;
    [SerializeField] private GameObject flyEffect;
    [SerializeField] private GameObject onLand;
    [SerializeField] private GameObject JumpDupEffect;
    [SerializeField] private GameObject sword;
    [SerializeField] private GameObject slideEffect;
    [SerializeField] private GameObject drassEffect;
    [SerializeField] private GameObject bloodPlusEffect;
    [SerializeField] private GameObject magnetEffect;
    [SerializeField] private GameObject trail;
    [SerializeField] private GameObject skillSword;
    public GameObject body;
    public float coolDownSkill3;
    /// <summary>
    /// These are the armor and flight durations in seconds. SetProperties overwrites both defaults
    /// with saved values for the chosen character.
    /// </summary>
    public float timeArmor = 1;
    public float timeSupper = 5;

    [SerializeField] private Transform[] feet;
    [SerializeField] private LayerMask roadLayer;
    [SerializeField] private float forceJump = 1;
    private GameObject hitEffect;
    private GameObject iconHit;
    private Rigidbody2D bodyPhysic;
    /// <summary>
    /// Die sets this and Reborn clears it. While it is set, PlayAnimation starts no new clips and
    /// the health pickups are skipped.
    /// </summary>
    [HideInInspector]
    public bool isDie;
    /// <summary>
    /// While this is true, Hit is ignored and Update walks the player right at 5 units per real
    /// second.
    /// </summary>
    [HideInInspector] public bool cantDie;
    /// <summary>
    /// Holds the name of the last clip started by PlayAnimation. Update and OnRoad compare against
    /// it to tell the flight and fall states apart.
    /// </summary>
    private string stateAnimation;
    private float maxBlood = 5;
    private float Healty = 5;
    private bool onRoadBottom;
    private bool IsSupper;
    /// <summary>
    /// Setting this true enters flight: input is locked, physics goes kinematic and run speed jumps
    /// to 10. Setting it false unlocks input and eases the speed back down toward the default.
    /// </summary>
    public bool isSupper
    {
        get { return IsSupper; }
        set
        {
            IsSupper = value;
            isControlPlayer = !value;
            bodyPhysic.isKinematic = value;
            if (value)
            {
                GameManager.instance.speedRun = 10;
            }
            else
            {
                StartCoroutine(SmoothSpeed(GameManager.instance.speedDefault));
            }
        }
    }
    /// <summary>
    /// Every assignment is clamped to the range 0 to maxBlood; for example, with a max of 5,
    /// assigning 7 stores 5. Reaching 0 calls Die only the first time, and every assignment
    /// refreshes the blood bar.
    /// </summary>
    public float healthy
    {
        get { return Healty; }
        set
        {
            Healty = value;
            if (Healty <= 0)
            {
                Healty = 0;
                if (!isDie)
                {
                    Die();
                }
            }
            else if (Healty > maxBlood)
            {
                Healty = maxBlood;
            }
            Blood.instance.ChangeScale(Healty, maxBlood);
        }
    }

    /// <summary>
    /// Lerps toward one below the target, so the speed actually falls under the target and the loop
    /// ends. For example, easing from 10 toward a default of 5 aims at 4 and stops as soon as the
    /// speed drops below 5.
    /// </summary>
    private IEnumerator SmoothSpeed(float speedTarget)
    {
        while (GameManager.instance.speedRun >= speedTarget)
        {
            GameManager.instance.speedRun = Mathf.Lerp(GameManager.instance.speedRun,speedTarget - 1,4*Time.deltaTime);
            yield return null;
        }
    }

    /// <summary>
    /// The skill objects go into infoSkill before SetProperties reads them. The cooldowns written
    /// here are then replaced by saved values.
    /// </summary>
    private void Start()
    {
        cantDie = false;
        bodyPhysic = GetComponent<Rigidbody2D>();
        armor.GetComponent<Skill>().coolDown = 5;
        sword.GetComponent<Skill>().coolDown = 0.2f;
        flyEffect.GetComponent<Supper>().coolDown = 15;
        infoSkill.armor = armor;
        infoSkill.sword = sword;
        infoSkill.flyEffect = flyEffect;

        SetProperties();
        // Stores the local offsets of the landing and double-jump effects, so each effect can be
        // placed at the same spot every time it is reparented.
        onLandPosition = onLand.transform.localPosition;
        jumpDupPosition = JumpDupEffect.transform.localPosition;
        hitEffect = GameManager.instance.hitEffect;
        iconHit = GameManager.instance.iconHit;

        // Creates the blast ring used by AfterSkill as an inactive child centred on the player.
        GameObject afterSuppers = Resources.Load<GameObject>("Items/ArmorSkill");
        afterSupper = Instantiate(afterSuppers);
        afterSupper.transform.SetParent(this.transform);
        afterSupper.transform.localPosition = Vector3.zero;
        afterSupper.SetActive(false);

    }

    /// <summary>
    /// Loads the health, attack cooldown and skill cooldowns and durations for the selected
    /// character, then refills health to the maximum. Reborn calls it again to restore a full bar.
    /// </summary>
    private void SetProperties()
    {
        int indexCharactor = SaveData.GetIndexCharactorUse();
        maxBlood = SaveData.GetInfoHealthy(indexCharactor).healthy;
        healthy = maxBlood;
        infoSkill.sword.GetComponent<Sword>().damage = 1;
        infoSkill.sword.GetComponent<Sword>().coolDown = SaveData.GetInfoTimeCoolDownAttack(indexCharactor).coolDown;
        infoSkill.flyEffect.GetComponent<Supper>().coolDown = SaveData.GetInfoSkill1(indexCharactor).coolDown;
        infoSkill.armor.GetComponent<Skill>().coolDown = SaveData.GetInfoSkill2(indexCharactor).coolDown;
        timeSupper = SaveData.GetInfoSkill1(indexCharactor).timeSkillAttack;
        timeArmor = SaveData.GetInfoSkill2(indexCharactor).timeSkillAttack;
        coolDownSkill3 = SaveData.GetInfoSkill3(indexCharactor).coolDown;
        Blood.instance.ChangeScale(Healty, maxBlood);
    }
    private void Update()
    {
        // The ground check is skipped during flight, so OnRoad cannot switch the clip to Run or
        // Jump.
        if(stateAnimation!="Supper")
        OnRoad();
        AbsorbCoin();
        // While the player falls, the gravity scale switches to gravityDown, which ChangeGravity
        // can change.
        if (bodyPhysic.velocity.y < 0)
        {
            bodyPhysic.gravityScale = gravityDown;
        }

        // Acts as a floor: the player never stays below y -2.5.
        if(transform.position.y < -2.5f)
        {
            Vector3 posP = transform.position;
            posP.y = -2.5f;
            transform.position = posP;
        }

        // Uses unscaled delta time, so this walk keeps going even while the death slow motion has
        // time slowed.
        if (cantDie)
        {
            bodyAnimator.speed = 1;
            body.transform.localScale = new Vector3(1,1,1);
            transform.Translate(Vector3.right * 5 * Time.unscaledDeltaTime);
        }
    }

    /// <summary>
    /// Starts a clip and the sound of the same name only when the clip differs from the current
    /// one, so calls made every frame do not restart it. Once isDie is set, no clip can start.
    /// </summary>
    private void PlayAnimation(string animationName)
    {
        if (stateAnimation != animationName)
        {
            if (isDie)
            {
                return;
            }

            AudioManager.PlayStatic(animationName);
            bodyAnimator.Play(animationName);
            stateAnimation = animationName;
        }
    }

    public GameObject eatEffect;

    /// <summary>
    /// Shows the eat effect for 0.2 s. The pending hide is cancelled first, so repeated calls keep
    /// the effect visible until 0.2 s after the latest one.
    /// </summary>
    public void EatEffect()
    {
        eatEffect.SetActive(true);
        CancelInvoke("SetOffEatEffect");
        Invoke("SetOffEatEffect", 0.2f);
    }

    private void SetOffEatEffect() { eatEffect.SetActive(false); }

    /// <summary>
    /// Returns true when the skill should go on cooldown. Character 0 casts the lightning blast at
    /// once. Other characters fire a sword projectile and report a cooldown only on the third use:
    /// the counter goes 3, 2, 1, 0, then resets to 3 and returns true.
    /// </summary>
    public bool AttackSkill3()
    {
        if (!isControlPlayer)
        {
            return false;
        }

        Attack();

        if (SaveData.GetIndexCharactorUse() == 0) { SkillLightning(); }
        else {
            SkillSword();
            countSkill--;
            GameManager.instance.textCountSkill.text = string.Empty + countSkill;
            if (countSkill == 0) { countSkill = 3; return true; }
            else return false;
        }

        return true;
    }

    [SerializeField] private LayerMask layerEnemy;

    /// <summary>
    /// Shakes the camera and sets off the AfterSkill blast around the player.
    /// </summary>
    private void SkillLightning()
    {
        G_Camera.instance.Vibrate(0.7f, 1f);
        StartCoroutine(AfterSkill());
    }

    /// <summary>
    /// Dashes at 0.5 units per frame to each collider that has a Charactor component and hits it
    /// for 1, skipping targets left of x -2. Afterwards it snaps back to the starting point and
    /// blasts. Input is locked and armor is set during the dash, so Hit does nothing meanwhile.
    /// </summary>
    private IEnumerator ActionSkillLightning(Collider2D[] cols)
    {
        Vector3 position = transform.position;
        trail.SetActive(true);
        isControlPlayer = false;
        isArmor = true;
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i] == null || cols[i].gameObject.GetComponent<Charactor>() == null)
            {
                continue;
            }
            GameObject colG = cols[i].gameObject;
            var end = colG.transform.position;
            end.z = transform.position.z;
            if (end.x < -2)
            {
                continue;
            }
            while (transform.position != end)
            {
                transform.position = Vector3.MoveTowards(transform.position, end, 0.5f);
                yield return null;
            }
            // The target can be destroyed while the player is travelling, so it is checked again
            // before the hit.
            if (colG != null)
            {
                colG.GetComponent<Charactor>().Hit(1);
            }
        }
        isArmor = false;
        isControlPlayer = true;
        trail.SetActive(false);
        transform.position = position;
        StartCoroutine(AfterSkill());
    }

    /// <summary>
    /// Reuses the first inactive projectile in listSkillSword, or creates and pools a new one when
    /// all are active. The projectile is then placed one unit ahead of the player.
    /// </summary>
    private void SkillSword()
    {
        AudioManager.PlayStatic("Skill");
        GameObject skillS = null;
        for (int i = 0; i < listSkillSword.Count; i++)
        {
            if (listSkillSword[i].activeSelf)
            {
                continue;
            }
            skillS = listSkillSword[i];
            skillS.SetActive(true);
            break;
        }

        if (skillS == null)
        {
            skillS = Instantiate(skillSword);
            skillS.name = skillSword.name;
            listSkillSword.Add(skillS);
        }
        skillS.transform.position = transform.position + new Vector3(1, 0, 0);
    }

    private List<GameObject> listSkillSword = new List<GameObject>();
    private int countSkill = 3;

    /// <summary>
    /// Direction 1 faces right; any other value faces left and sets holdLeft. Left of x -5.5 the
    /// player is forced to face right, and slideBack keeps forcing it until a right input clears
    /// it.
    /// </summary>
    public void Rotation(int direction)
    {
        if (!isControlPlayer)
        {
            return;
        }

        if (direction == 1) { holdLeft = false; } else { holdLeft = true; }

        if (direction == 1) { slideBack = false; }

        if (transform.position.x < -5.5f || slideBack)
        {
            slideBack = true;
            direction = 1;
        }
        body.transform.localScale = new Vector3(direction, 1, 1);
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so i is 0 or 1 and each attack clip plays
    /// half the time.
    /// </summary>
    public bool Attack()
    {
        if (!isControlPlayer)
        {
            return false;
        }
        int i = Random.Range(0,2);
        if (i == 0) { AudioManager.PlayStatic("AttackUp"); knightAnimator.Play("AttackUp"); } 
        else { AudioManager.PlayStatic("AttackDown"); knightAnimator.Play("AttackDown"); }
        return true;
    }

    /// <summary>
    /// Starts flight only when the player is not already flying. It returns whether flight started,
    /// so the caller knows whether to begin the cooldown.
    /// </summary>
    public bool Supper()
    {

        if (!isControlPlayer)
        {
            return false;
        }
        if (!isSupper)
        {
            StartCoroutine(SupperAction());
            isSupper = true;
            PlayAnimation("Supper");
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Flight runs in this order: a 0.3 s delay, the flight effect shown for timeSupper seconds,
    /// then the blast, and 0.2 s later flight ends with the FallDown clip. The Supper component is
    /// disabled while the effect is hidden, then enabled again.
    /// </summary>
    IEnumerator SupperAction()
    {
        yield return new WaitForSeconds(0.3f);
        flyEffect.SetActive(true);
        yield return new WaitForSeconds(timeSupper);
        StartCoroutine(AfterSkill());
        yield return new WaitForSeconds(0.2f);
        flyEffect.GetComponent<Animator>().Play("Supper");
        isSupper = false;
        flyEffect.GetComponent<Supper>().enabled = false;
        PlayAnimation("FallDown");
        flyEffect.SetActive(false);
        flyEffect.GetComponent<Supper>().enabled = true;

    }

    /// <summary>
    /// Keeps the three skill objects together so SetProperties can reach their components.
    /// </summary>
    public struct InfoSkill
    {
       public GameObject sword;
       public GameObject armor;
       public GameObject flyEffect;
    }

    public InfoSkill infoSkill = new InfoSkill();

    GameObject afterSupper;

    /// <summary>
    /// Waits until time scale is back to 1, then handles every enemy-layer collider within 10
    /// units: bosses are skipped, EnemyNomal takes 1 damage and anything else is destroyed. The
    /// ring then grows from scale 2 to 20 over 19 frames while its alpha falls from 0.9 to 0.
    /// </summary>
    IEnumerator AfterSkill()
    {
        yield return new WaitUntil(()=>Time.timeScale == 1);
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position,10, layerEnemy);
        for (int i = 0; i < cols.Length; i++)
        {
            GameObject colG = cols[i].gameObject;
            if (colG.GetComponent<Charactor>() != null && colG.GetComponent<Enemy>().isBoss)
            {
                continue;
            }
            else
            {
                if (colG.GetComponent<EnemyNomal>() != null)
                {
                    colG.GetComponent<EnemyNomal>().Hit(1);
                }
                else
                {
                    MyLib.DestroyGameObject(colG);
                }
            }
        }
        AudioManager.PlayStatic("Boom");
        afterSupper.SetActive(true);
        float scale = 1;
        while (scale < 20)
        {
            scale += 1;
            float alpha = 1 - (scale / 20);
            afterSupper.GetComponent<SpriteRenderer>().color = new Color(1,1,1,alpha);
            afterSupper.transform.localScale = Vector3.one * scale;
            yield return null;
        }
        afterSupper.SetActive(false);

    }
    /// <summary>
    /// This gravity scale applies while falling. ChangeGravity sets it together with the current
    /// scale.
    /// </summary>
    [HideInInspector]
    public float gravityDown = 3;

    bool isArmor;

   /// <summary>
   /// Raises armor for timeArmor seconds if it is not already up, and Hit does nothing while
   /// isArmor is set. Returns whether the armor started.
   /// </summary>
   public bool BuildArmor()
    {
        if (!isControlPlayer)
        {
            return false;
        }
        if (!isArmor)
        {
            isArmor = true;
            armor.SetActive(true);
            AudioManager.PlayStatic("Armor");
            armor.SetActive(true);
            StartCoroutine(CancelArmor(timeArmor));
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// The blast fires before the armor drops, and the armor stays on for 0.2 s more.
    /// </summary>
    IEnumerator CancelArmor(float timeExist)
    {
        yield return new WaitForSeconds(timeExist);
        StartCoroutine(AfterSkill());
        yield return new WaitForSeconds(0.2f);
        isArmor = false;
        armor.SetActive(false);
    }
    /// <summary>
    /// This is 1 while one mid-air jump is still available. Every ground contact in OnRoad resets
    /// it to 1.
    /// </summary>
    int countJump = 1;
    public void Jump()
    {
        if (!isControlPlayer)
        {
            return;
        }

        // Allows a jump on the ground plus one in the air. An air jump sets countJump to 0, which
        // plays the double-jump effect and the flip. A ground jump resets jumpState so that the
        // plain Jump clip is used.
        if (OnRoad() || countJump == 1)
        {
            if (!OnRoad())
            {
                countJump = 0;
            }

            if (countJump == 0) {
                JumpDupEffect.SetActive(false);
                JumpDupEffect.SetActive(true);
                // Parenting to the player only places the effect at its stored offset. It is then
                // moved under the road parent so it stays in the scrolling world instead of
                // following the player.
                JumpDupEffect.transform.SetParent(transform);
                JumpDupEffect.transform.localPosition = jumpDupPosition;
                JumpDupEffect.transform.SetParent(GameManager.instance.parentRoad.transform);
                StartCoroutine(Rotation(body));
            }
            else
            {
                jumpState = 0;
            }
            bodyPhysic.isKinematic = true;
            bodyPhysic.isKinematic = false;
            bodyPhysic.AddForce(new Vector2(0, forceJump * 500));
        }
    }

    public void ChangeGravity(float gravity)
    {
        bodyPhysic.gravityScale = gravity;
        gravityDown = gravity;
    }

    /// <summary>
    /// Uses gravity while falling and defaultGravity otherwise.
    /// </summary>
    public void ChangeFallDown(float gravity, float defaultGravity)
    {
        if (bodyPhysic.velocity.y < 0)
        {
            bodyPhysic.gravityScale = gravity;
        }
        else
        {
            bodyPhysic.gravityScale = defaultGravity;
        }
    }

    /// <summary>
    /// After 0.2 s, spins the target once around. It lerps toward -400 so the angle passes -360 and
    /// the loop ends. While jumpState is 1, OnRoad plays Jump2 instead of Jump.
    /// </summary>
    private IEnumerator Rotation(GameObject tartget)
    {
        yield return new WaitForSeconds(0.2f);
        jumpState = 1;
        float angle = 0;
        while (angle > -360)
        {
            angle = Mathf.Lerp(angle,-400,5 * Time.deltaTime);
            tartget.transform.eulerAngles = new Vector3(0,0,angle);
            yield return null;
        }
        tartget.transform.eulerAngles = new Vector3(0,0,0);
        jumpState = 0;
    }

    /// <summary>
    /// On any platform except the bottom road, turns the collider into a trigger for 0.2 s so the
    /// player drops through the platform.
    /// </summary>
    public void Down()
    {
        if (!isControlPlayer)
        {
            return;
        }

        if (!onRoadBottom && OnRoad())
        {
            GetComponent<BoxCollider2D>().isTrigger = true;
            CancelInvoke("ReturnStateDefault");
            Invoke("ReturnStateDefault", 0.2f);
        }
    }

    /// <summary>
    /// posSlide is fixed at 1, so only the rightward conditions apply. Below x 3 the player moves
    /// right, at 8 units per second on the ground or 4.5 in the air. Past x 2.5 the slide state and
    /// the dust effect end.
    /// </summary>
    public void Slide()
    {
        float posSlide = 1;
        if (!isControlPlayer)
        {
            return;
        }

        if ((transform.position.x < 3 && posSlide == 1) || (transform.position.x > -5 && posSlide == -1))
        {

            if (!slide)
            {
                if (OnRoad() && (transform.position.x < 2.5f && posSlide == 1) || (transform.position.x > -5 && posSlide == -1))
                {
                    slide = true;
                    PlayAnimation("NghiengNguoi");
                }
            }

            if (OnRoad()) { drassEffect.SetActive(true); }
            else { drassEffect.SetActive(false); }

            if ((transform.position.x > 2.5f && posSlide == 1) || (transform.position.x < -5 && posSlide == -1))
            {
                drassEffect.SetActive(false);
                slide = false;
            }

            float speedMove = 4.5f;
            if (OnRoad())
            {
                speedMove = 8;
            }

            transform.Translate(Vector3.right * speedMove * Time.deltaTime);

        }
    }

    private bool slide;
    bool isMagnet;
    private float radiusMagnet;

    private Coroutine magnetControl;

    private bool slideBack;

    /// <summary>
    /// Ends any slide and, only when right of x -6, pulls the player back toward x -2.5. Facing
    /// right, the player moves at 4 units per second and only while grounded. Facing left, it moves
    /// left at 10 even in the air. The animation runs at half speed while the player drifts back
    /// from the right.
    /// </summary>
    public void ReturnStartPosition()
    {
        if (!isControlPlayer)
        {
            return;
        }

        slide = false;
        drassEffect.SetActive(false);
        slideEffect.SetActive(false);

        float scalePl = body.transform.localScale.x;
        if (transform.position.x > -6)
        {
            if (OnRoad() || scalePl == -1)
            {
                float speedMove = 4;
                if (scalePl == -1)
                {
                    speedMove = 10;
                }

                if (scalePl == 1 && transform.position.x > -2.4f)
                {
                    bodyAnimator.speed = 0.5f;
                }
                else
                {
                    bodyAnimator.speed = 1;
                }

                if (scalePl == 1)
                {
                    if (transform.position.x < -2.5f && !holdLeft)
                    {
                        transform.Translate(Vector3.right * speedMove * Time.deltaTime);
                    }
                }

                if (scalePl == -1 || transform.position.x > -2.5f)
                    transform.Translate(Vector3.left * speedMove * Time.deltaTime); 
            }
        }
        else
        {
            bodyAnimator.speed = 1;
        }

    }

    private void ReturnStateDefault()
    {
        GetComponent<BoxCollider2D>().isTrigger = false;
    }

    private Vector3 onLandPosition = new Vector3();
    private Vector3 jumpDupPosition = new Vector3();

    /// <summary>
    /// Replays the landing effect at its stored offset, then reparents it to the road that was
    /// touched so it moves with that road. Nothing happens while sliding.
    /// </summary>
    private void OnLand(GameObject road)
    {
        if (slide)
        {
            return;
        }
        AudioManager.PlayStatic("OnLand");
        onLand.SetActive(false);
        onLand.SetActive(true);
        onLand.transform.SetParent(transform);
        onLand.transform.localPosition = onLandPosition;
        onLand.transform.SetParent(road.transform);
    }
    bool holdLeft;

    /// <summary>
    /// Tests the box between the two feet for a road collider. On contact it records whether this
    /// is the bottom road, restores the air jump, and plays the landing effect and Run unless the
    /// player is sliding or in FallDown. Without contact it plays Jump, or Jump2 during a flip.
    /// </summary>
    private bool OnRoad()
    {
        Collider2D col = Physics2D.OverlapArea(feet[0].position, feet[1].position, roadLayer);
        if (col != null)
        {
            if (col.tag == "RoadBottom")
            {
                onRoadBottom = true;
            }
            else
            {
                onRoadBottom = false;
            }

            // While the clip is FallDown, touching the ground neither plays the landing effect nor
            // switches to Run.
            if (stateAnimation != "FallDown")
            {
                if (stateAnimation != "Run" && !isDie)
                {
                    OnLand(col.gameObject);
                }
                if (!slide)
                {
                    PlayAnimation("Run");
                }
            }
            countJump = 1;
            return true;
        }
        else
        {
            if (jumpState == 1)
            {
                PlayAnimation("Jump2");
            }
            else
            {
                PlayAnimation("Jump");
            }
        }

        return false;
        
        
    }

    private int jumpState;

    /// <summary>
    /// Does nothing while the player is armored, dead, flying or in cantDie mode. Otherwise it
    /// shows the hit feedback and subtracts loss through healthy, which clamps the value and can
    /// trigger death.
    /// </summary>
    public void Hit(float loss)
    {
        if (!isArmor && !isDie && !isSupper && !cantDie)
        {
            hitEffect.SetActive(false);
            hitEffect.SetActive(true);
            iconHit.GetComponent<Animator>().Play("PlayerHit");
            PlayAnimation("Hit");
            healthy -= loss;
        }
    }

    /// <summary>
    /// Stops the run, flags game over and locks input, then zooms the camera and runs a short slow
    /// motion before the game-over screen.
    /// </summary>
    private void Die()
    {
        GameManager.instance.speedRun = 0;
        GameManager.instance.gameOver = true;
        bodyAnimator.speed = 1;
        // This clip must start before isDie is set, because PlayAnimation refuses new clips once
        // isDie is true.
        PlayAnimation("Die");
        knightAnimator.Play("Idle");
        isControlPlayer = false;
        drassEffect.SetActive(false);
        isDie = true;
        AudioManager.PlayStatic("PlayerDie");
        AudioManager.PlayStatic("PlayerDie2");
        StartCoroutine(ZoomCamera());
        StartCoroutine(WaitAfterDie());
    }

    /// <summary>
    /// Restores the run speed, the camera size saved by ZoomCamera and full health through
    /// SetProperties. It then clears nearby enemies with the AfterSkill blast.
    /// </summary>
    public void Reborn()
    {
        GameManager.instance.speedRun = GameManager.instance.speedDefault;
        GameManager.instance.gameOver = false;
        PlayAnimation("Run");
        knightAnimator.Play("Idle");
        isDie = false;
        GameManager.instance.cameraEffect.orthographicSize = sizeCamera;
        SetProperties();
        StartCoroutine(AfterSkill());
    }
    private float sizeCamera;
    /// <summary>
    /// Shrinks the orthographic size by 1% per frame until it is under 60% of its starting size,
    /// which takes about 52 frames. The starting size is kept in sizeCamera for Reborn.
    /// </summary>
    private IEnumerator ZoomCamera()
    {
        float scale = 1;
        float size = GameManager.instance.cameraEffect.orthographicSize;
        sizeCamera = size;
        while (scale > 0.6f)
        {
            GameManager.instance.cameraEffect.orthographicSize /= 1.01f;
            scale = GameManager.instance.cameraEffect.orthographicSize / size;
            yield return null;
        }
    }
    /// <summary>
    /// Slows time to 0.1 for 0.5 real seconds, using a realtime wait so the slow scale does not
    /// stretch it. It then restores normal time and waits 3 seconds before calling GameOver.
    /// </summary>
    private IEnumerator WaitAfterDie()
    {
        Time.timeScale = 0.1f;
        Time.fixedDeltaTime = 0.1f;
        yield return new WaitForSecondsRealtime(0.5f);
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        AudioManager.ChangeAudioBackgroundStatic("AudioPlayEnd");
        yield return new WaitForSeconds(3);
        GameManager.instance.GameOver(false);
    }

    /// <summary>
    /// Pickups are matched by their exact object name. A clone that keeps Unity's "(Clone)" suffix
    /// would therefore not match.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.name == "Coin")
        {
            col.gameObject.GetComponent<CircleCollider2D>().enabled = false;
            col.gameObject.GetComponent<Coin>().MoveToBoard();
        }
        else if (col.gameObject.name == "Diamond")
        {
            AudioManager.PlayStatic("Colect");
            CollisionOnDiamond(col.gameObject);
        }
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        GameObject g = col.gameObject;
        // The pickup asks for 400, but healthy clamps the total to maxBlood, so it simply fills
        // the bar.
        if (col.gameObject.name == "BloodAdd")
        {
            AudioManager.PlayStatic("CollectBlood");
            g.GetComponent<Animator>().Play("Colect");
            g.GetComponent<Collider2D>().enabled = false;
            Destroy(g,0.5f);
            AddBlood(400);
        }
        else if(col.gameObject.name == "Coin")
        {
            col.gameObject.GetComponent<Collider2D>().enabled = false;
            col.gameObject.GetComponent<Coin>().MoveToBoard();
        }
        else if(col.gameObject.name == "Magnet")
        {
            AudioManager.PlayStatic("CollectMagnet");
            CollisionOnMagnet(col.gameObject);
        }
    }

    public void AddBlood(int hpAdd)
    {
        if (!isDie)
        {
            bloodPlusEffect.SetActive(false);
            bloodPlusEffect.SetActive(true);
            healthy += hpAdd;
        }
    }

    /// <summary>
    /// Works like AddBlood(int) but without the sound and effect.
    /// </summary>
    public void Heal(int hpAdd)
    {
        if (!isDie)
        {
            healthy += hpAdd;
        }
    }


    /// <summary>
    /// Adding maxBlood always lifts health to the cap.
    /// </summary>
    public void AddBlood()
    {
        if (!isDie)
        {
            AudioManager.PlayStatic("CollectBlood");
            bloodPlusEffect.SetActive(false);
            bloodPlusEffect.SetActive(true);
            healthy += maxBlood;
        }
    }

    /// <summary>
    /// Keeps isMagnet set for timeMagnet seconds. CollisionOnMagnet stops any running copy first,
    /// so a new magnet restarts the timer.
    /// </summary>
    private IEnumerator MagnetControl(float timeMagnet)
    {
        isMagnet = true;
        magnetEffect.SetActive(true);
        yield return new WaitForSeconds(timeMagnet);
        magnetEffect.SetActive(false);
        isMagnet = false;
    }

    /// <summary>
    /// Runs every frame. While the magnet is active, every object named Coin within radiusMagnet is
    /// told to fly to the player; radiusMagnet stays 0 until a magnet is collected.
    /// </summary>
    private void AbsorbCoin()
    {
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, radiusMagnet);
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject.name == "Coin" && isMagnet)
            {
                GameObject coin = cols[i].gameObject;
                coin.GetComponent<Coin>().MoveToTartget(this.gameObject);
            }
        }
    }

    /// <summary>
    /// This is false during flight, during the lightning dash and after death, and every input
    /// method returns early while it is false.
    /// </summary>
    public bool isControlPlayer = true;

    /// <summary>
    /// Counts the gem, then disables its collider and physics so it cannot be collected twice
    /// during its 1 s collect animation.
    /// </summary>
    private void CollisionOnDiamond(GameObject diamond)
    {
        AudioManager.PlayStatic("CollectDiamond");
        diamond.GetComponent<Animator>().Play("CollectDiamond");
        GameManager.instance.countGems ++;
        diamond.GetComponent<Collider2D>().enabled = false;
        diamond.GetComponent<Rigidbody2D>().isKinematic = true;
        Destroy(diamond,1);
    }

    /// <summary>
    /// Takes the duration and the radius from the picked-up Magnet component before the pickup is
    /// destroyed.
    /// </summary>
    private void CollisionOnMagnet(GameObject magnet)
    {
        if(magnetControl != null) { StopCoroutine(magnetControl); }
        float timeMagnet = magnet.GetComponent<Magnet>().timeActive;
        radiusMagnet = magnet.GetComponent<Magnet>().radius;
        magnetControl =  StartCoroutine(MagnetControl(timeMagnet));
        magnet.GetComponent<Animator>().Play("Colect");
        magnet.GetComponent<Collider2D>().enabled = false;
        Destroy(magnet, 0.5f);
    }
}
