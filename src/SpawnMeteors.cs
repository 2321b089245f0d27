using UnityEngine;

public class SpawnMeteors : MonoBehaviour
{
    public GameObject meteorPrefab;
    public float minSpawnDelay = 1.0f;
    public float maxSpawnDelay = 5.0f;
    public float spawnXLimit = 6;
    public float spawnYLimit = 6;
    public GameObject PowerUp;

    // Start is called before the first frame update
    void Start()
    {
        Spawn();
    }

    private void Spawn(){
        //Random X position to the meteor is offset by (beyond) the spawn location
        float randomX = Random.Range(-spawnXLimit, spawnXLimit);
        float randomY = Random.Range(-spawnYLimit, spawnYLimit);

        Vector3 spawnPos = transform.position + new Vector3(randomX, randomY, 0);

        //create the meteor
        GameObject meteor = Instantiate(meteorPrefab, spawnPos, Quaternion.identity);//Leave as is

        // Random.Range with ints excludes 100, so choice is 1 to 99 and 89 of 99 rolls give an
        // extra meteor.
        if(Random.Range(1, 100) < 90){
            Instantiate(meteorPrefab, spawnPos, Quaternion.identity);//Leave as is
        }else{
            Instantiate(PowerUp, spawnPos, Quaternion.identity);
        }

        //Reduce spawn times except when it reaches or goes below 0
        if(minSpawnDelay>0){
            // The decrement can pass zero; a negative delay makes Invoke run on the next frame.
            minSpawnDelay -= 0.01f;
        } 

        if(maxSpawnDelay>0){
            maxSpawnDelay -= 0.02f;
        }

        // Each call schedules the next one, so spawning continues until this component is disabled
        // or destroyed.
        Invoke("Spawn", Random.Range(minSpawnDelay, maxSpawnDelay));
    }
}
