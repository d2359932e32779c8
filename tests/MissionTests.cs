/*
 * Tests daily missions, mission rewards and boosters. Each test boots the game through Play, sets
 * the mission's type and target or Items flags directly, and triggers game methods through
 * Host.Call. It then advances frames and checks the mission status, the panels, the coin count and
 * the printed analytics lines. Items and the mission state are statics, which is why each test
 * sets what it depends on right after booting.
 */
using UnityEngine;
using Xunit;

public class MissionTests
{
    [Theory]
    [InlineData(MissionTypes.KillEnemy)]
    [InlineData(MissionTypes.Lifetime)]
    [InlineData(MissionTypes.Score)]
    [InlineData(MissionTypes.EatableCount)]
    [InlineData(MissionTypes.LeaderboardInGame)]
    public void DailyMission_OfEachTypeCompletesInAClassicRoundAndPaysItsReward(MissionTypes type)
    {
        GameManager game = Play.Boot();
        MissionControl mission = game.GetComponent<MissionControl>();
        Assert.Equal(MissionStatus.Available, mission.status);
        // Before the override, the current type is the one the missions list holds for today's
        // index.
        Assert.Equal(mission.missions.types[mission.missions.GetCurrentMissionIndex()], mission.currentMissionType);
        mission.currentMissionType = type;
        // The in-game leaderboard type gets a target of 1; the counted types get 50, which the
        // stat set further down meets exactly.
        mission.missionTargetValue = type == MissionTypes.LeaderboardInGame ? 1 : 50;
        // The reward at today's index becomes 70 gold, so the reward text and the coin gain are
        // known below.
        Play.Gui.rewards.rewards[mission.missions.GetCurrentMissionIndex()] = new Rewards(RewardTypes.Gold, 70);
        Host.Call("GameManager.StartGame");
        // Alone with one heavier player, far away: it keeps the first place.
        game.allPlayers.RemoveAll(p => !p.IsPlayer());
        game.myPlayer.position = Vector2.zero;
        Play.Enemy(100f, 0.9f, new Vector2(40f, 40f));
        // One frame with the starting values must leave the mission open, so the completion below
        // comes only from the stat that is set.
        Play.Frames(1);
        Assert.Equal(MissionStatus.Available, mission.status);

        // Each branch raises only the value this test ties to its type, to exactly 50. The
        // leaderboard type gets a mass of a million instead, far above the 100 of the enemy.
        if (type == MissionTypes.KillEnemy)
            game.xpManager.KillCount = 50;
        else if (type == MissionTypes.Lifetime)
            game.myPlayer.lifeTime = 50f;
        else if (type == MissionTypes.Score)
            game.myPlayer.bodyMass = 50f;
        else if (type == MissionTypes.EatableCount)
            game.xpManager.EatableCount = 50;
        else
            game.myPlayer.bodyMass = 1e6f;
        string output = Play.Output(() => Play.Frames(1));
        Assert.Equal(MissionStatus.Completed, mission.status);
        // The printed progression line carries today's mission index and a count of 1.
        Assert.Contains("CompletedMissions:" + mission.missions.GetCurrentMissionIndex() + " 1", output);

        // At the top level the round's XP pays no level-up coins.
        Items.currentXpLevel = XpManager.maxXpLevel;
        int coins = Items.coinCountPlayerHas;
        // A dead player ends the round on the next frame; with a completed mission, the reward
        // panel shows instead of the game-over panel.
        game.myPlayer.isDead = true;
        Play.Frames(1);
        Assert.True(Play.Ui("missionRewardPanel").activeSelf);
        Assert.False(Play.Ui("gameOverPanel").activeSelf);
        Assert.Equal("got 70 golds", Play.Gui.rewardText.text);
        Assert.Equal(coins + 70, Items.coinCountPlayerHas);

        // No second mission the same day.
        Play.Ui("missionRewardPanel").SetActive(false);
        Host.Call("GameManager.StartGame");
        // Both counts are set to 99, past any target of 50, yet no reward follows, because today's
        // mission is already completed.
        game.xpManager.KillCount = game.xpManager.EatableCount = 99;
        game.myPlayer.isDead = true;
        Play.Frames(1);
        Assert.False(Play.Ui("missionRewardPanel").activeSelf);
        Assert.True(Play.Ui("gameOverPanel").activeSelf);
    }

