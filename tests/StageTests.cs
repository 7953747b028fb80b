/*
 * Drives the figure through Stage's builder: Build lays out the marker, the figure, the pad and
 * any extra cells, Press taps a pad button for one frame, and Settle runs frames until input
 * reopens and the figure stands on the marker, while Run records clips and sounds. Cells are 30
 * apart at height 15, and each pad button has a fixed heading: left is +z at 0°, up is +x at 90°,
 * right is -z at 180° and down is -x at 270°. startwalk.unblock, tesmove's flags and
 * anirots.ani_wait are static and shared, and World resets them before each test.
 */
using StandIn;
using UnityEngine;
using Xunit;

// Walking, the box and the stage exit.
public class StageTests : Stage
{
	[Fact]
	public void APressTurnsTheMarkerAndTheFigureWalksThereAndCountsTheMove()
	{
		Build();
		// The first Settle lets the opening animation end, so the move count taken next is a
		// stable baseline.
		Settle();
		int moves = move.move_count;
		Press("up");
		// The turn has begun within the frame of the press.
		Assert.True(anirots.ani_wait || anirots.joy_turns);
		Assert.True(Settle() > 0);
		Assert.Equal(new Vector3(30, 15, 0), marker.transform.position);
		Assert.Equal(90f, marker.transform.localEulerAngles.y);
		Assert.Equal(90f, lo.transform.localEulerAngles.y);
		Assert.Equal(new Vector3(30, 15, 0), lo.transform.position);
		Assert.Equal(moves + 1, move.move_count);
		// The only one-shot sound noted during the whole move is "turn".
		Assert.Equal(new[] { "turn" }, sounds.ToArray());
		Assert.Contains("start", clips);
		Assert.Contains("walks", clips);
		// rstops must come after walks, and the figure ends on idle1 played at speed 0.2.
		Assert.True(clips.LastIndexOf("rstops") > clips.IndexOf("walks"));
		Assert.Equal("idle1", clips[clips.Count - 1]);
		Assert.Equal(0.2f, lo.animation["idle1"].speed);
	}

	[Fact]
	public void EachPadButtonWalksItsWayAndTheFigureEndsOnTheCell()
	{
		Build();
		Settle();
		(string button, float x, float z, float heading)[] steps =
			{ ("left", 0, 30, 0), ("up", 30, 30, 90), ("right", 30, 0, 180), ("down", 0, 0, 270), ("left", 0, 30, 0) };
		foreach (var s in steps)
		{
			Press(s.button);
			Assert.True(Settle() > 0, s.button);
			Assert.Equal(new Vector3(s.x, 15, s.z), marker.transform.position);
			Assert.Equal(s.heading, marker.transform.localEulerAngles.y);
			Assert.Equal(s.heading, lo.transform.localEulerAngles.y);
			Assert.Equal(s.x, lo.transform.position.x, 3);
			Assert.Equal(s.z, lo.transform.position.z, 3);
		}
	}

	[Fact]
	public void AWallAheadRefusesAndTheMarkerStays()
	{
		// A wall on the next cell plays "no3" and keeps input open, the marker does not move, and
		// the count is unchanged after settling.
		Build(() => Cell("wall", "wall", 0, 30));
		Settle();
		int moves = move.move_count;
		Press("left");
		Assert.True(startwalk.unblock);
		Assert.Equal(new Vector3(0, 15, 0), marker.transform.position);
		Assert.True(lo.animation.IsPlaying("no3"));
		Settle();
		Assert.Equal(moves, move.move_count);
	}

	[Fact]
	public void AHoleUnderTheDotRefusesWithTheClipForWhatIsAhead()
	{
		// The 10-unit hole sits at y = -10 under the dot's cell, so the refusal sets walk.hole and
		// plays "scares".
		Build(() => Cell("hole", "hole", 0, 30, -10, 10));
		Settle();
		Press("left");
		Assert.True(walk.hole);
		Assert.True(startwalk.unblock);
		Assert.Equal(new Vector3(0, 15, 0), marker.transform.position);
		Assert.True(lo.animation.IsPlaying("scares"));
		// Adding a sw_ column above the hole changes the refusal clip to "no1", and a 20-unit wall
		// then changes it to "no3"; sixty frames pass before each new press.
		Cell("col1", "sw_-", 0, 30, 15, 10);
		Host.Frame(60);
		Press("left");
		Assert.True(lo.animation.IsPlaying("no1"));
		Cell("wall", "wall", 0, 30, 15, 20);
		Host.Frame(60);
		Press("left");
		Assert.True(lo.animation.IsPlaying("no3"));
		Assert.Equal(new Vector3(0, 15, 0), marker.transform.position);
	}

