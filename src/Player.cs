using UnityEngine;

/// <summary>
/// A swimmer on the map, the local player or a computer one. GameManager starts it with MyStart,
/// moves it with MyUpdate each frame and puts go where position is. It grows by eating dots.
/// </summary>
public class Player
{
    public string Name;
    public int id;
    public Vector2 position;
    public Vector3 direction;
    public float scale;
    public float bodyMass;
    public int highestMass;
    public float lifeTime;
    public bool isDead;
    public bool isDoubleXP;
    public Color skinColor;
    public GameObject go;
    public TrailRenderer trail;
    public EnemyAIState aistate = EnemyAIState.Bos;

    // As deneme: move speed 5, attack (dash) speed 10.
    private float moveSpeed = 5f;
    private float attackSpeed = 10f;
    private bool isShooting;

    /// <summary>
    /// The z angle that turns a sprite facing up toward direction.
    /// </summary>
    public float ForwardAngle
    {
        get { return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f; }
    }

    /// <summary>
    /// A random place and heading on the map, mass 20 and scale 0.9.
    /// </summary>
    public void MyStart()
    {
        float size = CollisionSystem.mapSize;
        position = new Vector2(Random.Range(-size, size), Random.Range(-size, size));
        SetPlayerDirection(Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward) * Vector3.up);
        isDead = false;
        lifeTime = 0f;
        bodyMass = 20f;
        highestMass = 20;
        scale = 0.9f;
    }

    public virtual void MyUpdate()
    {
        lifeTime += Time.deltaTime;
        position += (Vector2)direction.normalized * ((isShooting ? attackSpeed : moveSpeed) * Time.deltaTime);
        float size = CollisionSystem.mapSize;
        position = new Vector2(Mathf.Clamp(position.x, -size, size), Mathf.Clamp(position.y, -size, size));
    }

    public virtual void ResetForTimeMode()
    {
        isDead = false;
        AddMass(0f, true);
    }

    public virtual bool IsPlayer()
    {
        return false;
    }

    /// <summary>
    /// With grow, the size (circle radius scale, 0.9 at mass 20) and the trail follow the mass, as
    /// its cube root, so that the heaviest never fills the map.
    /// </summary>
    public void AddMass(float mass, bool grow)
    {
        bodyMass += mass;
        highestMass = Mathf.Max(highestMass, (int)bodyMass);
        if (grow)
        {
            scale = 0.9f * Mathf.Pow(bodyMass / 20f, 1f / 3f);
            trail.startWidth = scale / 0.9f;
            trail.time = 0.35f * scale / 0.9f;
        }
    }

    public void SetDoubleMass()
    {
        AddMass(bodyMass, true);
    }

    public void SetDoubleXP()
    {
        isDoubleXP = true;
    }

    public void SetMoreMass(int mass)
    {
        AddMass(mass, true);
    }

    public void StartShooting()
    {
        isShooting = true;
    }

    public void EndShooting()
    {
        isShooting = false;
    }

    public void SetPlayerDirection(Vector3 newDirection)
    {
        direction = newDirection.normalized;
    }

    public void SetEnemyDirection(Vector3 newDirection)
    {
        SetPlayerDirection(newDirection);
    }
}
