using UnityEngine;
using static Build;

public static partial class Scenes
{
    static GameObject coinEffect;

    /// <summary>The prefabs the run loads by path: knights, roads, enemies, barriers and items.</summary>
    static void GamePlayPrefabs()
    {
        for (int i = 0; i < 2; i++)
        {
            string name = "Player" + i;
            Engine.Prefab("Charactor/" + name, () => Knight(name));
        }
        for (int i = 1; i <= 5; i++)
        {
            float width = 2f + i;
            Engine.Prefab("Road/Road" + i, () => Road("Road" + i, width));
        }
        coinEffect = Engine.Asset(() =>
        {
            GameObject e = Obj("CoinEffect");
            e.Add<PropertiesGameObject>();
            return e;
        });
        Engine.Prefab("Items/Coin", () => Coin(coinEffect, false));
        Engine.Prefab("Items/Diamond", () =>
        {
            GameObject d = Obj("Diamond");
            d.Add<Diamond>();
            d.Add<Animator>();
            d.Add<CircleCollider2D>(("radius", 0.3f));
            d.Add<Rigidbody2D>();
            return d;
        });
        Engine.Prefab("Items/BloodAdd", () => Item("BloodAdd"));
        Engine.Prefab("Items/Magnet", () =>
        {
            GameObject m = Item("Magnet");
            m.Add<Magnet>(("timeActive", 5f), ("radius", 5f));
            return m;
        });
        Engine.Prefab("Items/ArmorSkill", () =>
        {
            GameObject a = Obj("ArmorSkill");
            a.Add<SpriteRenderer>();
            return a;
        });
        EnemyPrefabs();
        PetPrefabs();
    }

    /// <summary>A knight: body and sword animators, effects, skills, and the two feet that find the road.</summary>
    static GameObject Knight(string name)
    {
        GameObject knight = Obj(name);
        knight.tag = "Player";
        knight.layer = LayerPlayer;
        knight.Add<Rigidbody2D>(("gravityScale", 3f));
        knight.Add<BoxCollider2D>(("size", new Vector2(0.8f, 1.2f)));
        GameObject body = Obj("Body", knight);
        body.Add<Animator>();
        body.Add<AnimatorPlayer>();
        body.Add<Clip>(("state", "Run"), ("methods", new[] { "Run" }), ("at", new[] { 0.2f }), ("loop", 0.4f));
        GameObject hand = Obj("Hand", body);
        hand.Add<Animator>();
        GameObject sword = Obj("Sword", hand, 0.8f, 0f, 0f, false);
        sword.Add<Sword>(("effectSword", Effect("EffectSword")));
        sword.Add<Rigidbody2D>(("kinematic", true));
        sword.Add<BoxCollider2D>(("size", new Vector2(1.6f, 1.4f)), ("isTrigger", true));
        hand.Add<Swing>(("sword", sword));
        GameObject armor = Obj("Armor", knight, 0f, 0f, 0f, false);
        armor.Add<Skill>();
        armor.Add<CircleCollider2D>(("radius", 1f), ("isTrigger", true));
        GameObject fly = Obj("FlyEffect", knight, 0f, 0f, 0f, false);
        fly.Add<Supper>(("layerEnemy", Mask(LayerEnemy)));
        fly.Add<Animator>();
        fly.Add<CircleCollider2D>(("radius", 1.5f), ("isTrigger", true));
        GameObject skillSword = Engine.Asset(() =>
        {
            GameObject wave = Obj("SkillSword");
            wave.layer = LayerPlayer;
            wave.Add<Skill>();
            wave.Add<BoxCollider2D>(("size", new Vector2(1f, 2f)), ("isTrigger", true));
            wave.Add<Fly>(("velocity", new Vector3(8f, 0f, 0f)));
            return wave;
        });
        knight.Add<Player>(
            ("bodyAnimator", body), ("knightAnimator", hand), ("armor", armor), ("flyEffect", fly),
            ("onLand", Obj("OnLand", knight, 0f, -0.6f, 0f, false)), ("JumpDupEffect", Obj("JumpDupEffect", knight, 0f, -0.6f, 0f, false)),
            ("sword", sword), ("slideEffect", Obj("SlideEffect", knight, 0f, 0f, 0f, false)),
            ("drassEffect", Obj("DrassEffect", knight, 0f, -0.6f, 0f, false)), ("bloodPlusEffect", Obj("BloodPlusEffect", knight, 0f, 0f, 0f, false)),
            ("magnetEffect", Obj("MagnetEffect", knight, 0f, 0f, 0f, false)), ("trail", Obj("Trail", knight, 0f, 0f, 0f, false)),
            ("skillSword", skillSword), ("body", body), ("eatEffect", Obj("EatEffect", knight, 0f, 0f, 0f, false)),
            ("feet", new[] { Obj("FootLeft", knight, -0.3f, -0.6f), Obj("FootRight", knight, 0.3f, -0.7f) }),
            ("roadLayer", Mask(LayerRoad)), ("layerEnemy", Mask(LayerEnemy)));
        return knight;
    }

