/*
 * An attacking pet that, on cooldown, scans targetLayerMask within distanceAttack and fires a
 * pooled skill at each live, active Enemy to the right of x = -3.
 */
using UnityEngine;

public class PetAttack : Pet
{
    [SerializeField]
    private float distanceAttack;

    [SerializeField]
    private LayerMask targetLayerMask;

    public override void Attack()
    {
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, distanceAttack, targetLayerMask);

        if (cols != null)
        {
            for (int i = 0; i < cols.Length; i++)
            {
                GameObject col = cols[i].gameObject;

                // Each qualifying collider gets its own shot and resets time; if none qualifies,
                // time keeps growing and the scan repeats next frame.
                if (col.transform.position.x > -3 && col.GetComponent<Enemy>() != null && !col.GetComponent<Enemy>().die && col.GetComponent<Enemy>().active)
                {
                    base.Attack();
                    time = 0;
                    GameObject skill = MyLib.PullingObject(listSkill, skillPET);
                    if (skill != null)
                    {
                        skill.transform.position = transform.position;
                        skill.GetComponent<SkillPET>().AttackEnemy(col);
                    }
                }
            }
        }
    }
}
