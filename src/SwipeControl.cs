/*
 * Debug view for single-finger swipes. processSwipe2 records where a touch began and ended, and
 * Update turns a finished touch into a one-frame delta that it labels Jump, Left or Right. OnGUI
 * marks both points and writes their coordinates to the debug texts.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
	public GUIText guiSwipe;
	public GUIText guiState;
	public GUIText guiSubst;

	public GUIText guiStartXY;
	public GUIText guiEndXY;
	
	private float SubtractionX = 0;
	private float SubtractionY = 0;
	/// <summary>
	/// 0 means idle or not exactly one finger, 1 means a touch began, and 2 means it ended this
	/// frame. Update resets 2 back to 0 after reading the delta.
	/// </summary>
	private int touchPhase = 0;
	
	private Vector2 swipeStart = Vector2.zero;
	private Vector2 swipeEnd = Vector2.zero;
	
	// Use this for initialization
	void Start () 
	{
		touchPhase = 0;
		SubtractionX = 0;
		SubtractionY = 0;
		swipeStart = Vector2.zero;
		swipeEnd = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{
		processSwipe2();
		
		if (touchPhase == 2)
		{
			SubtractionX = swipeEnd.x - swipeStart.x;
			SubtractionY = swipeEnd.y - swipeStart.y;
			touchPhase = 0;
		}
		else
		{
			SubtractionX = 0;
			SubtractionY = 0;
		}
		
		guiSubst.text = SubtractionX.ToString();

		// A vertical part larger than the horizontal one counts as a jump. For example, start
		// (100,200) and end (300,250) give X 200 and Y 50; since 50 minus 200 is not positive and
		// X is positive, the label is Swipe Right. When both deltas are zero nothing is rewritten,
		// so the last label stays.
		if ( Mathf.Abs(SubtractionY) - Mathf.Abs(SubtractionX) > 0)
		{
			guiSwipe.text = "Swipe Jump";
		}
		else
		{
			if (SubtractionX < 0)
			{
				guiSwipe.text = "Swipe Left";
			}
			else if (SubtractionX > 0)
			{
				guiSwipe.text = "Swipe Right";
			}
		}
		
	}
	
	void OnGUI ()
	{
		drawStartBox();
		drawEndBox();
	}
	
	void processSwipe2()
	{
		//---If there is only one finger touching the screen---
        if (Input.touchCount == 1)
        {
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began)
   			{
                swipeStart = touch.position;
                touchPhase = 1;
            }
			if (touch.phase == TouchPhase.Ended)
   			{
                touchPhase = 2;
                swipeEnd = touch.position;
            }
			
            guiState.text = touch.phase.ToString();

        }
		else
		{
			touchPhase = 0;
			guiState.text = "False...";
		}
	}
	
	void drawStartBox ()
	{
		if (swipeStart == Vector2.zero)	{ return; }
	
		// Touch positions count y from the bottom, but GUI rects count from the top, so y is
		// flipped.
		float y = Screen.height - swipeStart.y;
		float x = swipeStart.x;
		
		float width = 140;
		float height = 40;
		
		Rect r = new Rect(x, y, width, height);
		
		guiStartXY.text = "x:" + x.ToString() + " y:" + y.ToString();
		
		GUI.Label(r, "Start");
	}
	
	void drawEndBox ()
	{
		if (swipeEnd == Vector2.zero)	{ return; }
	
		float y = Screen.height - swipeEnd.y;
		float x = swipeEnd.x;
		
		float width = 140;
		float height = 40;
		
		Rect r = new Rect(x, y, width, height);
		
		guiEndXY.text = "x:" + x.ToString() + " y:" + y.ToString();
		
		GUI.Label(r, "End");
	}
}
