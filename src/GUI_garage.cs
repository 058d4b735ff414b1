/*
 * Runs a garage menu scene drawn with Unity's immediate-mode GUI. A front menu switches into
 * level, car or control selection, and in each of those modes the main camera glides toward the
 * camera of the chosen entry. Awake gathers those cameras from child objects and finds shared
 * components by tag. Start restores the saved choices from Settings and lays out every button
 * rectangle once, scaled to the screen width. Each frame, Update moves the camera and reads
 * touches through processSwipe2; OnGUI then uses the resulting swipe and tap fields to step
 * between entries, buy cars, confirm a choice or start loading a level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

//Load the next scene gradually with progress bar. 
public class GUI_garage : MonoBehaviour {

	public GUIText gtext;
	private bool adsShowing = false;
	/// <summary>
	/// Identifier handed to Advertisement.Initialize at the end of Start.
	/// </summary>
	private string gameId = "YOUR_GAME_ID";
	
	/// <summary>
	/// Set to true after an ad is shown and never cleared here, so this component shows at most one
	/// ad in its lifetime.
	/// </summary>
	private bool showedStartAd = false;

	/// <summary>
	/// Used with Time.deltaTime as the Lerp factor, so the camera covers a fixed share of the
	/// remaining gap each frame: at 60 fps and 5 that is about 0.083, or roughly 8 percent per
	/// frame.
	/// </summary>
	public int camspeed = 5;

	/// <summary>
	/// Update plays cashiersound once when this is true and then clears it. If sound is off the
	/// flag stays set, so the clip plays as soon as sound is turned back on.
	/// </summary>
	public bool cashiersoundplay = false;

//Loading next level
private AsyncOperation async;
	
	/// <summary>
	/// Stores the load operation in async before yielding; OnGUI treats a non-null async as the
	/// loading state and draws only the progress overlay from then on. Callers pass CamTarget + 1,
	/// so level camera i maps to build index i + 1.
	/// </summary>
	IEnumerator LoadALevel(int level) {
		async = Application.LoadLevelAsync(level);

		// Wait until done
		yield return async;
	}



/// <summary>
/// Drawn only while async is non-null: blackbg fills the screen and loadingscreen is centred on it
/// at ratiox scale.
/// </summary>
public Texture2D loadingscreen;
public Texture2D blackbg;

	// Settings script
Settings settings;

	/// <summary>
	/// The children of these three parents are walked in order by GetCameras, so child order sets
	/// the index each target field uses.
	/// </summary>
	public GameObject Levels;
	public GameObject Cars;
	public GameObject Controls;

	/// <summary>
	/// Filled in GetCameras and indexed by CamTarget, CarCamTarget and ControlCamTarget; each index
	/// wraps around the list's Count when stepped.
	/// </summary>
	public List<Camera> LevelCameras = new List<Camera>();
	public List<Camera> CarCameras = new List<Camera>();
	public List<Camera> ControlCameras = new List<Camera>();

	/// <summary>
	/// Indexed by settings.currentcar; SetCarModel keeps exactly the entry at that index active.
	/// </summary>
	public List<GameObject> CarModels = new List<GameObject>();
	/// <summary>
	/// The placard renderers get carboughtmat or cardefmat in SetCarPlacards, depending on the
	/// playerstats bought flags.
	/// </summary>
	public GameObject carplacard02;
	public GameObject carplacard03;
	public Material cardefmat;
	public Material carboughtmat;

	/// <summary>
	/// Indices of the entry currently being viewed in each selection mode; they are written back to
	/// Settings only when a choice is confirmed.
	/// </summary>
	private int CamTarget;
	private int CarCamTarget;
	private int ControlCamTarget;

	 
	/// <summary>
	/// Found by tag in Awake or Start, so those tagged objects must exist in the scene before this
	/// component starts.
	/// </summary>
	Purchases purchases;
	playerstats plstats;

	AdTimer adtimer;
	LeaderBoards leaderboards;

	/// <summary>
	/// Public, but Start overwrites it with the component found on the object tagged Coins.
	/// </summary>
	public coinscomp coinscomponent;
 
//Main camera
public Camera maincam;

// Title rect ratio
private Rect titleRect;
/// <summary>
/// Set in Start; a tap that starts inside it counts as a click on the centred entry.
/// </summary>
private Rect screencenterarea;



// Physical size
public float titleelementsize = 1.0f;
/// <summary>
/// Global multiplier on every button size, applied together with each button's own size field.
/// </summary>
public float guielementsize = 1.0f;
/// <summary>
/// Screen-edge margin in design pixels; Start converts it to floatborder.
/// </summary>
public float guifloatborder = 5;
private string url = "http://www.privacy-pages.example/privacy_policy.html";

/// <summary>
/// Design width the textures are authored for; every texture size and offset is multiplied by
/// Screen.width / native_width.
/// </summary>
private float native_width = 2048;





// Coin Background
public Texture2D getcoinsbutton;
public Texture2D coinbackgr;
public Texture2D coinbutton;
public Texture2D buybutton;
public Texture2D carbutton;
public Texture2D garagebutton;
public Texture2D playbutton;
public Texture2D storebutton;
public Texture2D helpbutton;
public Texture2D leftbutton;
public Texture2D rightbutton;

public Texture2D soundbutton;
public Texture2D musicbutton;
public Texture2D shadowbutton;
public Texture2D privacybutton;

public Texture2D steerbutton;
public Texture2D leaderboardsbutton;

/// <summary>
/// Per-button size multipliers and border offsets; the border values are in design pixels and are
/// scaled by ratiox wherever they are used.
/// </summary>
public float playButtonSize       = 1.0f;
public float storeButtonSize      = 1.0f;
public float storeButtonBorder    = 1.0f;
public float garageButtonSize     = 1.0f;
public float garageButtonBorder   = 1.0f;
public float carButtonSize        = 1.0f;
public float carButtonBorder      = 1.0f;
public float steerButtonSize      = 1.0f;
public float steerButtonBorder    = 1.0f;
public float leaderboardsButtonSize      = 1.0f;
public float leaderboardsButtonBorder    = 1.0f;
public float buyButtonSize        = 1.0f;
public float buyButtonBorder      = 1.0f;
public float coinButtonSize       = 1.0f;
public float coinButtonBorder     = 1.0f;
public float getcoinsButtonSize   = 1.0f;
public float getcoinsButtonBorder = 1.0f;
public float helpButtonSize       = 1.0f;
public float helpButtonBorder     = 1.0f;
public float leftButtonSize       = 1.0f;
public float rightButtonSize      = 1.0f;
public float soundButtonSize      = 1.0f;
public float soundButtonBorder    = 1.0f;
public float musicButtonSize      = 1.0f;
public float musicButtonBorder    = 1.0f;
public float shadowButtonSize     = 1.0f;
public float shadowButtonBorder   = 1.0f;
public float privacyButtonSize     = 1.0f;
public float privacyButtonBorder   = 1.0f;

/// <summary>
/// Computed once in Start. garagebuttonRect is also rebuilt in OnGUI whenever garageButtonBorder
/// changes.
/// </summary>
private Rect getcoinsbuttonRect;
private Rect cointextRect;
private Rect coinbackgrRect;
private Rect coinbuttonRect;
private Rect buybuttonRect;
private Rect carbuttonRect;
private Rect garagebuttonRect;
private Rect playbuttonRect;
private Rect storebuttonRect;
private Rect helpbuttonRect;
private Rect leftbuttonRect;
private Rect rightbuttonRect;
private Rect soundbuttonRect;
private Rect musicbuttonRect;
private Rect shadowbuttonRect;
private Rect privacybuttonRect;
private Rect steerbuttonRect;
private Rect leaderboardsbuttonRect;

//Sounds
public AudioClip clicksound;
public AudioClip cashiersound;
public AudioClip enginerevsound;

//Buttons styles
public GUIStyle playbuttonstyle;
public GUIStyle storebuttonstyle;
public GUIStyle storerestorebuttonstyle;
public GUIStyle garagebuttonstyle;
public GUIStyle carbuttonstyle;
public GUIStyle buybuttonstyle;
public GUIStyle coinbuttonstyle;
public GUIStyle getcoinsbuttonstyle;
public GUIStyle helpbuttonstyle;
public GUIStyle leftbuttonstyle;
public GUIStyle rightbuttonstyle;
public GUIStyle soundbuttonstyle;
public GUIStyle musicbuttonstyle;
public GUIStyle shadowbuttonstyle;
public GUIStyle privacybuttonstyle;
public GUIStyle steerbuttonstyle;
public GUIStyle leaderboardsbuttonstyle;
public GUIStyle cointextstyle;

//Screen ratio
public float ratiox;
/// <summary>
/// Edge margin in screen pixels: with guifloatborder 5 on a 1024-wide screen it is 5 * 1024 / 2048
/// = 2.5.
/// </summary>
public float floatborder;

/// <summary>
/// swipeStart is where the current touch began. processSwipe2 sets it, and OnGUI tests it against
/// screencenterarea.
/// </summary>
private Vector2 swipeStart = Vector2.zero;
private Vector2 swipeEnd = Vector2.zero;

/// <summary>
/// Start x minus current x while a touch is tracked, so it is positive when the finger has moved
/// toward smaller x. OnGUI steps one entry when it passes 150 or -150.
/// </summary>
private float swipeX = 0;
/// <summary>
/// 0 means no single touch, 1 means the touch is being tracked, and 2 means the touch has ended or
/// a swipe was already used. swipeX only updates in phase 1.
/// </summary>
private int touchPhase;
/// <summary>
/// Set by processSwipe2 for a short tap that began in the centre area, and cleared by OnGUI when it
/// acts on the tap or on any button.
/// </summary>
private bool touchclicked;

/// <summary>
/// Cameras are gathered here, before Start, because Update indexes the camera lists from the first
/// frame on.
/// </summary>
void Awake()
{
	GetCameras ();
	
	// Settings and Purchases are read from the same tagged object, so both components must sit on
	// it.
	settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<Settings>();
	purchases = GameObject.FindGameObjectWithTag("Settings").GetComponent<Purchases>();
	adtimer = GameObject.FindGameObjectWithTag("AdTimer").GetComponent<AdTimer>();
}






// Use this for initialization
void Start () {

	// The level menu opens on the level saved in Settings.
	CamTarget = settings.currentlevel;
	// These lookups run in Start rather than Awake; nothing reads these fields before the first
	// Update or OnGUI.
	plstats = GameObject.FindGameObjectWithTag("PlayerStats").GetComponent<playerstats>();

	coinscomponent = GameObject.FindGameObjectWithTag("Coins").GetComponent<coinscomp>();
	leaderboards = GameObject.FindGameObjectWithTag("LeaderBoards").GetComponent<LeaderBoards>();
	
	// Setting Up Button boundries
	
	ratiox = Screen.width / native_width;
	
	// ratiox divides by a float, so it keeps a fraction: 1024 / 2048 gives 0.5. Every rect below
	// multiplies texture sizes by it. The play button is anchored bottom-right, for example a
	// 256-pixel texture on a 1024-wide screen is 128 wide at x = 1024 - 128 - 2.5.
	floatborder = Screen.width * guifloatborder / native_width;

	// Play button
	playbuttonRect   = new Rect(Screen.width - playbutton.width * ratiox * guielementsize * playButtonSize - floatborder, Screen.height - playbutton.height * ratiox * guielementsize * playButtonSize - floatborder, playbutton.width * ratiox * guielementsize * playButtonSize , playbutton.height * ratiox * guielementsize * playButtonSize);

	// Coin background
	coinbackgrRect   = new Rect(Screen.width - floatborder - coinbackgr.width * ratiox * guielementsize , floatborder, coinbackgr.width * ratiox * guielementsize , coinbackgr.height * ratiox * guielementsize );
	// Same box as the coin background, shifted right by 40 design pixels so the count clears the
	// coin icon.
	cointextRect     = new Rect(Screen.width - floatborder - coinbackgr.width * ratiox * guielementsize + 40 * ratiox , floatborder, coinbackgr.width * ratiox * guielementsize , coinbackgr.height * ratiox * guielementsize );
		
	// Miscellanious
	garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
	// These buttons share the play button's bottom-right anchor; a larger border value pushes a
	// button further left of it.
	carbuttonRect       = new Rect(Screen.width - carbutton.width * ratiox * guielementsize*carButtonSize - floatborder - carButtonBorder*ratiox, Screen.height - carbutton.height * ratiox * guielementsize*carButtonSize - floatborder, carbutton.width * ratiox * guielementsize*carButtonSize, carbutton.height * ratiox * guielementsize*carButtonSize);
	steerbuttonRect     = new Rect(Screen.width - steerbutton.width * ratiox * guielementsize*steerButtonSize - floatborder - steerButtonBorder*ratiox, Screen.height - steerbutton.height * ratiox * guielementsize*steerButtonSize - floatborder, steerbutton.width * ratiox * guielementsize*steerButtonSize, steerbutton.height * ratiox * guielementsize*steerButtonSize);
	leaderboardsbuttonRect     = new Rect(Screen.width - leaderboardsbutton.width * ratiox * guielementsize*leaderboardsButtonSize - floatborder - leaderboardsButtonBorder*ratiox, Screen.height - leaderboardsbutton.height * ratiox * guielementsize*leaderboardsButtonSize - floatborder, leaderboardsbutton.width * ratiox * guielementsize*leaderboardsButtonSize, leaderboardsbutton.height * ratiox * guielementsize*leaderboardsButtonSize);
	getcoinsbuttonRect  = new Rect(Screen.width - getcoinsbutton.width * ratiox * guielementsize*carButtonSize - floatborder - getcoinsButtonBorder*ratiox, Screen.height - getcoinsbutton.height * ratiox * guielementsize*carButtonSize - floatborder, getcoinsbutton.width * ratiox * guielementsize*carButtonSize, getcoinsbutton.height * ratiox * guielementsize*carButtonSize);
	buybuttonRect       = new Rect(Screen.width - buybutton.width * ratiox * guielementsize*buyButtonSize - floatborder - buyButtonBorder*ratiox, Screen.height - buybutton.height * ratiox * guielementsize*buyButtonSize - floatborder, buybutton.width * ratiox * guielementsize*buyButtonSize, buybutton.height * ratiox * guielementsize*buyButtonSize);
	coinbuttonRect      = new Rect(Screen.width - coinbutton.width * ratiox * guielementsize*getcoinsButtonSize - floatborder - coinButtonBorder*ratiox, Screen.height - coinbutton.height * ratiox * guielementsize*getcoinsButtonSize - floatborder, coinbutton.width * ratiox * guielementsize*getcoinsButtonSize, coinbutton.height * ratiox * guielementsize*getcoinsButtonSize);

	// Arrows
	rightbuttonRect    = new Rect(Screen.width - rightbutton.width * ratiox * guielementsize*rightButtonSize - floatborder, Screen.height/2.5f - rightbutton.height/2 * ratiox * guielementsize*rightButtonSize, rightbutton.width * ratiox * guielementsize*rightButtonSize, rightbutton.height * ratiox * guielementsize*rightButtonSize);
	// The arrows sit at opposite edges, centred on 40 percent of the screen height. height / 2 is
	// integer division on the texture size before scaling.
	leftbuttonRect     = new Rect(floatborder, Screen.height/2.5f - leftbutton.height/2 * ratiox * guielementsize*leftButtonSize, leftbutton.width * ratiox * guielementsize*leftButtonSize, leftbutton.height * ratiox * guielementsize*leftButtonSize);

	// Bottom Left Buttons
	soundbuttonRect     = new Rect(floatborder, Screen.height - soundbutton.height * ratiox * guielementsize*soundButtonSize - floatborder - soundButtonBorder*ratiox, soundbutton.width * ratiox * guielementsize*soundButtonSize, soundbutton.height * ratiox * guielementsize*soundButtonSize);
	// The sound, music and shadow toggles stack at the bottom-left, and their border values lift
	// them upward.
	musicbuttonRect     = new Rect(floatborder, Screen.height - musicbutton.height * ratiox * guielementsize*musicButtonSize - floatborder - musicButtonBorder*ratiox, musicbutton.width * ratiox * guielementsize*musicButtonSize, musicbutton.height * ratiox * guielementsize*musicButtonSize);
	shadowbuttonRect    = new Rect(floatborder, Screen.height - shadowbutton.height * ratiox * guielementsize*shadowButtonSize - floatborder - shadowButtonBorder*ratiox, shadowbutton.width * ratiox * guielementsize*shadowButtonSize, shadowbutton.height * ratiox * guielementsize*shadowButtonSize);
	// The privacy button goes one button width plus its border to the right of the left edge,
	// beside the toggles.
	privacybuttonRect    = new Rect(floatborder + privacybutton.width * ratiox * guielementsize*privacyButtonSize + privacyButtonBorder*ratiox, Screen.height - privacybutton.height * ratiox * guielementsize*privacyButtonSize - floatborder - privacyButtonBorder*ratiox, privacybutton.width * ratiox * guielementsize*privacyButtonSize, privacybutton.height * ratiox * guielementsize*privacyButtonSize);
	
	// Middle area of the screen, for clicks
	screencenterarea  = new Rect(Screen.width/3f, Screen.height/4f, Screen.width/3f, Screen.height/4f*2f);
	
//Set Car model
	SetCarModel ();
	// SetCarModel reads settings.currentcar directly, so running it before these assignments
	// changes nothing.
	CarCamTarget = settings.currentcar;	

	//Set Control Camera
	ControlCamTarget = settings.currentcontrol;	
	
	SetCarPlacards ();
	
	// Initialisation only starts here; Update keeps polling IsReady before it shows anything.
	Advertisement.Initialize (gameId);
}


// Update is called once per frame
void Update () {


//Show ad when the timer allows it
	if (Advertisement.IsReady ("video") && !showedStartAd && adtimer.timetoshow) {
		// Shows only when a video placement is ready, no ad has been shown yet, and the AdTimer
		// allows it. The timer's flag and count are reset so it starts counting again.
		Debug.Log("Showing ad");
			showedStartAd = true;
		adtimer.timetoshow = false;
			adtimer.timer = 0;
			Advertisement.Show();
		}
	


	// In each selection mode, touches are read first. The camera then eases toward the selected
	// entry's camera and is nudged by swipeX / 10000, for example 0.015 units for a 150-pixel
	// drag, so it follows the finger before the next step.
	if(settings.levelmenu){
		processSwipe2();
		Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, LevelCameras[CamTarget].transform.position, Time.deltaTime * camspeed);
		Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z - (swipeX/10000));

		Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, LevelCameras[CamTarget].transform.rotation, Time.deltaTime * camspeed);
	}
	
	else if(settings.carmenu){
		// The car menu nudges along x, while the level and control menus nudge along z with
		// opposite signs.
		processSwipe2();
		Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, CarCameras[CarCamTarget].transform.position, Time.deltaTime * camspeed);
		Camera.main.transform.position = new Vector3(Camera.main.transform.position.x - (swipeX/10000), Camera.main.transform.position.y, Camera.main.transform.position.z);	
		Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, CarCameras[CarCamTarget].transform.rotation, Time.deltaTime * camspeed);
	}

	else if(settings.controlmenu){
		// processSwipe2 runs only in the three selection modes, so the front menu never updates
		// the swipe fields.
		processSwipe2();
		Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, ControlCameras[ControlCamTarget].transform.position, Time.deltaTime * camspeed);
		Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + (swipeX/10000));		
		Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, ControlCameras[ControlCamTarget].transform.rotation, Time.deltaTime * camspeed);
	}
	
	else {
		// With no selection menu open, the camera eases back to the CameraMain object found in
		// GetCameras.
		Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, maincam.transform.position, Time.deltaTime * camspeed);
		Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, maincam.transform.rotation, Time.deltaTime * camspeed);
	}

// The inner if belongs to the sound check, so the flag is consumed only when sound is on.
if (settings.soundon)
		if(cashiersoundplay){
		GetComponent<AudioSource>().PlayOneShot(cashiersound);
		cashiersoundplay = false;
}
}

/// <summary>
/// Deactivates every model and then activates the saved one; a currentcar outside 0..Count-1 makes
/// the indexer throw.
/// </summary>
void SetCarModel () {

	for (int i = 0; i < CarModels.Count; i++) {
			CarModels[i].SetActive(false);
		}

	CarModels[settings.currentcar].SetActive(true);
}

/// <summary>
/// Public, and called from Start and right after each purchase so a bought car's placard switches
/// material at once.
/// </summary>
public void SetCarPlacards () {
	if (plstats.car2bought) {
		carplacard02.GetComponent<Renderer>().material = carboughtmat;
	}
	else {
		carplacard02.GetComponent<Renderer>().material =  cardefmat;
	}
	
		if (plstats.car3bought) {
		carplacard03.GetComponent<Renderer>().material = carboughtmat;
	}
	else {
		carplacard03.GetComponent<Renderer>().material =  cardefmat;
	}
}

/// <summary>
/// Each child of Levels, Cars and Controls must hold a child with the exact name searched for,
/// because GetComponent is called on the Find result. Cameras are appended in child order.
/// </summary>
void GetCameras() {
	maincam = GameObject.Find ("CameraMain").GetComponent<Camera>();
	foreach (Transform child in Levels.transform) {
			LevelCameras.Add(child.transform.Find("LevelCamera").GetComponent<Camera>());
		}
	
	foreach (Transform child in Cars.transform) {
			CarCameras.Add(child.transform.Find("CarCamera").GetComponent<Camera>());
		}
	
	foreach (Transform child in Controls.transform) {
			ControlCameras.Add(child.transform.Find("ControlsCam").GetComponent<Camera>());
		}
}

/// <summary>
/// OnGUI can run several times per frame for layout and input events, so each button test below can
/// also fire on any of those passes. The coin counter is drawn in every state, including loading.
/// </summary>
void OnGUI(){


	GUI.DrawTexture(coinbackgrRect, coinbackgr);
	// Font size follows the screen width: 40 design pixels becomes 20 on a 1024-wide screen.
	cointextstyle.fontSize = (int)(ratiox * 40);
	GUI.Label (cointextRect, coinscomponent.coins.ToString(), cointextstyle);

// Loader Menu
	if (async != null) {

		//loadingscreen
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackbg);
		// While loading, only the overlay and the coin counter are drawn, so no menu input is
		// possible.
		GUI.DrawTexture(new Rect(Screen.width/2f - loadingscreen.width * ratiox / 2, Screen.height/2f - loadingscreen.height * ratiox / 2, loadingscreen.width * ratiox, loadingscreen.height * ratiox), loadingscreen);
		
		// Guiting current progress pecentage
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
   			GUI.skin.label.fontSize = 30;
   			// progress runs from 0 to 1 and is shown as a whole-number percentage, for example
   			// 0.456 becomes 46%.
   			GUI.Label(new Rect(0, Screen.height/2f , Screen.width, Screen.height/2f), string.Format("{0:N0}%", (async.progress * 100)));
					
		}
	else {

// Check if any menu is open, display front menu
	if (!settings.levelmenu && !settings.carmenu && !settings.controlmenu) {
		
		// Cleared on every front-menu pass so a tap here cannot carry over into a selection menu.
		touchclicked = false;
		
		// Play Button
		if (GUI.Button(playbuttonRect, new GUIContent("", "Play"), playbuttonstyle)){
			// On the front menu, Play only opens level selection; the scene loads from the second
			// Play press inside that menu.
			settings.currentlevel = CamTarget;
			settings.levelmenu = true;
			settings.carmenu = false;
			settings.controlmenu = false;
		}

		// Car Select Button
		if (GUI.Button(carbuttonRect, new GUIContent("", "Carselect"), carbuttonstyle)) {
			// A zero border puts the garage button at the same bottom-right spot as play.
			// Confirming a choice later sets 200, which moves it left by 200 * ratiox pixels, for
			// example 100 on a 1024-wide screen.
			garageButtonBorder = 0;
			garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
			settings.levelmenu = false;
			settings.controlmenu = false;
			settings.carmenu = true;
		}

		// Control Select Button
		if (GUI.Button(steerbuttonRect, new GUIContent("", "SteerSetup"), steerbuttonstyle)) {
			// Same garage button placement as for car selection.
			garageButtonBorder = 0;
			garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
			settings.levelmenu = false;
			settings.controlmenu = true;
			settings.carmenu = false;
		}


		// Leaderboards button
		if (GUI.Button(leaderboardsbuttonRect, new GUIContent("", "SteerSetup"), leaderboardsbuttonstyle)) {
			// The Unity object test is false when LeaderBoards was not found in Start, so the
			// button then only logs.
			if (leaderboards) {
				Debug.Log ("Opening leaderboards.");
				leaderboards.ShowLeaderboards ();
			}
			else {
				Debug.Log ("No leaderboards...");
			}
		}

		//GUI controls
		settings.soundon     = GUI.Toggle(soundbuttonRect, settings.soundon, new GUIContent("", "Soundonoff"), soundbuttonstyle);
		// Each toggle writes its state straight into Settings, which Update and processSwipe2 read
		// for sound.
		settings.musicon     = GUI.Toggle(musicbuttonRect, settings.musicon, new GUIContent("", "Musiconoff"), musicbuttonstyle);
		settings.shadowon    = GUI.Toggle(shadowbuttonRect, settings.shadowon, new GUIContent("", "Shadowonoff"), shadowbuttonstyle);
		if (GUI.Button(privacybuttonRect, new GUIContent("", "Privacy"), privacybuttonstyle)){
			Application.OpenURL(url);
		}
	}

// Check level
	if(settings.levelmenu && !settings.carmenu && !settings.controlmenu){
			// Steps forward and wraps, for example with 3 level cameras 2 becomes 0.
			if(GUI.Button(rightbuttonRect, new GUIContent("", "Right"), rightbuttonstyle)){
				CamTarget += 1;
				if(CamTarget > LevelCameras.Count - 1){
					CamTarget = 0;
				}
				touchclicked = false;
			}
			//swipe right
			if (swipeX > 150) {
				// A drag past 150 pixels steps once. Resetting swipeX and setting touchPhase to 2
				// stops processSwipe2 from updating swipeX until the next touch begins, so one
				// drag cannot step twice.
				touchclicked = false;
				swipeX = 0;
				touchPhase = 2;
				CamTarget += 1;
				if(CamTarget > LevelCameras.Count - 1){
					CamTarget = 0;
				}
			}

			// Steps back and wraps, for example 0 becomes Count - 1.
			if(GUI.Button(leftbuttonRect, new GUIContent("", "Left"), leftbuttonstyle)){
				CamTarget -= 1;
				if(CamTarget < 0){
					CamTarget = LevelCameras.Count - 1;
				}
				touchclicked = false;
			}
		//Swipe left
		if (swipeX < -150) {
				touchclicked = false;
				swipeX = 0;
				touchPhase = 2;
				CamTarget -= 1;
				if(CamTarget < 0){
					CamTarget = LevelCameras.Count - 1;
				}
			}



			// Starts the async load of scene CamTarget + 1 and saves the level choice first.
			if(GUI.Button(playbuttonRect, new GUIContent("", "Play"), playbuttonstyle)){
				settings.levelmenu = true;
				settings.currentlevel = CamTarget;
				touchclicked = false;
					StartCoroutine(LoadALevel(CamTarget+1));
				}

			// Click on center
			if(touchclicked && screencenterarea.Contains(swipeStart)){
				// A centre tap starts the same load as the Play button.
				touchclicked = false;
			settings.levelmenu = true;
			settings.currentlevel = CamTarget;
				StartCoroutine(LoadALevel(CamTarget + 1));
			}
			

			// Go back to garage
			if(GUI.Button(garagebuttonRect, new GUIContent("", "Garage"), garagebuttonstyle)){
				// Going back keeps settings.currentlevel unchanged; only Play or a centre tap
				// saves CamTarget.
				settings.levelmenu = false;
				settings.carmenu = false;
				settings.controlmenu = false;
				touchclicked = false;
			}
			
		}
		
// Check Car
		if(settings.carmenu){

			// Car stepping uses the same wrap rules as level stepping, but indexes CarCameras.
			if(GUI.Button(rightbuttonRect, new GUIContent("", "Right"), rightbuttonstyle)){
				CarCamTarget += 1;
				if(CarCamTarget > CarCameras.Count - 1){
					CarCamTarget = 0;
				}
				touchclicked = false;
			}
		//Swipe right
		if (swipeX > 150) {
				touchclicked = false;
				swipeX = 0;
				touchPhase = 2;
				CarCamTarget += 1;
				if(CarCamTarget > CarCameras.Count - 1){
					CarCamTarget = 0;
				}
		}


			if(GUI.Button(leftbuttonRect, new GUIContent("", "Left"), leftbuttonstyle)){
				CarCamTarget -= 1;
				if(CarCamTarget < 0){
					CarCamTarget = CarCameras.Count - 1;
				}
				touchclicked = false;
			}
		// Swipe left
		if (swipeX < -150) {
				touchclicked = false;
				swipeX = 0;
				touchPhase = 2;
				CarCamTarget -= 1;
				if(CarCamTarget < 0){
					CarCamTarget = CarCameras.Count - 1;
				}
			}

			// Only have garage icon first car
			if(CarCamTarget == 0){
				
				// Active First Car selected, go back to garage
				if(GUI.Button(garagebuttonRect, new GUIContent("", "Garage"), garagebuttonstyle)){

				// Car 0 needs no purchase; the garage button or a centre tap saves it, swaps the
				// visible model and moves the garage button back to its 200 border.
				touchclicked = false;

				settings.currentcar = CarCamTarget;

				SetCarModel();
				garageButtonBorder = 200;
				garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
				settings.levelmenu = false;
				settings.carmenu = false;
				settings.controlmenu = false;
				}	

				// Click on center
			if(touchclicked && screencenterarea.Contains(swipeStart)){
				// A centre tap confirms the car the same way as the garage button.
				touchclicked = false;

				settings.currentcar = CarCamTarget;

				SetCarModel();
				garageButtonBorder = 200;
				garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
				settings.levelmenu = false;
				settings.carmenu = false;
				settings.controlmenu = false;
			}

			}


			// Cars 1 and 2 show a buy button while unbought and a confirm path once bought; the
			// shown code gives no confirm button for any higher index.
			if(CarCamTarget == 1){
				//If car is not purchased, show buy button
				if(plstats.car2bought == false){
					// The buy button is drawn only when the balance covers the price, so a
					// purchase cannot take coins below zero here.
					if(coinscomponent.coins >= 5000)
					if(GUI.Button(buybuttonRect, new GUIContent("", "BuywCoins1"), coinbuttonstyle)){
						// A purchase saves a PlayerPrefs key, sets the in-memory flag, deducts the
						// coins, plays the engine sound if enabled and refreshes the placards.
						touchclicked = false;
						Debug.Log("BuyCar 02");
						PlayerPrefs.SetInt("car02",5);
						plstats.car2bought = true;
						coinscomponent.DecCoins(5000);
						if(settings.soundon){
						GetComponent<AudioSource>().PlayOneShot(enginerevsound);
						}
						SetCarPlacards();
					}
				}
				else{
					// Active Car selected, go back to garage
					if(GUI.Button(garagebuttonRect, new GUIContent("", "Garage"), garagebuttonstyle)){
						touchclicked = false;
						settings.currentcar = CarCamTarget;
						SetCarModel();
						garageButtonBorder = 200;
						garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
						settings.levelmenu = false;
						settings.carmenu = false;
						settings.controlmenu = false;
					}
					// Click on center
			if(touchclicked && screencenterarea.Contains(swipeStart)){
				touchclicked = false;
				settings.currentcar = CarCamTarget;
				SetCarModel();
				garageButtonBorder = 200;
				garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
				settings.levelmenu = false;
				settings.carmenu = false;
				settings.controlmenu = false;
			}

				}
			}

			// Same flow as car 1, at a price of 10000 coins with its own PlayerPrefs key.
			if(CarCamTarget == 2){
				//If car is not purchased, show buy button
				if(plstats.car3bought == false){
					if(coinscomponent.coins >= 10000)
					if(GUI.Button(buybuttonRect, new GUIContent("", "BuywCoins2"), coinbuttonstyle)){
						touchclicked = false;
						Debug.Log("BuyCar 03");
						PlayerPrefs.SetInt("car03",5);
						plstats.car3bought = true;
						coinscomponent.DecCoins(10000);
						if(settings.soundon){
						GetComponent<AudioSource>().PlayOneShot(enginerevsound);
						}
						SetCarPlacards();
					}
				}
				else{
					// Active Car selected, go back to garage
					if(GUI.Button(garagebuttonRect, new GUIContent("", "Garage"), garagebuttonstyle)){
						touchclicked = false;
						settings.currentcar = CarCamTarget;
						SetCarModel();
						garageButtonBorder = 200;
						garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
						settings.levelmenu = false;
						settings.carmenu = false;
						settings.controlmenu = false;
					}
					// Click on center
			if(touchclicked && screencenterarea.Contains(swipeStart)){
				touchclicked = false;
				settings.currentcar = CarCamTarget;
				SetCarModel();
				garageButtonBorder = 200;
				garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
				settings.levelmenu = false;
				settings.carmenu = false;
				settings.controlmenu = false;
			}

				}
			}




		}

// Check Controls
		if(settings.controlmenu){

			// Control stepping wraps over ControlCameras in the same way as the other menus.
			if (GUI.Button(rightbuttonRect, new GUIContent("", "Right"), rightbuttonstyle)) {
				touchclicked = false;
				ControlCamTarget += 1;
				if (ControlCamTarget > ControlCameras.Count - 1) {
					ControlCamTarget = 0;
				}
			}
		// Swipe right
		if (swipeX > 150) {
				// Same one-step-per-drag handling as the level and car menus.
				touchclicked = false;
				swipeX = 0;
				touchPhase = 2;
				ControlCamTarget += 1;
				if(ControlCamTarget > ControlCameras.Count - 1){
					ControlCamTarget = 0;
				}
		}



			if (GUI.Button(leftbuttonRect, new GUIContent("", "Left"), leftbuttonstyle)) {
				touchclicked = false;
				ControlCamTarget -= 1;
				if (ControlCamTarget < 0) {
					ControlCamTarget = ControlCameras.Count - 1;
				}
			}
		// Swipe left
		if (swipeX < -150) {
				touchclicked = false;
				swipeX = 0;
				touchPhase = 2;
				ControlCamTarget -= 1;
				if(ControlCamTarget < 0){
					ControlCamTarget = ControlCameras.Count - 1;
				}
		}





// Click on center
			if(touchclicked && screencenterarea.Contains(swipeStart)){
				// A centre tap or the garage button saves the viewed control and returns to the
				// front menu; no purchase check applies to controls.
				touchclicked = false;

				settings.currentcontrol = ControlCamTarget;

				garageButtonBorder = 200;
				garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
				settings.levelmenu = false;
				settings.carmenu = false;
				settings.controlmenu = false;
			}
			
			// Active control selected, go back to garage
			if (GUI.Button(garagebuttonRect, new GUIContent("", "Garage"), garagebuttonstyle)) {
				touchclicked = false;

				settings.currentcontrol = ControlCamTarget;

				garageButtonBorder = 200;
				garagebuttonRect    = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize*garageButtonSize - floatborder - garageButtonBorder*ratiox, Screen.height - garagebutton.height * ratiox * guielementsize*garageButtonSize - floatborder, garagebutton.width * ratiox * guielementsize*garageButtonSize, garagebutton.height * ratiox * guielementsize*garageButtonSize);
				settings.levelmenu = false;
				settings.carmenu = false;
				settings.controlmenu = false;
			}
		}
		
		// GUI test to play sound
		if (settings.soundon && GUI.changed)
		{
			// GUI.changed turns true after any button or toggle interaction in this pass, so one
			// click sound covers every control. Centre taps get their sound in processSwipe2
			// instead.
			GetComponent<AudioSource>().PlayOneShot(clicksound);
		}



// end of Loading menu
	}
	
	
}

//Handle Touch
void processSwipe2() {
			// Only a single touch is tracked; zero or several touches reset touchPhase to 0
			// without clearing swipeX.
			if(Input.touchCount == 1){
				Touch touch = Input.touches[0];		// get first touch vor easier controls

				// set start position
				if(touch.phase == TouchPhase.Began){
					// A new touch records its start point and begins tracking; swipeX then follows
					// the finger while touchPhase stays 1.
					swipeStart = touch.position;
					touchPhase =1;
				}

				// calc difference from start pos
				if(touchPhase ==1)
				swipeX  = swipeStart.x - touch.position.x;

				// On release, movement under 10 pixels in x counts as a tap, for example 6 pixels.
				// A tap only sets touchclicked when it started inside screencenterarea.
				if(touch.phase == TouchPhase.Ended){
				touchPhase = 2;
				swipeEnd = touch.position;
		if(Mathf.Abs(swipeEnd.x - swipeStart.x) < 10)
		{
			if(screencenterarea.Contains(swipeStart))
			{
				touchclicked = true;
				
				// The click sound plays for a tap that started in the center area.
				if (settings.soundon)
				{
					GetComponent<AudioSource>().PlayOneShot(clicksound);
				}		
			}
			}
				// Cleared on release so a partial drag neither triggers a later step nor leaves
				// the camera offset.
				swipeX = 0;
				}
		
		
	}
	else {
		// Touches are ignored while this menu is not tracking a single touch.
		touchPhase = 0;

            
            }
}
}
