/*
 * Loads a stage with its pause and sound menus and checks them through clicks and direct calls on
 * the audio driver. Menus hooks the load of "stage3" to build the menu objects, builds
 * GeneralSetup on Easy with the sound driver in a first level, then loads stage3 and runs a frame.
 * Most tests next send SetStart to the splash to begin play. Click asserts that the named object
 * takes the click and then runs a frame. The fields menu and sfx are set by these steps, and sfx
 * stays the same driver across level loads.
 */
using StandIn;
using UnityEngine;
using Xunit;

// The pause menu, the sound menu and the audio driver.
public class PauseAndSoundTests : World
{
	BManager menu;
	sfx_driver sfx;

	// Stands in for the kit's checkbox on BSound, which shows the mute.
	class Checkbox : MonoBehaviour
	{
		/// <summary>
		/// Set is private, so shown changes only through a message named Set sent to BSound.
		/// </summary>
		public bool shown;
		void Set(bool on) { shown = on; }
	}

	// A stage's pause and sound menus: the stage UI, "ScoreLabel" (the stage score) and the buttons.
	void Menus(bool telestage = false)
	{
		Host.levelLoaded = level =>
		{
			// Builds only level "stage3": the BManager on "Menu" with its stage UI, the splash and
			// teleport objects, the pause button and the seven menu buttons.
			if (level != "stage3") return;
			GameObject m = Obj("Menu");
			menu = m.AddComponent<BManager>();
			menu.stage_name = Obj("stage_name");
			menu.stage_score = Obj("ScoreLabel");
			menu.stage_score.AddComponent<UILabel>();
			menu.stage_score.AddComponent<ScorePrint>();
			menu.cam_change = Obj("cam_change");
			menu.joypad = Obj("joypad");
			menu.menu_call = Obj("menu_call");
			// The pause button sits under menu_call and sends StopGame to the menu.
			Button("pause", menu.menu_call, (m, "StopGame"));
			menu.splash = Obj("splash");
			menu.splashout = Obj("splashout");
			menu.teleport = Obj("teleport");
			menu.telestage = telestage;
			GameObject splash = menu.splash;
			splash.AddComponent<splashfade>().BM = m;
			foreach (string b in new[] { "BCont", "BUndo", "BRest", "BQuit" })
				Button(b, m, (null, "myClick"), (m, "AfterCall")).AddComponent<ClickJS>();
			foreach (string b in new[] { "BFx", "BSound", "BMusic" })
				Button(b, m, (null, "SetName")).AddComponent<ClickJS>();
			GameObject.Find("BSound").AddComponent<Checkbox>();
			// The closing splash, the teleport and the stage UI start hidden, and the menu's own
			// steps, such as SetStart, show them.
			menu.splashout.SetActiveRecursively(false);
			menu.teleport.SetActiveRecursively(false);
			foreach (GameObject ui in new[] { menu.stage_name, menu.stage_score, menu.cam_change, menu.joypad, menu.menu_call })
				ui.SetActiveRecursively(false);
		};
		// GeneralSetup is on Easy, which the score label shows; the sound driver is built in the
		// first level, and stage3 finds it again.
		Host.Build(() => { Obj("GeneralSetup").AddComponent<LevelFormer>().hardness = "Easy"; sfx = Sfx(); });
		Host.Frame();
		Application.LoadLevel("stage3");
		Host.Frame();
	}

	static void Click(string name)
	{
		Assert.True(Host.Click(GameObject.Find(name)), name);
		Host.Frame();
	}

	bool UIShown()
	{
		return menu.stage_name.activeInHierarchy && menu.stage_score.activeInHierarchy && menu.cam_change.activeInHierarchy
			&& menu.joypad.activeInHierarchy && menu.menu_call.activeInHierarchy;
	}

