using UnityEngine;

public class Constants
{
	/// <summary>
	/// Sound is on unless the player has turned it off.
	/// </summary>
	public static bool isSoundOn ()
	{
		return PlayerPrefs.GetInt ("SoundOn", 1) == 1;
	}
}
