using UnityEngine;

public class WaveTrigger : MonoBehaviour {
    public EnemyManager enemyManager;
    public int NumberOfWaves=3;
    public int WaveTime=60;
    public Transform SpawnPoints;

    private void OnTriggerEnter(Collider other) {
        if (other.name=="Player") {
            enemyManager.StartSpawning(NumberOfWaves,WaveTime,SpawnPoints);
        }
    }
}
