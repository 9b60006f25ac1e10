/*
 * A laser pet whose super attack pins its x to 0 and shows an effect timed to 10 s. While that
 * effect stays active, it hits each live non-boss Enemy within 20 units every half second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PetLazer : PetAttack
{
    [SerializeField]
    private GameObject supperSkillSource;

    [SerializeField]
    private GameObject effectSupper;

    List<GameObject> listSupperSkill = new List<GameObject>();//Supper attack

    public override void SupperAttack()
    {
        base.SupperAttack();
        dontFollowX = true;
        effectSupper.SetActive(true);
        effectSupper.GetComponent<EffectController>().SetActive(false, 10);//10s

        StartCoroutine(PetSupperAttack());

    }

    IEnumerator PetSupperAttack()
    {
        while (effectSupper.activeSelf)
        {
            Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 20);

            for (int i = 0; i < cols.Length; i++)
            {
                GameObject colG = cols[i].gameObject;
                if (colG.GetComponent<Enemy>() != null && !colG.GetComponent<Enemy>().die)
                {
                    if (!colG.GetComponent<Enemy>().isBoss)
                    {
                        AudioManager.PlayStatic("SupperPET1");
                        GameObject supper = MyLib.PullingObject(listSupperSkill, supperSkillSource);
                        supper.transform.position = colG.transform.position;
                        supper.transform.SetParent(GameManager.instance.parentRoad.transform);
                        // Hit(1) against the default HP of 1 kills the enemy. Each hit also places
                        // a pooled effect, parented to the road, that is timed off after 2.
                        colG.GetComponent<Enemy>().Hit(1);
                        supper.GetComponent<EffectController>().SetActive(false, 2);
                    }
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
        // Following along x resumes only after the effect has become inactive.
        dontFollowX = false;
    }
}
