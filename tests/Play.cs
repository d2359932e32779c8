using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start joins it: the scene from example/'s Host, its frames and its taps.
/// </summary>
public static class Play
{
    public static GameManager Boot()
    {
        Host.BuildGame();
        Frames(1);
        return GameManager.instance;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Scene.Frame();
    }

    public static GUImanager Gui { get { return GameManager.instance.guiManager; } }

    public static GameObject Ui(string name)
    {
        return Host.objects[name];
    }

    /// <summary>
    /// What the action prints.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// A classic round with only the local player, at the centre heading up.
    /// </summary>
    public static Player StartAlone()
    {
        GameManager game = Boot();
        Host.Call("GameManager.StartGame");
        game.allPlayers.RemoveAll(p => !p.IsPlayer());
        Player me = game.myPlayer;
        me.position = Vector2.zero;
        me.SetPlayerDirection(Vector3.up);
        // The map keeps its full count of dots, all far away, so no new dot lands near the player.
        CollisionSystem.instance.bullets.Clear();
        for (int i = 0; i < CollisionSystem.bulletCount; i++)
            CollisionSystem.instance.bullets.Add(new Bullet(40f, 40f, false));
        return me;
    }

    /// <summary>
    /// A computer player with an object and a trail, as GameManager spawns one.
    /// </summary>
    public static EnemyController Enemy(float mass, float scale, Vector2 position)
    {
        GameObject go = new GameObject("enemy");
        EnemyController enemy = new EnemyController { bodyMass = mass, scale = scale, position = position, go = go };
        enemy.trail = go.AddComponent<TrailRenderer>();
        GameManager.instance.allPlayers.Add(enemy);
        return enemy;
    }
}
