/*
 * Holds the player's consumable counts (air strikes, medic packs, armour), persists them in
 * PlayerPrefs and mirrors them into the UI controller. Awake registers with GameController and
 * writes defaults before Start reads the counts. Using an item decrements its count, writes it
 * back and refreshes the UI; an air strike also spawns a jet and resets the enemy spawner's
 * soldier timers.
 */
using UnityEngine;

public class store_item_controller : MonoBehaviour {
	GameObject player;
	int air_strike_count;
	bool can_bombar;
	int medic_pack_count;
	public GameObject jet;
	int shield_count;
	int Missile_count;
	void Awake() {
		Singleton<GameController>.Instance.ref_store_item_controller = this;
		set_player_prefs ();
	}
	void Start () {
		calculate_variable_values ();
		set_ui_values ();
		can_bombar = true;
		if (GameObject.FindGameObjectWithTag("Player"))
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}
	public void set_player_prefs()
	{
		// First-run defaults: one air strike, one medic pack, armour 0; existing keys are left
		// alone.
		if(!PlayerPrefs.HasKey("AirStrikeCount"))
		{
			PlayerPrefs.SetInt("AirStrikeCount" , 1);
		}
		if(!PlayerPrefs.HasKey("MedicPackCount"))
		{
			PlayerPrefs.SetInt("MedicPackCount" , 1);
		}
		if(!PlayerPrefs.HasKey("SelectedArmour"))
		{
			PlayerPrefs.SetInt("SelectedArmour" , 0);
		}
	}
	public void calculate_variable_values()
	{
		air_strike_count = PlayerPrefs.GetInt("AirStrikeCount");
		medic_pack_count = PlayerPrefs.GetInt ("MedicPackCount");
		shield_count = PlayerPrefs.GetInt ("SelectedArmour");
		// A missing MissilesCount key reads as 0; this count is only logged here.
		Missile_count = PlayerPrefs.GetInt ("MissilesCount");
		Debug.Log ("Store Item Controller"+Missile_count);
		Singleton<GameController>.Instance.ref_uIController.air_strike.text = air_strike_count.ToString ();
		Singleton<GameController>.Instance.ref_uIController.medi_pack.text = medic_pack_count.ToString ();
		Singleton<GameController>.Instance.ref_uIController.armourText.text = shield_count.ToString ();
		set_ui_values();
	}
	public void set_ui_values()
	{
		Singleton<GameController>.Instance.ref_uIController.set_items_UI_values(air_strike_count , medic_pack_count , shield_count);
	}
	public void bombard_enemies()
	{
		
		if(air_strike_count > 0)
		{
			// The jet is placed relative to the player, else the main camera, else the world
			// origin, at x minus 10 and 2 below, facing that point.
			Vector3 player_pos = Vector3.zero;
			if(GameObject.FindGameObjectWithTag("Player") != null)
			{
				player_pos = GameObject.FindGameObjectWithTag("Player").transform.position;
			}
			else if(Camera.main != null)
			{
				player_pos = Camera.main.transform.position;
			}
			GameObject go_jet = Instantiate(jet ,new Vector3(player_pos.x-10,player_pos.y-2,player_pos.z) , Quaternion.identity) as GameObject;
			go_jet.transform.LookAt(player_pos);
			consume_air_strike();
		}
	}
	
	public void consume_air_strike()
	{
		if(air_strike_count>0)
		{
			air_strike_count = air_strike_count-1;
			PlayerPrefs.SetInt("AirStrikeCount" , air_strike_count);
			
			
			Singleton<GameController>.Instance.ref_uIController.air_strike.text = air_strike_count.ToString();
			GameObject obj = GameObject.FindGameObjectWithTag("enemy_spawner");
			obj.SendMessage("Rest_timer_enemy");
		}
		set_ui_values();
	}
	public void use_medic_kit()
	{
		// Does nothing without a player found in Start or with no packs left; the player object
		// handles the kit through SendMessage.
		if(player != null && medic_pack_count > 0)
		{
			player.SendMessage("use_medic_kit");
			medic_pack_count = medic_pack_count-1;
			Singleton<GameController>.Instance.ref_uIController.medi_pack.text = medic_pack_count.ToString();
			PlayerPrefs.SetInt("MedicPackCount" , medic_pack_count);
			set_ui_values();
		}
	}
}
