/*
 * Healing pet: it flies to the given target at 5 units per second, and once within 0.5 units it
 * adds 50 blood to the target's Player and hides itself.
 */
using System.Collections;

using UnityEngine;

public class SkillPET3 : MonoBehaviour, SkillPET
{
    public void AttackEnemy(GameObject player)
    {
        StartCoroutine(Action(player, 50));
    }
    private IEnumerator Action(GameObject target, float healQuantily)
    {
        Vector3 targetPosition;
        // The do-while moves the pet for at least one frame before it checks the distance.
        do
        {
            targetPosition = target.transform.position;
            targetPosition.z = transform.position.z;
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.smoothDeltaTime * 5f);
            yield return null;
        } while (Vector3.Distance(transform.position, targetPosition) > 0.5f);
        target.GetComponent<Player>().AddBlood((int)healQuantily);
        gameObject.SetActive(false);
    }
}
