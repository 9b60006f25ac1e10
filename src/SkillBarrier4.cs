/*
 * Enemy projectile aimed at the player that, once fire is set, flies forward on a wobbling heading
 * and destroys itself on its first hit.
 */
using UnityEngine;
public class SkillBarrier4 : SkillEnemy
{
    public bool fire;
    public float speedFly = 5;
    private float angle;
    private float t = 0;
    private void Start()
    {
        t = Random.Range(0f, 10f);
        speedFly = Random.Range(5f, 10f);
        MyLib.LookAt(gameObject, GameManager.instance.player, 180f);
        angle = transform.eulerAngles.z;
    }
    private void Update()
    {
        if (fire)
        {
            transform.Translate(Vector2.left * speedFly * Time.deltaTime);
            // The heading swings up to 50 degrees either side of the aimed angle, and the random
            // start value of t puts projectiles out of step.
            float yFly = Mathf.Sin(t * 10) * 50;
            t += Time.deltaTime;
            transform.eulerAngles = new Vector3(0, 0, yFly + angle);
        }
    }
    public override void OnCollisionEnemy(GameObject enemy)
    {
        base.OnCollisionEnemy(enemy);
        Destroy(gameObject);
    }
}
