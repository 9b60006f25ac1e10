/*
 * Attack spawns the bullet at the weapon point, parents it here, gives it the owning Enemy, then
 * sends OnParentSkill with the bullet, tolerating no receiver.
 */
using UnityEngine;

public class EnemyCarry : MonoBehaviour
{

    [SerializeField]
    private Enemy enemy;

    [SerializeField]
    private GameObject bullet;

    [SerializeField]
    private Transform positionWeapon;

    void Attack()
    {
        GameObject _bullet = Instantiate(bullet, positionWeapon.position, Quaternion.identity);
        _bullet.transform.SetParent(transform);
        _bullet.GetComponent<SkillEnemy>().SetProperties(enemy);
        gameObject.SendMessage("OnParentSkill", _bullet, SendMessageOptions.DontRequireReceiver);
    }
}
