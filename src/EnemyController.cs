/*
 * Steers a computer-controlled player with three decisions, each run only when its own random
 * countdown of a few tenths of a second expires. The first attacks the nearest other player within
 * 10 units, the second escapes obstacles found by ray casts, and the third heads for nearby
 * bullets. The flags onAttack and onEscape set the priority: a committed attack blocks escape and
 * eating, and an escape blocks eating. The escape and eating decisions share the decidedDirection
 * field.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyController : Player
{
    float eatingDecisionTime;
    float escapeDecisionTime;
    float attackDecisionTime;

    bool onEscape;
    bool onEject;
    bool onAttack;
    Vector3 decidedDirection;

    List<Bullet> nearObjects;

    public EnemyController()
    {
        eatingDecisionTime = UnityEngine.Random.Range(0.3f, 0.7f);
        escapeDecisionTime = UnityEngine.Random.Range(0.1f, 0.3f);
        attackDecisionTime = UnityEngine.Random.Range(0.2f, 0.4f);
        nearObjects = new List<Bullet>();
    }

    /// <summary>
    /// The attack decision runs first so that onAttack is current when the other two check it, and
    /// every heading change is made before base.MyUpdate is called.
    /// </summary>
    public override void MyUpdate()
    {
        MakeAttackDecision();
        MakeEscapeDecision();
        MakeEatingDecision();

        base.MyUpdate();
    }

    void MakeAttackDecision()
    {
        // The timer is decremented and tested in one step. With 0.05 s left and a 0.016 s frame it
        // drops to 0.034 and the method returns. At zero or below it is redrawn from 0.2–0.4 s and
        // the decision runs.
        if ((attackDecisionTime -= Time.deltaTime) <= 0f)
        {
            attackDecisionTime = UnityEngine.Random.Range(0.2f, 0.4f);
        }
        else
        {
            return;
        }

        aistate = EnemyAIState.Bos;
        EndShooting();

        onAttack = false;
        // dist shrinks to each closer match, so enemyInfo ends as the nearest other player
        // strictly within 10 units, or null when there is none.
        float dist = 10f;
        EnemyInfo enemyInfo = null;
        foreach (Player p in GameManager.instance.allPlayers)
        {
            if (p.id == id)
                continue;

            Vector2 diff = p.position - position;
            float distance = diff.magnitude;
            if (distance < dist)
            {
                EnemyInfo info = new EnemyInfo();
                info.angle = Vector2.Angle(direction, p.direction);
                info.distance = distance;
                info.enemyPosition = p.position;
                info.scale = p.scale;

                // The approach test steps the other player one unit along its heading. With self
                // at (0,0) and the other at (5,0) heading (-1,0), the stepped point is 4 away,
                // which is under 5, so the other is approaching.
                Vector2 newPos = p.position + (Vector2)p.direction.normalized;
                float tempDist = (newPos - position).magnitude;
                if (distance > tempDist)
                {
                    info.isApproaching = true;
                }

                dist = distance;
                enemyInfo = info;
            }
        }

        Vector3 newDirection = Vector3.zero;

        if (enemyInfo != null)
        {
            // info.angle compares the two headings and runs from 0 to 180 degrees. Near 0 both
            // move alike, and the angle from our heading to the other player then says whether it
            // is ahead (under 45°) or behind (over 135°). Only the behind case starts shooting.
            if (enemyInfo.angle >= 0f && enemyInfo.angle < 30f)
            {
                Vector2 diff = enemyInfo.enemyPosition - position;
                float tempAngle = Vector2.Angle(diff, direction);

                if (tempAngle < 45f)
                {
                    aistate = EnemyAIState.ArkadanTakipEdiyor;
                }
                else if (tempAngle > 135f)
                {
                    aistate = EnemyAIState.ArkadanTakipEdiliyor;
                    StartShooting();
                }
            }
            else if (enemyInfo.angle > 135f)
            {
                if (enemyInfo.isApproaching)
                {
                    aistate = EnemyAIState.KafaKafayaGeliyor;
                    Vector2 diff = enemyInfo.enemyPosition - position;
                    float tempAngle = Vector2.Angle(diff, direction);
                    if (tempAngle < 45f)
                    {
                        // If turning our heading +1° about z brings it nearer the other player,
                        // that player lies on the positive side and the heading turns 45° the
                        // negative way. Otherwise it turns 45° the positive way, so either turn
                        // leads away.
                        float tempAngle2 = Vector2.Angle(UnityEngine.Quaternion.AngleAxis(1f, Vector3.forward) * direction, diff);
                        if (tempAngle2 < tempAngle)
                        {
                            newDirection = UnityEngine.Quaternion.AngleAxis(UnityEngine.Random.Range(-45, -45), Vector3.forward) * direction;
                        }
                        else
                        {
                            newDirection = UnityEngine.Quaternion.AngleAxis(UnityEngine.Random.Range(45, 45), Vector3.forward) * direction;
                        }
                    }
                }
            }
            else if (enemyInfo.angle >= 75f && enemyInfo.angle <= 105f)
            {
                Vector2 diff = enemyInfo.enemyPosition - position;
                float tempAngle = Vector2.Angle(diff, direction);
                // For roughly perpendicular headings, newDirection becomes the current heading.
                // That counts as a decision below, so the enemy keeps its course and fires.
                aistate = EnemyAIState.DikAciIleGeliyor;
                if (tempAngle > 50f)
                {
                    newDirection = direction;
                }
                else
                {
                    newDirection = direction;
                }
            }
            else if (enemyInfo.distance * enemyInfo.distance < enemyInfo.scale * enemyInfo.scale + scale * scale)
            {
            }
        }

        // Committing an attack adds 0.5–1 s to the freshly drawn 0.2–0.4 s timer and starts
        // shooting. It also sets onAttack, which blocks escape and eating until the next attack
        // run clears it.
        if (newDirection != Vector3.zero)
        {
            attackDecisionTime += UnityEngine.Random.Range(0.5f, 1f);
            direction = newDirection.normalized;

            SetPlayerDirection(direction);
            StartShooting();
            onAttack = true;
        }
    }

    public override void ResetForTimeMode()
    {
        isDead = false;
        bodyMass = 20f;
        scale = 0.9f;
        trail.startWidth = 1f;
        trail.time = 0.35f;
        AddMass(0f, false);
    }

    void MakeEscapeDecision()
    {
        if ((escapeDecisionTime -= Time.deltaTime) <= 0f)
        {
            escapeDecisionTime = UnityEngine.Random.Range(0.1f, 0.3f);
        }
        else
        {
            return;
        }

        if (onAttack)
            return;

        // onEscape stays true until an escape run finds nothing, and that keeps the eating
        // decision paused in the meantime.
        onEscape = false;
        decidedDirection = Vector3.zero;

        EscapeCheck();

        if (decidedDirection != Vector3.zero)
        {
            direction = decidedDirection.normalized;
            onEscape = true;
        }
    }

    void MakeEatingDecision()
    {
        if ((eatingDecisionTime -= Time.deltaTime) <= 0f)
        {
            eatingDecisionTime = UnityEngine.Random.Range(0.5f, 1f);
        }
        else
        {
            return;
        }

        // Stops fire left from an earlier decision, but not the fire of a committed attack, which
        // onAttack keeps from being overridden.
        if (!onAttack)
            EndShooting();

        if (onEscape || onAttack)
            return;

        float minDist = 10000;
        float minDistEjectedMass = 10000;
        float minDistNearest = 10000;
        float angleEjectedMass = 180;
        Bullet nearEatMe = null;
        Bullet nearestBullet = null;
        Bullet ejectedMass = null;
        decidedDirection = Vector3.zero;
        nearObjects.Clear();

        CollisionSystem.instance.GetNearObjects(position, nearObjects, 15);

        // One pass makes three picks. nearEatMe is the nearest bullet within 45° of our heading,
        // and nearestBullet is the nearest of all. ejectedMass is an ejected bullet that must be
        // both closer and at a smaller angle than the previous ejected pick.
        foreach (Bullet b in nearObjects)
        {
            Vector2 tempDiff = new Vector2(b.x, b.y) - position;
            float tempAngle = Mathf.Abs(Vector3.Angle(tempDiff, direction));
            float tempDist = tempDiff.magnitude;

            if (tempAngle < 45f && tempDist < minDist)
            {
                minDist = tempDist;
                nearEatMe = b;
            }

            if (tempDist < minDistNearest)
            {
                minDistNearest = tempDist;
                nearestBullet = b;
            }

            if (b.isEjected && tempDist < minDistEjectedMass && tempAngle < angleEjectedMass)
            {
                ejectedMass = b;
                minDistEjectedMass = tempDist;
                angleEjectedMass = tempAngle;
            }
        }

        // Ejected mass comes first, then the nearest bullet ahead, then the nearest bullet
        // anywhere. Shooting starts only if the ejected mass lies within 30°. With no bullets
        // nearby the heading stays as it is.
        if (ejectedMass != null && WillGoEjected(ejectedMass))
        {
            decidedDirection = ejectedMass.position - position;
            if (angleEjectedMass < 30f)
            {
                StartShooting();
            }
        }
        else if (nearEatMe != null)
        {
            decidedDirection = nearEatMe.position - position;
        }
        else if (nearestBullet != null)
        {
            decidedDirection = nearestBullet.position - position;
        }

        if (decidedDirection != Vector3.zero)
        {
            direction = decidedDirection.normalized;
            SetEnemyDirection(decidedDirection);
        }
    }

    bool WillGoEjected(Bullet ejectItem)
    {
        return true;
    }

    void GoToEjectedMass()
    {
    }

    /// <summary>
    /// Each RayCast result is treated as clear distance along its ray, with a smaller value meaning
    /// a nearer obstacle, and decidedDirection stays zero unless something is close. rayLeft uses
    /// -20° and rayRight uses +20°.
    /// </summary>
    void EscapeCheck()
    {
        int rayDist = 15;
        int rayCenter = CollisionSystem.instance.RayCast(position, direction, rayDist);
        int rayLeft = CollisionSystem.instance.RayCast(position, UnityEngine.Quaternion.AngleAxis(-20f, Vector3.forward) * direction, rayDist);
        int rayRight = CollisionSystem.instance.RayCast(position, UnityEngine.Quaternion.AngleAxis(20f, Vector3.forward) * direction, rayDist);

        // When blocked ahead (under 10), the enemy turns toward the clearer side, more sharply the
        // nearer the obstacle on the other side. rayLeft 12 with rayRight 4 gives -(90 - 4) =
        // -86°, and a tie picks a random whole angle from -45 to 44.
        if (rayCenter < rayDist - 5)
        {
            if (rayLeft > rayRight)
            {
                decidedDirection =
                    UnityEngine.Quaternion.AngleAxis(-(90 - rayRight), Vector3.forward) * direction;
            }
            else if (rayLeft < rayRight)
            {
                decidedDirection =
                    UnityEngine.Quaternion.AngleAxis((90 - rayLeft), Vector3.forward) * direction;
            }
            else
            {
                decidedDirection =
                    UnityEngine.Quaternion.AngleAxis(UnityEngine.Random.Range(-45, 45), Vector3.forward) * direction;
            }
        }
        else
        {
            // When clear ahead, it tests rays at ±45° with length 10 and steers off if either
            // reads under 5, by 50 minus the nearer side's value. rayLeft 2 with rayRight 10 gives
            // +48°, and equal values decide nothing.
            rayDist -= 5;
            rayLeft = CollisionSystem.instance.RayCast(position, UnityEngine.Quaternion.AngleAxis(-45f, Vector3.forward) * direction, rayDist);
            rayRight = CollisionSystem.instance.RayCast(position, UnityEngine.Quaternion.AngleAxis(45f, Vector3.forward) * direction, rayDist);

            if (rayLeft < rayDist - 5 || rayRight < rayDist - 5)
            {
                if (rayLeft > rayRight)
                {
                    decidedDirection =
                        UnityEngine.Quaternion.AngleAxis(-(50 - rayRight), Vector3.forward) * direction;
                }
                else if (rayLeft < rayRight)
                {
                    decidedDirection =
                        UnityEngine.Quaternion.AngleAxis((50 - rayLeft), Vector3.forward) * direction;
                }
            }
        }
    }
}
