/*
 * Tests single view and helper components, mostly by making bare objects with Scenes.Obj, adding
 * one script and stepping frames so only that script acts. Covered: camera follow, touch-driven
 * pitch, health bars, screen-fitted sprite buttons, GUI texture scaling, the sound code table, a
 * turning arrow and a HOTween path demo. The tolerances in the checks allow for easing that is
 * stepped frame by frame.
 */
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween.Path;
using UnityEngine;
using Xunit;

public class ViewTests : GameTest
{
	[Fact]
	public void CameraEndsBehindTheTurnedPivotLookingAtIt()
	{
		var player = Level("Level2").Player.transform;
		player.position = new Vector3(10, 0, 10);
		player.eulerAngles = new Vector3(0, 90, 0);
		// Facing +x at (10,0,10), the camera should settle 6 units behind along -x and 1.5 up, at
		// (4,1.5,10).
		Host.Run(5);
		var cam = Find("Main Camera").transform;
		Assert.True(Vector3.Distance(new Vector3(4, 1.5f, 10), cam.position) < 0.05f);
		Assert.True(Vector3.Dot(cam.forward, (player.position - cam.position).normalized) > 0.999f);
		Find("CameraPivot").SetActive(false);
		// The frame must complete with the pivot inactive.
		Host.Frame();
	}

	[Fact]
	public void PitchEasesDownWithoutTouchAndReachesEachOfFiveTargetsWithIt()
	{
		// A 5-second clip, so a play time of more than 2 seconds can be checked.
		Scenes.Obj("GeneralAttack").AddComponent<AudioSource>().clip = new AudioClip("GeneralAttack", 5);
		var cam = Scenes.Obj("Cam").transform;
		cam.eulerAngles = new Vector3(40, 0, 0);
		cam.gameObject.AddComponent<SmoothRotation>();
		Host.Run(3);
		// Without touch the pitch eases from 40 down into 5..15 within three seconds.
		Assert.InRange(cam.eulerAngles.x, 5, 15);
		Assert.True(Find("GeneralAttack").audio.isPlaying);
		// More than two seconds into the clip after three seconds, so it started near the
		// beginning.
		Assert.True(Find("GeneralAttack").audio.time > 2);
		StaticVariables.istouch = true;
		var targets = new[] { 30, 20, -30, -45, 45 };
		var reached = new HashSet<float>();
		float last = float.NaN;
		for (int frame = 0; frame < 10000 && reached.Count < 5; frame++)
		{
			Host.Frame();
			// Angles above 180 are made negative, so -30 shows as -30 and not 330.
			float x = cam.eulerAngles.x > 180 ? cam.eulerAngles.x - 360 : cam.eulerAngles.x;
			// A change of less than 0.05 between frames counts as resting, and the rest must be
			// within 1.5 of exactly one target.
			if (System.Math.Abs(x - last) < 0.05f)
				reached.Add(Assert.Single(targets.Where(t => System.Math.Abs(t - x) < 1.5f)));
			last = x;
		}
		Assert.Equal(5, reached.Count);
	}