    /// <summary>
    /// A Gold reward pays its 100. A booster that is not owned gives the booster, its visual and
    /// its use button, with no coins. An owned booster shows the gold visual and pays coins
    /// instead: 100 for HourlyMass and 500 for DailyXp, although the reward's value is 100 in both
    /// rows.
    /// </summary>
    [Theory]
    [InlineData(RewardTypes.Gold, false, 100, "rewardVisualGold", null)]
    [InlineData(RewardTypes.HourlyMass, false, 0, "rewardVisualMass1", "mass1use")]
    [InlineData(RewardTypes.HourlyXp, false, 0, "rewardVisualXP1", "xp1use")]
    [InlineData(RewardTypes.DailyMass, false, 0, "rewardVisualMass2", "mass2use")]
    [InlineData(RewardTypes.DailyXp, false, 0, "rewardVisualXP2", "xp2use")]
    [InlineData(RewardTypes.HourlyMass, true, 100, "rewardVisualGold", null)]
    [InlineData(RewardTypes.DailyXp, true, 500, "rewardVisualGold", null)]
    public void Reward_GivesGoldOrTheBoosterOrCoinsForAnOwnedOne(RewardTypes type, bool owned, int coinsPaid, string visual, string useButton)
    {
        Play.Boot();
        int index = GameManager.instance.GetComponent<MissionControl>().missions.GetCurrentMissionIndex();
        Play.Gui.rewards.rewards[index] = new Rewards(type, 100);
        // Only these two flags are set, matching the two owned rows, HourlyMass and DailyXp.
        Items.hasMass1Boost = Items.hasXp2Boost = owned;
        int coins = Items.coinCountPlayerHas;

        // The panel is set up directly, without a round.
        Play.Gui.SetMissionRewardPanel();

        Assert.Equal(coins + coinsPaid, Items.coinCountPlayerHas);
        Assert.True(Play.Ui(visual).activeSelf);
        // A new booster is owned: its use button shows.
        Assert.True(useButton == null || Play.Ui(useButton).activeSelf);
    }

    [Fact]
    public void Boosters_InUseOrFromAVideoApplyAtTheStartOfAClassicRound()
    {
        GameManager game = Play.Boot();
        BoostControl boosts = BoostControl.instance;
        Items.hasMass1Boost = true;
        Items.hasXpOneShotBoost = true;
        // IsDoubleXPWithBoost is asserted false right after, so the xp2 boost counts as used up
        // with this end time.
        Items.isXp2BoostUsed = true;
        Items.endOfXp2BoostDate = "01/31/2020 10:00:00";
        Assert.False(boosts.IsDoubleXPWithBoost());

        // Using the owned mass booster prints a purchase line, clears the owned flag, hides its
        // use button and turns double mass on.
        string output = Play.Output(() => Host.Call("BoostControl.UseMassBooster", "true"));
        Assert.Contains("Purchase:InGameItem:Mass1UseCount 1", output);
        Assert.False(Items.hasMass1Boost || Play.Ui("mass1use").activeSelf);
        Assert.True(boosts.IsDoubleMassWithBoost());

        // With a booster in use no boost offer is made: the round starts at once.
        Host.Call("GameManager.StartClassicGameWithBoostCheck");
        Assert.Equal(GameState.InGame, game.gameState);
        // Mass 40 and double XP come from the two boosters; the one-shot XP boost is spent by
        // starting the round.
        Assert.Equal(40f, game.myPlayer.bodyMass);
        Assert.True(game.myPlayer.isDoubleXP);
        Assert.False(Items.hasXpOneShotBoost);
    }

    [Fact]
    public void BoostOffer_StartsTheRoundWhenItsTimerRunsOut()
    {
        GameManager game = Play.Boot();
        Host.Call("GameManager.StartClassicGameWithBoostCheck");
        // The round may start at once without the offer panel; the test accepts both paths.
        if (game.myPlayer == null)
        {
            Assert.True(Play.Ui("startClassicWithBoostPanel").activeSelf);
            Play.Frames(120);
            // After 120 frames the timer image is half full, to one decimal, and no player exists
            // yet. A further 120 frames run the timer out and start the round.
            Assert.Equal(0.5f, Play.Gui.startClassicModeTimerImage.fillAmount, 1);
            Assert.Null(game.myPlayer);
            Play.Frames(120);
        }
        // The round has started (a player spawned next to a heavier one may have died already).
        Assert.NotNull(game.myPlayer);
        Assert.False(Play.Ui("startClassicWithBoostPanel").activeSelf);
        // A highest mass below 40, the mass of the boosted round in the test above, shows that no
        // mass boost was applied.
        Assert.True(game.myPlayer.highestMass < 40);
    }
}
