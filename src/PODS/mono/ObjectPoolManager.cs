using UnityEngine;
using UnityEngine.Pool;

public class ObjectPoolManager : MonoBehaviour
{
    public EnemyScriptableObject EnemyScripObj;
    public AmmoScriptableObject AmmoScripObj;

    public ObjectPool<Bullet> BulletPool;
    public ObjectPool<ImpactVFX> ImpactVFXPool;
    public ObjectPool<Enemy> EnemyPool;

    private void Awake()
    {
        BulletPool=new ObjectPool<Bullet>(CreateBullet,OnGet,OnRelease);
        ImpactVFXPool=new ObjectPool<ImpactVFX>(CreateImpactVFX,OnGetImpactVFX,OnRelease);
        EnemyPool=new ObjectPool<Enemy>(CreateEnemy,OnGet,OnRelease);
    }

    private Bullet CreateBullet()
    {
        Bullet bullet=Instantiate(AmmoScripObj.AmmoPrefab);
        bullet.Opm=this;
        bullet.SetSpeed=AmmoScripObj.Speed;
        bullet.SetBulletLife=AmmoScripObj.BulletLife;
        return bullet;
    }

    private ImpactVFX CreateImpactVFX()
    {
        ImpactVFX vfx=Instantiate(AmmoScripObj.OnDestroyVFX);
        vfx.Opm=this;
        return vfx;
    }

    private Enemy CreateEnemy()
    {
        Enemy enemy=Instantiate(EnemyScripObj.EnemyPrefab);
        enemy.Opm=this;
        enemy.SetAllParameters(EnemyScripObj.damage,EnemyScripObj.speed,EnemyScripObj.jumpHeight);
        return enemy;
    }

    private void OnGet(Component pooled)
    {
        pooled.gameObject.SetActive(true);
    }

    private void OnGetImpactVFX(ImpactVFX vfx)
    {
        OnGet(vfx);
        vfx.PS.Play();
    }

    private void OnRelease(Component pooled)
    {
        pooled.gameObject.SetActive(false);
    }
}
