using UnityEngine;

/// <summary>
/// Sits on the main camera and holds the level being played.
/// </summary>
public class GameManager : MonoBehaviour {

	public static int level_no;
}
