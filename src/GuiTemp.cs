/*
 * Draws the GUI for one non-gameplay screen, picked by the level field set on each instance: menu,
 * score, game over, credits, settings or level select. Every OnGUI call draws a back button. Until
 * PowerUp.OfferStartPowerUp returns true, it draws only the starting power-up offer; after that it
 * adds two ad buttons and the screen's own content. Start saves device and settings values to
 * PlayerPrefs and caches whether this level's timer weapon was already won. Escape and the
 * on-screen back button both go through OnBackButtonPressed, which maps each screen to the scene
 * it returns to.
 */
using System;
using UnityEngine;
using System.Collections;

public class GuiTemp : MonoBehaviour {
	public enum Level
	{
		Menu,
		Score,
		Credits,
		Settings,
		LevelSelect,
		GameOver,
		Store
	}
	private bool UnityPro;
	public Texture[] imgs;
	
	public Level level;
	public AudioClip ButtonClicked;
	public AudioClip FailSound;
	public int GoldSize;
	public int SliderSize;
	public int LoadingSize;
	public float sensitivitySlider;
	
	public string ProjectLeader;
	public string Designer;
	public string Programmer;

	public GUIStyle GameStyle;

	/// <summary>
	/// Layout units computed once from the screen size when the component is created. On a 1000×800
	/// screen, marg_x, marg_y, pos_x and pos_y all come to 100 or 10: marg_x 10, marg_y 10, pos_x
	/// 100, pos_y 100.
	/// </summary>
	private float marg_x = Screen.width/100f;
	private float marg_y = Screen.height/80f;
	private float pos_x = Screen.width/10f;
	private float pos_y = Screen.height/8f;
	private int width_x = Screen.width;
	private int height_y = Screen.height;
	private Rect defaultRect;
	private bool isLoading;
	private GameObject LevelLoader;
	private bool creditAdShowed;

	private bool startingOffer = true;

	private bool m_ClockAlreadyBeaten;
	
