using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : Frames
{
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    static bool Quits(Action press)
    {
        bool quit = false;
        Action quitting = () => quit = true;
        Application.quitting += quitting;
        press();
        Application.quitting -= quitting;
        return quit;
    }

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
        new GameObject("Crate").AddComponent<BoxCollider>().transform.position = end;
        Engine.Run(2);
        GameObject.Find("Player").transform.position = end;
        Engine.Run(1.46f);
        Assert.Equal(1, Scene);
        Engine.Run(0.06f);
        Assert.NotNull(Find<endgame>());
    }

    [Fact]
    public void KillZoneDestroysAnEnemyAndRestartsTheLevelForThePlayer()
    {
        Load(1);
        Engine.Tick();
        var pools = Find<ObjectPoolManager>();
        var enemy = pools.EnemyPool.Get();
        var player = GameObject.Find("Player");
        enemy.transform.position = GameObject.Find("GOD").transform.position;
        Engine.Tick();
        Assert.False(enemy.gameObject.activeInHierarchy);
        Assert.Equal(0, pools.EnemyPool.CountInactive);
        player.transform.position = enemy.transform.position;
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
        Assert.Equal(10, MathF.Atan2(rotator.right.y, rotator.right.x) * 180 / MathF.PI, 1);
        Near(Vector3.forward, rotator.forward);
    }

    [Fact]
    public void MusicPlaysItsClipsInTurnFadingInTowardsPointEightThenFull()
    {
        Load(1);
        var source = Find<GameManager>().GetComponent<AudioSource>();
        Find<PlayerData>().damage = 0;
        Engine.Run(1);
        Assert.InRange(source.volume, 0.001f, 0.79f);
        Engine.Run(9);
        Assert.Equal(1, source.volume);
        Assert.Equal("Track 1", source.clip.name);
        Engine.Run(2.1f);
        Assert.Equal("Track 2", source.clip.name);
        Assert.InRange(source.volume, 0, 0.79f);
    }

    [Fact]
    public void PlatformsStartAtTheOriginThenComeAJumpAwayAndOneHigherRoundThePool()
    {
        Load(1);
        var spawner = Find<CubeSpawner>();
        spawner.minInterval = spawner.maxInterval = 1;
        Engine.Tick();
        var (first, second) = (spawner.transform.GetChild(0), spawner.transform.GetChild(1));
        Near(Vector3.zero, first.position);
        Assert.False(second.gameObject.activeSelf);
        Engine.Run(1);
        Assert.Equal(1, second.position.y);
        float gapX = Math.Abs(second.position.x) - (first.localScale.x + second.localScale.x) / 2;
        float gapZ = Math.Abs(second.position.z) - (first.localScale.z + second.localScale.z) / 2;
        Assert.InRange(Math.Max(gapX, gapZ), 0.5f, spawner.maxJumpDistance);
        Engine.Run(4);
        Assert.Equal(5, first.position.y);
        Assert.Equal(5, spawner.transform.childCount);
    }
}
