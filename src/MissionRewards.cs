using System;
using System.Collections.Generic;

/// <summary>
/// The reward of each daily mission, by the mission's index.
/// </summary>
[Serializable]
public class MissionRewards
{
    public List<Rewards> rewards = new List<Rewards>
    {
        new Rewards(RewardTypes.Gold, 100),
        new Rewards(RewardTypes.HourlyMass, 0),
        new Rewards(RewardTypes.HourlyXp, 0),
        new Rewards(RewardTypes.DailyMass, 0),
        new Rewards(RewardTypes.DailyXp, 0),
        new Rewards(RewardTypes.Gold, 200)
    };

    public Rewards GetCurrentReward(int missionIndex)
    {
        return rewards[missionIndex];
    }
}
