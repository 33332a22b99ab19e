/*
 * Moves this object 180 units toward -z from where it starts, at speed units a second, and stops
 * within 1 unit of that point. Once the player is more than 40 units past it along z, it is
 * destroyed after 4 seconds.
 */
using UnityEngine;

public class train_movetowords : MonoBehaviour {
	
	
	
	public float speed=10.0f;
	
	private Animator anim;
	
	private GameObject player;
	private Vector3 player_pos;
	
	private bool is_running;
	
	private Vector3 target_point;
	
	private bool isDestroy;
	
	private float dist;
	
	// Use this for initialization
	void Start () 
	{
		
		player = GameObject.FindGameObjectWithTag ("Player");
		
		
		set_target_pos();
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (is_running == true)
		{
			transform.position = Vector3.MoveTowards(transform.position, target_point, speed * Time.deltaTime);


			dist = Vector3.Distance(target_point, transform.position);

			if(dist <= 1)
			{
				is_running = false;
			}
		}
		


		
		destroy_enemy();
	}
	
	public void set_target_pos() {
		
		target_point = new Vector3 (transform.position.x,transform.position.y, transform.position.z - 180);

		

		is_running = true;
		
	}

	private void destroy_enemy()
	{

		// isDestroy makes sure the delayed Destroy is scheduled only once.
		if(player.transform.position.z - 40 > transform.position.z && isDestroy == false)
		{

		

				isDestroy = true;
			
				if (this.gameObject != null) {

					Destroy (this.gameObject, 4);
				}
			
		}

	}
	


}
