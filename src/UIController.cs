/*
 * Runs the in-level HUD and panels: health, missile count, item buttons, pause, store and
 * end-of-level screens, and it switches Time.timeScale between 0 and 1 to freeze and resume play.
 * The level starts frozen: the first OnEnable sets timeScale to 0, and only start_the_game sets it
 * back to 1. Ending is one-shot: game_is_ended stores win or loss, banks coins and missiles in
 * PlayerPrefs and sets mode to Pause. From then on, each Update call makes CheckGameStatus show
 * the completion or failure panel. Item counts come in through set_items_UI_values; an empty count
 * opens the inventory-empty prompt, whose yes and no buttons open the store or resume.
 */
using UnityEngine;

public class UIController : BaseUI {

	/// <summary>
	/// The item counts are written only by set_items_UI_values; a count of zero sends the matching
	/// button to the inventory-empty prompt.
	/// </summary>
	private int total_air_strikes;
	private int total_shields;
	private int total_medic_packs;
	public GameObject InventryEmpty;
	public GameObject armourbtn;
	private bool is_game_started;
	public UnityEngine.UI.Text[] levelCompletionText;
	public GameObject[] uiGameControllerRef;
	private GameObject ads_obj;
	public StoreUIController storeUIController;
	public int rocket_remaining;
	public GameObject rocket_launcher_obj;
	/// <summary>
	/// The saved_missiles value read in Start; refresh_values measures missile gains against it.
	/// </summary>
	private int last_saved_missile_count;
	public int total_level_rockets;
	public GameObject StoreUIPanel;
	public GameObject levelCompletionPanle;
	public GameObject levelFailed;
	public GameObject puaseGamePanel;
	public GameObject startGamePanel;
	private int level_no;
	public GameObject armour;
	private int shield_value;
	private int soldier_killed;
	private int infantry_units_killed;
	private int heli_destroyed;
	private int total_coins;
	private int player_health;
	/// <summary>
	/// Holds a Mode value cast to int; only Pause is acted on, in CheckGameStatus.
	/// </summary>
	int mode;
	
	/// <summary>
	/// is_game_ended makes game_is_ended run its body once; game_status is true for a completed
	/// level.
	/// </summary>
	bool is_game_ended;
	bool game_status;


	private GoogleAnalyticsV4 ana_script;
	private GameObject ANA;

	public UnityEngine.UI.Text air_strike;
	public UnityEngine.UI.Text medi_pack;
	public UnityEngine.UI.Text health;
	public UnityEngine.UI.Text missileText;
	public UnityEngine.UI.Text armourText;
	
	//fire button scripts
	private bool canFire;
	public WeaponController weaponController;
	public GameObject[] fireButtons;

	// helper Text Messages
	public GameObject[] helperTextMsgs;
	public GameObject[] helperStoreImages;

	/// <summary>
	/// Picked once in Start and used as an index into both helperStoreImages and helperTextMsgs, so
	/// helperTextMsgs needs at least as many entries.
	/// </summary>
	private int failure_rand;  

	void Awake()
	{
		// Registers this instance on the GameController singleton so other code can reach it.
		Singleton<GameController>.Instance.ref_uIController = this;
		player_health=100;

		health.text=player_health.ToString();
		InventryEmpty.SetActive(false);
		canFire=false;
		puaseGamePanel.SetActive(false);
		StoreUIPanel.SetActive(false);
		levelCompletionPanle.SetActive (false);
		levelFailed.SetActive (false);

		// level_no is copied from the selected level; NextButtonPressed increments it and writes
		// it back.
		level_no=Singleton<GameController>.Instance.SelectedLevel;
		Debug.Log("evravex! this is your current level"+level_no);

	}
	
	void Update()
	{
		// canFire stays true between firePressed and fireStop, so holding the button fires once
		// per frame.
		if (canFire) {
			fireButton();
		}
		CheckGameStatus ();
	}
	void Start()
    {
		mode = (int)Mode.Normal;
		if (GameObject.Find ("GAv3")!=null) {
			ANA=GameObject.Find("GAv3");
			ana_script=ANA.GetComponent<GoogleAnalyticsV4>();
			
		}
		
		if (ana_script!=null) {
			ana_script.LogScreen ("InLevel ="+Singleton<GameController>.Instance.SelectedLevel);
			
		}
		
		if (GameObject.FindGameObjectWithTag ("ads_obj") != null) {
			ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
		}
		
		// Shows the rocket_remaining value set on the component until refresh_values replaces it
		// with the store count.
		missileText.text = rocket_remaining.ToString();
		last_saved_missile_count = PlayerPrefs.GetInt ("saved_missiles", 0);

		// The int overload of Random.Range excludes the upper bound, so the result is 0 to
		// Length-1.
		failure_rand = Random.Range (0, helperStoreImages.Length);
    }
    void OnEnable()
    {
        // The guard makes only the first enable freeze time; later enables leave timeScale
        // unchanged.
        if (!is_game_started)
        {
            is_game_started = true;

             Time.timeScale = 0;

        }
    }
	
	
	
	
	public void firePressed()
	{
		canFire = true;
	}
	public void fireStop()
	{
		canFire = false;
	}

