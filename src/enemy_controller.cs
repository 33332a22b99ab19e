/*
 * Controls one enemy soldier: it runs to a random point near its spawn, then faces the player and
 * fires on a timed loop while the player is in range, until a bullet, blast or air strike kills
 * it. Awake must fill arrayOfEnemy before Start picks a run target from it. perform_Shooting and
 * enemy_Shoot schedule each other through Invoke, and is_dead ends that loop. Every death path
 * disables the BoxCollider, reports one kill to the scene controller and destroys the object after
 * 4 seconds.
 */
using UnityEngine;
using System.Collections;

public class enemy_controller : MonoBehaviour {
	GameObject player;
	public string[] animations; 
	Vector3 player_pos;
	dest_positions dest_script;
	bool is_running;
	public Animation anim;
	string current_animation;
	bool is_dead;
	Vector3 target_point;
	int counter;
	bool is_soldier_dead;
	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;
	int bullet_count;
	public GameObject blood_prefab;
	public Transform blood_ins_pos;
	public bool is_train_prefeb;
	public GameObject air_strike_explosion;
	public Animator anim_animator;
	bool isActive;
	bool isDestroy;
	int value_rand ;
	/// <summary>
	/// Starts at 100, so one Bullet-tagged hit without a Damage component, one explode in range or
	/// one air strike is lethal, while damage() needs five calls at 20.
	/// </summary>
	int health_value = 100; 
	Vector3[] arrayOfEnemy;
	int total_num_of_enemy_pos;
	[HideInInspector] public int my_pos_id = -1;

	void Awake()
	{
		if(!is_train_prefeb)
		{
			total_num_of_enemy_pos = 10;
			set_enemy_move_end_position();
		}
	}
	void Start () {
	
		player = GameObject.FindGameObjectWithTag("Player");
		if(GetComponent<Animator>() != null)
		{
			anim_animator = GetComponent<Animator>();
		}
		if(!is_train_prefeb)
		{
			set_enemy_generate_position();
		}
	}
	void Update ()
	{
		// Once dead and stopped the soldier no longer moves, turns or checks for despawn, and
		// pending perform_Shooting calls are cancelled every frame.
		if(is_dead && !is_running)
		{
			CancelInvoke("perform_Shooting");
			return;
		}
		enemy_shoot_active_area();
		player_pos = player.transform.position;
		if(is_running)
		{
			// Moves at 3 units per second; the look target keeps the soldier's own y, so it turns
			// only about the vertical axis.
			transform.position = Vector3.MoveTowards(transform.position , target_point,3 * Time.deltaTime);
			transform.LookAt(new Vector3(target_point.x, transform.position.y , target_point.z));
			float distance = Vector3.Distance(target_point , transform.position);
			if(distance<=1)
			{
				is_running = false;
				anim_animator.SetBool("Run" , false);
				// A soldier that became active on the way is already shooting in its one loop.
				if(!is_dead && !isActive)
				{
					perform_Shooting();
				}
			}
		}
		else
		{
			transform.LookAt(player_pos);
		}
		destroy_enemy();
	}
	void perform_Shooting()
	{
		if(is_dead)
		{
			return;
		}
		// One cycle: Shoot on, bullet 0.9 s later, Shoot off 1 s after the bullet, next cycle 1.9
		// to 2.5 s after the bullet, so shots come every 2.8 to 3.4 seconds.
		anim_animator.SetBool("Shoot" ,true);
		Invoke("enemy_Shoot",.9f);
	}
	void enemy_Shoot()
	{
		if(is_dead)
		{
			return;
		}
		GameObject bullet = Instantiate(bullet_prefab, bullet_fire_pos.position, Quaternion.identity) as GameObject;
		enemy_bullet_mover mover = bullet.GetComponent<enemy_bullet_mover>();
		// Integer Random.Range excludes its maximum, so these shots land 4 to 6 units off in x and
		// 0 to 2 up in y; every even-numbered bullet is retargeted straight at player_pos, the
		// position cached in the last Update.
		mover.target = new Vector3(player_pos.x + Random.Range(4,7), player_pos.y + Random.Range(0,3) , player_pos.z);
		bullet_count++;
		if(bullet_count%2 == 0)
		{
			mover.target = player_pos;
		}
		StartCoroutine(Stop_Shooting());
		// CancelInvoke("perform_Shooting") leaves an already scheduled enemy_Shoot in place, and
		// that call schedules perform_Shooting again unless is_dead is set.
		Invoke("perform_Shooting" , Random.Range(1.9f,2.5f));
	}
	public IEnumerator Stop_Shooting()
	{
		yield return new WaitForSeconds(1);
		anim_animator.SetBool("Shoot" ,false);
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Bullet"))
		{
			Damage dam = other.gameObject.GetComponent<Damage>();
			if (dam != null)
			{
				// A hit above 80 also sends explode with this soldier's position to every other
				// enemy_soldier object, costing 100 health to those within 15 units.
				health_value -= dam.Damage;
				if(dam.Damage > 80){
					GameObject[] go_s = GameObject.FindGameObjectsWithTag("enemy_soldier");
					if(go_s.Length > 0)
					{
						foreach(GameObject go in go_s)
						{
							if(go != null && go != gameObject)
							{
								go.SendMessage("explode" , transform.position);
							}
						}
					}
				}
			}
			else{
				health_value -= 100;
			}
			
			Instantiate(blood_prefab , blood_ins_pos.position , Quaternion.identity);
			if(health_value <= 0  && !is_soldier_dead)
			{
				if(is_soldier_dead)
				{
					return;
				}
				is_running = false;
				is_dead = true;
				
				// Two separate draws choose the animation: Die when the first is 1 (1 in 3), else
				// Die1 when a second is 2 (2 in 9), else Die2 (4 in 9).
				if(Random.Range(0,3) == 1)
				{
					anim_animator.SetBool("Die" , true);
				}
				else if(Random.Range(0,3) == 2)
				{
					anim_animator.SetBool("Die1" , true);
				}
				else
				{
					anim_animator.SetBool("Die2" , true);
				}
				
				
				// Without the collider no further trigger hits arrive; the x angle is zeroed while
				// y and z are kept.
				BoxCollider bc = gameObject.GetComponent<BoxCollider>();
				bc.enabled = false;
				gameObject.transform.localEulerAngles = new Vector3(0 , gameObject.transform.localEulerAngles.y, gameObject.transform.localEulerAngles.z);
				is_soldier_dead = true;
				Singleton<GameController>.Instance.ref_sceneController.TerroristKilled();
				Destroy(gameObject , 4);
				other.gameObject.SendMessage("Active");
			}
		}
	}
	public void damage()
	{
		if(!is_soldier_dead){
			// Removes 20 per call; unlike the other death paths it sets no death animation.
			health_value -= 20;
			Instantiate(blood_prefab , blood_ins_pos.position , Quaternion.identity);
			if(health_value <= 0)
			{
				if(is_soldier_dead)
				{
					return;
				}
				is_dead = true;
				
				BoxCollider bc = gameObject.GetComponent<BoxCollider>();
				bc.enabled = false;
				
				is_soldier_dead = true;
				Singleton<GameController>.Instance.ref_sceneController.TerroristKilled();
				Destroy(gameObject , 4);
			}
		}
	}

