/*
 * Checks single fight rules by setting the fighters' fields and calling their methods directly,
 * then letting time pass through Game.Do and reading the state or the printed lines. Player and
 * Enemy come from Game through the static import and read the spawner's current fighters, so each
 * case first builds a fresh Game and uses the fighters of that run.
 */
using UnityEngine;
using Xunit;
using static Game;

public class FightRuleTests
{
    static Game Training() { return Game.Fight(training: true); }

    [Fact]
    public void ComboWrapsAfterTheLastAttackAndRestartsAfterTheComboTime()
    {
        var game = Training();
        for (int i = 1; i <= Player.maxTypeAtk; i++)
        {
            // The state is put back to IDLE before each Attack, so the combo counter and not the
            // fighter's state decides what the call does.
            Player.currentState = PlayerController.type_state.IDLE;
            Player.Attack();
            // With maxTypeAtk 3, the counter after the first three attacks reads 1, 2 and then 0,
            // so the last attack wraps the combo round.
            Assert.Equal(i % Player.maxTypeAtk, Player.currentTypeAtk);
        }
        Player.currentState = PlayerController.type_state.IDLE;
        Player.Attack();
        // A fourth attack within the combo time goes on from the wrapped counter, to 1.
        Assert.Equal(1, Player.currentTypeAtk);
        // After MAX_COMBO_TIME plus a tenth of a second without attacks, the counter is back at 0,
        // and the A key starts again from Attack1.
        game.Do("wait " + (Player.MAX_COMBO_TIME + 0.1f));
        Assert.Equal(0, Player.currentTypeAtk);
        Assert.Contains("Attack1", game.Do("key A"));
    }

    [Fact]
    public void DefendBlocksDamageAndALethalStrongHitKnocksDownEvenWhenUnshockable()
    {
        var game = new Game(1);
        game.Do("wait 2");
        // While defending, both a light and a strong 10-point hit leave the health at its full
        // 100.
        Enemy.isDefend = true;
        Enemy.GetLightAttack(10f);
        Enemy.GetStrongAttack(10f);
        Assert.Equal(100f, Enemy.health);

        Enemy.isDefend = false;
        // A strong hit with the two extra values does no damage while unGetDamageWhileLying is
        // set.
        Enemy.unGetDamageWhileLying = true;
        Enemy.GetStrongAttack(10f, 50f, 50f);
        Assert.Equal(100f, Enemy.health);
        Enemy.unGetDamageWhileLying = false;
        Enemy.unShockable = true;
        // Unshockable, a strong hit does not stun; the lethal hit further down still stuns, with
        // unShockable left set.
        Enemy.GetStrongAttack(10f);
        Assert.NotEqual(PlayerController.type_state.STUN, Enemy.currentState);
        game.Do("wait 0.05");
        // Only output printed after this mark is searched for the Die line, so lines from earlier
        // hits cannot satisfy the check.
        int from = game.screen.ToString().Length;
        Enemy.GetStrongAttack(95f);
        Assert.Equal(PlayerController.type_state.STUN, Enemy.currentState);
        Assert.Contains(": Die", game.screen.ToString().Substring(from));
        // Waiting delayGameOver after the lethal hit is enough for the game to reach GameOver.
        game.Do("wait " + GameController.Instance.delayGameOver);
        Assert.Equal(GameState.GameOver, GameController.Instance.GSM.gameState);
    }

    [Fact]
    public void ASkillCannotStartWhileStunnedJumpingOrCooling()
    {
        var game = Training();
        // Three seconds let the first skill come off its starting cooldown, as the next check
        // confirms.
        game.Do("wait 3");
        var skill = Player.skillStatus[0];
        Assert.True(skill.canUseSkill);
        Player.currentState = PlayerController.type_state.STUN;
        Player.UseSkill(1);
        // Stunned, UseSkill(1) leaves the skill ready, which shows that nothing started.
        Assert.True(skill.canUseSkill);

        Player.currentState = PlayerController.type_state.IDLE;
        // Space starts a jump, and a skill called mid-air is refused as well; the one-second wait
        // after it lands the fighter.
        game.Do("key Space");
        Player.UseSkill(1);
        Assert.True(skill.canUseSkill);
        game.Do("wait 1");

        // Only now, idle on the ground, does the skill start and go onto its cooldown; a second
        // call one second later finds it still cooling and never enters SKILL.
        Player.UseSkill(1);
        Assert.False(skill.canUseSkill);
        game.Do("wait 1");
        Player.UseSkill(1);
        Assert.NotEqual(PlayerController.type_state.SKILL, Player.currentState);
    }

    [Fact]
    public void AiWaitingForItsSkillTurnsToAnEnemyBehindPastOtherThingsInView()
    {
        var game = new Game(1);
        game.Do("wait 2");
        var ai = Enemy.aiController;
        ai.StopAllCoroutines();
        ai.current_behaviour = AI.type_behaviour.SKILL_ATTACK;
        ai.indexUsingSkill = 1;
        // A one-unit view reaches the crate half a unit to the left, in front of the enemy once it
        // faces left, while the player stands one unit to the right, behind it.
        ai.viewLength = 1f;
        Enemy.ChangeDirection("left");
        Crate(Enemy.transform.position - new Vector3(0.5f, 0, 0));
        Player.transform.position = Enemy.transform.position + new Vector3(1f, 0, 0);
        game.Do("wait 0.02");
        // One frame later the AI that was waiting for skill 1 has dropped back to IDLE; the crate
        // in view did not hold it.
        Assert.Equal(AI.type_behaviour.IDLE, ai.current_behaviour);
    }

    [Fact]
    public void AiPicksTheFarthestReachingSkillOnlyAtThatDistance()
    {
        var game = new Game(1);
        game.Do("wait 2");
        var ai = Enemy.aiController;
        // All skills are made ready, so only distance decides the choice.
        foreach (var s in Enemy.skillStatus) s.canUseSkill = true;
        // The nested Max finds the longest of the first three skill reaches, and IndexOf returns
        // the first skill with that length, so a tie picks the lower index.
        int farthest = System.Array.IndexOf(ai.skillViewsLength, Mathf.Max(Mathf.Max(ai.skillViewsLength[0], ai.skillViewsLength[1]), ai.skillViewsLength[2]));
        float reach = ai.skillViewsLength[farthest];

        // With a reach of 3, the player stands 3.1 to the enemy's left and that skill is chosen;
        // at 2.9, SmartChooseSkill returns -1, meaning no skill.
        Player.transform.position = Enemy.transform.position - new Vector3(reach + 0.1f, 0, 0);
        Assert.Equal(farthest, ai.SmartChooseSkill());
        Player.transform.position = Enemy.transform.position - new Vector3(reach - 0.1f, 0, 0);
        Assert.Equal(-1, ai.SmartChooseSkill());
    }
}
