using UnityEngine;

/// <summary>
/// Counts the level's kills and ends the level: won at the flag, lost when the player dies. Registers with
/// GameController in Awake.
/// </summary>
public class SceneController : MonoBehaviour {

	public static int soldier_killed;
	public static int heli_destroyed;

	void Awake ()
	{
		Singleton<GameController>.Instance.ref_sceneController = this;
		// Every level load counts from 0 again.
		soldier_killed = 0;
		heli_destroyed = 0;
	}

	public void TerroristKilled ()
	{
		soldier_killed++;
	}

	/// <summary>
	/// heli_controller has already counted the helicopter. Once all of the level's helicopters are down, the
	/// spawner stops and makes the flag.
	/// </summary>
	public void heliKilled ()
	{
		enemy_spawner spawner = GameObject.FindGameObjectWithTag ("enemy_spawner").GetComponent<enemy_spawner> ();
		if (heli_destroyed >= spawner.number_of_total_heli) {
			spawner.flag_active = true;
		}
	}

	void call_game_end ()
	{
		Singleton<GameController>.Instance.ref_uIController.game_is_ended (true);
	}

	void player_dead ()
	{
		Singleton<GameController>.Instance.ref_uIController.game_is_ended (false);
	}
}
