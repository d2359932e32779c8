using UnityEngine;

/// <summary>
/// Counts what the local player eats and kills in a round, and turns a finished classic round into
/// XP and levels: a level takes 100 XP times the level, and every fifth level brings an XP skin.
/// </summary>
public class XpManager : MonoBehaviour
{
    public int EatableCount;
    public int KillCount;

    /// <summary>
    /// The highest level; the level-up popup shows skins up to it.
    /// </summary>
    public const int maxXpLevel = 100;

    private void Start()
    {
        PrintXpProgressValues();
    }

    public void ResetValuesForStart()
    {
        EatableCount = 0;
        KillCount = 0;
    }

    public static int XpForNextLevel(int level)
    {
        return level * 100;
    }

    /// <summary>
    /// XP is one per dot eaten, ten per kill and one per second alive, doubled with double XP.
    /// Shows the round's statistics and the earned-XP animation, and a popup for each level reached.
    /// </summary>
    public void CalculateXPtoAdd(bool doubleXp)
    {
        GUImanager gui = GameManager.instance.guiManager;
        int surviveTime = (int)GameManager.instance.myPlayer.lifeTime;
        int xp = (EatableCount + KillCount * 10 + surviveTime) * (doubleXp ? 2 : 1);

        gui.eatenMass.text = EatableCount.ToString();
        gui.eatenEnemy.text = KillCount.ToString();
        gui.survivalTime.text = surviveTime.ToString();
        gui.statisticsPopUp.SetActive(true);
        AnalyticLogManager.ClassicKillCount(KillCount);
        AnalyticLogManager.ClassicSurviveTime(surviveTime);

        Items.currentInterXp += xp;
        while (Items.currentXpLevel < maxXpLevel && Items.currentInterXp >= XpForNextLevel(Items.currentXpLevel))
        {
            Items.currentInterXp -= XpForNextLevel(Items.currentXpLevel);
            Items.currentXpLevel++;
            int level = Items.currentXpLevel;
            if (level % 5 == 0)
            {
                Items.unlockedExperienceSkins += (level / 5 - 1) + "_";
            }
            AnalyticLogManager.UserLevels(level);
            gui.ShowXpLevelReachedPopUp(level, level % 5 == 0);
        }

        StartCoroutine(gui.PlayEarnedXPAnim(xp.ToString()));
    }

    public void PrintXpProgressValues()
    {
        GUImanager gui = GameManager.instance.guiManager;
        int level = Items.currentXpLevel;
        gui.currentXpLevelText.text = level.ToString();
        gui.nextXpLevelText.text = (level + 1).ToString();
        gui.currentInterXpText.text = Items.currentInterXp + "/" + XpForNextLevel(level);
        gui.currentInterXpProgresImage.fillAmount = (float)Items.currentInterXp / XpForNextLevel(level);
    }
}
