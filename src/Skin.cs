using UnityEngine;

/// <summary>
/// A skin for a spawned player: its prefab and its colour.
/// </summary>
public class Skin
{
    public GameObject go;
    public Color color;

    public Skin(GameObject go, Color color)
    {
        this.go = go;
        this.color = color;
    }
}
