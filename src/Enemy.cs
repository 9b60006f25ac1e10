/*
 * Base behaviour for enemies: it holds health, death and kick state, plays animations through an
 * Animator or a Spine skeleton on the first child, and spawns coin and diamond drops. Damage goes
 * through Hit into the hp setter, which calls OnChangeHP and, at zero or below, Die. Subclasses
 * call CheckDestroy to remove non-boss enemies past x = -15. GetResource must run before either
 * drop method so the prefabs are loaded.
 */
using System.Collections;
using UnityEngine;

public class Enemy : MonoBehaviour, Charactor
{
    [SerializeField]
    private GameObject effectOnDie;

    [SerializeField]
    private GameObject effectOnKickup;

    GameObject effectDie;
    GameObject effectKickup;
    [HideInInspector]
    public bool active = true;
    public float HP = 1;
    
    [SerializeField]
    private string soundNameAttack;

    [SerializeField]
    private string soundNameDie;
    public GameObject center;
    [HideInInspector]
    public bool die = false;
    public float timeLife = 5;

    [HideInInspector]
    public bool isKick = false;

    [HideInInspector]
    public bool isBoss = false;
    [HideInInspector]
    public string state;

    [HideInInspector]
    public GameObject targetAttack = null;
    public int heal = 0;
    [SerializeField]
    int countCoinOnDie;
    public float damage = 1;
    GameObject coin;
    GameObject gems;
    [HideInInspector]
    public Animator animator = null;

    [HideInInspector]
    public Spine.Unity.SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// Writes are ignored once die is set, so later hits cannot rerun Die. With HP 1, Hit(0.4)
    /// leaves 0.6 and calls OnChangeHP; a further Hit(0.6) reaches 0 and calls Die.
    /// </summary>
    public float hp
    {
        set
        {
            if (!die)
            {
                HP = value;
                OnChangeHP();
                if (HP <= 0)
                {
                    Die();
                }
            }
        }
        get
        {
            return HP;
        }
    }

    public void GetResource()
    {
        coin = Resources.Load<GameObject>("Items/Coin");
        gems = Resources.Load<GameObject>("Items/Diamond");
    }

    public virtual void Action()
    {
    }

    /// <summary>
    /// Moves toward positionAttack at 5 units per second; MoveTowards lands exactly on the target,
    /// so the equality test ends the first loop. Then, every timeAttack seconds, it attacks the
    /// GameManager player and runs fire, rechecking die after each wait.
    /// </summary>
    protected IEnumerator ApproachAndAttack(Vector3 positionAttack, float timeAttack, System.Action fire)
    {
        while (transform.position != positionAttack)
        {
            transform.position = Vector3.MoveTowards(transform.position, positionAttack, Time.deltaTime * 5);
            yield return null;
        }
        while (!die)
        {
            yield return new WaitForSeconds(timeAttack);
            if (!die)
            {
                Attack(GameManager.instance.player);
                fire();
            }
        }
    }

    public virtual void OnChangeHP()
    {
    }

    public void PlayAnimation(string animationName)
    {
        if (animator != null)
            animator.Play(animationName);

        if (skeletonAnimation != null)
        {
            skeletonAnimation.AnimationName = animationName;
        }
        state = animationName;
    }

    /// <summary>
    /// Runs on every enable, clearing kick, death and target state.
    /// </summary>
    void OnEnable()
    {
        isKick = false;
        die = false;
        targetAttack = null;
        if (GetComponent<EnemyNomal>() != null)
        {
            // Goes through the setter after die is cleared, so EnemyNomal instances restart at 1
            // HP and OnChangeHP fires.
            hp = 1;
        }
        GetComponent<Rigidbody2D>().isKinematic = true;
        animator = transform.GetChild(0).GetComponent<Animator>();
        skeletonAnimation = transform.GetChild(0).GetComponent<Spine.Unity.SkeletonAnimation>();
        if (animator != null)
        {
        }
        else
        {
            PlayAnimation("Idle");
        }
    }

    /// <summary>
    /// die is set first so the hp setter and the ApproachAndAttack loop stop. The death effect is
    /// skipped for kicked enemies, but kill counting, sound and the Die animation run either way.
    /// </summary>
    public virtual void Die()
    {
        //Da chet
        die = true;

        if (!isKick)
        {
            OnDie();
        }

        GameManager.instance.CheckKill();
        GameManager.instance.countKillEnemy++;
        AudioManager.PlayStatic(soundNameDie);

        if (animator != null)
        {
            animator.SetBool("Die", true);
        }
        else
        {
            PlayAnimation("Die");
        }
    }

    public virtual void OnHit()
    {
    }

    public void Hit(float loss)
    {
        // -1 means an instant kill: hp 0 routes to Die through the setter, and the hp > 0 check
        // below then skips further damage.
        if (loss == -1)
            hp = 0;

        if (hp > 0)
        {
            OnHit();
            hp -= loss;
        }
    }

    public void CheckDestroy()
    {
        if (transform.position.x < -15 && !isBoss)
        {
            transform.SetParent(null);
            if (animator != null)
                animator.SetBool("Die", false);

            // setOff keeps the removal coroutine from being started again on later frames before
            // it finishes.
            if (!setOff)
            {
                setOff = true;
                StartCoroutine(SetOff());
            }
        }
    }

    bool setOff = false;