	public void AirStrikeBtn()
	{
		if(total_air_strikes>0){
			Singleton<GameController>.Instance.ref_store_item_controller.bombard_enemies();
		}
		else{
			InventryEmpty.SetActive(true);
			// Time stays frozen until noPressed resumes it; yesPressed opens the store instead.
			Time.timeScale=0;
		}
	}
	public void MediPackBtn()
	{
		if(total_medic_packs>0){
			Singleton<GameController>.Instance.ref_store_item_controller.use_medic_kit();
		}
		else{
			InventryEmpty.SetActive(true);
			Time.timeScale=0;
		}
	}
	
	
	public void fireButton()
	{
		weaponController.LaunchWeapon ();
	}
	
	public void WeaponChange()
	{
		// Switches which of the two fire buttons is visible, then cycles CurrentWeapon: the
		// current model is hidden, the index is incremented and wrapped at 2 (1 becomes 0), and
		// the new model is shown.
		if (fireButtons[0].activeSelf) {
			fireButtons[0].SetActive(false);
			fireButtons[1].SetActive(true);
		}
		else
		{
			fireButtons[0].SetActive(true);
			fireButtons[1].SetActive(false);
		}
		weaponController.weapon_models[weaponController.CurrentWeapon].SetActive(false);
		weaponController.CurrentWeapon++;
		if (weaponController.CurrentWeapon >= 2) {
			weaponController.CurrentWeapon = 0;
		}
		weaponController.weapon_models[weaponController.CurrentWeapon].SetActive(true);
	}
	public void start_the_game()
	{
		Time.timeScale = 1;
		startGamePanel.SetActive (false);
	}
	
