// The start program: the rest of the roster. Each fighter carries the project's skill scripts, run from its Attack and
// Skill clips through the events and fields the scripts are written for.
using UnityEngine;
using static Build;

public static partial class Roster
{
    /// <summary>
    /// A child of the fighter at local (x, y), so it moves and turns with the fighter. Its
    /// transform is returned to fill the scripts' fields.
    /// </summary>
    static Transform Point(GameObject go, string name, float x, float y) { return Obj(name, go.transform, x, y).transform; }

    /// <summary>A ray strike, a looping ray combo, and a short combo loop.</summary>
    static GameObject Sage()
    {
        // Skill2 and Skill3 end in an event rather than a return to idle; only the End clips
        // return to idle. The loop and end state names given to the scripts below must match these
        // clip names.
        var go = Fighter("Sage", new[] { 0.5f, 0.5f, 0.4f },
            Use("Skill1", 0.6f, (0.2f, "CastHoiThienAttack", 0), (0.4f, "CastHoiThienAttack", 1)),
            Anim("Skill2", 0.3f, false, (0.3f, "ChangeToloop", null)),
            Anim("Skill3", 0.2f, false, (0.2f, "ChangeToLoop", null)), null, "Player",
            Anim("Skill2Loop", 0.5f, true), Use("Skill2End", 0.3f),
            Anim("Skill3Loop", 0.3f, true, (0.15f, "CastAttack", 0)), Use("Skill3End", 0.4f, (0.1f, "CastAttack", 1)));
        // One ray origin, shared by the two ray scripts.
        var ray = Point(go, "RayOrigin", 0.1f, 0.05f);
        Add<NejiHoiThien>(go, n => { n.rayOrigional = ray; n.atkDamage = 12f; n.rayLength = 0.5f; });
        Add<Neji64Combo>(go, n =>
        {
            n.rayOrigional = ray; n.atkDamage = 1.5f; n.rayLength = 0.5f; n.castAtkDelay = 0.1f;
            n.loopName = "Skill2Loop"; n.endName = "Skill2End"; n.skillTime = 1.2f;
        });
        Add<MiniSkillCombo>(go, m => { m.loopState = "Skill3Loop"; m.endState = "Skill3End"; m.skillTime = 1f; });
        return go;
    }

    /// <summary>A lunge, the lion combo, and a run in slow motion; it may guard against the opponent's skills.</summary>
    static GameObject Storm()
    {
        // Skill3 calls SetUnshockable at its start, and Skill3Hit calls SetSockable at 0.3; keep
        // the two paired if either clip changes. Both Defend events fire at time 0.
        var go = Fighter("Storm", new[] { 0.9f, 1.5f, 2f },
            Use("Skill1", 0.5f, (0.05f, "Teleports", 0), (0.25f, "CastStrongSKillAtk", 1)),
            Anim("Skill2", 0.2f, false, (0.1f, "FirstKick", null)),
            Anim("Skill3", 0.2f, false, (0f, "SetUnshockable", null), (0.05f, "StartMoveSkill", null), (0.2f, "ChangeToRun", null)), null, "Player",
            Anim("Skill2Kick", 0.3f, false, (0.15f, "CastFirstKick", null)),
            Use("Skill2Finish", 0.8f, (0.2f, "CastLionKick", 0), (0.4f, "CastLionKick", 0), (0.6f, "CastLionKick", 1)),
            Anim("Skill3Run", 0.4f, true), Use("Skill3Hit", 0.4f, (0.2f, "CastSkillAttack", 1), (0.3f, "SetSockable", null)),
            Anim("Defend", 0.3f, false, (0f, "ChangeTag", null), (0f, "ReturnIdleAfterTeleport", null)));
        // Read from the object Fighter returned, then handed to the lion combo and the moving
        // skill helper.
        var pc = go.GetComponent<PlayerController>();
        var ray = Point(go, "RayOrigin", 0.1f, 0.05f);
        Add<SasukeLionCombo>(go, s =>
        {
            s.playerController = pc; s.maxTeleportPoint = 1.5f; s.rayCastOrigional = ray; s.kickLength = 0.4f; s.firstKickForce = 150f;
            s.finishXForce = 80f; s.finishYForce = 60f; s.kickDamage = 6f; s.delayToFinish = 0.4f; s.deltaY = 0.3f;
        });
        Add<MovingSkillHelper>(go, m =>
        {
            m.movingState = "Skill3Run"; m.finishState = "Skill3Hit"; m.attackDamage = 14f; m.attackLength = 0.4f; m.maxMoveSpeed = 2.5f;
            m.slowMoveSpeed = 0.5f; m.playerController = pc; m.maxTimeRunning = 1f; m.timeScaleSlow = 0.25f;
        });
        // teleportPoint is assigned first because the next statement reads it. points holds that
        // single lunge point, 0.5 ahead of the fighter.
        Add<TeleportHelper>(go, t => { t.teleportPoint = Point(go, "LungePoint", 0.5f, 0f); t.points = new[] { t.teleportPoint }; });
        Add<PlayerDefendDetector>(go, d =>
        {
            // The name Defend matches the clip of that name above. The detector shares its ray
            // origin with the lion combo.
            d.defendSkillName = "Defend"; d.teleportDefendDelayTime = 0.5f; d.rayLength = 1f; d.rayOrigion = ray; d.percentUseSpecial = 0.7f;
        });
        return go;
    }