	[Fact]
	public void ASwitchAheadIsNamedAndHandedOver()
	{
		// A switch column ahead lets the marker onto its cell, puts its name in the static hcname,
		// sets swblock and keeps input closed.
		Build(() => Cell("col2", "sw_-", 0, 30, 15, 10));
		Settle();
		Press("left");
		Assert.Equal("col2", startwalk.hcname);
		Assert.True(tesmove.swblock);
		Assert.False(startwalk.unblock);
		Assert.Equal(new Vector3(0, 15, 30), marker.transform.position);
	}

	[Fact]
	public void TheFiguresSoundHelpersPlayTheirClips()
	{
		Build();
		foreach (var call in new[] { ("AudioPlay", "steps"), ("BangBang", "boxbang"), ("StopBox", "boxbang"), ("portalsteps", "portalsteps"), ("scare", "scare") })
		{
			// Waiting until the source is silent makes oneShots[0] the clip that the message just
			// played; StopBox plays "boxbang" as BangBang does.
			Host.RunUntil(() => !sfx.audio.isPlaying);
			lo.SendMessage(call.Item1);
			Assert.Equal(call.Item2, sfx.audio.oneShots[0].Key.name);
		}
	}

	GameObject box;

	// A box on the cell at (x, z), a trigger with its render box and one dot "d1" at its centre.
	void Box(float x, float z)
	{
		// The box is a 30-unit trigger with a matching render box and one "ctag" child at its
		// centre, and mtest gets the marker and a ground at y = -15.
		box = Cell("box", "box", x, z);
		box.collider.isTrigger = true;
		box.AddComponent<Renderer>().size = new Vector3(30, 30, 30);
		Obj("d1", box).tag = "ctag";
		mtest m = box.AddComponent<mtest>();
		m.marker = marker.transform;
		m.ground = Obj("ground", null, 0, -15, 0).transform;
	}

	[Fact]
	public void TheBoxIsPushedOneCellWithTheDragClipAndSound()
	{
		// One push moves the box from z = 30 to 60 and the marker onto 30, with the drag clip and
		// the movebox and boxbang sounds, and leaves the tag "box".
		Build(() => Box(0, 30));
		Settle();
		Press("left");
		Assert.True(Settle() > 0);
		Assert.Equal(60f, box.transform.position.z);
		Assert.Equal(new Vector3(0, 15, 30), marker.transform.position);
		Assert.Contains("drag", clips);
		Assert.Contains("movebox", sounds);
		Assert.Contains("boxbang", sounds);
		Assert.Equal("box", box.tag);
	}

	[Theory]
	[InlineData("left", 0, 1)]
	[InlineData("up", 1, 0)]
	[InlineData("right", 0, -1)]
	[InlineData("down", -1, 0)]
	public void TheBoxLandsExactlyOnTheNextCellOnEachHeading(string button, int dx, int dz)
	{
		// The box starts one cell along the button's heading and must end exactly two cells out,
		// for example at z = 60 for "left".
		Build(() => Box(30 * dx, 30 * dz));
		Settle();
		Press(button);
		Assert.True(Settle() > 0);
		Assert.Equal(60f * dx, box.transform.position.x);
		Assert.Equal(60f * dz, box.transform.position.z);
	}

	[Fact]
	public void AWallBeyondTheBoxPushesTheMarkerBack()
	{
		// A wall behind the box plays "nou2" on the next frame, and after settling the marker is
		// back at the start with the box still at z = 30.
		Build(() => { Box(0, 30); Cell("wall", "wall", 0, 60); });
		Settle();
		Press("left");
		Host.Frame();
		Assert.True(lo.animation.IsPlaying("nou2"));
		Assert.True(Settle() >= 0);
		Assert.Equal(new Vector3(0, 15, 0), marker.transform.position);
		Assert.Equal(30f, box.transform.position.z);
	}