	void Start(){
		// GetInt returns 0 for a missing key, so UnityPro stays false unless the stored value is
		// 1.
		if (PlayerPrefs.GetInt("UnityPro") == 1){UnityPro=true;}
		if (PlayerPrefs.GetInt("UnityPro") == 0){UnityPro=false;}
		if (SystemInfo.deviceType == DeviceType.Desktop)
		{
			PlayerPrefs.SetInt("touch", 0);
			PlayerPrefs.Save ();
		}
		else if (SystemInfo.deviceType == DeviceType.Handheld)
		{
			PlayerPrefs.SetInt("touch", 1);
			PlayerPrefs.Save ();
		}
		sensitivitySlider = PlayerPrefs.GetFloat("Sensitivity");
		
		PlayerPrefs.SetInt("Pro", Convert.ToInt32(UnityPro));
		
		// A stored 0, including a missing key, is replaced by 3 in PlayerPrefs. The field itself
		// stays 0 for this load.
		if (sensitivitySlider == 0){PlayerPrefs.SetFloat("Sensitivity", 3);}
		
		isLoading = false;
		LevelLoader = GameObject.Find("LoadingObject");


		PowerUp.LoadImages(imgs);

		startingOffer = true;


		// m_LevelIndex is the value a level's win stored in TimeManager. It is read once, so the
		// Score screen keeps the first-win text for as long as it stays open.
		m_ClockAlreadyBeaten = (PlayerPrefs.GetInt("WeaponWon" + TimeManager.Instance.m_LevelIndex.ToString()) == 1);
	}
	void Awake()
	{

	}
	void Update()
	{

		if(Input.GetKeyDown(KeyCode.Escape)) {
			OnBackButtonPressed(true);
		}
	}
	void OnGUI()
	{
		GUI.depth = 2;
		// A transparent background lets the image buttons show without the default box.
		GUI.backgroundColor = new Color(0,0,0,0);
		
		GameStyle.fontSize =  Screen.width / 30; 
		
		if(GUI.Button(new Rect(pos_x,marg_y,(pos_x*8.0f),(pos_x*2.0f)), imgs[0])){	
			OnBackButtonPressed(false);
		}

		if (startingOffer)
		{

			if (PowerUp.OfferStartPowerUp(GameStyle))
			{
				startingOffer = false;
			}
			// Nothing below is drawn until the starting offer is settled.
			return;
		}



		if(GUI.Button(new Rect( marg_x + marg_x + pos_x, (height_y-marg_y-pos_x),
		                       pos_x * 3, pos_x), imgs[5])){
			audio.clip = ButtonClicked;
			audio.Play ();
			AdCentral.ShowAd("Ad2FreeGame");
		}
		
		if(GUI.Button(new Rect( (width_x - marg_x  - pos_x - (pos_x * 3)), (height_y-marg_y-pos_x),
		                       pos_x * 3, pos_x), imgs[6])){
			audio.clip = ButtonClicked;
			audio.Play ();
			AdCentral.ShowAd("Ad3MoreGame");
		}
		
		switch(level)
		{
		case Level.Menu:
			// Only the LevelSelect case shows the parent's "Levels" child; every other case hides
			// it.
			transform.parent.FindChild("Levels").gameObject.SetActive(false);
			//Menu Stuff
			if(GUI.Button(new Rect(((pos_x*3) ), ((pos_y*2.8f)), (pos_x*4.0f), (pos_x*2.0f)), imgs[1])){
				Debug.Log("Play Button Pressed");
				PowerUp.WaitedForPlay();
				Application.LoadLevel("LevelSelect");
				return;
			}
			
			if(GUI.Button(new Rect(((pos_x*3) ), ((pos_y*5.0f)), (pos_x*4.0f), (pos_y*2.0f)), imgs[16])){
			   audio.clip = ButtonClicked;
			   audio.Play ();
			   AdCentral.ShowAd("Ad4Trailers");
				
			}
			
			if(GUI.Button(new Rect(marg_x, height_y - (marg_y*2) - (pos_y*2.5f), pos_x, pos_y), imgs[4])){
				Application.LoadLevel("Credits");	
				return;
			}	
			
			break;
		case Level.Score:
			transform.parent.FindChild("Levels").gameObject.SetActive(false);
			GUI.Label(new Rect((pos_x*2),(pos_y*2.7f), (pos_x*6.0f), (pos_x*1.5f)), imgs[10]);

			int numZombDead = PlayerPrefs.GetInt("Killed");
			// A copy taken before the colour change. Assigning it back at the end of the case
			// restores the style for later frames.
			GUIStyle temp = new GUIStyle(GameStyle);
			GameStyle.normal.textColor = Color.white;
			string killedStr = "You Killed " + numZombDead.ToString() + " Enemies";
			GUI.Label(new Rect((pos_x*2.3f),(pos_y*4.2f), (pos_x*6.0f), (pos_x)), killedStr ,GameStyle);


			if (TimeManager.Instance.CompletedInTime())
			{
			    string str;
				//beat the first time   so unlock
				if (m_ClockAlreadyBeaten)
                {
					str = "And you beat the level's timer!";

                }
                else
                {
					// Recorded on the first timed win. The cached flag keeps the weapon text on
					// screen afterwards.
					PlayerPrefs.SetInt ("WeaponWon" + TimeManager.Instance.m_LevelIndex.ToString(), 1);
					str = "And you beat the level's timer";
					GUI.Label(new Rect((pos_x*2.3f),(pos_y*4.9f), (pos_x*6.0f), (pos_x)), "for the permanent weapon " + TimeManager.Instance.m_WeaponWonName[TimeManager.Instance.m_LevelIndex] + "!" ,GameStyle);
				}

				GUI.Label(new Rect((pos_x*2.3f),(pos_y*4.55f), (pos_x*6.0f), (pos_x)), str ,GameStyle);
			}
			else
			{
				string str = "but you failed to beat the timer for this level";
				GUI.Label(new Rect((pos_x*2.3f),(pos_y*5.1f), (pos_x*6.0f), (pos_x)), str ,GameStyle);

			}

			if(GUI.Button(new Rect( marg_x + marg_x + pos_x, (height_y-marg_y-(pos_x*1.9f)),
			                       pos_x * 3, pos_x), imgs[13])){
				isLoading = true;
				audio.PlayOneShot(ButtonClicked);
				int nextLv = PlayerPrefs.GetInt("NextLevel");
				// Without the Pro flag, the scene loads directly. With it, LoadingObject receives
				// LoadNextLevel with the level index.
				if (!UnityPro)
				{
					Application.LoadLevel(nextLv); 
					return;
				}
				else if (UnityPro){
					
					LevelLoader.SendMessage("LoadNextLevel", nextLv);
				}
					
			}	

			GameStyle = temp;
			break;
		case Level.GameOver:
			transform.parent.FindChild("Levels").gameObject.SetActive(false);
			GUI.Label(new Rect((pos_x*2),(pos_y*2.7f), (pos_x*6.0f), (pos_x*2.0f)), imgs[12]);
			if(GUI.Button(new Rect( marg_x + marg_x + pos_x, (height_y-marg_y-(pos_x*1.9f)),
			                       pos_x * 3, pos_x), imgs[15])){
				int lv = PlayerPrefs.GetInt("CurrentLevel");
				Application.LoadLevel(lv);
			}
				
			break;
		case Level.Credits:
			transform.parent.FindChild("Levels").gameObject.SetActive(false);

			temp = new GUIStyle(GameStyle);
			GameStyle.wordWrap = false;
			GUI.Label(new Rect((pos_x*.5f),(pos_y*3.25f),(pos_x*3.5f), (pos_y*1.3f)), "Project Manager     -   " + ProjectLeader, GameStyle);
			GUI.Label(new Rect((pos_x*.5f),(pos_y*3.75f),(pos_x*3.5f), (pos_y*1.3f)), "Designer     -   " + Designer, GameStyle);
			GUI.Label(new Rect((pos_x*.5f),(pos_y*4.25f),(pos_x*3.5f), (pos_y*1.3f)), "Programmer    -   " + Programmer, GameStyle);
			

			GameStyle = temp;
			//AD1Launch in credits
			if (! creditAdShowed)
			{
				// Shown at most once per component instance.
				AdCentral.ShowAd("Ad1Launch");
				creditAdShowed = true;
			}
			break;
		case Level.Settings:
			transform.parent.FindChild("Levels").gameObject.SetActive(false);

			if(GUI.Button(new Rect(( pos_x * 3.2f), (pos_y*4.25f), (pos_x*3.5f), (pos_y*1.3f)), "Back To Menu", GameStyle))
			{
				Application.LoadLevel("Menu");
				return;
			}
			break;
		case Level.LevelSelect:
			transform.parent.FindChild("Levels").gameObject.SetActive(true);
			//LevelSelect Stuff

			break;
		}
	}
	/// <summary>
	/// canExit is true only from Escape, so on Menu only the hardware key quits. Settings and Store
	/// have no case here, so nothing happens for them.
	/// </summary>
	void OnBackButtonPressed(bool canExit)
	{
		switch (level)
		{
		case Level.Menu:
			if (canExit)
			Application.Quit();
			break;
		case Level.LevelSelect:
			Application.LoadLevel("Menu");
			return;
		case Level.Score:
		    Application.LoadLevel("LevelSelect");
		    return;
		case Level.GameOver:
			Application.LoadLevel("LevelSelect");
			return;
		case Level.Credits:
			Application.LoadLevel("Menu");
			return;
		}
	}
	
	/// <summary>
	/// Plays the clip, then loads the scene after 80% of the clip's length in scaled time; a 2 s
	/// clip waits 1.6 s.
	/// </summary>
	IEnumerator MyDelay(string levelName, AudioClip audioVar)
	{
		audio.clip = audioVar;
		audio.Play ();	
		
		yield return new WaitForSeconds(audio.clip.length * .8f);

		Application.LoadLevel(levelName);  
	}

}
