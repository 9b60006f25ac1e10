using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The two bosses wait off-screen until the boss bar calls them, then stand low on the right, within the
    /// reach of a sliding knight's sword: the dragon breathes fire along the ground, Boss2 shoots lasers at the knight.
    /// </summary>
    static void Bosses()
    {
        Vector3 positionAttack = new Vector3(4.5f, -1f, 0f);
        GameObject dragon = Boss("Dragon");
        GameObject fire = Engine.Asset(() =>
        {
            GameObject f = Obj("Fire");
            f.layer = LayerEnemy;
            f.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            f.Add<SkillDragon>();
            f.Add<BoxCollider2D>(("size", new Vector2(1f, 0.6f)), ("isTrigger", true));
            return f;
        });
        dragon.Add<Dragon>(("HP", 20f), ("timeLife", 60f), ("damage", 100f), ("soundNameAttack", "EnemyAttack"), ("soundNameDie", "EnemyDie"),
            ("fire", fire), ("positionFire", Obj("Mouth", dragon, -1.6f, -1.2f)), ("positionAttack", positionAttack));

        GameObject boss2 = Boss("Boss2");
        GameObject lazer = Engine.Asset(() =>
        {
            GameObject l = Obj("Lazer");
            l.layer = LayerEnemy;
            l.Add<SkillLazerBoss2>();
            l.Add<Rigidbody2D>(("kinematic", true));
            l.Add<BoxCollider2D>(("size", new Vector2(1.5f, 0.3f)), ("isTrigger", true));
            return l;
        });
        boss2.Add<Boss2>(("HP", 25f), ("timeLife", 60f), ("damage", 100f), ("soundNameAttack", "EnemyAttack"), ("soundNameDie", "EnemyDie"),
            ("lazer", lazer), ("positionLazer", Obj("Eye", boss2, -1.5f, 0.5f)), ("positionAttack", positionAttack));
    }

    static GameObject Boss(string name)
    {
        GameObject boss = Enemy(name);
        boss.transform.position = new Vector3(20f, -1f, 0f);
        boss.Add<BoxCollider2D>(("size", new Vector2(3f, 3f)));
        return boss;
    }
}
