using UnityEngine;

/// <summary>
/// On the player object. EnemyCounter reads its hit points, heals it after a watched ad and reads the time
/// played for the level's timer.
/// </summary>
public class FPSPlayer : MonoBehaviour {

	public float hitPoints = 100;

	// Set by EnemyCounter when the player refuses the save-your-life offer; ends its countdown.
	public bool m_DecidedToDie;

	public void HealPlayer(float amount)
	{
		hitPoints += amount;
		if(hitPoints > 100)
			hitPoints = 100;
	}

	public void ReenableCamera()
	{
		Camera.main.enabled = true;
	}

	// Time played in this level, which stands still while timeScale is 0.
	public int GetMinutes()
	{
		return (int)Time.timeSinceLevelLoad / 60;
	}

	public int GetSeconds()
	{
		return (int)Time.timeSinceLevelLoad % 60;
	}
}
