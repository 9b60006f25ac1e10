/*
 * Base pet: each frame it eases toward a point offset from the player and, when its timer reaches
 * coolDown, calls Attack. Start caches the player and reads both cooldowns from SaveData for the
 * selected pet at its level. The base Attack never resets time, so subclasses reset it themselves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pet : MonoBehaviour
{
    public bool dontFollowX = false;//truong hop khong can follow X 
    public string stateAttack;//Attack
    public string idle;//Idle
    public GameObject skillPET;//Attack
    [HideInInspector]
    public float coolDownSupperSkill = 10;
    [HideInInspector]
    public float coolDown = 10;
    GameObject player;
    [HideInInspector]
    public float time = 0;
    [HideInInspector]
    public List<GameObject> listSkill = new List<GameObject>();//Attack
    public bool moveFollowCharactor = true;
    [SerializeField]
    private float speedMoveFollowPlayer = 1;
    public string supper = "super";//Supper Attack
    Coroutine attack = null;
    public Spine.Unity.SkeletonAnimation skeletonAnimation;

    void Start()
    {
        player = GameManager.instance.player; GetProperties();

    }

    void GetProperties()
    {
        int index = SaveData.GetIndexPETUse();
        this.coolDown = SaveData.GetInfoPET(index, SaveData.GetLevelPET(index)).coolDownAttack;//Attack
        this.coolDownSupperSkill = SaveData.GetInfoPET(index, SaveData.GetLevelPET(index)).coolDownSkill;
    }

    public virtual void Update()
    {
        if (moveFollowCharactor)
        {
            MoveFollowPlayer();
        }

        //Attack
        if (time >= coolDown)
        {
            Attack();
        }
        // time is advanced after the check, so Attack fires on the first frame after time has
        // reached coolDown.
        time += Time.deltaTime;
    }

    public virtual void Attack()
    {
        skeletonAnimation.AnimationName = stateAttack;
        // Restarting the coroutine keeps a single 0.2 s attack pose before the idle animation
        // returns.
        if (attack != null)
            StopCoroutine(attack);
        attack = StartCoroutine(AttackControl());
    }

    IEnumerator AttackControl()
    {
        yield return new WaitForSeconds(0.2f);
        skeletonAnimation.AnimationName = idle;
    }

    void MoveFollowPlayer()
    {
        // The follow target sits 0.3 left of and 1.8 above the player, on the pet's own z;
        // dontFollowX pins x to 0.
        Vector3 followPosition = player.transform.position + new Vector3(-0.3f, 1.8f, 0);
        followPosition.z = transform.position.z;
        if (dontFollowX)
        {
            followPosition.x = 0;
        }
        transform.position = Vector3.Lerp(transform.position, followPosition, Time.deltaTime * speedMoveFollowPlayer);
    }

    public virtual void SupperAttack()
    {
    }


}
