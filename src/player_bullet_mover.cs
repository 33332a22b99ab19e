/*
 * Flies toward target at 100 units a second, removes itself after 2 seconds, and on touching an
 * "Enemy" sends damage 4 and disappears.
 */
using UnityEngine;

public class player_bullet_mover : MonoBehaviour
{

	[HideInInspector]
	public Vector3 target;

	void Start ()
	{

		Destroy (this.gameObject, 2);
	}
	void Update ()
	{

		transform.position = Vector3.MoveTowards (transform.position, target, 100 * Time.deltaTime);
	}

	void OnTriggerEnter (Collider other)
	{

		if (other.CompareTag ("Enemy")) {

			other.SendMessage ("damage", 4);

			Destroy (this.gameObject);

		}
	}

	

}
