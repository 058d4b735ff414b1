/*
 * Static singleton that owns a full-screen GUITexture. show enables it, and Update disables it
 * again once no level is loading.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	public Texture2D texture;
	
	private static LoadingScreen instance;
	
	void Awake()
	{
		// A later copy destroys itself and also hides the texture, because instance still refers
		// to the first object.
		if (instance)
		{
			DestroyObject(this.gameObject);
			hide();
			return;
		}
		instance = this;
        
        // settings
		gameObject.AddComponent<GUITexture>();
		((GUITexture)GetComponent("GUITexture")).enabled = false;
		((GUITexture)GetComponent("GUITexture")).texture = texture;
		transform.position = new Vector3( 0.5f, 0.5f, 1f );
		
		DontDestroyOnLoad(this);
	}
	
	void Update()
	{
		if (!Application.isLoadingLevel)
		hide();
	
	}
	
	public static void show() 
	{
		if (!InstanceExists())
			return;
			
		((GUITexture)instance.GetComponent("GUITexture")).enabled = true;
	}

	public static void hide() 
	{
		if (!InstanceExists())
			return;
			
		((GUITexture)instance.GetComponent("GUITexture")).enabled = false;
	}

	private static bool InstanceExists()
	{
		return instance;
	}
}
