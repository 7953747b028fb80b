/*
 * Drives the end of a stage through to the result and finish screens. Run seeds PlayerPrefs with a
 * saved stage order, a difficulty and the position reached, boots a LevelFormer under
 * "GeneralSetup" and writes the moves, time and stage that a finished run leaves. Score then loads
 * "score", whose levelLoaded hook builds GetInfo's labels and buttons before the first frame. The
 * tests read labels and PlayerPrefs, click buttons and check which level loads. Run must come
 * before Score because the result reads the LevelFormer state that Run leaves, while Clock and the
 * quit tests build their own state.
 */
using StandIn;
using UnityEngine;
using Xunit;

// The stage result, the finish screen, the stage clock and what reaches LevelFormer.
public class ResultTests : World
{
	LevelFormer former;
	GetInfo info;

	// GeneralSetup and SFX as a run leaves them, at position index of a saved run that reached reached.
	void Run(int index, int reached)
	{
		// Position maps to stage number through this list: index 0 is stage 13 and index 1 is
		// stage 11, which is why the tests expect "stage13" for the time key and "stage11" after
		// Next.
		PlayerPrefs.SetString("Saved", "13,11,12,14,15,16,17,18,19,20");
		PlayerPrefs.SetString("hards", "Easy");
		// cur_stage is the position reached, so Run(0, 0) finishes the newest open stage and
		// Run(1, 4) replays a stage that was already passed.
		PlayerPrefs.SetInt("cur_stage", reached);
		// The tests later find "GeneralSetup" by name after other levels have loaded, so this
		// object outlives level changes.
		Host.Build(() => { former = Obj("GeneralSetup").AddComponent<LevelFormer>(); Sfx(); });
		former.LoadLevelList();
		former.index = index;
		former.StartLevel(index);
		// The result labels print these two strings verbatim, so 12 and 00:01:05 reappear
		// unchanged in the assertions.
		former.moves = "12";
		former.timestamp = "00:01:05";
		// The stage name is built from the saved order, so at index 0 it is "stage13", the
		// PlayerPrefs key the time is stored under.
		former.stage = "stage" + former.stages[index];
	}

	static UILabel Label(string name, GameObject parent) { return Obj(name, parent).AddComponent<UILabel>(); }

	// Level "score" as it holds the result screen and its buttons.
	void Score()
	{
		// The hook runs on every load, and the level check keeps it from building a result screen
		// inside stage11, cont, main or finita after a button loads one of them.
		Host.levelLoaded = level =>
		{
			if (level != "score") return;
			Obj("Partilclus").AddComponent<ParticleAnimator>();
			GameObject g = Obj("Result");
			info = g.AddComponent<GetInfo>();
			info.compl = Label("compl", g).gameObject;
			info.diff = Label("diff", g).gameObject;
			info.tspent = Label("tspent", g).gameObject;
			info.moves = Label("moves", g).gameObject;
			info.lscore = Label("lscore", g).gameObject;
			info.leveltext = Label("leveltext", g).gameObject;
			info.done = Obj("done", g);
			// done starts inactive, so the later check that it is active shows GetInfo switched it
			// on.
			info.done.SetActiveRecursively(false);
			// A null target sends SetName to the button itself, and AfterCall goes to "Result"
			// where GetInfo sits.
			foreach (string n in new[] { "mexit", "mretry", "mnext" })
				Button(n, g, (null, "SetName"), (g, "AfterCall")).AddComponent<Click>();
		};
		Application.LoadLevel("score");
		// GetInfo fills its labels and saves during this first frame, so the assertions that
		// follow run after it.
		Host.Frame();
	}

	static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

	static void Click(string name)
	{
		// Asserting the click result makes a press that misses its button fail here, not later at
		// a level-name check.
		Assert.True(Host.Click(GameObject.Find(name)));
		Host.Frame();
	}

