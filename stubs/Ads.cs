// Stand-ins for the ad networks' Unity plug-ins (Unity Ads, Vungle, Heyzap, AdColony): no ad is fetched or
// shown. Each logs what it is asked and keeps the state its callers read: Unity Ads has an ad for any zone once
// initialized, Vungle once initialized, AdColony for the zones it was configured with, and Heyzap for a tag
// that was fetched and not shown since.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool s_Initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode)
		{
			s_Initialized = true;
			Debug.Log("Advertisement.Initialize(" + appId + ", " + testMode + ")");
		}

		public static bool isReady(string zoneId) { return s_Initialized && zoneId != ""; }
		public static void Show(string zoneId) { Debug.Log("Advertisement.Show(" + zoneId + ")"); }
	}
}

public static class Vungle
{
	static bool s_Initialized;

	public static void init(string androidAppId, string iosAppId)
	{
		s_Initialized = true;
		Debug.Log("Vungle.init(" + androidAppId + ", " + iosAppId + ")");
	}

	public static bool isAdvertAvailable() { return s_Initialized; }
	public static void playAd() { Debug.Log("Vungle.playAd()"); }
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) { Debug.Log("HeyzapAds.start(" + publisherId + ", " + options + ")"); }
}

public static class HZIncentivizedAd
{
	static readonly HashSet<string> s_Fetched = new HashSet<string>();

	public static void fetch(string tag) { s_Fetched.Add(tag); Debug.Log("HZIncentivizedAd.fetch(" + tag + ")"); }
	public static bool isAvailable(string tag) { return s_Fetched.Contains(tag); }
	public static void show(string tag) { s_Fetched.Remove(tag); Debug.Log("HZIncentivizedAd.show(" + tag + ")"); }
}

public static class HZVideoAd
{
	static readonly HashSet<string> s_Fetched = new HashSet<string>();

	public static void fetch(string tag) { s_Fetched.Add(tag); Debug.Log("HZVideoAd.fetch(" + tag + ")"); }
	public static bool isAvailable(string tag) { return s_Fetched.Contains(tag); }
	public static void show(string tag) { s_Fetched.Remove(tag); Debug.Log("HZVideoAd.show(" + tag + ")"); }
}

public static class AdColony
{
	static string[] s_Zones = new string[0];

	public static void Configure(string clientOptions, string appId, string[] zoneIds)
	{
		s_Zones = zoneIds;
		Debug.Log("AdColony.Configure(" + clientOptions + ", " + appId + ", " + string.Join(" ", zoneIds) + ")");
	}

	public static bool IsVideoAvailable(string zoneId) { return zoneId != "" && Array.IndexOf(s_Zones, zoneId) >= 0; }
	public static void ShowVideoAd(string zoneId) { Debug.Log("AdColony.ShowVideoAd(" + zoneId + ")"); }
}
