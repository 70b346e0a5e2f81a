/*
 * Drives the creature, joystick and partner scripts inside built levels. Each test gets a scene
 * through GameTest's Level or Scenes.Level, adds the object under test with the fields its scene
 * would set, then moves time forward with Host.Frame and Host.Run. It then checks positions,
 * animations, health, kill counts and time scale. Input is faked by writing Input's touch list and
 * mouse flags directly, and removed objects are detected through the stub Object's bool
 * conversion.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CreatureTests : GameTest
{
	/// <summary>Level2 with its deer put away and a kill target out of reach, so only the creature under test acts.</summary>
	static MainScript Hunt()
	{
		var m = Level("Level2");
		Find("Deer").SetActive(false);
		m.DeerDied = 9;
		return m;
	}

	/// <summary>A creature at z on the player's line, with a trigger box, a NavMeshAgent and its clips, and the
	/// fields that its scene sets, by name.</summary>
	static T Beast<T>(MainScript m, float z, params string[] clips) where T : Component, new()
	{
		var b = Scenes.Obj("Beast");
		// The creature's distance from the origin is z, measured along the player's forward line.
		// The tests use 2 for a creature that acts on the first frame, and 12 or 15 for one that
		// must run in first.
		b.transform.position = new Vector3(0, 0, z);
		Scenes.Clips(b, clips);
		var box = b.AddComponent<BoxCollider>();
		box.size = new Vector3(3, 3, 3);
		box.isTrigger = true;
		b.AddComponent<NavMeshAgent>();
		var script = b.AddComponent<T>();
		var fields = new Dictionary<string, object> { { "Source", m.Player }, { "SideCamera", Scenes.Obj("Side") },
			{ "MainCamera", Find("Main Camera") }, { "Controls", m.Controls }, { "AttackButton", m.AttackButton }, { "Bars", m.Bars },
			{ "Skip", m.Skip }, { "EnemyHuntPos", Find("HuntPos").transform }, { "Red", Scenes.Obj("Bar") } };
		// Only public fields of T with these names are set and the other entries are ignored, so
		// one table serves every creature type. The Side and Bar objects are created on every
		// call, whether T uses them or not.
		foreach (var f in typeof(T).GetFields().Where(f => fields.ContainsKey(f.Name))) f.SetValue(script, fields[f.Name]);
		return script;
	}

	static GameObject Stick<T>() where T : Component, new()
	{
		var stick = Scenes.Obj("Stick");
		stick.transform.position = new Vector3(0.1f, 0.15f, 0);
		// The 100 by 100 pixel inset is centred on the stick's anchor, which rests at (0.1, 0.15).
		// The tests expect the knob to return exactly there on release.
		stick.AddComponent<GUITexture>().pixelInset = new Rect(-50, -50, 100, 100);
		stick.AddComponent<T>();
		return stick;
	}

	[Fact]
	public void TouchJoystickTurnsAndMovesThePlayerAndTheSpeedButtonBoosts()
	{
		var player = Level("Level2").Player.transform;
		var stick = Stick<PlayerJoyStick>();
		var joy = stick.GetComponent<PlayerJoyStick>();
		joy.player = player;
		joy.SpeedButton = Scenes.Button("Speed");
		Host.Frame();
		// A touch moving at a fixed screen point; after half a second the knob must sit 0.05 from
		// its rest position, to three decimal places.
		Input.touches.Add(new Touch { position = new Vector2(136, 126), phase = TouchPhase.Moved });
		Host.Run(0.5f);
		Assert.Equal(0.05f, Vector3.Distance(stick.transform.position, new Vector3(0.1f, 0.15f, 0)), 3);
		Assert.InRange(player.eulerAngles.y, 1, 180);
		Assert.NotEqual(Vector3.zero, player.position);
		Assert.True(player.animation.IsPlaying("move"));
		Input.touches.Clear();
		Host.Frame();
		Assert.Equal(new Vector3(0.1f, 0.15f, 0), stick.transform.position);
		Assert.True(player.animation.IsPlaying("idle"));
		var at = player.position;
		// A stationary touch with another fingerId comes first in the list, so the stick has to
		// use the moving touch. After RemoveAt(0) drops the stationary touch, the moving one alone
		// must still drive the player.
		Input.touches.Add(new Touch { position = new Vector2(800, 100), phase = TouchPhase.Stationary, fingerId = 1 });
		Input.touches.Add(new Touch { position = new Vector2(136, 126), phase = TouchPhase.Moved });
		Host.Run(0.5f);
		Assert.NotEqual(at, player.position);
		Input.touches.RemoveAt(0);
		at = player.position;
		Host.Run(0.5f);
		Assert.NotEqual(at, player.position);
		Input.touches.Clear();
		Scenes.Click(joy.SpeedButton);
		Assert.False(joy.SpeedButton.activeSelf);
		Host.Run(3);
		Assert.True(joy.SpeedButton.activeSelf);
		// SendMessage reaches every script on the stick. The pause is expected to reach the ads
		// class, which records the call by name.
		stick.transform.SendMessage("OnApplicationPause", true);
		Assert.Contains("onApplicationPause", GssAdSdk.MelrovikAds.calls);
	}

	[Fact]
	public void MouseJoystickWalksForwardOrBackAndTouchWorksOnAndroid()
	{
		var player = Level("Level2").Player.transform;
		var stick = Stick<PlayerJoyStickMouse>();
		stick.GetComponent<PlayerJoyStickMouse>().player = player;
		Host.Frame();
		// Holding the mouse at this point must walk the player backwards: z ends between -5.1 and
		// -4.5 after half a second, roughly ten units a second.
		Input.mousePosition = new Vector3(96, 50, 0);
		Input.mouseDown = Input.mouseHeld = true;
		Host.Run(0.5f);
		Assert.InRange(player.position.z, -5.1f, -4.5f);
		Assert.True(player.animation.IsPlaying("move"));
		Input.mouseHeld = false;
		Input.mouseUp = true;
		Host.Frame();
		Assert.Equal(new Vector3(0.1f, 0.15f, 0), stick.transform.position);
		Assert.True(player.animation.IsPlaying("idle"));
		// On Android the script must follow touches too. The progress along the player's own
		// facing over half a second must be 0.3 to 0.4.
		Application.platform = RuntimePlatform.Android;
		Input.touches.Add(new Touch { position = new Vector2(136, 126), phase = TouchPhase.Moved });
		var before = player.position;
		Host.Run(0.5f);
		Assert.InRange(player.eulerAngles.y, 1, 180);
		Assert.InRange(Vector3.Dot(player.position - before, player.forward), 0.3f, 0.4f);
		Input.touches[0] = new Touch { position = new Vector2(136, 126), phase = TouchPhase.Ended };
		Host.Frame();
		Assert.Equal(new Vector3(0.1f, 0.15f, 0), stick.transform.position);
		Assert.True(player.animation.IsPlaying("idle"));
	}

	[Fact]
	public void CrocodileChasesBitesAndDiesOnTheSecondAttack()
	{
		var m = Hunt();
		var c = Beast<CrocodileBehaviour>(m, 12, "idle", "run", "attack", "death");
		Host.Frame();
		Assert.True(c.animation.IsPlaying("run"));
		Assert.Equal(c.EnemyHuntPos.position, c.GetComponent<NavMeshAgent>().destination);
		Host.Run(1);
		Assert.True(Playing("EnemyAttackClip"));
		// One bite after a second takes 10 health and brings the red bar's x scale to 0.998.
		Assert.Equal(4990, StaticVariables.mHealth);
		Assert.Equal(0.998f, Find("red").transform.localScale.x, 4);
		Host.Run(3);
		// Two player attacks more than five seconds apart are needed. The first halves the
		// crocodile's own bar; the second empties it and counts the kill.
		m.Player.animation.Play("attack");
		Host.Frame();
		Assert.Equal(0.5f, c.Red.transform.localScale.x);
		Host.Run(5.1f);
		m.Player.animation.Play("attack");
		Host.Frame();
		Assert.Equal(0, c.Red.transform.localScale.x);
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		// The kill brings half-speed slow motion and shows Skip. About two seconds later normal
		// speed and the bars return, and the body is gone a second after that.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(m.Skip.activeSelf);
		Assert.True(c.animation.IsPlaying("death"));
		Host.Run(2.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(m.Bars.activeSelf);
		Assert.True(c);
		Host.Run(1);
		Assert.False(c);
	}

	[Fact]
	public void DeerFleesFromANearPlayerAndDiesOnItsAttack()
	{
		Host.OnLoad("Level2", Scenes.Level);
		Host.Load("Level2");
		var deer = Find("Deer");
		var d = deer.GetComponent<DeerBahaviour>();
		// At ten units on x the deer flees. Within 0.1 s its agent heads for one of the nine
		// DeerPos points, which is matched with Vector3's tolerant equality.
		deer.transform.position = new Vector3(10, 0, 0);
		Host.Run(0.1f);
		var target = d.mNavMeshAgent.destination;
		Assert.Contains(d.DeerPos, p => p.position == target);
		Assert.True(deer.animation.IsPlaying("run"));
		Host.Run(2);
		Assert.True(Vector3.Dot(deer.transform.forward, (target - deer.transform.position).normalized) > 0.99f);
		var player = Find("Player");
		player.transform.position = deer.transform.position;
		Host.Frame();
		player.animation.Play("attack");
		Host.Frame();
		// A caught deer is snapped to the player's HuntPos with its agent off. The side camera
		// takes over for about a second.
		Assert.Equal(Find("HuntPos").transform.position, deer.transform.position);
		Assert.False(d.mNavMeshAgent.enabled);
		Assert.True(Playing("EnemyDeathClip"));
		Assert.True(d.SideCamera.activeSelf);
		Assert.False(d.MainCamera.activeSelf);
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Host.Run(1.1f);
		Assert.True(d.MainCamera.activeSelf);
		Assert.False(d.SideCamera.activeSelf);
		Host.Run(4);
		Assert.False(deer);
	}

	[Fact]
	public void ElephantAttacksANearPlayerAndDiesAfterFourClawHits()
	{
		var m = Hunt();
		var e = Beast<ElephantBehavior>(m, 2, "idle", "TuskComboAttack", "death");
		Host.Frame();
		Assert.Equal(4990, StaticVariables.mHealth);
		Assert.True(e.animation.IsPlaying("TuskComboAttack"));
		// The player leaves the trigger, comes back in and claws.
		void Claw()
		{
			m.Player.transform.position = new Vector3(0, 0, -20);
			Host.Frame();
			m.Player.transform.position = Vector3.zero;
			Host.Frame();
			m.Player.animation.Play("attackNail");
		}
		for (int hit = 0; hit < 4; hit++)
		{
			Claw();
			// Blood must not show after any of the first three claws, nor straight after the
			// fourth. It appears only during the wait that follows the fourth claw.
			Assert.Null(Find("Blood(Clone)"));
			Host.Run(1.1f);
		}
		Assert.Equal(4990, StaticVariables.mHealth);
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Assert.NotNull(Find("Blood(Clone)"));
		Host.Run(1);
		Assert.Null(Find("Blood(Clone)"));
		Assert.Equal(4990, StaticVariables.mHealth);
		Claw();
		Host.Frame();
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Assert.True(e);
		Host.Run(2);
		Assert.False(e);
	}

	[Fact]
	public void SoundingElephantIsHitAgainEveryThreeSecondsInside()
	{
		var m = Hunt();
		var e = Beast<ElephantBehavior1>(m, 2, "idle", "TuskComboAttack", "death");
		Host.Frame();
		// This elephant sounds and costs 20 health on the first frame. It takes four claws, each
		// more than three seconds apart, to kill it, and a claw after the death must not count
		// again.
		Assert.True(Playing("ElephantClip"));
		Assert.Equal(4980, StaticVariables.mHealth);
		Host.Run(0.1f);
		for (int hit = 0; hit < 3; hit++)
		{
			m.Player.animation.Play("attackNail");
			Host.Run(3.1f);
		}
		Assert.Equal(0, StaticVariables.NoofAnimalsDied);
		m.Player.animation.Play("attackNail");
		Host.Frame();
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Assert.True(Playing("SnakeDeathClip"));
		Assert.True(e.animation.IsPlaying("death"));
		Assert.Equal(4960, StaticVariables.mHealth);
		Host.Run(3.1f);
		m.Player.animation.Play("attackNail");
		Host.Frame();
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
	}

	[Fact]
	public void ChargingElephantBitesWithItsTrailAndDiesInSlowMotion()
	{
		var m = Hunt();
		var e = Beast<ElephantMovement>(m, 15, "idle", "run", "attack", "death");
		e.HeadTrail = Scenes.Obj("Trail");
		var trail = e.HeadTrail.AddComponent<TrailRenderer>();
		trail.enabled = false;
		e.HealthDecrement = 100;
		e.PlayerHealthDecrement = 50;
		Host.Frame();
		Assert.Equal(Find("HuntPos").transform.position, e.GetComponent<NavMeshAgent>().destination);
		// The trail marks the bite: frames run until it lights, up to 500, and it must then stay
		// on for 48 to 52 frames. The 4950 reflects one bite with PlayerHealthDecrement 50.
		for (int i = 0; i < 500 && !trail.enabled; i++) Host.Frame();
		Assert.Equal(4950, StaticVariables.mHealth);
		Assert.True(Playing("EnemyAttackClip"));
		int shown = 0;
		for (; shown < 500 && trail.enabled; shown++) Host.Frame();
		Assert.InRange(shown, 48, 52);
		Host.Run(0.5f);
		m.Player.animation.Play("attack");
		Host.Frame();
		Assert.Equal(0.05f, e.Red.transform.localScale.x);
		Host.Run(3.1f);
		m.Player.animation.Play("attack");
		Host.Frame();
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(m.Skip.activeSelf);
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		Host.Run(3.1f);
		Assert.False(e);
	}

	[Fact]
	public void HeartButtonNearThePartnerRaisesHeartsThenCompletesTheObjective()
	{
		Level("Level1");
		var f = Scenes.Obj("Family").AddComponent<FamilyScript>();
		f.HeartButton = Scenes.Button("Heart");
		f.Heart = new GameObject[5];
		for (int i = 0; i < 5; i++) { f.Heart[i] = Scenes.Obj("Heart" + i); f.Heart[i].SetActive(false); }
		Host.Frame();
		Assert.False(f.HeartButton.activeSelf);
		var partner = Find("Player2").transform;
		partner.position = new Vector3(5, 0, 0);
		Host.Frame();
		Scenes.Click(f.HeartButton);
		// From x 5 the partner turns to face the player near the origin, looking along negative x,
		// which reads as a yaw of 270 degrees.
		Assert.Equal(270, partner.eulerAngles.y, 1);
		Assert.True(StaticVariables.isheartmove);
		Host.Run(3);
		Assert.All(f.Heart, h => Assert.InRange(h.transform.position.y, 7, 7.06f));
		Assert.All(f.Heart, h => Assert.True(h.activeSelf));
		// With the 3 seconds already run, the objective completes between 6.9 and 7.1 seconds
		// after the click.
		Host.Run(3.9f);
		Assert.False(StaticVariables.isObjectiveSuccess);
		Host.Run(0.2f);
		Assert.True(StaticVariables.isObjectiveSuccess);
	}

	static SecondSnake Partner()
	{
		var s = Scenes.Obj("Partner");
		Scenes.Clips(s, "idle", "move", "attack", "death");
		s.AddComponent<NavMeshAgent>();
		var snake = s.AddComponent<SecondSnake>();
		snake.FollowPoint = Scenes.Obj("Follow").transform;
		snake.FollowPoint.position = new Vector3(3, 0, -2);
		snake.HuntPos = Find("HuntPos").transform;
		return snake;
	}

	[Fact]
	public void SecondSnakeMirrorsThePlayerAndFollowsIt()
	{
		var player = Level("Level1").Player.animation;
		var s = Partner();
		player.Play("idle");
		Host.Frame();
		Assert.True(s.animation.IsPlaying("idle"));
		player.Play("move");
		Host.Frame();
		Assert.True(s.animation.IsPlaying("move"));
		Assert.Equal(s.FollowPoint.position, s.GetComponent<NavMeshAgent>().destination);
		player.Play("attack");
		Host.Run(0.4f);
		// The partner's attack follows the player's after 0.4 to 0.6 seconds.
		Assert.False(s.animation.IsPlaying("attack"));
		Host.Run(0.2f);
		Assert.True(s.animation.IsPlaying("attack"));
		Host.Run(1);
		player.Play("death");
		Host.Frame();
		Assert.True(s.animation.IsPlaying("death"));
		// In Level6 the partner is placed on its follow point as soon as the player moves, rather
		// than only getting it as its agent's destination.
		Level("Level6");
		s = Partner();
		Find("Player").animation.Play("move");
		Host.Frame();
		Assert.Equal(s.FollowPoint.position, s.transform.position);
	}
}
