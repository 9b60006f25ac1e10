/*
 * A boss enemy. Its action raises the boss warning, sets the manager's boss flag and starts the
 * inherited ApproachAndAttack with Fire as the callback. Fire puts a pooled fire object at
 * positionFire and hands it this enemy's damage. Its death also reports the kill to the manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dragon : Enemy
{
    public static Dragon dragon = null;

    [SerializeField]
    private GameObject fire;
    [SerializeField]
    private Transform positionFire;
    [SerializeField]
    private Vector3 positionAttack;
    [SerializeField]
    private float timeAttack = 3;

    private List<GameObject> listFire = new List<GameObject>();

    void Awake()
    {
        dragon = this;
        isBoss = true;
    }

    public override void Action()
    {
        GameManager.instance.WarningBoss();
        GameManager.instance.isBoss = true;
        StartCoroutine(ApproachAndAttack(positionAttack, timeAttack, Fire));
    }

    private void Fire()
    {
        GameObject skill = MyLib.PullingObject(listFire, fire);
        skill.transform.position = positionFire.position;
        skill.GetComponent<SkillDragon>().damage = damage;
    }

    public override void Die()
    {
        base.Die();
        GameManager.instance.AfterKillBoss();
    }
}
