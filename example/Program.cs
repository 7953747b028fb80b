// The start: does the engine's part and no more. It puts in the first level's objects, runs frames,
// puts in the main menu when level "main" loads, then clicks Start and a difficulty (the argument,
// Beginner when none is given) as a player does. It ends with exit code 1 when no button has that name.
using System;
using StandIn;
using UnityEngine;

static class Program
{
	static GameObject Button(string name, GameObject panel, GameObject menu)
	{
		GameObject b = new GameObject(name);
		b.transform.parent = panel.transform;
		b.AddComponent<Collider>();
		b.AddComponent<Click_MM>();
		b.AddComponent<UIButtonMessage>().functionName = "SetName";
		UIButtonMessage after = b.AddComponent<UIButtonMessage>();
		after.target = menu;
		after.functionName = "AfterCall";
		return b;
	}

	static void MainMenu()
	{
		GameObject menu = new GameObject("MainMenu");
		MBManager mb = menu.AddComponent<MBManager>();
		mb.StartGame = new GameObject("StartGame");
		mb.NewGame = new GameObject("NewGame");
		mb.GMode = new GameObject("GMode");
		foreach (string n in new[] { "Start", "Quit", "socfbook", "socGoog", "soctweet" }) Button(n, mb.StartGame, menu);
		foreach (string n in new[] { "NGame", "Cont", "BackStart" }) Button(n, mb.NewGame, menu);
		foreach (string n in new[] { "Beginner", "Easy", "Normal", "Hard", "BackNG" }) Button(n, mb.GMode, menu);
		mb.NewGame.SetActiveRecursively(false);
		mb.GMode.SetActiveRecursively(false);
	}

	static void Main(string[] args)
	{
		string difficulty = args.Length > 0 ? args[0] : "Beginner";
		Host.levelLoaded = level =>
		{
			Console.WriteLine("level loaded: " + level);
			if (level == "main") MainMenu();
		};
		Host.Build(() =>
		{
			new GameObject("GeneralSetup").AddComponent<LevelFormer>();
			GameObject sfx = new GameObject("SFX");
			sfx.AddComponent<AudioSource>();
			sfx_driver d = sfx.AddComponent<sfx_driver>();
			d.music_one = new AudioClip("music_one", 90);
			d.music_two = new AudioClip("music_two", 90);
			d.music_three = new AudioClip("music_three", 90);
			d.music_four = new AudioClip("music_four", 90);
		});
		Host.Frame();
		Host.Click(GameObject.Find("Start"));
		Host.Frame();
		if (!Host.Click(GameObject.Find(difficulty)))
		{
			Console.WriteLine("no difficulty button named " + difficulty);
			Environment.Exit(1);
		}
		Host.Frame();
		AudioSource audio = GameObject.Find("SFX").audio;
		Console.WriteLine("difficulty: " + GameObject.Find("GeneralSetup").GetComponent<LevelFormer>().hardness);
		Console.WriteLine("saved stages: " + PlayerPrefs.GetString("Saved"));
		Console.WriteLine("music: " + audio.clip.name + (audio.isPlaying ? " playing" : " stopped") +
			", next track " + GameObject.Find("SFX").GetComponent<sfx_driver>().cur_music.name);
	}
}
