/*
 * The first Awake marks its object persistent, and a later copy removes its own object at once.
 * Start opens the analytics session with LaunchController's ID, and the send methods report
 * running counts.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

/// <summary>
/// Persistent singleton that counts deaths and watched ads and sends the counts as analytics events.
/// </summary>
public class AnalyticsManager : MonoBehaviour {

	public static AnalyticsManager Instance;

	public int m_NumberOfDeaths;
	public int m_NumberOfDeathWatches;
	public int m_NumberOfAmmoWatches;
	public int m_NumberOfPowerUpWatches;

	void Awake()
	{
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

	void Start()
	{
		UnityAnalytics.StartSDK(LaunchController.Instance.m_UnityAnalytics);
	}

	public void IncrementDeathWatches()
	{
		m_NumberOfDeathWatches++;
	}

	public void IncrementPowerUpWatches()
	{
		m_NumberOfPowerUpWatches++;
	}

	public void SendOffDeathVideos()
	{
		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		// Counts are never reset here: two death watches and a send, then one more watch and a
		// send, report 2 and then 3.
		eventParameters.Add("NumberOfDeathWatches", m_NumberOfDeathWatches);
		UnityAnalytics.CustomEvent("DeathVideos", eventParameters);
	}

	public void SendOffPowerUpVideos()
	{
		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters.Add("NumberOfPowerUpWatches", m_NumberOfPowerUpWatches);
		UnityAnalytics.CustomEvent("PowerUpVideos", eventParameters);
	}
}
