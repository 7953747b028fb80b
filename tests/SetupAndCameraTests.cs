/*
 * Checks LevelSetup and CamPos on a built stage, and CameraMovement on a bare camera. Level builds
 * "maze" with a wall and a floor material, the SFX object and the UI root inside Host.Build, so
 * LevelSetup finds them when it starts; Views puts the main camera and three viewpoints 100 from
 * the centre at height 50 and hands them to CamPos together with four axis objects. The tests run
 * frames and then read textures, volumes, axis names, angles and positions. The sfx field is
 * reassigned by each builder and shared with the test body.
 */
using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

// Stage setup, the camera views and the free camera.
public class SetupAndCameraTests : World
{
	sfx_driver sfx;

	// The level object "maze" with its two materials, "SFX" and "UI Root (2D)".
	Renderer Level(bool mute = false, bool effects = false)
	{
		Renderer r = null;
		Host.Build(() =>
		{
			sfx = Sfx();
			sfx.isMute = mute;
			sfx.isSound = effects;
			// The UI root starts at (5, 100, 7), and after setup only its y has changed, to -200.
			Obj("UI Root (2D)", null, 5, 100, 7);
			GameObject level = Obj("maze");
			r = level.AddComponent<Renderer>();
			r.materials = new[] { new Material("wall"), new Material("floor") };
			level.AddComponent<LevelSetup>();
		});
		return r;
	}

	[Fact]
	public void SetupPutsTheTexturesAndLightmapOnTheLevelAndPlaysTheTrack()
	{
		// An empty maze_shade.png exists only while setup runs and is deleted in finally, so no
		// other test sees it; both materials then carry it as their _LightMap.
		string shade = Path.Combine(AppContext.BaseDirectory, "Resources", "LevelRes", "maze_shade.png");
		File.WriteAllText(shade, "");
		Renderer r;
		try { r = Level(); }
		finally { File.Delete(shade); }
		Assert.Equal("tilewall", r.materials[0].mainTexture.name);
		Assert.Equal("sasuh", r.materials[1].mainTexture.name);
		Assert.Equal("maze_shade", r.materials[0].GetTexture("_LightMap").name);
		Assert.Equal("maze_shade", r.materials[1].GetTexture("_LightMap").name);
		Assert.Equal(new Vector3(5, -200, 7), GameObject.Find("UI Root (2D)").transform.localPosition);
		// Not muted, so the listener volume is 1.
		Assert.Equal(1f, AudioListener.volume);
		// MusicLoader needs one frame before the loaded track is the clip and is playing.
		sfx.MusicLoader(2);
		Host.Frame();
		Assert.True(sfx.music);
		Assert.Same(sfx.cur_music, sfx.audio.clip);
		Assert.True(sfx.audio.isPlaying);
	}

	[Fact]
	public void ASavedMuteStaysAndEffectsModePlaysNoTrack()
	{
		Level(mute: true, effects: true);
		// A saved mute leaves the listener volume at 0, and effects mode keeps MusicLoader from
		// starting a track.
		Assert.Equal(0f, AudioListener.volume);
		sfx.MusicLoader(2);
		Host.Frame();
		Assert.False(sfx.audio.isPlaying);
		Assert.False(sfx.music);
	}

	CamPos views;
	Transform cam;

	// A stage's camera at one side of the maze and its three other viewpoints, each 100 from the centre.
	void Views()
	{
		Host.Build(() =>
		{
			sfx = Sfx();
			// This start position is also the fourth step's target, where the cycle returns after
			// four calls.
			cam = Obj("Main Camera", null, 0, 50, -100).transform;
			// ExitText's y angle starts at 90, and each ChangePos turns it to 270, 0, 180 and back
			// to 90.
			Obj("ExitText").transform.eulerAngles = new Vector3(10, 90, 0);
			GameObject v = Obj("Views");
			views = v.AddComponent<CamPos>();
			views.cam = cam;
			views.cp_b = Obj("cp_b", null, 100, 50, 0).transform;
			views.cp_c = Obj("cp_c", null, 0, 50, 100).transform;
			views.cp_d = Obj("cp_d", null, -100, 50, 0).transform;
			views.AxisUp = Obj("up");
			views.AxisDown = Obj("down");
			views.AxisLeft = Obj("left");
			views.AxisRight = Obj("right");
		});
		Host.Frame();
	}

