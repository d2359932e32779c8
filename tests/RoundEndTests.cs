/*
 * Tests what the end of a round pays out and the menu bonuses. It sets Items values, lets the
 * round or the calls run, and checks the levels, XP, coins, panels, texts and printed analytics.
 * Items is static state, so each test sets the values it relies on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundEndTests
{
    [Fact]
    public void ClassicRoundEnd_ShowsStatisticsAddsXpAndRaisesTheLevel()
    {
        // XP is cleared before the round starts and set to 95 after, so only the round's own XP is
        // added to 95.
        Items.currentInterXp = 0;
        Player me = Play.StartAlone();
        GameManager game = GameManager.instance;
        Items.currentInterXp = 95;
        game.xpManager.EatableCount = 3;
        game.xpManager.KillCount = 1;
        me.lifeTime = 10f;
        int coins = Items.coinCountPlayerHas;

        me.isDead = true;
        string output = Play.Output(() => Play.Frames(1));

        // 3 dots + 10 for the kill + 10 seconds = 23 XP: 118 of level 1's 100.
        Assert.Equal(2, Items.currentXpLevel);
        Assert.Equal(18, Items.currentInterXp);
        Assert.Equal(new[] { "3", "1", "10" }, new[] { Play.Gui.eatenMass.text, Play.Gui.eatenEnemy.text, Play.Gui.survivalTime.text });
        Assert.True(Play.Ui("statisticsPopUp").activeSelf && Play.Ui("gameOverPanel").activeSelf);
        Assert.True(Play.Ui("popUpxpLevelReached").activeSelf);
        Assert.Equal("2", Play.Gui.reachedXpLevelText.text);
        // Reaching level 2 pays 50 coins.
        Assert.Equal(coins + 50, Items.coinCountPlayerHas);
        Assert.Contains("ClassicMode:KillCount 1", output);
        Assert.Contains("ClassicMode:SurviveTime 10", output);
        Assert.Contains("ReachedLevels:2 1", output);

        // The earned XP pops up, flies to the bar, the bar is refreshed and the label goes.
        Assert.Equal("+ 23 XP", Play.Gui.earnedXpText.text);
        // After 150 frames the label has been scaled to 0.6 and moved to (0, 5, 0), and the bar
        // shows 18 of level 2's 200.
        Play.Frames(150);
        Assert.Equal(new Vector3(0.6f, 0.6f, 0.6f), Play.Gui.earnedXpGo.transform.localScale);
        Assert.Equal(new Vector3(0f, 5f, 0f), Play.Gui.earnedXpGo.transform.position);
        Assert.Equal("18/200", Play.Gui.currentInterXpText.text);
        Assert.Equal("2", Play.Gui.currentXpLevelText.text);
        // 90 more frames hide the label and show the level popup's close button and the coin
        // particles.
        Play.Frames(90);
        Assert.False(Play.Gui.earnedXpGo.activeSelf);
        Assert.True(Play.Ui("closeBtnLevelReached").activeSelf && Play.Gui.coinParticle.isPlaying);
    }

    [Theory]
    [InlineData(4, 500, false, 5, true)]
    [InlineData(6, 30, true, 7, false)]
    [InlineData(99, 100000, false, 100, true)]
    public void Xp_LevelsGiveASkinEveryFifthLevelAndStopAtTheTop(int level, int earned, bool doubleXp, int reached, bool withSkin)
    {
        Play.StartAlone();
        // A distinct active colour lets the progress images be counted by their colour.
        Play.Gui.newSkinProgresActiveColor = Color.yellow;
        Items.currentXpLevel = level;
        // The XP is set so the round's earnings reach exactly level × 100. For level 4 and 500
        // earned, 400 − 500 = −100, and −100 + 500 = 400 reaches level 5. For level 6, 30 doubled
        // gives 540 + 60 = 600 and reaches level 7.
        Items.currentInterXp = level * 100 - earned * (doubleXp ? 2 : 1);
        GameManager.instance.xpManager.EatableCount = earned;

        Host.Call("XpManager.CalculateXPtoAdd", doubleXp.ToString());

        Assert.Equal(reached, Items.currentXpLevel);
        Assert.Equal(withSkin, Play.Gui.earnedSkinImage.gameObject.activeSelf);
        // The skin index is reached / 5 − 1, e.g. _0_ for level 5 and _19_ for level 100.
        Assert.Equal(withSkin, Items.unlockedExperienceSkins.EndsWith("_" + (reached / 5 - 1) + "_"));
        // At level 100, the top, nothing shows of a next skin.
        Assert.Equal(reached < 100, Play.Ui("nextSkinGos").activeSelf);
        // reached % 5 images are active: 0 at levels 5 and 100, and 2 at level 7.
        Assert.Equal(reached % 5, Play.Gui.newSkinProgresImages.Count(i => i.color.Equals(Play.Gui.newSkinProgresActiveColor)));
    }

    [Fact]
    public void HourlyBonus_PaysOnceThenWaitsAnHour()
    {
        GameManager game = Play.Boot();
        Play.Frames(1);
        Assert.True(Play.Ui("hourlyGoReady").activeSelf);
        Assert.True(Play.Ui("hourlyBonusButton").GetComponent<Animation>().isPlaying);
        int coins = Items.coinCountPlayerHas;

        // The first claim pays 25 coins and prints the bonus line; the waiting time then reads
        // 59:5x, just under an hour.
        string output = Play.Output(() => Host.Call("GUImanager.EarnHourlyReward"));
        Play.Frames(1);
        Assert.Equal(coins + 25, Items.coinCountPlayerHas);
        Assert.True(Play.Ui("popUpHourlyBonus").activeSelf);
        Assert.Contains("Rewards:HourlyBonusUsed 1", output);
        Assert.True(Play.Ui("hourlyGoWait").activeSelf && !Play.Ui("hourlyGoReady").activeSelf);
        Assert.False(Play.Ui("hourlyBonusButton").GetComponent<Animation>().isPlaying);
        Assert.StartsWith("59:5", Play.Gui.hourlyRemainingTimeText.text);
        Assert.Equal(Play.Gui.hourlyRemainingTimeText.text, Play.Gui.hourlyRemainingTimeTextOnPopUp.text);

        // A second claim pays nothing and opens the wait popup.
        output = Play.Output(() => Host.Call("GUImanager.EarnHourlyReward"));
        Assert.Equal(coins + 25, Items.coinCountPlayerHas);
        Assert.True(Play.Ui("popUpHourlyBonusWait").activeSelf);
        Assert.Contains("Rewards:HourlyBonusWait 1", output);

        // Without internet, the need-internet state replaces the waiting state.
        Application.internetReachability = NetworkReachability.NotReachable;
        Play.Frames(1);
        Assert.True(Play.Ui("hourlyGoNeedInternet").activeSelf && !Play.Ui("hourlyGoWait").activeSelf);

        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        // A next-bonus time that has already passed makes the bonus available again.
        Items.nextHourlyBonusDate = "01/31/2020 10:00:00";
        Play.Frames(1);
        Assert.True(game.hourlyBonus.isAvailable && Play.Ui("hourlyGoReady").activeSelf);
    }

    [Theory]
    [InlineData("Captain Nemo", "Captain Nemo")]
    [InlineData("   ", null)]
    public void Nickname_IsTheTypedNameOrARandomOne(string typed, string expected)
    {
        GameManager game = Play.Boot();
        Host.Execute("type nickNameInput " + typed);
        Host.Call("GameManager.StartGame");

        if (expected != null)
            Assert.Equal(expected, game.myPlayer.Name);
        else
            Assert.Matches("^[A-Z][a-z]+[0-9]{2}$", game.myPlayer.Name);
    }
}
