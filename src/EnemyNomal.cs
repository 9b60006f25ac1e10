/*
 * A standard enemy that loads drop prefabs on Start and drops coins (50%) and diamonds (8%, offset
 * by 2,2) when it dies. Each frame it checks for removal and, while alive, looks for a target.
 */
using UnityEngine;

public class EnemyNomal : Enemy
{
    [SerializeField]
    private float layer;

    [SerializeField]
    private SkillEnemy skillEnemy;
    float y;

    [SerializeField]
    private float radiusAttack = 1;

    void Start()
    {
        GetResource();
        CheckDestroy();
        y = transform.position.y;

        if (skillEnemy != null)
        {

            skillEnemy.SetProperties(GetComponent<Enemy>());
        }
    }

    public override void Die()
    {
        base.Die();

        Instantiate();
    }

    void Instantiate()
    {
        InstantiateCoin(transform.position, 50);
        InstantiateDiamond(transform.position + new Vector3(2, 2, 0), 8);
        InstantiateBlood();
    }

    void InstantiateBlood()
    {

    }

    void Update()
    {
        CheckDestroy();

        if (!die)
        {

            CheckAttack();
        }
    }

    /// <summary>
    /// Scans only while no target is held. The first Player-tagged collider within radiusAttack
    /// becomes targetAttack and is attacked once; no further scans run until OnEnable clears the
    /// target.
    /// </summary>
    void CheckAttack()
    {
        if (targetAttack == null)
        {
            Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, radiusAttack);

            for (int i = 0; i < cols.Length; i++)
            {
                if (cols[i].tag == "Player")
                {
                    targetAttack = cols[i].gameObject;
                    Attack(targetAttack);
                    break;
                }
            }
        }
    }
}
