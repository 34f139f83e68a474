/*
 * Tests that drive a Game through scripted waits, clicks and screen taps, then check the text each
 * Game.Do call returns along with KiBar and move-list state. ReadyBar brings the tutorial to where
 * the ki bar accepts taps. Each test then times or places the bar and asserts on the logged
 * output.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Bounds are read from the colliders on each access, so they follow the bar's movement after
    /// waits or manual repositioning.
    /// </summary>
    static Bounds Bar { get { return KiBar.instance.movingPart.GetComponent<BoxCollider2D>().bounds; } }
    static Bounds Target { get { return KiBar.instance.targetPart.GetComponent<BoxCollider2D>().bounds; } }

    static Game ReadyBar()
    {
        var game = new Game(2);
        game.Do("wait 1.5", "click AttackOKButton", "wait 1.2");
        Assert.True(KiBar.instance.canClick);
        return game;
    }

    [Fact]
    public void TapTheBarOnTheTargetThenFollowTheArrowsToFinish()
    {
        var game = ReadyBar();
        // Steps roughly one 60 fps frame at a time, at most 300 frames, until the bar's right edge
        // is 0.02 past the target's left edge, so the tap lands on an overlap.
        for (int i = 0; i < 300 && !(Bar.max.x > Target.min.x + 0.02f); i++) game.Do("wait 0.0167");
        string hit = game.Do("tap 640 300");
        Assert.Contains("[log] GOod", hit);
        Assert.Contains(": Attack1", hit);
        Assert.Contains("[show] NextPanel", game.Do("wait 2"));

        game.Do("click NextButton", "click DefendOKButton");
        var list = (MoveListControllerTotorial)MoveListController.instance;
        string shown = "";
        for (int i = 0; i < list.numArrow; i++)
        {
            bool right = list.arrows[i].currentDirection == "right";
            // The first tap, at the other horizontal position, must leave currentStep at i; only
            // the second tap's output is collected.
            game.Do(right ? "tap 200 300" : "tap 1000 300");
            Assert.Equal(i, list.currentStep);
            shown += game.Do(right ? "tap 1000 300" : "tap 200 300");
        }
        Assert.Contains("[sprite] ResultText: text_success", shown);
        Assert.Contains("Ember(Clone)#2: Attack1", shown);
        Assert.Contains("[show] FinishTutorialPanel", game.Do("wait 1.1"));
        Assert.Contains("[scene] 2 Tutorial", game.Do("click PlayAgainButton"));
        game.Do("wait 1.5", "click AttackOKButton");
        Assert.Contains("[scene] 0 Menu", game.Do("wait 3", "click PauseButton", "click PauseQuitButton"));
    }

    [Fact]
    public void TouchingEdgesMissAndOkAfterAMissLetsTheBarMoveAndBeTappedAgain()
    {
        var game = ReadyBar();
        var part = KiBar.instance.movingPart.transform;
        KiBar.instance.targetPart.transform.position = new Vector3(0.5f, part.position.y, 0);
        // With a centred collider, this sets the bar's right edge exactly on the target's left
        // edge, which the next line asserts, so bare touching is checked as a miss.
        part.position = new Vector3(Target.min.x - Bar.extents.x, part.position.y, 0);
        Assert.Equal(Target.min.x, Bar.max.x);
        string missed = game.Do("tap 640 300");
        Assert.Contains("[log] Try again", missed);
        Assert.Contains("[text] AttackInfoText: Missed!", game.Do("wait 1.1"));

        game.Do("click AttackOKButton");
        Assert.True(KiBar.instance.canClick);
        float x = part.position.x;
        game.Do("wait 0.2");
        // After OK, the bar must resume moving toward larger x within 0.2 seconds.
        Assert.True(part.position.x > x);
        Assert.Contains("[log]", game.Do("tap 640 300"));
        // The tap logs a result, hit or miss, and disables further taps.
        Assert.False(KiBar.instance.canClick);
    }
}
