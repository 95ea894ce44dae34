using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests : Frames
{
    readonly List<(float time, float count)> raised = new();

    Weapon Armed()
    {
        Load(1);
        var weapon = Find<Weapon>();
        weapon.bulletCountChannelSO.OnEventRaised += count => raised.Add((Time.time, count));
        return weapon;
    }

    static void Press()
    {
        Input.Hold("Fire1", true);
        Engine.Tick();
        Input.Hold("Fire1", false);
    }

    [Fact]
    public void AutomaticWeaponFiresWhileHeldNoFasterThanItsDelayThenReloadsTheEmptyMagazine()
    {
        var weapon = Armed();
        var settings = weapon.weaponScriptableObject;
        var sound = weapon.GetComponent<AudioSource>();
        Input.Hold("Fire1", true);
        Engine.Run(0.3f);
        Assert.Same(settings.OnfireAudioClip, sound.lastOneShot);
        Engine.Run(0.9f);
        Input.Hold("Fire1", false);
        Assert.Equal(new float[] { 7, 6, 5, 4, 3, 2, 1, 0 }, raised.Select(r => r.count));
        Assert.All(raised.Skip(1).Zip(raised), shots => Assert.InRange(shots.First.time - shots.Second.time, settings.SequentialShootdelay - 1e-4f, 0.13f));
        Assert.Same(settings.OnEmptyAudioClip, sound.lastOneShot);
        Engine.Run(0.6f);
        Assert.Equal(8, raised.Last().count);
        Assert.Same(settings.OnReloadAudioClip, sound.lastOneShot);
    }

    [Fact]
    public void SemiAutomaticWeaponFiresOncePerPressNoFasterThanItsDelay()
    {
        Armed().weaponScriptableObject.type = WeaponScriptableObject.WeaponType.Semi_automatic;
        Input.Hold("Fire1", true);
        Engine.Run(0.5f);
        Input.Hold("Fire1", false);
        Assert.Single(raised);
        Press();
        Assert.Equal(2, raised.Count);
        Engine.Tick();
        Press();
        Assert.Equal(2, raised.Count);
    }

    [Fact]
    public void BulletFliesAtTheAmmoSpeedAndGoesBackToItsPoolAfterItsLife()
    {
        Armed();
        Press();
        var pool = Find<ObjectPoolManager>().BulletPool;
        var ammo = Find<ObjectPoolManager>().AmmoScripObj;
        var bullet = Find<Bullet>();
        Near(Vector3.forward * ammo.Speed, bullet.GetComponent<Rigidbody>().velocity);
        Engine.Run(ammo.BulletLife - 0.04f);
        Assert.Equal(1, pool.CountActive);
        Engine.Run(0.06f);
        Assert.Equal(1, pool.CountInactive);
    }

    [Fact]
    public void BulletHittingAnEnemyDamagesItAndTheImpactEffectReturnsWhenItStops()
    {
        Armed();
        Engine.Tick();
        var pools = Find<ObjectPoolManager>();
        var enemy = pools.EnemyPool.Get();
        enemy.transform.position = new Vector3(0, 1.5f, 5);
        Press();
        Engine.Run(0.2f);
        Assert.Equal(90, HealthOf(enemy).value);
        Assert.Equal(1, pools.BulletPool.CountInactive);
        var impact = Find<ImpactVFX>();
        Assert.True(impact.PS.isPlaying);
        Assert.InRange(impact.transform.position.z, 4.4f, 5);
        Engine.Run(1);
        Assert.Equal(1, pools.ImpactVFXPool.CountInactive);
    }

    [Fact]
    public void GunFiresPooledCopiesOfItsPrefabFromTheBarrelWhileAmmoLasts()
    {
        var prefab = Scenes.Make("Bullet", prefab: true);
        prefab.AddComponent<Rigidbody>();
        var barrel = new GameObject("Barrel").transform;
        barrel.position = new Vector3(1, 2, 3);
        var gun = new Gun { ArrayLength = 22, barrel = barrel, BullerPrefab = prefab, BulletContainer = new GameObject("Bullets").transform, currentAmmo = 2 };
        for (int i = 0; i < 3; i++) gun.Fire();
        Assert.Equal(2, gun.BulletContainer.childCount);
        var bullet = gun.BulletContainer.GetChild(1);
        Assert.True(bullet.gameObject.activeSelf);
        Near(barrel.position, bullet.position);
        Near(Vector3.forward * gun.speed, bullet.GetComponent<Rigidbody>().velocity, gun.speed / gun.stability);
        gun.currentAmmo = 21;
        for (int i = 0; i < 21; i++) gun.Fire();
        Assert.Equal(22, gun.BulletContainer.childCount);
    }
}
