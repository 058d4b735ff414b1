/*
 * Sets the main camera's GUI_ingame win flag when a PlayerChassis-tagged collider enters this
 * trigger.
 */
using UnityEngine;

public class CheckFinishTrigger : MonoBehaviour
{
	public GUI_ingame guiingame;
	
	// Use this for initialization
	void Start () 
	{
		guiingame = Camera.main.transform.GetComponent<GUI_ingame>();
	}
	
	void OnTriggerEnter (Collider col)
	{
		if (col.transform.tag == "PlayerChassis")
		{
			guiingame.win = true;
		}
	
	}
}
