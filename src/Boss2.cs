/*
 * A boss enemy. Its action raises the boss warning, sets the manager's boss flag and starts the
 * inherited ApproachAndAttack toward positionAttack, with timeAttack and Fire as the attack
 * callback. Fire takes a lazer from the pool, places it at positionLazer, links it to this boss
 * and aims it at the player. Its death also reports the kill to the manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boss2 : Enemy
{
    public static Boss2 boss2 = null;

    [SerializeField]
    private GameObject lazer;
    [SerializeField]
    private Transform positionLazer;
    [SerializeField]
    private Vector3 positionAttack;
    [SerializeField]
    private float timeAttack = 2;

    private List<GameObject> listLazer = new List<GameObject>();

    void Awake()
    {
        boss2 = this;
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
        GameObject skill = MyLib.PullingObject(listLazer, lazer);
        skill.transform.position = positionLazer.position;
        SkillLazerBoss2 skillLazer = skill.GetComponent<SkillLazerBoss2>();
        skillLazer.SetProperties(this);
        Vector3 direction = GameManager.instance.player.transform.position - skill.transform.position;
        // Atan2 gives the angle in degrees from the lazer to the player, and 180 is added to it. A
        // player straight to the right gives 0 + 180 = 180.
        skillLazer.Fire(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180);
    }

    public override void Die()
    {
        base.Die();
        GameManager.instance.AfterKillBoss();
    }
}