	[Fact]
	public void SplashStartsPlayPauseFreezesAndContinueResumes()
	{
		Menus();
		// SetStart ends the splash: the stage UI shows, the splash hides and startwalk stays
		// blocked.
		menu.splash.SendMessage("SetStart");
		Assert.True(UIShown());
		Assert.False(menu.splash.activeInHierarchy);
		Assert.False(startwalk.unblock);
		// The label shows the hardness, two spaces, and then a time of zero.
		Assert.Equal("Easy Level  Time:00:00:00", menu.stage_score.GetComponent<UILabel>().text);
		Click("pause");
		// Pause stops time and mutes the sound driver.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(sfx.audio.mute);
		Assert.False(menu.stage_name.activeInHierarchy || menu.stage_score.activeInHierarchy || menu.joypad.activeInHierarchy);
		Click("BCont");
		Assert.True(UIShown());
		// Continue sets the time scale to 1.2, not 1, and lifts the mute.
		Assert.Equal(1.2f, Time.timeScale);
		Assert.False(sfx.audio.mute);
		Assert.Equal("none", menu.mButton);
		string resumed = menu.stage_score.GetComponent<UILabel>().text;
		// After 61 more frames the label's time has changed, so the clock runs again after the
		// pause.
		Host.Frame(61);
		Assert.NotEqual(resumed, menu.stage_score.GetComponent<UILabel>().text);
	}

	[Fact]
	public void UndoShowsTheStageUIAndTheTeleportOfATeleportStage()
	{
		Menus(telestage: true);
		menu.splash.SendMessage("SetStart");
		Assert.True(menu.teleport.activeInHierarchy);
		Click("pause");
		Assert.False(menu.teleport.activeInHierarchy);
		// Undo brings the stage UI back and, on a teleport stage, the teleport too.
		Click("BUndo");
		Assert.True(UIShown());
		Assert.True(menu.teleport.activeInHierarchy);
	}

	[Fact]
	public void RestShowsTheClosingSplashAndRestartReloads()
	{
		Menus();
		menu.splash.SendMessage("SetStart");
		Click("pause");
		Click("BRest");
		Assert.True(menu.splashout.activeInHierarchy);
		Assert.False(sfx.audio.mute);
		BManager old = menu;
		// Restart is a message to the menu; after a frame, stage3 is loaded again with a new
		// BManager.
		menu.SendMessage("Restart");
		Host.Frame();
		Assert.Equal("stage3", Application.loadedLevelName);
		Assert.NotSame(old, GameObject.Find("Menu").GetComponent<BManager>());
	}

