/*
 * Persistent singleton that carries the level, car, control, sound, music and shadow choices
 * between scenes; other scripts find it through the Settings tag. Each frame it applies shadowon
 * to the light found by the name Directional light, which it looks up again after every level
 * load.
 */
using UnityEngine;

public class Settings : MonoBehaviour 
{	
	public int currentlevel;
	public int currentcar;
	public int currentcontrol;
	
	
	private Light mainlight;

	public bool soundon = true;
	public bool shadowon = true;
	public bool musicon = true;

	public bool levelmenu = false;
	public bool carmenu = false;
	public bool controlmenu = false;
	
	public void Awake()
	{
		DontDestroyOnLoad(this);
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// Re-applies the current screen size in fullscreen mode.
		Screen.SetResolution(Screen.width,Screen.height,true);
		mainlight = GameObject.Find("Directional light").GetComponent<Light>();
	}
	
	void OnLevelWasLoaded(int level)
	{
		mainlight = GameObject.Find("Directional light").GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (mainlight)
		{
			if (shadowon)
				{ mainlight.shadows = LightShadows.Soft; }
			else
				{ mainlight.shadows = LightShadows.None; }
		}
	
	}
}
