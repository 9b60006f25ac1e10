/*
 * Enemy-side skill that takes its damage from the firing Enemy and removes itself once past x =
 * -20 unless atEnemy is set.
 */
using UnityEngine;
[RequireComponent(typeof(Rigidbody2D))]
public class SkillEnemy : Skill
{
    public bool atEnemy;
    public override void OnCollisionEnemy(GameObject enemy)
    {
        base.OnCollisionEnemy(enemy);
    }
    public void CheckOutScreen()
    {
        if (transform.position.x < -20 && !atEnemy)
        {
            MyLib.DestroyGameObject(gameObject);
        }
    }
    private void Update()
    {
        CheckOutScreen();
    }
    public void SetProperties(Enemy enemy)
    {

        damage = enemy.damage;

    }
}
