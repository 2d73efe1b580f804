/*
 * Keeps one persistent LaunchController that, in Start, records the menu scene index, writes
 * platform flags and ad network IDs into PlayerPrefs, starts the Vungle, Heyzap, AdColony and
 * Unity Ads SDKs, and stores the list of ad networks to use in a fixed order. Other scripts read
 * these back: LevelButton reads the "UnityPro" key and LevelOfMenu.
 */
using UnityEngine;

public class LaunchController : MonoBehaviour {

	public static LaunchController Instance;

	public int m_NumberOfLevels;
	public int m_AutoWatchTime;
	public string m_UnityAnalytics;

	private int m_LevelOfMenu;
	/// <summary>
	/// Build index of the scene active when Start ran; because the object persists, it keeps that
	/// first scene's index, which level buttons add to their digit to form unlock keys.
	/// </summary>
	public int LevelOfMenu
	{
		get{return m_LevelOfMenu;}
	}
	public Studio studio;
	public enum Studio {
		TopGame,
		FreeGame,
		IxviNex,
		SurvivalGame
	};

	[System.Serializable]
	public class VungleIDs
	{
		public string IdForAndroid;
		public string IdForApple;
	}
	
	public VungleIDs vungleIDs;
	
	[System.Serializable]
	public class UnityAdsIDs
	{
		public string AppID;
		public string Ad1Launch;
		public string Ad2FreeGame;
		public string Ad3MoreGame;
		public string Ad4Trailers;
		public string Ad5Death;
	}

	public UnityAdsIDs unityAdsIDs;

	[System.Serializable]
	public class AdColonyIDs
	{
		public string AppID;
		public string Ad5Death;
	}

	public AdColonyIDs adColonyIDs;

	public bool desktop;
	public bool test;

	string HeyzapID;

	/// <summary>
	/// Mirrored to PlayerPrefs "UnityPro" as 1 or 0; LevelButton reads it to choose between direct
	/// loading and the loading object.
	/// </summary>
	public bool UnityPro = true;

	void Awake()
	{
		// A second copy, such as one in a scene loaded again later, is destroyed at once, so
		// Instance keeps the first object and the copy's Start never runs.
		if(Instance)
		{
			DestroyImmediate(this.gameObject);
		}
		
		
		else
		{
			DontDestroyOnLoad(this.gameObject);
			Instance = this;
		}
	
	}

	public void Start()
	{
		m_LevelOfMenu = Application.loadedLevel;

		if(UnityPro)
			PlayerPrefs.SetInt("UnityPro",1);
		else
			PlayerPrefs.SetInt("UnityPro",0);

		if(desktop)
		{
			PlayerPrefs.SetInt("MobileDevice",0);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt("MobileDevice",1);
			PlayerPrefs.Save();
		}

		switch(studio)
		{
		case Studio.TopGame: 
			HeyzapID = "HEYZAP_PUBLISHER_ID_1";
			break;
		case Studio.FreeGame:
			HeyzapID = "HEYZAP_PUBLISHER_ID_2";
			break;
		case Studio.IxviNex:
			HeyzapID = "HEYZAP_PUBLISHER_ID_3";
			break;
		case Studio.SurvivalGame:
			HeyzapID = "HEYZAP_PUBLISHER_ID_4";
			break;
		default:
			HeyzapID = "HEYZAP_PUBLISHER_ID_1";
			break;

		}

		
		#region vungle
		Vungle.init(vungleIDs.IdForAndroid, vungleIDs.IdForApple);
		#endregion


#region Heyzap
		HeyzapAds.start(HeyzapID, HeyzapAds.FLAG_NO_OPTIONS);
		
		HZIncentivizedAd.fetch("default");
		HZVideoAd.fetch("default");
#endregion		

#region AdColony

		AdColony.Configure("version:1.0,store:google",adColonyIDs.AppID,new string[]{adColonyIDs.Ad5Death});

		PlayerPrefs.SetString("AdColonyAppID",adColonyIDs.AppID);
		PlayerPrefs.SetString("AdColonyAd5Death",adColonyIDs.Ad5Death);
#endregion


#region UnityAds
		PlayerPrefs.SetString("UnityAdsAppID",unityAdsIDs.AppID);
		PlayerPrefs.SetString("UnityAdsAd1Launch",unityAdsIDs.Ad1Launch);
		PlayerPrefs.SetString("UnityAdsAd2FreeGame",unityAdsIDs.Ad2FreeGame);
		PlayerPrefs.SetString("UnityAdsAd3MoreGame",unityAdsIDs.Ad3MoreGame);
		PlayerPrefs.SetString("UnityAdsAd4Trailers",unityAdsIDs.Ad4Trailers);
		PlayerPrefs.SetString("UnityAdsAd5Death",unityAdsIDs.Ad5Death);


		if(UnityEngine.Advertisements.Advertisement.isSupported){
			UnityEngine.Advertisements.Advertisement.allowPrecache = true;
			UnityEngine.Advertisements.Advertisement.Initialize(unityAdsIDs.AppID, test);
		}
#endregion


		StoreAdOrder();
		PlayerPrefs.Save();
	}

	void OnApplicationPause( bool pauseStatus )
	{
		//fetch ad after resume from being paused
		HZVideoAd.fetch("default");
	}

	void Update()
	{
		// Clears every PlayerPrefs key, including those Start wrote; Start does not run again on
		// this persistent object, so they stay empty until the next launch.
		if(Input.GetKeyDown(KeyCode.P))
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			Debug.Log("PlayerPrefs Cleared");
		}
	}

	void StoreAdOrder()
	{
		// This array's order decides the stored order: only names also found in AdCentral.Networks
		// are kept, as AdNetwork0, AdNetwork1 and so on, with the count in AdNetworkLength. If
		// AdCentral.Networks holds "Vungle" and "UnityAds", AdNetwork0 is "UnityAds", AdNetwork1
		// is "Vungle" and the length is 2.
		string[] AdNetworkNames = new string[] 
		{
			"UnityAds",
			"AdColony",
			"HeyZap",
			"HeyZapInterstital",
			"Vungle"
		};

		int indexForStore = 0;
		
		foreach(string mAdName in AdNetworkNames)
		{
			foreach(string cAdName in AdCentral.Networks)
			{
				if(mAdName == cAdName)
				{
					PlayerPrefs.SetString("AdNetwork"+indexForStore++,mAdName);
				}
			}
		}
		
		PlayerPrefs.SetInt("AdNetworkLength", indexForStore);
		PlayerPrefs.Save();
	
	}
}
