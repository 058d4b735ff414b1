/*
 * Sets purchased if the saved PlayerPrefs Purchased integer is positive, checking in both Awake
 * and Start.
 */
using UnityEngine;

public class Purchases : MonoBehaviour {
	
	public bool purchased = false;
	
	void Awake()
	{
		int i = PlayerPrefs.GetInt("Purchased");
		if (i>0)	{ purchased = true; }
	}
	
	void Start()
	{
		int i = PlayerPrefs.GetInt("Purchased");
		if (i>0)	{ purchased = true; }
	}
}
