// The console start: it does the Unity engine's part that the engine stand-in (stubs/) leaves to
// it. It builds the scene of each build index in code, with the fields a designer would set in the
// inspector, and plays it with the commands typed on standard input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Printed as the usage whenever a command is unknown or its numbers are missing or unreadable.
	/// </summary>
	const string Commands = "commands: tap X Y | hold X Y S | back | aim NAME | wait S | show | quit";

	/// <summary>
	/// Input ends at the end of the stream, at a line that trims to quit, or once Application.Quit
	/// has set Engine.quit; quit never reaches Command, whose default case would only print the
	/// usage.
	/// </summary>
	public static void Main(string[] args)
	{
		Start(Array.IndexOf(args, "--editor") >= 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") Command(line);
	}

	/// <summary>Starts the game afresh at the menu, as the Windows editor or as an Android phone.</summary>
	public static void Start(bool editor)
	{
		// Engine.LoadLevel builds the menu at once, unlike Application.LoadLevel, which waits for
		// the end of a frame.
		Engine.Start(editor ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android, Build);
		Engine.LoadLevel(1);
	}

	/// <summary>One typed command. Positions are screen pixels from the top left, times are seconds.</summary>
	public static void Command(string line)
	{
		// Runs of spaces count as one, and a blank line gives no words, which the empty case
		// ignores.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.Length == 0 ? "" : words[0]) {
			case "": break;
			// Only tap sets the click that GUI buttons test, and only for one frame; hold presses
			// in every frame but never clicks a button.
			case "tap": Engine.Frame(Point(words), true, false); break;
			// hold 1187 570 2 presses for Math.Round(2 / 0.05) = 40 frames; a missing word throws
			// IndexOutOfRangeException, and the usage is printed.
			case "hold": Frames(Number(words[3]), Point(words)); break;
			case "back": Engine.Frame(null, false, true); break;
			case "wait": Frames(Number(words[1]), null); break;
			case "aim": Aim(words[1]); break;
			case "show":
				foreach (string drawn in Engine.drawn) Console.WriteLine(drawn);
				if (Camera.main != null) Console.WriteLine("fov " + Camera.main.fieldOfView.ToString(CultureInfo.InvariantCulture));
				break;
			default: Console.WriteLine(Commands); break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine(Commands);
		}
	}

	/// <summary>
	/// Invariant culture, so 0.5 reads as a half whatever the machine's locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static Vector2 Point(string[] words) { return new Vector2(Number(words[1]), Number(words[2])); }

	static void Frames(float seconds, Vector2? press)
	{
		// Frames are counted, not timed: wait 1.8 runs 36 frames, a time under half a Step runs
		// none, and a quit stops the loop early.
		for (int i = 0; i < Math.Round(seconds / Engine.Step) && !Engine.quit; i++) Engine.Frame(press, false, false);
	}

	static void Aim(string name)
	{
		// Find sees only active scene objects, and the menu has no main camera, so aiming there
		// only prints the message.
		GameObject target = GameObject.Find(name);
		if (target == null || Camera.main == null) {
			Console.WriteLine("nothing to aim at: " + name);
			return;
		}
		Transform eye = Camera.main.transform;
		eye.rotation = Quaternion.LookRotation(target.transform.position - eye.position);
	}

	/// <summary>
	/// Index 1 is the menu and 2 the level; any other index leaves the cleared scene empty.
	/// </summary>
	static void Build(int index)
	{
		if (index == 1) BuildMenu();
		if (index == 2) BuildLevel();
	}

	static void BuildMenu()
	{
		GameObject music = new GameObject("MenuAudio");
		music.AddComponent<AudioSource>();
		GameObject menuObject = new GameObject("Menu");
		menuObject.AddComponent<AudioSource>();
		Menu menu = menuObject.AddComponent<Menu>();
		menu.mySkin = Skin(1);
		menu.buttonClick = new AudioClip { name = "buttonClick" };
		menu.MenuAudio = music;
	}

	static void BuildLevel()
	{
		// Tagged MainCamera so that Camera.main finds this Camera; the controller, the manager and
		// the shake all sit on this one object.
		GameObject player = new GameObject("Player") { tag = "MainCamera" };
		// The same height as every target, so aiming at one turns the camera only about y.
		player.transform.position = new Vector3(0, 7.934039f, 0);
		player.AddComponent<Camera>();
		player.AddComponent<AudioSource>();
		GameManager manager = player.AddComponent<GameManager>();
		manager.character = player.AddComponent<CharacterController>();
		manager.script = player.AddComponent<Headbobber>();
		// Disabled behaviours get no Update, so the shake waits until something enables it, and
		// Headbobber then disables itself.
		manager.script.enabled = false;
		manager.guiSkin = Skin(3);
		new GameObject("Enemybulletsound").AddComponent<AudioSource>();
		manager.muzzleFlash = new GameObject("muzzleFlash").AddComponent<Renderer>();
		manager.GunMachine = new GameObject("GunMachine");
		Animation gun = manager.GunMachine.AddComponent<Animation>();
		// Clip lengths in seconds: at speed 1, IsPlaying stays true that long after Play.
		gun.AddClip("Fire", 0.15f);
		gun.AddClip("Reload", 2f);
		manager.heliAudio = new GameObject("heliAudio");
		manager.heliAudio.AddComponent<AudioSource>();
		manager.explosion = new GameObject("explosion");
		manager.explosion.AddComponent<ParticleSystem>();
		manager.explosion.SetActive(false);
		manager.smokeEffect = new GameObject("smokeEffect");
		manager.smokeEffect.SetActive(false);
		// Each name must be a public field of GameManager, or GetField gives null and SetValue
		// throws; Engine.Prefab keeps these objects out of the scene.
		foreach (string prefab in new[] { "prefebFireEffect", "prefebTerrain", "metal", "bloodSplash", "wood", "Regdoll", "LauncherRegdoll", "dust", "heiSmokeEffect" })
			typeof(GameManager).GetField(prefab).SetValue(manager, Engine.Prefab(prefab));
		// Every public AudioClip field gets a clip named after the field, so the printed lines
		// read like sound FireSound.
		foreach (FieldInfo field in typeof(GameManager).GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(manager, new AudioClip { name = field.Name });

		// One target a tag that GameManager.OnColliderHit knows, 30 units round the player, the untagged
		// Ground straight ahead; each is named as its tag.
		string[] targets = { "Ground", "Enemy1", "Enemy2", "Enemy3", "TowerEnemy", "HeliEnmies", "Container", "HeliEffct", "Sandbags", "HeliPad", "WoodenTower" };
		for (int i = 0; i < targets.Length; i++) {
			// With 11 targets the step is 2π/11: Ground (i 0) sits at x 0, z 30, straight ahead of
			// the unrotated camera, and Enemy1 (i 1) at about x 16.2, z 25.2.
			double angle = 2 * Math.PI * i / targets.Length;
			GameObject target = new GameObject(targets[i]) { tag = i == 0 ? "Untagged" : targets[i] };
			target.transform.position = new Vector3(30 * (float)Math.Sin(angle), 7.934039f, 30 * (float)Math.Cos(angle));
			target.AddComponent<Collider>().radius = 2;
			Animation clips = target.AddComponent<Animation>();
			if (i == 1) {
				clips.AddClip("MRG_Fire_squat", 1f);
				target.AddComponent<LauncherEnemy>();
			}
			// Enemy2, Enemy3 and TowerEnemy share a 1.5 s death clip and HeliEnmies has a 2 s one;
			// the remaining targets get an Animation with no clips.
			if (i >= 2 && i <= 4) clips.AddClip("Daying_on_back", 1.5f);
			if (i == 5) clips.AddClip("Daying_squat", 2f);
		}
	}

	static GUISkin Skin(int styles)
	{
		// Every style is filled in, so each custom style starts as a plain GUIStyle rather than
		// null.
		GUISkin skin = new GUISkin { customStyles = new GUIStyle[styles] };
		for (int i = 0; i < styles; i++) skin.customStyles[i] = new GUIStyle();
		return skin;
	}
}
