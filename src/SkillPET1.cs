/*
 * Pet laser: each attack takes a pooled hit effect, stretches this beam from the pet to the
 * enemy's center and deals 1 damage. The beam and the effect are then scheduled through
 * EffectController.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillPET1 : MonoBehaviour, SkillPET
{
    [SerializeField]
    private GameObject effectDestroyEnemy;
    private List<GameObject> listEffect = new List<GameObject>();
    public void AttackEnemy(GameObject enemy)
    {
        AudioManager.PlayStatic("LaserPET1");
        Action(enemy);
    }

    private void Action(GameObject enemy)
    {
        GameObject effect = MyLib.PullingObject(listEffect, effectDestroyEnemy);
        GetComponent<EffectController>().SetActive(false, 0.1f);
        // This assumes the target has an Enemy component. Dead or inactive enemies get no beam or
        // damage, but the effect is still parented and scheduled.
        if (enemy != null && !enemy.GetComponent<Enemy>().die && enemy.GetComponent<Enemy>().active)
        {
            Vector3 petPosition = GameManager.instance.pet.transform.position;
            var centerObj = enemy.GetComponent<Enemy>().center;
            if (centerObj == null)
            {
                centerObj = enemy;
            }
            Vector3 enemyPosition = centerObj.transform.position;
            effect.transform.position = enemyPosition;
            // Both ends share this beam's z so that the connection lies flat.
            petPosition.z = transform.position.z;
            enemyPosition.z = petPosition.z;

            MyLib.ConnectGameObject(gameObject, petPosition, enemyPosition);
            enemy.GetComponent<Enemy>().Hit(1f);
        }
        effect.transform.SetParent(GameManager.instance.parentRoad.transform);
        effect.GetComponent<EffectController>().SetActive(false, 0.5f);
    }
}
