using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : Frames
{
    static bool Quits(Action press)
    {
        bool quit = false;
        Action quitting = () => quit = true;
        Application.quitting += quitting;
        press();
        Application.quitting -= quitting;
        return quit;
    }

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void MainMenuQuitsOrFadesOutAndLoadsTheLevelAfterASecond()
    {
        Load(0);
        var menu = Find<MainMenu>();
        Assert.True(Quits(menu.Quit_The_Game));
        menu.NextLevel();
        Assert.Equal("FadeOut", menu.animator.lastTrigger);
        Engine.Run(0.96f);
        Assert.Equal(0, Scene);
        Engine.Run(0.06f);
        Assert.Equal(1, Scene);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void EndScreenQuits()
    {
        Load(2);
        Assert.True(Quits(Find<endgame>().Quit_The_Game));
    }

    [Fact]
    public void OnlyThePlayerEnteringTheEndTriggerLoadsTheEndScreen()
    {
        Load(1);
        var end = GameObject.Find("EndTrigger").transform.position;
        var crate = new GameObject("Crate");
        crate.AddComponent<BoxCollider>();
        crate.transform.position = end;
        Engine.Run(2);
        Assert.Equal(1, Scene);
        GameObject.Find("Player").transform.position = end;
        Engine.Run(1.46f);
        Assert.Equal(1, Scene);
        Engine.Run(0.06f);
        Assert.Equal(2, Scene);
        Assert.NotNull(Find<endgame>());
    }

    [Fact]
    public void KillZoneDestroysAnEnemyAndRestartsTheLevelForThePlayer()
    {
        Load(1);
        Engine.Tick();
        var pools = Find<ObjectPoolManager>();
        var enemy = pools.EnemyPool.Get();
        var god = GameObject.Find("GOD").transform.position;
        enemy.transform.position = god;
        Engine.Tick();
        Assert.False(enemy.gameObject.activeInHierarchy);
        Assert.Equal(1, pools.EnemyPool.CountActive);
        var player = GameObject.Find("Player");
        player.transform.position = god;
        Engine.Tick();
        Assert.False(player.activeInHierarchy);
        Assert.Equal(1, Scene);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void RotateObjectTurnsAboutItsForwardAxis()
    {
        Load(1);
        var rotator = Find<RotateObject>().transform;
        Engine.Run(1);
        var right = rotator.right;
        Assert.Equal(10, MathF.Atan2(right.y, right.x) * 180 / MathF.PI, 1);
        Near(Vector3.forward, rotator.forward);
    }

    [Fact]
    public void MusicPlaysItsClipsInTurnFadingInTowardsPointEightThenFull()
    {
        Load(1);
        var source = Find<GameManager>().GetComponent<AudioSource>();
        Engine.Run(1);
        Assert.Equal("Track 1", source.clip.name);
        Assert.InRange(source.volume, 0.001f, 0.79f);
        Engine.Run(9);
        Assert.Equal(1, source.volume);
        Engine.Run(2.1f);
        Assert.Equal("Track 2", source.clip.name);
        Assert.InRange(source.volume, 0, 0.79f);
        Engine.Run(24);
        Assert.Equal("Track 1", source.clip.name);
    }

    [Fact]
    public void PlatformsStartAtTheOriginThenComeAJumpAwayAndOneHigherRoundThePool()
    {
        Load(1);
        var spawner = Find<CubeSpawner>();
        spawner.minInterval = spawner.maxInterval = 1;
        Engine.Tick();
        var first = spawner.transform.GetChild(0);
        Near(Vector3.zero, first.position);
        Assert.False(spawner.transform.GetChild(1).gameObject.activeSelf);
        for (int i = 1; i < 5; i++)
        {
            var before = spawner.transform.GetChild(i - 1);
            var (position, scale) = (before.position, before.localScale);
            Engine.Run(1);
            var cube = spawner.transform.GetChild(i);
            Assert.True(cube.gameObject.activeSelf);
            Assert.Equal(i, cube.position.y);
            float gapX = Math.Abs(cube.position.x - position.x) - (cube.localScale.x + scale.x) / 2;
            float gapZ = Math.Abs(cube.position.z - position.z) - (cube.localScale.z + scale.z) / 2;
            Assert.InRange(Math.Max(gapX, gapZ), 0.5f, spawner.maxJumpDistance);
        }
        Engine.Run(1);
        Assert.Equal(5, first.position.y);
        Assert.Equal(5, spawner.transform.childCount);
    }

}
