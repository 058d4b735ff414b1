/*
 * Draws four touch-control textures along the bottom of the screen on each GUI pass. Start works
 * out their squares once from touchButtonSize and the screen size, so a later resolution change
 * keeps the old layout.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour
{
	public float touchButtonSize = 100f;
	public Rect touchLeftRect;
	public Rect touchRightRect;
	public Rect touchUpRect;
	public Rect touchDownRect;
	
	public Texture2D touchLeftTexture;
	public Texture2D touchRightTexture;
	public Texture2D touchUpTexture;
	public Texture2D touchDownTexture;
	
	void Start () 
	{
		// Up and down sit bottom-left, and left and right sit bottom-right, with every top edge
		// 1.5 button sizes above the bottom. For example, size 100 on a 1280×720 screen puts up at
		// x 50, down at 200, left at 980 and right at 1130, all at y 570.
		touchUpRect = new Rect(touchButtonSize/2, Screen.height - touchButtonSize*1.5f, touchButtonSize, touchButtonSize);
		touchDownRect = new Rect(touchButtonSize*2, Screen.height - touchButtonSize*1.5f, touchButtonSize, touchButtonSize);
		touchLeftRect = new Rect(Screen.width - touchButtonSize*3, Screen.height - touchButtonSize*1.5f, touchButtonSize, touchButtonSize);
		touchRightRect = new Rect(Screen.width - touchButtonSize*1.5f, Screen.height - touchButtonSize*1.5f, touchButtonSize, touchButtonSize);
	}

	void Update () 
	{
	}
	
	void OnGUI() 
	{
		// showing dynamic control buttons
		GUI.DrawTexture(touchUpRect, touchUpTexture);
		GUI.DrawTexture(touchLeftRect, touchLeftTexture);
		GUI.DrawTexture(touchDownRect, touchDownTexture);
		GUI.DrawTexture(touchRightRect, touchRightTexture);
	}
}
