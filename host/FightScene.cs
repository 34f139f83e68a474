// The start program: scene 1 (Fight) and scene 3 (Watch, the same with both fighters driven by their AI).
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Top surface of the ground. The ground box is centred 0.5 below this and is 1 high, so it
    /// spans y -1.3 to -0.8.
    /// </summary>
    public const float GroundTop = -0.8f;

    /// <summary>
    /// Builds one fight; watch reaches only the spawner. Arena runs first because its canvas
    /// parents every widget built after it, and the GameController it returns is handed to
    /// PrevenAutoDisable at the end.
    /// </summary>
    static void Fight(bool watch)
    {
        Managers();
        var game = Arena(out var canvas);
        Spawner(canvas, watch);
        Add<CameraScript>(CameraObject(), c =>
        {
            c.minZoomDistance = 1f; c.maxZoomDistance = 1.6f; c.rangeToZoomOut = 1.6f; c.rangeToZoomIn = 0.8f;
            c.moveSpeed = 0.5f; c.deltaYZoomIn = -0.3f; c.focusSize = 0.8f;
        });
        // The SpriteRenderer is added first, inside the callback. The backgrounds are named
        // background0 up to background followed by StageCount minus 2.
        Add<BackgroundScript>(Obj("Background"), b => { Add<SpriteRenderer>(b.gameObject); b.backgrounds = Arts("background", StageCount - 1); });
        HealthBars(canvas);
        Controls(canvas);
        Add<ReadyTextScript>(ReadyText(canvas));
        ResultTexts(canvas);
        EffectHelpers();
        Add<UI_Coin>(Obj("CoinPanel", canvas), c => c.txt_numCoin = Label("CoinText", c.transform));
        Add<PrevenAutoDisableScript>(Obj("PrevenAutoDisable"), p => p.gameControler = game.gameObject);
    }

    /// <summary>GameController with its panels and buttons, and the ground of the arena.</summary>
    static GameController Arena(out Transform canvas)
    {
        canvas = Obj("Canvas").transform;
        // minPointX and maxPointX (±2) are also used below to place the arena's edges.
        var game = Add<GameController>(Obj("GameController"), g =>
        {
            g.delayGameOver = 2f; g.minPointX = -2f; g.maxPointX = 2f; g.appUrl = "https://example.com/fighting-game";
        });
        // Only the info group starts visible; the pause, game over and help panels are created
        // inactive. Every button lambda calls into this one game instance.
        game.infoGroup = Obj("InfoGroup", canvas);
        Btn("PauseButton", game.infoGroup.transform, () => game.Pause());
        game.pausePanel = Obj("PausePanel", canvas, 0, 0, false);
        Btn("ResumeButton", game.pausePanel.transform, () => game.Resume());
        Btn("PauseReplayButton", game.pausePanel.transform, () => game.Replay());
        Btn("PauseQuitButton", game.pausePanel.transform, () => game.Quit());
        Btn("PauseHelpButton", game.pausePanel.transform, () => game.ShowHelpPanel());
        game.gameoverPanel = Obj("GameOverPanel", canvas, 0, 0, false);
        game.resultText = Label("GameOverText", game.gameoverPanel.transform);
        Btn("ReplayButton", game.gameoverPanel.transform, () => game.Replay());
        Btn("QuitButton", game.gameoverPanel.transform, () => game.Quit());
        Btn("RateButton", game.gameoverPanel.transform, () => game.Rate());
        Btn("ShareButton", game.gameoverPanel.transform, () => game.Share());
        Btn("YesVideoButton", game.gameoverPanel.transform, () => game.ClickYesToWatchVideo());
        Btn("NoVideoButton", game.gameoverPanel.transform, () => game.ClickNoToWatchVideo());
        game.helpPanel = Obj("HelpPanel", canvas, 0, 0, false);
        Btn("CloseHelpButton", game.helpPanel.transform, () => game.HideHelpPanel());

        // Centred at y -1.3, the 12 by 1 box covers x -6 to 6, and its top lies exactly at
        // GroundTop.
        var ground = Obj("Ground", null, 0, GroundTop - 0.5f);
        ground.tag = "Ground";
        Box(ground, 12f, 1f);
        // The arena's edges, a fighter's half width past its bounds, out of the fighters' view rays.
        foreach (var side in new[] { -1, 1 })
        {
            // With maxPointX at 2, the centres fall at ±7.15. Each box is 10 wide, so its inner
            // face is at ±2.15 and its outer face at ±12.15.
            var edge = Obj(side < 0 ? "LeftEdge" : "RightEdge", null, side * (game.maxPointX + 0.15f + 5f), 0);
            edge.layer = LayerMask.NameToLayer("Ignore Raycast");
            Box(edge, 10f, 100f);
        }
        return game;
    }

    static void Spawner(Transform canvas, bool watch)
    {
        var spawner = Add<PlayerSpawner>(Obj("PlayerSpawner"), p =>
        {
            p.isWatchMode = watch;
            p.players = Roster.Prefabs();
            // The fighters start 2.4 apart, both at StandY, and the centre point lies midway
            // between them.
            p.spawnPoint = new[] { Obj("SpawnPoint0", null, -1.2f, Roster.StandY).transform, Obj("SpawnPoint1", null, 1.2f, Roster.StandY).transform };
            // A 180 degree turn about Y makes the second spawn point face left, toward the first.
            p.spawnPoint[1].rotation = Quaternion.Euler(0, 180, 0);
            p.centerPoint = Obj("CenterPoint", null, 0, Roster.StandY).transform;
        });
        spawner.refreshPositionBtn = Btn("RefreshButton", canvas, () => spawner.RefreshBtnClick()).gameObject;
        // GameController.Instance is read when the button is clicked, not while the scene is
        // built, so it resolves to whatever instance exists at click time.
        spawner.helpBtn = Btn("HelpButton", canvas, () => GameController.Instance.ShowHelpPanel()).gameObject;
    }

    static GameObject CameraObject()
    {
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        // At z -10 the camera sits in front of everything built at z 0. An orthographic size of
        // 1.2 shows 2.4 units of height.
        cam.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(cam, c => c.orthographicSize = 1.2f);
        return cam;
    }

    static void HealthBars(Transform canvas)
    {
        // A Slider's default range is 0 to 1, so a value of 1 starts each bar full.
        Add<PlayerHealthBar>(Add<Slider>(Obj("PlayerHealthBar", canvas), s => s.value = 1f).gameObject);
        Add<EnemyHealthBar>(Add<Slider>(Obj("EnemyHealthBar", canvas), s => s.value = 1f).gameObject);
    }

    /// <summary>The on-screen buttons: hold to move, attack and charge; tap to jump and use a skill.</summary>
    static void Controls(Transform canvas)
    {
        var input = Add<InputController>(Obj("InputController", canvas));
        // Both move buttons release into the same StopMove.
        Hold("LeftButton", canvas, () => input.MoveLeft(), () => input.StopMove());
        Hold("RightButton", canvas, () => input.MoveRight(), () => input.StopMove());
        Hold("AttackButton", canvas, () => input.StartAttack(), () => input.FinishAttack());
        Hold("ChargeButton", canvas, () => input.Charge(), () => input.UnCharge());
        Btn("JumpButton", canvas, () => input.Jump());
        var group = Add<SkillControlGroup>(Obj("SkillControlGroup", canvas));
        group.skillBtns = new GameObject[3];
        group.overlayBtn = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // Copied to a fresh local so each lambda keeps its own number. Buttons are numbered
            // from 1 while the arrays are 0-based: i = 0 builds Skill1Button, which calls
            // UseSkill(1) and is stored at skillBtns[0].
            int index = i + 1;
            group.skillBtns[i] = Btn("Skill" + index + "Button", group.transform, () => input.UseSkill(index)).gameObject;
            // Each overlay is a child of its own skill button and is stored at the same index.
            group.overlayBtn[i] = Add<Image>(Obj("Skill" + index + "Overlay", group.skillBtns[i].transform));
        }
    }

    /// <summary>The ready text; its clip ends in the event StartGame.</summary>
    static GameObject ReadyText(Transform canvas)
    {
        var ready = Obj("ReadyText", canvas);
        // The StartGame event sits at 1.5, the clip's end, and takes no parameter.
        Animator(ready, "Ready", Anim("Ready", 1.5f, false, (1.5f, "StartGame", null)));
        return ready;
    }

    static void ResultTexts(Transform canvas)
    {
        // Starts hidden. The ResultText on this object draws through the SpriteRenderer on the
        // same object.
        var result = Obj("ResultText", canvas, 0, 0, false);
        var picture = Add<SpriteRenderer>(result);
        Add<ResultText>(result, r => r.sprite = picture);
        // Five sprites, in this order: miss, attack, defend, success, fail.
        result.GetComponent<ResultText>().textSprite = new[] { Art("text_miss"), Art("text_attack"), Art("text_defend"), Art("text_success"), Art("text_fail") };
        Add<ResultTextControler>(Obj("ResultTextControler", canvas), r => r.resultText = result);
    }

    static void EffectHelpers()
    {
        Add<EffectHelper>(Obj("EffectHelper"), e =>
        {
            e.objects = Roster.Effects("Explosion", 6);
            // Both effect points sit at x 0 and y GroundTop plus 0.3, that is -0.5.
            e.transforms = new[] { Obj("PlayerEffectPoint", null, 0, GroundTop + 0.3f).transform, Obj("EnemyEffectPoint", null, 0, GroundTop + 0.3f).transform };
            e.coinItem = Roster.Effect("CoinItem");
        });
        Add<SpecialEffectsHelper>(Obj("SpecialEffectsHelper"), s =>
        {
            s.effects = Roster.Particles("HitEffect", 6);
            s.skillEffect = Roster.Particles("SkillEffect", 3);
            s.coin = Roster.Effect("Coin");
            s.health = Roster.Effect("Health");
            s.mana = Roster.Effect("Mana");
            s.weapon = Roster.Effect("Weapon");
        });
    }
}
