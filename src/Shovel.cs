/*
 * Handles shovel attacks: left click plays a stab, and holding right click alternates two swing
 * animations. After a delay, a sphere in front of the camera is checked for hits. Zombies take
 * Damage with the swing code, rigidbodies are pushed, and a hit or miss sound plays.
 */
using UnityEngine;
using System.Collections;

public class Shovel : MonoBehaviour
{

	Animation animation;
	
	public float stabDelay;
	public float swingDelay;

	public AudioClip[] hitSound;
	public AudioClip[] hitNothingSound;
	public AudioClip swingSound;
	
	public bool swingSide = false;

	// Use this for initialization
	void Start () 
	{
		animation = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// No new attack starts until the current animation ends, so holding right click repeats
		// swings one after another.
		if (animation.isPlaying)
			return;
			
		if (Input.GetMouseButtonDown(0))
		{
			animation.Play("Stab");
			StartCoroutine(WaitAndHit(stabDelay, 0));
		}
		if (Input.GetMouseButton(1))
		{
			animation.Play(swingSide ? "Swing" : "Swing2" );
			// Swing code 1 goes with Swing and 2 with Swing2, while 0 means a stab.
			// ZombieBehavior.Damage and the pushes below use the code for direction.
			StartCoroutine(WaitAndHit(swingDelay, swingSide ? 1 : 2));
			swingSide = !swingSide;
		}
	}
	
	IEnumerator WaitAndHit(float seconds, int swing)
	{
		audio.PlayOneShot(swingSound);
		yield return new WaitForSeconds(seconds);
		
		Hit(swing);
	}

	void Hit(int swing)
	{
		// Checks a sphere of radius 0.7 centred 1.8 units ahead of the camera.
		Collider[] hits = Physics.OverlapSphere(Camera.main.transform.position + Camera.main.transform.forward * 1.8f, 0.7f);
		
		if (hits.Length > 0)
		{
			bool gotHit = false;
			foreach (Collider hit in hits)
			{
				if (hit.tag == "zombie")
				{
					gotHit = true;
					hit.GetComponent<ZombieBehavior>().Damage(swing);
				}
				
				if (hit.rigidbody != null)
				{
					gotHit = true;
					if (swing == 1)
					{
						hit.rigidbody.AddForce(-Camera.main.transform.right * 500);
					}
					else if (swing == 2)
					{
						hit.rigidbody.AddForce(Camera.main.transform.right * 500);
					}
					else
					{
						hit.rigidbody.AddForce(Camera.main.transform.forward * 500);
					}
				}
				
						
				
				
			}
			// A sound plays only if something overlapped; an empty sphere plays nothing.
			if (gotHit)
			{
				audio.PlayOneShot(hitSound[Random.Range(0,hitSound.Length)]);
			}
			else
			{
				audio.PlayOneShot(hitNothingSound[Random.Range(0,hitNothingSound.Length)]);
			}
		}
	}
	
}
