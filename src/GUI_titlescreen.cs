using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class GUI_titlescreen : MonoBehaviour
{
	private AsyncOperation async = null;

	public Texture2D loadingscreen;
	public Texture2D blackbg;
	public Texture2D title;
	public Texture2D playbutton; 
	
	public GUIStyle playbuttonstyle;
	
	public float playButtonSize = 1.0f;

    // The ratio is multiplied by the pixel values when determining the location
    // of the GUI elements. The value is based on the original Texture2D size.
    private float ratiox;
    private float native_width = 2048f;

    // Size modifier for the title texture
	public float titleelementsize = 1.0f;

    // GUI Element size and floating border modifiers
    public float guielementsize = 1.0f;
    public float guifloatborder = 5f;

    // Calculated size of the floating border value that uses the ratio
    private float floatborder;

    // Rect that specifies the position to display the title texture; top, left corner is origin
	private Rect titleRect;

    // Rect that specifies the location of the play button to begin the loading process
	private Rect playbuttonRect;
	
	public AudioClip clicksound ;
	
	private string gameId = "YOUR_UNITY_ADS_GAME_ID";
	
	/// <summary>
	/// Starts loading the "garage" scene. Once async is set, OnGUI switches to the loading view on
	/// the next repaint and the play button is no longer drawn.
	/// </summary>
	IEnumerator LoadALevel()
	{
		async = Application.LoadLevelAsync("garage");
		async.allowSceneActivation = true;
		yield return null;
	}

	// -------------------- UNITY CYCLE METHODS --------------------

	void Awake()
	{
	}

	// Initialization of the GUI elements
		void Start () 
	{
		Advertisement.Initialize (gameId);

        // Calculate ratio and floating border for resolution differences
        ratiox = Screen.width / native_width;
        // The border scales with screen width in the same way as the textures. For example, 5 on a
        // 1024-pixel-wide screen gives 2.5 pixels.
        floatborder = Screen.width * guifloatborder / native_width;


		// The title is centred horizontally and sits floatborder below the top edge. At 1024 wide,
		// ratiox is 0.5, so a 1000-pixel-wide title is drawn 500 wide.
		titleRect = new Rect(	Screen.width / 2f - title.width * ratiox / 2 * titleelementsize, 
		                     	floatborder,
		                     	title.width * ratiox * titleelementsize, 
		                     	title.height * ratiox * titleelementsize);
		                
		// The button is anchored to the bottom-right corner and inset by floatborder on both axes.
		playbuttonRect = new Rect(	Screen.width - playbutton.width * ratiox * guielementsize * playButtonSize - floatborder , 
		                          	Screen.height - playbutton.height * ratiox * guielementsize * playButtonSize - floatborder, 
		                          	playbutton.width * ratiox *  guielementsize * playButtonSize, 
		                          	playbutton.height * ratiox * guielementsize * playButtonSize);
	}

	void Update () 
	{
	}
	
	// Handle rendering of the GUI elements
	void OnGUI() 
	{
		// If loading started hide ...
		if (async != null)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackbg);
			GUI.DrawTexture(new Rect(Screen.width / 2f - loadingscreen.width * ratiox / 2, Screen.height / 2f - loadingscreen.height * ratiox / 2, 
			                         loadingscreen.width * ratiox, 
			                         loadingscreen.height * ratiox), loadingscreen);
			                         
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.fontSize = 30;
			// progress runs from 0 to 1, so 0.9 is shown as "90%".
			GUI.Label(new Rect( 0	, Screen.height / 2f	, Screen.width, Screen.height / 2f ), string.Format("{0:N0}%",(async.progress*100)));
		}
		else
		{
			GUI.DrawTexture(titleRect, title);
			
			if (GUI.Button(playbuttonRect, new GUIContent("", "Play"), playbuttonstyle)) 
			{
				StartCoroutine("LoadALevel");
			}
			
			// A button click sets GUI.changed, so the click sound plays once per press.
			if (GUI.changed)
				GetComponent<AudioSource>().PlayOneShot(clicksound);
		}
	}
}
