// The start: plays Unity's part for the game's main path (splash, menu, snake choice, level list, a level won)
// with the game's real scripts and the Unity stand-in, and prints one line a step.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	static void Say(string step)
	{
		Console.WriteLine("[{0}] {1}", Application.loadedLevelName, step);
	}

	public static void Main()
	{
		Host.Reset();
		Scenes.Register();
		Host.Load("Loading");
		Say("splash");
		Host.Run(1.6f);
		Say("the splash ran out");
		GameObject.Find("MainMenu").GetComponent<MainMenuClickListener>().playUpCLickEvent();
		Host.Frame();
		Say("Play pressed");
		Scenes.Click(GameObject.Find("Snake2"));
		Host.Frame();
		Say("snake 2 chosen: SnakeID " + StaticVariables.SnakeID + ", unlocked levels " + PlayerPrefs.GetInt("UnlockedLevels"));
		Scenes.Click(GameObject.Find("Level1"));
		Host.Run(1);
		var main = GameObject.Find("Game").GetComponent<MainScript>();
		Say("kills " + main.NoDeerDied.text + ", time " + main.TimeText.text);
		Input.keys.Add("space");
		Host.Run(3);
		Say("attacked the deer: kills " + main.NoDeerDied.text + ", time " + main.TimeText.text + ", success screen " + main.ObjSuccess.activeSelf);
		Scenes.Click(GameObject.Find("Next"));
		Host.Frame();
		var bright = GameObject.Find("BrightButtons").transform;
		var shown = Enumerable.Range(0, 7).Where(i => bright.GetChild(i).gameObject.activeSelf).Select(i => "Level" + (i + 1));
		Say("Next pressed: unlocked levels " + PlayerPrefs.GetInt("UnlockedLevels") + " (" + string.Join(", ", shown) + ")");
		Host.Quit();
		Say("quit");
	}
}
