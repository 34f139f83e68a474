/*
 * Puts each fighter of the Roster through its skills in training fights and checks the printed
 * lines, the damage dealt and the state each skill leaves behind. Fights run with isTestSkillMode
 * set on the spawner. Use places the still dummy 0.6 to the player's right and records its health,
 * so a case can compare the damage. The first case writes each fighter's output to the xUnit log,
 * so the lines of a failing fighter can be read there.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using static Game;

public class RosterTests
{
    readonly ITestOutputHelper log;
    public RosterTests(ITestOutputHelper log) { this.log = log; }

    /// <summary>
    /// Gives -1 for a name that is not in Roster.Names.
    /// </summary>
    static int Index(string fighter) { return System.Array.IndexOf(Roster.Names, fighter); }

    [Fact]
    public void EveryFighterUsesItsThreeSkillsWithoutErrors()
    {
        for (int i = 0; i < Roster.Names.Length; i++)
        {
            // The special opponents take no keys: their AI's calls are made here.
            bool special = Roster.Prefabs()[i].GetComponent<EnemyControler>() != null;
            // A special opponent fights as the enemy against fighter 0, and any other fighter
            // plays the player against opponent 0.
            var game = special ? Game.Fight(0, i, true) : Game.Fight(i, 0, true);
            PlayerSpawner.instance.isTestSkillMode = true;
            var user = special ? Enemy : Player;
            var other = special ? Player : Enemy;
            // Only output after this mark is searched, so the lines from starting the fight are
            // left out.
            int from = game.screen.ToString().Length;
            for (int k = 1; k <= 3; k++)
            {
                // Both fighters go back in place before each skill: the user 0.6 to its own side
                // (left for the player, right for the opponent) and the other at 0.
                user.transform.position = new Vector3(special ? 0.6f : -0.6f, Roster.StandY, 0);
                other.transform.position = new Vector3(0f, Roster.StandY, 0);
                if (special) user.UseSkill(k);
                // A player fighter uses skills 1 to 3 with keys S, D and F ("SDF"[k - 1], so k = 2
                // gives D); a special one gets "wait 0" after its UseSkill call above. Then 3 s
                // pass for the skill to end.
                game.Do(special ? "wait 0" : "key " + "SDF"[k - 1], "wait 3");
            }
            string shown = game.screen.ToString().Substring(from);
            log.WriteLine("== " + Roster.Names[i] + "\n" + shown);
            // Each skill's name must follow ": " somewhere in the output, and no error line may
            // appear.
            foreach (var skill in new[] { "Skill1", "Skill2", "Skill3" }) Assert.Contains(": " + skill, shown);
            Assert.DoesNotContain("[error]", shown);
        }
    }

    /// <summary>Fighter index by name; the opponent is the still training dummy in front.</summary>
    static Game Use(string fighter, out float health)
    {
        var game = Game.Fight(Index(fighter), 0, true);
        PlayerSpawner.instance.isTestSkillMode = true;
        Enemy.transform.position = Player.transform.position + new Vector3(0.6f, 0, 0);
        health = Enemy.health;
        return game;
    }

    /// <summary>
    /// Counts lines that equal the given text exactly, splitting only on '\n'.
    /// </summary>
    static int Count(string text, string line) { return text.Split('\n').Count(l => l == line); }

    [Fact]
    public void ACloneHitsOnceAndTheMultiHitDashHitsLightlyUpToItsCountThenOnceStrongly()
    {
        var game = Use("Fox", out float health);
        // Fox's D sends a clone that hits once: a single hit sound and 8 damage.
        string shown = game.Do("key D", "wait 2.5");
        Assert.Equal(1, Count(shown, "[sound] hitSound"));
        Assert.Equal(8f, health - Enemy.health, 3);

        game = Use("Fang", out health);
        var dash = Player.GetComponent<KibaDashSkill>();
        game.Do("key S", "wait 1.5");
        // Fang's dash (S) makes all of its maxTimeCastAtk hits and then its last hit, each of
        // atkDamage: a count of 3 at 2 damage means 4 hits and 8 health lost.
        Assert.Equal(dash.maxTimeCastAtk, dash.currentTimeCastAtk);
        Assert.True(dash.hasAttackLastHit);
        Assert.Equal((dash.maxTimeCastAtk + 1) * dash.atkDamage, health - Enemy.health, 3);
    }

    [Fact]
    public void ADashOrAStrikeHitsOnceAndAnEarlierUseLeavesNoTrace()
    {
        var game = Game.Fight(Index("Blob"), Index("Guardian"), true);
        PlayerSpawner.instance.isTestSkillMode = true;
        // From 0.3 in front, Blob's dash hits the Guardian once, for its atkDamage.
        Enemy.transform.position = Player.transform.position + new Vector3(0.3f, 0, 0);
        float health = Enemy.health;
        game.Do("key S", "wait 1.5");
        Assert.Equal(Player.GetComponent<BuuFastMoveAtk>().atkDamage, health - Enemy.health, 3);

        game = Use("Fox", out health);
        game.Do("key F", "wait 1.5");
        // Fox's F strike takes 10 health, one hit's worth.
        Assert.Equal(10f, health - Enemy.health, 3);

        // A dash cut short by a stun leaves the next one its whole time.
        foreach (var fighter in new[] { "Lotus", "Fox" })
        {
            game = Use(fighter, out health);
            Enemy.transform.position = new Vector3(1.9f, Roster.StandY, 0);
            // At 1.5 facing left, with the enemy behind at 1.9, the dash is cut short by a strong
            // 5-point hit 0.2 s in; after 2 s the same dash from 1.5 must cover 1.7 to 1.8 to the
            // left.
            Player.transform.position = new Vector3(1.5f, Roster.StandY, 0);
            Player.ChangeDirection("left");
            game.Do("key S", "wait 0.2");
            Player.GetStrongAttack(5f);
            game.Do("wait 2");
            Player.transform.position = new Vector3(1.5f, Roster.StandY, 0);
            Player.ChangeDirection("left");
            game.Do("key S", "wait 1");
            Assert.InRange(1.5f - Player.transform.position.x, 1.7f, 1.8f);
        }

        // The lion combo's target is not struck again by a later strike that meets nobody.
        game = Use("Storm", out health);
        // Storm's lion combo (D) is over within 4 s; with the enemy then 1.5 behind the player,
        // the S strike meets no one, and the enemy's health stays the same.
        game.Do("key D", "wait 4");
        Enemy.transform.position = Player.transform.position - new Vector3(1.5f, 0, 0);
        health = Enemy.health;
        game.Do("key S", "wait 1.5");
        Assert.Equal(health, Enemy.health);
    }

    [Fact]
    public void RaysPassOverThingsWithoutAFighterAndTheShovePushesAway()
    {
        var game = Use("Titan", out _);
        // A crate with no fighter stands 0.55 in front, between the player and the dummy at 0.6;
        // Titan's D passes it without an error and still pushes the dummy right.
        Crate(Player.transform.position + new Vector3(0.55f, 0, 0));
        float x = Enemy.transform.position.x;
        string shown = game.Do("key D", "wait 1");
        Assert.DoesNotContain("[error]", shown);
        Assert.True(Enemy.transform.position.x > x);
        // An opponent shoved in the middle of its skill still finishes it.
        Enemy.transform.position = Player.transform.position + new Vector3(0.6f, 0, 0);
        Enemy.UseSkill(1);
        // The opponent, started on its skill 1 and then shoved again, is idle 3 s later.
        game.Do("key D", "wait 3");
        Assert.Equal(PlayerController.type_state.IDLE, Enemy.currentState);

        game = Use("Fang", out _);
        // Fang's F with a crate 0.3 in front prints no error.
        Crate(Player.transform.position + new Vector3(0.3f, 0, 0));
        Assert.DoesNotContain("[error]", game.Do("key F", "wait 1"));
    }

    [Fact]
    public void FinisherTestKeysDoNothingInAMatch()
    {
        var game = Use("Lotus", out float health);
        // With test mode off, the T and P keys print no error and take no health.
        PlayerSpawner.instance.isTestSkillMode = false;
        Assert.DoesNotContain("[error]", game.Do("key T", "key P", "wait 0.5"));
        Assert.Equal(health, Enemy.health);
    }

    [Fact]
    public void APuppetSendsItsFighterBackToIdleOnce()
    {
        var game = Use("Puppeteer", out _);
        Enemy.transform.position = Player.transform.position - new Vector3(1f, 0, 0);
        var striker = Player.GetComponent<SkillHelper>().objects[0].GetComponent<Pupet1>();
        // The first puppet gets a finishing distance of 1, matching the enemy placed 1 unit
        // behind.
        striker.deltaXToFinishPlayer = 1f;
        // The finally below puts the distance back to 0.2 even when the assertion fails, so the
        // change does not carry into a later use of this object.
        try
        {
            // 1.45 s after Puppeteer's S, holding Right for 0.6 s finds it MOVING, so the puppet
            // has released it to idle.
            game.Do("key S", "wait 1.45", "hold Right", "wait 0.6");
            Assert.Equal(PlayerController.type_state.MOVING, Player.currentState);
        }
        finally { striker.deltaXToFinishPlayer = 0.2f; }
    }

    [Fact]
    public void ACatchShrinksAndHoldsTheTargetAndTheFinishRestoresIt()
    {
        var game = Use("Puppeteer", out float health);
        // 0.6 s after Puppeteer's D, the caught dummy is scaled to 0.1, its body Static and it is
        // stunned; 2 s later its scale, its Dynamic body and its lost health show the finish.
        game.Do("key D", "wait 0.6");
        Assert.Equal(0.1f, Enemy.transform.localScale.x, 3);
        Assert.Equal(RigidbodyType2D.Static, Enemy.rig2d.bodyType);
        Assert.Equal(PlayerController.type_state.STUN, Enemy.currentState);
        game.Do("wait 2");
        Assert.Equal(1f, Enemy.transform.localScale.x, 3);
        Assert.Equal(RigidbodyType2D.Dynamic, Enemy.rig2d.bodyType);
        Assert.True(Enemy.health < health);
    }

    [Fact]
    public void GetDamageHurtsSpecialOpponentsAndAGuardedLethalBlowEndsTheFight()
    {
        var game = Game.Fight(0, Index("Guardian"));
        // SendMessage reaches the Guardian's method named GetDamage, and 10 damage leaves 90.
        Enemy.SendMessage("GetDamage", 10f);
        Assert.Equal(90f, Enemy.health, 3);

        game = Game.Fight(0, Index("Bulwark"));
        var guard = (DefendEnemy)Enemy;
        // Bulwark always uses its guard here and never counters, and a guarded 30-point hit costs
        // 15, half.
        guard.percentUseSpecial = 1f;
        guard.percentCounter = 0f;
        guard.SendMessage("GetDamage", 30f);
        Assert.Equal(85f, guard.health, 3);
        // A 200-point hit is still lethal under guard: delayGameOver and a tenth of a second later
        // the player has won.
        guard.SendMessage("GetDamage", 200f);
        Assert.Contains("[text] GameOverText: You Win", game.Do("wait " + (GameController.Instance.delayGameOver + 0.1f)));
    }

    [Fact]
    public void SlowedSkillsRestoreTime()
    {
        var game = Use("Storm", out float health);
        // 0.3 s into Storm's F, time runs at a quarter; within 2 more seconds it is back at 1, and
        // the dummy has lost health.
        game.Do("key F", "wait 0.3");
        Assert.Equal(0.25f, Time.timeScale);
        game.Do("wait 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Enemy.health < health);

        game = Use("Titan", out health);
        // Titan's F slows time to half, and it is back to normal 1.5 s later.
        game.Do("key F", "wait 0.8");
        Assert.Equal(0.5f, Time.timeScale);
        game.Do("wait 1.5");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SpecialFightersGuardTeleportAndDefendAgainstSkills()
    {
        var game = Game.Fight(Index("Blob"), Index("Guardian"), true);
        ((AndroidEnemy)Enemy).percentUseSpecial = 1f;
        PlayerSpawner.instance.isTestSkillMode = true;
        // With its chance set to 1, the Guardian defends against Blob's F from 1 unit away: it
        // prints Defend and shows the barrier and the defend sprite.
        Enemy.transform.position = Player.transform.position + new Vector3(1f, 0, 0);
        string shown = game.Do("key F", "wait 1");
        Assert.Contains("Guardian(Clone)#1: Defend", shown);
        Assert.Contains("[show] Barrier", shown);
        Assert.Contains("[sprite] ResultText: text_defend", shown);

        // One roll for each skill object, however long it stays on the guard's ray.
        game = Game.Fight(Index("Blob"), Index("Guardian"), true);
        var guardian = (AndroidEnemy)Enemy;
        guardian.percentUseSpecial = 0f;
        Crate(guardian.transform.position - new Vector3(0.5f, 0, 0), "Skill");
        // The Skill-tagged crate spends 0.1 s on the ray with the chance at 0, so its roll fails;
        // raising the chance to 1 afterwards brings no Defend while the same crate stays.
        game.Do("wait 0.1");
        guardian.percentUseSpecial = 1f;
        Assert.DoesNotContain(": Defend", game.Do("wait 0.5"));

        game = Game.Fight(Index("Blob"), Index("Phantom"), true);
        ((TeleportEnemy)Enemy).percentTeleport = 1f;
        // Phantom always teleports from Blob's F: it is tagged Teleporting during the jump and
        // Enemy again 0.5 s later.
        PlayerSpawner.instance.isTestSkillMode = true;
        Enemy.transform.position = Player.transform.position + new Vector3(1f, 0, 0);
        shown = game.Do("key F", "wait 0.6");
        Assert.Contains("Phantom(Clone)#1: Teleport", shown);
        Assert.Equal("Teleporting", Enemy.tag);
        game.Do("wait 0.5");
        Assert.Equal("Enemy", Enemy.tag);

        game = Game.Fight(Index("Storm"), Index("Blob"), true);
        // Storm, with its defend chance set to 1, defends against the enemy's third skill from 0.8
        // away.
        Player.GetComponent<PlayerDefendDetector>().percentUseSpecial = 1f;
        PlayerSpawner.instance.isTestSkillMode = true;
        Enemy.transform.position = Player.transform.position + new Vector3(0.8f, 0, 0);
        Enemy.UseSkill(3);
        Assert.Contains("Storm(Clone)#1: Defend", game.Do("wait 1"));
    }
}