	public void explode(Vector3 point)
	{
		if(!is_soldier_dead){
			
			float dis = Vector3.Distance(transform.position , point);
			if(dis <= 15)
			{
				
				health_value -= 100; 
				
				Instantiate(blood_prefab , blood_ins_pos.position , Quaternion.identity);
				if(health_value <= 0)
				{
					if(is_dead)
					{
						return;
					}
					is_dead = true;
					if(Random.Range(0,3) == 1)
					{
						anim_animator.SetBool("Die" , true);
					}
					else if(Random.Range(0,3) == 2)
					{
						anim_animator.SetBool("Die1" , true);
					}
					else
					{
						anim_animator.SetBool("Die2" , true);
					}
					
					
					BoxCollider bc = gameObject.GetComponent<BoxCollider>();
					bc.enabled = false;
					Singleton<GameController>.Instance.ref_sceneController.TerroristKilled();
					is_soldier_dead = true;
					Destroy(gameObject , 4);
				}
			}
		}
	}
	public void die_with_air_strike()
	{
		print ("die_with_air_strike");
		if(!is_soldier_dead)
		{
			health_value -= 1000;
			
			Instantiate(blood_prefab , blood_ins_pos.position , Quaternion.identity);
			if(health_value <= 0)
			{
				if(is_dead)
				{
					return;
				}
				is_dead = true;
				if(Random.Range(0,3) == 1)
				{
					anim_animator.SetBool("Die" , true);
				}
				else if(Random.Range(0,3) == 2)
				{
					anim_animator.SetBool("Die1" , true);
				}
				else
				{
					anim_animator.SetBool("Die2" , true);
				}
				
				
				BoxCollider bc = gameObject.GetComponent<BoxCollider>();
				bc.enabled = false;
				is_soldier_dead = true;
				Singleton<GameController>.Instance.ref_sceneController.TerroristKilled();
				if(air_strike_explosion != null)
				{
					Instantiate(air_strike_explosion ,transform.position, Quaternion.identity);
				}
				Destroy(gameObject , 4);
			}
		}
	}
	public void my_spawn_id(int id)
	{
		my_pos_id = id;
	}
	void enemy_shoot_active_area()
	{
		// True while the soldier's z lies between 5 less and 70 more than the player's, ends
		// excluded. isActive is never cleared, so this starts the loop at most once; outside the
		// band pending perform_Shooting calls are only cancelled.
		if(  (transform.position.z > player.transform.position.z && transform.position.z-70 < player.transform.position.z) ||
		     (transform.position.z+5 > player.transform.position.z && transform.position.z < player.transform.position.z)){
			if(!isActive)
			{
				isActive = true;
				perform_Shooting();
			}
		}
		else{
			CancelInvoke("perform_Shooting");
		}
	}
	void set_enemy_generate_position()
	{
		transform.position = new Vector3(Random.Range(transform.position.x-2 ,transform.position.x+2 ), transform.position.y, transform.position.z);
		Enemy_movetowords();
	}
	void Enemy_movetowords()
	{
		// Picks one of the 10 points Awake stored, indices 0 to 9.
		value_rand = Random.Range(0,total_num_of_enemy_pos);
		target_point = arrayOfEnemy[value_rand];
		is_running = true;
		anim_animator.SetBool("Run" , true);
	}
	void destroy_enemy()
	{
		
		// Despawns once the player is more than 10 units past the soldier in z; isDestroy keeps
		// Destroy from being scheduled again each frame.
		if(player.transform.position.z - 10 > transform.position.z && !isDestroy)
		{
			isDestroy = true;
			if(gameObject != null)
				Destroy(gameObject, 4);
		}
	}
	public void set_enemy_move_end_position()
	{
		
		arrayOfEnemy = new Vector3[total_num_of_enemy_pos];
		for(int i =0 ;i<total_num_of_enemy_pos;i++){
			// Each point keeps this soldier's y, has x within 2.5 of its own and a z drawn between
			// 20 and 40 units below its own.
			arrayOfEnemy[i] = new Vector3(Random.Range(transform.position.x - 2.5f , transform.position.x+2.5f) , transform.position.y ,Random.Range(transform.position.z-20 , transform.position.z - 40));
		}
		
	}
}
