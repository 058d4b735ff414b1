/*
 * Persistent coin wallet. Start reads the total from the PlayerPrefs key coins. Each frame, Update
 * takes one coin from each of the three pending counters that is still positive, so rewards count
 * up visibly, and saves the total once all three are empty.
 */
using UnityEngine;

//Coinscomp is for coins in game
//Purchases is for purchasing the game

public class coinscomp : MonoBehaviour {

	public int coins = 0;
	public int coinstoadd;
	public int coinstoadd1;
	public int coinstoadd2;
	
	private bool calculating;
	private bool IsSetcoins = false;
	private bool IsCoinsSet = false;
	
	public void Awake(){
		DontDestroyOnLoad(this);
		if (FindObjectsOfType(GetType()).Length > 1){
			Destroy(gameObject);
		}
	}
	
	void Start () {
		coins = PlayerPrefs.GetInt ("coins");
	}
	
	void Update () {
			if (coinstoadd > 0) { AddCoins(1); coinstoadd= coinstoadd -1;calculating = true;IsCoinsSet = false;}
			if (coinstoadd1 > 0) { AddCoins(1); coinstoadd1= coinstoadd1 -1;calculating = true;IsCoinsSet = false;}
			if (coinstoadd2 > 0) { AddCoins(1); coinstoadd2= coinstoadd2 -1;calculating = true;IsCoinsSet = false;}
			if (coinstoadd < 1 && coinstoadd1 < 1 && coinstoadd2 < 1) { calculating = false; IsSetcoins=true;}
			// IsCoinsSet is cleared whenever a coin is added and set again by SetCoins, so the
			// save happens once per drain rather than every frame. For example, coinstoadd 3 adds
			// one coin on each of three frames, and the third frame also saves.
			if (IsSetcoins == true && calculating == false && IsCoinsSet == false) SetCoins(coins);
	}
	
	public void GetCoins(){
		coins = PlayerPrefs.GetInt ("coins");
	}
	
	public void SetCoins(int c){
		PlayerPrefs.SetInt ("coins", c);
		Debug.Log ("---------------------------------Coins saved--------------------------------");
		IsSetcoins = false; IsCoinsSet = true;
	}
	
	public void AddCoins(int c){
		coins = coins +c;
	}
	
	/// <summary>
	/// Unlike AddCoins, this saves immediately.
	/// </summary>
	public void DecCoins(int c)	{
		coins = coins -c;
		PlayerPrefs.SetInt ("coins",coins);
	}
}
