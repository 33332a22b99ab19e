/*
 * Tracks the player's accumulated damage, starting below zero when armour is equipped, and dies at
 * 100. Each accepted hit shows an overlay and opens a short invulnerability window that the healed
 * coroutine closes. The window grows shorter on higher levels. Damage changes go to the UI
 * controller through show_damage.
 */
using UnityEngine;
using System.Collections;

public class player_damage_controller : MonoBehaviour {

	public float overall_damage;


	private bool can_damage;
	private bool is_player_dead;



	private float r;
	private float g;
	private float b;

	private int level_no;

	public GUITexture damage_shower_texture;

	private float healed_time;

	private IEnumerator healing_routine;



	// Use this for initialization
	void Start () {

		int equiped_armor_id = PlayerPrefs.GetInt ("armour_selected");

		if (equiped_armor_id != -1) {
			// For example, armour id 2 starts at -140, so 240 damage is needed to reach 100. A
			// missing key reads as 0, which counts as armour 0 and gives -100.
			overall_damage = (0 - (100 + (equiped_armor_id * 20)));


			int shild_counter = PlayerPrefs.GetInt ("shield_" + equiped_armor_id);

			// Each use takes three shield charges, floored at 0. armour_selected is then reset to
			// -1 so the armour lasts one game only.
			shild_counter = shild_counter - 3;

			if (shild_counter >= 0) {
				PlayerPrefs.SetInt ("shield_" + equiped_armor_id, shild_counter);

			} else {
				PlayerPrefs.SetInt ("shield_" + equiped_armor_id, 0);

			}

			PlayerPrefs.SetInt ("armour_selected", -1);

		} else {
			overall_damage = 0;
		}

		

		can_damage = true;

		if (damage_shower_texture != null) {

			damage_shower_texture.enabled = false;


			r = damage_shower_texture.color.r;
			g = damage_shower_texture.color.g;
			b = damage_shower_texture.color.b;
		}

		level_no = GameManager.level_no;

		// For example, level 4 gives 1.0 seconds, and level 10 and above clamp to 0.7.
		healed_time = 1.2f - (level_no * 0.05f);

		healed_time = Mathf.Clamp (healed_time, 0.7f, 1.2f);


		show_damage ();

	}
	
	// Update is called once per frame
	void Update () {



		if (can_damage == false) {
			if (damage_shower_texture != null && is_player_dead == false) {

				// While the window is open, the overlay's alpha eases 5% toward 0 each frame.
				damage_shower_texture.color = new Vector4 (r, g, b, Mathf.Lerp (damage_shower_texture.color.a, 0, 0.05f));
			}
		}
	}

	public void make_damage (float current_damage)
	{

		// Hits of 12 or more end the window early so they always count. Smaller hits that arrive
		// while the window is open are dropped.
		if (current_damage >= 12) {
			if (healing_routine != null) {
				StopCoroutine (healing_routine);
			}

			can_damage = true;



			if (damage_shower_texture != null) {

				damage_shower_texture.enabled = false;

				damage_shower_texture.color = new Vector4 (r, g, b, 1);
			}

		}





		if (can_damage == true && is_player_dead == false) {
			can_damage = false;

			overall_damage += current_damage;

			if (overall_damage >= 100) {

				is_player_dead = true;

				if (GameObject.FindGameObjectWithTag ("SceneController") != null) {
					GameObject controller = GameObject.FindGameObjectWithTag ("SceneController");
					
					controller.SendMessage ("player_dead");
				}
			}

			if (damage_shower_texture != null) {

				damage_shower_texture.enabled = true;

			}

			show_damage ();


			healing_routine = healed ();
			StartCoroutine (healing_routine);




		}


	
	}
	
	public IEnumerator healed ()
	{
		yield return 	new WaitForSeconds (healed_time);
		
		can_damage = true;
		

		if (damage_shower_texture != null) {
			
			damage_shower_texture.enabled = false;

			damage_shower_texture.color = new Vector4 (r, g, b, 1);
		}
	}

	public void show_damage ()
	{

		if (Singleton<GameController>.Instance.ref_uIController != null) {
			Singleton<GameController>.Instance.ref_uIController.health_changes ((int)overall_damage);
		}

	}

	public void use_medic_kit ()
	{
		// This also wipes any armour offset set in Start.
		overall_damage = 0;

		show_damage ();

	}
}
