using UnityEngine;

/// <summary>
/// Keeps the path of tiles going on ahead of the player: the level's tiles lie one after another along +z,
/// tile_length apart.
/// </summary>
public class PathGenerator : MonoBehaviour {

	public GameObject[] tiles;
	public float tile_length = 100;
	[HideInInspector] public int currentTileIndex;

	/// <summary>
	/// Moves the tile left behind the current one to the front of the path.
	/// </summary>
	public void SetPathAccordingly ()
	{
		int behind = (currentTileIndex + tiles.Length - 1) % tiles.Length;
		tiles [behind].transform.position = tiles [currentTileIndex].transform.position + Vector3.forward * tile_length * (tiles.Length - 1);
	}
}
