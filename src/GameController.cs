using UnityEngine;

/// <summary>
/// The game's shared state, reached through Singleton&lt;GameController&gt;.Instance. The scene's controllers
/// register themselves here in their Awake.
/// </summary>
public class GameController
{
	public UIController ref_uIController;
	public store_item_controller ref_store_item_controller;
	public SceneController ref_sceneController;
	public SoundController soundController;
	public StoreManager storeManager = new StoreManager ();

	/// <summary>
	/// The level being played: the same value as GameManager.level_no.
	/// </summary>
	public int SelectedLevel
	{
		get { return GameManager.level_no; }
		set { GameManager.level_no = value; }
	}

	public int getUnlockedLevels ()
	{
		return PlayerPrefs.GetInt ("UnlockedLevels");
	}

	/// <summary>
	/// On a win, unlocks the level after the one just won and returns the highest unlocked level.
	/// </summary>
	public int UnlockNextStage ()
	{
		if (getUnlockedLevels () <= SelectedLevel) {
			PlayerPrefs.SetInt ("UnlockedLevels", SelectedLevel + 1);
		}
		return getUnlockedLevels ();
	}
}
