using UnityEngine;

public class FlagCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)
	{
		// Touching the flag ends the level, so an object tagged SceneController must exist.
		if(other.gameObject.tag == "Player")
		{


			GameObject sceneController = GameObject.FindGameObjectWithTag("SceneController");
			
	
			sceneController.SendMessage("call_game_end"); 


		}
	}
}
