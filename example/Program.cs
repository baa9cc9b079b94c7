// The start: does the engine's part for one level. It builds the level's objects in code, as the
// level's scene would hold them, stands in for the player's touch joystick and plays the level frame
// by frame on the engine stand-in (stubs/UnityEngine).
// Run: dotnet run --project example -- levelN [seconds]
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level
{
	public const float Frame = 1 / 30f;
	// The weapon buttons' textures, by PlayerFire's weapon numbers.
	static readonly string[] buttons = { null, "texDifGun", "texSecGun", "texRL" };

	public PlayerFire player;
	public GameObject head;
	public gameGUI gui;
	public List<GameObject> soldiers = new List<GameObject>();
	public GameObject crewman, tank, health, walker;
	GameObject bullet, flame;

	public static void Main(string[] args)
	{
		Level level = Build(args.Length > 0 ? args[0] : "level3");
		level.Play(args.Length > 1 ? float.Parse(args[1]) : 30, true);
		Console.WriteLine(level.gui.levelComplete.active ? "level complete panel" : level.gui.levelFailed.active ? "level failed panel" : "no panel");
		string unlocked = "LockedLevel" + (Application.loadedLevel + 1);
		if (PlayerPrefs.GetInt(unlocked) != 0)
			Console.WriteLine(unlocked + " = " + PlayerPrefs.GetInt(unlocked));
	}

	public static Level Build(string levelName)
	{
		// PlayerFire and gameGUI read the screen size when they are created.
		Engine.SetScreen(800, 480);
		Engine.LoadLevel(levelName, int.Parse(levelName.Substring("level".Length)));
		Level level = new Level();
		level.Objects();
		return level;
	}

	void Objects()
	{
		bool rockets = Application.loadedLevel >= 3 && Application.loadedLevel <= 5;
		// Prefabs: enemy bullets stay out of every ray, as Unity's would on the Ignore Raycast layer.
		bullet = Make("bullet", "bullet", Vector3.zero, typeof(BoxCollider), typeof(Rigidbody));
		bullet.layer = 2;
		flame = new GameObject("flame");

		GameObject body = Make("Player", "Player", Vector3.zero, typeof(CharacterController), typeof(Camera), typeof(AudioSource),
			typeof(PlayerProperties), typeof(MouseLock), typeof(FirstPersonControl), typeof(RadarSystem), typeof(PlayerFire));
		head = Make("Head", "MainCamera", Vector3.zero, typeof(Camera), typeof(BoxCollider));
		PlayerProperties properties = body.GetComponent<PlayerProperties>();
		properties.GunTT = Gun("GunTT", "TTFire", 0.3f, "TTReload", 1);
		properties.GunMachine = Gun("GunMachine", "Fire", 0.1f, "Reload", 1.5f);
		properties.RL = new GameObject("RL");
		player = body.GetComponent<PlayerFire>();
		player.SPlayerProperties = properties;
		player.character = body.GetComponent<CharacterController>();
		player.fpcScript = body.GetComponent<FirstPersonControl>();
		player.radarScript = body.GetComponent<RadarSystem>();
		player.ismounslock = body.GetComponent<MouseLock>();
		player.rocket = Make("rocket", "rocket", Vector3.zero, typeof(BoxCollider), typeof(Rigidbody));
		player.rlRocket = Make("rlRocket", "rocket", Vector3.zero, typeof(BoxCollider), typeof(Rigidbody));
		player.guiSkin = new GUISkin { customStyles = Enumerable.Range(0, 6).Select(i => new GUIStyle()).ToArray() };
		// The effects, the muzzle flame and the joystick are plain objects; the sounds are clips of a second.
		foreach (string field in new[] { "prefebRLPartical", "gunFireFlame", "gunFireFlamePos", "dirtEffect", "metalEffect", "concreteEffect",
				"bloodEffect", "tankeffect", "prefabBuildingSmoke", "prefabBuildingFire", "JoystickBG", "JoystickGameObj", "touchPad" })
			typeof(PlayerFire).GetField(field).SetValue(player, new GameObject(field));
		foreach (string field in new[] { "FireSound", "TTFireSound", "RLFireSound", "ReloadSound", "metalSound", "enemyDie1", "enemyDie2" })
			typeof(PlayerFire).GetField(field).SetValue(player, Sound(field));

		gui = Make("GUI", "Untagged", Vector3.zero, typeof(AudioSource), typeof(gameGUI)).GetComponent<gameGUI>();
		gui.levelFailed = new GameObject("levelFailed");
		gui.levelComplete = new GameObject("levelComplete");
		gui.cameraUI = new GameObject("cameraUI");
		foreach (var field in typeof(gameGUI).GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
			field.SetValue(gui, new GUIStyle());

		// One soldier of each kind, within 30 units of the player, who stands at the origin facing +z.
		Soldier("StaticEnemyRifle", "StaticEnemyRifle", typeof(Riffle_moving_script), new Vector3(-13, 0, 7.5f), "MG_Die_on_back", "MG_Die_on_belt");
		Soldier("StaticEnemyGun", "StaticEnemyGun", typeof(moving_script), new Vector3(-7.5f, 0, 13), "Die_knocked_backward", "Daying_on_belt");
		Soldier("SniperLyingEnemy", "SniperLyingEnemy", typeof(sniper_moving_script), new Vector3(7.5f, 0, 13), "MFT_Daying_on_belt");
		Soldier("SniperEnemy", "SniperEnemy", null, new Vector3(13, 0, 7.5f), "MRG_Daying_on_belt");
		if (rockets)
		{
			// The crewman stands in front of the tank, off the line from the player to the tank's centre.
			tank = Make("Tank", "TankBody", new Vector3(0, 0, 28), typeof(BoxCollider), typeof(Animator), typeof(tankcollision));
			((BoxCollider)tank.collider).size = new Vector3(6, 3, 6);
			crewman = Soldier("Crewman", "StaticEnemyGun", typeof(moving_script), new Vector3(2, 0, 20), "Die_knocked_backward", "Daying_on_belt");
		}
		gui.targetscore = soldiers.Count;
		gui.Tanktargetscore = rockets ? 1 : 0;
		health = Make("Health", "Health", new Vector3(0, 0, -8), typeof(BoxCollider));

		walker = Make("Walker", "Untagged", new Vector3(20, 0, -20), typeof(Animation), typeof(walking_script));
		walking_script walking = walker.GetComponent<walking_script>();
		walking.model = walker.transform;
		walking.walkAnim = Clip(walker.animation, "walk", 1);
		walking.pointing = Clip(walker.animation, "pointing", 1);
		walking.pointa = Make("pointA", "Untagged", new Vector3(20, 0, -10));
		walking.pointb = Make("pointB", "Untagged", new Vector3(32, 0, -10));
		walking.pointc = Make("pointC", "Untagged", new Vector3(26, 0, -20));
	}

	static GameObject Make(string name, string tag, Vector3 position, params Type[] components)
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.position = position;
		foreach (Type component in components)
			made.AddComponent(component);
		return made;
	}

	static AnimationClip Clip(Animation animation, string name, float length)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		animation.AddClip(clip, name);
		return clip;
	}

	static AudioClip Sound(string name) => new AudioClip { name = name, length = 1 };

	static GameObject Gun(string name, string fire, float fireLength, string reload, float reloadLength)
	{
		GameObject gun = Make(name, "Untagged", Vector3.zero, typeof(Animation));
		Clip(gun.animation, fire, fireLength);
		Clip(gun.animation, reload, reloadLength);
		return gun;
	}

	GameObject Soldier(string name, string tag, Type mover, Vector3 position, params string[] deaths)
	{
		GameObject soldier = Make(name, tag, position, typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource), typeof(Animation), typeof(petrolbehvoiur));
		((BoxCollider)soldier.collider).size = new Vector3(1, 2, 1);
		if (mover != null)
			soldier.AddComponent(mover);
		petrolbehvoiur enemy = soldier.GetComponent<petrolbehvoiur>();
		enemy.model = enemy.gunPosition = enemy.bulletPosition = enemy.flamePos = soldier.transform;
		enemy.fireSittingAnim = Clip(soldier.animation, "Fire_sitting", 1);
		enemy.dyingonBackAnim = Clip(soldier.animation, deaths[0], 1);
		enemy.dyingOnBeltAnim = Clip(soldier.animation, deaths[deaths.Length - 1], 1);
		enemy.bullet = bullet.transform;
		enemy.flame = flame;
		enemy.bloodTexture = new Texture2D(Screen.width, Screen.height) { name = "blood" };
		enemy.playerHit1 = Sound("playerHit1");
		soldiers.Add(soldier);
		return soldier;
	}

	// The joystick's part: turns the body and the head, which stands where the body stands.
	public void Aim(GameObject bodyAt, GameObject headAt)
	{
		head.transform.position = player.transform.position;
		player.transform.LookAt(bodyAt.transform.position);
		head.transform.LookAt(headAt.transform.position);
	}

	// Clicks the weapon's button where the game drew it in the last frame, if it did.
	public void Select(int weapon)
	{
		foreach (Drawing drawing in Engine.drawn)
			if (drawing.texture != null && drawing.texture.name == buttons[weapon])
			{
				Engine.Click(new Vector2(drawing.rect.x + drawing.rect.width / 2, drawing.rect.y + drawing.rect.height / 2));
				return;
			}
	}

	static bool Dead(GameObject soldier) => !soldier.collider.enabled;

	// The texts drawn in the left half of the screen.
	static string Hud() => string.Join(" | ", Engine.drawn.Where(d => d.text != null && d.rect.x < Screen.width / 2).Select(d => d.text));

	// Each soldier in turn with the machine gun. The first shot's head looks at the Health pickup; on
	// levels 1 and 2 the TT kills the second soldier; with a tank, a rocket goes at it first.
	public void Play(float seconds, bool log)
	{
		var plan = new List<(GameObject body, GameObject head, int weapon, Func<bool> done)>();
		plan.Add((soldiers[0], health, player.WEAPON_GUN, () => !health.active));
		if (tank == null)
			plan.Add((soldiers[1], soldiers[1], player.WEAPON_TT, () => Dead(soldiers[1])));
		else
			plan.Add((crewman, tank, player.WEAPON_RL, () => gameGUI.currentTankscore > 0));
		foreach (GameObject soldier in soldiers)
			plan.Add((soldier, soldier, player.WEAPON_GUN, () => Dead(soldier)));
		int step = 0;
		for (float nextLog = 0; Time.time < seconds && !gameGUI.stopescene; )
		{
			while (step < plan.Count && plan[step].done())
				step++;
			if (step < plan.Count)
			{
				Aim(plan[step].body, plan[step].head);
				if (player.SelWeapon != plan[step].weapon)
					Select(plan[step].weapon);
			}
			Engine.Step(Frame);
			if (log && Time.time >= nextLog)
			{
				Console.WriteLine($"{Time.time,5:F1} s  health {PlayerProperties.playerHealth,6:F1}  {Hud()}");
				nextLog++;
			}
		}
	}
}
