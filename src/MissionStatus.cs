/// <summary>
/// Five mission status values, None as zero through Error as four.
/// </summary>
public enum MissionStatus
{
    None,
    Completed,
    Available,
    NotConnected,
    Error
}
