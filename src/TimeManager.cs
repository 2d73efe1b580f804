using UnityEngine;

/// <summary>
/// Persistent singleton that holds the time a level was won in and tells whether it beat that level's limit.
/// </summary>
public class TimeManager : MonoBehaviour {

	public static TimeManager Instance;

	public int m_LevelIndex;
	public int m_MinutesToTest;
	public int m_SecondsToTest;

	// One per level, indexed by m_LevelIndex.
	public string[] m_WeaponWonName;
	public int[] m_TimeLimitSeconds;

	void Awake()
	{
		// Same as LaunchController: the copy in a reloaded menu scene is destroyed.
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

	public bool CompletedInTime()
	{
		return m_MinutesToTest * 60 + m_SecondsToTest <= m_TimeLimitSeconds[m_LevelIndex];
	}
}