    static GameObject Road(string name, float width)
    {
        GameObject road = Obj(name);
        road.layer = LayerRoad;
        road.tag = "Road";
        road.Add<SpriteRenderer>();
        road.Add<BoxCollider2D>(("size", new Vector2(width, 0.5f)));
        road.Add<Floor>();
        GameObject[] spots = new GameObject[(int)width / 2];
        for (int i = 0; i < spots.Length; i++)
        {
            spots[i] = Obj("Spot" + (i + 1), road, 2f * i - width / 2f + 1f, 0.9f);
        }
        road.Add<RoadControl>(("positionOnRoad", spots));
        return road;
    }

    static GameObject Coin(GameObject effect, bool onRoad)
    {
        GameObject coin = Obj("Coin");
        coin.Add<CircleCollider2D>(("radius", 0.3f));
        coin.Add<Rigidbody2D>();
        coin.Add<Coin>(("collectEffect", effect), ("onRoad", onRoad));
        return coin;
    }

    /// <summary>Groups of coins lying on the road.</summary>
    static GameObject[] CoinGroups()
    {
        GameObject[] groups = new GameObject[3];
        for (int g = 0; g < groups.Length; g++)
        {
            int count = 3 + 2 * g;
            groups[g] = Engine.Asset(() =>
            {
                GameObject group = Obj("CoinGroup" + (g + 1));
                group.Add<GroupCoin>();
                for (int i = 0; i < count; i++)
                {
                    GameObject coin = Coin(coinEffect, true);
                    coin.transform.SetParent(group.transform, false);
                    coin.transform.localPosition = new Vector3(0.7f * i, 0f, 0f);
                }
                return group;
            });
        }
        return groups;
    }

    /// <summary>A floating pickup the knight collects by touching it.</summary>
    static GameObject Item(string name)
    {
        GameObject item = Obj(name);
        item.Add<Animator>();
        item.Add<BoxCollider2D>(("size", new Vector2(0.8f, 0.8f)), ("isTrigger", true));
        item.Add<ControlItem>();
        return item;
    }

    /// <summary>A short-lived effect (an asset); scripts switch it off through its EffectController.</summary>
    static GameObject Effect(string name) => Engine.Asset(() =>
    {
        GameObject effect = Obj(name);
        effect.Add<EffectController>();
        return effect;
    });
}

/// <summary>The attack clips (the knight's, a swordsman's) swing the sword: it is out for a moment after each attack starts.</summary>
public class Swing : MonoBehaviour
{
    public GameObject sword;
    public float time = 0.25f;
    int plays;
    float left;

    void Update()
    {
        Animator animator = GetComponent<Animator>();
        if (animator.plays != plays && animator.state.StartsWith("Attack"))
        {
            plays = animator.plays;
            left = time;
            sword.SetActive(false);
            sword.SetActive(true);
        }
        left -= Time.deltaTime;
        if (left <= 0f && sword.activeSelf)
        {
            sword.SetActive(false);
        }
    }
}

/// <summary>The sword wave's clip: it flies at its speed and goes when it leaves the screen.</summary>
public class Fly : MonoBehaviour
{
    public Vector3 velocity;

    void Update()
    {
        transform.position += velocity * Time.deltaTime;
        if (transform.position.x > 12f)
        {
            gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Stands in for the collision that stops a falling body on a road or the ground (the engine stand-in has no physics
/// response): a body falling onto the top rests there; one whose collider is a trigger (dropping through) passes.
/// </summary>
public class Floor : MonoBehaviour
{
    void LateUpdate()
    {
        Bounds floor = GetComponent<Collider2D>().bounds;
        foreach (GameObject go in Engine.Objects)
        {
            Rigidbody2D body = go.GetComponent<Rigidbody2D>();
            Collider2D c = go.GetComponent<Collider2D>();
            if (body == null || c == null || body.isKinematic || c.isTrigger || !c.enabled || !go.activeInHierarchy || body.velocity.y > 0f) continue;
            Bounds b = c.bounds;
            if (b.max.x < floor.min.x || b.min.x > floor.max.x || b.min.y > floor.max.y || b.min.y - body.velocity.y * Time.deltaTime < floor.max.y - 0.01f) continue;
            go.transform.position += new Vector3(0f, floor.max.y - b.min.y, 0f);
            body.velocity = Vector2.zero;
        }
    }
}
