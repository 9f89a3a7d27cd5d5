using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Counts a two hour cooldown and carries the remaining seconds across sessions through
/// PlayerPrefs.
/// </summary>
public class HourlyReward : MonoBehaviour {

	/// <summary>
	/// Maintaining Rewards - Users will be shown a reward which they could claim every 2 hours.
	/// the Reward is given only after the timer for the reward expires. We
	/// maintain the timer across sessions by setting the same using playerPref. If the timer is less
	/// then the cooldown time is minused for the existing timer
	/// </summary>

	//script refernces
	public Text HourlyRewardTimerText; 		// ref to the text component
	public GameObject claimRewardBtn;		// the reward button
	public GameObject DailyReward_NotReady;

	private float timer; 			// time remaining before the user gets the reward
	private string minsString; 		//mins string, in order to get leading zero
	private string secString;		//sec string, in order to get leading zero
	private string hourString;		//hours string, in order to get leading zero
	private float min;				//minutes of the remaining timer left
	private float sec;				//seconds of the remaining timer left
	private float hours;			//hours of the reamining timer lest

	public int Dailyreward_Amount;			
	public bool isRewardReady;
	[HideInInspector]
	public int Total_Trophies;				//to keep track of total Trophies

	private bool isGamePaused;
	private ulong applicationPauseTime;



	void Awake()
	{
        DontDestroyOnLoad(this);
        // DontDestroyOnLoad runs before this check, so a duplicate created on scene reload
        // destroys itself and leaves the first instance.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
            return;
        }


        HourlyRewardTimerText = GameObject.Find ("RewTimer").GetComponent<Text> ();
		claimRewardBtn = GameObject.Find ("ReadyGift");
		DailyReward_NotReady = GameObject.Find ("DailyGift");

		//if game is running for the first time we setup things otherwise things needs to setup properly

		//Run once only first time
		if (PlayerPrefs.GetInt("NOTFIRSTTIME") != 1) {
			PlayerPrefs.SetInt ("NOTFIRSTTIME", 1);
			isRewardReady = true;
		} else {
			doOnResumeTaks ();
		}
	}

	// Use this for initialization
	void  Start ()
	{
	}

	void Update ()
	{

		//Timer for claim reward
		timer -= Time.deltaTime;

		if (timer > 0) {
			//formatting the timer
			hours = (int)(timer/3600);
			// Minutes within the hour, e.g. timer 3725 gives 1 hour, 62 - 60 = 2 minutes, 5
			// seconds, shown "01 : 02 : 05".
			min = (int)timer / 60 - (int) (hours*60);
			sec = (int)timer % 60;

			minsString = string.Empty + min;
			secString = string.Empty + sec;
			hourString = string.Empty + hours;

			if (sec < 10) {
				secString = "0" + secString;
			}
			if (min < 10) {
				minsString = "0" + minsString;
			}

			if (hours < 10) {
				hourString = "0" + hourString;
			}

			if (HourlyRewardTimerText) {
				HourlyRewardTimerText.text = hourString + " : " + minsString + " : " + secString; 
			}

		} else if (claimRewardBtn) {
			claimRewardBtn.SetActive (true);
			DailyReward_NotReady.GetComponent<Image> ().enabled = false;
			HourlyRewardTimerText.text = "Ready";
			isRewardReady = true;
		}
	}

	public void claimReward(){
		isRewardReady = false;
		if (Application.loadedLevelName == "MainMenu") {
			//calling a generateTrophies method now
			GameObject.FindGameObjectWithTag ("GameController").GetComponent<MainMenu> ().generateTrophies (Dailyreward_Amount);
		} else {
			//calling a generateTrophies method now
			GameObject.FindGameObjectWithTag ("AllPopUps").GetComponent<PopUps_Script> ().generateTrophies (Dailyreward_Amount);
		}

		HourlyRewardTimerText.text = "0";
		claimRewardBtn.SetActive (false);
		DailyReward_NotReady.GetComponent<Image> ().enabled = true;
		resetTimer();

	}

	//resets timer to 2 hours
	void resetTimer(){
		// 7200 seconds.
		timer = 2*3600f;
	}

	private void OnApplicationQuit ()
	{
		print ("Inside quit method");
		// Ticks are 100 ns units; stored as a string because PlayerPrefs holds no 64-bit integers.
		applicationPauseTime = (ulong)System.DateTime.Now.Ticks; 
		PlayerPrefs.SetString ("GameOff", applicationPauseTime.ToString ());
		// Truncated to whole seconds, so up to one second of wait is lost per save.
		PlayerPrefs.SetInt ("TimeLeftForHourlyReward", (int)timer);
		isGamePaused = true;
	}

	private void OnApplicationPause (bool isPause)
	{
		if (isPause) {
			print ("Inside quit method");
			applicationPauseTime = (ulong)System.DateTime.Now.Ticks; 
			PlayerPrefs.SetString ("GameOff", applicationPauseTime.ToString ());
			PlayerPrefs.SetInt ("TimeLeftForHourlyReward", (int)timer);
			isGamePaused = true;
		} else {
			print ("Application Resumed");
			doOnResumeTaks ();
		}
	}

	/// <summary>
	/// Subtracts the real time passed since the last save from the saved remaining seconds; e.g.
	/// 600 left and 240 s away resumes at 360.
	/// </summary>
	private void doOnResumeTaks ()
	{ 
		// Before any pause or quit was saved, "GameOff" is empty and reads as 0, so the timer ends.
		ulong.TryParse (PlayerPrefs.GetString ("GameOff"), out applicationPauseTime);
		isGamePaused = false;
		int timeLeft = PlayerPrefs.GetInt ("TimeLeftForHourlyReward");
		ulong diff = (ulong)DateTime.Now.Ticks - applicationPauseTime;
		// Ticks to milliseconds, then to seconds below, e.g. 2,400,000,000 ticks gives 240 s.
		ulong result = diff / TimeSpan.TicksPerMillisecond;
		float difference = (float)result / 1000;
		if (difference >= timeLeft) {
			timer = 0;
			difference -= timeLeft;
		} else {
			timer = (timeLeft - difference);
			claimRewardBtn.SetActive (false);
			DailyReward_NotReady.GetComponent<Image> ().enabled = true;
			Debug.LogError ("Timer will start from: " + timer);
		}
	}

    
}
