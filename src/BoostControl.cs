using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boosters. Double mass and double XP come as a one-shot from a video, or as an hourly (1) or
/// daily (2) booster that the player owns and puts in use. In rush mode, extra mass can be given to
/// the next spawn. Also the respawn popup of rush mode.
/// </summary>
public class BoostControl : MonoBehaviour
{
    public static BoostControl instance;

    // The "use" buttons of the owned boosters.
    public GameObject mass1use;
    public GameObject mass2use;
    public GameObject xp1use;
    public GameObject xp2use;

    public GameObject moreMassInGamePopUp;
    public Button respawnButton;

    public bool canUseMoreMass1;
    public bool canUseMoreMass2;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        respawnButton.onClick.AddListener(() =>
        {
            OpenMoreMassInGamePopUp(false);
            GameManager.instance.RespawnOnTimeMode();
        });
        SetMass1Visuals(mass1use);
        SetMass2Visuals(mass2use);
        SetXp1Visuals(xp1use);
        SetXp2Visuals(xp2use);
    }

    public bool IsDoubleMassWithVideo()
    {
        return Items.hasMassOneShotBoost;
    }

    public bool IsDoubleXPWithVideo()
    {
        return Items.hasXpOneShotBoost;
    }

    public bool IsDoubleMassWithBoost()
    {
        return InUse(Items.isMass1BoostUsed, Items.endOfMass1BoostDate) || InUse(Items.isMass2BoostUsed, Items.endOfMass2BoostDate);
    }

    public bool IsDoubleXPWithBoost()
    {
        return InUse(Items.isXp1BoostUsed, Items.endOfXp1BoostDate) || InUse(Items.isXp2BoostUsed, Items.endOfXp2BoostDate);
    }

    private static bool InUse(bool used, string endDate)
    {
        return used && DateTime.Now < HourlyBonus.ParseDate(endDate);
    }

    /// <summary>
    /// With used, the video's one-shot is gone.
    /// </summary>
    public void SetMassOneShot(bool used)
    {
        Items.hasMassOneShotBoost = !used;
    }

    public void SetXpOneShot(bool used)
    {
        Items.hasXpOneShotBoost = !used;
    }

    /// <summary>
    /// An owned booster goes in use for an hour (isOneHour) or a day.
    /// </summary>
    public void UseMassBooster(bool isOneHour)
    {
        if (!(isOneHour ? Items.hasMass1Boost : Items.hasMass2Boost))
            return;
        string end = HourlyBonus.FormatDate(isOneHour ? DateTime.Now.AddHours(1) : DateTime.Now.AddDays(1));
        if (isOneHour)
        {
            Items.hasMass1Boost = false;
            Items.isMass1BoostUsed = true;
            Items.endOfMass1BoostDate = end;
        }
        else
        {
            Items.hasMass2Boost = false;
            Items.isMass2BoostUsed = true;
            Items.endOfMass2BoostDate = end;
        }
        AnalyticLogManager.UseMassBooster(isOneHour);
        SetMass1Visuals(mass1use);
        SetMass2Visuals(mass2use);
    }

    public void UseXpBooster(bool isOneHour)
    {
        if (!(isOneHour ? Items.hasXp1Boost : Items.hasXp2Boost))
            return;
        string end = HourlyBonus.FormatDate(isOneHour ? DateTime.Now.AddHours(1) : DateTime.Now.AddDays(1));
        if (isOneHour)
        {
            Items.hasXp1Boost = false;
            Items.isXp1BoostUsed = true;
            Items.endOfXp1BoostDate = end;
        }
        else
        {
            Items.hasXp2Boost = false;
            Items.isXp2BoostUsed = true;
            Items.endOfXp2BoostDate = end;
        }
        AnalyticLogManager.UseXpBooster(isOneHour);
        SetXp1Visuals(xp1use);
        SetXp2Visuals(xp2use);
    }

    public void OpenMoreMassInGamePopUp(bool open)
    {
        moreMassInGamePopUp.SetActive(open);
    }

    // A booster's use button shows while the player owns it.
    public void SetMass1Visuals(GameObject use)
    {
        use.SetActive(Items.hasMass1Boost);
    }

    public void SetMass2Visuals(GameObject use)
    {
        use.SetActive(Items.hasMass2Boost);
    }

    public void SetXp1Visuals(GameObject use)
    {
        use.SetActive(Items.hasXp1Boost);
    }

    public void SetXp2Visuals(GameObject use)
    {
        use.SetActive(Items.hasXp2Boost);
    }
}
