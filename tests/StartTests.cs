/*
 * Tests menu popups and the deneme mover scene. The popup tests call GUImanager methods through
 * Host.Execute and check the named objects, the coin counts and the Items flags they depend on.
 * The deneme test builds its own scene, feeds input commands and checks the mover's angle, its
 * movement, its trails, its scale and the camera.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FreeVideo_OffersTheVideoThreeTimesAndPaysTenCoins()
    {
        Play.Boot();
        Host.Execute("call GUImanager.WatchRewardVideo");
        Assert.True(Play.Ui("popUpWatchFreeVideo").activeSelf && Play.Ui("panelToNoClick").activeSelf);

        Play.Ui("popUpWatchFreeVideo").SetActive(false);
        // With a show count of 3, the free-video popup stays closed.
        Items.watchFreeVideoShowCount = 3;
        Host.Execute("call GUImanager.WatchRewardVideo");
        Assert.False(Play.Ui("popUpWatchFreeVideo").activeSelf);

        int coins = Items.coinCountPlayerHas;
        // Finishing the video pays 10 coins and updates the shop's coin text.
        Host.Execute("call GUImanager.EndOfRewardedVideo");
        Assert.Equal(coins + 10, Items.coinCountPlayerHas);
        Assert.Equal((coins + 10).ToString(), Play.Gui.coinCountOnShopPanel.text);
        Assert.True(Play.Ui("popUpAfterFreeVideo").activeSelf && Play.Gui.coinParticleAfterVideo.isPlaying);
    }

    [Fact]
    public void CoinPanelAndReminders_OpenOnlyWhenTheyShould()
    {
        Play.Boot();
        Host.Execute("call GUImanager.OpenCoinPanelNotEnoughCoin");
        Assert.True(Play.Ui("coinPanel").activeSelf && Play.Ui("notEnoughCoinTitleGO").activeSelf);
        Assert.False(Play.Ui("coinTitleGO").activeSelf);

        // Once permission has been asked, the hourly reminder stays closed.
        Items.NotificationPermitionAskedForHour = true;
        Host.Execute("call GUImanager.OpenReminder true");
        Assert.False(Play.Ui("hourlyNotifPopup").activeSelf);
        // Any nonzero count keeps the daily mission reminder closed; it opens only at 0.
        Items.NoCountForDailyNotification = 1;
        Host.Execute("call GUImanager.OpenReminder false");
        Assert.False(Play.Ui("missionNotifPopUp").activeSelf);
        Items.NoCountForDailyNotification = 0;
        Host.Execute("call GUImanager.OpenReminder false");
        Assert.True(Play.Ui("missionNotifPopUp").activeSelf);
    }

    [Fact]
    public void Deneme_TurnsDashesAndGrows()
    {
        Host.BuildDeneme();
        Scene.Frame();
        deneme mover = (deneme)Object.FindObjectOfType(typeof(deneme));
        Host.Execute("axis Horizontal 1");
        Host.Execute("frames 60");
        // 60 frames at 140 degrees a second to the right give −140 on z.
        Assert.Equal(-140f, mover.transform.eulerAngles.z, 1);
        // The camera follows the mover's x and y at z −10.
        Assert.Equal(new Vector3(mover.transform.position.x, mover.transform.position.y, -10f), Camera.main.transform.position);

        Host.Execute("axis Horizontal 0");
        Host.Execute("mouse down");
        Vector3 before = mover.transform.position;
        Host.Execute("frames 6");
        // The press is read after the frame's move: one step at 5, then five at 10.
        Assert.Equal(5f / 60f + 5f * 10f / 60f, (mover.transform.position - before).magnitude, 3);
        // Both trails use 0.5 while the mouse is held.
        Assert.Equal(0.5f, mover.altKuyruk.time);
        Assert.Equal(0.5f, mover.ustKuyruk.time);

        Host.Execute("key B");
        Host.Execute("frames 1");
        // Key B scales the mover, its trail width and the camera size together within one frame.
        Assert.Equal(1.1f, mover.transform.localScale.x, 3);
        Assert.Equal(1.1f, mover.altKuyruk.startWidth, 3);
        Assert.Equal(5f + 1.15f, mover.tailCam.orthographicSize, 3);

        Host.Execute("mouse up");
        Host.Execute("frames 1");
        // One frame after release, the lower trail's time has moved from 0.5 to 1.056.
        Assert.Equal(1.056f, mover.altKuyruk.time, 3);
    }
}
