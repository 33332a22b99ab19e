/*
 * Spawns soldier waves, trains and helicopters around the player from left and right timers on
 * Time.time, until flag_active is set, after which one flag is made and nothing else. A timer
 * firing sets a can_gen_* flag and a position; the spawn itself follows on a later frame. Awake
 * reads the unlocked level, which sizes soldier waves and the helicopter quota, and computes the
 * rocket total shown in the UI.
 */
using UnityEngine;

public class enemy_spawner : MonoBehaviour {

	int total_num_of_enemy_pos = 5;
	int level_no;
	LevelManager level_manager;
	public GameObject enemy_soldier_prefab;
	public Vector3 [] arrayOfTransforms;
	public GameObject player;
	bool can_gen_enemies;
	int number_to_generate = 0;
	int start_rand ;
	public int[] max_number_of_waves;
	int max_of_wave;
	GameObject obj;
	float timer_left_enemy_soldier;
	float timer_right_enemy_soldier;

	public GameObject train_prefab;
	public int number_of_total_train;
	public Vector3 start_tain_positions;
	int train_generated;
	bool can_gen_train;
	bool is_train;
	float timer_left_train;
	float timer_right_train;

	public GameObject heli_prefab;
	GameObject instatiate_prf_heli;
	public int number_of_total_heli;
	public Vector3 start_heli_positions;
	int heli_generated;
	bool can_gen_heli;
	bool is_heli;
	float timer_left_heli;
	float timer_right_heli;
	bool is_left_heli;
	bool is_right_heli;
	public static int max_rockets;

	public GameObject flag_prefab;
	public bool flag_active;
	public Vector3 start_flag_positions;
	bool can_gen_flag;
	int saved_rockets;

