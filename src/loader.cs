using UnityEngine;
using System.Collections;

public class loader : MonoBehaviour {
	
	private AsyncOperation async = null; // When loading a level or other resource in the background, you can use the AsyncOperation class 
	
	IEnumerator LoadALevel ()	{
		async = Application.LoadLevelAsync(2); 
		// With activation off, the scene loads but is not switched to, and progress stops at 0.9.
		async.allowSceneActivation = false;
		yield return async; 
	}
	
	// Update is called once per frame
	void Update () {
	 if(Input.GetKeyDown("space")) 	
	 	StartCoroutine("LoadALevel");
	 	
	 // This logs progress every frame once a load has started.
	 if  (async != null)	
	 Debug.Log(async.progress.ToString());
	}
	
	void OnGUI()
	{
		if (async != null)
		{
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.fontSize = 50;
			
			GUI.Label(new Rect( 0 	, 0	, 100 , 50 ), string.Format("{0:N0}%",(async.progress*100)));
		}
	}
}
