using UnityEngine;

/// <summary>
/// A projectile's hit: the message "Active" shows its explosion where it is and removes it.
/// </summary>
public class Projectile : MonoBehaviour {

	// What a soldier loses when hit; only the Damage script carries it to enemy_controller.
	public int Damage;
	public GameObject explosion;

	void Active ()
	{
		if (explosion != null) {
			Instantiate (explosion, transform.position, Quaternion.identity);
		}
		Destroy (gameObject);
	}
}