	[Fact]
	public void HealthBarScalesWithHealthAndFacesTheCamera()
	{
		var red = Scenes.Obj("red");
		red.AddComponent<HealthBarManager>();
		StaticVariables.mHealth = 2500;
		red.GetComponent<HealthBarManager>().SendMessage("HealthManager");
		// 2500 health gives half scale.
		Assert.Equal(0.5f, red.transform.localScale.x);
		var cam = Scenes.Obj("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 3, -20);
		var enemy = Scenes.Obj("Enemy");
		Scenes.Obj("Body", parent: enemy).transform.localPosition = new Vector3(0, 2, 0);
		var bar = Scenes.Obj("Bar", parent: enemy).transform;
		bar.localPosition = new Vector3(0, 3, 0);
		var look = bar.gameObject.AddComponent<HealthLook>();
		look.sizeOffset = 10;
		look.yOffset = 1.5f;
		Host.Frame();
		// The bar is 20 units from the camera, and 20 / sizeOffset 10 gives scale 2.
		Assert.Equal(new Vector3(2, 2, 2), bar.localScale);
		// Body's local y 2 plus yOffset 1.5.
		Assert.Equal(3.5f, bar.localPosition.y);
		// The camera lies straight down -z, so the bar points at it.
		Assert.Equal(new Vector3(0, 0, -1), bar.forward);
	}

	[Fact]
	public void SpriteButtonFitsTheScreenAndPressesByMouseAndTouch()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Scenes.Hud();
		var b = Scenes.Button("B");
		var d = b.GetComponent<DialogButton>();
		d.hasTexture = true;
		d.texture1 = new Sprite();
		d.texture2 = new Sprite();
		var events = new List<string>();
		d.TouchDown_Click_Event += g => events.Add("down");
		d.TouchUp_Click_Event += g => events.Add("up");
		Host.Frame();
		Assert.Equal(1.1852f, b.transform.localScale.x, 3);
		Assert.Equal(-7.1111f, b.transform.localPosition.x, 3);
		Scenes.Press(b);
		Host.Run(0.5f);
		// Pressing takes 0.5 off the x scale, sets y to 0.5 and swaps in texture2; releasing
		// restores both.
		Assert.Equal(0.6852f, b.transform.localScale.x, 3);
		Assert.Equal(0.5f, b.transform.localScale.y, 3);
		Assert.Same(d.texture2, b.GetComponent<SpriteRenderer>().sprite);
		Scenes.Release();
		Host.Run(0.5f);
		Assert.Equal(1.1852f, b.transform.localScale.x, 3);
		Assert.Same(d.texture1, b.GetComponent<SpriteRenderer>().sprite);
		d.SetDisable(true);
		// A click while disabled raises no events; the four expected events come from the mouse
		// press and release and the two touch phases.
		Scenes.Click(b);
		d.SetDisable(false);
		Application.platform = RuntimePlatform.Android;
		var at = Find("HudCamera").camera.WorldToScreenPoint(b.transform.position);
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			// Each phase gets its own frame, and the touch list is cleared afterwards so a touch
			// is not seen twice.
			Input.touches.Add(new Touch { position = at, phase = phase });
			Host.Frame();
			Input.touches.Clear();
		}
		Assert.Equal(new[] { "down", "up", "down", "up" }, events);
	}

	[Fact]
	public void GuiTextureInsetScalesWithTheScreen()
	{
		Screen.width = 1920;
		Screen.height = 1280;
		var texture = Scenes.Obj("G").AddComponent<GUITexture>();
		texture.pixelInset = new Rect(10, 20, 30, 40);
		texture.gameObject.AddComponent<MultiresolutionObject>();
		Host.Frame();
		// At this screen size every field of the inset doubles.
		Assert.Equal(new Rect(20, 40, 60, 80), texture.pixelInset);
	}

	[Fact]
	public void EachSoundCodePlaysItsOwnClipOnlyWhileSoundsAreOn()
	{
		var audio = Scenes.Hud();
		Host.Frame();
		var sources = audio.gameObject.GetComponents<AudioSource>();
		// Codes 5 and 10 are not listed; every listed code must start exactly one source.
		var codes = new Dictionary<int, string> { { 0, "SnakeAttackClip" }, { 1, "EnemyAttackClip" }, { 2, "eatingClip" }, { 3, "LevelCompleteClip" },
			{ 4, "LevelFailClip" }, { 6, "smallAttackClip" }, { 7, "runClip" }, { 8, "waterSplashClip" }, { 9, "crashClip" },
			{ 11, "EnemyDeathClip" }, { 12, "SnakeDeathClip" }, { 13, "ElephantClip" }, { -1, "bgMusic" } };
		foreach (var code in codes)
		{
			foreach (var s in sources) s.Stop();
			audio.playMusic(code.Key);
			Assert.Equal(new[] { code.Value }, sources.Where(s => s.isPlaying).Select(s => s.clip.name));
		}
		audio.playMusic(0);
		audio.playMusic(2);
		audio.playMusic(7);
		Host.Run(0.5f);
		audio.playMusic(0);
		audio.playMusic(2);
		Host.Run(0.6f);
		// Of the clips replayed at 0.5 seconds, the attack clip has stopped by 1.1 seconds while
		// eating still plays.
		Assert.False(Playing("SnakeAttackClip"));
		Assert.True(Playing("eatingClip"));
		audio.playMusic(0);
		audio.stopWalkingSound();
		// stopWalkingSound also stops the attack clip.
		Assert.False(Playing("SnakeAttackClip") || Playing("runClip"));
		audio.playButtonClickSound();
		Assert.True(Playing("buttonClick"));
		foreach (var s in sources) s.Stop();
		audio.playMusic(-1);
		StaticVariables.soundsEnabled = false;
		audio.playMusic(0);
		audio.playButtonClickSound();
		// With sounds off nothing plays, including the unlisted code -2.
		audio.playMusic(-2);
		Assert.DoesNotContain(sources, s => s.isPlaying);
	}

	[Fact]
	public void ArrowKeepsTurningRoundY()
	{
		var arrow = Scenes.Obj("Arrow");
		arrow.AddComponent<ArrowMovement>();
		Host.Run(1);
		// The ranges allow for frame stepping and for the angle wrapping past 360.
		Assert.InRange(arrow.transform.eulerAngles.y, 76, 81);
		Host.Run(4);
		Assert.InRange(arrow.transform.eulerAngles.y, 36, 41);
	}

	[Fact]
	public void PathDemoCubeLapsItsPathEveryTwentySeconds()
	{
		var cube = Scenes.Obj("Cube");
		// A closed 10 by 10 square starting and ending at the origin.
		cube.AddComponent<HOPath>().points = new[] { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10), Vector3.zero };
		var player = Scenes.Obj("Player");
		Scenes.Clips(player, "Tarsus");
		var brain = Scenes.Obj("Brain").AddComponent<HOPathDemoBrain>();
		brain.CubeTrans1 = cube.transform;
		brain.Player = player.transform;
		Host.Run(2.52f);
		Assert.True(Vector3.Distance(new Vector3(5, 0, 0), cube.transform.position) < 0.01f);
		// Halfway along the first side, facing +x (yaw 90).
		Assert.Equal(90, cube.transform.eulerAngles.y, 2);
		Host.Run(5);
		Assert.True(Vector3.Distance(new Vector3(10, 0, 5), cube.transform.position) < 0.01f);
		Assert.Equal(0, cube.transform.eulerAngles.y, 2);
		Host.Run(15);
		// Back at the same point 20 seconds later, so one lap takes 20 seconds.
		Assert.True(Vector3.Distance(new Vector3(5, 0, 0), cube.transform.position) < 0.01f);
		Assert.True(player.animation.IsPlaying("Tarsus"));
	}
}
