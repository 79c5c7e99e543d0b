/*
 * Wanders the object between points a set height above the ground. Each leg eases from origin to
 * target, and when a leg ends a new target is found by casting a ray down onto a random spot.
 */
using UnityEngine;

public class Firefly : MonoBehaviour 
{
	public float speed = 1.0f;
	public float height = 1.0f;
	
	private Vector3 origin;
	private Vector3 target;
	private float t;
	
	// Use this for initialization
	void Start () 
	{
		origin = transform.position;
		// Casts down from 100 units up, over x in 58–89 and z in 40–105.
		Ray r = new Ray(new Vector3(Random.Range(58f,89f),0,Random.Range(40f,105f)) + Vector3.up * 100, Vector3.down);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(r, out hit))
		{
			target = hit.point + Vector3.up * height;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A leg lasts 1/speed seconds, e.g. 0.5 seconds at speed 2. If the ray misses, target
		// keeps its previous value.
		t += Time.deltaTime * speed;
		if (t >= 1f)
		{
			transform.position = target;
			t = 0;
			origin = target;
			Ray r = new Ray(new Vector3(Random.Range(58f,89f),0,Random.Range(40f,105f)) + Vector3.up * 100, Vector3.down);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(r, out hit))
			{
				target = hit.point + Vector3.up * height;
			}
		}
		
		transform.position = Vector3.Lerp(origin, target, Mathf.SmoothStep(0,1,t));
	}
}
