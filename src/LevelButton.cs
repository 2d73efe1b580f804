/*
 * Level-select button that, when clicked, loads its level only if that level is unlocked or its
 * GameObject name ends in '1'. The load goes straight through Application.LoadLevel or, when the
 * "UnityPro" key is 1, through a message to the object named "LoadingObject".
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {

	public string LevelToLoad;
	public float offsetx;
	public float offsety;
	public GUIStyle LevelStyle;

	GameObject LevelLoader;
	GameObject currentObject;

	int UnityProInt;

	Vector3 offset;
	Vector3 pos;

	bool isLoading;
	bool UnityPro;

	float marg_x = Screen.width/100f;
	float marg_y = Screen.height/80f;
	float pos_x = Screen.width/10f;
	float pos_y = Screen.height/8f;
	int width_x = Screen.width;
	int height_y = Screen.height;

	Camera cam;
	// Use this for initialization
	void Start() {
		// A missing "UnityPro" key reads as 0, so UnityPro stays false.
		if(PlayerPrefs.GetInt("UnityPro") == 1)
			UnityPro = true;

		if(PlayerPrefs.GetInt("UnityPro") == 0)
			UnityPro = false;

		
		//main camera
		cam = Camera.main;
		//position this text
		offsetx = -.7f;
		offsety = -.4f;
		
		//level to load based off name of gameobject
		if(string.IsNullOrEmpty(LevelToLoad))
			LevelToLoad = transform.gameObject.transform.name;
		
		LevelLoader = GameObject.Find("LoadingObject");
		//currentObject
		currentObject = this.transform.gameObject;
		//increase size of text based of screen with
		LevelStyle.fontSize = Screen.width/10;
		LevelStyle.font = (Font)Resources.Load("Minecrafter");
		LevelStyle.normal.textColor = Color.white;
	}
	
	void OnMouseDown()
		{

		// Only the last character of the name is parsed, so digits run 0 to 9 and a non-digit
		// ending throws. Example: "Level3" with LevelOfMenu 1 gives 3+1+1 = 5, key
		// "levelUnlocked5".
		int levelBuild = int.Parse(transform.gameObject.transform.name[transform.gameObject.transform.name.Length-1].ToString())+LaunchController.Instance.LevelOfMenu+1;
		if(PlayerPrefs.GetInt("levelUnlocked"+levelBuild.ToString()) == 1 || transform.gameObject.transform.name[transform.gameObject.transform.name.Length-1] == '1')
		{
			isLoading = true;
			if(!UnityPro)
			Application.LoadLevel(LevelToLoad);

			if(UnityPro)
				LevelLoader.SendMessage("LoadNextLevel",LevelToLoad);
		}
		else
			return;
		}
}
