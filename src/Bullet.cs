using UnityEngine;

/// <summary>
/// A dot on the map. Ejected dots are the mass a dead player dropped.
/// </summary>
public class Bullet
{
    public float x;
    public float y;
    public bool isEjected;

    public Bullet(float x, float y, bool isEjected)
    {
        this.x = x;
        this.y = y;
        this.isEjected = isEjected;
    }

    public Vector2 position
    {
        get { return new Vector2(x, y); }
    }
}