    /// <summary>A dash strike, a flying kick, and the teleport kick that drops the opponent to the ground.</summary>
    static GameObject Lotus()
    {
        // In Skill2, the curve sets RockleeSongPhi.isMoving to 1 at 0.05 and to 0 at 0.6, the same
        // times as StartKickSkill and FinishKickSkill. The empty path means the fighter itself,
        // where that script is added below. Skill3's follow-up clips are named in RockleeLienHoa:
        // Skill3Hold, the looping Skill3Fall, and Skill3Out.
        var go = Fighter("Lotus", new[] { 1.2f, 0.6f, 1.5f },
            Anim("Skill1", 0.1f, false, (0.05f, "ChangeToMove", null)),
            Curve<RockleeSongPhi>(Use("Skill2", 0.8f, (0.05f, "StartKickSkill", null), (0.6f, "FinishKickSkill", null)), "", "isMoving", (0.05f, 1f), (0.6f, 0f)),
            Anim("Skill3", 0.4f, false, (0.1f, "Teleport", null), (0.3f, "CastFirstKick", null)), null, "Player",
            Use("Skill1Hit", 0.4f, (0.15f, "CastAtk1", null)),
            Anim("Skill3Hold", 0.4f, false, (0.3f, "ChangeToFinishAnimation", null)), Anim("Skill3Fall", 0.5f, true),
            Use("Skill3Out", 0.6f, (0f, "ChangeToNormalLayerThread", null), (0f, "TeleportBackThread", null)));
        Helper(go, Effect("Dust"));
        Add<RockleeFastAtkSkill>(go, r =>
        {
            // Both attack names point at the one Skill1Hit clip.
            r.atkDamage = 12f; r.atkLength = 0.35f; r.moveSpeed = 3f; r.atk1AnimationName = "Skill1Hit"; r.atk2AnimationName = "Skill1Hit";
            r.MAX_TIME_MOVING = 0.6f; r.hitXForce = 80f; r.hitYForce = 100f;
        });
        Add<RockleeSongPhi>(go, r =>
        {
            r.moveSpeed = 2f; r.atkLength = 0.35f; r.damage = 10f; r.startXForce = 60f; r.startYForce = 60f; r.kickXForce = 60f; r.kickYForce = 80f;
        });
        Add<RockleeLienHoa>(go, r =>
        {
            r.tempAnimationName = "Skill3Hold"; r.finishAnimationName = "Skill3Fall"; r.jumpOutName = "Skill3Out"; r.maxTeleportRange = 1.5f;
            r.atkLength = 0.4f; r.firstKickForce = 200f; r.firstKickDamage = 5f; r.finishDamage = 15f; r.delayToFinish = 0.4f;
            // minPosY is StandY, the same height the spawn points use.
            r.delayToChangeToNormalLayer = 0.5f; r.fallingDownSpeed = 3f; r.minPosY = StandY; r.jumpOutXForce = 60f; r.jumpOutYForce = 120f;
            r.groundEffect = Effect("GroundEffect"); r.groundEffectTransform = Point(go, "GroundEffectPoint", 0.3f, -0.2f);
        });
        return go;
    }

