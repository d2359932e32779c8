using System;

/// <summary>
/// One line of the rush-mode ranking; sorts heaviest first.
/// </summary>
public class PlayerInfo : IComparable<PlayerInfo>
{
    public string username;
    public int mass;
    public bool isPlayer;

    public PlayerInfo(string username, int mass, bool isPlayer)
    {
        this.username = username;
        this.mass = mass;
        this.isPlayer = isPlayer;
    }

    public int CompareTo(PlayerInfo other)
    {
        return other.mass.CompareTo(mass);
    }
}
