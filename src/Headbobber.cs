/*
 * Bobs the object's local height around midpoint while movement input is held, following a sine
 * wave whose phase resets when input stops.
 */
using UnityEngine;

public class Headbobber : MonoBehaviour 
{
	public float bobbingSpeed = 0.18f;
	public float bobbingAmount = 0.2f;
	public float midpoint = 2.0f;

	float timer = 0.0f;
	
	// Update is called once per frame
	void Update () 
	{
		float waveslice = 0.0f;
		float horizontal = Input.GetAxis ("Horizontal");
		float vertical = Input.GetAxis ("Vertical");
		
		// With no input the phase returns to zero, so the next step starts the wave from the
		// middle.
		if (Mathf.Abs (horizontal) == 0 && Mathf.Abs (vertical) == 0) 
		{
			timer = 0.0f;
		}
		else 
		{
			waveslice = Mathf.Sin (timer);
			timer = timer + bobbingSpeed * Time.deltaTime;
			if (timer > Mathf.PI * 2) 
			{
				timer = timer - (Mathf.PI * 2);
			}
		}
		
		if (waveslice != 0) 
		{
			float translateChange = waveslice * bobbingAmount;
			// Input strength scales the bob. Axes of 0.5 and 0.8 sum to 1.3, which is clamped to 1
			// and gives full amplitude.
			float totalAxes = Mathf.Abs (horizontal) + Mathf.Abs (vertical);
			totalAxes = Mathf.Clamp (totalAxes, 0.0f, 1.0f);
			translateChange = totalAxes * translateChange;
			Vector3 v3T = transform.localPosition;
			v3T.y = midpoint + translateChange;
			transform.localPosition = v3T;
		} 
		else 
		{
			Vector3 v3T = transform.localPosition;
			v3T.y = midpoint;
			transform.localPosition = v3T;
		}
	}
}
