/*
 * Makes an object drift slightly around a base position. Two coroutines each wander an offset
 * between random points within distance, and Update places the object at their midpoint. GoTo
 * slides the base itself, so the drift continues during the move.
 */
using UnityEngine;
using System.Collections;

public class RandomSway : MonoBehaviour 
{
	/// <summary>
	/// Used as the seconds each offset takes per leg, so larger values sway more slowly.
	/// </summary>
	public float speed = 5f;	// speed of interpolation
	public float distance = 0.3f;
	
	Vector3 startPos;
	Vector3 offset1;
	Vector3 offset2;

	// Use this for initialization
	void Start () 
	{
		startPos = transform.localPosition;
	
		StartCoroutine(Point1Slerp());
		StartCoroutine(Point2Slerp());
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.localPosition = startPos + Vector3.Lerp(offset1, offset2, 0.5f);
	}
	
	public void GoTo(Vector3 pos, float time)
	{
		StartCoroutine(SlerpPos(pos, time));	
	}
	
	IEnumerator SlerpPos(Vector3 target, float time)
	{
		Vector3 prev = startPos;
		float t = 0f;
		while (t < time)
		{
			startPos = Vector3.Lerp(prev, target, Mathf.SmoothStep(0,1,t / time));
			yield return null;
			t+= Time.deltaTime;
		}
		
		// Snaps exactly to target, since the loop ends before the eased value reaches 1.
		startPos = target;
	}
	
	IEnumerator Point1Slerp()
	{
		Vector3 prev = Vector3.zero;
		while (true)
		{
			Vector3 target = Random.insideUnitSphere * distance;
			float t = 0f;
			while (t < speed)
			{
				offset1 = Vector3.Lerp(prev, target, Mathf.SmoothStep(0,1,t / speed));
				yield return null;
				t+= Time.deltaTime;
			}
			prev = target;
		}
	}
	
	IEnumerator Point2Slerp()
	{
		Vector3 prev = Vector3.zero;
		
		// Starting half a leg later keeps the two offsets out of step, which smooths the averaged
		// motion. With speed 5, the second offset begins after 2.5 seconds.
		yield return new WaitForSeconds(speed/2);
		
		while (true)
		{
			Vector3 target = Random.insideUnitSphere * distance;
			float t = 0f;
			while (t < speed)
			{
				offset2 = Vector3.Lerp(prev, target, Mathf.SmoothStep(0,1,t / speed));
				yield return null;
				t+= Time.deltaTime;
			}
			prev = target;
		}
	}
}
