using UnityEngine;

/// <summary>
/// The air strike's jet: as it comes in, every soldier dies and every helicopter explodes. It flies on along
/// its heading and is removed life_time seconds later.
/// </summary>
public class jet_controller : MonoBehaviour {

	public float speed = 80;
	public float life_time = 3;

	void Start () {
		foreach (GameObject soldier in GameObject.FindGameObjectsWithTag ("enemy_soldier")) {
			soldier.SendMessage ("die_with_air_strike");
		}
		foreach (GameObject heli in GameObject.FindGameObjectsWithTag ("Enemy")) {
			heli.SendMessage ("explode");
		}
		Destroy (gameObject, life_time);
	}

	void Update () {
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}
}
