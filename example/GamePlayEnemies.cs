using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>The enemies and barriers the run spawns on its roads (Enemy/EnemyN, Barrier/BarrierN).</summary>
    static void EnemyPrefabs()
    {
        Engine.Prefab("Enemy/Enemy1", () =>
        {
            GameObject enemy = Enemy("Enemy1");
            GameObject hitbox = Obj("Hitbox", enemy, -0.6f, 0f);
            hitbox.Add<SkillEnemy>();
            hitbox.Add<Rigidbody2D>(("kinematic", true));
            hitbox.Add<BoxCollider2D>(("size", new Vector2(0.6f, 1f)), ("isTrigger", true));
            enemy.Add<EnemyNomal>(("skillEnemy", hitbox), ("radiusAttack", 1.5f), ("soundNameAttack", "EnemyAttack"), ("soundNameDie", "EnemyDie"),
                ("countCoinOnDie", 2), ("damage", 50f), ("heal", 10), ("effectOnDie", Effect("EffectDie")));
            return enemy;
        });
        Engine.Prefab("Barrier/Barrier1", () =>
        {
            GameObject spikes = Obj("Barrier1");
            spikes.layer = LayerEnemy;
            spikes.Add<SkillEnemy>(("damage", 50f));
            spikes.Add<Rigidbody2D>(("kinematic", true));
            spikes.Add<BoxCollider2D>(("size", new Vector2(1f, 0.6f)), ("isTrigger", true));
            return spikes;
        });
    }

    /// <summary>An enemy body: on the enemy layer, tagged Enemy, its animated skin as child 0.</summary>
    static GameObject Enemy(string name)
    {
        GameObject enemy = Obj(name);
        enemy.tag = "Enemy";
        enemy.layer = LayerEnemy;
        Obj("Skin", enemy).Add<Animator>();
        enemy.Add<Rigidbody2D>(("kinematic", true));
        enemy.Add<BoxCollider2D>(("size", new Vector2(1f, 1.2f)));
        return enemy;
    }
}
