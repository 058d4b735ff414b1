/*
 * Loads saved progress for the garage. Start makes one leveltimes slot per entry in the main
 * camera GUI_garage's LevelCameras and fills them from PlayerPrefs. It then reads the owned cars
 * and the Facebook flag, and writes each level's time onto the TimeText of the matching child of
 * Levels, showing dashes for zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class playerstats : MonoBehaviour {

	private GUI_garage guigarage;

	public List<float> leveltimes = new List<float>();
	public List<float> texttimes = new List<float>();
	
	public bool car1bought = true;
	public bool car2bought = false;
	public bool car3bought = false;
	
	public bool facebookshared;

	// Use this for initialization
	void Start () 
	{
		guigarage = Camera.main.GetComponent<GUI_garage>();

		// This must run before LoadAllStats, which assigns by index and would throw on an empty
		// list.
		for (int i = 0; i < guigarage.LevelCameras.Count; i++)
		{
			leveltimes.Add(0f);
		}
		
		LoadAllStats();
		LoadCars();
		
		if (PlayerPrefs.GetInt("Facebook") > 0)	{ facebookshared = true; }
		
		int j=0;
		// Children are paired with times by order. More children than LevelCameras entries would
		// throw on leveltimes[j].
		foreach (Transform child in guigarage.Levels.transform)
		{
			if (leveltimes[j] == 0)
			{
				child.transform.Find("TimeText").GetComponent<TextMesh>().text = "--:--:---";
			}
			else
			{
				TimeSpan time = TimeSpan.FromSeconds( leveltimes[j] );
				
				string str = string.Format("{0:00}:{1:00}:{2:000}", time.Minutes, time.Seconds, time.Milliseconds );
				
				child.transform.Find("TimeText").GetComponent<TextMesh>().text = str;
			}
			
			j++;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void LoadAllStats()
	{
		// Load time for levels
		for (int i = 1; i < guigarage.LevelCameras.Count+1; i++)
		{
			// Keys are zero-padded below 10, so level 3 reads level03 and level 12 reads level12.
			if (i<10)
				leveltimes[i-1] = PlayerPrefs.GetFloat("level0"+i);
			else
				leveltimes[i-1] = PlayerPrefs.GetFloat("level"+i);
		}
	}
	
	public void LoadCars ()
	{
		car1bought = true;
		
		if (PlayerPrefs.GetInt("car02") > 0) { car2bought = true; }
		if (PlayerPrefs.GetInt("car03") > 0) { car3bought = true; }
		
	}
	
	public void DeleteStats()
	{
		PlayerPrefs.DeleteAll();
	}
	
	string FormatTime (float time) 
	{ 
		
		int intTime = (int)time; 
		int minutes = intTime / 60; 
		int seconds = intTime % 60; 
		int fraction = (int)(time * 1000f);
		fraction  = fraction % 1000;
		
		string text = string.Format ("{0:00}:{1:00}:{2:000}", minutes, seconds, fraction);
		 
		return text;
	}
	
	
}
