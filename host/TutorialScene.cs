// The start program: scene 2 (Tutorial). Tap the moving bar on the target to attack, then tap the screen half each
// arrow points to, to defend.
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Height shared by the tutorial bar's markers, its moving part and its target part.
    /// </summary>
    public const float BarY = 0.8f;

    static void Tutorial()
    {
        Managers();
        Arena(out var canvas);
        Spawner(canvas, false);
        HealthBars(canvas);
        Controls(canvas);
        ResultTexts(canvas);
        EffectHelpers();

        var tutorial = Add<TutorialController>(Obj("TutorialController", canvas), t => { t.finishDelay = 1f; t.delayToShowAtkTutorial = 1f; });
        // Made before the attack panel, whose setup reads kibar and the MovingPartTraining added
        // in KiBar.
        var kibar = KiBar(canvas);
        var attack = Add<HowToAttackPanel>(Obj("HowToAttackPanel", canvas, 0, 0, false), p =>
        {
            p.kibarTraining = kibar;
            p.movingPartTraining = kibar.movingPart.GetComponent<MovingPartTraining>();
            p.infoTxt = Label("AttackInfoText", p.transform, "Tap when the moving bar is on the target");
            p.txtMiss = "Missed! Tap when the moving bar is on the target";
            p.dumbKibar = Obj("DumbKiBar", canvas);
            p.arrow = Obj("AttackArrow", canvas);
        });
        // Child of the inactive attack panel, so the host's click finds it only once the panel is
        // shown.
        Btn("AttackOKButton", attack.transform, () => attack.OKBtnClick());
        // The links run both ways: panel to bar above, bar to panel here.
        kibar.howtoAtkPanel = attack;

        var defend = Add<HowToDefendPanel>(Obj("HowToDefendPanel", canvas, 0, 0, false), p =>
        {
            p.infoTxt = Label("DefendInfoText", p.transform, "Tap the side of the screen each arrow points to");
            p.txtMiss = "Wrong side! Try again";
            p.dumbDefendBar = Obj("DumbDefendBar", canvas, 0, 0, false);
        });
        Btn("DefendOKButton", defend.transform, () => defend.OKBtnClick());
        // MoveList gets the panel too, so the move list and the panel point at each other.
        defend.moveListController = MoveList(canvas, defend);

        tutorial.howToAtkPanel = attack.gameObject;
        tutorial.howToDefendPanel = defend.gameObject;
        // The same object as the panel's dumbDefendBar, made inactive in its setup.
        tutorial.dumbMoveListBar = defend.dumbDefendBar;
        tutorial.nextPanel = Obj("NextPanel", canvas, 0, 0, false);
        // The next, finish and play-again buttons live on the tutorial's panels but call the
        // defend panel.
        Btn("NextButton", tutorial.nextPanel.transform, () => defend.Next());
        tutorial.finishTutorialPanel = Obj("FinishTutorialPanel", canvas, 0, 0, false);
        Btn("FinishTutorialButton", tutorial.finishTutorialPanel.transform, () => defend.FinishTutorial());
        Btn("PlayAgainButton", tutorial.finishTutorialPanel.transform, () => defend.PlayAgain());

        var pages = Add<TutorialPanel>(Obj("TutorialPanel", canvas), p =>
        {
            p.background = Obj("TutorialBackground", p.transform);
            Add<SpriteRenderer>(p.background);
            p.title = Label("TutorialTitle", p.transform);
            p.content = Label("TutorialContent", p.transform);
            p.bgs = Arts("tutorial", 2);
            // Two titles and two contents, one for each background from Arts("tutorial", 2). The
            // three arrays must stay the same length.
            p.titles = new[] { "Attack", "Defend" };
            p.contents = new[] { "Tap while the moving bar crosses the target to attack.", "Tap the side each arrow points to, to block." };
        });
        Btn("TutorialNextButton", pages.transform, () => pages.Next());
        Btn("TutorialBackButton", pages.transform, () => pages.Back());
    }

    /// <summary>The tutorial's bar: disabled until the first OK, a moving part that sweeps from the start marker and a
    /// target part between the corner markers.</summary>
    static KibarTraining KiBar(Transform canvas)
    {
        var bar = Obj("KiBar", canvas);
        var kibar = Add<KibarTraining>(bar, k =>
        {
            k.enabled = false;
            k.currentSpeed = 1.5f;
            k.startDelay = 1f;
            k.delayTime = 1f;
            k.delayToShowDefendTutorial = 1.5f;
            // TopLeft and StartPosition sit at the same point, x -1, so the sweep begins at the
            // left end. TopRight is at x 1.
            k.topLeft = Obj("TopLeft", bar.transform, -1f, BarY).transform;
            k.topRight = Obj("TopRight", bar.transform, 1f, BarY).transform;
            k.startPosition = Obj("StartPosition", bar.transform, -1f, BarY).transform;
            k.readyText = Obj("BarReadyText", canvas, 0, 0, false);
        });
        kibar.movingPart = Obj("MovingPart", bar.transform, -1f, BarY);
        Box(kibar.movingPart, 0.0625f, 0.2f, true);
        // leftX and rightX of -1 and 1 match the corner markers, giving a 2-unit sweep. It starts
        // disabled, like the bar.
        Add<MovingPartTraining>(kibar.movingPart, m => { m.enabled = false; m.leftX = -1f; m.rightX = 1f; m.changeDirectionDelay = 0.2f; });
        // The target sits right of centre, at x 0.3.
        kibar.targetPart = Obj("TargetPart", bar.transform, 0.3f, BarY);
        kibar.targetPart.tag = "TargetPart";
        Box(kibar.targetPart, 0.25f, 0.2f);
        return kibar;
    }

    static MoveListControllerTotorial MoveList(Transform canvas, HowToDefendPanel defend)
    {
        var list = Obj("MoveList", canvas, 0, 0, false);
        return Add<MoveListControllerTotorial>(list, m =>
        {
            // numArrow must match the four arrows made below.
            m.numArrow = 4;
            m.arrows = new ArrowScript[4];
            for (int i = 0; i < 4; i++)
            {
                // Arrow i is at x -0.6 + 0.4i, giving -0.6, -0.2, 0.2 and 0.6, centred on 0. Each
                // starts inactive.
                var arrow = Obj("Arrow" + i, list.transform, -0.6f + 0.4f * i, 0, false);
                Add<SpriteRenderer>(arrow);
                // Each arrow gets its own array, in the order left, right, ok, wrong.
                m.arrows[i] = Add<ArrowScript>(arrow, a => a.sprites = new[] { Art("arrow_left"), Art("arrow_right"), Art("arrow_ok"), Art("arrow_wrong") });
            }
            // BossCounter hangs on the canvas, not the list, so its activity does not depend on
            // the list's.
            m.bossCounter = Obj("BossCounter", canvas, 0, 0, false);
            m.howToDefendPanel = defend;
            m.delayTime = 1f;
            // Both hand objects start inactive under the list.
            m.lefthadn = Obj("LeftHand", list.transform, 0, 0, false);
            m.righthand = Obj("RightHand", list.transform, 0, 0, false);
        });
    }
}