    /// <summary>A dash strike, running clones that hit once, and a strike that pushes back.</summary>
    static GameObject Fox()
    {
        // The int parameters 1 and 2 are the places of the clone and the strike in the Helper call
        // below, after Dust at 0.
        var go = Fighter("Fox", new[] { 1.2f, 1.8f, 0.6f },
            Anim("Skill1", 0.1f, false, (0.05f, "ChangeToMove", null)),
            Use("Skill2", 0.6f, (0.3f, "SumonDestroyableObject", 1)),
            Use("Skill3", 0.6f, (0.2f, "SumonDestroyableObject", 2)), null, "Player",
            Use("Skill1Hit", 0.4f, (0.15f, "CastAtkKyubi", null)));
        var clone = Projectile("Clone", 8f, 2f, false, type: typeof(NarutoClone));
        // A timeAlive of 1.2 spans three passes of the clone's 0.4 Run clip. dissappearStateName
        // names the Vanish clip added next.
        clone.GetComponent<NarutoClone>().timeAlive = 1.2f;
        clone.GetComponent<NarutoClone>().dissappearStateName = "Vanish";
        clone.GetComponent<NarutoClone>().rayLength = 0.2f;
        Animator(clone, "Run", Anim("Run", 0.4f, true), Anim("Vanish", 0.3f, false, (0.3f, "RemoveObj", null)));
        var strike = Projectile("Strike", 10f, 0f, false, type: typeof(SkillObjectStrike));
        var push = strike.GetComponent<SkillObjectStrike>();
        push.rayLength = 0.4f; push.xForce = 100f; push.yForce = 80f;
        // The strike's only clip attacks at 0.2, pushes back at 0.3 and calls Remove at 0.6, its
        // end.
        Animator(strike, "Strike", Anim("Strike", 0.6f, false, (0.2f, "CastAttackStrike", 1), (0.3f, "PushBack", null), (0.6f, "Remove", null)));
        Helper(go, Effect("Dust"), clone, strike);
        Add<KyubiFastAtk>(go, k =>
        {
            k.atkDamage = 12f; k.atkLength = 0.35f; k.moveSpeed = 3f; k.atk1AnimationName = "Skill1Hit"; k.MAX_TIME_MOVING = 0.6f;
            k.hitXForce = 80f; k.hitYForce = 100f;
        });
        return go;
    }

    /// <summary>A multi-hit dash, a spinning double dash, and a fast move that snaps back.</summary>
    static GameObject Fang()
    {
        // Each curve drives isMoving on a script of the fighter itself. In Skill1 it goes from 1
        // at 0.05 to 0 at 0.7, just before the clip ends at 0.8. In Skill3 it runs from 0.05 to
        // 0.5, the same times as StartMove and FinishFastMoveAtk. Skill3 itself does not return to
        // idle; Skill3End, named in SkillFastMove below, does.
        var go = Fighter("Fang", new[] { 0.6f, 0.6f, 1f },
            Curve<KibaDashSkill>(Use("Skill1", 0.8f, (0f, "ResetState", null)), "", "isMoving", (0.05f, 1f), (0.7f, 0f)),
            Anim("Skill2", 0.2f, false, (0.1f, "ChangeToSkillMove", null)),
            Curve<SkillFastMoveHelper>(Anim("Skill3", 0.6f, false, (0.05f, "StartMove", null), (0.5f, "FinishFastMoveAtk", null)), "", "isMoving", (0.05f, 1f), (0.5f, 0f)),
            null, "Player", Anim("Skill2Loop", 0.4f, true), Use("Skill2End", 0.3f), Use("Skill3End", 0.3f));
        // Shared by KibaDashSkill and SkillFastMoveHelper.
        var ray = Point(go, "RayOrigin", 0.1f, 0f);
        Add<KibaDashSkill>(go, k =>
        {
            k.atkLength = 0.35f; k.atkDamage = 1f; k.rayOrigional = ray; k.maxTimeCastAtk = 5; k.maxMoveSpeed = 2.5f; k.minMoveSpeed = 0.5f;
        });
        Add<KibaDoubleHead>(go, k =>
        {
            // loopState and endState name Skill2Loop and Skill2End, and only Skill2End returns to
            // idle.
            k.atkLength = 0.35f; k.damage = 1f; k.timeSkill = 0.8f; k.loopState = "Skill2Loop"; k.endState = "Skill2End";
            k.fastMoveSpeed = 2.5f; k.slowMoveSpeed = 0.5f; k.maxTimeCastAtk = 5f; k.delaySwitchDirection = 0.3f;
        });
        Add<SkillFastMove>(go, f => { f.moveSpeed = 3f; f.finishStateName = "Skill3End"; });
        Add<SkillFastMoveHelper>(go, f => { f.rayLength = 0.35f; f.damage = 5f; f.rayOrigionl = ray; });
        return go;
    }

