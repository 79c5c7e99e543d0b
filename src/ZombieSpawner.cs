/*
 * Spawns zombies at random clear spots with random facing, one every spawnRate seconds while
 * spawnRate is above 1.
 */
using UnityEngine;
using System.Collections;

public class ZombieSpawner : MonoBehaviour 
{
	public GameObject zombie;
	public LayerMask layers;
	public float clearanceRadius = 1f;
	public float spawnRate = 1f;
	
	

	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine (SpawnZombie());
	}
	
	IEnumerator SpawnZombie()
	{
		while(true)
		{
			// At 1 or below, the loop only waits a frame and checks again, so spawning begins once
			// spawnRate is raised.
			if (spawnRate > 1f)
			{
				Vector3 pos = GetFreePos();
				Instantiate(zombie, pos, Quaternion.Euler(new Vector3(0,Random.Range(0f,360f),0)));
				yield return new WaitForSeconds(spawnRate);
			}
			
			yield return null;
		}
	}
	
	Vector3 GetFreePos()
	{
		// Tries fresh random points in x 68–113 and z 50–95 until no collider in layers lies
		// within clearanceRadius.
		Vector3 temp = new Vector3(Random.Range(68f,113f), 0, Random.Range(50f,95f));
		if (!Physics.CheckSphere(temp, clearanceRadius, layers))
			return temp;
		
		return GetFreePos();
	}
}
