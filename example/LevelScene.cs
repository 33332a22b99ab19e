// The level scene (scene 1) as the Unity scene holds it, built in code: the objects with the tags and names that the
// scripts look up, their scripts and inspector values, and the prefabs they spawn. Art is a blank placeholder.
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
	/// <summary>
	/// Runs inside Engine.Load. Load only collects each component added here, and after Build
	/// returns it calls Awake, in the order the components were added, on those still in the scene.
	/// So every field set below is already in place by Awake, and no prefab's own scripts ever
	/// wake.
	/// </summary>
	public static void Build()
	{
		// Prefabs, out of the scene.
		GameObject blood = Prefab(Make("blood")), explosion = Prefab(Make("explosion"));
		// The enemy bullet has no explosion, so its Active only removes it.
		GameObject enemyBullet = Projectile<Projectile>("enemy_bullet", "Untagged", null);
		enemyBullet.AddComponent<enemy_bullet_mover>();
		// The enemy rocket uses the same mover as the bullet, told apart by is_rocket and a damage
		// of 15, and it shows the explosion when Active.
		GameObject enemyRocket = Projectile<Projectile>("enemy_rocket", "Untagged", explosion);
		enemy_bullet_mover rocketMover = enemyRocket.AddComponent<enemy_bullet_mover>();
		rocketMover.is_rocket = true;
		rocketMover.damage = 15;
		// This soldier stands alone at the origin for the spawner. The train below gets its own
		// copy as a child.
		GameObject soldier = Soldier(null, enemyBullet, blood, explosion);
		GameObject train = Make("train");
		train.AddComponent<train_movetowords>();
		// Because this soldier is parented to the train, MakePrefab's recursion takes it out with
		// the train, so each train cloned from the prefab carries its own soldier.
		Soldier(train.transform, enemyBullet, blood, explosion);
		GameObject heli = Make("heli", "Enemy");
		Box(heli, 10, 4, 10);
		heli_controller heliScript = heli.AddComponent<heli_controller>();
		heliScript.air_strike_explosion = explosion;
		// The weapon is a child of the helicopter, so when the helicopter is cloned, Engine.Remap
		// points the clone's weapon and bullet_pos at the clone's own child. The bullet and rocket
		// prefabs lie outside the helicopter and stay shared.
		heliScript.weapon = Make("weapon", "Untagged", heli.transform, new Vector3(0, -2, 2));
		enemy_weapon_controller heliGun = heliScript.weapon.AddComponent<enemy_weapon_controller>();
		heliGun.min_distance = 150;
		heliGun.has_rocket = true;
		heliGun.bullet_prefab = enemyBullet;
		heliGun.rocket_prefab = enemyRocket;
		heliGun.bullet_pos = heliScript.weapon.transform;
		GameObject flag = Make("flag");
		Box(flag, 20, 10, 2);
		flag.AddComponent<FlagCollider>();
		GameObject jet = Make("jet");
		jet.AddComponent<jet_controller>();
		// The player's bullet is a plain Projectile, so its Damage stays 0. Only the rocket below
		// is a Damage script, and it carries 100.
		GameObject bullet = Projectile<Projectile>("bullet", "Bullet", explosion);
		bullet.AddComponent<player_bullet_mover>();
		GameObject rocket = Projectile<Damage>("rocket", "Bullet", explosion);
		rocket.AddComponent<player_bullet_mover>();
		rocket.GetComponent<Damage>().Damage = 100;
		// These nine leave the scene here, each together with its children, such as the
		// helicopter's weapon and the soldiers' fire and blood points.
		foreach (GameObject prefab in new[] { enemyBullet, enemyRocket, soldier, train, heli, flag, jet, bullet, rocket })
			Prefab(prefab);

		// The scene, in an order that lets each Awake find what it needs.
		Make("GAv3").AddComponent<GoogleAnalyticsV4>();
		GameObject admob = Make("Admob", "Admob");
		admob.AddComponent<GoogleMobileAdsImplement>();
		admob.AddComponent<purchase_succeeded>();
		Make("SoundController").AddComponent<SoundController>();

		// The HUD's labels and panels are loose objects with no parent. UIController reaches them
		// only through these fields, and Program.Status reads the same fields.
		UIController ui = Make("HUD").AddComponent<UIController>();
		ui.health = Label("health");
		ui.missileText = Label("missileText");
		ui.air_strike = Label("air_strike");
		ui.medi_pack = Label("medi_pack");
		ui.armourText = Label("armourText");
		ui.startGamePanel = Make("startGamePanel");
		ui.puaseGamePanel = Make("puaseGamePanel");
		ui.InventryEmpty = Make("InventryEmpty");
		ui.StoreUIPanel = Make("StoreUIPanel");
		ui.levelCompletionPanle = Make("levelCompletionPanle");
		ui.levelFailed = Make("levelFailed");
		ui.levelCompletionText = new[] { Label("soldiers"), Label("helicopters"), Label("coins") };
		// The rocket button starts inactive, as do the helper tips and store images below.
		ui.fireButtons = new[] { Make("gun fire button"), Make("rocket fire button", "Untagged", null, Vector3.zero, false) };
		// Several makes three inactive objects, named "helper tip 1" to "helper tip 3".
		ui.helperTextMsgs = Several("helper tip", 3);
		ui.helperStoreImages = Several("helper store image", 3);
		ui.uiGameControllerRef = new GameObject[0];
		ui.armour = Make("armour");
		ui.armourbtn = Make("armourbtn");

		// The store holds the air strike's jet prefab. A jet made from it sends every soldier and
		// helicopter its death message in Start.
		Make("StoreItems").AddComponent<store_item_controller>().jet = jet;
		// Other scripts find these managers by their tags; for example, SceneController.heliKilled
		// looks up the spawner by the tag enemy_spawner.
		Make("LevelManager", "level_manager").AddComponent<LevelManager>();
		enemy_spawner spawner = Make("EnemySpawner", "enemy_spawner").AddComponent<enemy_spawner>();
		spawner.enemy_soldier_prefab = soldier;
		spawner.train_prefab = train;
		spawner.heli_prefab = heli;
		spawner.flag_prefab = flag;
		Make("SceneController", "SceneController").AddComponent<SceneController>();

		PathGenerator path = Make("PathGenerator", "PathGenerator").AddComponent<PathGenerator>();
		// Five tiles lie end to end along +z at the default tile_length of 100, so tile i sits at
		// z = 100·i. Each box is as long as tile_length, so the path first runs from z −50 to 450,
		// and 450 is the end that Status measures "path ahead" against.
		path.tiles = new GameObject[5];
		for (int i = 0; i < path.tiles.Length; i++)
		{
			path.tiles[i] = Make("tile " + i, "Tiles", null, new Vector3(0, -1, i * path.tile_length));
			Box(path.tiles[i], 40, 2, path.tile_length);
			// Each tile records i, its slot in path.tiles, which is the same index
			// SetPathAccordingly works with.
			path.tiles[i].AddComponent<TileIndex>().thisTileIndex = i;
		}

		GameObject player = Make("Player", "Player");
		// The player's box runs 60 along z, reaching 30 ahead of its centre and 30 behind.
		Box(player, 6, 6, 60);
		player.AddComponent<PlayerMover>();
		player.AddComponent<player_damage_controller>().damage_shower_texture = Make("damage_shower").AddComponent<GUITexture>();
		// The camera rides 2 above the player. Its MainCamera tag is how Camera.main, used by
		// WeaponController and Aim, finds it.
		GameObject view = Make("Main Camera", "MainCamera", player.transform, new Vector3(0, 2, 0));
		view.AddComponent<Camera>();
		view.AddComponent<GameManager>();
		WeaponController weapons = player.AddComponent<WeaponController>();
		// In all three arrays, index 0 is the gun and 1 the rocket launcher, matching
		// CurrentWeapon; the launcher model starts inactive. At 30 frames a second, a rate of 0.1
		// lets the gun fire about every third frame, and the rocket fires once a second.
		weapons.weapon_models = new[] { Make("gun", "Untagged", view.transform, new Vector3(0, -0.3f, 1)), Make("rocket_launcher", "Untagged", view.transform, new Vector3(0, -0.3f, 1), false) };
		weapons.projectile_prefabs = new[] { bullet, rocket };
		weapons.fire_rates = new[] { 0.1f, 1f };
		ui.weaponController = weapons;

		game_starter briefing = Make("Briefing").AddComponent<game_starter>();
		briefing.skin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle() } };
		briefing.touch_to_start = new GUIStyle();
		briefing.statement_bg = new Texture2D();
		briefing.sky_1 = new Material();
		briefing.sky_2 = new Material();
		briefing.mission_1_Patches = Several("mission 1 patch", 3);
		briefing.mission_2_Patches = Several("mission 2 patch", 3);
		// Both lights start inactive, as do the mission patches above.
		briefing.Direction_light_1 = Make("Directional Light 1", "Untagged", null, Vector3.zero, false);
		briefing.Direction_light_2 = Make("Directional Light 2", "Untagged", null, Vector3.zero, false);
	}

	/// <summary>
	/// Every object in the scene goes through here, and its tag, parent, local position and active
	/// state are set before any component is added. With no parent the object sits at the root, so
	/// its local position is also its world position.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", Transform parent = null, Vector3 position = default(Vector3), bool active = true)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.SetParent(parent);
		go.transform.localPosition = position;
		go.SetActive(active);
		return go;
	}

	static GameObject Prefab(GameObject go)
	{
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// size is the full extent, and Engine.Physics halves it for overlap tests; for example, a
	/// soldier's 2×3×2 box reaches 1.5 above and below its centre.
	/// </summary>
	static void Box(GameObject go, float x, float y, float z)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
	}

	static Text Label(string name)
	{
		return Make(name).AddComponent<Text>();
	}

	/// <summary>
	/// Names count from 1, so "mission 1 patch" gives "mission 1 patch 1" to "mission 1 patch 3".
	/// Each object is inactive and has no parent.
	/// </summary>
	static GameObject[] Several(string name, int count)
	{
		GameObject[] all = new GameObject[count];
		for (int i = 0; i < count; i++)
			all[i] = Make(name + " " + (i + 1), "Untagged", null, Vector3.zero, false);
		return all;
	}

	// A projectile whose hit ("Active") shows the explosion; the player's rocket carries Damage.
	static GameObject Projectile<T>(string name, string tag, GameObject explosion) where T : Projectile, new()
	{
		// T is either Projectile or Damage. A null explosion means Active only removes the
		// projectile.
		GameObject go = Make(name, tag);
		Box(go, 0.3f, 0.3f, 0.3f);
		go.AddComponent<T>().explosion = explosion;
		return go;
	}

	static GameObject Soldier(Transform train, GameObject bullet, GameObject blood, GameObject explosion)
	{
		// On a train the soldier stands 3 above the train's origin; a soldier on its own sits at
		// the origin.
		GameObject go = Make("soldier", "enemy_soldier", train, train == null ? Vector3.zero : new Vector3(0, 3, 0));
		Box(go, 2, 3, 2);
		enemy_controller soldier = go.AddComponent<enemy_controller>();
		// This is true only for the soldier built as the train's child.
		soldier.is_train_prefeb = train != null;
		soldier.anim_animator = go.AddComponent<Animator>();
		soldier.anim = go.AddComponent<Animation>();
		soldier.bullet_prefab = bullet;
		soldier.blood_prefab = blood;
		soldier.air_strike_explosion = explosion;
		// The fire and blood points are children, so after Engine.Remap each cloned soldier's
		// fields point at its own points.
		soldier.bullet_fire_pos = Make("fire point", "Untagged", go.transform, new Vector3(0, 1, 1)).transform;
		soldier.blood_ins_pos = Make("blood point", "Untagged", go.transform, new Vector3(0, 1, 0)).transform;
		return go;
	}
}