    /// <summary>A rolling charge, a jump that slams down, and a bomb that explodes near the ground.</summary>
    static GameObject Boulder()
    {
        // By their places in the Helper call below, ShowObject 0 in Skill2 is the jump box and
        // SumonDestroyableObject 1 in Skill3 is the bomb. Skill1Loop and Skill1End are named in
        // the rolling skill below.
        var go = Fighter("Boulder", new[] { 0.8f, 0.4f, 1.2f },
            Anim("Skill1", 0.2f, false, (0f, "ResetState", null), (0.1f, "ChangeToSkillMove", null)),
            Use("Skill2", 0.9f, (0.05f, "JumpDefend", null), (0.4f, "FallDown", null), (0.6f, "ShowObject", 0)),
            Use("Skill3", 0.6f, (0.3f, "SumonDestroyableObject", 1)), null, "Player",
            Anim("Skill1Loop", 0.3f, true), Use("Skill1End", 0.3f));
        var pc = go.GetComponent<PlayerController>();
        // A hidden trigger box just ahead of and below the fighter, kept off raycasts. Its own
        // transform serves as its ray origin, and its Slam clip calls Hide at 0.3, the clip's end.
        var box = Obj("JumpBox", go.transform, 0.2f, -0.1f, false);
        box.layer = IgnoreRaycast;
        Box(box, 0.4f, 0.3f, true);
        var slam = Add<SkillBoxHelper>(box, b =>
        {
            b.characterController = pc; b.rayOrighinal = box.transform; b.rayLength = 0.4f; b.damage = 12f; b.isStayWhenDissappear = true;
        });
        Animator(box, "Slam", Anim("Slam", 0.3f, false, (0.05f, "CastStrongSkillAtk", null), (0.3f, "Hide", null)));
        var bomb = Projectile("GroundBomb", 10f, 1.5f, false, type: typeof(SkillObjectOnePieceUpgrade));
        bomb.GetComponent<SkillObjectOnePieceUpgrade>().hasExplosionState = true;
        bomb.GetComponent<SkillObjectOnePieceUpgrade>().moveSpeedY = -0.8f;
        // moveSpeedY is -0.8. The explosion height is GroundTop plus 0.1, that is -0.7, just above
        // the ground's top.
        bomb.GetComponent<SkillObjectOnePieceUpgrade>().explosionY = Scenes.GroundTop + 0.1f;
        Animator(bomb, "Fly", Anim("Fly", 0.5f, true), Anim("Explosion", 0.4f, false));
        Add<AutoDestroyObject>(bomb, a => a.timeAlive = 1.5f);
        Helper(go, box, bomb);
        Add<ChojiRollingSkill>(go, c =>
        {
            c.rayOrigional = Point(go, "RayOrigin", 0.1f, 0f); c.atkLength = 0.35f; c.damage = 1f; c.timeSkill = 1f; c.loopState = "Skill1Loop";
            c.endState = "Skill1End"; c.fastMoveSpeed = 2.5f; c.slowMoveSpeed = 0.4f; c.maxTimeCastAtk = 4f;
        });
        // jumpBox is the SkillBoxHelper on the box above. yForce is positive and fallForce
        // negative.
        Add<ChojiJumpDefendSkill>(go, c => { c.yForce = 180f; c.fallForce = -200f; c.jumpBox = slam; });
        return go;
    }

    /// <summary>A puppet that strikes and comes back, a puppet that catches the opponent, and a swarm of bugs.</summary>
    static GameObject Puppeteer()
    {
        // Skill1 is a plain clip with no return to idle. The summons 0 and 1 are the striker and
        // the catcher, by their places in the Helper call below.
        var go = Fighter("Puppeteer", new[] { 1.5f, 1.2f, 1.5f },
            Anim("Skill1", 0.3f, false, (0.2f, "SumonDestroyableObject", 0)),
            Use("Skill2", 0.3f, (0.1f, "SumonDestroyableObject", 1)),
            Use("Skill3", 0.5f, (0.25f, "GenBug", null)));
        var striker = Projectile("StrikerPuppet", 8f, 0f, false, type: typeof(Pupet1));
        var p1 = striker.GetComponent<Pupet1>();
        // The finish speed is negative, the opposite sign of the attack speed. attackName and
        // finishName match the Attack and Return clips.
        p1.moveAttackSpeed = 2f; p1.moveFinishSpeed = -2f; p1.maxMoveLength = 1.5f; p1.attackName = "Attack"; p1.finishName = "Return";
        p1.isMoving = true; p1.deltaXToFinishPlayer = 0.2f; p1.rayLength = 0.2f;
        Animator(striker, "Fly", Anim("Fly", 0.4f, true), Anim("Attack", 0.5f, false, (0.2f, "CastAttack", 1), (0.5f, "ChangeToFinish", null)), Anim("Return", 0.4f, true));
        var catcher = Projectile("CatcherPuppet", 10f, 1.5f, false, type: typeof(Pupet3));
        var p3 = catcher.GetComponent<Pupet3>();
        p3.finishAttack = "FinishAttack"; p3.finishNormal = "FinishNormal"; p3.loopName = "Loop"; p3.rayLength = 0.25f;
        p3.catchTransform = Point(catcher, "CatchPoint", 0.1f, 0f);
        Add<Rigidbody2D>(catcher, r => r.bodyType = RigidbodyType2D.Kinematic);
        // The Fly curve has a single key, so isMoving stays 1 through all of Fly. The finishAttack
        // and finishNormal names above refer to the two closing clips, and both end in Remove.
        Animator(catcher, "Fly",
            Curve<Pupet3>(Anim("Fly", 0.8f, false, (0.2f, "CatchEnemy", null), (0.4f, "CatchEnemy", null), (0.6f, "CatchEnemy", null), (0.8f, "ChangeToLoop", null)), "", "isMoving", (0f, 1f)),
            Anim("Loop", 0.9f, false, (0f, "StunEnemy", null), (0.3f, "CastAttack", 0), (0.6f, "CastAttack", 0), (0.9f, "ChangeToFinish", null)),
            Anim("FinishAttack", 0.5f, false, (0.2f, "GenEnemy", null), (0.3f, "StartToFallDown", null), (0.5f, "Remove", null)),
            Anim("FinishNormal", 0.3f, false, (0f, "StartToFallDown", null), (0.3f, "Remove", null)));
        // The bugs go to ShinoSkillHelper as its bugs field rather than into the Helper list.
        // AutoDestroyObject gives them a timeAlive of 2.
        var bugs = Projectile("Bugs", 2f, 0f, true);
        bugs.GetComponent<SkillObjectOnePiece>().isCastingAttack = true;
        bugs.GetComponent<SkillObjectOnePiece>().castAtkDelay = 0.3f;
        Add<AutoDestroyObject>(bugs, a => a.timeAlive = 2f);
        Helper(go, striker, catcher);
        Add<KankuroSkillHelper>(go);
        Add<ShinoSkillHelper>(go, s => { s.bugs = bugs; s.maxRange = 1.5f; s.deltaY = 0f; });
        return go;
    }