	public void NextButtonPressed()
	{
		// timeScale persists across scene loads, so it is reset to 1 before reloading.
		Time.timeScale = 1;
		level_no+=1;
		Debug.Log("Evravex Level_no"+level_no);
		// The new level is written to the singleton before the reload, so Awake in the reloaded
		// scene reads it.
		Singleton<GameController>.Instance.SelectedLevel = level_no;
		GameObject obj = GameObject.FindGameObjectWithTag ("Admob");
		
		if(obj != null)
		{
			obj.SendMessage ("ShowInterstitial");
			obj.SendMessage ("HideBanner");
		}
		
		Debug.Log("Evravex this is GameControler.Instance"+Singleton<GameController>.Instance.SelectedLevel);
		// Reloads the scene that is currently loaded.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void PauseGame()
	{
		GoogleAnalyticsV4 ga_v4_script = FindObjectOfType<GoogleAnalyticsV4>();
		if(ga_v4_script!=null)
			ga_v4_script.LogScreen("Puase Pressed  + Level NO "+ level_no);
		if (Constants.isSoundOn () && Singleton<GameController>.Instance.soundController != null) {
			Singleton<GameController>.Instance.soundController.PlayButtonClick ();
		}
		
		
		if (ana_script != null) {
			ana_script.LogScreen("Game Pasued,InLevel ="+Singleton<GameController>.Instance.SelectedLevel);
			
		}
		GameObject obj = GameObject.FindGameObjectWithTag ("Admob");
		
		if (obj != null) {
			print("showHeyzApp");
			obj.SendMessage ("showHeyzApp");
		}else if(obj==null){
			Debug.Log("NOT FOUND");
		}
		// Freezes gameplay under the pause panel; ResumeGame undoes both steps.
		Time.timeScale = 0;
		puaseGamePanel.SetActive (true);
		print ("press pause");
		return;

	}
	
	public void ResumeGame()
	{
		if (Constants.isSoundOn () && Singleton<GameController>.Instance.soundController != null) {
			Singleton<GameController>.Instance.soundController.PlayButtonClick ();
		}
		Time.timeScale = 1;
		puaseGamePanel.SetActive (false);
	}

	
	void UIGameControllsDisable(){
		for (int i=0; i<uiGameControllerRef.Length; i++) {
		
			uiGameControllerRef[i].SetActive(false);
		}
	}
	
	void UIGameControllsEnable(){
		for (int i=0; i<uiGameControllerRef.Length; i++) {
			
			uiGameControllerRef[i].SetActive(true);
		}
	}

	public void game_is_ended(bool status)
	{
		if (!is_game_ended) {
			is_game_ended = true;
			// game_status is set before calculate_scores runs, because calculate_scores reads it;
			// a second call is ignored.
			game_status = status;
			calculate_scores ();
			check_for_rockets ();
			// Setting Pause makes the next Update show the end panel.
			mode = (int)Mode.Pause;
		}
	}

	public void calculate_scores()
	{

		soldier_killed = SceneController.soldier_killed;
		heli_destroyed = SceneController.heli_destroyed;
		// Soldiers are worth 2 coins and helicopters 10: 5 soldiers and 2 helicopters give 30. The
		// coins are banked and the next stage unlocked only on a win.
		total_coins =  (soldier_killed * 2) + (heli_destroyed * 10);
		if(game_status){
			
			int coins=PlayerPrefs.GetInt("TotalCoins");
			coins=coins+total_coins;
			PlayerPrefs.SetInt("TotalCoins",coins);
			int temp_level=Singleton<GameController>.Instance.UnlockNextStage();
			if(level_no>=temp_level)
			{
				Debug.Log("tornelin this is temp_level"+temp_level);
				
			}
			print("*******"+level_no+"   "+temp_level);
		}
		
		
	}
	public void health_changes(int overall_damage)
	{
		// Health is 100 minus the damage, so negative damage gives over 100. The excess becomes
		// shield_value: damage -15 gives 115, so shield 15 and health 100. Damage 130 gives -30,
		// clamped to 0.
		player_health 	=	(100-overall_damage);
		health.text		=	player_health.ToString();
		
		shield_value = 0;
		if (player_health > 100) { 

			shield_value=player_health-100; 
			player_health=100; 
			health.text = player_health.ToString();
		}
		if (player_health < 0) { 
			player_health = 0; 
			health.text = player_health.ToString ();
		}
	}

	public void CheckGameStatus()
	{
		// Once mode is Pause, this runs on every Update, so the panels are activated, and the
		// completion text and analytics log are repeated, each frame.
		switch (mode) {
		case (int)Mode.Pause:
			if(game_status)
			{
				levelCompletionPanle.SetActive (true);
				
				MissionCompletionText();
				GoogleAnalyticsV4 ga_v4_script = FindObjectOfType<GoogleAnalyticsV4>();
				if(ga_v4_script!=null)
					ga_v4_script.LogScreen("MissionCompleted  + Level NO "+ level_no);
				Time.timeScale = 0;
			}
			else
			{
				helperStoreImages[failure_rand].SetActive(true);
				helperTextMsgs[failure_rand].SetActive(true);
				levelFailed.SetActive (true);
				GoogleAnalyticsV4 ga_v4_script = FindObjectOfType<GoogleAnalyticsV4>();
				if(ga_v4_script!=null)
					ga_v4_script.LogScreen("MissionFailed  + Level NO "+ level_no);
				Time.timeScale = 0;
			}
			break;
		}
	}
	
	void MissionCompletionText(){
		
		// levelCompletionText needs at least three entries: soldiers, helicopters, coins.
		levelCompletionText [0].text = soldier_killed.ToString ();
		levelCompletionText [1].text = heli_destroyed.ToString ();
		levelCompletionText [2].text = total_coins.ToString ();
		
	}

	public void set_items_UI_values(int air_strike_value,int medic_pack_value,int shield_count_value)
	{
		total_air_strikes = air_strike_value;
		total_medic_packs = medic_pack_value;
		total_shields = shield_count_value;
	}
	
	public void check_for_rockets()
	{
		int missles_remaining = PlayerPrefs.GetInt ("saved_missiles", 0);
		int original_missles = PlayerPrefs.GetInt ("MissilesCount",0);
		// The stored count becomes the smaller of rocket_remaining and MissilesCount plus
		// saved_missiles. With 4 stored and 3 saved, 9 remaining stores 7 and 5 remaining stores
		// 5.
		original_missles += missles_remaining;
		Debug.Log ("Check for Missile");
		if (rocket_remaining>original_missles) {
			PlayerPrefs.SetInt("MissilesCount",original_missles);
		}else{
			PlayerPrefs.SetInt("MissilesCount",rocket_remaining);
		}

	}
	
	public void yesPressed()
	{
		InventryEmpty.SetActive (false);
		// Time stays frozen while the store is open.
		StoreUIPanel.SetActive (true);
	}
	public void noPressed()
	{
		Time.timeScale=1;
		InventryEmpty.SetActive(false);
	}
	
	public void refresh_values()
	{
		// Item values are recalculated first, so the missile count read next is current.
		Singleton<GameController>.Instance.ref_store_item_controller.calculate_variable_values();
		
		int missile_count = Singleton<GameController>.Instance.storeManager.GetMissileCount();
		rocket_remaining=missile_count;
		missileText.text = rocket_remaining.ToString ();
		Debug.Log ("In refresh Value function  rocket_remaining"+rocket_remaining);
		// From 3 saved to 7 missiles, 4 is sent. If the count did not grow, 0 is sent.
		if (missile_count > last_saved_missile_count && rocket_launcher_obj != null) {
			// last_saved_missile_count is set only in Start, so the difference is measured from
			// the count saved when the level began.
			int increment_val = missile_count - last_saved_missile_count;
			print (increment_val);
			rocket_launcher_obj.SendMessage ("increase_rockets", increment_val);
		} else if(rocket_launcher_obj != null){
			rocket_launcher_obj.SendMessage ("increase_rockets", 0);
		}
	}
	
}
