/*
 * Pins down the numeric rules behind the jobs through the same Scene helpers: what changes with
 * the level, how rockets and armour are budgeted from PlayerPrefs, how damage is gated in time,
 * and how helicopters are counted and placed. Values are set through PlayerPrefs followed by
 * Reload, or by calling game methods directly, and read back from the objects found in the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// The rules and branches that the jobs rest on.
public class RuleTests
{
	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	[InlineData(6, 4)]
	[InlineData(10, 6)]
	public void Wave_size_follows_the_level(int level, int size)
	{
		// Six seconds after the tap the first wave is in, sized by level.
		Play(level, "tap", "wait 6");
		Assert.Equal(size, Count("enemy_soldier"));
	}

	[Fact]
	public void Level_0_is_played_as_level_1()
	{
		string shown = Play(0, "tap", "wait 6");
		Assert.Contains("                      1\n\n", shown);
		Assert.Equal(1, GameManager.level_no);
		Assert.Equal(2, Count("enemy_soldier"));
		// Level 0 takes the level 1 helicopter count as well.
		Assert.Equal(Find<LevelManager>().number_of_helis[1], Find<enemy_spawner>().number_of_total_heli);
	}

	[Fact]
	public void Rocket_budget_is_helicopters_plus_one_plus_saved_and_bought_missiles()
	{
		Play(5);
		PlayerPrefs.SetInt("saved_missiles", 3);
		PlayerPrefs.SetInt("MissilesCount", 4);
		Reload();
		// For level 5: number_of_helis[5] + 1, plus 3 saved and 4 bought missiles.
		Assert.Equal(Find<LevelManager>().number_of_helis[5] + 1 + 3 + 4, UI.rocket_remaining);
		Assert.Equal(UI.rocket_remaining.ToString(), UI.missileText.text);
	}

	[Fact]
	public void Check_for_rockets_keeps_the_missiles_left_up_to_saved_and_bought()
	{
		Play(1);
		PlayerPrefs.SetInt("saved_missiles", 3);
		PlayerPrefs.SetInt("MissilesCount", 5);
		UI.rocket_remaining = 10;
		UI.check_for_rockets();
		// 10 left is capped at saved plus bought, 3 + 5 = 8, and stored as MissilesCount.
		Assert.Equal(8, PlayerPrefs.GetInt("MissilesCount"));
		UI.rocket_remaining = 4;
		UI.check_for_rockets();
		// Now the cap is 3 + 8 = 11, so 4 left stays 4.
		Assert.Equal(4, PlayerPrefs.GetInt("MissilesCount"));
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(6, 3)]
	[InlineData(10, 4)]
	public void Enemy_bullet_damage_follows_the_level(int level, float damage)
	{
		Play(level, "tap", "wait 8");
		Assert.True(Sometime(10, () => Object.FindObjectsOfType<enemy_bullet_mover>().Any()));
		enemy_bullet_mover bullet = Object.FindObjectOfType<enemy_bullet_mover>();
		Engine.Frame();
		Assert.Equal(damage, bullet.damage);
	}

	[Fact]
	public void Armour_gives_a_head_start_for_one_game_and_uses_three_shield_charges()
	{
		Play(1, "tap");
		player_damage_controller player = Find<player_damage_controller>();
		// Without armour prefs set after Play, the player starts at overall_damage -100.
		Assert.Equal(-100, player.overall_damage);
		player.make_damage(60);
		// 60 damage only brings that to -40, so health still shows 100.
		Assert.Equal("100", UI.health.text);
		// Playing with armour marks armour_selected -1, so the next game starts at 0.
		Assert.Equal(-1, PlayerPrefs.GetInt("armour_selected"));
		Reload();
		Assert.Equal(0, Find<player_damage_controller>().overall_damage);
		PlayerPrefs.SetInt("armour_selected", 2);
		PlayerPrefs.SetInt("shield_2", 5);
		Reload();
		// Armour 2 gives a 140-point head start and takes 3 of its 5 shield_2 charges, leaving 2.
		Assert.Equal(-140, Find<player_damage_controller>().overall_damage);
		Assert.Equal(2, PlayerPrefs.GetInt("shield_2"));
		PlayerPrefs.SetInt("armour_selected", 2);
		Reload();
		// Chosen again with only 2 charges, shield_2 ends at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("shield_2"));
	}

	[Fact]
	public void Small_hits_wait_out_the_healing_pause_and_big_hits_always_land()
	{
		Play(1, "tap");
		// armour_selected -1 starts the reloaded game with no head start, so damage shows on
		// health at once.
		PlayerPrefs.SetInt("armour_selected", -1);
		Reload();
		Then("tap");
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.SendMessage("make_damage", 2f);
		player.SendMessage("make_damage", 2f);
		// The second 2-point hit falls inside the pause and is dropped.
		Assert.Equal("98", UI.health.text);
		player.SendMessage("make_damage", 12f);
		// A 12-point hit lands even inside the pause.
		Assert.Equal("86", UI.health.text);
		Then("wait 1.1");
		player.SendMessage("make_damage", 2f);
		// 1.1 s after the 12-point hit a small hit is still dropped; 1.2 s after, it lands.
		Assert.Equal("86", UI.health.text);
		Then("wait 0.1");
		player.SendMessage("make_damage", 2f);
		Assert.Equal("84", UI.health.text);
	}

	[Fact]
	public void A_rocket_hit_blasts_the_soldiers_within_15()
	{
		Play(1, "tap");
		GameObject soldier = Find<enemy_spawner>().enemy_soldier_prefab;
		GameObject hit = Object.Instantiate(soldier, new Vector3(0, -6, 300), Quaternion.identity);
		GameObject near = Object.Instantiate(soldier, new Vector3(0, -6, 310), Quaternion.identity);
		GameObject far = Object.Instantiate(soldier, new Vector3(0, -6, 330), Quaternion.identity);
		Then("wait 0.1");
		// The rocket is projectile_prefabs[1], placed at the first soldier and aimed there.
		GameObject rocket = Object.Instantiate(Find<WeaponController>().projectile_prefabs[1], hit.transform.position, Quaternion.identity);
		rocket.GetComponent<player_bullet_mover>().target = hit.transform.position;
		Then("wait 0.1");
		// Soldiers at z 300 and 310 lie within 15 of the hit and die; the one at 330 is 30 away
		// and keeps its collider.
		Assert.Equal(2, SceneController.soldier_killed);
		Assert.True(far.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void A_level_gets_all_its_helicopters_even_when_two_were_still_flying()
	{
		Play(10, "tap", "wait 75");
		// At level 10, 75 s in, two helicopters fly.
		Assert.Equal(2, Count("Enemy"));
		Then("AirStrikeBtn", "MediPackBtn", "wait 20");
		// 20 s after the strike one more helicopter has come in.
		Assert.Equal(1, Count("Enemy"));
	}

	[Fact]
	public void A_new_helicopter_comes_on_the_side_away_from_the_one_flying_and_two_flying_keep_their_sides()
	{
		Play(10, "tap", "wait 66");
		// At 66 s exactly one helicopter has value 0; explode brings it down.
		heli_controller left = Object.FindObjectsOfType<heli_controller>().Single(h => h.value == 0);
		left.SendMessage("explode");
		Then("wait 5");
		heli_controller made = Object.FindObjectsOfType<heli_controller>().Single(h => h.transform.position.x < Player.position.x);
		// The new helicopter, on the player's left, gets value 0 and localScale.x 1.
		Assert.Equal(new[] { 0f, 1f }, new float[] { made.value, made.transform.localScale.x });
		Play(10);
		PlayerPrefs.SetInt("armour_selected", 20);
		Reload();
		Then("tap", "wait 91");
		// With two flying at 91 s, their values are 0 and 1, one each.
		Assert.Equal(new[] { 0, 1 }, Object.FindObjectsOfType<heli_controller>().Select(h => h.value).OrderBy(v => v));
	}
}