    /// <summary>A teleport in front of the opponent, a flying sword, and a growing beam.</summary>
    static GameObject Blossom()
    {
        // Teleport and FinishThread share time 0.1 and are listed in that order. The sword is
        // place 0 and the beam place 1 in the Helper call below.
        var go = Fighter("Blossom", new[] { 1.5f, 1.8f, 1.5f },
            Use("Skill1", 0.9f, (0.1f, "Teleport", null), (0.1f, "FinishThread", null), (0.3f, "CastAttack", 1), (0.9f, "ChangeToDynamicBody", null)),
            Use("Skill2", 0.6f, (0.3f, "SumonDestroyableObject", 0)),
            Use("Skill3", 0.8f, (0.3f, "SumonDumbObject", 1)));
        var sword = Projectile("Sword", 8f, 2.5f, false, type: typeof(OrochimaruSword));
        sword.GetComponent<OrochimaruSword>().atkName = "Attack";
        sword.GetComponent<OrochimaruSword>().isMoving = true;
        sword.GetComponent<OrochimaruSword>().rayLength = 0.4f;
        Animator(sword, "Fly", Anim("Fly", 0.4f, true), Anim("Attack", 0.5f, false, (0.25f, "CastAttack", 1), (0.5f, "Remove", null)));
        // The beam's root holds three children along x: the origin at 0, the body at 0.1 and the
        // end at 0.2. Only the body is tagged Skill, has the trigger box and carries
        // KameSkillObject, which is given the other two.
        var kame = Prefab("Beam");
        var origin = Point(kame, "BeamOrigin", 0f, 0f);
        var end = Obj("BeamEnd", kame.transform, 0.2f, 0f);
        var beam = Obj("BeamBody", kame.transform, 0.1f, 0f);
        beam.tag = "Skill";
        Renderer(beam, "beam");
        Box(beam, 0.2f, 0.1f, true);
        Add<KameSkillObject>(beam, k => { k.origionPosition = origin; k.kameEnd = end; k.speed = 0.03f; k.maxSize = 1.5f; k.damage = 10f; });
        Helper(go, sword, kame);
        Add<SakuraTeleportSkill>(go, s =>
        {
            s.playerController = go.GetComponent<PlayerController>(); s.maxTeleportPoint = 1.5f; s.rayCastOrigional = Point(go, "RayOrigin", 0.1f, 0f);
            s.deltaXBeforeEnemy = 0.3f; s.teleportPointY = StandY;
        });
        return go;
    }

