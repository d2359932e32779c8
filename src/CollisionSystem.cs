using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the dots on the map and settles contacts: players eat the dots their circle touches, and
/// when two players touch, the heavier kills the lighter.
/// </summary>
public class CollisionSystem : MonoBehaviour
{
    public static CollisionSystem instance;

    /// <summary>
    /// The map is the square from -mapSize to mapSize on both axes.
    /// </summary>
    public const float mapSize = 50f;
    public const int bulletCount = 500;
    // A normal dot is worth 1, an ejected one this much.
    public const float ejectedMass = 5f;

    public List<Bullet> bullets = new List<Bullet>();

    private void Awake()
    {
        instance = this;
    }

    public void UpdateBullet(List<Player> players)
    {
        while (bullets.Count < bulletCount)
        {
            bullets.Add(new Bullet(Random.Range(-mapSize, mapSize), Random.Range(-mapSize, mapSize), false));
        }

        foreach (Player p in players)
        {
            for (int i = bullets.Count - 1; i >= 0 && !p.isDead; i--)
            {
                Bullet b = bullets[i];
                if ((b.position - p.position).sqrMagnitude < p.scale * p.scale)
                {
                    bullets.RemoveAt(i);
                    p.AddMass(b.isEjected ? ejectedMass : 1f, true);
                    if (p.IsPlayer())
                    {
                        GameManager.instance.xpManager.EatableCount++;
                    }
                }
            }
        }

        for (int i = 0; i < players.Count; i++)
        {
            for (int j = i + 1; j < players.Count; j++)
            {
                Player a = players[i];
                Player b = players[j];
                if (a.isDead || b.isDead || a.bodyMass == b.bodyMass || (a.position - b.position).magnitude >= a.scale + b.scale)
                    continue;

                Player winner = a.bodyMass > b.bodyMass ? a : b;
                (winner == a ? b : a).isDead = true;
                if (winner.IsPlayer())
                {
                    GameManager.instance.xpManager.KillCount++;
                }
            }
        }
    }

    /// <summary>
    /// The dead player's mass drops as ejected dots around the place it died.
    /// </summary>
    public void AddEjectedMass(Player player)
    {
        for (int i = 0; i < (int)(player.bodyMass / ejectedMass); i++)
        {
            Vector2 at = player.position + (Vector2)(Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward) * Vector3.up) * Random.Range(0f, player.scale);
            bullets.Add(new Bullet(at.x, at.y, true));
        }
    }

    public void GetNearObjects(Vector2 position, List<Bullet> nearObjects, float radius)
    {
        foreach (Bullet b in bullets)
        {
            if ((b.position - position).sqrMagnitude < radius * radius)
            {
                nearObjects.Add(b);
            }
        }
    }

    /// <summary>
    /// Whole units from position along direction to the first point off the map or inside another
    /// player; distance when there is none.
    /// </summary>
    public int RayCast(Vector2 position, Vector3 direction, int distance)
    {
        Vector2 step = ((Vector2)direction).normalized;
        for (int i = 1; i < distance; i++)
        {
            Vector2 point = position + step * i;
            if (Mathf.Abs(point.x) > mapSize || Mathf.Abs(point.y) > mapSize)
                return i;
            foreach (Player p in GameManager.instance.allPlayers)
            {
                if (p.position != position && (p.position - point).sqrMagnitude < p.scale * p.scale)
                    return i;
            }
        }
        return distance;
    }
}
