using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Weapon : MonoBehaviour
{
    public WeaponScriptableObject weaponScriptableObject;
    public BulletCountChannelSO bulletCountChannelSO;
    public ObjectPoolManager Opm;
    public Transform barrel;

    private AudioSource audioSource;
    private int bulletCount;
    private float nextShotTime;
    private bool IsReloading;

    private void Awake()
    {
        audioSource=GetComponent<AudioSource>();
    }

    private void Start()
    {
        Opm.AmmoScripObj=weaponScriptableObject.GunAmmonation;
        bulletCount=weaponScriptableObject.magazineCapacity;
    }

    private void Update()
    {
        bool fire=weaponScriptableObject.IsAutomatic? Input.GetButton("Fire1") : Input.GetButtonDown("Fire1");

        if(!fire || IsReloading || Time.time<nextShotTime)
        {
            return;
        }
        nextShotTime=Time.time+weaponScriptableObject.SequentialShootdelay;

        if(bulletCount<=0)
        {
            audioSource.PlayOneShot(weaponScriptableObject.OnEmptyAudioClip);
            StartCoroutine("Reload");
            return;
        }

        Bullet bullet=Opm.BulletPool.Get();
        bullet.transform.position=barrel.position;
        bullet.transform.rotation=barrel.rotation;
        bullet.SpawnBullet();

        bulletCount--;
        bulletCountChannelSO.RaiseEvent(bulletCount);
        audioSource.PlayOneShot(weaponScriptableObject.OnfireAudioClip);
    }

    private IEnumerator Reload()
    {
        IsReloading=true;
        yield return new WaitForSeconds(weaponScriptableObject.ReloadTime);

        bulletCount=weaponScriptableObject.magazineCapacity;
        bulletCountChannelSO.RaiseEvent(bulletCount);
        audioSource.PlayOneShot(weaponScriptableObject.OnReloadAudioClip);
        IsReloading=false;
    }
}
