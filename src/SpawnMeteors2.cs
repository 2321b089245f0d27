/*
 * Spawns one of five meteor prefabs at a random offset from this object and enlarges it. It then
 * reschedules itself through Invoke, with a delay range that shrinks on every spawn, so the single
 * call in Start keeps the chain running.
 */
using UnityEngine;

public class SpawnMeteors2 : MonoBehaviour
{
    public GameObject meteorPrefab;
    public GameObject meteorPrefabTwo;
    public GameObject meteorPrefabThree;
    public GameObject meteorPrefabFour;
    public GameObject meteorPrefabFive;

    
    public float minSpawnDelay = 1.0f;
    public float maxSpawnDelay = 5.0f;
    public float spawnXLimit = -10;
    public float spawnYLimit = 10;

    private GameObject meteor;
    private Vector3 sizeIncrease = new Vector3(200, 200, 200);

    // Start is called before the first frame update
    void Start()
    {
        Spawn();
    }

    private void Spawn(){
        //Random X position to the meteor is offset by (beyond) the spawn location
        float randomX = Random.Range(spawnXLimit, spawnXLimit * 2);
        // The x offset is drawn between spawnXLimit and twice that value, which is -10 to -20 by
        // default.
        float randomY = Random.Range(-spawnYLimit, spawnYLimit);

        Vector3 spawnPos = transform.position + new Vector3(randomX, randomY, 0);

        //create the meteor
        float choice = Random.Range(1, 100);
        // The integer Random.Range(1, 100) returns 1 to 99, so the first prefab gets 19 of those
        // 99 values and each other prefab gets 20.
        if ( choice < 20){
            meteor = Instantiate(meteorPrefab, spawnPos, Quaternion.identity); 
        }else if(choice < 40){
            meteor = Instantiate(meteorPrefabTwo, spawnPos, Quaternion.identity);
        }else if(choice < 60){
            meteor = Instantiate(meteorPrefabThree, spawnPos, Quaternion.identity);
        }else if(choice < 80){
            meteor = Instantiate(meteorPrefabFour, spawnPos, Quaternion.identity);
        }else{
            meteor = Instantiate(meteorPrefabFive, spawnPos, Quaternion.identity);
        }
        
        // This adds to the scale rather than multiplying it, so a prefab at scale 2 becomes 202 on
        // each axis.
        meteor.transform.localScale += sizeIncrease;

        //Reduce spawn times except when it reaches or goes below 0
        if(minSpawnDelay>0){
            // The check comes before the subtraction, so after about 100 spawns minSpawnDelay sits
            // near 0 while maxSpawnDelay is still about 4.5.
            minSpawnDelay -= 0.01f;
        } 

        if(maxSpawnDelay>0){
            maxSpawnDelay -= 0.005f;
        }

        Invoke("Spawn", Random.Range(minSpawnDelay, maxSpawnDelay));
    }
}
