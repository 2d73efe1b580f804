using UnityEngine;

/// <summary>
/// Singleton of a level scene with the textures of the level-won summary (headline, retry, next, trailers)
/// and of the save-your-life offer.
/// </summary>
public class TextureManager : MonoBehaviour {

	public static TextureManager Instance;

	public Texture[] m_LevelWonTextureButtons;
	public Texture[] m_DeathScriptTextureButtons;

	void Awake()
	{
		Instance = this;
	}
}