    /// <summary>An escape upward, an ice mirror that throws shards, and a shard that homes on the opponent.</summary>
    static GameObject Frost()
    {
        var go = Fighter("Frost", new[] { 0.5f, 2f, 2.5f },
            Use("Skill1", 1f, (0.1f, "TeleportEscape", null), (0.6f, "ChangeToDynamicBody", null)),
            Anim("Skill2", 0.4f, false, (0.2f, "SumonDestroyableObject", 0)),
            Use("Skill3", 0.5f, (0.2f, "SumonDestroyableObject", 1)), null, "Player", Use("HakuAppear", 0.3f));
        // The mirror has both speeds at 0. The shards are its spawnObject, not a Helper entry.
        var mirror = Projectile("IceMirror", 0f, 0f, false);
        mirror.GetComponent<SkillObjectOnePiece>().isStayWhenDissappear = true;
        var shard = Projectile("IceShard", 3f, 3f, true);
        Add<IceMirror>(mirror, m =>
        {
            m.timeAlive = 1.5f; m.spawnCooldown = 0.4f; m.loopName = "Loop"; m.endName = "End"; m.spawnObject = shard; m.rayOrigional = mirror.transform;
            m.rayLength = 2f; m.delayToDissappear = 0.3f; m.playerAppearTransform = Point(mirror, "AppearPoint", 0.3f, -0.05f);
            // Three spawn points on the mirror, stacked at y 0.1, 0 and -0.1.
            m.spawnPoints = new[] { Point(mirror, "Spawn0", 0f, 0.1f), Point(mirror, "Spawn1", 0f, 0f), Point(mirror, "Spawn2", 0f, -0.1f) };
        });
        // Open calls ChangeToLoop at its end, 0.3. End calls PlayerAppear at 0.2, before Remove at
        // 0.4.
        Animator(mirror, "Open", Anim("Open", 0.3f, false, (0.3f, "ChangeToLoop", null)), Anim("End", 0.4f, false, (0.2f, "PlayerAppear", null), (0.4f, "Remove", null)));
        var homing = Projectile("HomingShard", 10f, 0f, false, type: typeof(TargetCharacterSkillObject));
        var target = homing.GetComponent<TargetCharacterSkillObject>();
        target.moveSpeed = 2f; target.deltaX = 0.1f; target.explosionName = "Explosion"; target.isMoving = true;
        Animator(homing, "Fly", Anim("Fly", 0.4f, true), Anim("Explosion", 0.4f, false));
        Add<AutoDestroyObject>(homing, a => a.timeAlive = 1.5f);
        var helper = Helper(go, mirror, homing);
        // Replaces slot 0 of the transforms array that Helper set up with MirrorPoint, 0.8 ahead
        // of the fighter. This must come after the Helper call, which returns that helper.
        helper.transforms[0] = Point(go, "MirrorPoint", 0.8f, 0f);
        Add<HakuEscape>(go, h => h.deltaY = 0.5f);
        return go;
    }

    /// <summary>A jump strike, a push then a teleport away, and a rain of mini bombs in slow motion.</summary>
    static GameObject Titan()
    {
        // Skill2's curve path is HutPoint, the child made at the end of this method. The path must
        // match that name, or the isActive keys (1 at 0.05, 0 at 0.6) bind to nothing. Skill3
        // summons three bombs at 0.2, 0.4 and 0.6 and calls FinishSkillMultiBomb at 0.7.
        var go = Fighter("Titan", new[] { 0.6f, 0.8f, 2f },
            Use("Skill1", 0.8f, (0.1f, "JumpToPosition", null), (0.3f, "CastAttack", 1), (0.5f, "JumpToStartPosition", null), (0.6f, "ChangeToDynamicBody", null)),
            Curve<HutSkill>(Use("Skill2", 0.8f, (0.6f, "Teleport", null)), "HutPoint", "isActive", (0.05f, 1f), (0.6f, 0f)),
            Anim("Skill3", 1.2f, false, (0.2f, "SumonMiniBomb", null), (0.4f, "SumonMiniBomb", null), (0.6f, "SumonMiniBomb", null), (0.7f, "FinishSkillMultiBomb", null)),
            null, "Player", Use("Final", 0.3f));
        var bomb = Prefab("MiniBomb");
        bomb.tag = "Skill";
        // Kept off raycasts, with a 0.1 square trigger box. Its timescale of 0.5 matches the one
        // given to PicolloMultiBomb below.
        bomb.layer = IgnoreRaycast;
        Renderer(bomb, "MiniBomb");
        Box(bomb, 0.1f, 0.1f, true);
        Add<MiniBomb>(bomb, m => { m.moveSpeed = 2f; m.timeExplosion = 0.3f; m.timescale = 0.5f; m.damage = 5f; m.typeExplosion = 1; });
        Animator(bomb, "Fly", Anim("Fly", 0.3f, true), Anim("Idle", 0.3f, true), Anim("Explosion", 0.3f, false, (0.3f, "Remove", null)));
        Add<GotenksSkillHelper>(go, g => { g.deltaX = 0.5f; g.deltaY = 0.4f; });
        // The barrier move goes between (0, StandY) and (0, StandY + 0.8).
        Add<CellBarierSkill>(go, c => { c.newXPos = 0f; c.newYPos = StandY + 0.8f; c.origionalX = 0f; c.origionalY = StandY; c.deltaTime = 0.3f; });
        Add<PicolloMultiBomb>(go, p => { p.skillCenterTime = 1f; p.miniBomb = bomb; p.miniBombTransform = Point(go, "BombPoint", 0.2f, 0.2f); p.timescale = 0.5f; });
        // On a child ahead of the fighter; its ray, which always points right, stays clear of the fighter either way it faces.
        Add<HutSkill>(Obj("HutPoint", go.transform, 0.5f, 0f), h => { h.rayLength = 0.3f; h.hutSpeed = 1.5f; });
        return go;
    }

