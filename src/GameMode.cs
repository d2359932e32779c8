/// <summary>
/// Two game modes, Standart as zero and Time as one.
/// </summary>
public enum GameMode
{
    Standart,
    Time
}
