/*
 * Loads the scene named by LevelToLoad, or by this GameObject's name when left empty, when OnClick
 * is received.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

	public string LevelToLoad;

	// Use this for initialization
	void Start () {
		
		if(string.IsNullOrEmpty(LevelToLoad))
			LevelToLoad = transform.gameObject.transform.name;
	}
	
	void OnClick()
	{
		Application.LoadLevel(LevelToLoad);
	}
}
