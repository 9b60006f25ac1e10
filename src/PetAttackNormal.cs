/*
 * The super attack spins the pet one full turn over 36 frames and places a skill object from
 * listSupperSkill at the pet, with its current rotation, every 10 degrees.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PetAttackNormal : PetAttack
{
    [SerializeField]
    private GameObject supperSkillSource;
    List<GameObject> listSupperSkill = new List<GameObject>();

    public override void SupperAttack()
    {
        AudioManager.PlayStatic("SupperPET0");
        base.SupperAttack();
        StartCoroutine(ActionSupper());
    }

    IEnumerator ActionSupper()
    {
        int angle = 0;
        while (angle > -360)
        {
            angle -= 10;
            // angle moves in steps of 10, so this test holds on every frame.
            if (angle % 10 == 0)
            {
                GameObject supper = MyLib.PullingObject(listSupperSkill, supperSkillSource);
                transform.eulerAngles = new Vector3(0, 0, angle);
                if (supper != null)
                {
                    supper.transform.position = transform.position;
                    supper.transform.rotation = transform.rotation;
                }
            }
            yield return null;
        }


    }
}
