/*
 * Moves this object forward every frame at a speed that depends on the spawner's flag, and reports
 * the index of each tile it enters to the path generator so the path can update.
 */
using UnityEngine;

public class PlayerMover : MonoBehaviour {

	public float Speed=20f;
	public bool train_speed_fast ;

	enemy_spawner spawn_manager;
	void Awake (){
		
		// Requires an object tagged enemy_spawner that carries an enemy_spawner component, because
		// Update reads its flag every frame.
		spawn_manager = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>();
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (!spawn_manager.flag_active) {
			// Multiplying by deltaTime gives units per second: with Speed 20, the object moves 20
			// units each second whatever the frame rate.
			transform.position += transform.forward * Speed * Time.deltaTime;
		} else {
			// While flag_active is set, Speed is ignored and a fixed 10 units per second is used.
			transform.position += transform.forward * 10 * Time.deltaTime;
		}
	}


	void OnTriggerEnter (Collider other){
		if(other.gameObject.tag == "Tiles")
		{
            // Every object tagged Tiles needs a TileIndex component.
            int index = other.gameObject.GetComponent<TileIndex>().thisTileIndex;
			if(GameObject.FindGameObjectWithTag("PathGenerator") != null)
			{
				// The index is stored before SetPathAccordingly is called, so the path is rebuilt
				// from the tile just entered.
				GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>().currentTileIndex = index;
				GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>().SetPathAccordingly();
			}
		}

	}
}
