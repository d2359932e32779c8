/*
 * Drives the game's Unity UI: it switches between the menu and in-game screens, shows and hides
 * the reward pop-ups, animates XP gains and fills the rush-mode results board. Most public methods
 * are called from GameManager or from UI buttons, and several of them add coins to the static
 * Items.coinCountPlayerHas while showing a reward. panelToNoClick is turned on together with most
 * pop-ups to block input behind them. Skin, XP and hourly bonus state is read through the
 * GameManager.instance singleton. Start puts every pop-up in its hidden state and opens the main
 * menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUImanager : MonoBehaviour
{

    public GameObject InGameUI;
    public GameObject MainMenuUI;

    public Text currentInterXpText;
    public Text nextXpLevelText;
    public Text currentXpLevelText;
    public Text earnedXpText;
    public Image currentInterXpProgresImage;
    public GameObject earnedXpGo;



    /// <summary>
    /// Parts of the level-up pop-up, filled in by ShowXpLevelReachedPopUp before it is shown.
    /// </summary>
    public GameObject popUpxpLevelReached;
    public Text reachedXpLevelText;
    public Text nextXPSkinText;
    public Text rewordForNewXpLevelText;

    public Image newxtXpSkinImage;

    /// <summary>
    /// Needs at least five entries, because ShowXpLevelReachedPopUp colors indexes 0 to 4, one pip
    /// per level inside the current block of five levels.
    /// </summary>
    public List<Image> newSkinProgresImages;
    public Color newSkinProgresPassiveColor;
    public Color newSkinProgresActiveColor;



    public GameObject nextSkinGos;
    public GameObject xpLevelStarImage;

    public GameObject closeBtnLevelReached;
    public Image earnedSkinImage;

  public Text cointCountPlayerHasText;
    public Text coinCountOnSkinManagerText;
    public Text coinCountOnCoinPanelText;
    public Text coinCountOnXpBoosterText;
    public Text coinCountOnMassBoosterText;
    public Text coinCountOnRushModeStar;
    public Text coinCountOnShopPanel;


    public ParticleSystem coinParticle;

    /// <summary>
    /// Full-screen input blocker that the reward pop-ups turn on; within this class only
    /// CloseAllPopUps turns it off again.
    /// </summary>
    public GameObject panelToNoClick;
    public GameObject popUpWatchFreeVideo;
    public GameObject popUpAfterFreeVideo;
    public ParticleSystem coinParticleAfterVideo;

    public GameObject popUpHourlyBonus;
    public GameObject hourlyGoReady;
    public GameObject hourlyGoWait;
    public GameObject popUpHourlyBonusWait;
    public GameObject hourlyGoNeedInternet;
    public ParticleSystem coinParticleHourly;
    public Text hourlyRemainingTimeText;
    public Text hourlyRemainingTimeTextOnPopUp;

    public GameObject coinPanel;
    public GameObject coinTitleGO;
    public GameObject notEnoughCoinTitleGO;

    public Text yourScore;
    public Text eatenMass;
    public Text eatenEnemy;
    public Text survivalTime;
    public GameObject statisticsPopUp;

    public Text timeText;
    public Text scoreTextInTimeMode;
    public Text scoreTextInClassicMode;


    public GameObject uiInClassicMode;
    public GameObject uiInTimeMode;
    public Text rankTxtOnEndOfRushMode;

    public GameObject missionRewardPanel;
    public MissionRewards rewards;
    public Text rewardText;

    public GameObject rewardVisualMass1;
    public GameObject rewardVisualMass2;
    public GameObject rewardVisualXP1;
    public GameObject rewardVisualXP2;
    public GameObject rewardVisualGold;


    public GameObject restoreBtn1;
    public GameObject restoreBtn2;

    /// <summary>
    /// Classic-mode boost offer; GameManager drains startClassicModeTimerImage over four seconds
    /// while this panel is open.
    /// </summary>
    public GameObject startClassicWithBoostPanel;
    public Image startClassicModeTimerImage;

    public GameObject rushModePanel;
    public GameObject rushModeEndPanel;
    public Text top10UserNames;
    public Text playerOrderText;

    public GameObject hourlyNotifPopup;
    public GameObject missionNotifPopUp;
    // Use this for initialization
    void Start()
    {
        restoreBtn1.SetActive(false);
        restoreBtn2.SetActive(false);
        statisticsPopUp.SetActive(false);
        // true opens the main menu and hides the in-game UI.
        SetMenuUI(true);
        earnedXpGo.SetActive(false);
        CloseAllPopUps();
        // If coinCountPlayerHas is a property, this self-assignment runs its setter once at start
        // with the unchanged value.
        Items.coinCountPlayerHas = Items.coinCountPlayerHas;
    }

    /// <summary>
    /// Parameterless overload that UI events can call; it passes false, so it switches to the
    /// in-game UI, not to the menu.
    /// </summary>
    public void SetMenuUI()
    {
        SetMenuUI(false);
    }

    /// <summary>
    /// Exactly one of InGameUI and MainMenuUI ends up active: true shows the menu and false shows
    /// gameplay. withVideo has no effect here.
    /// </summary>
    public void SetMenuUI(bool isOpen, bool withVideo = false)
    {
        if (isOpen)
        {
            InGameUI.SetActive(false);
            MainMenuUI.SetActive(true);
        }
        else
        {
            InGameUI.SetActive(true);
            MainMenuUI.SetActive(false);
        }
    }


    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine. Timeline: a 0.4 s pop-in, then a 1 s
    /// hold, then a 1 s flight while the label shrinks to 0.6. At 2.2 s XpManager refreshes the
    /// progress display, and at 3.7 s the label hides.
    /// </summary>
    public IEnumerator PlayEarnedXPAnim(string earnedXP)
    {

        // Scale and position are reset on each run, so a repeated call starts again from the
        // center instead of from where the last animation stopped.
        earnedXpGo.transform.localScale = Vector3.zero;
        earnedXpGo.transform.localPosition = Vector3.zero;
        earnedXpText.text = "+ " + earnedXP + " XP";
        earnedXpGo.SetActive(true);
        iTween.ScaleTo(earnedXpGo, Vector3.one, .4f);

        yield return new WaitForSeconds(1f);
        // Targets a point 3 world units below the parent of the next-level label, so the label
        // appears to fly into the XP bar.
        iTween.MoveTo(earnedXpGo, nextXpLevelText.transform.parent.position + new Vector3(0f, -3f, 0f), 1f);
        iTween.ScaleTo(earnedXpGo, new Vector3(.6f, .6f, .6f), 1f);

        yield return new WaitForSeconds(1.2f);
        GameManager.instance.xpManager.PrintXpProgressValues();


        yield return new WaitForSeconds(1.5f);
        earnedXpGo.SetActive(false);

    }


    /// <summary>
    /// Every call adds 50 coins, so it should run once per level reached. Levels come in blocks of
    /// five, and one XP skin belongs to each block. Example: reachedXpLevel 7 gives a next skin
    /// level of 10, two active pips and next-skin sprite index 1. At level 10 with withNewSkin, the
    /// earned skin uses index 1 and the next skin uses index 2.
    /// </summary>
    public void ShowXpLevelReachedPopUp(int reachedXpLevel, bool withNewSkin)
    {
        panelToNoClick.SetActive(true);
        xpLevelStarImage.SetActive(!withNewSkin);
        earnedSkinImage.gameObject.SetActive(withNewSkin);
        reachedXpLevelText.text = reachedXpLevel.ToString();
        rewordForNewXpLevelText.text = "50";
        Items.coinCountPlayerHas += 50;



        // Rounds up to the next multiple of five that lies strictly above the level: 7 gives 10,
        // and 10 gives 15.
        nextXPSkinText.text = (((reachedXpLevel / 5) + 1) * 5).ToString();

        int activePips = reachedXpLevel % 5;
        for (int i = 0; i < 5; i++)
        {
            if (i < activePips)
            {
                newSkinProgresImages[i].color = newSkinProgresActiveColor;
            }
            else
            {
                newSkinProgresImages[i].color = newSkinProgresPassiveColor;
            }
        }


        // Needs xpSkinSprites and xpSkinPrefabs to have an entry at reachedXpLevel / 5; the color
        // comes from the prefab's SpriteRenderer so the UI image matches the in-game skin.
        newxtXpSkinImage.sprite = GameManager.instance.skinManager.xpSkinSprites[(reachedXpLevel / 5)];
        newxtXpSkinImage.color = GameManager.instance.skinManager.xpSkinPrefabs[reachedXpLevel / 5].GetComponent<SpriteRenderer>().color;





        if (withNewSkin)
        {

            // The skin just earned is the one from the previous block, which is why one is
            // subtracted from the index; this only runs when withNewSkin is true.
            earnedSkinImage.sprite = GameManager.instance.skinManager.xpSkinSprites[(reachedXpLevel / 5) - 1];
            earnedSkinImage.color = GameManager.instance.skinManager.xpSkinPrefabs[(reachedXpLevel / 5) - 1].GetComponent<SpriteRenderer>().color;
        }


        //set next skin to max
        if (reachedXpLevel >= XpManager.maxXpLevel)
        {
            // At or above XpManager.maxXpLevel the next-skin preview is hidden. It is never
            // reactivated in this class.
            nextSkinGos.SetActive(false);
        }

        //params all set , let show 
        closeBtnLevelReached.SetActive(false);
        // The close button stays hidden until PlayCoinParticle runs one second later, so the
        // pop-up cannot be dismissed before the coin effect starts.
        popUpxpLevelReached.SetActive(true);
        Invoke("PlayCoinParticle", 1f);
    }


    /// <summary>
    /// Hides the blocker together with every reward pop-up and leaves the other panels alone.
    /// </summary>
    private void CloseAllPopUps()
    {
        panelToNoClick.SetActive(false);
        popUpxpLevelReached.SetActive(false);

        popUpAfterFreeVideo.SetActive(false);
        popUpWatchFreeVideo.SetActive(false);

        popUpHourlyBonus.SetActive(false);
        popUpHourlyBonusWait.SetActive(false);
    }


    /// <summary>
    /// Invoked by name from ShowXpLevelReachedPopUp, so renaming it breaks that Invoke call without
    /// a compile error.
    /// </summary>
    private void PlayCoinParticle()
    {
        coinParticle.Play();
        closeBtnLevelReached.SetActive(true);
    }


    public void WatchRewardVideo()
    {

        // The offer pop-up only appears while watchFreeVideoShowCount is below 3; from 3 on, this
        // method only writes a log line.
        if (Items.watchFreeVideoShowCount < 3)
        {
            popUpWatchFreeVideo.gameObject.SetActive(true);
            panelToNoClick.SetActive(true);
        }
        else
        {
            Debug.Log("video gösterimi başlat");
        }


    }

    /// <summary>
    /// Grants 10 coins each time it runs and opens the thank-you pop-up behind the input blocker.
    /// </summary>
    public void EndOfRewardedVideo()
    {
        panelToNoClick.SetActive(true);
        popUpAfterFreeVideo.SetActive(true);
        coinParticleAfterVideo.Play();
        Items.coinCountPlayerHas += 10;
    }


    /// <summary>
    /// The blocker goes up in both branches, so one of the two pop-ups has to be closed to clear
    /// it. When the bonus is available, 25 coins are added and BonusUsed is called so the next
    /// check reports it as used. The result is logged for analytics in both cases.
    /// </summary>
    public void EarnHourlyReward()
    {
        panelToNoClick.SetActive(true);
        if (GameManager.instance.hourlyBonus.isAvailable)
        {
            popUpHourlyBonus.SetActive(true);
            coinParticleHourly.Play();
            Items.coinCountPlayerHas += 25;
            GameManager.instance.hourlyBonus.BonusUsed();
            AnalyticLogManager.HourlyBonusClick(true);
        }
        else
        {
            popUpHourlyBonusWait.SetActive(true);
            AnalyticLogManager.HourlyBonusClick(false);
        }
    }


    /// <summary>
    /// Exactly one of the ready, wait and need-internet objects ends active. Connection is checked
    /// first, so an offline state wins over availability. The parent's Animation plays only in the
    /// ready state.
    /// </summary>
    public void SetHourlyBonusVisual()
    {
        if (!GameManager.instance.hourlyBonus.isConnected)
        {
            hourlyGoReady.SetActive(false);
            hourlyGoWait.SetActive(false);
            hourlyGoNeedInternet.SetActive(true);
            hourlyGoReady.transform.parent.GetComponent<Animation>().Stop();
            return;
        }

        if (GameManager.instance.hourlyBonus.isAvailable)
        {
            hourlyGoReady.SetActive(true);
            hourlyGoWait.SetActive(false);
            hourlyGoNeedInternet.SetActive(false);
            hourlyGoReady.transform.parent.GetComponent<Animation>().Play();
        }
        else
        {
            hourlyGoReady.SetActive(false);
            hourlyGoWait.SetActive(true);
            hourlyGoNeedInternet.SetActive(false);
            hourlyGoReady.transform.parent.GetComponent<Animation>().Stop();
        }

    }

    /// <summary>
    /// Same result as the offline branch of SetHourlyBonusVisual, without reading HourlyBonus.
    /// </summary>
    public void SetHourlyBonusVisualNoConnection()
    {
        hourlyGoReady.SetActive(false);
        hourlyGoWait.SetActive(false);
        hourlyGoNeedInternet.SetActive(true);
        hourlyGoReady.transform.parent.GetComponent<Animation>().Stop();
    }

    /// <summary>
    /// Reuses the coin panel with the "not enough coins" title in place of the normal one.
    /// </summary>
    public void OpenCoinPanelNotEnoughCoin()
    {
        notEnoughCoinTitleGO.SetActive(true);
        coinTitleGO.SetActive(false);
        coinPanel.SetActive(true);
    }



    public void CloseRushModeStart()
    {

        rushModePanel.SetActive(false);
    }

    /// <summary>
    /// Body mass is truncated to int for ranking, and the order comes from PlayerInfo's own
    /// comparison used by Sort. The first ten entries are written one per line. The player's rank
    /// is the 1-based list position of the entry marked as the player. If no entry has that mark,
    /// playerOrderText keeps its previous text.
    /// </summary>
    public void SetRushModeEndPanel(List<Player> allPlayers)
    {

        List<PlayerInfo> sortedPlayers = new List<PlayerInfo>();
        for (int i = 0; i < allPlayers.Count; i++)
        {
            Player player = allPlayers[i];
            PlayerInfo newPlayerInfo = new PlayerInfo(player.Name, (int)player.bodyMass , player.IsPlayer());
            sortedPlayers.Add(newPlayerInfo);
        }

        sortedPlayers.Sort();
        top10UserNames.text = string.Empty;
        for (int i = 0; i < sortedPlayers.Count; i++)
        {

            PlayerInfo p = sortedPlayers[i];
            if (i < 10)
            {

                top10UserNames.text += p.username + "\n";
            }

            if (p.isPlayer)
            {
                playerOrderText.text = "You ranked: " + (i + 1).ToString();
            }
        }
        rushModeEndPanel.SetActive(true);
    }



    /// <summary>
    /// Grants the reward before showing the panel, so rewardText and the visible icon are set
    /// before the panel opens.
    /// </summary>
    public void SetMissionRewardPanel()
    {

        GiveReward();
        missionRewardPanel.SetActive(true);

    }

    /// <summary>
    /// The reward is chosen by the current mission index from the MissionControl on this same
    /// GameObject. A booster reward the player already owns turns into gold instead: 100 for the
    /// hourly boosters and 500 for the daily ones. Reward types not listed change nothing.
    /// </summary>
    private void GiveReward()
    {

        Rewards reward = rewards.GetCurrentReward(GetComponent<MissionControl>().missions.GetCurrentMissionIndex());
        switch (reward.rewardType)
        {
            case RewardTypes.Gold:
                rewardText.text = "got " + reward.value + " golds";
                Items.coinCountPlayerHas += reward.value;
                ShowRewardVisual(rewardVisualGold);
                break;
            case RewardTypes.HourlyMass:
                if (!Items.hasMass1Boost)
                {
                    rewardText.text = "got hourly mass booster";
                    Items.hasMass1Boost = true;
                    ShowRewardVisual(rewardVisualMass1);
                    // Refreshes the booster UI with its current use state right after the booster
                    // is granted.
                    BoostControl.instance.SetMass1Visuals(BoostControl.instance.mass1use);
                }
                else
                {
                    rewardText.text = "got " + 100 + " golds";
                    Items.coinCountPlayerHas += 100;
                    ShowRewardVisual(rewardVisualGold);
                }

                break;
            case RewardTypes.HourlyXp:
                if (!Items.hasXp1Boost)
                {
                    rewardText.text = "got hourly xp booster";
                    Items.hasXp1Boost = true;
                    ShowRewardVisual(rewardVisualXP1);
                    BoostControl.instance.SetXp1Visuals(BoostControl.instance.xp1use);
                }
                else
                {
                    rewardText.text = "got " + 100 + " golds";
                    Items.coinCountPlayerHas += 100;
                    ShowRewardVisual(rewardVisualGold);
                }

                break;
            case RewardTypes.DailyMass:
                if (!Items.hasMass2Boost)
                {
                    rewardText.text = "got daily mass booster";
                    Items.hasMass2Boost = true;
                    ShowRewardVisual(rewardVisualMass2);
                    BoostControl.instance.SetMass2Visuals(BoostControl.instance.mass2use);

                }
                else
                {
                    rewardText.text = "got " + 500 + " golds";
                    Items.coinCountPlayerHas += 500;
                    ShowRewardVisual(rewardVisualGold);
                }

                break;
            case RewardTypes.DailyXp:
                if (!Items.hasXp2Boost)
                {
                    rewardText.text = "got daily xp booster";
                    Items.hasXp2Boost = true;
                    ShowRewardVisual(rewardVisualXP2);
                    BoostControl.instance.SetXp2Visuals(BoostControl.instance.xp2use);
                }
                else
                {
                    rewardText.text = "got " + 500 + " golds";
                    Items.coinCountPlayerHas += 500;
                    ShowRewardVisual(rewardVisualGold);
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Hides all five reward icons first so that only the one passed in stays visible; activeVisual
    /// is expected to be one of them.
    /// </summary>
    private void ShowRewardVisual(GameObject activeVisual)
    {
        rewardVisualMass1.SetActive(false);
        rewardVisualMass2.SetActive(false);
        rewardVisualXP1.SetActive(false);
        rewardVisualXP2.SetActive(false);
        rewardVisualGold.SetActive(false);
        activeVisual.SetActive(true);
    }


    /// <summary>
    /// A prompt only opens if permission has not been asked for that interval yet and its "no"
    /// count is still below 1, so a single refusal stops it for good.
    /// </summary>
    public void OpenReminder(bool isHourly)
    {
        if (isHourly)
        {
            if (!Items.NotificationPermitionAskedForHour && Items.NoCountForHourlyNotification < 1)
            {
                hourlyNotifPopup.SetActive(true);
            }
        }
        else
        {
            if (!Items.NotificationPermitionAskedForDay && Items.NoCountForDailyNotification < 1)
            {
                missionNotifPopUp.SetActive(true);
            }
        }
    }
}
