using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The enemies and barriers the run spawns on its roads (Enemy/EnemyN, Barrier/BarrierN): a swordsman, a thrower and a
    /// running pig; spikes, an arrow, a rock, a fireball and the lava (index 4, dropped from the sky).
    /// </summary>
    static void EnemyPrefabs()
    {
        Engine.Prefab("Enemy/Enemy1", () => Melee("Enemy1"));
        Engine.Prefab("Enemy/Enemy2", () =>
        {
            GameObject enemy = Enemy("Enemy2");
            GameObject bullet = Engine.Asset(() =>
            {
                GameObject b = Obj("Bullet");
                b.layer = LayerEnemy;
                b.Add<SkillEnemy2>();
                b.Add<Rigidbody2D>(("gravityScale", 0f));
                b.Add<CircleCollider2D>(("radius", 0.3f), ("isTrigger", true));
                return b;
            });
            enemy.Add<EnemyNomal>(("radiusAttack", 8f), ("soundNameAttack", "EnemyAttack"), ("soundNameDie", "EnemyDie"),
                ("countCoinOnDie", 2), ("damage", 50f), ("heal", 10), ("effectOnDie", Effect("EffectDie")));
            GameObject skin = enemy.transform.GetChild(0).gameObject;
            skin.Add<EnemyCarry>(("enemy", enemy), ("bullet", bullet), ("positionWeapon", Obj("Hand", skin, -0.5f, 0.2f)));
            skin.Add<Clip>(("state", "Attack"), ("methods", new[] { "Attack" }), ("at", new[] { 0.2f }));
            return enemy;
        });
        Engine.Prefab("Enemy/Enemy3", () =>
        {
            GameObject pig = Melee("Enemy3");
            pig.Add<PigRun>(("speedRun", 2f));
            return pig;
        });
        Engine.Prefab("Barrier/Barrier1", () => Barrier("Barrier1", 1f, 0.6f, 50f));
        Engine.Prefab("Barrier/Barrier2", () =>
        {
            GameObject arrow = Obj("Barrier2");
            arrow.layer = LayerEnemy;
            arrow.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            arrow.Add<SkillEnemy7>(("damage", 50f));
            arrow.Add<Rigidbody2D>(("kinematic", true));
            arrow.Add<BoxCollider2D>(("size", new Vector2(1f, 0.2f)), ("isTrigger", true));
            return arrow;
        });
        Engine.Prefab("Barrier/Barrier3", () => Barrier("Barrier3", 0.8f, 1.2f, 100f));
        Engine.Prefab("Barrier/Barrier4", () =>
        {
            GameObject fireball = Obj("Barrier4");
            fireball.layer = LayerEnemy;
            fireball.Add<SkillBarrier4>(("fire", true), ("damage", 50f));
            fireball.Add<Rigidbody2D>(("kinematic", true));
            fireball.Add<CircleCollider2D>(("radius", 0.4f), ("isTrigger", true));
            return fireball;
        });
        Engine.Prefab("Barrier/Barrier5", () =>
        {
            GameObject lava = Obj("Barrier5");
            lava.layer = LayerEnemy;
            lava.Add<Lava>();
            lava.Add<SkillEnemy>(("damage", 100f));
            lava.Add<Rigidbody2D>();
            lava.Add<BoxCollider2D>(("isTrigger", true));
            lava.Add<Animator>();
            return lava;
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

    /// <summary>A swordsman: its attack clip swings the hitbox out in front of it.</summary>
    static GameObject Melee(string name)
    {
        GameObject enemy = Enemy(name);
        GameObject skin = enemy.transform.GetChild(0).gameObject;
        GameObject hitbox = Obj("Hitbox", skin, -0.6f, 0f, 0f, false);
        hitbox.Add<SkillEnemy>(("atEnemy", true));
        hitbox.Add<Rigidbody2D>(("kinematic", true));
        hitbox.Add<BoxCollider2D>(("size", new Vector2(0.6f, 1f)), ("isTrigger", true));
        skin.Add<Swing>(("sword", hitbox), ("time", 0.5f));
        enemy.Add<EnemyNomal>(("skillEnemy", hitbox), ("radiusAttack", 1.5f), ("soundNameAttack", "EnemyAttack"), ("soundNameDie", "EnemyDie"),
            ("countCoinOnDie", 2), ("damage", 50f), ("heal", 10), ("effectOnDie", Effect("EffectDie")));
        return enemy;
    }

    /// <summary>A barrier that hurts what touches it.</summary>
    static GameObject Barrier(string name, float width, float height, float damage)
    {
        GameObject barrier = Obj(name);
        barrier.layer = LayerEnemy;
        barrier.Add<SkillEnemy>(("damage", damage));
        barrier.Add<Rigidbody2D>(("kinematic", true));
        barrier.Add<BoxCollider2D>(("size", new Vector2(width, height)), ("isTrigger", true));
        return barrier;
    }
}
