/*
 * Checks the death enemy, which moves with a NavMeshAgent and plays Animation clips, starting 20 m
 * from a player at the origin. xUnit makes a new instance for each fact, so the constructor resets
 * the engine and builds the scene again before every one.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class DeathTests
{
    readonly Transform player;
    readonly death enemy;
    readonly NavMeshAgent agent;
    readonly Animation anim;
    readonly AudioSource hurt;
    readonly AudioSource dying;

    // The scene Unity would load: the player and the NavMesh enemy with its hurt and death sounds.
    public DeathTests()
    {
        Engine.Reset();
        player = new GameObject("player").transform;
        var body = new GameObject("enemy");
        body.transform.position = new Vector3(20, 0, 0);
        agent = body.AddComponent<NavMeshAgent>();
        anim = body.AddComponent<Animation>();
        // The two AudioSources are added in this order; the tests expect the first to play on a
        // hurt and the second on death.
        hurt = body.AddComponent<AudioSource>();
        dying = body.AddComponent<AudioSource>();
        enemy = body.AddComponent<death>();
        enemy.player = player;
    }

    float Distance() => Vector3.Distance(enemy.transform.position, player.position);

    [Fact]
    public void ChasesThePlayerAtSpeedThree()
    {
        Engine.Run(2);
        // 20 m at 3 m/s for 2 s leaves 14 m.
        Assert.Equal(14, Distance(), 0);
        Assert.Equal("walk", anim.playing);
    }

    [Fact]
    public void StopsAndAttacksInReach()
    {
        player.position = new Vector3(17, 0, 0);
        Engine.Run(1);
        Assert.Equal(3, Distance(), 3);
        Assert.Equal("attack 1", anim.playing);
    }

    [Fact]
    public void TakesDamageBelowItsHealthAndLives()
    {
        Engine.Run(0.1f);
        enemy.TakeDamage(30);
        Assert.Equal(70, enemy.currentHealth);
        Assert.Equal("hit 1", anim.playing);
        Assert.True(hurt.isPlaying);
        Assert.False(dying.isPlaying);
    }

    [Fact]
    public void DiesAndPaysOnceThenIsRemoved()
    {
        Engine.Run(0.1f);
        var cash = PlayerPrefs.GetInt("Cash");
        enemy.TakeDamage(100);
        Assert.Equal("death", anim.playing);
        Assert.False(hurt.isPlaying);
        Assert.True(dying.isPlaying);
        Assert.False(agent.enabled);
        // A second hit after death must not change the clip or pay again, so Cash rises by exactly
        // 100.
        enemy.TakeDamage(50);
        Assert.Equal("death", anim.playing);
        Assert.Equal(cash + 100, PlayerPrefs.GetInt("Cash"));
        // Removal is due about 2 s after the fatal hit at 0.1 s: at 2.0 s the body is still there,
        // and by 2.2 s it is gone.
        Engine.Run(1.9f);
        Assert.NotNull(GameObject.Find("enemy"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("enemy"));
    }
}
