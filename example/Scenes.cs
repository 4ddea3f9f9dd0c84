/*
 * Register fills Host.Scenes with builder delegates whose list position is the build index, and
 * Host.Load later calls one of them. Every builder creates objects through Make, whose GameObject
 * constructor adds them to Host.objects, then attaches components and sets their fields. Effect,
 * enemy and drop templates are built the same way and then taken out of the scene by Host.Prefab.
 * Game builds all four gameplay scenes, which differ only in whether there is a win screen and
 * which mission its Next button loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The scenes a designer lays out in the editor, built in code in build order: the objects the
/// scripts find by name, the scripts where their code implies, and their inspector values.
/// Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Clearing first keeps a second call from appending duplicates; the order of the Adds is
		// the index that Application.LoadLevel(int) and loadedLevel use.
		Host.Scenes.Clear();
		Host.Scenes.Add(("Menu", Menu));
		// Only Game1 is survival; each campaign scene gets a function that picks, from that
		// scene's own player_controller, the method its Next mission button calls, and Campaign2
		// gets none, so it has no such button.
		Host.Scenes.Add(("Game1", () => Game(true, null)));
		Host.Scenes.Add(("Campaign", () => Game(false, pc => pc.Load2Mission)));
		Host.Scenes.Add(("Campaign1", () => Game(false, pc => pc.Load3Mission)));
		Host.Scenes.Add(("Campaign2", () => Game(false, null)));
		Host.Scenes.Add(("WeaponTest", WeaponTestScene));
	}

	static void Menu()
	{
		GameObject canvas = Make("Canvas", null);
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<menu_scaleRescale>();
		GameObject menu = Make("Menu", canvas), settings = Make("Settings", canvas);
		foreach (string name in new[] { "New Game", "Campaign", "Options", "Exit" })
			Label(name, menu, 1).gameObject.AddComponent<Button>().gameObject.AddComponent<menu_buttons>();
		// The settings' texts start transparent: they fade in when Options opens them.
		foreach (string name in new[] { "Back", "Language", "Music", "Sound", "Difficulty", "Graphics Level" })
			Label(name, settings, 0).gameObject.AddComponent<Button>().gameObject.AddComponent<menu_buttons>();
	}

	static void Game(bool survival, Func<player_controller, Action> nextMission)
	{
		GameObject player = Make("Player", null);
		player.tag = "Player";
		// Radius 1 is the sphere Host tests against other colliders to send OnTriggerEnter.
		player.AddComponent<Collider>().radius = 1;
		player.AddComponent<AudioSource>();
		player_controller pc = player.AddComponent<player_controller>();
		pc.survival = survival;
		pc.time = 1200;
		pc.DieSnd = Clip("die", 2);

		GameObject cam = Make("FirstPersonCharacter", player);
		cam.AddComponent<BlurOptimized>().enabled = false;
		GameObject[] hits = { Effect("Blood"), Effect("Sparks"), Effect("Dust") };
		GameObject explosion = Effect("Explosion");
		explosion.AddComponent<object_explosion>();
		// Each Weapon call appends a child to cam, so the camera's children run rifle, pistol,
		// launcher, knife in that order.
		player_weapon rifle = Weapon("Rifle", cam, hits), pistol = Weapon("Pistol", cam, hits);
		player_weapon launcher = Weapon("Launcher", cam, new[] { explosion }), knife = Weapon("Knife", cam, hits);
		rifle.IsAutomatic = true;
		rifle.ShootsReloadTime = 0.1f;
		pistol.Damage = 25;
		pistol.MaxClipAmmo = 12;
		pistol.MaxAmmo = 48;
		launcher.Explosive = true;
		launcher.Damage = 30;
		launcher.MaxClipAmmo = 1;
		launcher.MaxAmmo = 10;
		launcher.ShootsReloadTime = 1;
		knife.UnlimitedAmmo = true;
		knife.Damage = 40;
		knife.DistanceOfAttack = 2;
		knife.ShootsReloadTime = 0.5f;
		// The rifle is held from the start; c+w opens AllWeapons 0, 1 and 3, the three others.
		pc.AllWeapons = new List<GameObject> { pistol.gameObject, launcher.gameObject, rifle.gameObject, knife.gameObject };
		pc.OpenedWeapons = new List<GameObject> { rifle.gameObject };
		// Child 0 is the rifle, so starting at 1 leaves it the only active weapon; this depends on
		// the Weapon calls above keeping the rifle first.
		for (int i = 1; i < cam.transform.childCount; i++)
			cam.transform.GetChild(i).gameObject.SetActive(false);

		GameObject gui = Make("GUI", null);
		gui.AddComponent<Canvas>();
		pc._healthImage = Make("HealthBar", gui).AddComponent<Image>();
		Label("AmmoText", gui, 1);
		Label("ScoreText", gui, 1);
		Label("FinishText", gui, 0, "");
		Make("DeathScreen", gui).AddComponent<Image>().color = new Color(0, 0, 0, 0);
		// Host.Click ignores a button that is not interactable, so these two do nothing while this
		// flag stays false.
		Button("TryAgainText", gui, "Try again", pc.TryAgain).interactable = false;
		Button("QuitText", gui, "Quit to menu", pc.QuitToMenu).interactable = false;
		Make("SoundHeart", gui).AddComponent<AudioSource>().clip = Clip("heartbeat", 1);
		if (!survival)
		{
			GameObject win = Make("WinScreen", gui);
			win.AddComponent<Image>().color = new Color(0, 0, 0, 0);
			Label("FinishMissionsText", win, 0, "All missions complete");
			Label("CongratsText", win, 0, "Congratulations!");
			Make("WinPanel", win).AddComponent<Image>().enabled = false;
			Button("QuitWinText", win, "Quit to menu", pc.LoadOutro).interactable = false;
			if (nextMission != null)
				Button("NextMissionText", win, "Next mission", nextMission(pc));
		}

		GameObject pause = Make("MENUCanvas", null);
		pause.AddComponent<Canvas>().enabled = false;
		Label("PauseText", pause, 1, "Pause");
		Button("Resume", pause, "Resume", pc.ResumeGame);
		// An empty string stays empty, since Label falls back to the upper-cased name only for
		// null.
		Button("sound", pause, "", pc.SwitchSound).gameObject.AddComponent<ShowMusicSound>();
		Button("music", pause, "", pc.SwitchMusic).gameObject.AddComponent<ShowMusicSound>();
		sceneLoader loader = Label("ToMenu", pause, 1, "Menu").gameObject.AddComponent<sceneLoader>();
		loader.gameObject.AddComponent<Button>().onClick.AddListener(() => loader.Load("Menu"));
		QuitScript quit = Label("Quit", pause, 1, "Quit").gameObject.AddComponent<QuitScript>();
		quit.gameObject.AddComponent<Button>().onClick.AddListener(quit.Execute);
		Make("Music", null).AddComponent<AudioSource>().clip = Clip("music", 600);

		GameObject lastAudio = Effect("DeathSound");
		lastAudio.AddComponent<AudioSource>();
		// The drop templates are built at the origin and then removed from the scene; every enemy
		// shares this one array, whose third slot is null.
		GameObject[] drops = { Pickup("Pistol", 0, 0), Pickup("health", 0, 0), null };
		foreach (GameObject template in new[] { drops[0], drops[1] })
			Host.Prefab(template);
		// Both spawners stand 20 units along z from the origin.
		game_spawner spawner = Make("Spawner", null, 0, 20).AddComponent<game_spawner>();
		spawner.gameObject.AddComponent<Renderer>();
		spawner.Enemies = new[] { Enemy("Zombie", 100, false, drops, lastAudio) };
		BossSpawning bosses = Make("BossSpawner", null, 0, 20).AddComponent<BossSpawning>();
		bosses.firstBoss = Enemy("MonsterSpider", 300, true, drops, lastAudio);
		bosses.secondBoss = Enemy("QueenSpider", 600, true, drops, lastAudio);
		pc.BossSpawner = bosses.gameObject;

		// These live pickups, unlike the templates above, stay in the scene at x = 5 and x = -5.
		Pickup("Pistol", 5, 0);
		Pickup("health", -5, 0);
	}

	static void WeaponTestScene()
	{
		GameObject model = Make("WeaponModel", null);
		model.AddComponent<Animation>();
		Make("WeaponTest", null).AddComponent<WeaponTest>().animationGO = model;
	}

	static player_weapon Weapon(string name, GameObject cam, GameObject[] hitEffects)
	{
		GameObject o = Make(name, cam);
		o.AddComponent<Animation>();
		o.AddComponent<AudioSource>();
		Make("Effect", o).AddComponent<ParticleSystem>();
		player_weapon weapon = o.AddComponent<player_weapon>();
		// Sounds are listed in the order shot, reload, select, empty.
		weapon.Sounds = new[] { Clip("shot", 0.2f), Clip("reload", 0.5f), Clip("select", 0.3f), Clip("empty", 0.1f) };
		weapon.EffectsDamage = hitEffects;
		return weapon;
	}

	static GameObject Enemy(string name, int health, bool boss, GameObject[] drops, GameObject lastAudio)
	{
		GameObject o = Make(name, null);
		o.tag = "Enemy";
		o.AddComponent<NavMeshAgent>();
		o.AddComponent<AudioSource>();
		o.AddComponent<CapsuleCollider>();
		Make("Model", o).AddComponent<Animator>();
		object_enemy enemy = o.AddComponent<object_enemy>();
		enemy.Health = health;
		enemy.Boss = boss;
		enemy.reward = boss ? 100 : 10;
		enemy.Drops = drops;
		enemy.DeathSnds = new[] { Clip("death1", 1), Clip("death2", 1) };
		enemy.AttackSnd = Clip("attack", 0.5f);
		enemy.LastAudio = lastAudio;
		enemy.Effects = new ParticleSystem[0];
		// Host.Prefab takes the enemy and its Model child out of the scene, leaving only the
		// template that the spawners hold.
		Host.Prefab(o);
		return o;
	}

	static GameObject Pickup(string type, float x, float z)
	{
		// The type is both the name prefix and WeaponType: Pickup("health", ...) makes an object
		// named healthPickup.
		GameObject o = Make(type + "Pickup", null, x, z);
		o.AddComponent<object_weapon>().WeaponType = type;
		o.AddComponent<AudioSource>().clip = Clip("pickup", 0.5f);
		o.AddComponent<Light>();
		o.AddComponent<ParticleSystem>();
		o.AddComponent<Collider>();
		Make("Model", o);
		return o;
	}

	/// <summary>A template that removes itself after its time: hit effects, explosions, death sounds.</summary>
	static GameObject Effect(string name)
	{
		GameObject o = Make(name, null);
		o.AddComponent<ParticleSystem>();
		o.AddComponent<game_timerDestructor>();
		Host.Prefab(o);
		return o;
	}

	static Button Button(string name, GameObject parent, string text, Action click)
	{
		// Buttons reuse Label at full opacity, so their text gets the same defaults.
		Button button = Label(name, parent, 1, text).gameObject.AddComponent<Button>();
		button.onClick.AddListener(click);
		return button;
	}

	static Text Label(string name, GameObject parent, float alpha, string shown = null)
	{
		Text text = Make(name, parent).AddComponent<Text>();
		// Without shown text the label upper-cases its name, so New Game reads NEW GAME.
		text.text = shown ?? name.ToUpper();
		text.color = new Color(1, 1, 1, alpha);
		return text;
	}

	static GameObject Make(string name, GameObject parent, float x = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		// The parent is set before localPosition, so x and z are offsets from the parent; the
		// parent setter keeps the world position, which the next line then overwrites.
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.localPosition = new Vector3(x, 0, z);
		return o;
	}

	static AudioClip Clip(string name, float length)
	{
		// In the stub, length is how long AudioSource.isPlaying stays true after Play, so music
		// plays 600 seconds and a shot 0.2.
		return new AudioClip { name = name, length = length };
	}
}
