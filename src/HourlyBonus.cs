using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The hourly coin bonus: available once Items.nextHourlyBonusDate has passed, then again an hour
/// after it is used. Keeps the menu's hourly visuals and remaining-time texts current.
/// </summary>
public class HourlyBonus : MonoBehaviour
{
    /// <summary>
    /// Dates are stored as Items writes them.
    /// </summary>
    public const string dateFormat = "MM/dd/yyyy HH:mm:ss";

    private int shownState = -1;

    public static DateTime ParseDate(string date)
    {
        return DateTime.ParseExact(date, dateFormat, CultureInfo.InvariantCulture);
    }

    public static string FormatDate(DateTime date)
    {
        return date.ToString(dateFormat, CultureInfo.InvariantCulture);
    }

    public bool isAvailable
    {
        get { return DateTime.Now >= ParseDate(Items.nextHourlyBonusDate); }
    }

    public bool isConnected
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    public void BonusUsed()
    {
        Items.lastHourlyBonusDate = FormatDate(DateTime.Now);
        Items.nextHourlyBonusDate = FormatDate(DateTime.Now.AddHours(1));
    }

    private void Update()
    {
        GUImanager gui = GameManager.instance.guiManager;
        // The visuals are set again only when the state changes, so the ready animation is not
        // restarted every frame.
        int state = !isConnected ? 0 : isAvailable ? 1 : 2;
        if (state != shownState)
        {
            shownState = state;
            if (state == 0)
                gui.SetHourlyBonusVisualNoConnection();
            else
                gui.SetHourlyBonusVisual();
        }

        TimeSpan remaining = ParseDate(Items.nextHourlyBonusDate) - DateTime.Now;
        gui.hourlyRemainingTimeText.text = gui.hourlyRemainingTimeTextOnPopUp.text = remaining > TimeSpan.Zero ? remaining.ToString(@"mm\:ss") : "00:00";
    }
}
