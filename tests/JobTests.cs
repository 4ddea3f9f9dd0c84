/*
 * Drives the example game through scripted input lines and checks what each scene shows and stores
 * afterwards. The constructor resets the shared static state before every test, and the helpers
 * load scenes by name, feed input lines to Program.Run, and find objects by name. Each test loads
 * a scene, plays a sequence of lines, and asserts on component fields, on-screen text and
 * PlayerPrefs. The "*N" lines are the waits that give timers, fades and reloads time to finish
 * before an assertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of shared/JOBS.md, played in the example's scenes with the input it types.</summary>
public class JobTests
{
	/// <summary>
	/// Restores the globals a test may leave changed, such as a paused timeScale of 0, a muted
	/// listener or a set quit flag, so that tests do not depend on their order.
	/// </summary>
	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Host.quit = false;
		Scenes.Register();
	}

	/// <summary>
	/// Resolves the scene name to its index in Host.Scenes, then plays one empty line, the same
	/// step the tests use after a scene-changing click.
	/// </summary>
	static void Load(string scene)
	{
		Host.Load(Host.Scenes.FindIndex(s => s.name == scene));
		Play("");
	}

	static void Play(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	/// <summary>Single shots, each followed by time enough for the cooldown or a reload.</summary>
	static void Shots(int count)
	{
		for (int i = 0; i < count; i++)
			Play("mouse0", "*30");
	}

	/// <summary>
	/// The cap of 1000 rounds turns a condition that is never reached into a failed assertion
	/// instead of an endless loop.
	/// </summary>
	static void ShootUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
			Play("mouse0", "*25");
		Assert.True(done());
	}

	static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	static string Shown(string name) { return Get<Text>(name).text; }
	/// <summary>
	/// Counts every live object with the name, so clones spawned from one prefab are all included.
	/// </summary>
	static int Count(string name) { return Host.objects.Count(o => o.name == name); }
	static player_controller Player { get { return Get<player_controller>("Player"); } }

	[Fact]
	public void Options_fades_to_the_settings_and_Back_returns()
	{
		Load("Menu");
		Play("click Options", "*30");
		Assert.Null(GameObject.Find("New Game"));
		Assert.True(Get<Text>("Back").color.a > 0.9f);
		Play("click Back", "*30");
		Assert.Null(GameObject.Find("Back"));
		Assert.True(Get<Text>("Options").color.a > 0.9f);
	}

	[Fact]
	public void Settings_switch_music_and_sound()
	{
		Load("Menu");
		Play("click Options", "click Music", "click Sound");
		Assert.Equal("MUSIC: OFF", Shown("Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal("SOUND: OFF", Shown("Sound"));
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void Difficulty_comes_round_and_graphics_turn_back_at_both_ends()
	{
		Load("Menu");
		Play("click Options");
		// The first click already shows IMPOSSIBLE, so four clicks wrap round to HARD; each label
		// is checked against the multiplier stored under ZombiesModifier.
		foreach (var (label, modifier) in new[] { ("IMPOSSIBLE", 3.5f), ("EASY", 1f), ("NORMAL", 1.3f), ("HARD", 2f) })
		{
			Play("click Difficulty");
			Assert.Equal("DIFFICULTY: " + label, Shown("Difficulty"));
			Assert.Equal(modifier, PlayerPrefs.GetFloat("ZombiesModifier"));
		}
		// The level climbs to ULTRA, turns back down to LOW and then rises again, which checks the
		// reversal at both ends.
		foreach (string label in new[] { "MEDIUM", "HIGH", "ULTRA", "HIGH", "MEDIUM", "LOW", "MEDIUM" })
		{
			Play("click Graphics Level");
			Assert.Equal("GRAPHICS LEVEL: " + label, Shown("Graphics Level"));
		}
	}

	[Fact]
	public void New_Game_and_Campaign_load_their_scenes_and_Exit_quits()
	{
		Load("Menu");
		Play("click New Game");
		Assert.Equal(1, Application.loadedLevel);
		Load("Menu");
		Play("click Campaign");
		Assert.Equal(2, Application.loadedLevel);
		Load("Menu");
		Play("click Exit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void Pointer_highlights_a_menu_button_until_it_leaves()
	{
		Load("Menu");
		Play("point Exit");
		Assert.Equal(0.5f, Get<Text>("Exit").color.g);
		Play("point New Game");
		Assert.Equal(1f, Get<Text>("Exit").color.g);
	}

	[Fact]
	public void Pause_stops_the_game_and_its_menu_switches_music_and_sound_resumes_and_leaves()
	{
		Load("Menu");
		Play("click New Game", "", "p");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<Canvas>("MENUCanvas").enabled);
		Assert.False(Get<Canvas>("GUI").enabled);
		Assert.True(Get<BlurOptimized>("FirstPersonCharacter").enabled);
		Play("click music", "click sound");
		Assert.Equal("MUSIC: OFF", Shown("music"));
		Assert.False(Get<AudioSource>("Music").isPlaying);
		Assert.Equal("SOUND: OFF", Shown("sound"));
		Play("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<Canvas>("MENUCanvas").enabled);
		Play("click ToMenu");
		Assert.Equal(0, Application.loadedLevel);
		Load("Game1");
		Play("click Quit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void Shooting_damages_the_enemy_in_front_counts_ammo_and_reloads()
	{
		Load("Menu");
		// A full-health enemy drops to 85, so one rifle hit does 15 damage; the shot also spends
		// one round of the 30-round clip.
		Play("click New Game", "*520", "mouse0");
		Assert.Equal(85, Get<object_enemy>("Zombie(Clone)").Health);
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Assert.Equal("Ammo: 29/120", Shown("AmmoText"));
		// The reload refills the single spent round from the reserve, 120 down to 119.
		Play("r", "*30");
		Assert.Equal("Ammo: 30/119", Shown("AmmoText"));
	}

	[Fact]
	public void Reload_fills_the_clip_from_the_reserve_or_with_what_is_left_then_clicks_empty()
	{
		Load("Game1");
		// 25 shots leave 5 in the clip, and the reload moves 25 rounds from the 120 reserve,
		// giving 30/95.
		Shots(25);
		Play("r", "*30");
		Assert.Equal("Ammo: 30/95", Shown("AmmoText"));
		// The 100 shots spend 100 of the 125 remaining rounds, leaving 25 split as 20 in the clip
		// and 5 in reserve; the next reload can only add those 5, giving 25/0.
		Shots(100);
		Assert.Equal("Ammo: 20/5", Shown("AmmoText"));
		Play("r", "*30");
		Assert.Equal("Ammo: 25/0", Shown("AmmoText"));
		// Emptying the clip with no reserve makes a further shot play the "empty" clip instead of
		// firing.
		Shots(25);
		Play("mouse0");
		Assert.Equal("empty", Get<AudioSource>("Rifle").clip.name);
	}

	[Fact]
	public void Wheel_switches_weapons_round_both_ways_but_not_while_one_is_drawn()
	{
		Load("Game1");
		Play("c w", "wheel+");
		Assert.Null(GameObject.Find("Rifle"));
		Assert.Equal("draw", Get<Animation>("Pistol").playing);
		Assert.Equal("select", Get<AudioSource>("Pistol").clip.name);
		// A second wheel step during the draw is ignored, so the pistol stays out.
		Play("wheel+");
		Assert.NotNull(GameObject.Find("Pistol"));
		Play("*30", "wheel-", "*30", "wheel-", "*2");
		Assert.NotNull(GameObject.Find("Knife"));
		// The knife leaves the ammo text empty.
		Assert.Equal("", Shown("AmmoText"));
		Play("*30", "wheel+");
		Assert.NotNull(GameObject.Find("Rifle"));
	}

	[Fact]
	public void Enemy_walks_up_attacks_and_dies_counted_once_then_goes()
	{
		Load("Menu");
		// After 800 steps the enemy has reached the player and dealt 30 damage.
		Play("click New Game", "*800");
		Assert.Equal(70, Player.Health);
		GameObject first = GameObject.Find("Zombie(Clone)");
		Play("mouse0 *40");
		Assert.True(first.GetComponent<object_enemy>()._dead);
		Assert.Equal(1, PlayerPrefs.GetInt("ZombiesKilled"));
		Assert.Equal(10, PlayerPrefs.GetInt("Score"));
		Assert.NotNull(GameObject.Find("DeathSound(Clone)"));
		// The dead body stays for the first 200 steps and is removed within 60 more, and the kill
		// counter is still 1, so a dead enemy is not counted twice.
		Play("*200");
		Assert.Contains(first, Host.objects);
		Play("*60");
		Assert.DoesNotContain(first, Host.objects);
		Assert.Equal(1, PlayerPrefs.GetInt("ZombiesKilled"));
	}

	[Fact]
	public void Spawner_sends_enemies_on_a_timer_scaled_by_difficulty()
	{
		Load("Menu");
		Play("click New Game", "*490");
		Assert.Equal(0, Count("Zombie(Clone)"));
		Play("*20");
		Assert.Equal(1, Count("Zombie(Clone)"));
		Play("*260");
		Assert.Equal(2, Count("Zombie(Clone)"));
	}

	[Fact]
	public void Spawner_on_HARD_spawns_past_40_and_stops_at_its_cap()
	{
		Load("Menu");
		Play("click New Game", "");
		// Starting the count at 79 lets one more spawn reach the cap of 80, after which 600
		// further steps add no more.
		PlayerPrefs.SetInt("Zombies", 79);
		Play("*510");
		Assert.Equal(1, Count("Zombie(Clone)"));
		Assert.Equal(80, Get<game_spawner>("Spawner").MaxZombies);
		Play("*600");
		Assert.Equal(1, Count("Zombie(Clone)"));
	}

	[Fact]
	public void Pickups_give_a_new_weapon_and_heal()
	{
		Load("Game1");
		// Health is first cut to 25 so that the heal pickup at the other side has room to act; it
		// leaves 35, a gain of 10.
		Play("c h", "move 5 0");
		Assert.Contains("Pistol", Player.OpenedWeapons.Select(w => w.name));
		Play("*30");
		Assert.Null(GameObject.Find("PistolPickup"));
		Play("move -10 0");
		Assert.Equal(35, Player.Health);
	}

	[Fact]
	public void Ammo_pickup_for_an_owned_weapon_is_held_at_MaxAmmo()
	{
		Load("Game1");
		Play("c w", "wheel+", "*30");
		Shots(4);
		Play("r", "*30");
		// Four pistol shots and a reload leave 12/44, that is 48 rounds in all; the ammo pickup
		// brings the reserve back to 48 and no higher.
		Assert.Equal("Ammo: 12/44", Shown("AmmoText"));
		Play("move 5 0");
		Assert.Equal("Ammo: 12/48", Shown("AmmoText"));
	}

	[Fact]
	public void Launcher_explosion_damages_everything_in_its_radius()
	{
		Load("Menu");
		Play("click New Game", "c w", "wheel+", "*30", "wheel+", "*700");
		float health = Player.Health;
		Play("mouse0", "");
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// The blast takes the zombie down to 20 health and also costs the player 50, since the
		// player stands inside the radius.
		Assert.Equal(20, Get<object_enemy>("Zombie(Clone)").Health);
		Assert.Equal(health - 50, Player.Health);
	}

	[Fact]
	public void Health_bar_heartbeat_and_the_death_screen_with_its_buttons()
	{
		Load("Game1");
		Play("c h");
		// Fill amount follows health on a 0 to 100 scale: 25 health fills 0.25.
		Assert.Equal(0.25f, Get<Image>("HealthBar").fillAmount);
		Assert.True(Get<AudioSource>("SoundHeart").isPlaying);
		Play("c", "c h", "*20");
		Assert.Equal("You died!\n\nYour Score: 0", Shown("FinishText"));
		List<GameObject> scene = Host.objects;
		Play("click TryAgainText");
		// Try Again must build a fresh object list, so the same-reference check proves the scene
		// was reloaded and not just reset.
		Assert.NotSame(scene, Host.objects);
		Assert.Equal(1, Application.loadedLevel);
		Play("", "c h", "c", "c h", "click QuitText");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Damage_and_healing_are_ignored_while_paused()
	{
		Load("Menu");
		Play("click New Game", "*730", "p");
		float health = Player.Health;
		// Health below 100 proves the enemy had already hit the player before the pause; 400
		// paused steps and a walk over the heal pickup then leave it unchanged.
		Play("*400", "move -5 0");
		Assert.True(health < 100);
		Assert.Equal(health, Player.Health);
	}

	[Fact]
	public void Campaign_missions_lead_to_the_win_screen_and_the_next_mission()
	{
		Load("Menu");
		Play("click Campaign", "c g", "c w", "wheel-", "*1500");
		Assert.Equal("Survive for 29 seconds", Shown("ScoreText"));
		// 1500 paused steps must not move the mission timer, so it reads the same 29 seconds after
		// Resume.
		Play("p", "*1500", "click Resume");
		Assert.Equal("Survive for 29 seconds", Shown("ScoreText"));
		Play("*1500");
		Assert.Equal(1, Player.missions);
		Play("*50");
		Assert.Equal("Mission Complete", Shown("ScoreText"));
		Play("*50");
		Assert.Equal(1, Count("MonsterSpider(Clone)"));
		// Each mission goal is reached by firing, with the mission counter moving from 2 to 3 and
		// then to the win flag.
		ShootUntil(() => Player.missions == 2);
		Play("*100");
		Assert.Equal("Kill 65 enemies\n0/65", Shown("ScoreText"));
		ShootUntil(() => Player.missions == 3);
		ShootUntil(() => Player.win);
		Play("*30", "click NextMissionText");
		Assert.Equal("Campaign1", Host.Scenes[Application.loadedLevel].name);
	}

	[Fact]
	public void Survival_shows_the_score_and_the_campaign_its_mission()
	{
		Load("Game1");
		Assert.Equal("Score: 0", Shown("ScoreText"));
		Load("Campaign");
		Assert.Equal("Survive for 59 seconds", Shown("ScoreText"));
	}

	[Fact]
	public void Cheats_take_health_give_health_and_add_the_weapons()
	{
		Load("Game1");
		Play("c h");
		Assert.Equal(25, Player.Health);
		Play("c g");
		Assert.Equal(999999, Player.Health);
		Play("c w");
		Assert.Equal(new[] { "Rifle", "Pistol", "Launcher", "Knife" }, Player.OpenedWeapons.Select(w => w.name));
	}

	[Fact]
	public void Effects_remove_themselves_after_their_time()
	{
		Load("Menu");
		// The blood effect is still there 70 steps after the shot and gone 10 steps later.
		Play("click New Game", "*520", "mouse0", "*70");
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Play("*10");
		Assert.Null(GameObject.Find("Blood(Clone)"));
	}

	[Fact]
	public void Weapon_test_scene_fires_reloads_and_draws()
	{
		Load("WeaponTest");
		Animation shown = Get<Animation>("WeaponModel");
		Assert.Equal("Draw", shown.playing);
		Play("*30", "mouse0");
		Assert.Equal("Fire", shown.playing);
		// Firing right after the reload's 60 steps starts no animation, while 50 more steps allow
		// Fire again; the "1" key replays Draw.
		Play("r", "*60", "mouse0");
		Assert.Null(shown.playing);
		Play("*50", "mouse0");
		Assert.Equal("Fire", shown.playing);
		Play("1");
		Assert.Equal("Draw", shown.playing);
	}
}
