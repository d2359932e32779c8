/*
 * Sends GameAnalytics design events for gameplay, rewards, panels, purchases, skins, missions and
 * sharing, with one call per tracked action and no state kept between calls. Each method builds an
 * event path from its arguments, using colon-separated parts so related counters group together.
 * Most methods send the value 1, so the event works as a counter; the classic-mode stats send the
 * measured number instead. Start sends one session event when the component starts, and the static
 * methods can be called from anywhere without an instance. The panel methods are instance methods,
 * so callers need a reference to this component.
 */
using UnityEngine;

public class AnalyticLogManager : MonoBehaviour
{
	/// <summary>
	/// Each instance of this component sends SessionCount once, when Unity first runs its Start.
	/// </summary>
	private void Start ()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("SessionCount", 1);
	}
	
	// CLASSIC MODE
	public static void ClassicSurviveTime (int surviveTime)
	{
		// Unlike the counters below, the value is the measurement itself, e.g. a survive time of
		// 95 sends ClassicMode:SurviveTime with 95.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("ClassicMode:SurviveTime", surviveTime);
	}

	public static void ClassicScore (int score)
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("ClassicMode:Score", score);
	}

	public static void ClassicKillCount (int killCount)
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("ClassicMode:KillCount", killCount);
	}

	public static void ClassicModeStartCount ()
	{
		// Counts mode starts even though the event is named StartTime, because the value is always
		// 1.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("ClassicMode:StartTime", 1);
	}

	// RUSH MODE
	public static void RushModeStartCount()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("RushMode:StartTime", 1);
	}

	// HourlyBonus Click
	public static void HourlyBonusClick (bool isUsed)
	{
		// The flag only picks the event name and either branch adds 1, so used clicks and waiting
		// clicks are counted separately.
		if (isUsed)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Rewards:HourlyBonusUsed", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Rewards:HourlyBonusWait", 1);
		}
	}

	// How many times video is requested
	public static void VideoRequestTotal ()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Rewards:VideoRequestTotal", 1);
	}
	
	// Chose coin booster reward option
	public static void VideoForCoin ()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Rewards:VideoForCoin", 1);
	}
	
	// Chose xp booster reward option
	public static void VideoForXPbooster ()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Rewards:VideoForXPbooster", 1);
	}
	
	// Chose mass booster reward option
	public static void VideoForMassBosster ()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Rewards:VideoForMassBosster", 1);
	}
	
	// How many times XP Booster Panel is opened
	public void ShowXpPanel (bool isMainMenu)
	{
		// This is an instance method, unlike most of its neighbours. False means the shop menu, so
		// any caller that is not the main menu is counted under the shop path.
		if (isMainMenu)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:XpPanelMainMenu", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:XpPanelShopMenu", 1);
		}
	}
	
	// How many times Mass Booster Panel is opened
	public void ShowMassPanel (bool isMainMenu)
	{
		if (isMainMenu)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:MassPanelMainMenu", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:MassPanelShopMenu", 1);
		}
	}
	
	// User clicked > buy XP booster for one hour
	public static void BuyXP1 (bool canBuy)
	{
		// When canBuy is false, the attempt is recorded as having too few coins rather than as a
		// purchase. This method only reports; it neither checks nor spends coins.
		if (canBuy)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:XP1buy", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:XP1noCoin", 1);
		}
	}

	public static void BuyXP2 (bool canBuy)
	{
		if (canBuy)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:XP2buy", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:XP2noCoin", 1);
		}
	}
	
	// User clicked > buy mass booster for one hour
	public static void BuyMass1 (bool canBuy)
	{
		if (canBuy)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:Mass1buy", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:Mass1noCoin", 1);
		}
	}
	
	public static void BuyMass2 (bool canBuy)
	{
		if (canBuy)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:Mass2buy", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:Mass2noCoin", 1);
		}
	}
	
	// Usage of Booster
	public static void UseXpBooster (bool isOneHour)
	{
		// When isOneHour is false, the event goes to the Xp2 counter; UseMassBooster splits its
		// events the same way.
		if (isOneHour)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:Xp1UseCount", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:Xp2UseCount", 1);
		}
	}
	
	public static void UseMassBooster (bool isOneHour)
	{
		if (isOneHour)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:Mass1UseCount", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:Mass2UseCount", 1);
		}
	}
	
	// Rush mode inside buy
	public static void UseRushModeMass1 (bool inStartPanel, bool canBuy)
	{
		// The two flags give four event names: inStartPanel picks AtStart or AtGame, and canBuy
		// picks Buy or noCoin, e.g. (false, true) sends RushModeMass1BuyAtGame.
		if (inStartPanel)
		{
			if (canBuy)
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:RushModeMass1BuyAtStart", 1);
			}
			else
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:RushModeMass1noCoinAtStart", 1);
			}
			
		}
		else
		{
			if (canBuy)
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:RushModeMass1BuyAtGame", 1);
			}
			else
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:RushModeMass1noCoinAtGame", 1);
			}
		}
	}
	
	public static void UseRushModeMass2 (bool inStartPanel, bool canBuy)
	{
		if (inStartPanel)
		{
			if (canBuy)
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:RushModeMass2BuyAtStart", 1);
			}
			else
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:RushModeMass2noCoinAtStart", 1);
			}
				
		}
		else
		{
			if (canBuy)
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:RushModeMass2BuyAtGame", 1);
			}
			else
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:RushModeMass2noCoinAtGame", 1);
			}
		}
	}

	// User available coin add icon and coin panel opening
	public void ShowCoinPanel (bool fromShop)
	{
		// When fromShop is false, the opening is counted as coming from the icon.
		if (fromShop )
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:ShowCoinPanelFromShopPanel", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:ShowCoinPanelFromIcon", 1);
		}
	}
	
	// User clicked the pack (Comes from 2 different source Shop and Player Coin Panel)
	public static void InnAppClicked (int packNumber)
	{
		// Only pack numbers 1 to 6 send an event; 0, 7 or a negative number sends nothing.
		if (packNumber == 1)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack1ClickCount", 1);
		}
		else if (packNumber == 2)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack2ClickCount", 1);
		}
		else if (packNumber == 3)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack3ClickCount", 1);
		}
		else if (packNumber == 4)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack4ClickCount", 1);
		}
		else if (packNumber == 5)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack5ClickCount", 1);
		}
		else if (packNumber == 6)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack6ClickCount", 1);
		}
	}
	
	// User clicked to buy the pack
	public static void InnAppBuy (string clickedID)
	{
		// Matches by substring, checking pack1 to pack6 in order, so the first tag found wins: an
		// id containing both pack1 and pack3 counts as pack1, an id with none of them sends
		// nothing, and a null id throws before any event is sent.
		if (clickedID.Contains ("pack1"))
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack1BuyCount", 1);
		}
		else if (clickedID.Contains ("pack2"))
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack2BuyCount", 1);
		}
		else if (clickedID.Contains ("pack3"))
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack3BuyCount", 1);
		}
		else if (clickedID.Contains ("pack4"))
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack4BuyCount", 1);
		}
		else if (clickedID.Contains ("pack5"))
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack5BuyCount", 1);
		}
		else if (clickedID.Contains ("pack6"))
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:CoinWithMoney:Pack6BuyCount", 1);
		}
	}
	
	// How many times skin panel is opened
	public void ShowSkinsPanel (bool fromShop)
	{
		if (fromShop)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:ShowSkinPanelFromShopPanel", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:ShowSkinPanelFromIcon", 1);
		}
	}
	
	// Unlocked skins specific counter
	public static void UnlockPremiumSkin (int id)
	{
		// TOTAL COUNTER
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:TotalUnlockedPremiumSkinCount", 1);
		
		// SPECIFIC COUNTER
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:UnlockedPremiumSkinsIDs:" + id, 1);
	}
	
	/// <summary>
	/// Sends two events per unlock, a running total and a per-id counter, e.g. id 4 adds 1 to
	/// TotalUnlockedVeteranSkinCount and 1 to UnlockedVeteranSkinsIDs:4. UnlockPremiumSkin above
	/// does the same for premium skins.
	/// </summary>
	public static void UnlockVeteranSkin (int id)
	{
		// TOTAL COUNTER
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:TotalUnlockedVeteranSkinCount", 1);

		// SPECIFIC COUNTER
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Purchase:InGameItem:UnlockedVeteranSkinsIDs:" + id, 1);
	}
	
	// Mission
	
	//how many times user view daily mission panel
	public static void ShowDailyMissionPanel (bool isThereMission)
	{
		// When isThereMission is false, the view is counted under the Passive name, meaning the
		// panel was opened with no mission.
		if (isThereMission)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:DailiyMissionPanelActive", 1);
		}
		else
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("PanelShowCount:DailiyMissionPanelPassive", 1);
		}
	}
	
	// Missions
	public static void CompleteMission (int missionIndex)
	{
		// The index becomes the last part of the path, e.g. 3 sends CompletedMissions:3, so each
		// mission gets its own counter.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("CompletedMissions:" + missionIndex, 1);
	}
	
	
	// For Checking entire game is played
	public static void UserLevels (int levelNumber)
	{
		// Sends one event per level number, e.g. 12 sends ReachedLevels:12. Each call sends
		// another event, so reporting the same level twice counts it twice.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("ReachedLevels:" + levelNumber, 1);	
	}
	
	// Track how many times user interract with share
	public static void ShareCount ()
	{
		// Takes no argument and adds 1 for each share interaction.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("ShareCount", 1);	
	}
}
