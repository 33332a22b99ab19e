/*
 * Turns a weapon toward the player every frame and, once the player is within min_distance of the
 * weapon's root object, fires without stopping. Distance is polled every fifth frame until firing
 * starts, and start_firing skips that check. With has_rocket set, the weapon switches at random
 * between bullet bursts and single rockets.
 */
using UnityEngine;

public class enemy_weapon_controller : MonoBehaviour {
	Transform player;
	Vector3 player_pos;
	int counter;
	public float min_distance;
	bool can_fire;
	public GameObject bullet_prefab;
	public Transform bullet_pos;
	float next_fire_time;
	public float fire_rate = .04f;
	float simple_fire_rate;
	float rocket_fire_rate;
	public bool has_rocket;
	public GameObject rocket_prefab;
	bool fire_rocket_on;
	int number_of_fire;
	void Start () {
		if(has_rocket)
		{
			// Bullet mode keeps the inspector fire_rate, rocket mode waits 3 seconds between
			// shots; Start picks either with equal chance.
			simple_fire_rate = fire_rate;
			rocket_fire_rate = 3;
			int rand = Random.Range(0,2);
			switch(rand)
			{
			case 0:
				fire_rocket_on = false;
				fire_rate = simple_fire_rate;
				break;
			case 1:
				fire_rocket_on = true;
				fire_rate = rocket_fire_rate;
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		player_pos = player.position;
		transform.LookAt(player_pos);
		if(!can_fire)
		{
			counter++;
			// Once can_fire is true nothing here clears it, so firing continues even if the player
			// moves away.
			if(counter >= 5)
			{
				counter = 0;
				float dist = Vector3.Distance(player.position , transform.root.position);
				if(dist < min_distance)
				{
					can_fire = true;
				}
			}
		}
		else
		{
			shoot();
		}
	}
	public void shoot()
	{
		if(!has_rocket)
		{
			// A shot needs more than fire_rate seconds since the last one; at the default 0.04
			// that is up to 25 per second, fewer if frames are slower.
			if(Time.time > next_fire_time + fire_rate)
			{
				next_fire_time = Time.time;
				GameObject bullet = Instantiate(bullet_prefab , bullet_pos.position , Quaternion.identity) as GameObject;
				enemy_bullet_mover mover = bullet.GetComponent<enemy_bullet_mover>();
				mover.target = new Vector3(player_pos.x + Random.Range(0,4) , player_pos.y + Random.Range(0,4) , player_pos.z);
			}
		}
		else{
			if(!fire_rocket_on)
			{
				if(Time.time > next_fire_time + fire_rate)
				{
					next_fire_time = Time.time;
					GameObject bullet = Instantiate(bullet_prefab , bullet_pos.position , Quaternion.identity) as GameObject;
					enemy_bullet_mover mover = bullet.GetComponent<enemy_bullet_mover>();
					mover.target = new Vector3(player_pos.x + Random.Range(0,4) , player_pos.y + Random.Range(0,4) , player_pos.z);
					number_of_fire++;
					// After 50 bullets, or after each rocket below, can_fire_change rerolls the
					// mode with equal chance.
					can_fire_change(50);
				}
			}
			else
			{
				if(Time.time > next_fire_time + fire_rate)
				{
					next_fire_time = Time.time;
					GameObject bullet = Instantiate(rocket_prefab , bullet_pos.position , Quaternion.identity) as GameObject;
					enemy_bullet_mover mover = bullet.GetComponent<enemy_bullet_mover>();
					mover.target = new Vector3(player_pos.x + Random.Range(0,4) , player_pos.y + Random.Range(0,4) , player_pos.z);
					// Rockets are turned to face their target; bullets are not.
					bullet.transform.LookAt(mover.target);
					number_of_fire++;
					can_fire_change(1);
				}
			}
		}
	}
	public void start_firing()
	{
		can_fire = true;
	}
	public void can_fire_change(int max)
	{
		if(number_of_fire >= max)
		{
			number_of_fire = 0;
			int rand = Random.Range(0,2);
			switch(rand)
			{
			case 0:
				fire_rocket_on = false;
				fire_rate = simple_fire_rate;
				break;
			case 1:
				fire_rocket_on = true;
				fire_rate = rocket_fire_rate;
				break;
			}
		}
	}
}
