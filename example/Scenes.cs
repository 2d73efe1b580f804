// The game's scenes as the editor would have saved them: each builder makes one scene's objects with the values
// a designer set in the inspector. Textures are blank and named for their use.
using System;
using UnityEngine;

/// <summary>
/// Names and Builders are parallel tables indexed by build index: Engine.Start gets both, and
/// loading index i runs Builders[i], so they must keep the same length and order. Each builder only
/// creates objects and sets fields, and Awake runs after the builder returns, so the scripts wake
/// up with these values.
/// </summary>
public static class Scenes
{
	public static readonly string[] Names = { "Menu", "LevelSelect", "Level1", "Level2", "Level3", "Level4", "Level5", "Credits", "Settings", "Score", "GameOver" };
	/// <summary>
	/// Build indices 2 to 6 all use Level, so those five scenes differ only in name and index.
	/// </summary>
	public static readonly Action[] Builders = { Menu, LevelSelect, Level, Level, Level, Level, Level, Credits, Settings, Score, GameOver };

	// GuiTemp.imgs: 0-16 the screens' buttons and headlines, 17-31 the power-up pictures that PowerUp.LoadImages takes.
	const string GuiImages = "Back Play Settings Store Credits FreeGame MoreGames Gold Slider Loading ScoreTitle Unused GameOverTitle Next Unused Retry Trailers "
		+ "BulletOwned Bullet BulletOffer ArmorOwned Armor ArmorOffer SpeedOwned Speed SpeedOffer BulletRIPOwned BulletRIP BulletRIPOffer OfferBack WatchAd PowerUpsOwned";

	/// <summary>
	/// Build index 0, which Engine.Start loads first; a copy of a manager that keeps itself across
	/// loads, made by a later return here, destroys itself in Awake.
	/// </summary>
	static void Menu()
	{
		LaunchController launch = new GameObject("LaunchController").AddComponent<LaunchController>();
		launch.m_NumberOfLevels = 5;
		launch.m_AutoWatchTime = 5;
		launch.m_UnityAnalytics = "analytics-project";
		launch.desktop = true;
		launch.test = true;
		launch.vungleIDs = new LaunchController.VungleIDs { IdForAndroid = "vungle-android", IdForApple = "vungle-ios" };
		launch.unityAdsIDs = new LaunchController.UnityAdsIDs { AppID = "unityads-game", Ad1Launch = "launch", Ad2FreeGame = "freegame", Ad3MoreGame = "moregame", Ad4Trailers = "trailers", Ad5Death = "death" };
		launch.adColonyIDs = new LaunchController.AdColonyIDs { AppID = "adcolony-game", Ad5Death = "adcolony-death" };

		TimeManager time = new GameObject("TimeManager").AddComponent<TimeManager>();
		// Five entries each, read at TimeManager.m_LevelIndex: at index 0, 1 minute 0 seconds
		// passes CompletedInTime (60 <= 60) and 1:01 fails.
		time.m_WeaponWonName = new string[] { "Shotgun", "Rifle", "Crossbow", "Minigun", "Railgun" };
		time.m_TimeLimitSeconds = new int[] { 60, 90, 120, 150, 180 };

		new GameObject("AnalyticsManager").AddComponent<AnalyticsManager>();
		new GameObject("InternetPing").AddComponent<InternetPing>().m_ServerAddress = "127.0.0.1";
		Gui(GuiTemp.Level.Menu).gameObject.AddComponent<PlayerPresets>();
	}

	static void LevelSelect()
	{
		// FindChild reaches the Levels object that Gui made beside GuiTemp, and the buttons and
		// locks hang under it, so they go when the GUI root is destroyed.
		Transform levels = Gui(GuiTemp.Level.LevelSelect).transform.parent.FindChild("Levels");
		LevelLockControl lockControl = levels.gameObject.AddComponent<LevelLockControl>();
		lockControl.locks = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			new GameObject("Level" + (i + 1)).AddComponent<LevelButton>().transform.parent = levels;
			lockControl.locks[i] = new GameObject("Lock" + (i + 1));
			lockControl.locks[i].transform.parent = levels;
		}
		new GameObject("LoadingObject").AddComponent<LevelLoader>();
	}

	static void Level()
	{
		GameObject player = new GameObject("Player");
		player.AddComponent<FPSPlayer>();
		// Tagged MainCamera so Camera.main, which FPSPlayer.ReenableCamera uses, finds it.
		GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraKick>().playerObj = player;

		TextureManager textures = new GameObject("TextureManager").AddComponent<TextureManager>();
		textures.m_LevelWonTextureButtons = Textures("LevelWon Retry Next Trailers");
		// Each texture keeps its index: Unused fills slots 0, 1 and 3, leaving SaveLife at 2 and
		// WatchToLive at 4.
		textures.m_DeathScriptTextureButtons = Textures("Unused Unused SaveLife Unused WatchToLive");

		new GameObject("EnemyCounter").AddComponent<EnemyCounter>();
		for (int i = 1; i <= 3; i++)
			new GameObject("Enemy" + i) { tag = "Enemy" };
	}

	static void Credits()
	{
		GuiTemp credits = Gui(GuiTemp.Level.Credits);
		credits.ProjectLeader = "Ada Moss";
		credits.Designer = "Ben Hale";
		credits.Programmer = "Cleo Park";
	}

	static void Settings()
	{
		Gui(GuiTemp.Level.Settings);
		// A UI kit's button: it sends OnClick, and LoadScene loads the scene named like the object.
		new GameObject("Menu").AddComponent<LoadScene>();
	}

	static void Score()
	{
		Gui(GuiTemp.Level.Score);
		// Like LevelSelect, this scene needs an object named LoadingObject with a LevelLoader to
		// receive GuiTemp's LoadNextLevel.
		new GameObject("LoadingObject").AddComponent<LevelLoader>();
	}

	static void GameOver()
	{
		Gui(GuiTemp.Level.GameOver);
	}

	/// <summary>GuiTemp needs a parent with a child named Levels, and an AudioSource for its clicks.</summary>
	static GuiTemp Gui(GuiTemp.Level level)
	{
		// A new root for each call; LoadScene destroys non-persistent roots along with their
		// children, so the screen's whole tree goes with the scene.
		Transform parent = new GameObject("GUI").transform;
		new GameObject("Levels").transform.parent = parent;
		GameObject gui = new GameObject("GuiTemp");
		gui.transform.parent = parent;
		gui.AddComponent<AudioSource>();
		GuiTemp temp = gui.AddComponent<GuiTemp>();
		temp.level = level;
		temp.imgs = Textures(GuiImages);
		return temp;
	}

	static Texture[] Textures(string names)
	{
		// This splits on single spaces, so a doubled space adds a texture with an empty name and
		// shifts every later index; GUI records these names, and click matches them.
		return Array.ConvertAll(names.Split(' '), name => new Texture { name = name });
	}
}
