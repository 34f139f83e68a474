/*
 * Plays whole fights through the keys, clicks and waits that Game.Do passes on, then checks the
 * printed lines together with the fighters, panels, time scale and game state. Each case starts
 * from Game.Fight, so the ready text has already started the fight; RunUntilGameOver lets a match
 * go on in one-second steps until it ends. The ad case sets AdmobManager's private lastTime by
 * reflection to control when an interstitial is due.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;

public class FightTests
{
    /// <summary>
    /// Player 0 against enemy 0 in every case here, in scene 1 unless the case gives another.
    /// </summary>
    static Game Fight(bool training = false, int scene = 1) { return Game.Fight(0, 0, training, scene); }

    /// <summary>
    /// Makes at most one one-second wait per started second of the limit, stopping early once the
    /// state is GameOver; a limit of 2.5 allows three waits. The printed output of all the waits is
    /// returned together.
    /// </summary>
    static string RunUntilGameOver(Game game, float seconds)
    {
        string shown = "";
        for (int i = 0; i < seconds && GameController.Instance.GSM.gameState != GameState.GameOver; i++) shown += game.Do("wait 1");
        return shown;
    }

    [Fact]
    public void FightAgainstTheComputerEndsWithTheResultAndTheBanner()
    {
        var game = Fight();
        Assert.True(Enemy.aiController.enabled);
        Assert.True(InputController.instance.hasStart);
        // Both fighters start at 20 health, so the held attack ends the match well within the two
        // minutes allowed below.
        Player.health = Enemy.health = 20f;
        // Walking right for 0.6 s brings the player toward the enemy, and holding A keeps it
        // attacking until the end.
        game.Do("hold Right", "wait 0.6", "release Right", "hold A");
        string shown = RunUntilGameOver(game, 120);
        Assert.Equal(GameState.GameOver, GameController.Instance.GSM.gameState);
        // Which result text appears depends on who lost, so the expected line is chosen from the
        // player's health after the match.
        Assert.Contains(Player.health <= 0 ? "[text] GameOverText: You Loose" : "[text] GameOverText: You Win", shown);
        Assert.Contains("[ad] banner shown", shown);
        // The game-over screen leaves time stopped.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void KeyboardMovesInsideTheArenaJumpsAndLands()
    {
        var game = Fight(training: true);
        // Four seconds of walking right is long enough to reach maxPointX, where the player stops
        // at the edge of the arena.
        game.Do("hold Right", "wait 4");
        Assert.Equal(GameController.Instance.maxPointX, Player.transform.position.x, 3);
        game.Do("release Right", "hold Left", "wait 0.3", "release Left");
        // A short press of Left turns the player to face left (-1) and moves it off the edge.
        Assert.Equal(-1, Player.GetIntDirection());
        Assert.True(Player.transform.position.x < GameController.Instance.maxPointX);
        // A direction key acts when pressed, as the on-screen buttons do: held through an attack, neither walks on.
        foreach (var key in new[] { "Left", "Right" })
        {
            game.Do("hold " + key, "wait 0.1", "key A", "wait 1");
            Assert.Equal(PlayerController.type_state.IDLE, Player.currentState);
            game.Do("release " + key);
        }

        // A tenth of a second after Space the player is in the air; a second later it stands on
        // StandY again (to two decimals), idle.
        game.Do("key Space", "wait 0.1");
        Assert.True(Player.isJumping);
        Assert.True(Player.transform.position.y > Roster.StandY);
        game.Do("wait 1");
        Assert.False(Player.isJumping);
        Assert.Equal(PlayerController.type_state.IDLE, Player.currentState);
        Assert.Equal(Roster.StandY, Player.transform.position.y, 2);
    }

    [Fact]
    public void HeldAttackChainsTheComboAndLowersTheEnemyBar()
    {
        var game = Fight(training: true);
        // The enemy stands 0.3 in front so the combo reaches it; as a training dummy it starts at
        // 1e6 health, so any hit takes it below that.
        Enemy.transform.position = Player.transform.position + new Vector3(0.3f, 0, 0);
        // Holding A for 1.5 s runs the whole chain from Attack1 to Attack3 and moves the enemy's
        // health bar.
        string shown = game.Do("hold A", "wait 1.5", "release A");
        Assert.Contains("Attack1", shown);
        Assert.Contains("Attack2", shown);
        Assert.Contains("Attack3", shown);
        Assert.True(Enemy.health < 1e6f);
        Assert.Contains("[slider] EnemyHealthBar:", shown);
    }

    [Fact]
    public void SkillButtonsShowTheCooldownAndChargingSpeedsIt()
    {
        var game = Fight(training: true);
        var skill = Player.skillStatus[0];
        var overlay = SkillControlGroup.instance.overlayBtn[0];
        // Waiting 4 s brings the first skill off its starting cooldown before S uses it.
        game.Do("wait 4");
        Assert.True(skill.canUseSkill);
        Assert.Contains("Skill1", game.Do("key S"));
        Assert.False(skill.canUseSkill);
        // Right after the skill starts, the cooldown overlay on its button is full.
        Assert.Equal(1f, overlay.fillAmount, 2);
        game.Do("wait 1");
        // A click on the same skill's button during the cooldown starts nothing.
        Assert.DoesNotContain("Skill1", game.Do("click Skill1Button"));

        float before = skill.cooldown;
        game.Do("hold C", "wait 0.1", "release C");
        // Holding C for 0.1 s charges the cooldown down at fastChargeSpeed, and the upper bound of
        // 0.15 s worth leaves room for extra frame time; a fastChargeSpeed of 5 must give a drop
        // between 0.5 and 0.75.
        Assert.InRange(before - skill.cooldown, 0.1f * skill.fastChargeSpeed, 0.15f * skill.fastChargeSpeed);
        // The overlay fill follows the share of the cooldown still left: 0.5 when 2 of 4 seconds
        // remain.
        Assert.Equal(skill.cooldown / skill.MAX_COOLDOWN, overlay.fillAmount, 2);
    }

    [Fact]
    public void PauseResumeHelpReplayAndQuit()
    {
        var game = Fight();
        // Escape pauses: time stops, the pause panel appears and the banner ad shows.
        string paused = game.Do("key Escape");
        Assert.Equal(GameState.Paused, GameController.Instance.GSM.gameState);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("[show] PausePanel", paused);
        Assert.Contains("[ad] banner shown", paused);
        // With time stopped, a one-second wait and opening and closing the help panel leave the
        // enemy where it was.
        float x = Enemy.transform.position.x;
        game.Do("wait 1", "click PauseHelpButton");
        Assert.True(GameController.Instance.helpPanel.activeSelf);
        game.Do("click CloseHelpButton");
        Assert.False(GameController.Instance.helpPanel.activeSelf);
        Assert.Equal(x, Enemy.transform.position.x);
        // A second Escape resumes at normal speed.
        game.Do("key Escape");
        Assert.Equal(1f, Time.timeScale);

        // R replays scene 1, and the player is back at the full 100 health.
        Assert.Contains("[scene] 1 Fight", game.Do("key R", "wait 0.1"));
        Assert.Equal(1f, Player.health / 100f);

        // Quitting from a new pause loads the menu, scene 0.
        game.Do("click PauseButton");
        string quit = game.Do("click PauseQuitButton", "wait 0.1");
        Assert.Contains("[scene] 0 Menu", quit);
    }

    [Fact]
    public void TrainingKeepsTheDummyStillAndRefreshPutsItBack()
    {
        var game = Fight(training: true);
        // In training the enemy's AI is off, its health is 1e6, and the refresh and help buttons
        // are shown.
        Assert.False(Enemy.aiController.enabled);
        Assert.Equal(1e6f, Enemy.health);
        Assert.True(PlayerSpawner.instance.refreshPositionBtn.activeSelf);
        Assert.True(PlayerSpawner.instance.helpBtn.activeSelf);
        var info = AiInfoContainer.Load("monstercollection").aiInfo;
        // The player's fastChargeSpeed is five times the chargeSpeed read from the
        // monstercollection data.
        Assert.Equal(info.chargeSpeed * 5f, Player.skillStatus[0].fastChargeSpeed);

        // Moved to x 1.8, the dummy is back at x 0 within 1.5 s of the refresh click.
        Enemy.transform.position = new Vector3(1.8f, Roster.StandY, 0);
        game.Do("click RefreshButton", "wait 1.5");
        Assert.Equal(0f, Enemy.transform.position.x, 3);
        game.Do("click HelpButton");
        Assert.True(GameController.Instance.helpPanel.activeSelf);
    }

    [Fact]
    public void WatchModeFightsByTheAiUntilOneWins()
    {
        // Frost's mirror leaves it inside the ground, and the fight goes on only once it stands on it again.
        var game = Game.Fight(0, System.Array.IndexOf(Roster.Names, "Frost"), scene: 3);
        // Scene 3 hands both fighters to their AI, and skills there have a 3-second MAX_COOLDOWN.
        Assert.True(Player.aiController.enabled);
        Assert.True(Enemy.aiController.enabled);
        Assert.Equal(3f, Player.skillStatus[0].MAX_COOLDOWN);
        // Up to four minutes in one-second steps are allowed for one side to fall.
        RunUntilGameOver(game, 240);
        Assert.Equal(GameState.GameOver, GameController.Instance.GSM.gameState);
        Assert.True(Player.health <= 0 || Enemy.health <= 0);
    }

    [Fact]
    public void InterstitialAtMostEvery30SecondsAndTheVideoShowsTheSavedCoins()
    {
        var game = Fight();
        var lastTime = typeof(AdmobManager).GetField("lastTime", BindingFlags.NonPublic | BindingFlags.Instance);
        // Dating the last interstitial 31 s back puts it past the 30-second gap, so the game over
        // that follows shows one.
        lastTime.SetValue(AdmobManager.Instance, System.DateTime.UtcNow.AddSeconds(-31));
        // The 9 saved coins give the reward screen a value to print, and the 200-point strong hit
        // on the player ends the match.
        DataScript.Instance.SaveCoin(9);
        Player.GetStrongAttack(200f);
        string over = RunUntilGameOver(game, 10);
        Assert.Contains("[ad] interstitial shown", over);

        string video = game.Do("click YesVideoButton");
        // The reward video shows, and then the saved coin count, 9, is printed.
        Assert.Contains("[ad] reward video shown", video);
        Assert.Contains("[text] CoinText: 9", video);
        // A replay right after the interstitial falls inside the 30 seconds and shows none.
        Assert.DoesNotContain("[ad] interstitial shown", game.Do("click ReplayButton"));
        // No purchase to remove ads was made along the way.
        Assert.False(DataScript.Instance.HasBuyRemoveAds());
    }
}
