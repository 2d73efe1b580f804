using UnityEngine;

public class LevelLockControl : MonoBehaviour {

	public GameObject[] locks;

	// Use this for initialization
	void Start () {
		// Raising the flag makes the first Update apply the saved locks once.
		PlayerPrefs.SetInt("locksChanged",1);
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("locksChanged") == 1)
		{
			for(int i = 0; i < locks.Length; i++)
			{
				// Lock i reads levelUnlocked(i + 2 + menu index), the same key as a LevelButton
				// whose name ends in digit i+1. Lock 0 is always removed.
				if(PlayerPrefs.GetInt("levelUnlocked"+(i+(2+LaunchController.Instance.LevelOfMenu))) == 1 || i == 0)
				{
					locks[i].SetActive(false);
				}
			}

			PlayerPrefs.SetInt("locksChanged",0);
		}
	}
}
