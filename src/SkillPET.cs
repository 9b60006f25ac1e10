/*
 * A pet skill that attacks a given target object.
 */
using UnityEngine;

public interface SkillPET
{
    void AttackEnemy(GameObject target);
}
