/*
 * Drives the menu scripts through simulated level loads and clicks, then checks panels, saved
 * progress and loaded level names. Saved writes the PlayerPrefs keys "Saved", "hards" and
 * "cur_stage" ahead of Boot, whose LevelFormer reads them. Boot hooks Host.levelLoaded to build
 * the main menu when "main" loads, builds GeneralSetup with the sound object, and runs one frame;
 * the fields former and menu are set there. Click asserts that the named object takes the click
 * and then runs a frame, so each test sees the click's effects. Continue swaps the hook after Boot
 * to build level "cont" as well.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The main menu, a new run, continue and the share buttons.
public class MenuTests : World
{
	LevelFormer former;
	MBManager menu;

	// The first level, then the main menu as level "main" holds it.
	void Boot()
	{
		// Runs for each loaded level; any other level, such as a stage, gets nothing built here.
		Host.levelLoaded = level =>
		{
			if (level != "main") return;
			GameObject m = Obj("MainMenu");
			menu = m.AddComponent<MBManager>();
			menu.StartGame = Obj("StartGame", m);
			menu.NewGame = Obj("NewGame", m);
			menu.GMode = Obj("GMode", m);
			// Each button gets a Click_MM, and its Button pairs name SetName and then AfterCall,
			// the latter aimed at the MainMenu object.
			foreach (string n in new[] { "Start", "Quit", "socfbook", "socGoog", "soctweet" }) MenuButton(n, menu.StartGame, m);
			foreach (string n in new[] { "NGame", "Cont", "BackStart" }) MenuButton(n, menu.NewGame, m);
			foreach (string n in new[] { "Beginner", "Easy", "Normal", "Hard", "BackNG" }) MenuButton(n, menu.GMode, m);
			// Hidden after their buttons are built, so StartGame is the panel showing when the
			// menu opens.
			menu.NewGame.SetActiveRecursively(false);
			menu.GMode.SetActiveRecursively(false);
		};
		Host.Build(() => { former = Obj("GeneralSetup").AddComponent<LevelFormer>(); Sfx(); });
		Host.Frame();
	}

	static void MenuButton(string name, GameObject panel, GameObject menu)
	{
		Button(name, panel, (null, "SetName"), (menu, "AfterCall")).AddComponent<Click_MM>();
	}

	static void Click(string name)
	{
		// Host.Click gives false when nothing takes the click, as for the locked stage below; the
		// name serves as the failure message.
		Assert.True(Host.Click(GameObject.Find(name)), name + " can be clicked");
		Host.Frame();
	}

	static void Saved(string list, int stage)
	{
		PlayerPrefs.SetString("Saved", list);
		PlayerPrefs.SetString("hards", "Easy");
		PlayerPrefs.SetInt("cur_stage", stage);
	}

	static bool Shown(GameObject panel) { return panel.activeInHierarchy; }

	[Fact]
	public void MainMenuRestoresProgressAndStartShowsDifficulties()
	{
		// With cur_stage 0, Start goes straight to the difficulties, while 1 or more opens NewGame
		// first.
		Saved("13,11,12,14,15,16,17,18,19,20", 0);
		Boot();
		// The first saved id, 13, and the saved hardness are read back into GeneralSetup's
		// LevelFormer.
		Assert.Equal(13, former.stages[0]);
		Assert.Equal("Easy", former.hardness);
		Click("Start");
		Assert.False(Shown(menu.StartGame));
		Assert.True(Shown(menu.GMode));
		Assert.False(Shown(menu.NewGame));
		Click("BackNG");
		Assert.True(Shown(menu.StartGame));
		Assert.False(Shown(menu.GMode));
	}

	[Fact]
	public void ProgressPastTheFirstStageOffersNewOrContinue()
	{
		Saved("13,11,12,14,15,16,17,18,19,20", 1);
		Boot();
		Click("Start");
		Assert.True(Shown(menu.NewGame));
		Click("BackStart");
		Assert.True(Shown(menu.StartGame));
		Assert.False(Shown(menu.NewGame));
		Click("Start");
		Click("NGame");
		Assert.True(Shown(menu.GMode));
		Click("BackNG");
		Assert.True(Shown(menu.NewGame));
		Click("Cont");
		Assert.Equal("cont", Application.loadedLevelName);
	}

	[Fact]
	public void QuitEndsTheGame()
	{
		Boot();
		Click("Quit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void NewRunShufflesTheSetSavesItAndLoadsItsFirstStage()
	{
		// A run over 1 to 10 is already saved; choosing Easy must replace it with a shuffle of 11
		// to 20 and reset cur_stage to 0.
		Saved("1,2,3,4,5,6,7,8,9,10", 4);
		Boot();
		Click("Start");
		Click("NGame");
		Click("Easy");
		int[] saved = PlayerPrefs.GetString("Saved").Split(',').Select(int.Parse).ToArray();
		Assert.Equal(Enumerable.Range(11, 10), saved.OrderBy(n => n));
		Assert.Equal(saved, former.stages);
		Assert.Equal("Easy", PlayerPrefs.GetString("hards"));
		Assert.Equal(0, PlayerPrefs.GetInt("cur_stage"));
		// The level loaded is "stage" plus the first shuffled id, and its name for the player is
		// "Stage 1".
		Assert.Equal("stage" + saved[0], Application.loadedLevelName);
		Assert.Equal("Stage 1", former.FName);
		// The music becomes one of the three later tracks.
		Assert.Contains(GameObject.Find("SFX").GetComponent<sfx_driver>().cur_music.name, new[] { "music_two", "music_three", "music_four" });
	}

	/// <summary>
	/// Normal draws nine stages from 21 to 30 and ends on 41; Hard draws from 31 to 40 and ends on
	/// 42.
	/// </summary>
	[Theory]
	[InlineData("Normal", "Normal", 21, 41)]
	[InlineData("Hard", "Hard", 31, 42)]
	public void NormalAndHardEndOnTheirFinalStage(string button, string hardness, int first, int last)
	{
		Boot();
		Click("Start");
		Click(button);
		Assert.Equal(hardness, former.hardness);
		int[] saved = PlayerPrefs.GetString("Saved").Split(',').Select(int.Parse).ToArray();
		Assert.Equal(10, saved.Distinct().Count());
		Assert.Equal(last, saved[9]);
		Assert.All(saved.Take(9), n => Assert.InRange(n, first, first + 9));
	}

	[Fact]
	public void ShareButtonsOpenTheirShareAddresses()
	{
		Boot();
		Click("socfbook");
		Click("socGoog");
		Click("soctweet");
		// The addresses are recorded in click order.
		Assert.Equal(3, Application.openedURLs.Count);
		Assert.StartsWith("http://www.facebook.com/sharer/sharer.php?u=", Application.openedURLs[0]);
		Assert.StartsWith("https://plus.google.com/share?url=", Application.openedURLs[1]);
		Assert.StartsWith("http://twitter.com/intent/tweet?text=", Application.openedURLs[2]);
	}

	// Level "cont": the stage buttons "0".."9" and "exit", each sending SetName then AfterCall.
	void Continue(int reached)
	{
		// The reached value is written as cur_stage and decides which of the ten stage buttons
		// unlock.
		Saved("13,11,12,14,15,16,17,18,19,20", reached);
		Boot();
		// Set after Boot, so it replaces the main-menu hook; level "main" is already built by
		// then.
		Host.levelLoaded = level =>
		{
			if (level != "cont") return;
			GameObject c = Obj("Cont");
			c.AddComponent<cont_awake>();
			for (int i = 0; i < 10; i++)
			{
				GameObject b = Button(i.ToString(), c, (null, "SetName"), (c, "AfterCall"));
				b.AddComponent<Click_l>();
				b.AddComponent<UIButtonScale>();
				b.AddComponent<con_but>();
				Obj("Done", b);
				Obj("Locked", b);
			}
			Button("exit", c, (null, "SetName"), (c, "AfterCall")).AddComponent<Click_l>();
		};
		Click("Start");
		// Click runs one frame after choosing Cont, and one more frame follows before the tests
		// check the stage buttons.
		Click("Cont");
		Host.Frame();
	}

	[Fact]
	public void ContinueShowsDoneAndLockedAndStartsAnUnlockedStage()
	{
		// With stage 3 reached, button "3" shows Done, while button "4" shows Locked with its
		// scale and message scripts off, and a click on it is refused.
		Continue(3);
		Assert.Equal("cont", Application.loadedLevelName);
		Assert.Equal("none", former.mButton);
		GameObject open = GameObject.Find("3"), locked = GameObject.Find("4");
		Assert.True(open.transform.Find("Done").gameObject.activeInHierarchy);
		Assert.False(open.transform.Find("Locked").gameObject.activeInHierarchy);
		Assert.True(locked.transform.Find("Locked").gameObject.activeInHierarchy);
		Assert.False(locked.transform.Find("Done").gameObject.activeInHierarchy);
		Assert.False(locked.GetComponent<UIButtonScale>().enabled);
		Assert.False(locked.GetComponent<UIButtonMessage>().enabled);
		Assert.False(Host.Click(locked));
		// Button "2" loads the third id of the saved list 13,11,12, that is stage12, and the
		// player-facing name counts from one: "Stage 3".
		Click("2");
		Assert.Equal("stage12", Application.loadedLevelName);
		Assert.Equal(2, former.index);
		Assert.Equal("Stage 3", former.FName);
	}

	[Fact]
	public void ExitGoesBackToTheMainMenu()
	{
		// Any progress will do here; exit loads "main" again.
		Continue(1);
		Click("exit");
		Assert.Equal("main", Application.loadedLevelName);
	}
}
