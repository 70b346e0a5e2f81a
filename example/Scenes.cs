// The host's part of the scenes: what Unity builds from each scene file, with the game's real scripts and their
// public fields set as the scene sets them. The start plays them; the tests build their scenes with them too.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>The build's scenes in order, and what the main path's scenes hold; the others stay empty.</summary>
	public static void Register()
	{
		// Only Level1 gets the level builder here; the deer test registers Scenes.Level for Level2
		// itself before it loads that scene.
		Host.SetScenes("Loading", "MainMenuScene", "SnakeSelection", "LevelSelection", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7");
		Host.OnLoad("Loading", () => Obj("Loading").AddComponent<LoadingScript>());
		Host.OnLoad("MainMenuScene", MainMenu);
		Host.OnLoad("SnakeSelection", SnakeSelection);
		Host.OnLoad("LevelSelection", LevelSelection);
		Host.OnLoad("Level1", Level);
	}

	/// <summary>
	/// Makes a bare object with a tag and an optional parent. Under the stub Transform a child
	/// keeps its local position, so a new child sits exactly on its parent.
	/// </summary>
	public static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>Clips of one second; idle, move and run loop.</summary>
	public static Animation Clips(GameObject g, params string[] names)
	{
		var a = g.AddComponent<Animation>();
		// Any other name, such as attack, death or TuskComboAttack, is added as a clip that does
		// not loop.
		foreach (var n in names) a.AddClip(n, 1, n == "idle" || n == "move" || n == "run");
		return a;
	}

	/// <summary>
	/// Holds the next free button slot. Hud resets it, so each scene lays its buttons out from slot
	/// 0 in the order Button is called.
	/// </summary>
	static int slots;

	/// <summary>HudCamera: the HUD's camera, far from the level, with the game's sounds (clips of one second).</summary>
	public static AudioScript Hud()
	{
		slots = 0;
		var hud = Obj("HudCamera", "HUDCamera");
		hud.transform.position = new Vector3(1000, 0, 0);
		hud.AddComponent<Camera>();
		var audio = hud.AddComponent<AudioScript>();
		// Reflection gives every public AudioClip field of AudioScript its own clip named after
		// that field, so a playing sound can be told apart by the name.
		foreach (var f in typeof(AudioScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			f.SetValue(audio, new AudioClip(f.Name, 1));
		return audio;
	}

	/// <summary>A sprite button in front of the HUD camera, in the next free slot.</summary>
	public static GameObject Button(string name, GameObject parent = null)
	{
		// Without a parent the button hangs under HudCamera, so Hud must run first in the scene.
		// Otherwise Find gives null and the button gets no parent at all.
		var b = Obj(name, "Button", parent ?? GameObject.Find("HudCamera"));
		// Slots fill rows of nine, 1.5 apart, starting at (-6, 3), and drop a row every nine;
		// slots / 9 is integer division. Slot 10, for example, lands at (-4.5, 1.5, 5). The
		// position is local, so for a button under a panel it is measured from that panel.
		b.transform.localPosition = new Vector3(-6 + slots % 9 * 1.5f, 3 - slots / 9 * 1.5f, 5);
		slots++;
		b.AddComponent<SpriteRenderer>();
		b.AddComponent<BoxCollider>();
		b.AddComponent<DialogButton>();
		return b;
	}

	static GameObject Panel(string name)
	{
		var p = Obj(name, parent: GameObject.Find("HudCamera"));
		// Panels start hidden, so the buttons parented to one are inactive in the hierarchy until
		// the panel is shown. They still use up slots.
		p.SetActive(false);
		return p;
	}

	/// <summary>A mouse press on the button where the HUD camera shows it, then the release a frame later.</summary>
	public static void Click(GameObject button)
	{
		Press(button);
		Release();
	}

	public static void Press(GameObject button)
	{
		// Turns the button's world position into a screen point through the camera of the first
		// HUDCamera-tagged object, so the press lands where that camera draws the button.
		Input.mousePosition = GameObject.FindWithTag("HUDCamera").camera.WorldToScreenPoint(button.transform.position);
		Input.mouseDown = Input.mouseHeld = true;
		Host.Frame();
	}

	public static void Release()
	{
		// Release only makes sense after Press: it lowers the held flag, raises mouseUp and runs
		// the frame that reports the release.
		Input.mouseHeld = false;
		Input.mouseUp = true;
		Host.Frame();
	}

	static void MainMenu()
	{
		Hud();
		var menu = Obj("MainMenu");
		var m = menu.AddComponent<MainMenuClickListener>();
		var rate = menu.AddComponent<RateDialogScript>();
		// The chained assignments make the rate dialog script and the click listener refer to the
		// same four objects.
		rate.PlayButton = m.play = Obj("Play");
		rate.RateButton = m.rateus = Obj("RateUs");
		rate.MoreAppsButton = m.moreapp = Obj("MoreApps");
		rate.RemoveAdsButton = m.Removeads = Obj("Removeads");
		rate.RateDialog = Obj("RateDialog");
		rate.RateDialog.SetActive(false);
	}

	static void SnakeSelection()
	{
		Hud();
		var s = Obj("SnakeSelection").AddComponent<SnakeSelectionClickListener>();
		s.Snake1 = Button("Snake1");
		s.Snake2 = Button("Snake2");
		s.Snake3 = Button("Snake3");
	}

	static void LevelSelection()
	{
		Hud();
		foreach (var row in new[] { "DarkButtons", "BrightButtons" })
		{
			var parent = Obj(row);
			for (int i = 1; i <= 7; i++) Obj(row + i, parent: parent);
		}
		Obj("loading").AddComponent<SpriteRenderer>().enabled = false;
		var g = Obj("LevelSelection");
		var levels = g.AddComponent<LevelClickListeners>();
		// Every public GameObject field of LevelClickListeners gets a button named after that
		// field, and each one takes the next slot.
		foreach (var f in typeof(LevelClickListeners).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			f.SetValue(levels, Button(f.Name));
		var dialog = g.AddComponent<LevelSelctionClickListener>();
		// This reads Back only after the loop above has filled it, so both listeners share one
		// back button.
		dialog.back = levels.Back;
		dialog.lockeddialog = Panel("LockedDialog");
		dialog.OK = Button("OK", dialog.lockeddialog);
	}

	/// <summary>A level: the player (snake) with its partner, cameras, HUD, menus and a deer beside the player.</summary>
	public static void Level()
	{
		var hud = Hud().gameObject;
		var player = Obj("Player", "Player");
		Clips(player, "idle", "move", "attack", "death", "attackNail");
		player.AddComponent<CharacterController>();
		Obj("Body", parent: player).AddComponent<Renderer>();
		var huntPos = Obj("HuntPos", "HuntPos", player);
		// The point sits one unit ahead in the player's local space. With the player at the origin
		// and unrotated, that is world (0, 0, 1).
		huntPos.transform.localPosition = new Vector3(0, 0, 1);
		Obj("CameraPivot", "CameraPivot", player);
		var partner = Obj("Player2", "Player2");
		partner.transform.position = new Vector3(30, 0, 0);
		Obj("Body", parent: partner).AddComponent<Renderer>();
		var cam = Obj("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollowCSharp>();
		var side = Obj("SideCamera");
		side.AddComponent<Camera>();
		side.SetActive(false);
		Obj("red").AddComponent<HealthBarManager>();
		foreach (var n in new[] { "LevelSuccess", "LevelFail" })
			Obj(n).AddComponent<AudioSource>().clip = new AudioClip(n, 1);

		var m = Obj("Game").AddComponent<MainScript>();
		m.Player = m.Snake1 = player;
		m.SnakePar1 = partner;
		m.Controls = Obj("Controls", parent: hud);
		m.Bars = Obj("Bars", parent: hud);
		// In this scene the slots follow call order: PauseButton 0, AttackButton 1, Skip 2, the
		// panel buttons 3 to 8, and ObjectiveOK 9, which is the first slot of the second row at
		// (-6, 1.5).
		m.PauseButton = Button("PauseButton");
		m.AttackButton = Button("AttackButton");
		m.Skip = Button("Skip");
		m.Skip.SetActive(false);
		m.TimeText = Obj("TimeText").AddComponent<TextMesh>();
		m.NoDeerDied = Obj("NoDeerDied").AddComponent<TextMesh>();
		m.DeerDied = 1;
		m.TargetTime = 60;

		m.PauseObject = Panel("PauseObject");
		var pause = m.PauseObject.AddComponent<PauseMenuButtons>();
		pause.MainMenuButton = Button("PauseMainMenu", m.PauseObject);
		pause.restart = Button("PauseRestart", m.PauseObject);
		pause.resume = Button("Resume", m.PauseObject);
		pause.PauseObj = m.PauseObject;
		// The menus, the attack script and the deer all receive the same Controls and Bars
		// objects, so a change made through one script is seen by all of them.
		pause.Controls = m.Controls;
		m.ObjSuccess = Panel("ObjSuccess");
		var win = m.ObjSuccess.AddComponent<GamewinMenuButtons>();
		win.Next = Button("Next", m.ObjSuccess);
		win.Controls = m.Controls;
		m.ObjFail = Panel("ObjFail");
		var over = m.ObjFail.AddComponent<GameoverMenuButtons>();
		over.MainMenuButton = Button("FailMainMenu", m.ObjFail);
		over.restart = Button("FailRestart", m.ObjFail);
		over.PauseObj = m.PauseObject;
		over.Controls = m.Controls;
		m.Objective = Panel("Objective");
		var objective = m.Objective.AddComponent<ObjectiveDialogButtons>();
		objective.OK = Button("ObjectiveOK", m.Objective);
		objective.Controls = m.Controls;
		objective.objectiveDialog = m.Objective;
		objective.pauseButton = m.PauseButton;

		var attack = m.gameObject.AddComponent<AttackButtonScript>();
		attack.MainCamera = cam;
		attack.Controls = m.Controls;
		attack.AttackButton = m.AttackButton;
		attack.Bars = m.Bars;
		attack.Skip = m.Skip;

		var deer = Obj("Deer");
		deer.transform.position = new Vector3(1.5f, 0, 0);
		Clips(deer, "idle", "run", "death");
		// The deer gets a 3 by 3 by 3 trigger box centred on itself, 1.5 units along x from the
		// player.
		deer.AddComponent<BoxCollider>().size = new Vector3(3, 3, 3);
		deer.GetComponent<BoxCollider>().isTrigger = true;
		var d = deer.AddComponent<DeerBahaviour>();
		d.mNavMeshAgent = deer.AddComponent<NavMeshAgent>();
		d.Source = player;
		d.DeerHunt = huntPos.transform;
		// ToArray creates the nine hunt points once; the loop below then places them from (40, 0,
		// 40) to (80, 0, 40), five units apart.
		d.DeerPos = Enumerable.Range(0, 9).Select(i => Obj("DeerPos" + i).transform).ToArray();
		for (int i = 0; i < 9; i++) d.DeerPos[i].position = new Vector3(40 + 5 * i, 0, 40);
		d.MainCamera = cam;
		d.SideCamera = side;
		d.Controls = m.Controls;
		d.AttackButton = m.AttackButton;
		d.Bars = m.Bars;
	}
}
