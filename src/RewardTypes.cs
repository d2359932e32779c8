/// <summary>
/// Five reward kinds, Gold as zero through DailyXp as four.
/// </summary>
public enum RewardTypes
{
    Gold,
    HourlyMass,
    HourlyXp,
    DailyMass,
    DailyXp
}
