using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the scripts do, on the example's level, then the rules that those rest on.
public class GameTests
{
	static void Run(float seconds)
	{
		// The end is fixed once from the current time, and the 0.001 s margin keeps float rounding
		// in the summed frame times from adding one frame past the span.
		for (float end = Time.time + seconds; Time.time < end - 0.001f; )
			Engine.Step(Level.Frame);
	}

	static void Fire(PlayerFire player, int shots)
	{
		// No frame is stepped between shots, yet the assertions after each call read the changed
		// round counts at once.
		for (int shot = 0; shot < shots; shot++)
			player.StartCoroutine(player.CameraJerk());
	}

	// Level 1 after its first frame, the player aiming where nothing stands.
	static Level Shooting()
	{
		Level level = Level.Build("level1");
		Engine.Step(Level.Frame);
		// Aiming at the walker serves as looking away from enemies, as the aim-wait test also uses
		// it, so the automatic fire adds no rounds beside the test's own shots.
		level.Aim(level.walker, level.walker);
		return level;
	}

	// Level 3 with the rocket launcher chosen, the body aiming at the crewman and the head at the tank behind him.
	static Level Rockets()
	{
		Level level = Level.Build("level3");
		Engine.Step(Level.Frame);
		level.Select(level.player.WEAPON_RL);
		level.Aim(level.crewman, level.tank);
		return level;
	}

	/// <summary>
	/// Draws without a texture, such as text labels, are skipped.
	/// </summary>
	static int Drawn(string texture) => Engine.drawn.Count(d => d.texture != null && d.texture.name == texture);

	[Theory]
	[InlineData("level1", 1, "8 / ∞", "30 / 90")]
	[InlineData("level3", 3, "30 / 90", "4 / 4")]
	[InlineData("level4", 3, "30 / 90", "6 / 6")]
	[InlineData("level5", 3, "30 / 90", "7 / 7")]
	[InlineData("level6", 0, null, null)]
	public void LevelsDrawTheirWeaponButtonsAndAClickSelectsTheWeapon(string name, int weapon, string firstLabel, string secondLabel)
	{
		Level level = Level.Build(name);
		Engine.Step(Level.Frame);
		// Weapon buttons are told apart from other textured draws by their texture names starting
		// with "tex".
		int buttons = Engine.drawn.Count(d => d.texture != null && d.texture.name.StartsWith("tex"));
		if (weapon == 0)
		{
			Assert.Equal(0, buttons);
			return;
		}
		Assert.Equal(4, buttons);
		// Each label is expected twice, matching the two halves the HUD draws in.
		Assert.Equal(2, Engine.drawn.Count(d => d.text == firstLabel));
		Assert.Equal(2, Engine.drawn.Count(d => d.text == secondLabel));
		level.Select(weapon);
		Engine.Step(Level.Frame);
		PlayerProperties guns = level.player.SPlayerProperties;
		Assert.Equal(weapon, level.player.SelWeapon);
		// The machine gun, weapon 2, is never selected by the data rows, so its model is always
		// expected hidden.
		Assert.Equal(new[] { weapon == 1, false, weapon == 3 }, new[] { guns.GunTT.active, guns.GunMachine.active, guns.RL.active });
	}

	[Fact]
	public void AimingAtAnEnemyFiresAfterFourTenthsOfASecondAndLookingAwayRestartsTheWait()
	{
		Level level = Level.Build("level3");
		GameObject soldier = level.soldiers[0];
		level.Aim(soldier, soldier);
		// Staying 0.3 s on the soldier is short of the 0.4 s wait, and the one frame looking away
		// restarts it.
		Run(0.3f);
		level.Aim(level.walker, level.walker);
		Engine.Step(Level.Frame);
		level.Aim(soldier, soldier);
		Run(0.3f);
		Assert.Equal(30, level.player.playerGunBurst);
		// 0.3 s plus 0.2 s on the soldier passes 0.4 s, so exactly one round leaves the magazine:
		// 30 becomes 29.
		Run(0.2f);
		Assert.Equal(29, level.player.playerGunBurst);
	}

