using System;
using UnityEngine;

/// <summary>
/// The daily mission: today's one from the list, one completion a day.
/// </summary>
public class MissionControl : MonoBehaviour
{
    public DailyMissions missions = new DailyMissions();

    public MissionTypes currentMissionType;
    public int missionTargetValue;
    public MissionStatus status;

    private const string completedDateKey = "missionCompletedDate";

    private void Start()
    {
        if (PlayerPrefs.GetString(completedDateKey, "") == HourlyBonus.FormatDate(DateTime.Today))
        {
            status = MissionStatus.Completed;
            currentMissionType = MissionTypes.Null;
            return;
        }

        int index = missions.GetCurrentMissionIndex();
        status = MissionStatus.Available;
        currentMissionType = missions.types[index];
        missionTargetValue = missions.targetValues[index];
    }

    /// <summary>
    /// No other mission is given until tomorrow.
    /// </summary>
    public void MissionCompleted()
    {
        PlayerPrefs.SetString(completedDateKey, HourlyBonus.FormatDate(DateTime.Today));
        PlayerPrefs.Save();
        status = MissionStatus.Completed;
        currentMissionType = MissionTypes.Null;
        AnalyticLogManager.CompleteMission(missions.GetCurrentMissionIndex());
    }
}

/// <summary>
/// One mission of each type, with its target: kills, seconds alive, mass, dots eaten, and a rank
/// at the end of a rush round or during a classic one. A new one each day, in turn.
/// </summary>
[Serializable]
public class DailyMissions
{
    public MissionTypes[] types =
    {
        MissionTypes.KillEnemy, MissionTypes.Lifetime, MissionTypes.Score,
        MissionTypes.EatableCount, MissionTypes.LeaderboardOnFinish, MissionTypes.LeaderboardInGame
    };
    public int[] targetValues = { 3, 90, 100, 60, 10, 3 };

    public int GetCurrentMissionIndex()
    {
        return DateTime.Today.DayOfYear % types.Length;
    }
}
