using UnityEngine;

/// <summary>
/// Plays the UI sounds. Registers with GameController in Awake.
/// </summary>
public class SoundController : MonoBehaviour {

	void Awake ()
	{
		Singleton<GameController>.Instance.soundController = this;
	}

	public void PlayButtonClick ()
	{
		print ("button click sound");
	}
}
