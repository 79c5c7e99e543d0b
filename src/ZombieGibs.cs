/*
 * Removes the spawned gib object timeOut seconds after it starts, 30 by default.
 */
using UnityEngine;
using System.Collections;

public class ZombieGibs : MonoBehaviour 
{
	public float timeOut = 30f;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(DestroyTimed(timeOut));
	}
	
	IEnumerator DestroyTimed(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		Destroy(gameObject);
	}
}
