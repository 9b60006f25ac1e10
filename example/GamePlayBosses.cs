using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>The two bosses wait off-screen until the boss bar calls them.</summary>
    static void Bosses()
    {
        GameObject dragon = Enemy("Dragon");
        dragon.transform.position = new Vector3(20f, 1f, 0f);
        GameObject fire = Engine.Asset(() =>
        {
            GameObject f = Obj("Fire");
            f.layer = LayerEnemy;
            f.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            f.Add<SkillDragon>();
            f.Add<BoxCollider2D>(("size", new Vector2(1f, 0.6f)), ("isTrigger", true));
            return f;
        });
        dragon.Add<Dragon>(("HP", 20f), ("timeLife", 60f), ("damage", 100f), ("soundNameDie", "EnemyDie"), ("fire", fire),
            ("positionFire", Obj("Mouth", dragon, -1f, 0f)), ("positionAttack", new Vector3(5f, 0.5f, 0f)));

        GameObject boss2 = Enemy("Boss2");
        boss2.transform.position = new Vector3(20f, 1f, 0f);
        GameObject lazer = Engine.Asset(() =>
        {
            GameObject l = Obj("Lazer");
            l.layer = LayerEnemy;
            l.Add<SkillLazerBoss2>();
            l.Add<Rigidbody2D>(("kinematic", true));
            l.Add<BoxCollider2D>(("size", new Vector2(1.5f, 0.3f)), ("isTrigger", true));
            return l;
        });
        boss2.Add<Boss2>(("HP", 25f), ("timeLife", 60f), ("damage", 100f), ("soundNameDie", "EnemyDie"), ("lazer", lazer),
            ("positionLazer", Obj("Eye", boss2, -1f, 0f)), ("positionAttack", new Vector3(5f, 0.5f, 0f)));
    }
}
