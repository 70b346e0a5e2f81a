using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a launched game: the engine stand-in and the game's statics as at launch,
/// the build's scenes named as the start names them.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		StaticVariables.resetValues();
		StaticVariables.soundsEnabled = true;
		StaticVariables.SnakeID = 1;
		MainScript.isGameWin = false;
		Scenes.Register();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>Whether the HUD's source of the named AudioScript clip is playing.</summary>
	protected static bool Playing(string clip)
	{
		return Find("HudCamera").GetComponents<AudioSource>().Any(s => s.clip.name == clip && s.isPlaying);
	}

	/// <summary>A level as the start builds it, first frame run.</summary>
	protected static MainScript Level(string name)
	{
		Host.OnLoad(name, Scenes.Level);
		Host.Load(name);
		Host.Frame();
		return Find("Game").GetComponent<MainScript>();
	}
}
