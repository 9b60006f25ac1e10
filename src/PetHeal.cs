/*
 * A healing pet: on each cooldown it sends a pooled skill to the player, and its super attack
 * calls Player.AddBlood.
 */
using UnityEngine;

public class PetHeal : Pet
{
    public override void Update()
    {
        base.Update();
    }

    public override void Attack()
    {
        base.Attack();
        // The player is targeted every time, so this fires on each cooldown.
        time = 0;
        GameObject target = GameManager.instance.player;

        GameObject skill = MyLib.PullingObject(listSkill, skillPET);
        skill.transform.position = transform.position;
        if (skill != null)
        {
            skill.GetComponent<SkillPET>().AttackEnemy(target);
        }
    }

    public override void SupperAttack()
    {
        base.SupperAttack();
        GameManager.instance.player.GetComponent<Player>().AddBlood();
    }
}