	[Fact]
	public void QuitLeavesTheStageWithTheClosingSplashAndTrackOne()
	{
		Menus();
		menu.splash.SendMessage("SetStart");
		// Track four is set first, so the switch to track one on quit can be seen.
		sfx.MusicLoader(4);
		Click("pause");
		Assert.True(Host.Click(GameObject.Find("BQuit")));
		Assert.True(menu.splashout.activeInHierarchy);
		Assert.Equal("music_one", sfx.audio.clip.name);
		Assert.True(sfx.audio.isPlaying);
		// The closing splash and track one come with the click, while "main" is loaded only after
		// the next frame.
		Host.Frame();
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void SoundMenuSwitchesEffectsAndMusicAndMutes()
	{
		Menus();
		menu.splash.SendMessage("SetStart");
		Collider fx = GameObject.Find("BFx").collider, music = GameObject.Find("BMusic").collider;
		// BFx toggles: the first click sets music, and the second switches to effects mode, which
		// stops the track.
		Click("BFx");
		Assert.True(sfx.music);
		Click("BFx");
		Assert.False(sfx.music);
		Assert.True(sfx.isSound);
		Assert.False(sfx.audio.isPlaying);
		// In effects mode BFx's collider is off and BMusic's is on; after BMusic it is the other
		// way round.
		Assert.False(fx.enabled);
		Assert.True(music.enabled);
		Click("BMusic");
		Assert.True(sfx.music);
		Assert.False(sfx.isSound);
		Assert.True(fx.enabled);
		Assert.False(music.enabled);
		Click("BSound");
		// BSound toggles the listener volume between 0 and 1 together with isMute.
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(sfx.isMute);
		Click("BSound");
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(sfx.isMute);
	}

	[Fact]
	public void ASavedMuteIsShownOnTheSoundButton()
	{
		Menus();
		menu.splash.SendMessage("SetStart");
		// The mute is set on the driver directly; after BMusic the checkbox shows it as on, and
		// after BFx as off.
		sfx.isMute = true;
		Click("BMusic");
		Assert.True(GameObject.Find("BSound").GetComponent<Checkbox>().shown);
		Click("BFx");
		Assert.False(GameObject.Find("BSound").GetComponent<Checkbox>().shown);
	}

	[Fact]
	public void TheDriverSurvivesLevelsAndItsLoaderPicksAndPlaysTracks()
	{
		Menus();
		// The driver found after loading stage3 is the one built in the first level.
		Assert.Same(sfx, GameObject.Find("SFX").GetComponent<sfx_driver>());
		Assert.Equal("music_one", sfx.audio.clip.name);
		Assert.True(sfx.audio.loop && sfx.audio.isPlaying);
		// Loader steps: 2 stops playback and picks one of tracks two to four into cur_music, 3
		// plays that pick, 4 plays track four, and 1 plays track one and lifts a mute.
		sfx.MusicLoader(2);
		Assert.False(sfx.audio.isPlaying);
		Assert.Contains(sfx.cur_music.name, new[] { "music_two", "music_three", "music_four" });
		sfx.MusicLoader(3);
		Assert.Same(sfx.cur_music, sfx.audio.clip);
		Assert.True(sfx.audio.isPlaying && sfx.music);
		sfx.MusicLoader(4);
		Assert.Equal("music_four", sfx.audio.clip.name);
		sfx.audio.mute = true;
		sfx.MusicLoader(1);
		Assert.Equal("music_one", sfx.audio.clip.name);
		Assert.False(sfx.audio.mute);
	}

	[Fact]
	public void InEffectsModeTheLoaderPlaysNoTrack()
	{
		Menus();
		// With effects mode on, steps 2 and 3 neither play a track nor set music.
		sfx.isSound = true;
		sfx.MusicLoader(2);
		sfx.MusicLoader(3);
		Assert.False(sfx.audio.isPlaying);
		Assert.False(sfx.music);
	}

	[Fact]
	public void EffectsPlayOnlyInEffectsModeWithoutOverlapAtARaisedPitch()
	{
		Menus();
		// Outside effects mode, an effect plays nothing.
		sfx.SFX_player(sfx.steps);
		Assert.Empty(sfx.audio.oneShots);
		sfx.MusicLoader(2);
		sfx.AudioSwitch(false);
		Assert.True(sfx.music && sfx.audio.isPlaying && sfx.audio.loop);
		Assert.Same(sfx.cur_music, sfx.audio.clip);
		// In music mode, AudioStop leaves the music playing.
		sfx.AudioStop(sfx.steps);
		Assert.True(sfx.audio.isPlaying);
		sfx.AudioSwitch(true);
		Assert.False(sfx.music);
		Assert.False(sfx.audio.isPlaying);
		sfx.SFX_player(sfx.steps);
		// The second effect adds no one-shot after steps, so steps is the only one recorded, at a
		// pitch between 1 and 1.3.
		sfx.SFX_player(sfx.scare);
		Assert.Single(sfx.audio.oneShots);
		Assert.Equal("steps", sfx.audio.oneShots[0].Key.name);
		Assert.InRange(sfx.audio.pitch, 1f, 1.3f);
		// In effects mode, AudioStop does stop the source.
		sfx.AudioStop(sfx.steps);
		Assert.False(sfx.audio.isPlaying);
	}
}
