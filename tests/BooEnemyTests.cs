/*
 * xUnit tests for BooEnemy. Each test builds a fresh scene through Example.Build, so GameManager
 * and its lives reset for every test. Each sets distThreshold, calls Start by hand, then steps
 * Scene.active in 0.1 s frames with Run. They check target, currentState, the agent, the
 * renderer's material and the console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BooEnemyTests
{
    static Transform Player => Singleton<GameManager>.Instance.playerInstance.transform;

    static BooEnemy Started(float playerX, float distThreshold = 0)
    {
        var boo = Example.Build(new Vector3(playerX, 0, 0));
        boo.distThreshold = distThreshold;
        boo.Start();
        return boo;
    }

    static void Run(int frames)
    {
        while (frames-- > 0) Scene.active.Frame(0.1f);
    }

    [Fact]
    public void StartFallsBackTo2AndHeadsToARandomPoint()
    {
        var boo = Started(100);
        // A threshold of 0 is expected to become 2, while 3 is kept.
        Assert.Equal(2f, boo.distThreshold);
        // Boo starts at the origin, so the agent's straight-line distance equals the target's
        // distance from the origin.
        Assert.Equal(boo.target.position.magnitude, boo.agent.remainingDistance, 4);
        Assert.Equal(3f, Started(100, 3).distThreshold);
    }

    [Fact]
    public void WanderPicksANewPointOnlyWithinThreshold()
    {
        var boo = Started(100);
        var first = boo.target;
        var point = boo.target = new GameObject("Point").transform;
        boo.agent.SetDestination(point.position = new Vector3(0, 0, -10));
        // One frame moves Boo only 0.35 of the 10 units, which is still outside the threshold of
        // 2, so the target must stay the same.
        Run(1);
        Assert.Same(point, boo.target);
        boo.transform.position = new Vector3(0, 0, -9);
        // Now Boo is 1 unit from the point, within 2, and the target must be the first transform
        // again.
        Run(1);
        Assert.Same(first, boo.target);
    }

    [Fact]
    public void ChasesThePlayerWithin15()
    {
        var boo = Started(10);
        // Boo travels at most 0.35 per frame, so after 10 frames it is at most 3.5 along x toward
        // the player at x=10.
        Run(10);
        Assert.Same(Player, boo.target);
        Assert.Equal(BooEnemy.BearState.Chasing, boo.currentState);
        Assert.Equal(1f, boo.transform.forward.x, 4);
        Assert.InRange(boo.transform.position.x, 3.1f, 3.5f);
    }

    [Fact]
    public void AttackTakesOneLifeASecond()
    {
        Started(0.2f);
        // 9 frames is 0.9 s, by which one life must be gone; 15 frames is 1.5 s, by which a second
        // must be gone.
        Run(9);
        Assert.Equal(2, Singleton<GameManager>.Instance.lives);
        Run(6);
        Assert.Equal(1, Singleton<GameManager>.Instance.lives);
    }

    [Fact]
    public void FreezesOnlyWhileWatched()
    {
        var boo = Started(10);
        // The player at x=10 faces -x, toward Boo at the origin.
        Player.forward = new Vector3(-1, 0, 0);
        Run(5);
        var frozenAt = boo.transform.position;
        // The position reached at 0.5 s must not change over the next 0.5 s.
        Run(5);
        Assert.Equal(BooEnemy.BearState.Stunned, boo.currentState);
        Assert.False(boo.agent.enabled);
        Assert.Equal("hide", boo.GetComponent<Renderer>().material.name);
        Assert.Equal(frozenAt, boo.transform.position);
        // Facing +x turns the player away from Boo.
        Player.forward = new Vector3(1, 0, 0);
        Run(2);
        Assert.Equal("sneak", boo.GetComponent<Renderer>().material.name);
        Assert.True(boo.transform.position.x > frozenAt.x);
    }

    [Fact]
    public void WornDownItNeitherMovesNorChangesState()
    {
        var boo = Started(100);
        // With health below 1, Boo must stay put and keep wandering even with the player on top of
        // it.
        boo.health = 0.5f;
        Run(20);
        var restingAt = boo.transform.position;
        Player.position = restingAt;
        Run(10);
        Assert.Equal(restingAt, boo.transform.position);
        Assert.Equal(BooEnemy.BearState.Wandering, boo.currentState);
    }

    [Fact]
    public void RandomTransformIsOnItsPlaneWithin5()
    {
        var boo = Example.Build(default);
        boo.transform.position = new Vector3(3, 1, 2);
        for (int i = 0; i < 100; i++)
        {
            var point = boo.GetRandomTransformAround().position;
            // The test expects every point to keep Boo's height and lie within 5 units of it.
            Assert.Equal(1f, point.y);
            Assert.InRange((point - boo.transform.position).magnitude, 0f, 5f);
        }
    }

    [Fact]
    public void LogsStateAndPlayerDistanceEachFrame()
    {
        var boo = Started(100);
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Run(1);
        Console.SetOut(console);
        // The player is at x=100 and Boo at the origin, so the logged distance is 100.
        Assert.Equal("Rabbit is Wandering\nplayer distance is 100\n", log.ToString());
    }
}
