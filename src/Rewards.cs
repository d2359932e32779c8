using System;

/// <summary>
/// A mission reward: gold (value coins) or a booster.
/// </summary>
[Serializable]
public class Rewards
{
    public RewardTypes rewardType;
    public int value;

    public Rewards(RewardTypes rewardType, int value)
    {
        this.rewardType = rewardType;
        this.value = value;
    }
}
