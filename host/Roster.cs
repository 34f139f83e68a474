// The start program: the fighter, projectile and effect prefabs, built once as Unity's prefab assets would hold them.
// They stay out of every scene; Instantiate copies them in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

public static partial class Roster
{
    /// <summary>
    /// Height a fighter stands at: a quarter unit above the ground's top in Scenes.
    /// </summary>
    public const float StandY = Scenes.GroundTop + 0.25f;
    // Skill objects that only hit by their own rays and boxes stay out of other rays, as on this layer in Unity.
    static readonly int IgnoreRaycast = LayerMask.NameToLayer("Ignore Raycast");
    /// <summary>
    /// Keep this order the same as the array in Prefabs, since Scenes titles choice button i with
    /// Names[i] and counts the menu's fighter buttons by Names.Length.
    /// </summary>
    public static readonly string[] Names =
    {
        "Ember", "Tide", "Sage", "Storm", "Lotus", "Fox", "Fang", "Boulder", "Puppeteer", "Blossom", "Frost", "Titan", "Blob",
        "Guardian", "Bulwark", "Phantom"
    };
    static GameObject[] fighters;
    /// <summary>
    /// Effect and Particles share this cache, keyed only by name, so one name must not serve both:
    /// Cached casts whatever was stored first to the type asked for.
    /// </summary>
    static readonly Dictionary<string, UnityEngine.Object> cache = new Dictionary<string, UnityEngine.Object>();

    public static GameObject[] Prefabs()
    {
        // If any prefab compares equal to null, as a destroyed Unity object does, all sixteen are
        // built again, not only the missing one.
        if (fighters == null || fighters.Any(f => f == null))
            fighters = new[]
            {
                Ember(), Tide(), Sage(), Storm(), Lotus(), Fox(), Fang(), Boulder(), Puppeteer(), Blossom(), Frost(), Titan(), Blob(),
                Guardian(), Bulwark(), Phantom()
            };
        return fighters;
    }

    /// <summary>Ray strike, fireball, exploding meteor.</summary>
    static GameObject Ember()
    {
        // skillReach becomes the AI's skillViewsLength, one reach per skill. The summon arguments
        // 0 and 1 follow the order of the objects given to Helper below: 0 is Fireball, 1 is
        // Meteor.
        var go = Fighter("Ember", new[] { 0.4f, 1.8f, 1.5f },
            Use("Skill1", 0.5f, (0.25f, "CastAttack", 1)),
            Use("Skill2", 0.6f, (0.3f, "SumonDestroyableObject", 0), (0.3f, "MakeSkillFire", null)),
            Use("Skill3", 0.8f, (0.4f, "SumonDestroyableObject", 1)));
        Helper(go, Projectile("Fireball", 8f, 2.5f, false), Projectile("Meteor", 12f, 1.5f, true, explode: true));
        Add<SoundEffectHelper>(go);
        // The debug ray length equals Skill1's reach of 0.4 and the controller's attackLength.
        Add<RayDebugger>(go, r => r.rayLength = 0.4f);
        return go;
    }

    /// <summary>Water ball, double strike, a wave that hits while it overlaps.</summary>
    static GameObject Tide()
    {
        // Skill2 casts two attacks, at 0.2 and 0.4 seconds. Skill1 summons WaterBall (index 0) and
        // Skill3 summons Wave (index 1), in Helper's order.
        var go = Fighter("Tide", new[] { 1.8f, 0.4f, 1.2f },
            Use("Skill1", 0.5f, (0.25f, "SumonDestroyableObject", 0), (0.25f, "MakeWaterSound", null)),
            Use("Skill2", 0.6f, (0.2f, "CastAttack", 0), (0.4f, "CastAttack", 1)),
            Use("Skill3", 0.8f, (0.4f, "SumonDestroyableObject", 1)));
        var wave = Projectile("Wave", 3f, 1.2f, true);
        // GetComponent finds the SkillObjectOnePiece that Projectile added. Both values are set on
        // the prefab, so every copy Instantiate makes carries them.
        wave.GetComponent<SkillObjectOnePiece>().isCastingAttack = true;
        wave.GetComponent<SkillObjectOnePiece>().castAtkDelay = 0.2f;
        Helper(go, Projectile("WaterBall", 7f, 2.5f, true, type: typeof(SkillObjectOnepieceOneHit)), wave);
        Add<OPSoundHelper>(go);
        return go;
    }

