/*
 * Runs a level's in-game HUD and its two modal panels: a win panel once no object tagged "Enemy"
 * is left, and a save-your-life offer once the player's hit points fall below 11. Start records
 * level progress and the starting enemy count in PlayerPrefs. Update watches hit points to open
 * the offer or kill the player. OnGUI draws the panels and the counter and recounts the enemies.
 * Both panels freeze the game with Time.timeScale = 0, so the offer's countdown coroutine runs on
 * real time. The coroutine and OnGUI share the m_AutoWatch flags to settle between a timed auto
 * watch, a manual watch and a refusal.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class EnemyCounter : MonoBehaviour
{

	/// <summary>
	/// Public, but Start sets it true. OnGUI clears it on the first win frame, so the completion
	/// event is sent once per level load.
	/// </summary>
	public bool m_SendOffLevelComplete = false;
	public int enemyCount = 0;
	/// <summary>
	/// The number of enemies present when the level starts.
	/// </summary>
	private int enemiesInLevel = 0;
	public GUIStyle GameStyle;

	// Player info
	GameObject playerObj;
	Transform myTransform;
    /// <summary>
    /// True while the save-your-life offer is open. Update sets it when hit points drop below 11
    /// and clears it at 25 or more.
    /// </summary>
    private bool offerHealth = false;
    private int numberOfDeaths;

    private FPSPlayer FPSPlayerComponent;
	

    //For when the player is given 5 seconds to rewatch then decides not to
    private bool healthRejected = false;


    /// <summary>
    /// Whole real seconds counted in the current countdown. The auto watch fires when this reaches
    /// LaunchController's m_AutoWatchTime.
    /// </summary>
    float m_AutoWatchTimer = 0;
    /// <summary>
    /// Seconds left, shown in the offer text. It starts at m_AutoWatchTime and drops by one for
    /// each counted second.
    /// </summary>
    int m_RevealedAutoTime = 0;

    /// <summary>
    /// m_AutoWatch means the countdown ran out and the ad plays without a press.
    /// m_AutoWatchCounting means the countdown coroutine is running. m_SafeGaurdButton means the
    /// half-second input guard has passed. m_DecidedToLive means a watch happened while the
    /// countdown ran, which ends its loop.
    /// </summary>
    bool m_AutoWatch = false;
    bool m_AutoWatchCounting = false;
    bool m_SafeGaurdButton = false;
    bool m_DecidedToLive = false;


	/// <summary>
	/// Read only once, in Start. After OnGUI records the weapon as won, the panel keeps showing the
	/// first-win text for the rest of this load.
	/// </summary>
	bool m_ClockAlreadyBeaten = false;

	public Font m_TTF;
	private string m_EnemiesKilled;

	/// <summary>
	/// Black bold copy of GameStyle, used for the enemy counter's shadow.
	/// </summary>
	GUIStyle m_BackgroundGUI;

	// Use this for initialization
	void Start () {
		//Sets the analytics flag
		m_SendOffLevelComplete = true;

		enemyCount = GameObject.FindGameObjectsWithTag("Enemy").Length;

		//Get amount of enemies at start of level compare to number at end of level. Set in Player Prefs
		enemiesInLevel = GameObject.FindGameObjectsWithTag("Enemy").Length;
		// The win text reads "Killed" back, so it reports the level's starting enemy count rather
		// than a live tally.
		PlayerPrefs.SetInt("Killed", enemiesInLevel);

		//Set the current level
		int currentLevel = Application.loadedLevel;
		PlayerPrefs.SetInt("CurrentLevel", currentLevel);
		
		//Set the next level
		currentLevel++;
		// The win panel uses this to unlock the next level by build index. For example, build
		// index 3 unlocks "levelUnlocked4".
		PlayerPrefs.SetInt("NextLevel", currentLevel);
		
		// Save Player Prefs
		PlayerPrefs.Save();

		 // Font size scales with screen width; a 1050-pixel-wide screen gives 30.
		 GameStyle.fontSize =  Screen.width / 35; 

		myTransform = transform;
		// The player object comes from the CameraKick component on the main camera. Update reads
		// that object's FPSPlayer each frame.
		playerObj = Camera.main.transform.GetComponent<CameraKick>().playerObj;

		//the clocks
		// This level's index, as OnGUI sets it on a win: TimeManager still holds the last level won.
		m_ClockAlreadyBeaten = (PlayerPrefs.GetInt("WeaponWon" + (int.Parse(Application.loadedLevelName[5].ToString()) - 1).ToString()) == 1);

		//zombies killed
		int numZombDead = PlayerPrefs.GetInt("Killed");
		m_EnemiesKilled = "You Killed " + numZombDead.ToString() + " Enemies";

		GameStyle.normal.textColor = Color.white;

		m_BackgroundGUI = new GUIStyle();
		m_BackgroundGUI.normal.textColor = Color.black;
		m_BackgroundGUI.font = GameStyle.font;
		m_BackgroundGUI.fontSize = GameStyle.fontSize;
		m_BackgroundGUI.fontStyle = FontStyle.Bold;
	

	}

	void Update () 
	{
			// Fetched every frame. OnGUI's win panel and the offer also use this reference.
			FPSPlayerComponent = playerObj.GetComponent<FPSPlayer>();
			// The gap between 11 and 25 keeps the offer from reopening until the player heals to
			// 25 or more.
			if (FPSPlayerComponent.hitPoints >= 25)
			{
			healthRejected = false;
			offerHealth = false;
			}
			// Runs only on the frame the offer opens, because the next line sets offerHealth.
			if (FPSPlayerComponent.hitPoints < 11 && !offerHealth ) {PowerUp.NoPowerUp();}
			if (FPSPlayerComponent.hitPoints < 11) {offerHealth = true;}
			// In Update, death follows only a refusal. Hit points under 1 without one do not end
			// the level here.
			if (FPSPlayerComponent.hitPoints < 1 && healthRejected ) {KillPlayer();}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			// OnGUI would freeze the game again before the load, so it is stopped first.
			Time.timeScale = 1;
			enabled = false;
			Application.LoadLevel("LevelSelect");
		}

	}  

	/// <summary>
	/// Runs on every GUI event. The win branch therefore repeats its PlayerPrefs writes and
	/// TimeManager updates on each call while the panel is up.
	/// </summary>
	void OnGUI () 
	{
		//win
		if (enemyCount == 0)
		{
			//fire off the analytic events such as Level2Completed
			if (m_SendOffLevelComplete)
			{
				m_SendOffLevelComplete = false;
				// The sixth character of the scene name, such as '2' in "Level2", which gives the
				// event name "Level2Completed".
				char whatlevel = Application.loadedLevelName[5];
				string waveBeatenStr = "Level" + whatlevel + "Completed";
				Dictionary<string, object> eventParameters = new Dictionary<string, object>(); 
				eventParameters.Add("NumberOfDeaths", AnalyticsManager.Instance.m_NumberOfDeaths);
				eventParameters.Add("NumberOfDeathWatches", AnalyticsManager.Instance.m_NumberOfDeathWatches);
				eventParameters.Add("NumberOfAmmoWatches", AnalyticsManager.Instance.m_NumberOfAmmoWatches);
				UnityAnalytics.CustomEvent (waveBeatenStr, eventParameters);
			}

			//set some variables
			TimeManager.Instance.m_MinutesToTest = FPSPlayerComponent.GetMinutes();
			TimeManager.Instance.m_SecondsToTest = FPSPlayerComponent.GetSeconds();
			// For example, "Level3" gives index 2.
			TimeManager.Instance.m_LevelIndex = int.Parse(Application.loadedLevelName[5].ToString()) - 1; //if loadlevel 2, -1 b/c of 0 indexed;


            PlayerPrefs.SetInt("locksChanged", 1);
            // Unlocks the level whose build index Start saved as NextLevel, and flags that the
            // locks changed.
            PlayerPrefs.SetInt("levelUnlocked" + PlayerPrefs.GetInt("NextLevel"), 1);
			// Freezes gameplay under the panel. The retry and next buttons set timeScale back to 1
			// before loading.
			Time.timeScale = 0;

			GUI.depth = -1;

			GUIStyle outlineStyle = new GUIStyle();
			outlineStyle.fontSize = Screen.width / 25;
			outlineStyle.wordWrap = true;
			outlineStyle.font = m_TTF; 
            outlineStyle.normal.textColor = Color.white;

			//draw the specific powerup whether gun or flypower here
			GUI.DrawTexture(new Rect(Screen.width * .1f, Screen.height * .33f,Screen.width * .8f,.6f * Screen.height),
			                PowerUp.Image.back,ScaleMode.StretchToFill);
			
			// Draw the GUI headline Level OVER! stuff
			outlineStyle.alignment = TextAnchor.MiddleCenter;
			outlineStyle.fontSize = Screen.width / 30;
			GUI.Label (new Rect (Screen.width * .25f, Screen.height * .3f, (Screen.width * 6f), (Screen.height * 1.5f)), 
			           TextureManager.Instance.m_LevelWonTextureButtons[0]);
			// Draw the current score
			GUI.Label(new Rect(Screen.width *.25f, Screen.height * .5f, (Screen.width * 6f), Screen.width), m_EnemiesKilled ,GameStyle);

			// On the first win under the timer, the weapon for m_LevelIndex is recorded and named.
			// A repeat win shows only the plain message.
			if (TimeManager.Instance.CompletedInTime())
			{
				//beat the first time   so unlock
				string beatStr;
				if (m_ClockAlreadyBeaten)
				{
					beatStr = "And you beat the level's timer!";
				}
				else
				{
					PlayerPrefs.SetInt ("WeaponWon" + TimeManager.Instance.m_LevelIndex.ToString(), 1);
					beatStr = "And you beat the level's timer";
					GUI.Label(new Rect(Screen.width *.25f, Screen.height * .6f, (Screen.width * 6f), Screen.width), "for the permanent weapon " + TimeManager.Instance.m_WeaponWonName[TimeManager.Instance.m_LevelIndex] + "!" ,GameStyle);
				}

				GUI.Label(new Rect(Screen.width *.25f, Screen.height * .55f, (Screen.width * 6f), Screen.width), beatStr ,GameStyle);
			} 
			else 
			{
				string notBeatStr;
				if (m_ClockAlreadyBeaten)
				{
					notBeatStr = "but you failed to beat the timer for this level";
				}
				else
				{
					notBeatStr = "but you failed to beat the timer for this level";
					GUI.Label(new Rect(Screen.width *.25f, Screen.height * .6f, (Screen.width * 6f), Screen.width), 
					          "TRY AGAIN for the permanent weapon " + TimeManager.Instance.m_WeaponWonName[TimeManager.Instance.m_LevelIndex] + "!" ,GameStyle);
				}
				
				GUI.Label(new Rect(Screen.width *.25f, Screen.height * .55f, (Screen.width * 6f), Screen.width), notBeatStr ,GameStyle);
			}



			//Buttons level retry next and ad4
			
			// Wire up the 3 buttons appropriately
			if(GUI.Button(new Rect(Screen.width * .2f, Screen.height * .7f, (Screen.width * .3f), (Screen.height * .075f)), TextureManager.Instance.m_LevelWonTextureButtons[1]))
			{
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if(GUI.Button(new Rect(Screen.width * .55f, Screen.height * .7f, (Screen.width * .3f), (Screen.height * .075f)), TextureManager.Instance.m_LevelWonTextureButtons[2]))
			{
				Time.timeScale = 1;
				// Example: from "Level3" with 5 levels, currLev is 4, and 4 < 6 loads "Level4".
				// From "Level5", 6 is not below 6, so LevelSelect loads.
				int currLev = int.Parse(Application.loadedLevelName[5].ToString()) + 1;
				string curLevelAsStr = "Level" + currLev.ToString();
				Debug.Log (currLev.ToString());
				if (currLev < LaunchController.Instance.m_NumberOfLevels + 1)
				{
					Application.LoadLevel(curLevelAsStr);
				}
				else
				{
					//if there are no more levels send them back to the select screen and let them replay
					Application.LoadLevel("LevelSelect");
				}
			}
			
			if(GUI.Button(new Rect(Screen.width * .375f, Screen.height * .8f, (Screen.width * .3f), (Screen.height * .075f)), TextureManager.Instance.m_LevelWonTextureButtons[3]))
			{
				AdCentral.ShowAd("Ad4Trailers");
			}
			
			
			
		}
		// Recounted after the win check, so the panel opens on the GUI call after the last enemy
		// disappears.
		enemyCount = GameObject.FindGameObjectsWithTag("Enemy").Length;

		string enemiesCounterShadow = "Enemies x "+ enemyCount;
		// Drawn first and slightly offset from the white label drawn next, which lands on top and
		// gets a black shadow.
		GUI.Label(new Rect(Screen.width * .5002f,Screen.height  * .03994f, 50, 50), enemiesCounterShadow, m_BackgroundGUI);

        string enemiesCounter = "Enemies x "+ enemyCount;
		GUI.Label (new Rect ( (Screen.width/2) , (Screen.height / 25) , 50, 50), enemiesCounter, GameStyle);
        
        //Offer Health
        if (offerHealth && !healthRejected)
        {
            // Once the countdown has ended in an auto watch, no new one starts: its first step would
            // clear m_SafeGaurdButton before the watch below could play.
            if (!m_AutoWatchCounting && !m_AutoWatch)
            {
                // Counted once per offer. The coroutine sets m_AutoWatchCounting before its first
                // yield, so the next GUI call skips this block.
                AnalyticsManager.Instance.m_NumberOfDeaths++;

                numberOfDeaths = PlayerPrefs.GetInt("Deaths"); // Get Player Prefs deaths value
                numberOfDeaths = numberOfDeaths + 1; // Increment by one

                PlayerPrefs.SetInt("Deaths", numberOfDeaths); // Set Player Prefs deaths value
                PlayerPrefs.Save(); // Save Player Prefs
                StartCoroutine(AutoWatchTimer());
            }
            // Holds the game frozen while the offer is open, which is why the countdown waits on
            // real time.
            Time.timeScale = 0;
            
            GUI.depth = -1;

            GUIStyle styleES = new GUIStyle();
            styleES.fontSize =  Screen.width / 25; 
            styleES.wordWrap = true;
            styleES.normal.textColor = Color.red;
            styleES.font = m_TTF; 
            
			
			//draw the specific powerup whether gun or flypower here
			GUI.DrawTexture(new Rect(Screen.width * .1f, Screen.height * .33f,Screen.width * .8f,.6f * Screen.height),
			                PowerUp.Image.back,ScaleMode.StretchToFill);
            
            // Pop 'em up
            styleES.alignment = TextAnchor.MiddleCenter;
            styleES.fontSize =  Screen.width / 30;

            if ( PowerUp.GetNoPowerUp() )
			{
                // Odd counts are wrapped in bold tags, so the text alternates with each second of
                // the countdown.
                if ( m_RevealedAutoTime % 2 == 0)
                    GUI.Label (new Rect (((Screen.width*.25f)), ((Screen.height*.35f)), Screen.width * .75f, Screen.height * .1f), "YOU'RE ABOUT TO DIE  " + m_RevealedAutoTime.ToString(), styleES);
                else
                    GUI.Label (new Rect ((Screen.width*.25f), (Screen.height*.35f), Screen.width * .75f, Screen.height * .1f), "<b>YOU'RE ABOUT TO DIE  " + m_RevealedAutoTime.ToString() + "</b>", styleES);
            }
			else
			{
                if ( m_RevealedAutoTime % 2 == 0)
                    GUI.Label(new Rect((Screen.width * .13f), (Screen.height * .4f), (Screen.width * .75f), (Screen.height * .1f)), "YOU'RE ABOUT TO DIE AND LOSE ALL YOUR POWERS " + m_RevealedAutoTime.ToString(), styleES);
                else
                    GUI.Label(new Rect((Screen.width * .13f), (Screen.height * .4f), (Screen.width * .75f), (Screen.height * .1f)), "<b>YOU'RE ABOUT TO DIE AND LOSE ALL YOUR POWERS " + m_RevealedAutoTime.ToString() + "</b>", styleES);
			}
			styleES.normal.textColor = Color.white;

            GUI.DrawTexture(new Rect(Screen.width * .18f, Screen.height * .54f, (Screen.height * .225f), (Screen.height * .225f)), TextureManager.Instance.m_DeathScriptTextureButtons[2],ScaleMode.ScaleToFit);

            
            if (InternetPing.Instance.m_InternetAvailable)
            {
                // When m_AutoWatch is set, the || short-circuits: this branch runs without a press
                // and the button is not drawn.
                if (m_AutoWatch || GUI.Button(new Rect((Screen.width * .14f) + (Screen.height * .45f), (Screen.height * .55f),
                                 (Screen.width * .72f - (Screen.height * .45f)), (Screen.width * .72f - (Screen.height * .45f)) / 4), TextureManager.Instance.m_DeathScriptTextureButtons[4]))
                {
                    // m_DecidedToLive ends a countdown loop still running, so this watch is not
                    // counted again as an auto watch.
                    if (m_SafeGaurdButton)
                    {
                        //work around so Auto Watch does not record as manual watch
                        m_DecidedToLive = m_AutoWatchCounting;
                        // Runs only after the half-second guard has passed, so presses in the
                        // offer's first half second are ignored.
                        AnalyticsManager.Instance.IncrementDeathWatches(); 
                        AnalyticsManager.Instance.SendOffDeathVideos();
                        AdCentral.m_SaveLife = true;
                        FPSPlayerComponent.m_DecidedToDie = false;
                        FPSPlayerComponent.ReenableCamera();
                        FPSPlayerComponent.HealPlayer(100);
                        offerHealth = false;
                        m_AutoWatch = false;
                        AdCentral.ShowAd("Ad5Death");
                        Time.timeScale = 1;
                        InternetPing.Instance.RefreshPingStatus();
                    }
                }
            }
            else
            {
                // While offline, this pings again on every GUI call. The countdown loop also waits
                // without counting until m_InternetAvailable is true.
                InternetPing.Instance.RePingOurServer();
                GUI.Label(new Rect((Screen.width * .14f) + (Screen.height * .45f), (Screen.height * .55f),
                                 (Screen.width * .72f - (Screen.height * .45f)), (Screen.width * .72f - (Screen.height * .45f)) / 4), "To be able to save your life connect to the internet");
            }


             
            // the button for no saving
            styleES.fontSize = Screen.width / 35;
            
            if(GUI.Button(new Rect((Screen.width * .4f) + (Screen.height * .225f), (Screen.height * .775f),
                             (Screen.width * .2f), (Screen.height * .1f)), "No, Let me die", styleES))  
            {


                // As with the watch button, presses count only after the half-second guard.
                if (m_SafeGaurdButton)
                {
                    healthRejected = true;
                    m_AutoWatch = false;
                    offerHealth = false;
                    // m_DecidedToDie also ends the countdown loop. With healthRejected set, Update
                    // calls KillPlayer once hit points are under 1.
                    FPSPlayerComponent.m_DecidedToDie = true;
                    Time.timeScale = 1;
                    InternetPing.Instance.RefreshPingStatus();
                }
            }
        }
	}
    /// <summary>
    /// Counts the offer down in real seconds. Example with m_AutoWatchTime at 5: the display starts
    /// at 5 and the guard opens after 0.5 s. After five counted seconds m_AutoWatchTimer is 5, the
    /// display is 0 and m_AutoWatch is set. The loop also ends on a refusal or a watch, then resets
    /// the shared state for the next offer.
    /// </summary>
    IEnumerator AutoWatchTimer()
    {
        m_AutoWatchCounting = true;
        m_RevealedAutoTime = LaunchController.Instance.m_AutoWatchTime;
        m_SafeGaurdButton = false;
        if (!m_SafeGaurdButton)
        {
            // Waits on real time because the offer holds timeScale at 0.
            yield return StartCoroutine(WaitForRealSeconds(.5f));
            m_SafeGaurdButton = true;
        }
        
        while (!m_AutoWatch && !FPSPlayerComponent.m_DecidedToDie && !m_DecidedToLive)
        {
            if (InternetPing.Instance.m_InternetAvailable)
            {
                Debug.Log(m_AutoWatchTimer.ToString() + " AUTO WATCH TIMER");
                yield return StartCoroutine(WaitForRealSeconds(1)); 
                m_AutoWatchTimer++; 
                m_RevealedAutoTime--;
                if (m_AutoWatchTimer >= LaunchController.Instance.m_AutoWatchTime )
                {
                    m_AutoWatch = true;
                }
            }
            else
            {
                // While offline the count pauses, and it resumes when the connection returns.
                yield return null;
            }
        }
        m_AutoWatchTimer = 0;
        Debug.Log(m_AutoWatchTimer.ToString() + " AUTO WATCH Reset");
        m_AutoWatchCounting = false; //we do not want to double time
        m_DecidedToLive = false;
    }

    /// <summary>
    /// Polls Time.realtimeSinceStartup every frame, so it ends on schedule even at timeScale 0,
    /// where WaitForSeconds would not advance.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
	/// <summary>
	/// After clearing power-ups, this branches on PowerUp's state. With no power-up, the death is
	/// recorded, LastPowerUpDay is deleted and the player goes to LevelSelect. Otherwise power-ups
	/// are reset and the level restarts.
	/// </summary>
	private void KillPlayer()
	{
		PowerUp.NoPowerUp();
		Debug.Log ("CALLED");
		
		if (PowerUp.GetNoPowerUp())
		{
            Debug.Log("no powerups called this ");
			PowerUp.PlayerDied ();
			PlayerPrefs.DeleteKey("LastPowerUpDay");
			//resign them to rewatch their ad or lose everything
			Application.LoadLevel("LevelSelect");
		}
		else
		{
			Debug.Log (" ");
			PowerUp.Reset();
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
