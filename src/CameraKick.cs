using UnityEngine;

/// <summary>
/// On the main camera: points at the player, so EnemyCounter can find it.
/// </summary>
public class CameraKick : MonoBehaviour {

	public GameObject playerObj;
}
