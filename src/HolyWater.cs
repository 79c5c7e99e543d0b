/*
 * Lets the player use this object once by looking at it from within 2 units and pressing E. Using
 * it rings its audio six times and sets the spawner's spawnRate to 5.
 */
using UnityEngine;
using System.Collections;

public class HolyWater : MonoBehaviour 
{
	bool isLooking;
	bool used;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (used)
			return;
		
		Ray r = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2,0));
		RaycastHit hit = new RaycastHit();
		
		// The ray from the screen centre reaches only 2 units, so the prompt shows only when the
		// player is close and aimed at this object.
		if (Physics.Raycast(r, out hit, 2))
		{
			if (hit.transform == transform)
			{
				isLooking = true;
			}
			else
			{
				isLooking = false;
			}
		}
		else
		{
			isLooking = false;
		}
		
		if (Input.GetKeyDown(KeyCode.E) && isLooking)
		{
			used = true;
			isLooking = false;
			StartCoroutine(Bells());
			// The spawner spawns only while spawnRate is above 1, so from its default of 1 this
			// starts spawning, one zombie every 5 seconds.
			GameObject.Find("Directional light").GetComponent<ZombieSpawner>().spawnRate = 5f;
		}
		
	}
	
	IEnumerator Bells()
	{
		int i = 0;
		// Plays the clip six times, 3 seconds apart.
		while (i < 6)
		{
			audio.Play();
			yield return new WaitForSeconds(3);
			i++;
		}
	}
	
	void OnGUI()
	{
		if (!isLooking)
			return;
		
		GUI.skin.label.fontSize = 32;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0,0,Screen.width,Screen.height), "Press E to drink Unholy Water");
	}
}