	string Axes() { return views.AxisUp.name + " " + views.AxisDown.name + " " + views.AxisLeft.name + " " + views.AxisRight.name; }

	[Fact]
	public void ChangePosCyclesTheFourViewpointsAndTheCameraEasesThere()
	{
		Views();
		(Transform view, string axes, float exit)[] cycle =
		{
			(views.cp_b, "down up right left", 270), (views.cp_c, "left right down up", 0),
			(views.cp_d, "right left up down", 180), (null, "up down left right", 90),
		};
		foreach (var step in cycle)
		{
			views.ChangePos();
			// Axes reads the names of the objects held in the fields, so each ChangePos reassigns
			// which object fills which direction.
			Assert.Equal(step.axes, Axes());
			Assert.Equal(new Vector3(10, step.exit, 0), GameObject.Find("ExitText").transform.eulerAngles);
			// After 600 frames of easing the camera is within 0.01 of the viewpoint, and a null
			// view stands for the start position.
			Host.Frame(600);
			Vector3 target = step.view != null ? step.view.position : new Vector3(0, 50, -100);
			Assert.True(Vector3.Distance(target, cam.localPosition) < 0.01f, step.axes);
		}
	}

	[Fact]
	public void TheMusicFadesWhileTheCameraMovesThenEffectsTakeOver()
	{
		Views();
		views.soundfade = true;
		views.ChangePos();
		// After 30 frames the volume is partway down; 120 more frames finish the move, clear
		// soundfade, stop the music and put the volume back to 1.
		Host.Frame(30);
		Assert.InRange(sfx.audio.volume, 0.01f, 0.99f);
		Host.Frame(120);
		Assert.False(views.soundfade);
		Assert.False(sfx.music);
		Assert.False(sfx.audio.isPlaying);
		Assert.Equal(1f, sfx.audio.volume);
	}

	[Fact]
	public void FreeCameraPansStepsAndTurns()
	{
		GameObject c = Obj("Camera", null, 0, 100, 0);
		c.transform.localEulerAngles = new Vector3(0, 0, 0);
		c.AddComponent<Camera>();
		c.AddComponent<CameraMovement>();
		// With half-second frames, one frame of Horizontal at 1 tilts the camera to 45° and moves
		// x by 3.
		Host.frameLength = 0.5f;
		Host.Axis("Horizontal", 1);
		Host.Frame();
		Assert.Equal(45f, c.transform.eulerAngles.x, 3);
		Assert.Equal(new Vector3(3, 100, 0), c.transform.localPosition);
		Host.Axis("Horizontal", 0);
		Host.Axis("Vertical", 1);
		// Vertical moves z by 3 × √2, about 4.24, while y stays at 100.
		Host.Frame();
		Assert.Equal(100f, c.transform.localPosition.y, 3);
		Assert.Equal(3 * 1.41421f, c.transform.localPosition.z, 3);
		Host.Axis("Vertical", 0);
		Host.Key("e", true);
		// One frame with "e" turns the yaw to 2°; two frames with "q" then give -2°, which reads
		// as 358°.
		Host.Frame();
		Assert.Equal(2f, c.transform.eulerAngles.y, 3);
		Host.Key("e", false);
		Host.Key("q", true);
		Host.Frame(2);
		Assert.Equal(358f, c.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TheWheelStepsUpAndDownWithinItsLimits()
	{
		GameObject c = Obj("Camera", null, 0, 100, 0);
		c.AddComponent<Camera>();
		c.AddComponent<CameraMovement>();
		Host.Axis("Mouse ScrollWheel", 0.1f);
		// Eight frames of upward scroll stop at 103, twelve frames downward reach 97, and
		// ScrollCount then reads 0.
		Host.Frame(8);
		Assert.Equal(103f, c.transform.position.y, 3);
		Host.Axis("Mouse ScrollWheel", -0.1f);
		Host.Frame(12);
		Assert.Equal(97f, c.transform.position.y, 3);
		Assert.Equal(0, c.GetComponent<CameraMovement>().ScrollCount);
	}
}
