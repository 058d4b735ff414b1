using UnityEngine;

public class WheelInfo : MonoBehaviour
{
	public float skidcalc = 0.0f;
	private float skidcalctarget = 0.0f;
	
	public float wheelradius = 0.67200005f;

	
	// Use this for initialization
	void Start () 
	{}
	
	// Update is called once per frame
	void Update () 
	{}
	
	/// <summary>
	/// Leaving contact resets the skid value immediately rather than easing it down.
	/// </summary>
	void OnCollisionExit (Collision collisionInfo)
	{
		skidcalc = 0.0f;
		skidcalctarget = 0.0f;
	}
	
	void OnCollisionStay (Collision collisionInfo)
	{
		skidcalctarget = 0.0f;
		
		string name = collisionInfo.transform.name;
		
		if (name == "Terrain")
		{
		Rigidbody wheel = this.GetComponent<Rigidbody>();
			
		// The gap between body speed and rim speed is the slip. Body speed 10 with rim speed 5
		// gives a target of 1.
		float rimspeed = wheel.angularVelocity.magnitude * wheelradius;
		
		skidcalctarget = Mathf.Abs(wheel.velocity.magnitude - rimspeed)/5.0f;
		
		// The value eases toward the target at a rate of about 5 per second, so it does not jump
		// between frames.
		skidcalc = Mathf.Lerp(skidcalc, skidcalctarget, Time.deltaTime*5.0f);
		}
	}
}