	[Fact]
	public void ABoxOverHolesSinksIsGreyedAndInputComesBack()
	{
		GameObject hole = null;
		// A box pushed over the hole sinks to local y = -14.9, is retagged "dummy", gets a red
		// channel of 0.5 and plays "boxdrop"; the hole object is gone and input reopens.
		Build(() => { Box(0, 30); hole = Cell("hole", "hole", 0, 60, -10, 10); });
		Settle();
		Press("left");
		Assert.True(Settle() > 0);
		Assert.Equal(-14.9f, box.transform.localPosition.y);
		Assert.Equal("dummy", box.tag);
		Assert.Equal(0.5f, box.renderer.material.GetColor("_Color").r);
		Assert.Contains("boxdrop", sounds);
		Assert.Null(GameObject.Find("hole"));
		Assert.True(startwalk.unblock);
	}

	[Fact]
	public void TheExitTakesTheFigureThroughThePortalAndEndsTheStage()
	{
		levelchange exit = null;
		GameObject particle = null, splash = null, cube = null, shadow = null;
		BManager menu = null;
		Build(() =>
		{
			GameObject score = Obj("ScoreLabel");
			score.AddComponent<UILabel>();
			score.AddComponent<ScorePrint>();
			Obj("portal").AddComponent<Animation>();
			shadow = Obj("shadow_lime");
			particle = Obj("particle");
			particle.AddComponent<ParticleAnimator>();
			splash = Obj("splash");
			splash.SetActiveRecursively(false);
			cube = Obj("cube", null, 0, -20, 30);
			menu = Obj("Menu").AddComponent<BManager>();
			menu.stage_name = Obj("stage_name");
			menu.stage_score = Obj("stage_score");
			menu.cam_change = Obj("cam_change");
			menu.joypad = Obj("joypad");
			menu.menu_call = Obj("menu_call");
			Obj("Main Camera", null, 0, 200, -200).AddComponent<SmoothLookAt>();
			GameObject e = Cell("exit", "exit", 0, 30);
			e.collider.isTrigger = true;
			exit = e.AddComponent<levelchange>();
			exit.lo = lo;
			exit.particle = particle;
			exit.splash = splash;
			exit.cube = cube;
			exit.frame = Obj("frame", null, 0, -20, 30);
			exit.text = Obj("text", null, 0, -20, 30);
			exit.menu = menu.gameObject;
		}, "stage7");
		// The clock starts here, and the 130 frames before the press give the 00:00:02 that later
		// reaches LevelFormer.
		GameObject.Find("ScoreLabel").SendMessage("RunScore");
		Host.Frame(130);
		Press("left");
		// Frames run until the splash appears, which marks the end of the portal sequence checked
		// below.
		Assert.True(Run(() => splash.activeInHierarchy) > 0);
		LevelFormer former = GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
		Assert.Equal("stage7", former.stage);
		Assert.Equal("00:00:02", former.timestamp);
		Assert.Equal(move.move_count.ToString(), former.moves);
		// Only the portal sounds are noted, and idle_exit follows exitpo.
		Assert.Equal(new[] { "enterportal", "port" }, sounds.ToArray());
		Assert.True(clips.IndexOf("idle_exit") > clips.IndexOf("exitpo"));
		Assert.False(GameObject.Find("portal").animation.enabled);
		Assert.Equal(10f, particle.GetComponent<ParticleAnimator>().sizeGrow);
		Assert.False(cube.activeInHierarchy);
		Assert.False(shadow.activeInHierarchy);
		Assert.False(menu.joypad.activeInHierarchy);
		Assert.False(lo.activeInHierarchy);
		// The particle ends at least 1000 up and is the camera's look target.
		Assert.True(particle.transform.localPosition.y >= 1000);
		Assert.Same(particle.transform, GameObject.Find("Main Camera").GetComponent<SmoothLookAt>().target);
		// GameOver, sent after the stage has ended, loads the result level.
		exit.SendMessage("GameOver");
		Host.Frame();
		Assert.Equal("score", Application.loadedLevelName);
	}
}
