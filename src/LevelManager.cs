using UnityEngine;

public class LevelManager : MonoBehaviour {

	// Helicopters of each level, levels 0 to 30; enemy_spawner plays level 0 as level 1.
	public int[] number_of_helis = { 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5 };
}
