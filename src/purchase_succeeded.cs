/*
 * Handles successful purchases and the saved ad setting. Awake makes sure "ads_bought" exists and
 * sets the static should_show_ads from it. The coin callbacks add a price-table amount to
 * "total_coins", then notify the current scene so it can refresh.
 */
using UnityEngine;


//This script will execute when in app purchase was successful. Basically this will run when user
//purchase Ads or Coins.


public class purchase_succeeded : MonoBehaviour {


	public static bool should_show_ads;

	private int scene_no;

	/// <summary>
	/// scene_no stays 0 until a level load is reported.
	/// </summary>
	void OnLevelWasLoaded (int level){
		
		scene_no = level;
	}
	
	
	// Use this for initialization
	void Awake () {

		 set_ads_playerprefs ();

		 check_should_show_ads ();

	}
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void ads_purchased_CB ()
	{

		//Store PlayerPrefs in order to dont show any ADs from now on..
		PlayerPrefs.SetInt ("ads_bought", 1);
		
		should_show_ads = false;
		
		
		
		GoogleMobileAdsImplement ads = 	this.gameObject.GetComponent<GoogleMobileAdsImplement>();
		if (ads != null) {
			ads.HideBanner();
		}
		
	}
	
	public void coins1PurchaseSuccessCb() 
	{

		print ( "coins1PurchaseSuccessCb"  );

		// Each coin callback uses its own index, 0 to 3, in store.deals_prices.
		int value = store.deals_prices [0];

		set_coins_value (value);

	}
	
	
	public void coins2PurchaseSuccessCb() 
	{
		int value = store.deals_prices [1];

		set_coins_value (value);
		
	}
	
	
	
	public void coins3PurchaseSuccessCb() 
	{
		int value = store.deals_prices [2];

		set_coins_value (value);
	}
	
	public void coins4PurchaseSuccessCb() 
	{

		int value = store.deals_prices [3];

		set_coins_value (value);

	}
	
	
	public void set_coins_value (int value)
	{
		
		int total_coins = PlayerPrefs.GetInt ("total_coins");
		
		total_coins += value;
		
		PlayerPrefs.SetInt ("total_coins", total_coins);

		// Scene 0 notifies the main camera and scene 1 notifies the "ingamegui" object. In any
		// other scene the coins are saved without a notification.
		switch (scene_no) {

			case 0:

				if (Camera.main != null) {
					
					Camera.main.SendMessage ("coins_increased");

				}else{

					print("Camera not found");
				}

			break;

			case 1:

			if (GameObject.FindGameObjectWithTag ("ingamegui") != null) {
				
				GameObject ingame_gui = GameObject.FindGameObjectWithTag ("ingamegui");
				
				ingame_gui.SendMessage ("coins_increased");
				
				
			}

			break;
		}
		
	}

	
	
	public void set_ads_playerprefs(){
		
		// Creating the key with 0 means a first run shows ads.
		if (!PlayerPrefs.HasKey ("ads_bought")) {
			PlayerPrefs.SetInt ("ads_bought", 0);
			
		}
		
	}
	
	
	public void check_should_show_ads ()
	{
		if (PlayerPrefs.GetInt ("ads_bought") == 1) {
			
			should_show_ads = false;
			
		} else {

			should_show_ads = true;

		}
	}
	
	
}
