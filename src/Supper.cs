/*
 * Super skill attached under the player: it kicks non-boss enemies it strikes into the air. Each
 * frame it also pulls its parent vertically toward the enemies found within 50 units.
 */
using UnityEngine;

public class Supper : Skill
{
    [SerializeField]
    private LayerMask layerEnemy;
    GameObject player;
    public override void OnCollisionEnemy(GameObject enemy)
    {
        // Skill still applies damage after this hook, even when a boss or an already kicked enemy
        // is skipped here.
        if (!enemy.GetComponent<Enemy>().isBoss && !enemy.GetComponent<Enemy>().isKick)
        {
            base.OnCollisionEnemy(enemy);
            enemy.GetComponent<Rigidbody2D>().isKinematic = false;
            enemy.GetComponent<Rigidbody2D>().AddForce(new Vector2(500, 200));
            enemy.GetComponent<Enemy>().OnKickUp();
            enemy.GetComponent<Enemy>().Rotate();
        }
    }
    void Start()
    {
        player = transform.parent.gameObject;

    }
    void Update()
    {
        Collider2D[] enemys = Physics2D.OverlapCircleAll(transform.position, 50f, layerEnemy);
        foreach (var enemy in enemys)
        {
            if (enemy != null && enemy.tag == "Enemy")
            {
                if (enemy.GetComponent<Enemy>() != null && enemy.GetComponent<Enemy>().die)
                {
                    continue;
                }
                float enemyYPosition = enemy.transform.position.y;
                Vector3 playerPosition = player.transform.position;
                playerPosition.y = enemyYPosition;
                // This closes 10 × deltaTime of the vertical gap for each enemy; e.g. a 2-unit gap
                // at 60 fps moves the player about 0.33 units.
                player.transform.Translate((playerPosition - player.transform.position) * Time.deltaTime * 10f);
            }
        }
    }
}
