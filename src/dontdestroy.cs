/*
 * Keeps the first instance alive across scene loads and destroys any later duplicates.
 */
using UnityEngine;

public class dontdestroy : MonoBehaviour {
	
	public void Awake()
	{
		DontDestroyOnLoad(this);
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);
		}
	}
	
}
