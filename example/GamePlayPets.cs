using Spine.Unity;
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The pets the run loads when one is bought and chosen (PET/PETn): an attack pet that shoots homing shots and spins
    /// out a ring of them for its super, a laser pet whose super strikes every enemy on screen, a heal pet that sends
    /// heals to the knight, and a coin pet that fetches coins and makes them count four times for its super.
    /// </summary>
    static void PetPrefabs()
    {
        Engine.Prefab("PET/PET0", () =>
        {
            GameObject shot = Engine.Asset(() =>
            {
                GameObject s = Obj("SkillPET0");
                s.Add<SkillPET0>(("effectDestroyEnemy", Effect("EffectShotPET0")));
                return s;
            });
            GameObject supper = Engine.Asset(() =>
            {
                GameObject s = Obj("SupperSkillPET0");
                s.layer = LayerPlayer;
                s.Add<SupperSkillPET0>();
                s.Add<CircleCollider2D>(("radius", 0.3f), ("isTrigger", true));
                return s;
            });
            return Pet<PetAttackNormal>("PET0", shot, ("distanceAttack", 8f), ("targetLayerMask", Mask(LayerEnemy)), ("supperSkillSource", supper)).gameObject;
        });
        Engine.Prefab("PET/PET1", () =>
        {
            GameObject beam = Engine.Asset(() =>
            {
                GameObject b = Obj("SkillPET1");
                b.Add<SkillPET1>(("effectDestroyEnemy", Effect("EffectLaserPET1")));
                b.Add<EffectController>();
                return b;
            });
            GameObject strike = Effect("SupperSkillPET1");
            strike.Add<SupperSkillPET1>();
            PetLazer pet = Pet<PetLazer>("PET1", beam, ("distanceAttack", 8f), ("targetLayerMask", Mask(LayerEnemy)), ("supperSkillSource", strike));
            GameObject effectSupper = Obj("EffectSupper", pet.gameObject, 0f, 0f, 0f, false);
            effectSupper.Add<EffectController>();
            Set(pet, ("effectSupper", effectSupper));
            return pet.gameObject;
        });
        Engine.Prefab("PET/PET2", () =>
        {
            GameObject heal = Engine.Asset(() =>
            {
                GameObject h = Obj("SkillPET3");
                h.Add<SkillPET3>();
                return h;
            });
            return Pet<PetHeal>("PET2", heal).gameObject;
        });
        Engine.Prefab("PET/PET3", () =>
        {
            PetColectCoin pet = Pet<PetColectCoin>("PET3", null);
            Set(pet, ("skillPET", Obj("X4Coin", pet.gameObject, 0f, 0f, 0f, false)));
            pet.gameObject.Add<Rigidbody2D>(("kinematic", true));
            pet.gameObject.Add<CircleCollider2D>(("radius", 0.5f), ("isTrigger", true));
            return pet.gameObject;
        });
    }

    /// <summary>A pet: its Spine skin as a child, its skill, and its script with the given fields.</summary>
    static T Pet<T>(string name, GameObject skill, params (string field, object value)[] fields) where T : Pet
    {
        GameObject pet = Obj(name);
        pet.layer = LayerPlayer;
        SkeletonAnimation skin = Obj("Skin", pet).Add<SkeletonAnimation>(("loop", true));
        skin.AnimationName = "idle";
        T script = pet.Add<T>(("skeletonAnimation", skin), ("stateAttack", "attack"), ("idle", "idle"), ("skillPET", skill), ("speedMoveFollowPlayer", 2f));
        Set(script, fields);
        return script;
    }
}
