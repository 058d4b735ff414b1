/*
 * Keeps one Google Play Games bridge alive across scene loads. Start activates the Play Games
 * platform, begins sign-in and fills the table of 28 leaderboard IDs. AddTime then reports a track
 * time to that track's board. Sign-in runs asynchronously, and its callback only logs on success.
 */
using UnityEngine;

public class LeaderBoards : MonoBehaviour {
	
	private string[] gps_level = new string[28];

	/// <summary>
	/// DontDestroyOnLoad runs before the count check. A second copy arriving with a new scene
	/// therefore finds two instances and destroys its own GameObject, which leaves the first one in
	/// place.
	/// </summary>
	public void Awake()
	{
		DontDestroyOnLoad(this);
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);
		} 
		
	}
	
	void Start () {
	
		GooglePlayGames.PlayGamesPlatform.Activate();
		// authenticate user:
		Social.localUser.Authenticate((bool success) => {
			if(success){
				Debug.Log ("User Authenticated");
			}
		});
		
		gps_level[ 0] = "YOUR_LEADERBOARD_ID_01";
		gps_level[ 1] = "YOUR_LEADERBOARD_ID_02";
		gps_level[ 2] = "YOUR_LEADERBOARD_ID_03";
		gps_level[ 3] = "YOUR_LEADERBOARD_ID_04";
		gps_level[ 4] = "YOUR_LEADERBOARD_ID_05";
		gps_level[ 5] = "YOUR_LEADERBOARD_ID_06";
		gps_level[ 6] = "YOUR_LEADERBOARD_ID_07";
		gps_level[ 7] = "YOUR_LEADERBOARD_ID_08";
		gps_level[ 8] = "YOUR_LEADERBOARD_ID_09";
		gps_level[ 9] = "YOUR_LEADERBOARD_ID_10";
		gps_level[10] = "YOUR_LEADERBOARD_ID_11";
		gps_level[11] = "YOUR_LEADERBOARD_ID_12";
		gps_level[12] = "YOUR_LEADERBOARD_ID_13";
		gps_level[13] = "YOUR_LEADERBOARD_ID_14";
		gps_level[14] = "YOUR_LEADERBOARD_ID_15";
		gps_level[15] = "YOUR_LEADERBOARD_ID_16";
		gps_level[16] = "YOUR_LEADERBOARD_ID_17";
		gps_level[17] = "YOUR_LEADERBOARD_ID_18";
		gps_level[18] = "YOUR_LEADERBOARD_ID_19";
		gps_level[19] = "YOUR_LEADERBOARD_ID_20";
		gps_level[20] = "YOUR_LEADERBOARD_ID_21";
		gps_level[21] = "YOUR_LEADERBOARD_ID_22";
		gps_level[22] = "YOUR_LEADERBOARD_ID_23";
		gps_level[23] = "YOUR_LEADERBOARD_ID_24";
		gps_level[24] = "YOUR_LEADERBOARD_ID_25";
		gps_level[25] = "YOUR_LEADERBOARD_ID_26";
		gps_level[26] = "YOUR_LEADERBOARD_ID_27";
		gps_level[27] = "YOUR_LEADERBOARD_ID_28";
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}

	public void ShowLeaderboards()
	{
		Social.ShowLeaderboardUI();
	}
	
	/// <summary>
	/// track is one-based, so track 1 reports to gps_level[0] and track 28 to gps_level[27]. A
	/// track of 0 or above 28 throws IndexOutOfRangeException.
	/// </summary>
	public void AddTime(long time, int track)	
	{
		Social.ReportScore(time, 	gps_level[track-1], (bool success) => {
			if(success)
				Debug.Log("Time added to Track: "+track+" Time:" + time) ;
			else
				Debug.Log("AddTime error..."+track);
		
		});

	}
}
