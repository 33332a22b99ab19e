using UnityEngine;

/// <summary>
/// Reads what the store keeps in PlayerPrefs.
/// </summary>
public class StoreManager
{
	public int GetMissileCount ()
	{
		return PlayerPrefs.GetInt ("MissilesCount", 0);
	}
}
