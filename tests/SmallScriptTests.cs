/*
 * Each test builds one object with one script, runs it through a message or a few frames, and
 * checks one effect. The effects are GraySplash's screenshot texture, joydis hiding the pad,
 * Bclick's log line, FollowTransform tracking its target, spotcontrol's spin and growth, and
 * GeneralAwake's shuffled set.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The small scripts of the menus and of a stage.
public class SmallScriptTests : World
{
	[Fact]
	public void GetShotPutsAScreenSizedTextureOnTheMaterial()
	{
		GameObject g = Obj("Gray");
		Host.Build(() => { g.AddComponent<Renderer>(); g.AddComponent<GraySplash>(); });
		g.SendMessage("GetShot");
		Texture shot = g.GetComponent<Renderer>().sharedMaterial.mainTexture;
		Assert.IsType<Texture2D>(shot);
		Assert.Equal(Screen.width, shot.width);
		Assert.Equal(Screen.height, shot.height);
	}

	[Fact]
	public void LeavingTheJoystickTriggerHidesTheJoystick()
	{
		GameObject pad = null, marker = null;
		Host.Build(() =>
		{
			pad = Obj("Joystick");
			GameObject zone = Obj("zone");
			// The 10-unit marker starts inside the 30-unit trigger zone; moving it to x = 60 takes
			// it out, and one frame delivers the exit.
			Box(zone, 30, trigger: true);
			zone.AddComponent<joydis>();
			marker = Obj("marker");
			Box(marker, 10, "marker");
		});
		Host.Frame();
		Assert.True(pad.activeInHierarchy);
		marker.transform.position = new Vector3(60, 0, 0);
		Host.Frame();
		Assert.False(pad.activeInHierarchy);
	}

	[Fact]
	public void BclickLogsItsLine()
	{
		GameObject b = Obj("b");
		Host.Build(() => b.AddComponent<Bclick>());
		Assert.Contains("HELLO WORLD", Log(() => b.SendMessage("onClick")));
	}

	[Fact]
	public void FollowTransformFollowsItsTargetAndItsFacingWhenAsked()
	{
		GameObject target = Obj("target"), follower = Obj("follower");
		FollowTransform f = follower.AddComponent<FollowTransform>();
		f.targetTransform = target.transform;
		target.transform.position = new Vector3(5, 1, 2);
		target.transform.localEulerAngles = new Vector3(0, 90, 0);
		Host.Frame();
		Assert.Equal(new Vector3(5, 1, 2), follower.transform.position);
		Assert.Equal(0f, follower.transform.eulerAngles.y);
		// Until faceForward is set, only the position follows and the yaw stays at 0.
		f.faceForward = true;
		Host.Frame();
		Assert.Equal(90f, follower.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void SpotSpinsAndGrowsToScaleThree()
	{
		GameObject spot = Obj("spot");
		spot.AddComponent<spotcontrol>();
		// A half-second frame turns the spot 30° and grows its scale to 1.2; twenty more frames
		// leave it capped at 3.
		Host.frameLength = 0.5f;
		Host.Frame();
		Assert.Equal(30f, spot.transform.localEulerAngles.y, 3);
		Assert.Equal(1.2f, spot.transform.localScale.x, 3);
		Host.Frame(20);
		Assert.Equal(3f, spot.transform.localScale.x, 3);
	}

	[Fact]
	public void GeneralAwakePrintsAShuffledHardSet()
	{
		GeneralAwake g = null;
		string log = Log(() => Host.Build(() => g = Obj("g").AddComponent<GeneralAwake>()));
		Assert.Equal("Hard", g.hardness);
		// ToSave ends with a comma, which is trimmed; the numbers left must be 31 to 40, each
		// once, in any order, and the same string must appear in the log.
		int[] listed = g.ToSave.TrimEnd(',').Split(',').Select(int.Parse).ToArray();
		Assert.Equal(Enumerable.Range(31, 10), listed.OrderBy(n => n));
		Assert.Contains(g.ToSave, log);
	}
}
