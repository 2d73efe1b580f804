/*
 * Plays the game through typed commands and checks what comes back: the screen text from
 * Program.Do, the lines gathered in Engine.Log, and the values in PlayerPrefs. Every test builds a
 * new GameTests, so the constructor's reset runs before each test and Dispose's log check runs
 * after it. The engine, PlayerPrefs and the game's singletons are static, which is why the
 * assembly attribute runs the tests one at a time rather than in parallel.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does: its scenes on the engine stand-in, from the Menu, with typed commands.
/// Each test is a fresh start with no saved PlayerPrefs, and fails if a script threw or a message had no receiver.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// The order matters: Program.Start comes first, then the PowerUp statics are reset, then a
	/// zero-length wait runs before any test step. The ad-order test repeats the same
	/// start-and-wait after its own restart.
	/// </summary>
	public GameTests()
	{
		Program.Start(null);
		// Replaces every private static field of PowerUp with a new default instance of its type.
		// Each such type must be a value type or have a parameterless constructor, or
		// Activator.CreateInstance throws.
		foreach (FieldInfo field in typeof(PowerUp).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			field.SetValue(null, Activator.CreateInstance(field.FieldType));
		PowerUp.buttonPressed = false;
		PowerUp.Reset();
		Do("wait 0");
	}

	public void Dispose()
	{
		// A test fails here if any log line contains "Exception" or "no receiver", even when all
		// of its asserts passed.
		Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception") || line.Contains("no receiver"));
	}

	/// <summary>
	/// The returned text begins with "scene: &lt;name&gt;" and lists the screen as "[label] ..."
	/// and "[button] ..." lines, which is what the asserts match against.
	/// </summary>
	static string Do(string command) { return Program.Do(command); }

	/// <summary>Play, with today's power-up offer already seen.</summary>
	static string ToLevelSelect()
	{
		// Setting today's day makes Play skip the offer. An unset key reads as 0, and DayOfYear
		// runs from 1 to 366, so a fresh start always shows the offer.
		PlayerPrefs.SetInt("LastPowerUpDay", DateTime.Now.DayOfYear);
		return Do("click Play");
	}

	static string ToLevel1()
	{
		ToLevelSelect();
		return Do("mouse Level1");
	}

	static string WinLevel()
	{
		Do("destroy Enemy1");
		Do("destroy Enemy2");
		// Destroying the three enemies wins the level, and the third destroy returns the summary
		// screen.
		return Do("destroy Enemy3");
	}

	static float HitPoints() { return GameObject.Find("Player").GetComponent<FPSPlayer>().hitPoints; }

	/// <summary>
	/// Reads AdNetworkLength entries named AdNetwork0, AdNetwork1 and so on. If the length is
	/// missing it reads as 0, which gives an empty array.
	/// </summary>
	static string[] AdOrder() { return Enumerable.Range(0, PlayerPrefs.GetInt("AdNetworkLength")).Select(i => PlayerPrefs.GetString("AdNetwork" + i)).ToArray(); }

	static string[] AdsShown() { return Engine.Log.Where(l => l.Contains(".Show") || l.Contains(".show") || l.Contains(".playAd")).ToArray(); }

	/// <summary>
	/// Missing keys count as 0, so with only armorBonus set to 1 the sum is 1.
	/// </summary>
	static int PowerUpsOwned() { return new[] { "bulletBonus", "bulletRIPBonus", "armorBonus", "speedBonus" }.Sum(PlayerPrefs.GetInt); }

	[Fact]
	public void LaunchSavesFlagsIdsAndAdOrderThatPClears()
	{
		Assert.Equal(1, PlayerPrefs.GetInt("UnityPro"));
		Assert.Equal(0, PlayerPrefs.GetInt("MobileDevice"));
		Assert.Equal("trailers", PlayerPrefs.GetString("UnityAdsAd4Trailers"));
		Assert.Equal("adcolony-death", PlayerPrefs.GetString("AdColonyAd5Death"));
		Assert.Equal(new[] { "UnityAds", "AdColony", "HeyZap", "HeyZapInterstital", "Vungle" }, AdOrder());
		// P deletes the saved order and the placement ids, so GetString falls back to "".
		Do("key P");
		Assert.Empty(AdOrder());
		Assert.Equal("", PlayerPrefs.GetString("UnityAdsAd4Trailers"));
	}

	[Fact]
	public void StoreAdOrderKeepsItsOwnOrderAndSkipsNamesThatDontMatch()
	{
		string[] networks = AdCentral.Networks;
		// The original list is restored in finally, so later tests see it even if Start throws.
		// "Unity Ads" has a space and matches no key, so only two networks are kept, in the order
		// the game sets.
		AdCentral.Networks = new[] { "Vungle", "Unity Ads", "AdColony" };
		try { Program.Start(null); Do("wait 0"); }
		finally { AdCentral.Networks = networks; }
		Assert.Equal(new[] { "AdColony", "Vungle" }, AdOrder());
	}

	[Fact]
	public void MainMenuOpensLevelSelectAndCreditsShowsTrailersAndEscapeQuits()
	{
		Assert.StartsWith("scene: LevelSelect", ToLevelSelect());
		// Escape on LevelSelect goes back to the Menu without quitting, while Escape on the Menu
		// at the end of the test quits.
		Engine.Press(KeyCode.Escape, 2);
		Assert.StartsWith("scene: Menu", Do("wait 0"));
		Assert.False(Engine.QuitRequested);
		Assert.StartsWith("scene: Credits", Do("click Credits"));
		Assert.StartsWith("scene: Menu", Do("key Escape"));
		Do("click Trailers");
		Assert.Equal("Advertisement.Show(trailers)", AdsShown().Last());
		Do("key Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void WatchingTheDailyOfferGrantsItsPowerUpOnClose()
	{
		Assert.Contains("[label] Earn this Power-Up", Do("click Play"));
		Assert.Contains("[label] CONGRATS!!!", Do("click WatchAd"));
		Assert.Equal(new[] { "Advertisement.Show(launch)" }, AdsShown());
		// The power-up is granted only when the window closes, not when the ad ends.
		Assert.Equal(0, PowerUpsOwned());
		Assert.Contains("[button] FreeGame", Do("click Close Window"));
		Assert.Equal(1, PowerUpsOwned());
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastPowerUpDay"));
	}

	[Fact]
	public void NoThanksHidesTheDailyOfferForTheDay()
	{
		Do("click Play");
		Assert.DoesNotContain("[label] Earn this Power-Up", Do("click No Thanks"));
		Do("key Escape");
		// No Thanks is remembered, so a second Play that same day shows no offer.
		Assert.DoesNotContain("[label] Earn this Power-Up", Do("click Play"));
		Assert.Equal(0, PowerUpsOwned());
	}

	[Fact]
	public void OfflineTheDailyOfferAsksToConnectUntilThePingIsAnswered()
	{
		string server = InternetPing.Instance.m_ServerAddress;
		// An empty address with availability cleared gives the offline text. Restoring the address
		// and waiting 0.2 s lets the next check succeed.
		InternetPing.Instance.m_ServerAddress = "";
		InternetPing.Instance.m_InternetAvailable = false;
		string offline = Do("click Play");
		Assert.Contains("[label] To be able to earn power-ups connect to the internet", offline);
		Assert.DoesNotContain("[button] WatchAd", offline);
		InternetPing.Instance.m_ServerAddress = server;
		Assert.Contains("[button] WatchAd", Do("wait 0.2"));
	}

	[Fact]
	public void LevelSelectOpensOnlyUnlockedLevelsAndHidesTheirLocks()
	{
		// Level1 and Level2 open with no key set. Lock3 stays even with levelUnlocked3 set to 1,
		// and clicking Level3 keeps LevelSelect open.
		PlayerPrefs.SetInt("levelUnlocked3", 1);
		ToLevelSelect();
		Assert.False(GameObject.Find("Lock1") || GameObject.Find("Lock2"));
		Assert.True(GameObject.Find("Lock3"));
		Assert.StartsWith("scene: LevelSelect", Do("mouse Level3"));
		Assert.StartsWith("scene: Level2", Do("mouse Level2"));
	}

	[Fact]
	public void WinningLevelsShowsTheSummaryUnlocksTheNextAndSendsTheEventOnce()
	{
		ToLevel1();
		string summary = WinLevel();
		Assert.Contains("[label] You Killed 3 Enemies", summary);
		Assert.Contains("[label] for the permanent weapon Shotgun!", summary);
		Assert.Equal(1, PlayerPrefs.GetInt("levelUnlocked3"));
		// A second of frames still leaves exactly one completion event.
		Do("wait 1");
		Assert.Single(Engine.Log, l => l.StartsWith("UnityAnalytics.CustomEvent(Level1Completed"));

		Assert.Contains("[label] Enemies x 3", Do("click Retry"));
		// A replay won within the time says the timer was beaten. Winning Level2 names the Rifle.
		Assert.Contains("[label] And you beat the level's timer!", WinLevel());
		Assert.StartsWith("scene: Level2", Do("click Next"));
		Assert.Contains("[label] for the permanent weapon Rifle!", WinLevel());

		Do("load Level5");
		WinLevel();
		// After Level5, Next goes back to LevelSelect.
		Assert.StartsWith("scene: LevelSelect", Do("click Next"));

		Do("load Level1");
		WinLevel();
		Engine.Press(KeyCode.Escape, 2);
		Assert.StartsWith("scene: LevelSelect", Do("wait 0"));
		// Leaving the summary with Escape must put timeScale back to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ALevelWonAfterItsTimeLimitMissesTheWeapon()
	{
		ToLevel1();
		// Waiting 61 s runs past Level1's limit, so WeaponWon0 stays 0.
		Do("wait 61");
		string summary = WinLevel();
		Assert.Contains("[label] but you failed to beat the timer for this level", summary);
		Assert.Contains("[label] TRY AGAIN for the permanent weapon Shotgun!", summary);
		Assert.Equal(0, PlayerPrefs.GetInt("WeaponWon0"));
	}

	[Fact]
	public void TheSaveYourLifeAdHealsByItselfAfterTheCountdownOrWhenTapped()
	{
		ToLevel1();
		Assert.Contains("[label] <b>YOU'RE ABOUT TO DIE  5</b>", Do("set Player FPSPlayer hitPoints 5"));
		// At 4 s the countdown still leaves 5 hit points. By 6 s the heal has come by itself.
		Do("wait 4");
		Assert.Equal(5, HitPoints());
		Do("wait 2");
		Assert.Equal(100, HitPoints());

		Do("set Player FPSPlayer hitPoints 5");
		Do("wait 1");
		// Tapping after 1 s heals at once. Both saves log a "death" ad and add to the death
		// counts.
		Do("click WatchToLive");
		Assert.Equal(100, HitPoints());
		Assert.Equal(new[] { "Advertisement.Show(death)", "Advertisement.Show(death)" }, AdsShown());
		Assert.Equal(2, AnalyticsManager.Instance.m_NumberOfDeaths);
		Assert.Equal(2, AnalyticsManager.Instance.m_NumberOfDeathWatches);
		Assert.Equal(2, PlayerPrefs.GetInt("Deaths"));
	}

	[Fact]
	public void RefusingTheSaveAndDyingRestartsWithoutPowerUpsOrWithNoneBringsTheOfferBack()
	{
		PlayerPrefs.SetInt("armorBonus", 1);
		ToLevel1();
		Do("set Player FPSPlayer hitPoints 0");
		Do("wait 1");
		// Refusing with a power-up owned restarts Level1 and removes all power-ups. Refusing with
		// none owned leads to LevelSelect with the offer.
		Assert.StartsWith("scene: Level1", Do("click No, Let me die"));
		Assert.Equal(0, PowerUpsOwned());

		Do("set Player FPSPlayer hitPoints 0");
		Do("wait 1");
		string offer = Do("click No, Let me die");
		Assert.StartsWith("scene: LevelSelect", offer);
		Assert.Contains("[label] You died, Power-Up your hero!", offer);
	}

	[Fact]
	public void CreditsShowsTheNamesAndOneLaunchAd()
	{
		Assert.Contains("[label] Project Manager     -   Ada Moss", Do("click Credits"));
		Do("wait 1");
		Assert.Equal(new[] { "Advertisement.Show(launch)" }, AdsShown());
	}

	[Fact]
	public void SettingsGoesBackToTheMenuByItsButtonOrALoadSceneClick()
	{
		Do("load Settings");
		Assert.StartsWith("scene: Menu", Do("click Back To Menu"));
		Do("load Settings");
		// Sending OnClick to the Menu object loads the Menu, just as the button does.
		Assert.StartsWith("scene: Menu", Do("send Menu OnClick"));
	}

	[Fact]
	public void ScoreShowsTheLastLevelWonAndNextOpensTheLevelAfter()
	{
		ToLevel1();
		WinLevel();
		string score = Do("load Score");
		Assert.Contains("[label] You Killed 3 Enemies", score);
		Assert.Contains("[label] And you beat the level's timer!", score);
		Assert.True(Engine.Click("Next"));
		Assert.Equal("Level2", Application.loadedLevelName);
		// The || operator runs the second Frame only when the first returns false, and the assert
		// needs both frames to return false.
		Assert.False(Engine.Frame() || Engine.Frame());
	}

	[Fact]
	public void GameOverRetriesTheLastLevelPlayed()
	{
		ToLevel1();
		Do("load GameOver");
		// Retry reloads Level1 because it was the last level played.
		Assert.StartsWith("scene: Level1", Do("click Retry"));
	}

	[Fact]
	public void AdsFallThroughToTheNextNetworkWithAnAdAndResumeFetchesAVideoAgain()
	{
		// With the first network's placement empty, each click falls through to the next network.
		// After pause and resume, the next click shows the second network's video again.
		PlayerPrefs.SetString("UnityAdsAd4Trailers", "");
		for (int i = 0; i < 3; i++) Do("click Trailers");
		Assert.Equal(new[] { "HZIncentivizedAd.show(default)", "HZVideoAd.show(default)", "Vungle.playAd()" }, AdsShown());
		Do("pause");
		Do("resume");
		Do("click Trailers");
		Assert.Equal("HZVideoAd.show(default)", AdsShown().Last());
	}

	[Fact]
	public void ChoosePowerUpNeverOffersAnOwnedOneAndNoneWhenAllAreOwned()
	{
		PowerUp.bullet = PowerUp.armor = 1;
		// Over 300 draws with bullet and armor owned, only bulletRIP, speed or none may come up.
		// Both bulletRIP and speed must appear.
		PowerUp.Type[] offered = Enumerable.Range(0, 300).Select(i => PowerUp.ChoosePowerUp(false)).Distinct().OrderBy(t => t).ToArray();
		Assert.Equal(new[] { PowerUp.Type.bulletRIP, PowerUp.Type.speed }, offered.Where(t => t != PowerUp.Type.none));
		PowerUp.bulletRIP = PowerUp.speed = 1;
		// With all four power-ups owned, the only choice left is none.
		Assert.Equal(PowerUp.Type.none, PowerUp.ChoosePowerUp(true));
	}
}
