using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds scenes 0, 1 and 2 in code, as their scene files would.
public static class Scenes
{
    static readonly List<GameObject> roots = new();

    public static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == 1) Level();
        else if (scene.buildIndex == 2) Make("EndScreen").AddComponent<endgame>();
        else
        {
            var menu = Make("MainMenu");
            menu.AddComponent<MainMenu>().animator = menu.AddComponent<Animator>();
        }
        roots.ForEach(g => g.SetActive(true));
        roots.Clear();
    }

    public static GameObject Make(string name, Vector3 position = default, Transform parent = null, bool prefab = false)
    {
        var g = new GameObject(name);
        g.transform.position = position;
        if (parent != null) g.transform.SetParent(parent);
        else
        {
            g.SetActive(false);
            if (!prefab) roots.Add(g);
        }
        return g;
    }

    static GameObject Box(GameObject g, Vector3 scale, bool trigger = false)
    {
        g.transform.localScale = scale;
        g.AddComponent<BoxCollider>().isTrigger = trigger;
        return g;
    }

    static void Level()
    {
        var health = ScriptableObject.CreateInstance<HealthChannelSO>();
        var pools = Make("ObjectPoolManager").AddComponent<ObjectPoolManager>();
        Make("PauseMenu").AddComponent<PauseMenu>();
        var camera = Make("Main Camera", new Vector3(0, 4, -6));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        var player = Box(Make("Player", new Vector3(0, 1.5f, 0)), new Vector3(1, 2, 1));
        var data = player.AddComponent<PlayerData>();
        (data.healthChannelSO, data.maxHealth) = (health, 1000);
        var weapon = player.AddComponent<Weapon>();
        weapon.Opm = pools;
        weapon.barrel = Make("Barrel", new Vector3(0, 2, 1.2f), player.transform).transform;
        weapon.bulletCountChannelSO = ScriptableObject.CreateInstance<BulletCountChannelSO>();
        var settings = weapon.weaponScriptableObject = ScriptableObject.CreateInstance<WeaponScriptableObject>();
        (settings.OnfireAudioClip, settings.OnEmptyAudioClip, settings.OnReloadAudioClip) = (Clip("Fire"), Clip("Empty"), Clip("Reload"));
        var ammo = settings.GunAmmonation = ScriptableObject.CreateInstance<AmmoScriptableObject>();
        (ammo.Speed, ammo.BulletLife) = (30, 2);
        ammo.OnDestroyVFX = Make("ImpactVFX", prefab: true).AddComponent<ImpactVFX>();
        var bullet = Box(Make("Bullet", prefab: true), new Vector3(0.2f, 0.2f, 0.2f));
        bullet.AddComponent<Rigidbody>();
        ammo.AmmoPrefab = bullet.AddComponent<Bullet>();

        var bar = Make("HealthBar");
        bar.AddComponent<Image>();
        bar.AddComponent<HealthBar>().healthChannelSO = health;

        Make("GameManager").AddComponent<GameManager>().audioClip = new[] { Clip("Track 1"), Clip("Track 2"), Clip("Track 3") };

        var spawner = Make("CubeSpawner").AddComponent<CubeSpawner>();
        spawner.cubePrefab = Box(Make("Cube", prefab: true), new Vector3(1, 1, 1));
        spawner.minInterval = 2;
        spawner.maxInterval = 4;

        var enemies = Make("EnemyManager").AddComponent<EnemyManager>();
        enemies.Opm = pools;
        enemies.enemyScriptableObject = ScriptableObject.CreateInstance<EnemyScriptableObject>();
        enemies.enemyScriptableObject.EnemyPrefab = EnemyPrefab();
        var waves = Box(Make("WaveTrigger", player.transform.position), new Vector3(4, 4, 4), true).AddComponent<WaveTrigger>();
        (waves.enemyManager, waves.WaveTime) = (enemies, 8);
        waves.SpawnPoints = Make("SpawnPoints").transform;
        for (int x = -3; x <= 3; x += 3) Make("SpawnPoint", new Vector3(x, 1.5f, 6), waves.SpawnPoints);

        Box(Make("GOD", new Vector3(0, -20, 0)), new Vector3(1000, 2, 1000), true).AddComponent<GOD>();
        Box(Make("EndTrigger", new Vector3(0, 1.5f, 80)), new Vector3(4, 4, 4), true).AddComponent<EndTrigger>();
        Make("Rotator").AddComponent<RotateObject>();
    }

    static Enemy EnemyPrefab()
    {
        var enemy = Make("Enemy", prefab: true);
        enemy.tag = "Enemy";
        enemy.AddComponent<Animator>().AddEvent("Dying", 1, "OnDeathAnimationEnd");
        enemy.AddComponent<CharacterController>();
        Make("DeathVFX", parent: enemy.transform).AddComponent<ParticleSystem>();
        var canvas = Make("Canvas", parent: enemy.transform);
        canvas.AddComponent<CanvasAllignment>();
        Make("Slider", parent: canvas.transform).AddComponent<Slider>();
        var spawning = Make("SpawningVFX", parent: enemy.transform);
        spawning.AddComponent<ParticleSystem>();
        spawning.AddComponent<EnemySpawingCallBackFunction>().CallBack = true;
        return enemy.AddComponent<Enemy>();
    }

    static AudioClip Clip(string name) => AudioClip.Create(name, 44100 * 12, 2, 44100, false);
}
