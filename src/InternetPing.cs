using UnityEngine;

/// <summary>
/// Persistent singleton that pings the game's server; an answer means the internet is available, so the
/// ad offers can be shown.
/// </summary>
public class InternetPing : MonoBehaviour {

	public static InternetPing Instance;

	public string m_ServerAddress;
	public bool m_InternetAvailable;

	Ping m_Ping;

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
		RefreshPingStatus();
	}

	void Update()
	{
		// A ping that got no answer reports a time of -1.
		if(m_Ping != null && m_Ping.isDone)
		{
			m_InternetAvailable = m_Ping.time >= 0;
			m_Ping = null;
		}
	}

	/// <summary>
	/// Called on every frame while offline, so it pings only when no ping is under way.
	/// </summary>
	public void RePingOurServer()
	{
		if(m_Ping == null)
			m_Ping = new Ping(m_ServerAddress);
	}

	public void RefreshPingStatus()
	{
		m_Ping = new Ping(m_ServerAddress);
	}
}
