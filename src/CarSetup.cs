/*
 * Turns on one car model when the scene loads. The model index comes from the Settings object's
 * currentcar if a Settings-tagged object exists, otherwise from activecar.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarSetup : MonoBehaviour
{
	private Settings settings;
	
	public int activecar = 0;
	
	public List<GameObject> CarModels = new List<GameObject>();
	void Awake()
	{
		if (GameObject.FindGameObjectWithTag("Settings"))
		settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<Settings>();
		
		if (settings)
			CarModels[settings.currentcar].SetActive(true);
		else
			CarModels[activecar].SetActive(true);
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