	[Fact]
	public void MachineGunReloadsFromItsReserveAndLocksFiringOut()
	{
		Level level = Shooting();
		PlayerFire player = level.player;
		Fire(player, 30);
		// Thirty shots empty the 30-round magazine, and the reload moves 30 from the 90 reserve
		// (leaving 60) and sets the lockout end 4 s ahead, truncated to whole seconds.
		Assert.Equal(new[] { 30, 60, (int)Time.time + 4 }, new[] { player.playerGunBurst, player.countReload, player.timeReload });
		// During the lockout choosing the machine gun shows no gun, and aiming at an enemy fires nothing.
		player.changeWeapon();
		Assert.False(player.SPlayerProperties.GunMachine.active);
		level.Aim(level.soldiers[0], level.walker);
		// The test stops 0.05 s short of the lockout end, where the magazine must still be full,
		// and then goes 0.15 s past it.
		Run(player.timeReload - Time.time - 0.05f);
		Assert.Equal(30, player.playerGunBurst);
		Run(0.2f);
		Assert.True(player.playerGunBurst < 30);
		// Each reload takes 30 from the reserve; once it is empty the magazine stays empty.
		level.Aim(level.walker, level.walker);
		// The first pass starts from a reserve of 60, so it leaves 30 and the second leaves 0. The
		// 5 s run after each pass clears the 4 s lockout.
		foreach (int reserve in new[] { 30, 0 })
		{
			// Firing whatever is left empties the magazine, including any rounds the automatic
			// fire already used.
			Fire(player, player.playerGunBurst);
			Assert.Equal(new[] { 30, reserve }, new[] { player.playerGunBurst, player.countReload });
			Run(5);
		}
		Fire(player, 30);
		Assert.Equal(new[] { 0, 0 }, new[] { player.playerGunBurst, player.countReload });
	}

	[Fact]
	public void TTReloadsItsEightRoundsWhenEmpty()
	{
		Level level = Shooting();
		PlayerFire player = level.player;
		player.SelWeapon = player.WEAPON_TT;
		Fire(player, 7);
		Assert.Equal(1, player.DplayerGunBurst);
		// The eighth shot empties the 8-round magazine, which refills to 8 and plays the reload
		// clip.
		Fire(player, 1);
		Assert.Equal(8, player.DplayerGunBurst);
		Assert.True(player.SPlayerProperties.GunTT.animation.IsPlaying("TTReload"));
	}

	[Fact]
	public void RocketsLaunchWithForceUntilTheLevelsSupplyRunsOut()
	{
		Level level = Rockets();
		Run(7);
		// Four rockets, one a second; with none left the launcher neither fires nor counts on.
		Assert.Equal(0, level.player.counterRL);
		Assert.False(level.player.rlRocket.active);
		// The name filter keeps only spawned rockets, leaving out the player's own rlRocket
		// object, which must be inactive.
		GameObject[] rockets = GameObject.FindGameObjectsWithTag("rocket").Where(r => r.name == "rlRocket(Clone)").ToArray();
		Assert.NotEmpty(rockets);
		// The dot product with the player's forward measures speed along the firing line only.
		Assert.All(rockets, r => Assert.True(Vector3.Dot(r.rigidbody.velocity, level.player.transform.forward) > 90));
	}

	[Fact]
	public void TwoHitsKillEachKindOfSoldierWithItsDeathClip()
	{
		Level level = Level.Build("level3");
		Engine.Step(Level.Frame);
		// Each soldier counts its own hits: one hit on every one of them kills none.
		int before = gameGUI.currentscore;
		foreach (GameObject soldier in level.soldiers)
		{
			level.Aim(soldier, soldier);
			level.player.checkHit();
		}
		Assert.Equal(before, gameGUI.currentscore);
		foreach (GameObject soldier in level.soldiers)
		{
			petrolbehvoiur enemy = soldier.GetComponent<petrolbehvoiur>();
			int score = gameGUI.currentscore;
			level.Aim(soldier, soldier);
			level.player.checkHit();
			Assert.Equal(score + 1, gameGUI.currentscore);
			Assert.True(soldier.animation.IsPlaying(enemy.dyingonBackAnim.name) || soldier.animation.IsPlaying(enemy.dyingOnBeltAnim.name));
		}
		Run(4);
		// After 4 s every dead soldier must be gone from the scene.
		Assert.All(level.soldiers, s => Assert.Null(GameObject.Find(s.name)));
	}

	[Fact]
	public void ShotsAtThePickupTheTankAndWallsDoWhatTheirTagsSay()
	{
		Level level = Level.Build("level3");
		PlayerFire player = level.player;
		Run(1);
		// checkHit acts on what the head aims at: the pickup sets health to 999.9999 and hides
		// itself, and the tank spawns the metal effect.
		level.Aim(level.tank, level.health);
		player.checkHit();
		Assert.Equal(999.9999f, PlayerProperties.playerHealth);
		Assert.False(level.health.active);
		level.Aim(level.tank, level.tank);
		player.checkHit();
		Assert.NotNull(GameObject.Find("metalEffect(Clone)"));
		player.SelWeapon = player.WEAPON_RL;
		// Retagging the tank shows the tag, not the object, decides scoring, so a rocket hit on
		// "wall1" scores no tank.
		level.tank.tag = "wall1";
		player.checkHit();
		Assert.Equal(0, gameGUI.currentTankscore);
		level.tank.tag = "TankBody";
		player.checkHit();
		Assert.Equal(1, gameGUI.currentTankscore);
		// The tank must still exist 4.9 s after the scoring hit and be gone by 5.1 s.
		Run(4.9f);
		Assert.NotNull(GameObject.Find("Tank"));
		Run(0.2f);
		Assert.Null(GameObject.Find("Tank"));
	}