    /// <summary>A fast move, a body part and a leg that fly at the opponent, and a volley of blasts with a shield.</summary>
    static GameObject Blob()
    {
        // By the order of the Helper call below, Skill2 summons places 0 and 1, the body part and
        // the leg. Skill3 summons place 6, the shield, first at 0.1, then places 2 to 5 from 0.45
        // to 0.6.
        var go = Fighter("Blob", new[] { 0.8f, 1.5f, 2f },
            Curve<BuuFastMoveAtk>(Use("Skill1", 0.8f, (0.05f, "EnableFastMove", null)), "", "isMoving", (0.7f, 0f)),
            Use("Skill2", 0.6f, (0.2f, "SumonDumbObject", 0), (0.3f, "SumonDumbObject", 1)),
            Use("Skill3", 0.8f, (0.1f, "SumonDumbObject", 6), (0.45f, "SumonDumbObject", 2), (0.5f, "SumonDumbObject", 3), (0.55f, "SumonDumbObject", 4), (0.6f, "SumonDumbObject", 5)));
        var part = Prefab("BodyPart");
        Renderer(part, "BodyPart");
        Add<BuuBodyPart>(part, b => { b.damage = 5f; b.timeBeforeExplosion = 0.5f; b.speed = 2f; b.deltaYPosition = 0.1f; });
        // The Target clip has only a sound event, at its start.
        Animator(part, "Fly", Anim("Fly", 0.3f, true), Anim("Target", 0.5f, false, (0f, "MakelightingChargeSound", null)));
        var leg = Blast<BuuLeg>("Leg", 0f, 1);
        leg.GetComponent<BuuLeg>().deltaXMove = 0.2f;
        Animator(leg, "Kick", Anim("Kick", 0.6f, false, (0.1f, "Move", null), (0.2f, "Move", null), (0.3f, "Move", null), (0.6f, "Remove", null)));
        var acid = Blast<SaibamenAxit>("Acid", 0f, 2);
        acid.GetComponent<SaibamenAxit>().isSkillOfEnemy = true;
        acid.GetComponent<SaibamenAxit>().xForce = 80f;
        acid.GetComponent<SaibamenAxit>().yForce = 150f;
        // A default Rigidbody2D is dynamic, so the acid is under gravity.
        Add<Rigidbody2D>(acid);
        var burst = Blast<ExplosionSkill>("Burst", 2f, 3);
        Animator(burst, "Fly", Anim("Fly", 0.3f, true), Anim("Explosion", 0.4f, false, (0.4f, "Remove", null)));
        var shield = Prefab("Shield");
        Box(shield, 0.5f, 0.5f, true);
        // A 0.5 square trigger box, which AutoDestroyObject removes after 0.3.
        Add<SkillObjectDontDestroy>(shield, s => { s.damage = 3f; s.typeExplosion = 1; });
        Add<AutoDestroyObject>(shield, a => a.timeAlive = 0.3f);
        Helper(go, part, leg, acid, burst, Blast<MiniSkillObject>("MiniBlast", 2.5f, 4), Blast<SkillObject>("Blast", 2.5f, 5), shield);
        Add<BuuFastMoveAtk>(go, b => { b.fastMoveSpeed = 2.5f; b.rayLength = 0.35f; b.atkDamage = 10f; b.rayOrigion = Point(go, "RayOrigin", 0.1f, 0f); b.timeBefore = 0.3f; });
        return go;
    }

