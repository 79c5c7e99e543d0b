/*
 * Keeps integer health, which Damage lowers and a repeating timer raises by one point every
 * regenRate seconds up to 100, and draws it in the top-left corner.
 */
using UnityEngine;

public class Health : MonoBehaviour 
{
	public float regenRate = 1f;
	public bool showHealth = true;

	private int health = 100;

	// Use this for initialization
	void Start () 
	{
		InvokeRepeating("HealthRegen", regenRate, regenRate);
	}
	
	public void Damage(int dmg)
	{
		health -= dmg;
	}
	
	void HealthRegen()
	{
		if (health < 100)
			health++;
	}
	
	void OnGUI()
	{
		if (!showHealth)
			return;
		
		// The tint moves from white at 0 toward red at 100.
		GUI.color = Color.Lerp(Color.white, Color.red, health/100f);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.fontSize = 32;
		GUI.Label(new Rect(0,0,100,100), health.ToString());
	}
}
