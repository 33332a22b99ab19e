using UnityEngine;

/// <summary>
/// The player's weapons: 0 the gun, 1 the rocket launcher, each with its model, its projectile and its own rate
/// of fire.
/// </summary>
public class WeaponController : MonoBehaviour {

	public GameObject[] weapon_models;
	public GameObject[] projectile_prefabs;
	// Seconds between two shots of each weapon.
	public float[] fire_rates;
	public int CurrentWeapon;
	// How far along the view a projectile is sent.
	public float range = 200;

	private float next_fire_time;

	/// <summary>
	/// Fires the current weapon from its model toward where the main camera looks. A rocket needs a missile
	/// left on the HUD and uses one up.
	/// </summary>
	public void LaunchWeapon ()
	{
		if (Time.time < next_fire_time) {
			return;
		}
		if (CurrentWeapon == 1) {
			UIController ui = Singleton<GameController>.Instance.ref_uIController;
			if (ui.rocket_remaining <= 0) {
				return;
			}
			ui.rocket_remaining--;
			ui.missileText.text = ui.rocket_remaining.ToString ();
		}
		next_fire_time = Time.time + fire_rates [CurrentWeapon];
		Transform view = Camera.main.transform;
		GameObject shot = Instantiate (projectile_prefabs [CurrentWeapon], weapon_models [CurrentWeapon].transform.position, view.rotation) as GameObject;
		shot.GetComponent<player_bullet_mover> ().target = view.position + view.forward * range;
	}
}