    /// <summary>A skill object of the tag-driven kind: tagged Skill, hitting what is tagged Enemy (or Player for the
    /// opponent's).</summary>
    static GameObject Blast<T>(string name, float speed, int explosion) where T : SkillObject
    {
        // Every blast does 4 damage, with a 0.12 square trigger and a sprite named after it; only
        // the speed and the explosion type vary. For example, Blast<ExplosionSkill>("Burst", 2f,
        // 3) gets moveSpeedX 2 and typeExplosion 3.
        var go = Prefab(name);
        go.tag = "Skill";
        Renderer(go, name);
        Box(go, 0.12f, 0.12f, true);
        Add<T>(go, s => { s.moveSpeedX = speed; s.damage = 4f; s.typeExplosion = explosion; });
        return go;
    }

    /// <summary>Opponent that guards against skills coming from its left behind a barrier.</summary>
    static GameObject Guardian()
    {
        // The enemy type and tag are passed to Fighter, and GetComponent<AndroidEnemy> below reads
        // a component of that type. Defend calls ShowObject 1, which is the barrier's place in the
        // Helper call.
        var go = Fighter("Guardian", new[] { 0.4f, 1.8f, 0.4f },
            Use("Skill1", 0.5f, (0.25f, "CastAttack", 1)), Use("Skill2", 0.6f, (0.3f, "SumonDestroyableObject", 0)),
            Use("Skill3", 0.6f, (0.2f, "CastAttack", 0), (0.4f, "CastAttack", 1)), typeof(AndroidEnemy), "Enemy",
            Anim("Defend", 0.5f, false, (0f, "ShowObject", 1)));
        // A hidden barrier at local x -0.2, behind the fighter. Its own clip calls Hide at 1, the
        // clip's end.
        var barrier = Obj("Barrier", go.transform, -0.2f, 0f, false);
        Renderer(barrier, "barrier");
        Add<AndroidBarier>(barrier);
        Animator(barrier, "Barrier", Anim("Barrier", 1f, false, (1f, "Hide", null)));
        Helper(go, Projectile("Bolt", 8f, 2.5f, false), barrier);
        var android = go.GetComponent<AndroidEnemy>();
        // The fighter's own transform serves as the ray origin.
        android.percentUseSpecial = 0.6f; android.rayOrigion = go.transform; android.rayLength = 1f; android.canDefend = true; android.percentCounter = 0.3f;
        return go;
    }

    /// <summary>Opponent that may halve a blow and strike back.</summary>
    static GameObject Bulwark()
    {
        // Defend calls StartEnd at its end, 0.5. In Skill3, both events fire at 0.3.
        var go = Fighter("Bulwark", new[] { 0.4f, 0.4f, 1.8f },
            Use("Skill1", 0.5f, (0.25f, "CastAttack", 1)), Use("Skill2", 0.6f, (0.2f, "CastAttack", 0), (0.4f, "CastAttack", 1)),
            Use("Skill3", 0.6f, (0.3f, "DirectlyAttackPlayer", null), (0.3f, "SumonDestroyableObject", 0)), typeof(DefendEnemy), "Enemy",
            Anim("Defend", 0.5f, false, (0.5f, "StartEnd", null)));
        Helper(go, Projectile("Rock", 8f, 2f, false));
        var guard = go.GetComponent<DefendEnemy>();
        guard.percentUseSpecial = 0.5f; guard.specialSkillDamage = 8f; guard.percentCounter = 0.3f;
        return go;
    }

    /// <summary>Opponent that may teleport away when a skill comes into its detector.</summary>
    static GameObject Phantom()
    {
        var go = Fighter("Phantom", new[] { 0.4f, 1.8f, 0.4f },
            Use("Skill1", 0.5f, (0.25f, "CastAttack", 1)), Use("Skill2", 0.6f, (0.3f, "SumonDestroyableObject", 0)),
            Use("Skill3", 0.6f, (0.2f, "CastAttack", 0), (0.4f, "CastAttack", 1)), typeof(TeleportEnemy), "Enemy");
        // Added to the Animator that Fighter built. Both Teleport events fall at 0.3, the clip's
        // end.
        go.GetComponent<Animator>().AddClip(Anim("Teleport", 0.3f, false, (0.3f, "SetNormalTag", null), (0.3f, "ChangeToDynamicBody", null)));
        Helper(go, Projectile("Shade", 8f, 2.5f, false));
        var phantom = go.GetComponent<TeleportEnemy>();
        phantom.percentTeleport = 0.7f; phantom.percentCounter = 0.3f;
        // A 0.8 by 0.5 trigger, 0.5 ahead of the fighter and kept off raycasts. Its DetectorScript
        // is given this TeleportEnemy and a MAX_COOLDOWN of 3.
        var detector = Obj("Detector", go.transform, 0.5f, 0f);
        detector.layer = IgnoreRaycast;
        Box(detector, 0.8f, 0.5f, true);
        Add<DetectorScript>(detector, d => { d.enemy = phantom; d.MAX_COOLDOWN = 3f; });
        return go;
    }
}
