/*
 * Runs each of the five switch scripts on a built stage and checks, through their fields and where
 * the switch and marker end up, when a switch turns, refuses or stays put. Switch builds the
 * stage, adds the script by reflection, fills its fields by name and waits for the first move to
 * settle. A test then taps the pad, or puts the marker on the switch with OnSwitch, and runs
 * frames. The static flags of startwalk, tesmove and anirots are shared by all scripts, and World
 * resets them before each test.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The five turning switches. Each stands at yaw 90 on the cell ahead (0, 30), its trigger 20
// wide, its probe dots dot1..dot6 beside it at (40, 15, 10 x n); "col1" (tagged "sw_-") is ahead of
// the marker, and langle reads the switch's yaw plus 90.
public class SwitchTests : Stage
{
	GameObject sw;

	MonoBehaviour Switch(Type type)
	{
		MonoBehaviour s = null;
		Build(() =>
		{
			sw = Obj("switch", null, 0, 15, 30);
			Box(sw, 20, trigger: true);
			sw.transform.localEulerAngles = new Vector3(270, 90, 0);
			// The type is known only at run time, so the generic AddComponent is closed over it
			// with MakeGenericMethod and invoked on the switch.
			s = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(sw, null);
			Set(s, "marker", marker.transform);
			GameObject langle = Obj("langle");
			langle.transform.localEulerAngles = new Vector3(0, 180, 0);
			Set(s, "langle", langle.transform);
			// Each dot is a child of the switch, placed by world position.
			for (int i = 1; i <= 6; i++)
			{
				GameObject dot = Obj("dot" + i, sw);
				dot.transform.position = new Vector3(40, 15, 10 * i);
				Set(s, "dot" + i, dot.transform);
			}
			// A small "sw_-" cell at z 18 lies between the marker at z 0 and the switch at z 30,
			// so a step ahead meets it first.
			Cell("col1", "sw_-", 0, 18, 15, 4);
		});
		Settle();
		return s;
	}

	static void Set(object o, string field, object value)
	{
		// A field the type lacks is skipped, so every type can be given the same names: marker,
		// langle and dot1..dot6.
		var f = o.GetType().GetField(field);
		if (f != null) f.SetValue(o, value);
	}

	/// <summary>
	/// Unlike Set, a missing field makes GetField return null, and the read then throws.
	/// </summary>
	static object Get(object o, string field) { return o.GetType().GetField(field).GetValue(o); }

	/// <summary>
	/// Each row holds the switch type, the c_type its turn puts in tesmove, and the marker's end z:
	/// 30 stays on the switch, 60 is one cell past it.
	/// </summary>
	public static readonly TheoryData<Type, string, float> turns = new TheoryData<Type, string, float>
	{
		{ typeof(swtdsc), "swstrip", 30 }, { typeof(swtlsc), "swstrip", 30 },
		{ typeof(swtosc), "swltrip", 60 }, { typeof(swtsc), "swltrip", 60 }, { typeof(swxsc), "swltrip", 60 },
	};

	// A clear path: the switch turns in step with the figure's clip, and a "swltrip" one sends the
	// marker on one more cell.
	[Theory]
	[MemberData(nameof(turns))]
	public void TheSwitchTurnsToTheMarkersHeadingInStepWithTheFigure(Type type, string turn, float markerZ)
	{
		Switch(type);
		Press("left");
		// Waits at most 5 frames for the clip type to leave "start", so the assert below names the
		// turn that began.
		Run(() => tesmove.c_type != "start", 5);
		Assert.Equal(turn, tesmove.c_type);
		// Settle gives -1 past its limit and 0 when nothing was left to move, so a positive count
		// shows the turn ran to its end.
		Assert.True(Settle() > 0);
		Assert.Equal(new Vector3(270, 0, 0), sw.transform.localEulerAngles);
		Assert.Equal(1, sounds.Count(s => s == "switched"));
		Assert.Equal(new Vector3(0, 15, markerZ), marker.transform.position);
		Assert.Equal(markerZ, lo.transform.position.z, 3);
		Assert.Contains(turn == "swstrip" ? "swsr" : "swsl", clips);
	}

	/// <summary>
	/// Each row holds the type, the dot that gets a wall or a hole, whether it is a hole, and the
	/// clip the refusal must show (null when none is checked).
	/// </summary>
	public static readonly TheoryData<Type, int, bool, string> refusals = new TheoryData<Type, int, bool, string>
	{
		{ typeof(swtdsc), 3, false, null }, { typeof(swtlsc), 5, false, null },
		{ typeof(swtosc), 1, true, "no1" }, { typeof(swtsc), 2, false, "no1" }, { typeof(swxsc), 4, true, "no1" },
	};

	// Something at a probe dot the check reads (or a hole under it): the marker goes back 30.
	[Theory]
	[MemberData(nameof(refusals))]
	public void SomethingAtAProbeDotRefusesAndPushesTheMarkerBack(Type type, int dot, bool hole, string clip)
	{
		Switch(type);
		// A hole is a cell below the dot at y -10; a wall is a small block level with it.
		if (hole) Cell("hole", "hole", 40, 10 * dot, -10, 10);
		else Cell("block", "wall", 40, 10 * dot, 15, 4);
		Press("left");
		Assert.True(Run(() => startwalk.unblock) >= 0);
		Host.Frame();
		Assert.Equal(new Vector3(0, 15, 0), marker.transform.position);
		Assert.Equal(new Vector3(270, 90, 0), sw.transform.localEulerAngles);
		Assert.DoesNotContain("switched", sounds);
		if (clip != null) Assert.Contains(clip, clips);
	}

	// The marker stands on the switch with that heading, as startwalk leaves it after a "sw_-" ahead.
	void OnSwitch(float heading)
	{
		marker.transform.position = new Vector3(0, 15, 30);
		marker.transform.localEulerAngles = new Vector3(0, heading, 0);
		startwalk.hcname = "col1";
		startwalk.unblock = false;
		tesmove.swblock = true;
	}

	[Fact]
	public void AnSwtlscAtYaw270ThatReadsALittleOffStillTakesTheMarker()
	{
		MonoBehaviour s = Switch(typeof(swtlsc));
		// A hundredth of a degree under 270; the check must still take it as yaw 270.
		sw.transform.localEulerAngles = new Vector3(270, 269.99f, 0);
		OnSwitch(0);
		Host.Frame(2);
		Assert.True((bool)Get(s, "en_rot"));
	}

	// The pad held on arrival leaves tesmove's stop pending; a refusal clears it, so its clip stays.
	[Fact]
	public void AnSwtoscAtYaw0RefusingHeading90KeepsTheRefusalClip()
	{
		Switch(typeof(swtosc));
		sw.transform.localEulerAngles = new Vector3(270, 0, 0);
		// Kept at the switch's yaw plus 90, now that the switch stands at yaw 0.
		GameObject.Find("langle").transform.localEulerAngles = new Vector3(0, 90, 0);
		Vector3 dot3 = GameObject.Find("dot3").transform.position;
		Cell("block", "wall", dot3.x, dot3.z, dot3.y, 4);
		OnSwitch(90);
		tesmove.itstop = true;
		Host.Frame(3);
		// Pushed back 30 against heading 90, which faces +x, the marker lands at x -30.
		Assert.Equal(new Vector3(-30, 15, 30), marker.transform.position);
		Assert.True(lo.animation.IsPlaying("no3"));
	}

	public static readonly TheoryData<Type> all = new TheoryData<Type> { typeof(swtdsc), typeof(swtlsc), typeof(swtosc), typeof(swtsc), typeof(swxsc) };
	public static readonly TheoryData<Type> shifting = new TheoryData<Type> { typeof(swtosc), typeof(swtsc), typeof(swxsc) };

	[Theory]
	[MemberData(nameof(all))]
	public void AHeadingThatNoBranchTakesLeavesSwitchAndMarker(Type type)
	{
		MonoBehaviour s = Switch(type);
		GameObject.Find("langle").transform.localEulerAngles = Vector3.zero;
		OnSwitch(90);
		// Thirty frames give any turn time to start before the fields are read.
		Host.Frame(30);
		Assert.False((bool)Get(s, "sw_open"));
		Assert.False((bool)Get(s, "en_rot"));
		Assert.Equal(new Vector3(270, 90, 0), sw.transform.localEulerAngles);
		Assert.Equal(new Vector3(0, 15, 30), marker.transform.position);
	}

	[Theory]
	[MemberData(nameof(all))]
	public void AniWaitDropsThePendingCheckUntilItEnds(Type type)
	{
		MonoBehaviour s = Switch(type);
		OnSwitch(0);
		anirots.ani_wait = true;
		Host.Frame(5);
		Assert.False((bool)Get(s, "sw_open"));
		Assert.False((bool)Get(s, "en_rot"));
		Assert.Equal(new Vector3(0, 15, 30), marker.transform.position);
		// swtosc and swtsc are left out of the c_type check.
		if (type != typeof(swtosc) && type != typeof(swtsc)) Assert.Equal("start", tesmove.c_type);
		anirots.ani_wait = false;
		Host.Frame(2);
		Assert.True((bool)Get(s, "en_rot"));
	}

	[Theory]
	[MemberData(nameof(shifting))]
	public void TheMarkerIsSentOnOncePerVisitAndLeavingReArmsIt(Type type)
	{
		MonoBehaviour s = Switch(type);
		// With first already false, en_rot must still come true while the marker stays at z 30.
		Set(s, "first", false);
		OnSwitch(0);
		Host.Frame(2);
		Assert.True((bool)Get(s, "en_rot"));
		Assert.Equal(new Vector3(0, 15, 30), marker.transform.position);
		// Moving the marker off the switch must set first back to true.
		marker.transform.position = new Vector3(0, 15, 0);
		Host.Frame();
		Assert.True((bool)Get(s, "first"));
	}
}