	/// <summary>
	/// A first finish at position 0 fills every label, stores the time under stage13, raises
	/// cur_stage from 0 to 1, is not a replay, and Next starts index 1, which is stage 11.
	/// </summary>
	[Fact]
	public void ResultShowsTheRunKeepsTheTimeAndNextStartsTheUnlockedStage()
	{
		Run(0, 0);
		Score();
		Assert.Equal("You have completed Stage 1", Text(info.compl));
		Assert.Equal("Difficulty: Easy", Text(info.diff));
		Assert.Equal("Time Spent: 00:01:05", Text(info.tspent));
		Assert.Equal("Moves: 12", Text(info.moves));
		// No time is stored yet for stage13, so the record line shows the high-score text.
		Assert.Equal("Oops! This is your high score", Text(info.lscore));
		Assert.Equal("00:01:05", PlayerPrefs.GetString("stage13"));
		Assert.True(info.done.activeInHierarchy);
		Assert.Equal(1, PlayerPrefs.GetInt("cur_stage"));
		Assert.False(info.replay);
		Click("mnext");
		Assert.Equal("stage11", Application.loadedLevelName);
	}

	[Fact]
	public void AStageWithATimeShowsItAndKeepsTheNewOne()
	{
		// The earlier time is what the record line quotes, and the stored value is then
		// overwritten with this run's 00:01:05.
		PlayerPrefs.SetString("stage13", "00:02:00");
		Run(0, 0);
		Score();
		Assert.Equal("Your time was 00:02:00", Text(info.lscore));
		Assert.Equal("00:01:05", PlayerPrefs.GetString("stage13"));
	}

	[Fact]
	public void AReplayUnlocksNothingAndLeadsBackToContinue()
	{
		// Index 1 is below reached 4, so the run is a replay and cur_stage stays at 4.
		Run(1, 4);
		Score();
		Assert.True(info.replay);
		Assert.Equal(4, PlayerPrefs.GetInt("cur_stage"));
		Click("mexit");
		Assert.Equal("cont", Application.loadedLevelName);
	}

	[Fact]
	public void ReplayNextAlsoLeadsBackToContinue()
	{
		Run(1, 4);
		Score();
		Click("mnext");
		Assert.Equal("cont", Application.loadedLevelName);
	}

	// Reached through Continue, the last stage is unlocked; its first finish still ends the set.
	[Fact]
	public void TheLastStageEndsTheSetOnceThenReplays()
	{
		// Position 9 with reached 9 is the last stage on its first finish, so finished is set and
		// Next goes to "finita".
		Run(9, 9);
		Score();
		Assert.True(info.finished);
		Assert.False(info.replay);
		Click("mnext");
		Assert.Equal("finita", Application.loadedLevelName);
		// Score runs again without Run, so the same LevelFormer state now counts as a replay.
		Score();
		Assert.True(info.replay);
	}

