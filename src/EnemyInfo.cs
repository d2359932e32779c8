/*
 * A snapshot of the nearest player, filled and read within EnemyController's attack decision.
 */
using UnityEngine;

public class EnemyInfo
{
    public float angle;
    public float distance;
    public Vector2 enemyPosition;
    public bool isApproaching;
    public float scale;
}
