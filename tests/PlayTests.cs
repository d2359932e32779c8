/*
 * Tests whole-game flows: the menu with roaming computer players, a classic round, the collision
 * rules, the enemy debugger's gizmos and a rush round. Each test boots through Play, drives input
 * through Input.SetAxis and Host.Call or Host.Execute, advances frames and compares positions,
 * masses, game states, UI objects and printed lines. The collision test calls CollisionSystem
 * directly, without frames, so that each rule is checked in isolation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void Boot_OpensTheMenuAndComputerPlayersRoamEatAndAreReplaced()
    {
        string output = Play.Output(() => Play.Boot());
        GameManager game = GameManager.instance;
        // Positions at boot are keyed by player, so only the players that were already there count
        // as having moved.
        Dictionary<Player, Vector2> start = game.allPlayers.ToDictionary(p => p, p => p.position);

        Play.Frames(300);

        Assert.Contains("SessionCount 1", output);
        Assert.True(Play.Ui("MainMenuUI").activeSelf);
        Assert.False(Play.Ui("InGameUI").activeSelf || Play.Ui("popUpHourlyBonus").activeSelf || Play.Ui("statisticsPopUp").activeSelf);
        Assert.Equal(Items.coinCountPlayerHas.ToString(), Play.Gui.cointCountPlayerHasText.text);
        // 45 players exist at the menu, and the count is the same after a death, so the dead
        // player is replaced.
        Assert.Equal(45, game.allPlayers.Count);
        Assert.All(game.allPlayers, p => Assert.False(string.IsNullOrEmpty(p.Name)));
        // More than 30 of the original players must have changed position in the 300 frames.
        Assert.True(game.allPlayers.Count(p => start.ContainsKey(p) && p.position != start[p]) > 30);
        // At least one player has grown past mass 20 and scale 0.9 by eating.
        Assert.Contains(game.allPlayers, p => p.bodyMass > 20f && p.scale > 0.9f);

        Player victim = game.allPlayers[0];
        victim.isDead = true;
        Play.Frames(1);
        Assert.DoesNotContain(victim, game.allPlayers);
        Assert.Equal(45, game.allPlayers.Count);
        // A death leaves dots marked as ejected on the map.
        Assert.Contains(CollisionSystem.instance.bullets, b => b.isEjected);
    }

    [Fact]
    public void ClassicRound_PlayerSteersDashesEatsGrowsAndDiesToAHeavierOne()
    {
        Player me = Play.StartAlone();
        GameManager game = GameManager.instance;

        // StartAlone faces the player up. After 30 frames turning right by 70 degrees, the
        // direction is (sin 70°, cos 70°) = (0.940, 0.342).
        Input.SetAxis("Horizontal", 1f);
        Play.Frames(30);
        Input.SetAxis("Horizontal", 0f);
        // A positive axis turns right at 140 degrees a second: 70 degrees in half a second.
        Assert.Equal(0.940f, me.direction.x, 2);
        Assert.Equal(0.342f, me.direction.y, 2);

        Vector2 before = me.position;
        // The distance covered in six frames without the dash sets the baseline, and pressing the
        // fire joystick must double it.
        Play.Frames(6);
        float walk = (me.position - before).magnitude;
        Host.Call("FireJoystick.OnPointerDown");
        before = me.position;
        Play.Frames(6);
        Assert.Equal(2f * walk, (me.position - before).magnitude, 2);
        Host.Call("FireJoystick.OnPointerUp");

        // A dot placed exactly on the player must be eaten on the next frame, growing the mass,
        // the scale and the trail, and counting as eaten.
        Bullet dot = new Bullet(me.position.x, me.position.y, false);
        CollisionSystem.instance.bullets.Add(dot);
        Play.Frames(1);
        Assert.DoesNotContain(dot, CollisionSystem.instance.bullets);
        Assert.True(me.bodyMass >= 21f && me.scale > 0.9f && me.trail.startWidth > 1f);
        Assert.True(game.xpManager.EatableCount >= 1);

        // A heavier and larger enemy on the same spot kills the player within one frame, and the
        // round returns to the menu.
        Play.Enemy(100f, 2f, me.position);
        string output = Play.Output(() => Play.Frames(1));
        Assert.True(me.isDead);
        Assert.Equal(GameState.MainMenu, game.gameState);
        // The score shown is the highest mass reached.
        Assert.Equal(me.highestMass.ToString(), Play.Gui.yourScore.text);
        Assert.True(Play.Ui("gameOverPanel").activeSelf && Play.Ui("statisticsPopUp").activeSelf && Play.Ui("MainMenuUI").activeSelf);
        Assert.Contains("ClassicMode:Score " + me.highestMass, output);
        // The interstitial line is printed by adController.ShowAd only while Items.IsNoAds is
        // false.
        Assert.Contains("interstitial shown", output);
    }

    [Fact]
    public void Collisions_FollowTheContactEatAndRayRules()
    {
        Player me = Play.StartAlone();
        GameManager game = GameManager.instance;
        CollisionSystem collisions = CollisionSystem.instance;
        // A mass of 10 and a scale of 0.5 at 1.45 on the x axis are not yet touching the player at
        // the origin.
        EnemyController other = Play.Enemy(10f, 0.5f, new Vector2(1.45f, 0f));

        // Touching circles: the heavier kills the lighter; the local player's kill is counted.
        collisions.UpdateBullet(game.allPlayers);
        Assert.False(other.isDead);
        // At 1.35 the two touch, but with equal masses neither one dies.
        other.position = new Vector2(1.35f, 0f);
        other.bodyMass = me.bodyMass;
        collisions.UpdateBullet(game.allPlayers);
        Assert.False(other.isDead || me.isDead);
        other.bodyMass = 10f;
        collisions.UpdateBullet(game.allPlayers);
        Assert.True(other.isDead);
        Assert.Equal(1, game.xpManager.KillCount);

        // A dead player's mass drops where it died.
        other.bodyMass = 30f;
        collisions.bullets.Clear();
        collisions.AddEjectedMass(other);
        // A dead player of mass 30 drops six ejected dots, each within its scale of its position.
        Assert.Equal(6, collisions.bullets.Count);
        Assert.All(collisions.bullets, b => Assert.True(b.isEjected && (b.position - other.position).magnitude <= other.scale));

        List<Bullet> near = new List<Bullet>();
        collisions.bullets.Add(new Bullet(0f, 20f, false));
        // With a range of 15 from the origin, the six dots near (1.35, 0) are found and the dot at
        // distance 20 is not.
        collisions.GetNearObjects(Vector2.zero, near, 15f);
        Assert.Equal(6, near.Count);

        // Rays: to the map's edge, to another player, past the caster itself, else the whole length.
        Assert.Equal(5, collisions.RayCast(new Vector2(0f, 45.5f), Vector3.up, 15));
        // From the origin, where the caster itself stands, the ray runs its full 15.
        Assert.Equal(15, collisions.RayCast(Vector2.zero, Vector3.up, 15));
        Play.Enemy(20f, 1f, new Vector2(0f, 7.5f));
        // A player centred at 7.5 up the ray stops it at 7.
        Assert.Equal(7, collisions.RayCast(Vector2.zero, Vector3.up, 15));
    }

    [Fact]
    public void EnemyDebugger_DrawsTheHeadingInTheColourOfTheAiState()
    {
        GameManager game = Play.Boot();
        // 70 frames run past the first second, so the debuggers have found their players.
        Play.Frames(70);
        foreach (Player p in game.allPlayers)
            p.aistate = EnemyAIState.ArkadanTakipEdiliyor;
        Player enemy = game.allPlayers[0];
        enemy.aistate = EnemyAIState.KafaKafayaGeliyor;

        Gizmos.lines.Clear();
        Scene.DrawGizmos();

        // Every debugger that found its player after its first second draws a line.
        Assert.True(Gizmos.lines.Count > 30);
        // All players but one share one state, whose lines end in red; exactly one line must end
        // in another colour.
        Assert.Single(Gizmos.lines, l => !l.EndsWith(Color.red.ToString()));
        Vector3 from = enemy.go.transform.position;
        // Each line runs from the player's object 15 units along its normalized heading and ends
        // with the colour of its state, here black.
        Assert.Contains(from + " -> " + (from + enemy.direction.normalized * 15f) + " " + Color.black, Gizmos.lines);
    }

    [Fact]
    public void RushRound_WaitsTimesRespawnsAndRanksAtTheEnd()
    {
        GameManager game = Play.Boot();
        MissionControl mission = game.GetComponent<MissionControl>();
        Host.Call("GameManager.StartTimeGame");
        int waited = 0;
        for (; game.gameState != GameState.InGame && waited < 400; waited++)
            Play.Frames(1);
        // The round starts after between 180 and 301 frames of waiting.
        Assert.InRange(waited, 180, 301);
        Assert.True(Play.Ui("uiInTimeMode").activeSelf);
        Assert.All(game.allPlayers, p => Assert.Equal(20f, p.bodyMass));
        Play.Frames(60);
        // 60 frames take one second off the 5:00 clock, so a frame is a sixtieth of a second.
        Assert.Equal("4:59", Play.Gui.timeText.text);

        game.myPlayer.isDead = true;
        Play.Frames(1);
        Assert.Equal(GameState.WaitingForRespawn, game.gameState);
        // With a mass booster available, the respawn restarts at mass 40 without the popup asking
        // for more mass.
        BoostControl.instance.canUseMoreMass1 = true;
        Host.Execute("click respawnButton");
        Assert.Equal(GameState.InGame, game.gameState);
        Assert.False(Play.Ui("moreMassInGamePopUp").activeSelf);
        Assert.Contains(game.myPlayer, game.allPlayers);
        Assert.Equal(40f, game.myPlayer.bodyMass);

        // The player outweighs everyone, so it ends first; today's mission asks for the top 10.
        mission.currentMissionType = MissionTypes.LeaderboardOnFinish;
        mission.missionTargetValue = 10;
        game.myPlayer.bodyMass = 1e6f;
        // 600 frames at a sixtieth of a second, times a scale of 30, give 300 seconds, more than
        // the 4:59 left, so the round ends within the loop.
        Time.timeScale = 30f;
        string output = Play.Output(() => Play.Frames(600));

        Assert.Equal(GameState.MainMenu, game.gameState);
        Assert.True(Play.Ui("rushModeEndPanel").activeSelf);
        // Exactly ten non-empty name lines are shown, the first being the player's.
        Assert.Equal(10, Play.Gui.top10UserNames.text.Split('\n').Count(l => l.Length > 0));
        Assert.StartsWith(game.myPlayer.Name + "\n", Play.Gui.top10UserNames.text);
        Assert.Equal("You ranked: 1", Play.Gui.playerOrderText.text);
        Assert.Equal("1", Play.Gui.rankTxtOnEndOfRushMode.text);
        Assert.True(Play.Ui("missionRewardPanel").activeSelf && Play.Ui("gameOverPanel").activeSelf);
        Assert.Contains("CompletedMissions:", output);
    }
}
