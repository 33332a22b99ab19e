/*
 * Marks a path tile with its slot in PathGenerator.tiles, which the level scene sets when it
 * builds the tiles.
 */
using UnityEngine;

public class TileIndex : MonoBehaviour {

	public int thisTileIndex;
}