    IEnumerator SetOff()
    {
        // Waits for the end of the frame, then resets the flag, hides the death effect and passes
        // the object to MyLib.DestroyGameObject.
        yield return new WaitForEndOfFrame();
        setOff = false;
        if (effectDie != null)
            effectDie.SetActive(false);
        MyLib.DestroyGameObject(gameObject);
    }

    public virtual void Attack(GameObject target)
    {
        AudioManager.PlayStatic(soundNameAttack);

        PlayAnimation("Attack");

    }

    public virtual void OnDie()
    {

        // The death effect is created once, named after its prefab, given an EffectController if
        // it lacks one, and reused on later deaths.
        if (effectOnDie != null && effectDie == null)
        {
            effectDie = Instantiate(effectOnDie); effectDie.name = effectOnDie.name;
            if (effectDie.GetComponent<EffectController>() == null)
                effectDie.AddComponent<EffectController>();
        }
        if (effectDie != null)
        {
            effectDie.transform.position = transform.position;
            // Turning it off and on restarts the effect at the enemy's position.
            effectDie.SetActive(false);
            effectDie.SetActive(true);
            effectDie.GetComponent<EffectController>().SetActive(false, 2);
        }

    }

    public void Rotate()
    {
        StartCoroutine(RotateEnemy(gameObject));
    }

    /// <summary>
    /// Spins 20 degrees per frame for 36 frames (two full turns), then detaches, resets rotation
    /// and moves to x = -20, beyond the -15 limit that CheckDestroy uses.
    /// </summary>
    IEnumerator RotateEnemy(GameObject enemy)
    {
        float angle = 0;
        while (angle > -720 && enemy != null)
        {
            angle -= 20;
            enemy.transform.eulerAngles = new Vector3(0, 0, angle);
            yield return null;
        }

        transform.SetParent(null);
        enemy.transform.eulerAngles = new Vector3(0, 0, 0);
        Vector3 position = transform.position;
        position.x = -20;
        transform.position = position;
    }

    public void OnKickUp()
    {
        isKick = true;
        AudioManager.PlayStatic("Boom");
        // Integer Random.Range excludes the upper bound, so random is 1 and the effect branch runs
        // on each kick.
        int random = UnityEngine.Random.Range(1, 2);
        if (random == 1)
        {
            if (effectOnKickup != null && effectKickup == null)
            {
                effectKickup = Instantiate(effectOnKickup); effectKickup.name = effectOnKickup.name;
                if (effectKickup.GetComponent<EffectController>() == null)
                    effectKickup.AddComponent<EffectController>();
                effectKickup.transform.SetParent(transform);
            }
            if (effectKickup != null)
            {
                effectKickup.transform.position = transform.position;
                effectKickup.SetActive(false);
                effectKickup.SetActive(true);
                effectKickup.GetComponent<EffectController>().SetActive(false, 1);
            }

        }
    }

    public virtual void InstantiateDiamond(Vector3 position, int ratio)
    {
        // ratio is a percent chance: random is 0 to 99, so ratio 8 spawns a diamond 8 times in
        // 100.
        int random = UnityEngine.Random.Range(0, 100);
        if (random < ratio)
        {
            GameObject _gems = Instantiate(gems, position, Quaternion.identity); _gems.name = gems.name;
            // The forces are integer draws, 200 to 399 horizontally and 100 to 199 vertically,
            // which push the drop right and up.
            float fx = UnityEngine.Random.Range(200, 400);
            float fy = UnityEngine.Random.Range(100, 200);
            _gems.GetComponent<Rigidbody2D>().AddForce(new Vector2(fx, fy));
            _gems.transform.SetParent(GameManager.instance.parentRoad.transform);
        }
    }

    public virtual void InstantiateCoin(Vector3 position, int ratio)
    {
        int random = UnityEngine.Random.Range(0, 100);
        if (random < ratio)
        {
            // The coin count is countCoinOnDie to countCoinOnDie + 3, and each coin is offset by
            // -1, 0 or 1 on x.
            int count = UnityEngine.Random.Range(countCoinOnDie, countCoinOnDie + 4);
            for (int i = 0; i < count; i++)
            {
                int px = UnityEngine.Random.Range(-1, 2);
                Vector3 ps = position;
                ps.x += px;

                // Coins come from GameManager.listCoin via MyLib.PullingObject. The name is set to
                // the prefab name so name checks for "Coin" match, and the collider and physics
                // are set before the coin is launched.
                GameObject _coin = MyLib.PullingObject(GameManager.instance.listCoin, coin); _coin.name = coin.name;
                _coin.GetComponent<Collider2D>().enabled = true;
                _coin.GetComponent<Collider2D>().isTrigger = false;
                _coin.GetComponent<Rigidbody2D>().isKinematic = false;
                _coin.transform.position = ps;
                _coin.transform.rotation = Quaternion.Euler(0, 0, 0);
                float fx = UnityEngine.Random.Range(200, 400);
                float fy = UnityEngine.Random.Range(100, 200);
                _coin.GetComponent<Rigidbody2D>().AddForce(new Vector2(fx, fy));
                _coin.transform.SetParent(GameManager.instance.parentRoad.transform);
                // Coins from a kicked enemy go straight to the board.
                if (isKick)
                {
                    _coin.GetComponent<Coin>().MoveToBoard();
                }
            }
        }
    }
}
