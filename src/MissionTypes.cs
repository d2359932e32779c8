/// <summary>
/// Seven mission kinds, Null as zero through LeaderboardInGame as six.
/// </summary>
public enum MissionTypes
{
    Null,
    KillEnemy,
    Lifetime,
    Score,
    EatableCount,
    LeaderboardOnFinish,
    LeaderboardInGame
}
