/*
 * Drives the level scene through the Scene helpers: Play starts a level and runs commands, Then
 * runs more and returns only their new output, and Sometime steps frames until a condition holds
 * or its seconds run out. Each test checks the game's state through objects it finds in the scene,
 * static counters, PlayerPrefs and Time, not through return values. Tests that need particular
 * PlayerPrefs set them after Play and then call Reload, which starts the scene again but keeps
 * what PlayerPrefs hold.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// One test a job of ../shared/jobs.md, through the scene as the start builds it.
public class JobTests
{
	[Fact]
	public void Briefing_shows_the_mission_over_a_paused_game_and_a_tap_starts_play()
	{
		string shown = Play(3, "wait 1");
		Assert.Contains("                      3\n\nEnemies are advancing...", shown);
		// With timeScale at 0 the wait runs frames but no game time, so Time.time is still 0 after
		// wait 1.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, Time.time);
		// At level 3 every patch of the first environment is active.
		Assert.True(Find<game_starter>().mission_1_Patches.All(p => p.activeSelf));
		Then("tap", "wait 1");
		Assert.Equal(1, Time.timeScale);
		// After the tap game time runs again, so the same wait now carries Time.time past 1.
		Assert.True(Time.time > 1);
	}

	[Fact]
	public void Briefing_above_level_15_has_the_second_environment_and_start_the_game_starts_play()
	{
		string shown = Play(20, "start_the_game");
		// Level 20 shows 5 as its briefing number, not 20.
		Assert.Contains("                      5\n\n", shown);
		game_starter briefing = Find<game_starter>();
		Assert.True(briefing.mission_2_Patches.All(p => p.activeSelf));
		Assert.DoesNotContain(briefing.mission_1_Patches, p => p.activeSelf);
		Assert.True(briefing.Direction_light_2.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// start_the_game both hides the briefing panel and sets timeScale back to 1, with no tap.
		Assert.False(UI.startGamePanel.activeSelf);
	}

	[Fact]
	public void Ride_moves_the_player_at_Speed_and_lays_the_path_on_ahead()
	{
		Play(1, "tap", "wait 30");
		// Ending between 599 and 602 after 30 s of play bounds the speed to about 20 units a
		// second.
		Assert.InRange(Player.position.z, 599, 602);
		// The farthest Tiles object plus 50 is taken as the end of the laid path, which must reach
		// more than 300 past the player.
		float pathEnd = GameObject.FindGameObjectsWithTag("Tiles").Max(t => t.transform.position.z) + 50;
		Assert.True(pathEnd > Player.position.z + 300);
	}

	[Fact]
	public void Soldiers_come_in_waves_run_toward_the_player_shoot_and_go_once_passed()
	{
		Play(1, "tap", "wait 5.5");
		GameObject[] wave = GameObject.FindGameObjectsWithTag("enemy_soldier");
		// At level 1 a wave is two soldiers, as RuleTests also checks.
		Assert.Equal(2, wave.Length);
		float[] spawned = wave.Select(s => s.transform.position.z).ToArray();
		Then("wait 3");
		// Three seconds later a second wave of two has joined the first.
		Assert.Equal(4, Count("enemy_soldier"));
		for (int i = 0; i < wave.Length; i++)
			Assert.InRange(spawned[i] - wave[i].transform.position.z, 8.5f, 9.5f);
		Assert.True(Sometime(10, () => Object.FindObjectsOfType<enemy_bullet_mover>().Length > 0));
		// One loop a soldier: no shot once the player is well past where it stands.
		var shots = new System.Collections.Generic.HashSet<enemy_bullet_mover>();
		// Where(shots.Add) passes each bullet only on the first frame it is seen, so its distance
		// behind the player is judged at launch; any bullet starting more than 30 behind fails the
		// test.
		Assert.False(Sometime(15, () => Object.FindObjectsOfType<enemy_bullet_mover>().Where(shots.Add).Any(b => Player.position.z - b.transform.position.z > 30)));
		// The overloaded == makes a destroyed soldier compare equal to null even though the test
		// still holds its reference.
		Assert.All(wave, s => Assert.True(s == null));
	}

	[Fact]
	public void Trains_roll_toward_the_player_and_helicopters_fly_in_keep_pace_and_fire()
	{
		Play(1, "tap", "wait 30.5");
		Transform train = Find<train_movetowords>().transform;
		float start = train.position.z;
		Then("wait 5");
		// 50 units in 5 s: the train moves at 10 units a second.
		Assert.InRange(start - train.position.z, 49.9f, 50.1f);
		Then("wait 14");
		// At 30.5 + 5 + 14 = 49.5 s after the tap exactly one object tagged Enemy is in the scene.
		Assert.Equal(1, Count("Enemy"));
		// A bullet above y 5 is counted as helicopter fire here.
		Assert.True(Sometime(20, () => Find<heli_controller>().is_move && Object.FindObjectsOfType<enemy_bullet_mover>().Any(b => b.transform.position.y > 5)));
	}

	[Fact]
	public void Enemy_fire_takes_the_health_down_until_the_player_dies_and_the_failed_panel_shows_one_tip()
	{
		Play(10, "tap");
		// At level 10 each enemy bullet does 4 damage (see RuleTests); the test allows 90 s for
		// the first hit and 60 more for death.
		Assert.True(Sometime(90, () => int.Parse(UI.health.text) < 100));
		Assert.True(Sometime(60, () => UI.levelFailed.activeSelf));
		Assert.Equal("0", UI.health.text);
		Assert.Equal(0, Time.timeScale);
		// Exactly one of the tip messages is active.
		Assert.Single(UI.helperTextMsgs, m => m.activeSelf);
	}

	[Fact]
	public void Firing_kills_soldiers_and_rockets_fire_while_missiles_last()
	{
		Play(10, "tap", "wait 9", "aim enemy_soldier", "firePressed");
		// Aiming at a soldier and pressing fire must give a kill within 5 s.
		Assert.True(Sometime(5, () => SceneController.soldier_killed > 0));
		Then("fireStop", "WeaponChange");
		WeaponController weapons = Find<WeaponController>();
		Assert.Equal(1, weapons.CurrentWeapon);
		Assert.True(weapons.weapon_models[1].activeSelf && !weapons.weapon_models[0].activeSelf);
		// After switching to weapon 1, level 10 shows 4 rockets.
		Assert.Equal(4, UI.rocket_remaining);
		Then("aim enemy_soldier", "firePressed", "wait 1.5");
		// Holding fire for 1.5 s spends two rockets, and missileText follows rocket_remaining.
		Assert.Equal(2, UI.rocket_remaining);
		Assert.Equal("2", UI.missileText.text);
		Then("wait 8");
		Assert.Equal(0, UI.rocket_remaining);
		// Once the rockets run out no Damage object is left in the scene.
		Assert.Empty(Object.FindObjectsOfType<Damage>());
	}

	[Fact]
	public void Held_fire_brings_a_helicopter_down_with_the_26th_hit()
	{
		Play(1, "tap", "wait 48", "firePressed");
		// Re-aims each second while fire stays held, for at most 8 s, and stops as soon as a
		// helicopter falls.
		for (int i = 0; i < 8 && SceneController.heli_destroyed == 0; i++)
			Then("aim Enemy", "wait 1");
		Assert.Equal(1, SceneController.heli_destroyed);
		// Each hit prints damage_amount: 4, so 26 matches mean 26 × 4 = 104 damage landed.
		Assert.Equal(26, System.Text.RegularExpressions.Regex.Matches(Printed, "damage_amount: 4").Count);
	}

	[Fact]
	public void Air_strike_kills_all_enemies_once_and_an_empty_inventory_asks_for_the_store()
	{
		Play(10, "tap", "wait 45");
		// AliveSoldiers counts only soldiers whose collider is still enabled.
		int soldiers = AliveSoldiers();
		Assert.True(soldiers > 0 && Count("Enemy") == 1);
		Then("AirStrikeBtn");
		// The strike kills every living soldier and the helicopter at once.
		Assert.Equal(soldiers, SceneController.soldier_killed);
		Assert.Equal(1, SceneController.heli_destroyed);
		Assert.Equal("0", UI.air_strike.text);
		Then("wait 5.5");
		// 5.5 s later a new wave has brought six living soldiers, the level 10 wave size.
		Assert.Equal(6, AliveSoldiers());
		Reload();
		// The count stays 0 after Reload, since the used strike was taken from PlayerPrefs.
		Assert.Equal("0", UI.air_strike.text);
		Then("tap", "AirStrikeBtn");
		// With no strikes left, AirStrikeBtn opens InventryEmpty and pauses the game.
		Assert.True(UI.InventryEmpty.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Then("yesPressed");
		Assert.True(UI.StoreUIPanel.activeSelf && !UI.InventryEmpty.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Then("noPressed");
		// noPressed leaves the store and sets timeScale back to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Medic_pack_heals_to_100_once_then_the_inventory_is_empty()
	{
		Play(1, "tap");
		// 130 damage leaves 70 health because the armour's head start (overall_damage -100, see
		// RuleTests) takes the first 100.
		GameObject.FindGameObjectWithTag("Player").SendMessage("make_damage", 130f);
		Assert.Equal("70", UI.health.text);
		Then("MediPackBtn");
		Assert.Equal("100", UI.health.text);
		Assert.Equal("0", UI.medi_pack.text);
		// The medic pack is spent from the MedicPackCount pref.
		Assert.Equal(0, PlayerPrefs.GetInt("MedicPackCount"));
		Then("MediPackBtn");
		Assert.True(UI.InventryEmpty.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Level_won_at_the_flag_pays_coins_unlocks_the_next_level_and_keeps_the_missiles()
	{
		Play(1, "tap", "wait 45");
		PlayerPrefs.SetInt("MissilesCount", 5);
		Then("AirStrikeBtn");
		// The strike that clears level 1's one helicopter raises the flag.
		Assert.True(Find<enemy_spawner>().flag_active);
		float z = Player.position.z;
		Then("wait 1");
		// In the second after the flag the player moves 9.5 to 10.5, about half the riding speed
		// checked earlier.
		Assert.InRange(Player.position.z - z, 9.5f, 10.5f);
		Assert.True(Sometime(15, () => UI.levelCompletionPanle.activeSelf));
		// Coins are 2 per soldier plus 10; for 7 soldiers that is 24.
		int soldiers = SceneController.soldier_killed, coins = soldiers * 2 + 10;
		Assert.Equal(new[] { soldiers.ToString(), "1", coins.ToString() }, UI.levelCompletionText.Select(t => t.text));
		Assert.Equal(coins, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
		// MissilesCount falls from the 5 set before the strike to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("MissilesCount"));
	}

	[Fact]
	public void Pause_stops_time_with_click_analytics_and_ad_and_resume_undoes_it()
	{
		string said = Play(1, "tap", "wait 1", "PauseGame");
		Assert.Equal(0, Time.timeScale);
		Assert.True(UI.puaseGamePanel.activeSelf);
		Assert.Contains("button click sound", said);
		Assert.Contains("analytics screen: Puase Pressed", said);
		Assert.Contains("ad: HeyzApp", said);
		float paused = Time.time;
		Then("wait 2");
		// Game time stands while paused even though frames run.
		Assert.Equal(paused, Time.time);
		Then("ResumeGame", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(UI.puaseGamePanel.activeSelf);
		Assert.True(Time.time > paused + 0.9f);
	}

	[Fact]
	public void Next_level_reloads_the_scene_with_its_briefing_fresh_counts_and_an_ad()
	{
		WinLevel1();
		// Then returns only the text printed from NextButtonPressed on.
		string shown = Then("NextButtonPressed");
		Assert.Contains("ad: interstitial", shown);
		Assert.Contains("                      2\n\n", shown);
		Assert.Equal(2, GameManager.level_no);
		// The kill counters start again at 0 on the new level.
		Assert.Equal(0, SceneController.soldier_killed);
		Assert.Equal(0, SceneController.heli_destroyed);
		Assert.Equal(0, Time.timeScale);
		Assert.False(UI.levelCompletionPanle.activeSelf);
	}

	[Fact]
	public void Purchases_stop_ads_and_add_each_coin_pack()
	{
		// No tap: the purchase callbacks are called directly on the briefing scene.
		Play(1);
		purchase_succeeded billing = Find<purchase_succeeded>();
		billing.ads_purchased_CB();
		Assert.False(purchase_succeeded.should_show_ads);
		Assert.Equal(1, PlayerPrefs.GetInt("ads_bought"));
		Assert.Contains("ad: banner hidden", Printed);
		billing.coins1PurchaseSuccessCb();
		billing.coins2PurchaseSuccessCb();
		billing.coins3PurchaseSuccessCb();
		billing.coins4PurchaseSuccessCb();
		// The four coin packs together add the sum of store.deals_prices to total_coins.
		Assert.Equal(store.deals_prices.Sum(), PlayerPrefs.GetInt("total_coins"));
		Reload();
		// The ads_bought pref keeps ads off after Reload.
		Assert.False(purchase_succeeded.should_show_ads);
	}

	[Fact]
	public void Store_refresh_reloads_the_item_counts_and_the_missiles()
	{
		Play(1, "tap");
		PlayerPrefs.SetInt("AirStrikeCount", 3);
		PlayerPrefs.SetInt("MedicPackCount", 2);
		PlayerPrefs.SetInt("MissilesCount", 7);
		Then("refresh_values");
		// refresh_values reads AirStrikeCount, MedicPackCount and MissilesCount into the three
		// labels and sets rocket_remaining from MissilesCount.
		Assert.Equal(new[] { "3", "2", "7" }, new[] { UI.air_strike.text, UI.medi_pack.text, UI.missileText.text });
		Assert.Equal(7, UI.rocket_remaining);
		Then("AirStrikeBtn");
		// The strike then spends from the refreshed 3, leaving 2.
		Assert.Equal("2", UI.air_strike.text);
	}
}
