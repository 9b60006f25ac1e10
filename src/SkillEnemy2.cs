/*
 * Enemy projectile given one leftward push at start and destroyed on its first hit or once past x
 * = -20.
 */
using UnityEngine;

public class SkillEnemy2 : SkillEnemy
{
    private void Start()
    {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-100, 0));
    }
    public override void OnCollisionEnemy(GameObject enemy)
    {
        base.OnCollisionEnemy(enemy);
        Destroy(gameObject);
    }
    private void Update()
    {
        if (transform.position.x < -20)
        {
            Destroy(gameObject);
        }
    }
}