	[Fact]
	public void HudDrawsHealthAndCountersInBothHalvesWhileThePlayerLives()
	{
		Level level = Level.Build("level3");
		Engine.Step(Level.Frame);
		level.Aim(level.soldiers[0], level.soldiers[0]);
		// Two hits kill the first soldier, so the counter reads 1 against level 3's target of 5.
		level.player.checkHit();
		level.player.checkHit();
		Engine.Step(Level.Frame);
		Assert.Equal(new[] { 2, 2 }, new[] { Drawn("clockBG"), Drawn("clockFG") });
		// The second half is drawn 400 to the right of the first.
		Assert.Equal(new[] { 8f, 408f }, Engine.drawn.Where(d => d.text == "ENEMIES: 1/5").Select(d => d.rect.x));
		Assert.Equal(new[] { 8f, 408f }, Engine.drawn.Where(d => d.text == "TANKS    : 0/1").Select(d => d.rect.x));
		level.player.GameEndWrongly();
		Engine.Step(Level.Frame);
		Assert.Equal(new[] { 0, 0 }, new[] { Drawn("clockBG"), Drawn("clockFG") });
	}

	[Theory]
	[InlineData("level1")]
	[InlineData("level3")]
	public void PlayingALevelThroughCompletesItFourSecondsAfterTheTargetsAndUnlocksTheNext(string name)
	{
		Level level = Level.Build(name);
		gameGUI gui = level.gui;
		// The first frame's Start resets the scores and flags that the last level left.
		Engine.Step(Level.Frame);
		// Steps one frame at a time so the moment the targets are met is known to within a frame.
		while ((gameGUI.currentscore < gui.targetscore || gameGUI.currentTankscore < gui.Tanktargetscore) && !gameGUI.stopescene)
			level.Play(Time.time + Level.Frame, false);
		float met = Time.time;
		level.Play(met + 3.9f, false);
		Assert.False(gui.levelComplete.active);
		level.Play(met + 10, false);
		// The completion panel must appear between 4 s and 4.1 s after the targets were met.
		Assert.InRange(Time.time - met, 4, 4.1f);
		Assert.True(gui.levelComplete.active && gameGUI.stopescene && !gui.levelFailed.active);
		int next = Application.loadedLevel + 1;
		// The next level's lock key must hold that level's own index.
		Assert.Equal(next, PlayerPrefs.GetInt("LockedLevel" + next));
		Assert.Equal(1, PlayerPrefs.GetInt("ishyzpAds"));
		// The pref is set to 1 while the gui field of the same name is left false.
		Assert.False(gui.ishyzpAds);
	}

	[Theory]
	[InlineData("killed")]
	[InlineData("GameEndWrongly")]
	[InlineData("time")]
	public void LevelFailsWhenThePlayerDiesOrTheTimeRunsOut(string how)
	{
		Level level = Level.Build("level1");
		Engine.Step(Level.Frame);
		if (how == "GameEndWrongly")
			level.player.GameEndWrongly();
		if (how == "time")
			level.gui.timeDuration = 3;
		Assert.False(level.gui.levelFailed.active);
		// With nothing done, the level's soldiers need 12 s to kill the player; the other two
		// cases need only 1.2 s.
		Run(how == "killed" ? 12 : 1.2f);
		Assert.True(level.gui.levelFailed.active && gameGUI.stopescene && !level.gui.levelComplete.active);
	}

