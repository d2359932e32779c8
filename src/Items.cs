/*
 * Persists progress, shop state and settings as static properties, each backed by one PlayerPrefs
 * key with a default that is returned until the key is first written. Integers and strings are
 * stored as they are, and booleans as 1 or 0, so any nonzero stored value reads as true. Every
 * setter except the two notification counters calls PlayerPrefs.Save at once. The coin setter also
 * pushes the stored total into several GUI labels.
 */
using UnityEngine;

public class Items
{
    /// <summary>
    /// The key string is the stored identity, so renaming it makes existing saves read the default
    /// again; the same holds for every property here.
    /// </summary>
    public static int lastSelectedSkinIndex
    {
        get
        {
            return PlayerPrefs.GetInt("lastSelectedSkinIndex", 0);
        }
        set
        {
            PlayerPrefs.SetInt("lastSelectedSkinIndex", value);
            // Save writes all pending PlayerPrefs changes to disk, so each assignment to these
            // properties costs a disk write.
            PlayerPrefs.Save();
        }
    }

    public static int lastSelectedSkinTypeIndex
    {
        get
        {
            return PlayerPrefs.GetInt("lastSelectedSkinTypeIndex", 0);
        }
        set
        {
            PlayerPrefs.SetInt("lastSelectedSkinTypeIndex", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// This value is stored under "lastSelectedSkin" rather than a key matching the property name,
    /// so trace stored data by key, not by property.
    /// </summary>
    public static int lastSelectedSkinID
    {
        get
        {
            return PlayerPrefs.GetInt("lastSelectedSkin", 0);
        }
        set
        {
            PlayerPrefs.SetInt("lastSelectedSkin", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Unlike the other counters, this one defaults to 1, so a fresh save starts at level 1.
    /// </summary>
    public static int currentXpLevel
    {
        get
        {
            return PlayerPrefs.GetInt("currentXpLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("currentXpLevel", value);
            PlayerPrefs.Save();
        }
    }

    public static int currentInterXp
    {
        get
        {
            return PlayerPrefs.GetInt("currentInterXp", 0);
        }
        set
        {
            PlayerPrefs.SetInt("currentInterXp", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Kept as a single string, which a fresh save reads as "0_". Its callers parse it and must
    /// keep the same format when writing it back.
    /// </summary>
    public static string unlockedExperienceSkins
    {
        get
        {
            return PlayerPrefs.GetString("unlockedExperienceSkins", "0_");
        }
        set
        {
            PlayerPrefs.SetString("unlockedExperienceSkins", value);
            PlayerPrefs.Save();
        }
    }

    public static string unlockedPrimativeSkins
    {
        get
        {
            return PlayerPrefs.GetString("unlockedPrimativeSkins", "0_");
        }
        set
        {
            PlayerPrefs.SetString("unlockedPrimativeSkins", value);
            PlayerPrefs.Save();
        }
    }

    public static int coinCountPlayerHas
    {
        get
        {
            // The default applies only while the key has never been written.
            return PlayerPrefs.GetInt("coinCountPlayerHas", 777777777);
        }
        set
        {
            PlayerPrefs.SetInt("coinCountPlayerHas", value);
            PlayerPrefs.Save();
            // In this chained assignment, the value read back from PlayerPrefs flows right to left
            // into seven GUI text fields, so every coin label shows the saved total. It throws if
            // GameManager.instance or its guiManager is null, but by that point the value is
            // already saved.
            GameManager.instance.guiManager.coinCountOnShopPanel.text = GameManager.instance.guiManager.cointCountPlayerHasText.text = GameManager.instance.guiManager.coinCountOnRushModeStar.text = GameManager.instance.guiManager.coinCountOnSkinManagerText.text = GameManager.instance.guiManager.coinCountOnCoinPanelText.text = GameManager.instance.guiManager.coinCountOnXpBoosterText.text = GameManager.instance.guiManager.coinCountOnMassBoosterText.text = PlayerPrefs.GetInt("coinCountPlayerHas", 777777777).ToString();
        }
    }

    public static int watchFreeVideoShowCount
    {
        get
        {
            return PlayerPrefs.GetInt("watchFreeVideoShowCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("watchFreeVideoShowCount", value);
            PlayerPrefs.Save();
        }
    }

    public static int restoreIcloudWarning
    {
        get
        {
            return PlayerPrefs.GetInt("restoreIcloudWarning", 0);
        }
        set
        {
            PlayerPrefs.SetInt("restoreIcloudWarning", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Times are kept as text with a fixed default string. Whoever parses and formats them must
    /// agree on one format.
    /// </summary>
    public static string lastHourlyBonusDate
    {
        get
        {
            return PlayerPrefs.GetString("lastHourlyBonusDate", "08/08/2016 14:02:32");
        }
        set
        {
            PlayerPrefs.SetString("lastHourlyBonusDate", value);
            PlayerPrefs.Save();
        }
    }


    public static string nextHourlyBonusDate
    {
        get
        {
            return PlayerPrefs.GetString("nextHourlyBonusDate", "08/08/2016 15:02:00");
        }
        set
        {
            PlayerPrefs.SetString("nextHourlyBonusDate", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Each has flag and its isUsed flag live under separate keys, so setting one never changes the
    /// other.
    /// </summary>
    public static bool hasXp1Boost
    {
        get
        {
            return PlayerPrefs.GetInt("hasXp1Boost", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("hasXp1Boost", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool isXp1BoostUsed
    {
        get
        {
            return PlayerPrefs.GetInt("isXp1BoostUsed", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("isXp1BoostUsed", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool hasXp2Boost
    {
        get
        {
            return PlayerPrefs.GetInt("hasXp2Boost", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("hasXp2Boost", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool isXp2BoostUsed
    {
        get
        {
            return PlayerPrefs.GetInt("isXp2BoostUsed", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("isXp2BoostUsed", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// The boost end times follow the same text pattern as the hourly bonus keys, each under its
    /// own key with a fixed default.
    /// </summary>
    public static string endOfXp1BoostDate
    {
        get
        {
            return PlayerPrefs.GetString("endOfXp1BoostDate", "08/08/2016 15:02:00");
        }
        set
        {
            PlayerPrefs.SetString("endOfXp1BoostDate", value);
            PlayerPrefs.Save();
        }
    }

    public static string endOfXp2BoostDate
    {
        get
        {
            return PlayerPrefs.GetString("endOfXp2BoostDate", "08/08/2016 15:02:00");
        }
        set
        {
            PlayerPrefs.SetString("endOfXp2BoostDate", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// One-shot boosts have only a has flag, with no used flag and no end time.
    /// </summary>
    public static bool hasXpOneShotBoost
    {
        get
        {
            return PlayerPrefs.GetInt("hasXpOneShotBoost", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("hasXpOneShotBoost", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool hasMass1Boost
    {
        get
        {
            return PlayerPrefs.GetInt("hasMass1Boost", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("hasMass1Boost", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool isMass1BoostUsed
    {
        get
        {
            return PlayerPrefs.GetInt("isMass1BoostUsed", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("isMass1BoostUsed", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool hasMass2Boost
    {
        get
        {
            return PlayerPrefs.GetInt("hasMass2Boost", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("hasMass2Boost", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool isMass2BoostUsed
    {
        get
        {
            return PlayerPrefs.GetInt("isMass2BoostUsed", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("isMass2BoostUsed", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// The mass boost end times mirror the Xp ones, with one text key per boost and a fixed default
    /// string.
    /// </summary>
    public static string endOfMass1BoostDate
    {
        get
        {
            return PlayerPrefs.GetString("endOfMass1BoostDate", "08/08/2016 15:02:00");
        }
        set
        {
            PlayerPrefs.SetString("endOfMass1BoostDate", value);
            PlayerPrefs.Save();
        }
    }

    public static string endOfMass2BoostDate
    {
        get
        {
            return PlayerPrefs.GetString("endOfMass2BoostDate", "08/08/2016 15:02:00");
        }
        set
        {
            PlayerPrefs.SetString("endOfMass2BoostDate", value);
            PlayerPrefs.Save();
        }
    }

    public static bool hasMassOneShotBoost
    {
        get
        {
            return PlayerPrefs.GetInt("hasMassOneShotBoost", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("hasMassOneShotBoost", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// This value is stored under the lowercase key "isnoads".
    /// </summary>
    public static bool IsNoAds
    {
        get
        {
            if (PlayerPrefs.GetInt("isnoads", 0) == 0)
            {
                return false;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt("isnoads", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    //notificaiton consents
    public static bool NotificationPermitionAskedForHour
    {
        get
        {
            if (PlayerPrefs.GetInt("notificationPermitionAskedForHour", 0) == 0)
            {
                return false;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt("notificationPermitionAskedForHour", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    public static bool NotificationPermitionAskedForDay
    {
        get
        {
            if (PlayerPrefs.GetInt("notificationPermitionAskedForDay", 0) == 0)
            {
                return false;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt("notificationPermitionAskedForDay", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// These two setters skip PlayerPrefs.Save, so the new count reaches disk only when a later
    /// Save runs, such as the one in any other setter here.
    /// </summary>
    public static int NoCountForHourlyNotification
    {
        get
        {
            return PlayerPrefs.GetInt("NoCountForHourlyNotification", 0);
        }
        set
        {
            PlayerPrefs.SetInt("NoCountForHourlyNotification", value);
        }
    }
    public static int NoCountForDailyNotification
    {
        get
        {
            return PlayerPrefs.GetInt("NoCountForDailyNotification", 0);
        }
        set
        {
            PlayerPrefs.SetInt("NoCountForDailyNotification", value);
        }
    }

}
