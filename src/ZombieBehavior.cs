/*
 * Runs one zombie: it plays a spawn sound and its Unbury animation, then chases the object named
 * Player once unburyTime passes. From then on it deals 10 damage each second while within 2.5
 * units. Damage before that point is ignored; afterwards a hit spawns gib pieces, pushed by the
 * swing direction, and removes the zombie.
 */
using UnityEngine;
using System.Collections;

public class ZombieBehavior : MonoBehaviour 
{
	public float unburyTime;
	public float digTime;
	public float animSpeed;
	
	public AudioClip[] spawnSound = new AudioClip[0];

	public GameObject gib;
	
	NavMeshAgent agent;
	Animator anim;
	
	GameObject player;
	
	ParticleSystem particles;
	
	bool ready;


	// Use this for initialization
	void Start () 
	{
		audio.PlayOneShot(spawnSound[Random.Range(0,spawnSound.Length)]);
		particles = GetComponentInChildren<ParticleSystem>();
		player = GameObject.Find("Player");
		
		agent = GetComponent<NavMeshAgent>();	
		
		anim = GetComponent<Animator>();
		anim.Play("Unbury");
		anim.speed = animSpeed;
		
		
		// Both timers start together. digTime only stops the dirt particles and does not gate
		// chasing.
		StartCoroutine(WaitAndFollow(unburyTime));	
		
		StartCoroutine(WaitAndStopDig(digTime));
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ready)
		{
			// Re-targets every frame so the path follows a moving player.
			agent.SetDestination(player.transform.position);
			
			if (Vector3.Distance(player.transform.position, transform.position) < 2.5f)
			{
				
			}
		}
	}
	
	IEnumerator WaitAndStopDig(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		particles.Stop();
	}
	
	void Hurt()
	{
		if (Vector3.Distance(player.transform.position, transform.position) < 2.5f)
			player.GetComponent<Health>().Damage(10);
	}
	
	IEnumerator WaitAndFollow(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		// Setting ready both starts chasing in Update and lets Damage take effect.
		ready = true;
		agent.enabled = true;
		agent.Resume();
		// Hurt is called every second from 1 second on, and damages only if the player is within
		// 2.5 units at that moment.
		InvokeRepeating("Hurt", 1f,1f);
	}
	
	public void Damage(int swing)
	{
		if (!ready)
			return;
		
		GameObject _gib = Instantiate(gib, transform.position, transform.rotation) as GameObject;
		// Swing 1 throws pieces toward the camera's left and 2 toward its right, with force 300. A
		// stab (0) throws them forward with force 200.
		if (swing != 0)
		{
			Vector3 dir = -Camera.main.transform.right;
			if (swing == 2)
				dir = Camera.main.transform.right;
			
			// Enumerating the transform visits only the gib's direct children.
			foreach(Transform t in _gib.transform)
			{
				if (t.rigidbody)
				{
					t.rigidbody.AddForce(dir * 300);
				}
			}
		}
		else
		{
			Vector3 dir = Camera.main.transform.forward;
			foreach(Transform t in _gib.transform)
			{
				if (t.rigidbody)
				{
					t.rigidbody.AddForce(dir * 200);
				}
			}
		}
		
		Destroy(gameObject);
	}
}
