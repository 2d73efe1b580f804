using UnityEngine;

/// <summary>
/// On the object named LoadingObject: loads the level that GuiTemp (a build index) or LevelButton (a scene
/// name) sends it with LoadNextLevel.
/// </summary>
public class LevelLoader : MonoBehaviour {

	void LoadNextLevel(int level)
	{
		Application.LoadLevelAsync(level);
	}

	void LoadNextLevel(string level)
	{
		Application.LoadLevelAsync(level);
	}
}
