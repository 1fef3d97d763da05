/*
 * Builds a Boo enemy in a new scene and runs it for 95 frames of 0.1 s each. Along the way the
 * player is moved next to Boo, made to face it, then turned away. Each frame prints Boo's
 * position, its material name and the lives left.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public static class Example
{
    public static BooEnemy Build(Vector3 playerPosition)
    {
        // Must come first: every GameObject joins the scene that is active when it is created, and
        // the GameManager from an earlier scene then counts as gone, so a new one with 3 lives is
        // made.
        new Scene();
        var player = new GameObject("Player");
        player.transform.position = playerPosition;
        Singleton<GameManager>.Instance.playerInstance = player;
        var boo = new GameObject("Boo");
        boo.AddComponent<Rigidbody>();
        boo.AddComponent<Renderer>();
        boo.AddComponent<Animator>();
        boo.AddComponent<NavMeshAgent>();
        var enemy = boo.AddComponent<BooEnemy>();
        enemy.sneak = new Material { name = "sneak" };
        enemy.hide = new Material { name = "hide" };
        return enemy;
    }

    static void Main()
    {
        var boo = Build(new Vector3(30, 0, 0));
        var game = Singleton<GameManager>.Instance;
        var player = game.playerInstance.transform;
        // Called by hand, because Frame only calls Update.
        boo.Start();
        for (int frame = 1; frame <= 95; frame++)
        {
            // At frame 20 (2.0 s), the player is placed 10 units along +x from wherever Boo is.
            if (frame == 20) player.position = boo.transform.position + new Vector3(10, 0, 0);
            if (frame == 35) player.forward = (boo.transform.position - player.position).normalized;
            if (frame == 55) player.forward *= -1;
            boo.gameObject.scene.Frame(0.1f);
            Console.WriteLine($"{frame / 10f:F1}s: Boo at {boo.transform.position}, {boo.GetComponent<Renderer>().material.name}, lives {game.lives}");
        }
    }
}
