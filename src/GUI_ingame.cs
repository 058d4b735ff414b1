/*
 * Runs the in-race HUD and its end panels. Start finds optional helper objects by tag, reads the
 * saved best time for the current scene, and lays out every rectangle scaled from a 2048-pixel
 * reference width to suit the chosen control scheme. Update advances the timers, may show a video
 * ad at the start, and pays coin rewards through pairs of request and done flags so that each one
 * happens once per scene load. FixedUpdate captures the finishing time and saves a new record.
 * OnGUI draws the timer, the pedals and the steering controls, then the pause, fail and win
 * panels, whose buttons restore Time.timeScale and load a scene.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class GUI_ingame : MonoBehaviour {
	
	#region Local members
	/// <summary>
	/// Keeps the start-of-level video ad to at most one request per load.
	/// </summary>
	private bool showedStartAd = false;
	/// <summary>
	/// Seconds since load. It stops growing once it reaches 3, and the start ad is tried only while
	/// it is below 2.
	/// </summary>
	private float starttimer;
	/// <summary>
	/// Multiplies the size of the HUD controls (pedals, wheel, steering buttons, time boxes, pause
	/// button, coin box). The centred panels and their buttons are scaled by ratiox alone.
	/// </summary>
	public float guielementsize  = 1;
	/// <summary>
	/// Margin in reference pixels. Start converts it to screen pixels as floatborder.
	/// </summary>
	public float guifloatborder  = 5;
	
	private Settings settings;
	private AdTimer adtimer;
	private LeaderBoards leaderboards;
	[HideInInspector] public coinscomp coinscomponent;
	/// <summary>
	/// When the loaded level index equals this value, the win panel hides the Next button.
	/// </summary>
	private int currentMaxLevels = 28;

	/// <summary>
	/// Each pair has a request flag and a done flag, so Update performs the action once even though
	/// the request is set again every frame.
	/// </summary>
	private bool cashiersoundplay = false;
	private bool cashiersoundplayed = false;
	private bool failsoundplayed = false;
	private bool recordcashiersoundplay = false;
	private bool recordcashiersoundplayed = false;
	/// <summary>
	/// Set when FixedUpdate stores a new record, which blocks any further save in this load.
	/// </summary>
	private bool timesaved = false;
	private bool bonuscoinsplay = false;
	private bool bonuscoinsplayed = false;
	/// <summary>
	/// Coins earned in this load: 50 for a normal win and 100 for a record. A finished rewarded
	/// video passes this total on as coinstoadd2 and resets it to zero.
	/// </summary>
	[HideInInspector] public int localcoinstoadd;


	/// <summary>
	/// Vertical offset, in reference pixels, of the best-time box below the current-time box.
	/// </summary>
	private float besttimebgborder = 100;
	/// <summary>
	/// Shown when no best time is saved. Start replaces it when PlayerPrefs holds a nonzero time.
	/// </summary>
	string besttimerFormatted = "BEST: --:--:---";
    private float besttimebordery = 50;

    private float wintitletextborder = 100;
    #endregion

    #region Public members.
    public AudioClip clicksound;
    public AudioClip cashiersound;
    public AudioClip failsound;

    public Texture2D timebg;
    public Texture2D pausebutton;
    public Texture2D steerwheel;
    public Texture2D breakpedal;
    public Texture2D gaspedal;
	public Texture2D steerleft;
	public Texture2D steerright;
	public Texture2D steerlefttap;
	public Texture2D steerrighttap;
    public Texture2D garagebutton;
    public Texture2D retrybutton;
    public Texture2D resumebutton;
    public Texture2D musicbutton;
    public Texture2D soundbutton;
    public Texture2D pausebackground;
    public Texture2D guispaces;
    public Texture2D endpanel;
    public Texture2D nextbutton;

    /// <summary>
    /// steerangle is the rotation in degrees applied to the wheel texture around steerwheelPivot.
    /// OnGUI only reads it.
    /// </summary>
    public float gaspedalborderx;
    public float breakpedalborderx;
    public float steerangle;

    /// <summary>
    /// The screen-pixel form of guifloatborder. For example, 5 on a 1024-pixel-wide screen gives
    /// 2.5.
    /// </summary>
    private float floatborder;

    public GUIStyle wintitletextstyle;
    public GUIStyle timertextstyle;
    public GUIStyle newrecordtextstyle;
    public GUIStyle wintextstyle;
    public GUIStyle garagebuttonstyle;
    public GUIStyle retrybuttonstyle;
    public GUIStyle resumebuttonstyle;
    public GUIStyle nextbuttonstyle;
    public GUIStyle pausebuttonstyle;
    public GUIStyle soundbuttonstyle;
    public GUIStyle musicbuttonstyle;
    public GUIStyle shadowbuttonstyle;
    public GUIStyle extracoinsbuttonstyle;
    

    public Rect touchgas;
    public Rect touchbreak;
    /// <summary>
    /// Start assigns this for the wheel modes (0 and 1, and the default when there is no Settings
    /// object) as the half of the screen used for steering.
    /// </summary>
    public Rect touchwheel;

    public Rect steerleftRect;
    /// <summary>
    /// The drawn button rectangles sit near the bottom. The touch rectangles are larger
    /// quarter-width regions in the lower half of the screen, set for modes 2 and 3.
    /// </summary>
    public Rect steerlefttouchRect;
    public Rect steerrightRect;
    public Rect steerrighttouchRect;

    private Rect nextbuttonRect;
    private Rect endpanelRect;
    private Rect endpanelTitleRect;
    private Rect endpanelBestRect;
    private Rect timebgRect;
    private Rect besttimebgRect;
    private Rect timebgRectWin;
    private Rect pausebuttonRect;
    private Rect steerwheelRect;
    private Rect garagebuttRect;
    private Rect retrybuttRect;
    private Rect resumebuttRect;
    private Rect musicbuttRect;
    private Rect soundbuttRect;
    private Rect pausebackgrRect;
    private Rect garagebuttwinRect;
    private Rect retrybuttwinRect;
    private Rect timebgRectBest;
    private Rect timebgRectWinR;
    private Rect garagebuttRectfail;
    private Rect retrybuttRectfail;
    public Texture2D coinbackgr;
    public GUIStyle cointextstyle;
    private Rect extracoinsbuttRect;
    private Rect cointextRect;
    private Rect coinbackgrRect;
    /// <summary>
    /// The bottom centre of the wheel's half of the screen. The wheel rectangle is centred on this
    /// point, so half of the texture lies below the screen edge.
    /// </summary>
    public Vector2 steerwheelPivot;
    /// <summary>
    /// Both pedals are scaled only vertically around this point, so a pressed pedal shrinks toward
    /// the bottom margin.
    /// </summary>
    private Vector2 gaspedalPivot;
    public Rect gaspedalRect;
    public Rect breakpedalRect;

	public bool win = false;
	public bool start;
	public bool pause = false;
	public bool failed;

	/// <summary>
	/// Advances only while start is true and uses scaled time, so it stops while paused.
	/// </summary>
	private float currentTimer = 0;
	/// <summary>
	/// Zero means the finishing time has not been captured yet. FixedUpdate sets it once.
	/// </summary>
	private float winTime;
	/// <summary>
	/// Read from PlayerPrefs under the scene name. Zero means no record exists, because GetFloat
	/// returns 0 for a missing key.
	/// </summary>
	private float bestTime;

	private CarController carcontroller;

	/// <summary>
	/// ratiox is Screen.width divided by this. A 1024-pixel-wide screen gives 0.5, so a 200-pixel
	/// texture is drawn 100 pixels wide.
	/// </summary>
	float native_width = 2048;
	float ratiox;

	[HideInInspector]
	private float gaspedalscale = 1;
	[HideInInspector]
	private float gaspedalscaletarget = 1;
	[HideInInspector]
	private float breakpedalscale = 1;
	[HideInInspector]
	private float breakpedalscaletarget = 1;

	private float bannertimer = 0;
	private float bannerperiod = 8;
	private bool isBannerHided;
	/// <summary>
	/// Makes sure the leaderboard receives one time per load.
	/// </summary>
	private bool leaderboardposted;
	#endregion BUttons
	// Use this for initialization
	void Start () {
		// Each helper is looked up by tag. A missing one is only logged and its field stays null,
		// and most later uses test the field first.
		Debug.Log ("Loaded level:" + Application.loadedLevel);
		if (GameObject.FindGameObjectWithTag ("AdTimer"))
		{
			adtimer = GameObject.FindGameObjectWithTag ("AdTimer").GetComponent<AdTimer>();
		}
		else 
		{
			Debug.Log ("No ad timer");
		}

		if (GameObject.FindGameObjectWithTag ("Settings"))
		{
			settings = GameObject.FindGameObjectWithTag ("Settings").GetComponent<Settings>();
		}
		else 
		{
			Debug.Log ("No Settings object");
		}


		if (GameObject.FindGameObjectWithTag ("Coins"))
		{
			coinscomponent = GameObject.FindGameObjectWithTag ("Coins").GetComponent<coinscomp>();
		}
		else 
		{
			Debug.Log ("No coins");
		}

		

		if (GameObject.FindGameObjectWithTag ("LeaderBoards"))
		{
			leaderboards = GameObject.FindGameObjectWithTag ("LeaderBoards").GetComponent<LeaderBoards>();
		}
		else 
		{
			Debug.Log ("No leaderboards");
		}

		if (settings) {
			// Stores the scene index minus one. For example, build index 3 stores 2.
			settings.currentlevel = Application.loadedLevel-1;
		}
        bestTime = PlayerPrefs.GetFloat(Application.loadedLevelName);

		Debug.Log ("Level index: " + Application.loadedLevel);
		Debug.Log (Application.loadedLevelName + " Best time:" + bestTime);
        // A Player-tagged object with a CarController must exist. OnGUI reads its touch flags
        // every frame.
        carcontroller = GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>();
		ratiox = Screen.width/native_width;
		floatborder = Screen.width*guifloatborder/native_width;

		if (settings) {
			// Mode 0 puts the wheel on the left half and the pedals at the right edge, with gas
			// right-most and brake just to its left.
			if (settings.currentcontrol == 0) {
				touchwheel = new Rect(0, 0, Screen.width/2, Screen.height);
				gaspedalRect = new Rect(Screen.width - gaspedal.width*ratiox*guielementsize, Screen.height - floatborder - gaspedal.height*ratiox, gaspedal.width*ratiox*guielementsize, gaspedal.height*ratiox*guielementsize);
				gaspedalPivot = new Vector2(0, Screen.height-floatborder);
				breakpedalRect = new Rect(Screen.width - gaspedal.width*ratiox*guielementsize - breakpedal.width*ratiox*guielementsize, Screen.height - floatborder - breakpedal.height*ratiox, breakpedal.width*ratiox*guielementsize, breakpedal.height*ratiox*guielementsize);
				steerwheelRect = new Rect(Screen.width/4f - steerwheel.width/2f*ratiox*guielementsize, Screen.height - steerwheel.height/2f*ratiox*guielementsize, steerwheel.width*ratiox*guielementsize, steerwheel.height*ratiox*guielementsize);
				steerwheelPivot = new Vector2(Screen.width/4f, Screen.height);
			}
			else if (settings.currentcontrol == 1) {
				// Mode 1 mirrors mode 0: brake at x 0, gas to its right, and the wheel centred at
				// three quarters of the width.
				touchwheel = new Rect(Screen.width/2, 0, Screen.width, Screen.height);
				gaspedalRect = new Rect(breakpedal.width*ratiox*guielementsize, Screen.height - floatborder - gaspedal.height*ratiox, gaspedal.width*ratiox*guielementsize, gaspedal.height*ratiox*guielementsize);
				gaspedalPivot = new Vector2(0, Screen.height-floatborder);
				breakpedalRect = new Rect(0, Screen.height - floatborder - breakpedal.height*ratiox, breakpedal.width*ratiox*guielementsize, breakpedal.height*ratiox*guielementsize);
				steerwheelRect = new Rect(Screen.width/4f*3f - steerwheel.width/2f*ratiox*guielementsize, Screen.height - steerwheel.height/2f*ratiox*guielementsize, steerwheel.width*ratiox*guielementsize, steerwheel.height*ratiox*guielementsize);
				steerwheelPivot = new Vector2(Screen.width/4f*3f, Screen.height);
			}
		else if (settings.currentcontrol ==2)	{
			// Mode 2 centres the left and right steering buttons at 1/8 and 3/8 of the width. On a
			// 1024-pixel screen that is 128 and 384, with touch regions spanning x 0–256 and
			// 256–512 in the lower half. The pedals sit on the right as in mode 0.
			steerleftRect = new Rect(Screen.width/8f - steerleft.width*ratiox*guielementsize/2f, Screen.height - steerleft.height*ratiox*guielementsize - floatborder, steerleft.width*ratiox*guielementsize, steerleft.height*ratiox*guielementsize);
			steerrightRect = new Rect(Screen.width/8f*3f - steerright.width*ratiox*guielementsize/2f, Screen.height - steerright.height*ratiox*guielementsize - floatborder, steerright.width*ratiox*guielementsize, steerright.height*ratiox*guielementsize);
		
			steerlefttouchRect = new Rect(0,Screen.height/2f, Screen.width/4f, Screen.height/2f);
			steerrighttouchRect = new Rect(Screen.width/4f,Screen.height/2f, Screen.width/4f, Screen.height/2f);
			
			gaspedalRect = new Rect(Screen.width - gaspedal.width*ratiox*guielementsize, Screen.height - floatborder - gaspedal.height*ratiox, gaspedal.width*ratiox*guielementsize, gaspedal.height*ratiox*guielementsize);

			gaspedalPivot = new Vector2(0, Screen.height-floatborder);
			breakpedalRect = new Rect(Screen.width - gaspedal.width*ratiox*guielementsize - breakpedal.width*ratiox*guielementsize, Screen.height - floatborder - breakpedal.height*ratiox, breakpedal.width*ratiox*guielementsize, breakpedal.height*ratiox*guielementsize);
		}

		else if (settings.currentcontrol == 3) {
			// Mode 3 mirrors mode 2: the buttons sit at 5/8 and 7/8, the touch regions cover the
			// lower-right quarters, and the pedals sit on the left.
			steerleftRect = new Rect(Screen.width/8f*5f - steerleft.width*ratiox*guielementsize/2f, Screen.height - steerleft.height*ratiox*guielementsize - floatborder, steerleft.width*ratiox*guielementsize, steerleft.height*ratiox*guielementsize);
			steerrightRect = new Rect(Screen.width/8f*7f - steerright.width*ratiox*guielementsize/2f, Screen.height - steerright.height*ratiox*guielementsize - floatborder, steerright.width*ratiox*guielementsize, steerright.height*ratiox*guielementsize);
		
			steerlefttouchRect = new Rect(Screen.width/2f,Screen.height/2f, Screen.width/4f, Screen.height/2f);
			steerrighttouchRect = new Rect(Screen.width - Screen.width/4f,Screen.height/2f, Screen.width/4f, Screen.height/2f);
			
			gaspedalRect = new Rect(breakpedal.width*ratiox*guielementsize, Screen.height - floatborder - gaspedal.height*ratiox, gaspedal.width*ratiox*guielementsize, gaspedal.height*ratiox*guielementsize);
				
			gaspedalPivot = new Vector2(0, Screen.height-floatborder);
			breakpedalRect = new Rect(0, Screen.height - floatborder - breakpedal.height*ratiox, breakpedal.width*ratiox*guielementsize, breakpedal.height*ratiox*guielementsize);
		}
}
	else {
		// Without a Settings object the layout falls back to mode 0.
		touchwheel = new Rect(0, 0, Screen.width/2, Screen.height);
		gaspedalRect = new Rect(Screen.width - gaspedal.width*ratiox*guielementsize, Screen.height - floatborder - gaspedal.height*ratiox, gaspedal.width*ratiox*guielementsize, gaspedal.height*ratiox*guielementsize);
		gaspedalPivot = new Vector2(0, Screen.height-floatborder);
		breakpedalRect = new Rect(Screen.width - gaspedal.width*ratiox*guielementsize - breakpedal.width*ratiox*guielementsize, Screen.height - floatborder - breakpedal.height*ratiox, breakpedal.width*ratiox*guielementsize, breakpedal.height*ratiox*guielementsize);
		steerwheelRect = new Rect(Screen.width/4f - steerwheel.width/2f*ratiox*guielementsize, Screen.height - steerwheel.height/2f*ratiox*guielementsize, steerwheel.width*ratiox*guielementsize, steerwheel.height*ratiox*guielementsize);
		steerwheelPivot = new Vector2(Screen.width/4f, Screen.height);
	}
		// The time boxes stack at the top left, and the pause button sits at the top right.
		timebgRect = new Rect(floatborder, floatborder, timebg.width*ratiox*guielementsize, timebg.height*ratiox*guielementsize);
		besttimebgRect = new Rect(floatborder, floatborder +besttimebgborder*ratiox , timebg.width*ratiox*guielementsize, timebg.height*ratiox*guielementsize);
		pausebuttonRect = new Rect (Screen.width-floatborder - pausebutton.width*ratiox*guielementsize, floatborder, pausebutton.width*ratiox*guielementsize, pausebutton.height*ratiox*guielementsize);

		pausebackgrRect = new Rect (Screen.width/2f - pausebackground.width*ratiox/2, Screen.height/2f - pausebackground.height*ratiox/2, pausebackground.width*ratiox, pausebackground.height*ratiox);
		// The end panel's bottom edge sits at the vertical centre, because y is the centre minus
		// the full panel height.
		endpanelRect = new Rect(Screen.width/2f - endpanel.width*ratiox/2, Screen.height/2f-endpanel.height*ratiox, endpanel.width*ratiox, endpanel.height*ratiox);
		endpanelTitleRect =  new Rect(Screen.width/2f - endpanel.width*ratiox/2, Screen.height/2f - endpanel.height*ratiox + wintitletextborder*ratiox, endpanel.width*ratiox, endpanel.height*ratiox);
		endpanelBestRect = new Rect(Screen.width/2f - endpanel.width*ratiox/2, Screen.height/2f - endpanel.height*ratiox + besttimebordery*ratiox, endpanel.width*ratiox, endpanel.height*ratiox);
		// The pause menu row, assuming equal button widths: garage starts 1.5 widths left of
		// centre, retry is centred, and resume starts half a width right of centre.
		retrybuttRect = new Rect (Screen.width/2f - retrybutton.width*ratiox/2, Screen.height/2f - retrybutton.height*ratiox/2, retrybutton.width*ratiox, retrybutton.height*ratiox);
		// On the fail panel, garage ends at the centre and retry begins there.
		retrybuttRectfail = new Rect (Screen.width/2f, Screen.height/2f - retrybutton.height*ratiox/2, retrybutton.width*ratiox, retrybutton.height*ratiox);
		// The win row sits just below centre, with garage, retry and Next placed like the pause
		// row. The extra-coins button sits one retry-height lower.
		retrybuttwinRect = new Rect (Screen.width/2f - retrybutton.width*ratiox/2, Screen.height/2f , retrybutton.width*ratiox, retrybutton.height*ratiox);
		extracoinsbuttRect = new Rect (Screen.width/2f - retrybutton.width*ratiox/2, Screen.height/2f + retrybutton.height*ratiox , retrybutton.width*ratiox, retrybutton.height*ratiox);
		// The coin box shares the top-right corner with the pause button. It is drawn only on the
		// win panel, where the pause button is not drawn.
		coinbackgrRect = new Rect (Screen.width - floatborder - coinbackgr.width*ratiox*guielementsize, floatborder, coinbackgr.width*ratiox*guielementsize, coinbackgr.height*ratiox*guielementsize);
		cointextRect = new Rect (Screen.width - floatborder - coinbackgr.width*ratiox*guielementsize + 40*ratiox, floatborder, coinbackgr.width*ratiox*guielementsize, coinbackgr.height*ratiox*guielementsize);
		

		garagebuttRect = new Rect (Screen.width/2f - garagebutton.width*1.5f*ratiox, Screen.height/2f - garagebutton.height*ratiox/2, garagebutton.width*ratiox, garagebutton.height*ratiox);
		garagebuttRectfail = new Rect (Screen.width/2f - garagebutton.width*1f*ratiox, Screen.height/2f - garagebutton.height*ratiox/2, garagebutton.width*ratiox, garagebutton.height*ratiox);
		garagebuttwinRect = new Rect (Screen.width/2f - garagebutton.width*1.5f*ratiox, Screen.height/2f , garagebutton.width*ratiox, garagebutton.height*ratiox);
		resumebuttRect = new Rect (Screen.width/2f + resumebutton.width*ratiox/2, Screen.height/2f- resumebutton.height*ratiox/2, resumebutton.width*ratiox, resumebutton.height*ratiox);
		nextbuttonRect = new Rect (Screen.width/2f + nextbutton.width*ratiox/2, Screen.height/2f, nextbutton.width*ratiox, nextbutton.height*ratiox);
		// Formats the time as minutes, seconds and milliseconds. For example, 83.5 s gives "BEST:
		// 01:23:500". Hours are not shown, so 3725 s appears as 02:05:000.
		if (bestTime != 0) {
			TimeSpan bestTimeSpan = TimeSpan.FromSeconds(bestTime);
			besttimerFormatted = "BEST: " + string.Format("{0:00}:{1:00}:{2:000}", 
			                                      bestTimeSpan.Minutes, 
			                                      bestTimeSpan.Seconds, 
			                                      bestTimeSpan.Milliseconds);
		}



	}
	// Update is called once per frame
	private void Update () {
		// Pressing Q sets win directly, which opens the win panel with whatever time has run.
		if(Input.GetKeyDown(KeyCode.Q))
			win = true;

		if (starttimer < 3) {
			starttimer += Time.deltaTime;
		}
		// The start ad needs an ad timer whose timetoshow is set, the first 2 seconds of the load,
		// and a ready "video" placement. It clears timetoshow and zeroes the ad timer, and passes
		// no result callback, so play continues whatever the outcome.
		if (adtimer && starttimer < 2 && Advertisement.IsReady("video") && !showedStartAd && adtimer.timetoshow) {
			Debug.Log ("Showing ad");
			showedStartAd = true;
			adtimer.timetoshow = false;
			adtimer.timer = 0;
			Advertisement.Show("video", new ShowOptions {
				resultCallback = null
			});
		}

		// Time.deltaTime is zero while timeScale is 0, which is why pausing freezes the race time.
		if (start)
			currentTimer += Time.deltaTime;

		// The 50-coin win reward plays after the win panel sets cashiersoundplay. It waits until
		// the audio source is idle and FixedUpdate has captured the win time, and is paid at most
		// once per load. A new record skips it, since FixedUpdate sets the record flag with that
		// time. Only the cashier sound needs sound on.
		if (cashiersoundplay && !cashiersoundplayed && winTime != 0 && !recordcashiersoundplay && !GetComponent<AudioSource>().isPlaying) {
			if (settings && settings.soundon)
				GetComponent<AudioSource>().PlayOneShot(cashiersound);
			if (coinscomponent)
				coinscomponent.coinstoadd = 50;
			localcoinstoadd += 50;
			cashiersoundplayed = true;
		}

		// Waits for the audio source to be idle and plays the fail sound once. With sound off,
		// nothing happens.
		if (settings && settings.soundon && failed && !failsoundplayed && !GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().PlayOneShot(failsound);
			failsoundplayed = true;
		}
		// The record reward of 100 coins goes through coinstoadd1. It fires on the flag that
		// FixedUpdate or the win panel raises, so a record load totals 100 in localcoinstoadd and
		// a normal win totals 50.
		if (recordcashiersoundplay && !recordcashiersoundplayed) {
			if (coinscomponent)
				coinscomponent.coinstoadd1 = 100;
			localcoinstoadd += 100;
			recordcashiersoundplayed = true;
		}

		// The bonus sound plays once after the rewarded video finishes, and only with sound on.
		if (bonuscoinsplay && !bonuscoinsplayed ) {
			if (settings && settings.soundon)
				GetComponent<AudioSource>().PlayOneShot(cashiersound);
			bonuscoinsplayed = true;
		}
    }

	/// <summary>
	/// Captures the time on the first physics step after win. It saves only when the time beats the
	/// stored best or no best exists. bestTime itself is left unchanged, so the win panel keeps
	/// comparing against the old best and keeps showing NEW RECORD.
	/// </summary>
	private void FixedUpdate() {
		if(!timesaved && win && winTime == 0) {
			winTime = currentTimer;
            if (winTime < bestTime || bestTime == 0)
            {
                PlayerPrefs.SetFloat(Application.loadedLevelName, winTime);
                timesaved = true;
                recordcashiersoundplay = true;
            }
		}

	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event. The once-only flags keep
	/// posting and rewards from repeating.
	/// </summary>
	private void OnGUI() {
		if (!win && !failed) {
			GUI.DrawTexture (timebgRect, timebg);
			GUI.DrawTexture (besttimebgRect, timebg);
				
			var timeSpan = TimeSpan.FromSeconds(currentTimer);
			string timerFormatted = "TIME: " + string.Format("{0:00}:{1:00}:{2:000}", 
			                                      timeSpan.Minutes, 
			                                      timeSpan.Seconds, 
			                                      timeSpan.Milliseconds);
			// Font sizes scale with ratiox. For example, 40 at 2048 pixels wide becomes 20 at
			// 1024.
			timertextstyle.fontSize = (int)(ratiox*40);
			GUI.Label (timebgRect, new GUIContent(timerFormatted), timertextstyle);
			GUI.Label (besttimebgRect, new GUIContent(besttimerFormatted), timertextstyle);
		}

		if (!pause && !win && !failed) {
			// Pausing sets timeScale to 0. Every exit and resume button sets it back to 1, and the
			// buttons that leave also load a scene.
			if(GUI.Button(pausebuttonRect, new GUIContent("", "Pause"), pausebuttonstyle))
			{
				pause = true;
				Time.timeScale = 0;
			}

			
			if (carcontroller.touchgas)
				gaspedalscaletarget = 0.9f;
			else
				gaspedalscaletarget = 1;
			if (carcontroller.touchbreak)
				breakpedalscaletarget = 0.9f;
			else
				breakpedalscaletarget = 1;
			
			// The factor deltaTime*4 eases the scale. At 60 fps each call closes about 6.7% of the
			// remaining gap.
			gaspedalscale = Mathf.Lerp(gaspedalscale, gaspedalscaletarget, Time.deltaTime*4);
			breakpedalscale = Mathf.Lerp(breakpedalscale, breakpedalscaletarget, Time.deltaTime*4);
	
			// ScaleAroundPivot changes GUI.matrix. Restoring the saved matrix keeps the scale from
			// affecting later draws.
			Matrix4x4 savedMatrix = GUI.matrix;
			GUIUtility.ScaleAroundPivot(new Vector2(1,gaspedalscale), gaspedalPivot);
			GUI.DrawTexture (gaspedalRect, gaspedal);
			GUI.matrix = savedMatrix;
			
			savedMatrix = GUI.matrix;
			GUIUtility.ScaleAroundPivot(new Vector2(1,breakpedalscale), gaspedalPivot);
			GUI.DrawTexture (breakpedalRect, breakpedal);
			GUI.matrix = savedMatrix;


        if (settings) {
			// Modes 0 and 1 draw the rotated wheel. Modes 2 and 3 draw the two buttons, switching
			// to the tap texture while CarController reports that side as touched.
			if (settings.currentcontrol < 2) {
				savedMatrix = GUI.matrix;
				GUIUtility.RotateAroundPivot(steerangle,steerwheelPivot);
				GUI.DrawTexture (steerwheelRect, steerwheel);
				GUI.matrix = savedMatrix;
			}
			else {
				
				if (carcontroller.touchsteerleft)
					GUI.DrawTexture (steerleftRect, steerlefttap);
				else 
					GUI.DrawTexture (steerleftRect, steerleft);
				
				if (carcontroller.touchsteerright)
					GUI.DrawTexture (steerrightRect, steerrighttap);
				else 
					GUI.DrawTexture (steerrightRect, steerright);
			}
		}
		else {
			savedMatrix = GUI.matrix;
			GUIUtility.RotateAroundPivot(steerangle,steerwheelPivot);
			GUI.DrawTexture (steerwheelRect, steerwheel);
			GUI.matrix = savedMatrix;
		}
		
        }


        // The pause panel appears only while neither the win panel nor the fail panel is showing.
        if (pause && !win && !failed)
        {
            GUI.DrawTexture(pausebackgrRect, pausebackground);
			if(GUI.Button(garagebuttRect, new GUIContent("", "Garage"), garagebuttonstyle))
            {
                pause = false;
                Time.timeScale = 1;
                Application.LoadLevel("garage");
            }
			if(GUI.Button(retrybuttRect, new GUIContent("", "Retry"), retrybuttonstyle))
			{
				pause = false;
                Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevelName);
				
            }
			if(GUI.Button(resumebuttRect, new GUIContent("", "Resume"), resumebuttonstyle))
			{
				pause = false;
				Time.timeScale = 1;
			}
        }
        if (failed)
        {
            // Loading a scene creates a fresh instance of this component, so its field
            // initializers reset every flag.
            GUI.DrawTexture(pausebackgrRect, pausebackground);
			if(GUI.Button(garagebuttRectfail, new GUIContent("", "Garage"), garagebuttonstyle))
            {
                Time.timeScale = 1;
                Application.LoadLevel("garage");
            }
			if(GUI.Button(retrybuttRectfail, new GUIContent("", "Retry"), retrybuttonstyle))
			{
				pause = false;
                Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevelName);
            }
        }
        if (win)
        {
			GUI.DrawTexture(coinbackgrRect, coinbackgr);
			cointextstyle.fontSize = (int)(ratiox*40);
			if (coinscomponent)
				GUI.Label (cointextRect, coinscomponent.coins.ToString(), cointextstyle);
			
			// Setting this on every win draw is what lets Update pay the 50-coin win reward.
			cashiersoundplay = true;
            GUI.DrawTexture(pausebackgrRect, pausebackground);
            GUI.DrawTexture(endpanelRect, endpanel);
			wintitletextstyle.fontSize = (int) (ratiox*60);
			GUI.Label (endpanelTitleRect, new GUIContent("TIME:"), wintitletextstyle);
            // Until FixedUpdate captures winTime, the panel shows only the title and the buttons.
            if (winTime != 0)
            {
                TimeSpan ct = TimeSpan.FromSeconds(winTime);
				if (!leaderboardposted && leaderboards) {
					// The leaderboard score is in milliseconds, for example 1:02.345 becomes
					// 62345. This form drops hours, while leader2 keeps the full total; only
					// leader is sent, once per load and only when a LeaderBoards object was found.
					long leader = ct.Minutes * 60000 + ct.Seconds * 1000 + ct.Milliseconds;
					long leader2 = (long)ct.TotalMilliseconds;
					Debug.Log ("Sending leaderboards: " + leader);
					Debug.Log ("Other format: " + leader2);
					leaderboards.AddTime(leader, Application.loadedLevel);
					leaderboardposted = true;
				}
				
				
                // Repeats FixedUpdate's record test against the best time loaded in Start.
                if (winTime < bestTime || bestTime == 0)
                {
                    string currentTime = "NEW RECORD: " + string.Format("{0:00}:{1:00}:{2:000}", ct.Minutes, ct.Seconds, ct.Milliseconds);
					newrecordtextstyle.fontSize = (int) (ratiox*45);
					recordcashiersoundplay = true;
					GUI.Label(endpanelRect, new GUIContent(currentTime), newrecordtextstyle);
                }
                else
                {
                    string currentTime = "CURRENT: " + string.Format("{0:00}:{1:00}:{2:000}", ct.Minutes, ct.Seconds, ct.Milliseconds);
					wintextstyle.fontSize = (int) (ratiox*50);
					GUI.Label(endpanelRect, new GUIContent(currentTime), wintextstyle);
					GUI.Label(endpanelBestRect, new GUIContent(besttimerFormatted), wintextstyle);
                    
                }
            }
          
			if(GUI.Button(garagebuttwinRect, new GUIContent("", "Garage"), garagebuttonstyle))
            {
                pause = false;
                win = false;
                Time.timeScale = 1;
                Application.LoadLevel("garage");
            }
			if(GUI.Button(retrybuttwinRect, new GUIContent("", "Retry"), retrybuttonstyle))
			{
				pause = false;
                win = false;
                Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevelName);
            }

			if (Application.loadedLevel != currentMaxLevels)
			{
				if (GUI.Button(nextbuttonRect, new GUIContent("", "Next"), nextbuttonstyle))
	            {
	                pause = false;
	                win = false;
	                Time.timeScale = 1;
					// Next loads the scene at the following build index.
					Application.LoadLevel(Application.loadedLevel+1);
	            }
           
			}

			if (Advertisement.IsReady("rewardedVideo"))
			{
				// The extra-coins button appears while a rewarded video is ready and the bonus has
				// not been granted. The callback runs after the video ends. If the video did not
				// finish, the flag stays false and the button remains.
				if (!bonuscoinsplay)
				if (GUI.Button(extracoinsbuttRect, new GUIContent("", "extracoins"),extracoinsbuttonstyle))
				{
					Advertisement.Show("rewardedVideo", new ShowOptions {
						resultCallback = result => {
							if (result == ShowResult.Finished){
								Debug.Log ("YOU GOT MORE COINS!!!! :)");
								bonuscoinsplay = true;
								coinscomponent.coinstoadd2 = localcoinstoadd;
								localcoinstoadd = 0;
							}
							else{
								Debug.Log ("Cheater :)");
								bonuscoinsplay = false;
							}
						}
					});
				}
			}
			
        }



		// GUI.changed becomes true after a button click in this pass, so any button press plays
		// the click sound when sound is on.
		if (settings && settings.soundon && GUI.changed)
        {
            GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }
}
