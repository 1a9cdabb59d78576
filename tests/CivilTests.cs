/*
 * Runs each of the six civilian kinds through the same xUnit theories: build a scene with the
 * player at the origin, the GameManager and one enemy on the x axis, step frames, then check
 * distance, clip, hit points and time scale. Every test calls Build first, because Engine.Reset
 * clears the shared scene, timers and time. Parallel runs are turned off because the scene, Time
 * and PlayerPrefs are static, so one test's frames would move another's objects.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CivilTests
{
    public static TheoryData<Type> Kinds = new TheoryData<Type>
    {
        typeof(CivilController), typeof(CivilController1), typeof(CivilController2),
        typeof(CivilController3), typeof(CivilController4), typeof(CivilController5),
    };

    FPSPlayer player;
    dynamic enemy;
    Animator anim;
    GameObject attack;

    // The scene Unity would load: the player with its pain overlay, the GameManager and one enemy.
    void Build(Type kind, float distance)
    {
        Engine.Reset();
        player = new GameObject("player").AddComponent<FPSPlayer>();
        player.painFadeObj = new GameObject("pain");
        player.painFadeObj.SetActive(false);
        new GameObject("manager").AddComponent<GameManager>();
        var body = new GameObject("enemy");
        body.transform.position = new Vector3(distance, 0, 0);
        anim = body.AddComponent<Animator>();
        body.AddComponent<Rigidbody>();
        enemy = body.AddComponent(kind);
        enemy.Target = player.transform;
        enemy.speed = 3f;
        attack = new GameObject("attack");
        // The effect starts inactive so the strike test can see whether the kind switches it on.
        attack.SetActive(false);
        kind.GetField("attck")?.SetValue(enemy, attack);
        kind.GetField("attack2")?.SetValue(enemy, attack);
    }

    float Distance() => Vector3.Distance(enemy.transform.position, player.transform.position);

    [Theory, MemberData(nameof(Kinds))]
    public void IdlesWhileThePlayerIsBeyondMaxDistance(Type kind)
    {
        Build(kind, 60);
        Engine.Run(1);
        Assert.Equal(60, Distance(), 3);
        Assert.Equal("idle", anim.playing);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void ChasesFromBetweenMinAndMaxDistanceAndKeepsOn(Type kind)
    {
        Build(kind, 45);
        Engine.Run(3);
        // Starting 45 m out at speed 3, three seconds should close 9 m, leaving 36.
        Assert.Equal(36, Distance(), 1);
        Assert.Equal("walk", anim.playing);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void StrikesEveryFourSecondsInReach(Type kind)
    {
        Build(kind, 3);
        // Steps one frame at a time so that Time.time at the first strike is read to the frame; it
        // should be about 4 s.
        while (player.hitPoints == 100)
        {
            Engine.Run(Engine.FrameLength);
        }
        Assert.Equal(4, Time.time, 1);
        Assert.Equal(80, player.hitPoints);
        Assert.True(player.painFadeObj.activeSelf);
        Assert.Equal("attack", anim.playing);
        Assert.Equal(kind == typeof(CivilController) || kind == typeof(CivilController1), attack.activeSelf);
        Engine.Run(0.5f);
        Assert.False(player.painFadeObj.activeSelf);
        Assert.Equal("attack", anim.playing);
        Assert.Equal(3, Distance(), 3);
        // Time is now about 8.05 s, just past a second strike at 8 s, so 40 points are gone.
        Engine.Run(3.55f);
        Assert.Equal(60, player.hitPoints);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void ChasesAgainWhenThePlayerLeavesReachAfterWalking(Type kind)
    {
        Build(kind, 45);
        Engine.Run(0.5f);
        // After half a second of walking the player is put 3 m off, then 10 m off; the enemy
        // should walk again and close 3 m in 1 s.
        player.transform.position = enemy.transform.position - new Vector3(3, 0, 0);
        Engine.Run(0.5f);
        Assert.Equal(3, Distance(), 1);
        player.transform.position = enemy.transform.position - new Vector3(10, 0, 0);
        Engine.Run(1);
        Assert.Equal(7, Distance(), 0);
        Assert.Equal("walk", anim.playing);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void StaysPutWhenThePlayerLeavesReachBeforeItWalked(Type kind)
    {
        // Here the enemy starts in reach and has never walked, so moving the player away should
        // leave it idle and in place.
        Build(kind, 3);
        Engine.Run(0.5f);
        player.transform.position = enemy.transform.position - new Vector3(10, 0, 0);
        Engine.Run(1);
        Assert.Equal(10, Distance(), 3);
        Assert.Equal("idle", anim.playing);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void FailsTheLevelOnlyBelowZeroHitPoints(Type kind)
    {
        Build(kind, 3);
        // From 20, the strike at 4 s leaves exactly 0 and the level goes on; the strike at 8 s
        // must fail it.
        player.hitPoints = 20;
        Engine.Run(4.1f);
        Assert.Equal(0, player.hitPoints);
        Assert.Equal(1, Time.timeScale);
        Engine.Run(4);
        Assert.Equal(0, Time.timeScale);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void DiesStopsAndIsRemovedAfterTenSeconds(Type kind)
    {
        Build(kind, 45);
        Engine.Run(0.5f);
        enemy.dieeee();
        var where = Distance();
        // dieeee ran at 0.5 s, so 9.9 s later the body must still be there, and 0.2 s more crosses
        // the 10 s mark.
        Engine.Run(9.9f);
        Assert.Equal(where, Distance());
        Assert.Equal("die", anim.playing);
        Assert.Equal(kind == typeof(CivilController4) || kind == typeof(CivilController5), enemy.GetComponent<Rigidbody>().useGravity);
        Assert.NotNull(GameObject.Find("enemy"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("enemy"));
    }
}
