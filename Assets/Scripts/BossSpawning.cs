/*
 * Spawns each of two boss prefabs at this object's position at most once apiece. Its flag stays
 * set afterwards, so later calls to the same spawn method do nothing.
 */
using UnityEngine;

public class BossSpawning : MonoBehaviour {

    bool firstSpawned;
    bool secondSpawned;

    public GameObject firstBoss;
    public GameObject secondBoss;
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void SpawnFirst()
    {
        if (!firstSpawned)
        {
            Instantiate(firstBoss, transform.position, Quaternion.identity);
            firstSpawned = true;
        }
    }

    public void SpawnSecond()
    {
        if(!secondSpawned)
        {
            Instantiate(secondBoss, transform.position, Quaternion.identity);
            secondSpawned = true;
        }
    }
}
