/*
 * Moves a helicopter in two phases relative to the player tagged "Player". First it flies along z
 * toward a point ahead of the player. Once within 20 units of that point, it turns toward a spot
 * 10 units along +x from where it spawned. When it faces that spot, it tells its weapon to start
 * firing and keeps pace with the player's speed. Health starts at 100, and destruction updates
 * SceneController's counter and notifies the scene controller.
 */
using UnityEngine;

public class heli_controller : MonoBehaviour
{
	private Transform player;
	private bool flying;
	private int counter;
	private bool need_rotation;
	private bool is_destroyed;
	public bool is_move;
	private int total_health;
	private Vector3 temp_target;
    private Vector3 temp_start_target;
    private int my_pos_id = -1;

    float heli_speed = 5f;

	public GameObject weapon;
	public GameObject air_strike_explosion;
	public int value;

	void Start ()
	{
        temp_start_target = new Vector3(transform.position.x + 10, transform.position.y, transform.position.z);

		heli_speed = 5;

		flying = true;

		is_move = false;

		total_health = 100;

	}

	void Update ()
	{
		// The player is looked up every frame because the flying target follows the player's
		// current z.
		player = GameObject.FindGameObjectWithTag ("Player").transform;

		if (flying) {
			// The target keeps the heli's own x and y and lies 100 units ahead of the player. The
			// heli eases its heading 3% toward it each frame and moves forward at 8 units a
			// second.
			temp_target = new Vector3 (transform.position.x, transform.position.y, player.position.z + 100);
			Quaternion rotation = Quaternion.LookRotation (temp_target - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, 0.03f);
			transform.Translate (Vector3.forward * 8 * Time.deltaTime);

			need_rotation = true;
		} else {
			// now rotate the heli
			if (need_rotation) {

				if (is_move) {
					transform.Translate (Vector3.forward * player.GetComponent<PlayerMover> ().Speed * Time.deltaTime);
				} else {
					Quaternion rotation = Quaternion.LookRotation (temp_start_target - transform.position);
					transform.rotation = Quaternion.Slerp (transform.rotation, rotation, 0.01f);

					Vector3 direction_to_target = (temp_start_target - transform.position).normalized;
					float dotProduct = Vector3.Dot (direction_to_target, transform.forward);

					// A dot product above 0.95 means the heading is within about 18 degrees of the
					// spot. From that point on the heli moves forward at PlayerMover.Speed.
					if (dotProduct > 0.95f) {
						is_move = true;
						if (weapon != null) {
							weapon.SendMessage ("start_firing");
						}
					}
				}



			}
		}

		// After the switch, temp_target is no longer updated, and nothing sets flying back to
		// true.
		float dist = Vector3.Distance (transform.position, temp_target);

		if (dist < 20) {
			flying = false;
		}

	}

	/// <summary>
	/// Removes the heli once without spawning air_strike_explosion, unlike the death path in
	/// damage.
	/// </summary>
	public void explode ()
	{
		if (is_destroyed == false) {
			
            print ("explode");

			is_destroyed = true;

			SceneController.heli_destroyed++;

			Singleton<GameController>.Instance.ref_sceneController.heliKilled ();

			Destroy (this.gameObject);
		}
	}



	public void damage (int damage_amount)
	{
		if (is_destroyed) 
		{
			return;
		}
		print( "damage_amount: " + damage_amount);
		print( "total_health: " + total_health);

		total_health -= damage_amount;
		// Health must drop below zero. With 4-point hits, 25 hits leave exactly 0 and the 26th
		// destroys the heli.
		if (total_health < 0 && is_destroyed == false) {

		    if (is_destroyed)
				{
					return;
				}
		
				is_destroyed = true;

				SceneController.heli_destroyed++;

				Singleton<GameController>.Instance.ref_sceneController.heliKilled ();

				if (air_strike_explosion != null) {

					Instantiate (air_strike_explosion, transform.position, Quaternion.identity);
				}

				Destroy (this.gameObject);

		}


	}

	public void set_target_pos ()
	{

		// Uses the player reference cached by Update and places the target 180 units behind the
		// player along z.
		temp_target = new Vector3 (transform.position.x, transform.position.y, player.position.z - 180 );

	}

}
