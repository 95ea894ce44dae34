using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public int maxHealth=100;
    public int damage=10;
    public HealthChannelSO healthChannelSO;
    public PauseMenu pm;

    private int health;

    private void Start()
    {
        health=maxHealth;
        healthChannelSO.RaiseEvent(1);
        if(pm==null)
        {
            pm=FindObjectOfType<PauseMenu>();
        }
    }

    public void GetDamage()
    {
        health-=damage;
        healthChannelSO.RaiseEvent((float)health/maxHealth);
        if(health<=0)
        {
            pm.Restart();
        }
    }
}