    /// <summary>
    /// Each prefab built in this class passes through here to be marked by Engine.MakePrefab.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var go = Obj(name);
        Engine.MakePrefab(go);
        return go;
    }

    /// <summary>A fighter as its prefab holds it: controller, AI (off until the fight starts), three skills, body, box,
    /// animator with the common clips and the three skill clips.</summary>
    static GameObject Fighter(string name, float[] skillReach, AnimationClip skill1, AnimationClip skill2, AnimationClip skill3,
        Type controller = null, string tag = "Player", params AnimationClip[] more)
    {
        var go = Prefab(name);
        go.tag = tag;
        go.layer = LayerMask.NameToLayer(LayerCollisionController.normalLayerName);
        Renderer(go, name);
        Box(go, 0.3f, 0.5f);
        Add<Rigidbody2D>(go, r => r.freezeRotation = true);
        var skills = new SkillStatus[3];
        // indexSkill comes out 1, 2 and 3 only because the lambda reads the shared loop variable i
        // while Add runs it. A setup kept and run later would see i at 3 and give every skill 4.
        for (int i = 0; i < 3; i++) skills[i] = Add<SkillStatus>(go, s => { s.indexSkill = i + 1; s.MAX_COOLDOWN = 5f; });
        var ai = Add<AI>(go, a =>
        {
            a.current_behaviour = AI.type_behaviour.IDLE;
            a.firstTimeIdle = true;
            a.viewLength = 0.4f;
            a.skillViewsLength = skillReach;
            a.skillWaitPlayerIdle = new bool[3];
            a.periodTimeInRunaway = 1f;
            a.minX = -1.9f;
            a.maxX = 1.9f;
            a.enabled = false;
        });
        // A controller type other than PlayerController must derive from it, or the cast throws
        // InvalidCastException.
        var pc = (PlayerController)go.AddComponent(controller ?? typeof(PlayerController));
        pc.health = 100f;
        pc.moveSpeed = 1.2f;
        pc.jumpForce = 170f;
        pc.maxTypeAtk = 3;
        pc.MAX_COMBO_TIME = 0.8f;
        pc.MAX_TIME_TO_IDLE = 1f;
        pc.delayTimeAtk = 0.15f;
        pc.attackLength = 0.4f;
        pc.attackDamages = new[] { 4f, 5f, 8f };
        pc.skillAttackDamages = new[] { 10f, 12f, 15f };
        pc.stunDelay = 0.4f;
        pc.shockDelay = 1.2f;
        pc.shockXForce = 60f;
        pc.shockYFoce = 110f;
        pc.skillStatus = skills;
        pc.aiController = ai;
        pc.teleportPoint = Obj("TeleportPoint", go.transform, 1f, 0.4f).transform;
        Add<UtilSkillHelper>(go);
        // Start, the clip named to begin with, calls StartEnd at its one-second end. Attack1 and
        // Attack2 cast attack 0 at 0.15 seconds, Attack3 casts attack 1 at 0.2, and each calls
        // ReturnIdleAfterAttack as it ends.
        Animator(go, "Start",
            Anim("Idle", 1f, true), Anim("Move", 0.6f, true), Anim("Jump", 0.5f, true), Anim("Charge", 0.5f, true),
            Anim("Start", 1f, false, (1f, "StartEnd", null)),
            Anim("Attack1", 0.35f, false, (0.15f, "CastAttack", 0), (0.35f, "ReturnIdleAfterAttack", null)),
            Anim("Attack2", 0.35f, false, (0.15f, "CastAttack", 0), (0.35f, "ReturnIdleAfterAttack", null)),
            Anim("Attack3", 0.45f, false, (0.2f, "CastAttack", 1), (0.45f, "ReturnIdleAfterAttack", null)),
            skill1, skill2, skill3,
            Anim("Damaged", 0.3f, false), Anim("Die", 1f, false),
            Anim("Teleport", 0.3f, false, (0.3f, "ChangeToDynamicBody", null)));
        // Extra clips come after the common and skill clips; the Animator already exists from the
        // call above.
        foreach (var clip in more) go.GetComponent<Animator>().AddClip(clip);
        return go;
    }

    /// <summary>SkillHelper with one summon point ahead of the fighter for each object.</summary>
    static SkillHelper Helper(GameObject fighter, params GameObject[] objects)
    {
        // One point serves every object, since transforms repeats the same Transform, so all
        // summons start at the same offset (0.25, 0.05).
        var point = Obj("SkillPoint", fighter.transform, 0.25f, 0.05f).transform;
        return Add<SkillHelper>(fighter, h => { h.objects = objects; h.transforms = objects.Select(_ => point).ToArray(); });
    }

    /// <summary>A flying skill object; an exploding one stops and plays Explosion, which ends in Remove.</summary>
    static GameObject Projectile(string name, float damage, float speed, bool light, bool explode = false, Type type = null)
    {
        var go = Prefab(name);
        go.layer = IgnoreRaycast;
        Renderer(go, name);
        Box(go, 0.15f, 0.15f, true);
        // type must derive from SkillObjectOnePiece, as SkillObjectOnepieceOneHit does for
        // WaterBall, or the cast fails.
        var skill = (SkillObjectOnePiece)go.AddComponent(type ?? typeof(SkillObjectOnePiece));
        // The ray starts at the projectile itself and reaches 0.15, the same as its box.
        skill.damage = damage; skill.moveSpeedX = speed; skill.rayOrighinal = go.transform; skill.rayLength = 0.15f;
        skill.isLightSkill = light; skill.hasExplosionState = explode;
        if (explode) Animator(go, "Fly", Anim("Fly", 0.5f, true), Anim("Explosion", 0.4f, false, (0.4f, "Remove", null)));
        return go;
    }

    static T Cached<T>(string name, Func<T> make) where T : UnityEngine.Object
    {
        // found has the static type UnityEngine.Object, so a destroyed object compares equal to
        // null and is made again.
        if (!cache.TryGetValue(name, out var found) || found == null) cache[name] = found = make();
        return (T)found;
    }

    /// <summary>A placeholder effect that removes itself after half a second.</summary>
    public static GameObject Effect(string name)
    {
        return Cached(name, () =>
        {
            var go = Prefab(name);
            Renderer(go, name);
            Add<AutoDestroyObject>(go, a => a.timeAlive = 0.5f);
            return go;
        });
    }

    public static GameObject[] Effects(string prefix, int count)
    {
        // Effects("hit", 3) gives the prefabs hit0, hit1 and hit2, each made once.
        return Enumerable.Range(0, count).Select(i => Effect(prefix + i)).ToArray();
    }

    public static ParticleSystem[] Particles(string prefix, int count)
    {
        // The cache holds the ParticleSystem component, not its GameObject. Particles("spark", 2)
        // gives spark0 and spark1.
        return Enumerable.Range(0, count).Select(i => Cached(prefix + i, () =>
        {
            var go = Prefab(prefix + i);
            Add<UnityEngine.Renderer>(go);
            return Add<ParticleSystem>(go, p => p.startLifetime = 0.3f);
        })).ToArray();
    }
}