	[Fact]
	public void ExitAfterANewStageGoesToMainAndRetryReloadsTheStage()
	{
		Run(0, 0);
		Score();
		Click("mretry");
		Assert.Equal("stage13", Application.loadedLevelName);
		// After a retry, a second result at the same position leaves cur_stage at 1, and Exit then
		// goes to "main".
		Score();
		Assert.Equal(1, PlayerPrefs.GetInt("cur_stage"));
		Click("mexit");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void DoneScreenShowsTheMoves()
	{
		Run(0, 0);
		Score();
		// DoneScreen is sent directly, and the moves line it writes comes from LevelFormer's "12".
		info.SendMessage("DoneScreen");
		Assert.Equal("Moves: 12", Text(info.leveltext));
	}

	[Fact]
	public void FinishScreenNamesTheSetAndGoesToMain()
	{
		Run(9, 9);
		// PlayerPrefs still says "Easy", so "Hard" on the finish screen shows that it takes the
		// set name from LevelFormer.
		former.hardness = "Hard";
		Host.levelLoaded = level =>
		{
			if (level != "finita") return;
			Obj("Partilclus").AddComponent<ParticleAnimator>();
			GameObject f = Obj("Finish");
			// Finish stays inactive until every field is assigned, so finitas starts only after
			// its label is in place.
			f.SetActiveRecursively(false);
			finitas fin = f.AddComponent<finitas>();
			fin.hardness = Label("set", f).gameObject;
			Button("mExmain", f, (null, "SetName"), (f, "AfterCall")).AddComponent<Click_F>();
			f.SetActiveRecursively(true);
		};
		Application.LoadLevel("finita");
		Host.Frame();
		Assert.Equal("the Hard Level set", Text(GameObject.Find("set")));
		Click("mExmain");
		Assert.Equal("main", Application.loadedLevelName);
	}

	// "ScoreLabel" as a stage holds it, with its clock started.
	UILabel Clock()
	{
		// The hook has no level check, so every level load adds a ScoreLabel.
		UILabel label = null;
		Host.levelLoaded = level =>
		{
			GameObject s = Obj("ScoreLabel");
			label = s.AddComponent<UILabel>();
			s.AddComponent<ScorePrint>();
		};
		Host.Build(() => { former = Obj("GeneralSetup").AddComponent<LevelFormer>(); former.hardness = "Normal"; });
		Host.Frame();
		// Half-second frames make two frames one second, which the 2, 1, 1 frame steps in the next
		// test depend on.
		Host.frameLength = 0.5f;
		GameObject.Find("ScoreLabel").SendMessage("RunScore");
		return label;
	}

	[Fact]
	public void ClockWritesTheSetAndTheTimeOnceASecond()
	{
		UILabel label = Clock();
		Assert.Equal("Normal Level  Time:00:00:00", label.text);
		// Two frames are 1 s, so the clock reads 00:00:01; one more frame (1.5 s) still reads 1,
		// and a fourth (2 s) reads 2.
		Host.Frame(2);
		Assert.Equal("Normal Level  Time:00:00:01", label.text);
		Host.Frame(1);
		Assert.Equal("Normal Level  Time:00:00:01", label.text);
		Host.Frame(1);
		Assert.Equal("Normal Level  Time:00:00:02", label.text);
	}

	[Fact]
	public void SecondsRollIntoMinutesAndHoursAndTheClockKeepsRealSecondsAtAnyTimeScale()
	{
		UILabel label = Clock();
		// With 1.2 as the time scale, 2 × 3661 frames of 0.5 s are 3661 s, or 1 h 1 min 1 s, and
		// the clock shows exactly that, so scaling does not speed it up.
		Time.timeScale = 1.2f;
		Host.Frame(2 * 3661);
		Assert.Equal("Normal Level  Time:01:01:01", label.text);
		Assert.Equal("01:01:01", GameObject.Find("ScoreLabel").GetComponent<ScorePrint>().timestamp);
	}

	[Fact]
	public void MovesTimeAndStageReachLevelFormer()
	{
		Host.levelLoaded = level =>
		{
			GameObject score = Obj("ScoreLabel");
			score.AddComponent<UILabel>();
			score.AddComponent<ScorePrint>();
		};
		Host.Build(() => { former = Obj("GeneralSetup").AddComponent<LevelFormer>(); former.hardness = "Easy"; Sfx(); });
		Host.Frame();
		Application.LoadLevel("stage15");
		Host.Frame();
		// No frame runs between RunScore and SetTimer, so the time handed to LevelFormer is
		// 00:00:00.
		GameObject.Find("ScoreLabel").SendMessage("RunScore");
		GameObject g = GameObject.Find("GeneralSetup");
		// The int 7 is stored as the string "7".
		g.SendMessage("SetMoves", 7);
		g.SendMessage("SetTimer");
		Assert.Equal("7", former.moves);
		Assert.Equal("00:00:00", former.timestamp);
		Assert.Equal("stage15", former.stage);
	}

	/// <summary>
	/// Quit goes to "cont" at 3/4 and 9/9 and to "main" at 3/3 and 9/8.
	/// </summary>
	[Theory]
	[InlineData(3, 4, "cont")]
	[InlineData(3, 3, "main")]
	[InlineData(9, 9, "cont")]
	[InlineData(9, 8, "main")]
	public void QuitGoesToContinueWhenTheNextStageIsOpenElseToMain(int index, int reached, string level)
	{
		Run(index, reached);
		// One frame follows so that the level load checkQuit requests has happened before the name
		// is read.
		GameObject.Find("GeneralSetup").SendMessage("checkQuit");
		Host.Frame();
		Assert.Equal(level, Application.loadedLevelName);
	}
}
