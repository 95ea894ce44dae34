using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Frames
{
    static Enemy Spawn(Vector3 position)
    {
        Load(1);
        Engine.Tick();
        var enemy = Find<ObjectPoolManager>().EnemyPool.Get();
        enemy.transform.position = position;
        return enemy;
    }

    [Fact]
    public void PooledEnemyWaitsForItsSpawnEffectComesOnDiesBackToThePoolAndComesBackWhole()
    {
        var enemy = Spawn(new Vector3(0, 1.5f, 6));
        var pool = Find<ObjectPoolManager>().EnemyPool;
        Engine.Run(0.9f);
        Near(new Vector3(0, 1.5f, 6), enemy.transform.position);
        Engine.Run(1);
        Assert.InRange(enemy.transform.position.z, 2, 5);
        Near(-Vector3.forward, enemy.transform.forward);
        for (int i = 0; i < 10; i++) enemy.TakeDamage();
        Assert.Equal("Dying", enemy.GetComponent<Animator>().lastTrigger);
        Assert.True(enemy.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Engine.Run(0.96f);
        Assert.Equal(0, pool.CountInactive);
        Engine.Run(0.06f);
        Assert.Equal(1, pool.CountInactive);
        Assert.Same(enemy, pool.Get());
        Assert.Equal(100, HealthOf(enemy).value);
    }

    [Fact]
    public void AnEnemyTouchingThePlayerHurtsItAtMostEveryThreeTenthsAndTheBarEasesDown()
    {
        float health = 1;
        var enemy = Spawn(new Vector3(0, 1.5f, 0.9f));
        var player = Find<PlayerData>();
        float hit = (float)player.damage / player.maxHealth;
        player.healthChannelSO.OnEventRaised += value => health = value;
        var bar = Find<HealthBar>().GetComponent<Image>();
        Engine.Run(1);
        Assert.Equal(1, bar.fillAmount);
        Engine.Tick();
        Assert.Equal(1 - hit, health, 4);
        Engine.Tick();
        Assert.InRange(bar.fillAmount, 1 - hit, 0.9999f);
        Engine.Run(0.24f);
        Assert.Equal(1 - hit, health, 4);
        Engine.Run(0.06f);
        Assert.Equal(1 - 2 * hit, health, 4);
        player.damage = player.maxHealth;
        Engine.Run(0.32f);
        Assert.False(enemy.gameObject.activeInHierarchy);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void HealthCanvasFacesAwayFromTheMainCamera()
    {
        var canvas = Spawn(new Vector3(3, 1.5f, 6)).transform.GetChild(1);
        canvas.position = new Vector3(3, 1.5f, 6);
        Engine.Tick();
        Near((canvas.position - Camera.main.transform.position).normalized, canvas.forward);
    }

    Transform player;

    T Walker<T>() where T : MonoBehaviour
    {
        var ground = new GameObject("Ground").AddComponent<BoxCollider>().transform;
        (ground.position, ground.localScale) = (new Vector3(4, -0.5f, 4), new Vector3(10, 1, 14));
        player = new GameObject("Player").transform;
        player.position = new Vector3(0, 1, 20);
        var enemy = new GameObject("Enemy");
        enemy.SetActive(false);
        enemy.transform.position = Vector3.up;
        enemy.AddComponent<CharacterController>();
        var walker = enemy.AddComponent<T>();
        Set(walker, "slider", enemy.AddComponent<Slider>());
        Set(walker, "player", player);
        enemy.SetActive(true);
        return walker;
    }

    [Fact]
    public void Enemy1ChasesDashesSidewaysOnFire2AndDiesAtZeroHealth()
    {
        var enemy = Walker<Enemy1>();
        Engine.Run(0.5f);
        Assert.InRange(enemy.transform.position.z, 1, 1.5f);
        Near(Vector3.forward, enemy.transform.forward);
        float x = enemy.transform.position.x;
        Input.Hold("Fire2", true);
        Engine.Tick();
        Assert.Equal(x + 0.25f, enemy.transform.position.x, 3);
        Engine.Tick();
        Assert.Equal(x + 0.25f, enemy.transform.position.x, 2);
        enemy.TakeDamage(30);
        Assert.Equal(70, enemy.slider.value);
        enemy.TakeDamage(70);
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void Enemy3KeepsItsDistanceMovingOnlyWhereItsRaysFindGround()
    {
        var enemy = Walker<Enemy3>();
        for (int i = 0; i < 10; i++, Engine.Tick()) Assert.InRange(enemy.transform.position.x, 0, 1);
        var still = enemy.transform.position;
        Assert.InRange(still.z, 0.1f, 1);
        player.position = still + new Vector3(0, 0, 6);
        Engine.Run(0.2f);
        Near(still, enemy.transform.position);
        player.position = still + new Vector3(0, 0, 2);
        Engine.Run(0.2f);
        Assert.True(enemy.transform.position.z < still.z);
        enemy.TakeDamage(100);
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void EnemySpawnerActivatesCopiesAboveTheOriginRoundItsPool()
    {
        var spawner = new GameObject("EnemySpawner");
        spawner.SetActive(false);
        var enemies = spawner.AddComponent<EnemySpawner>();
        Set(enemies, "EnemyPrefab", Scenes.Make("Enemy", prefab: true));
        Set(enemies, "ArrayLength", 2);
        spawner.SetActive(true);
        var first = spawner.transform.GetChild(0);
        enemies.GetEnemy(1);
        Near(new Vector3(0, 2.5f, 0), first.position);
        Assert.False(spawner.transform.GetChild(1).gameObject.activeSelf);
        first.gameObject.SetActive(false);
        enemies.GetEnemy(2);
        Assert.True(first.gameObject.activeSelf && spawner.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void OnlyThePlayerEnteringTheWaveTriggerStartsWavesOfAnEnemyAtEachSpawnPointTwoSecondsApart()
    {
        Load(1);
        var (player, waves, pool) = (GameObject.Find("Player"), Find<WaveTrigger>(), Find<ObjectPoolManager>().EnemyPool);
        player.GetComponent<PlayerData>().damage = 0;
        new GameObject("Crate").AddComponent<BoxCollider>().transform.position = waves.transform.position;
        player.transform.position = new Vector3(0, 1.5f, -3);
        Engine.Tick();
        Assert.Equal(0, pool.CountActive);
        player.transform.position = waves.transform.position;
        Engine.Tick();
        for (int i = 0; i < 3; i++, Engine.Run(2))
        {
            Assert.Equal(i + 1, pool.CountActive);
            var point = waves.SpawnPoints.GetChild(i).position;
            Assert.Contains(Object.FindObjectsOfType<Enemy>(), enemy => Vector3.Distance(point, enemy.transform.position) < 0.01f);
        }
        Engine.Run(waves.WaveTime - 6.04f);
        Assert.Equal(3, pool.CountActive);
        Engine.Run(0.04f);
        Assert.Equal(4, pool.CountActive);
        Engine.Run(3 * waves.WaveTime);
        Assert.Equal(3 * waves.SpawnPoints.childCount, pool.CountActive);
    }
}