	[Fact]
	public void SoldiersInRangeTurnAttackAndFireInBurstsUntilTheyDie()
	{
		Level level = Level.Build("level1");
		Engine.Step(Level.Frame);
		Vector3 player = level.player.transform.position;
		// A dot product above 0.99 means each soldier faces the player to within about 8 degrees.
		Assert.All(level.soldiers, s => Assert.True(Vector3.Dot(s.transform.forward, (player - s.transform.position).normalized) > 0.99f));
		// Four soldiers took 0.8 each off the 1000 health on the first frame, with one blood draw
		// each.
		Assert.Equal(1000 - 4 * 0.8f, PlayerProperties.playerHealth, 3);
		Assert.Equal(4, Drawn("blood"));
		HashSet<GameObject> bullets = new HashSet<GameObject>();
		int firstSecond = 0;
		bool flash = false;
		for (int frame = 2; frame <= 150; frame++)
		{
			Engine.Step(Level.Frame);
			// The set keeps each bullet once however many frames it lives, and the name filter
			// leaves out the template.
			bullets.UnionWith(GameObject.FindGameObjectsWithTag("bullet").Where(b => b.name == "bullet(Clone)"));
			flash |= GameObject.Find("flame(Clone)") != null;
			if (frame == 30)
				firstSecond = bullets.Count;
		}
		// At most 5 a second, then 15 each and a pause.
		Assert.InRange(firstSecond, 4 * 4, 4 * 5);
		// Four soldiers times a 15-bullet burst gives 60.
		Assert.Equal(4 * 15, bullets.Count);
		Assert.True(flash);
		foreach (GameObject soldier in level.soldiers)
		{
			level.Aim(soldier, soldier);
			level.player.checkHit();
			level.player.checkHit();
		}
		Run(2);
		// No new bullets may appear once all four soldiers are dead, so the union still holds 60.
		Assert.Equal(4 * 15, bullets.Union(GameObject.FindGameObjectsWithTag("bullet").Where(b => b.name == "bullet(Clone)")).Count());
	}

	[Fact]
	public void ARocketFlyingIntoTheTankMarksItDestroyed()
	{
		Level level = Rockets();
		Run(0.9f);
		// Only the first rocket has left (4 becomes 3), and within 0.9 s it reaches the tank.
		Assert.Equal(3, level.player.counterRL);
		Assert.True(level.tank.GetComponent<Animator>().GetBool("Destroy"));
		Assert.Equal("finish", level.tank.tag);
	}

	[Fact]
	public void WalkerGoesToItsWaypointsInTurnPointingAtEach()
	{
		Level level = Level.Build("level1");
		walking_script walking = level.walker.GetComponent<walking_script>();
		List<string> route = new List<string>();
		for (int frame = 0; frame < 25 * 30; frame++)
		{
			Engine.Step(Level.Frame);
			// When neither pA nor pB is set, the walker counts as heading for C.
			string next = walking.pA ? "A" : walking.pB ? "B" : "C";
			// Only changes of target are recorded, so the route lists waypoints in the order
			// reached.
			if (route.Count == 0 || route[route.Count - 1] != next)
			{
				route.Add(next);
				Assert.True(frame == 0 || level.walker.animation.IsPlaying("pointing"));
			}
		}
		// A, B, C and then A again shows the route wraps to its start.
		Assert.Equal(new[] { "A", "B", "C", "A" }, route.Take(4));
	}

	[Fact]
	public void PlayerExtrasAmbientSoundsBreathingBuildingFireAudioAndLoad()
	{
		Level level = Level.Build("level1");
		PlayerFire player = level.player;
		Run(1.1f);
		Assert.Equal(new[] { true, false, false, false }, new[] { player.isPlayBirdsAudio, player.isPlayWindCrossingAudio, player.isPlayCrowAudio, player.isbreathe });
		// Clearing the birds flag lets the test see whether the script sets it again 10 s later.
		player.isPlayBirdsAudio = false;
		Run(9);
		Assert.Equal(new[] { false, true, false, true }, new[] { player.isPlayBirdsAudio, player.isPlayWindCrossingAudio, player.isPlayCrowAudio, player.isbreathe });
		Run(10);
		Assert.True(player.isPlayBirdsAudio && player.isPlayCrowAudio);

		level.Aim(level.health, level.health);
		player.checkHit();
		player.BuildingFire();
		// The fire must stand at the pickup's own position.
		Assert.Equal(level.health.transform.position, GameObject.Find("prefabBuildingFire(Clone)").transform.position);
		Assert.NotNull(GameObject.Find("prefabBuildingSmoke(Clone)"));

		AudioSource source = player.PlayAudioClip(player.enemyDie1, player.transform.position, 0.5f, 15);
		Assert.Equal(new object[] { player.enemyDie1, 0.5f, 15f }, new object[] { source.clip, source.volume, source.minDistance });
		Run(1.1f);
		// The temporary audio object must be removed within 1.1 s.
		Assert.Null(GameObject.Find("One shot audio"));

		player.StartCoroutine(player.Load());
		// Load must turn on the handheld activity indicator in its large style.
		Assert.True(Handheld.activityIndicatorOn);
		Assert.Equal(AndroidActivityIndicatorStyle.Large, Handheld.activityIndicatorStyle);
	}
}