	void Awake()
	{
		level_no = Singleton<GameController>.Instance.getUnlockedLevels();
		Debug.Log("Evravex! level no in enemy spawner" + level_no);
		// Level 0 is treated as level 1, which also selects number_of_helis[1].
		if(level_no == 0)
		{
			level_no = 1;
		}
		level_manager = GameObject.FindGameObjectWithTag("level_manager").GetComponent<LevelManager>();
		number_of_total_heli = level_manager.number_of_helis[level_no];
		// One rocket per helicopter plus one, then saved and purchased missiles are added: 2
		// helicopters, 3 saved and 1 purchased give 3 + 3 + 1 = 7.
		max_rockets = number_of_total_heli + 1;
		// First soldier waves come 5 and 8 seconds in, trains at 30 and 90, helicopters at 40 and
		// 70; repeats use the intervals set in Update.
		timer_left_enemy_soldier = Time.time + 5;
		timer_right_enemy_soldier = Time.time + 8;
		timer_left_train = Time.time + 30;
		timer_right_train = Time.time + 90;
		timer_left_heli = Time.time + 40;
		timer_right_heli = Time.time + 70;
		
			if(!PlayerPrefs.HasKey("saved_missiles"))
			{
				PlayerPrefs.SetInt("saved_missiles",0);
			}
		int previous_missile_count = PlayerPrefs.GetInt("saved_missiles",0);
		int purchased_missile_count = PlayerPrefs.GetInt("MissilesCount", 0);
		max_rockets = previous_missile_count + max_rockets + purchased_missile_count;
		Singleton<GameController>.Instance.ref_uIController.rocket_remaining = max_rockets;
		Debug.Log("Enemy_spwaner max rocket" + max_rockets);
	}
	void Start () {
		can_gen_enemies = false;
		can_gen_train = false;
		flag_active = false;
		
		if(GameObject.FindGameObjectWithTag("Player"))
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
		// With no helicopters the first Update finds heli_generated < 0 false and clears the flag,
		// so none is made while the quota stays 0.
		if(number_of_total_heli > 0)
		{
			can_gen_heli = false;
		}else{
			can_gen_heli = true;
		}
	}
	void Update()
	{
		if(!flag_active )
		{
			if(!can_gen_enemies)
			{
				
				if(timer_left_enemy_soldier < Time.time )
				{
					// Timers are checked only while no wave is spawning. If both fire in one
					// frame, the right side's count, start_rand and positions replace the left
					// ones.
					timer_left_enemy_soldier = Time.time + 35;
					
					// Level 1 gives 2 soldiers, levels 2 to 5 give 3, 6 to 9 give 4, and 10 and up
					// give 6.
					if(level_no < 2)
					{
						number_to_generate = 2;
					}
					else if(level_no < 6)
					{
						number_to_generate = 3;
					}
					else if(level_no < 10)
					{
						number_to_generate = 4;
					}
					else
					{
						number_to_generate = 6;
					}
					start_rand = Random.Range(0,total_num_of_enemy_pos);
					can_gen_enemies = true;
					set_Enemy_Soldier_pos_left();
				}
				if(timer_right_enemy_soldier < Time.time)
				{
					timer_right_enemy_soldier = Time.time + 45;
					
					if(level_no < 2)
					{
						number_to_generate = 2;
					}
					else if(level_no < 6)
					{
						number_to_generate = 3;
					}
					else if(level_no < 10)
					{
						number_to_generate = 4;
					}
					else
					{
						number_to_generate = 6;
					}
					start_rand = Random.Range(0,total_num_of_enemy_pos);
					can_gen_enemies = true;
					set_Enemy_Soldier_pos_right();
				}
			}
			else 
			{
				if(number_to_generate > 0)
				{
						// One soldier per frame, walking the slots from start_rand and wrapping at
						// 5: level 7 with start_rand 3 uses slots 3, 4, 0, 1.
						obj = (GameObject)Instantiate(enemy_soldier_prefab ,arrayOfTransforms[start_rand] , Quaternion.identity);
						
						// Received by enemy_controller.my_spawn_id.
						obj.SendMessage("my_spawn_id" , start_rand);
						start_rand++;
						number_to_generate--;
						if(start_rand >= total_num_of_enemy_pos)
						{
							start_rand = 0;
						}
				}
				else
				{
					can_gen_enemies = false;
				}
			}
			
			if(!can_gen_train )
			{
						if(timer_left_train < Time.time )
					{
						timer_left_train = Time.time + 60;
						set_train_pos_left();
						can_gen_train = true;
					}
					if(timer_right_train < Time.time)
					{
						timer_right_train = Time.time + 80;
						set_train_pos_right();
						can_gen_train = true;
					}
			}else{
				// One train per trigger; if both train timers fired in the same frame, the
				// right-side position is the one used.
				make_train();
				can_gen_train = false;
			}
			
			if(!can_gen_heli)
			{
					if(timer_left_heli < Time.time )
					{
						timer_left_heli = Time.time + 25;
						set_heli_pos_left();
						can_gen_heli = true;
					}
					if(timer_right_heli < Time.time)
					{
						timer_right_heli = Time.time + 40;
						set_heli_pos_right();
						can_gen_heli = true;
					}
				}else{
					
				if( heli_generated < number_of_total_heli)
				{
					// heli_generated rises only when make_heli instantiates a helicopter, not
					// when two are still flying.
					GameObject last_heli = instatiate_prf_heli;
					make_heli();
					if(instatiate_prf_heli != last_heli)
					{
						heli_generated++;
					}
				}
				can_gen_heli = false;
					}
		}
		else if(!can_gen_flag)
		{
			// can_gen_flag keeps this to a single flag; nothing in this class sets flag_active
			// true.
			can_gen_flag =true;
			make_flag();
		}
	}
	public void set_Enemy_Soldier_pos_left(){
		arrayOfTransforms = new Vector3[total_num_of_enemy_pos];
		for(int i =0;i<total_num_of_enemy_pos;i++){
			// Five slots 15 apart in z starting 120 ahead of the player and 6 below it, each
			// randomly at x minus 6 or minus 18 from the player; the right side uses plus 5 or
			// plus 17.
			if(Random.Range(0,2) == 1)
				arrayOfTransforms[i] = new Vector3(player.transform.position.x - 6, player.transform.position.y - 6, player.transform.position.z + 120 + i*15);
			else
				arrayOfTransforms[i] = new Vector3(player.transform.position.x - 18, player.transform.position.y - 6, player.transform.position.z + 120 + i*15);
		}
		
	}
	public void set_Enemy_Soldier_pos_right(){
		arrayOfTransforms = new Vector3[total_num_of_enemy_pos];
		for(int i =0;i<total_num_of_enemy_pos;i++){
			if(Random.Range(0,2) == 1)
				arrayOfTransforms[i] = new Vector3(player.transform.position.x + 5 , player.transform.position.y - 6, player.transform.position.z + 120 + i*15);
			else
				arrayOfTransforms[i] = new Vector3(player.transform.position.x + 17, player.transform.position.y - 6, player.transform.position.z + 120+ i*15);
		}
		
	}
	public void make_train()
	{
		if(train_prefab != null)
		{
		
			Instantiate(train_prefab , start_tain_positions , Quaternion.identity);

		}
	}
	public void make_heli()
	{
		if(heli_prefab != null)
		{
			// A "heli" object means one is flying; with fewer than two, the new one goes opposite
			// the one found, since value 0 marks left and 1 right, and the side setter called here
			// replaces the timer's choice.
			if (GameObject.Find("heli") != null)
			{
				heli_controller[] objs = FindObjectsOfType<heli_controller>();
				int arrayLength = objs.Length;
				if (arrayLength < 2)
				{
					if (GameObject.Find("heli").GetComponent<heli_controller>().value == 0)
					{
						set_heli_pos_right();
						instatiate_prf_heli = (GameObject)Instantiate(heli_prefab, start_heli_positions, Quaternion.identity);

					}
					else if (GameObject.Find("heli").GetComponent<heli_controller>().value == 1)
					{
						set_heli_pos_left();
						instatiate_prf_heli = (GameObject)Instantiate(heli_prefab, start_heli_positions, Quaternion.identity);
					}
				}
				else
				{
					// Two are flying: nothing is made, and the last one made keeps its side.
					return;
				}
			}
			else
			{
				// None is flying, so the position and side flags from the timer's setter are used.
				instatiate_prf_heli = (GameObject)Instantiate(heli_prefab, start_heli_positions, Quaternion.identity);
			}


			// The name lets later GameObject.Find("heli") calls see this helicopter.
			instatiate_prf_heli.name = "heli";
			// Left gets value 0; right is mirrored by a negative x scale and gets value 1.
			if (is_left_heli)
			{
				instatiate_prf_heli.GetComponent<heli_controller>().value = 0;
				is_left_heli = false;
			}
			if (is_right_heli)
			{
				is_right_heli = false;
				instatiate_prf_heli.transform.localScale = new Vector3(-1, instatiate_prf_heli.transform.localScale.y , instatiate_prf_heli.transform.localScale.z);
					instatiate_prf_heli.GetComponent<heli_controller>().value = 1;
			}
			print("invoke heli after "  );
			
		}
	}
	public void make_flag()
	{
		print("make flag");
		if(flag_prefab != null)
		{
			set_flag_pos();
			Instantiate(flag_prefab , start_flag_positions , Quaternion.identity);
		}
	}
	public void set_train_pos_left()
	{
		// Trains start 150 ahead of the player in z; the left setter offsets x by plus 9.6, the
		// right by minus 12.3.
		start_tain_positions = new Vector3(player.transform.position.x + 9.6f , player.transform.position.y, player.transform.position.z + 150);
	}
	public void set_train_pos_right()
	{
		start_tain_positions = new Vector3(player.transform.position.x - 12.3f , player.transform.position.y, player.transform.position.z + 150);
		
		
	}
	public void set_heli_pos_left()
	{
		// Helicopters start 300 ahead, 10 up and about 60 to the side; the two side flags are kept
		// exclusive.
		start_heli_positions = new Vector3(player.transform.position.x - 60.1f , player.transform.position.y + 10, player.transform.position.z + 300);
		is_left_heli = true;
		is_right_heli = false;
	}
	public void set_heli_pos_right()
	{
		print("set_heli_pos_right");
		start_heli_positions = new Vector3(player.transform.position.x + 60.2f , player.transform.position.y + 10, player.transform.position.z + 300);
		is_right_heli = true;    
		is_left_heli = false;
	}
	public void Rest_timer_enemy()
	{
		print("reser timer enemy");
		// Next soldier waves come 5 and 8 seconds from now; store_item_controller sends this after
		// an air strike.
		timer_left_enemy_soldier = Time.time + 5;
		
		timer_right_enemy_soldier = Time.time + 8;
	}

	public void set_flag_pos()
	{
		start_flag_positions = new Vector3(player.transform.position.x , player.transform.position.y, player.transform.position.z + 60);
		
	}
}
