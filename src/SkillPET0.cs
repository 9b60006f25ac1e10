/*
 * Pet attack that flies to an enemy and spawns or reuses a single hit effect there. It then
 * damages a living Enemy or removes an enemy projectile, and hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillPET0 : MonoBehaviour, SkillPET
{
    [SerializeField]
    private GameObject effectDestroyEnemy;
    private GameObject effect = null;
    public void AttackEnemy(GameObject enemy)
    {
        StartCoroutine(Action(enemy));
    }

    private IEnumerator Action(GameObject enemy)
    {
        Vector3 enemyPosition = enemy.transform.position;
        // The pet chases the enemy's current position at 10 units per second, and the loop also
        // ends if the enemy is destroyed mid-flight.
        while (Vector3.Distance(transform.position, enemyPosition) > 0.1f && enemy != null)
        {
            enemyPosition = enemy.transform.position;
            enemyPosition.z = transform.position.z;
            transform.position = Vector3.MoveTowards(transform.position, enemyPosition, Time.deltaTime * 10f);
            MyLib.LookAt(gameObject, enemy);
            yield return null;
        }
        if (enemy != null)
        {
            // Only one effect instance is kept, and later attacks re-enable it and move it.
            if (effect == null)
            {
                effect = Instantiate(effectDestroyEnemy);
            }
            else
            {
                effect.SetActive(true);
            }
            effect.transform.position = enemy.transform.position;
            effect.GetComponent<EffectController>().SetActive(false, 0.5f);

            if (enemy.GetComponent<Enemy>() != null && !enemy.GetComponent<Enemy>().die)
            {
                enemy.GetComponent<Enemy>().Hit(1f);
            }
            else if(enemy.GetComponent<SkillEnemy>() != null)
            {
                MyLib.DestroyGameObject(enemy);
            }
        }

        // The pet is shifted 100 units along negative z for the half second before it is
        // deactivated.
        transform.position += new Vector3(0, 0, -100);
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }
}
