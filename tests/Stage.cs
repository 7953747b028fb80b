using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

// A small stage as a level holds it, on cells 30 units apart at height 15: "SFX" in effects mode, the
// marker with its "O dot", the figure "lo" (its clips, anirots and tesmove), the GUI camera and the
// on-screen pad.
public abstract class Stage : World
{
	protected sfx_driver sfx;
	protected GameObject marker, lo;
	protected startwalk walk;
	protected tesmove move;
	// The clips and sounds seen while frames ran.
	protected readonly List<string> clips = new List<string>(), sounds = new List<string>();
	string sound;

	static readonly string[] clipNames = { "idle1", "start", "walks", "rstops", "lstop", "sdrag", "drag", "dstop",
		"swsr", "swsl", "no1", "no3", "nou2", "scares", "exitpo", "idle_exit" };

	// With a level name, the run boots first (GeneralSetup) and the stage is that level's objects.
	protected void Build(Action more = null, string level = null)
	{
		Action stage = () =>
		{
			sfx = Sfx();
			marker = Obj("marker", null, 0, 15, 0);
			Box(marker, 10, "marker");
			GameObject dot = Obj("O dot", marker, 0, 0, 30);
			dot.transform.localEulerAngles = new Vector3(90, 0, 0);
			walk = marker.AddComponent<startwalk>();
			walk.dot = dot.transform;
			lo = Obj("lo", null, 0, 15, 0);
			Animation anim = lo.AddComponent<Animation>();
			foreach (string c in clipNames) anim.AddClip(c, 1, c == "walks" || c == "drag" || c == "exitpo" || c == "idle_exit");
			lo.AddComponent<anirots>().marker = marker.transform;
			move = lo.AddComponent<tesmove>();
			move.marker = marker.transform;
			move.stoper = lo.transform;
			walk.lo = lo;
			walk.GuiCam = Obj("GuiCam", null, 0, 1000, -100).AddComponent<Camera>();
			foreach (string p in new[] { "left", "right", "up", "down" })
				Box(Obj(p, null, p == "left" ? -50 : p == "right" ? 50 : 0, p == "up" ? 1050 : p == "down" ? 950 : 1000, 0), 20, "joy");
			if (more != null) more();
		};
		if (level == null) Host.Build(stage);
		else
		{
			Host.levelLoaded = l => { if (l == level) stage(); else Application.LoadLevel(level); };
			Host.Build(() => Obj("GeneralSetup").AddComponent<LevelFormer>());
			Host.Frame(2);
		}
		sfx.AudioSwitch(true);
		Host.Frame();
	}

	protected static GameObject Cell(string name, string tag, float x, float z, float y = 15, float size = 30)
	{
		GameObject go = Obj(name, null, x, y, z);
		Box(go, size, tag);
		return go;
	}

	// Runs frames, noting each clip the figure starts and each sound started, until done holds.
	protected int Run(Func<bool> done, int limit = 2000)
	{
		return Host.RunUntil(() =>
		{
			foreach (string c in clipNames) if (lo.animation.IsPlaying(c) && (clips.Count == 0 || clips[clips.Count - 1] != c)) clips.Add(c);
			string now = sfx.audio.oneShots.Count > 0 ? sfx.audio.oneShots[0].Key.name : null;
			if (now != null && now != sound) sounds.Add(now);
			sound = now;
			return done();
		}, limit);
	}

	// A press on a pad button for one frame, as a player taps it.
	protected void Press(string button)
	{
		Vector3 p = GameObject.Find(button).transform.position;
		Host.Mouse(true, p.x + Screen.width / 2f, p.y - 1000 + Screen.height / 2f);
		Host.Frame();
		Host.Mouse(false);
	}

	// Frames until the move is over: input open, no turn, the figure on the marker.
	protected int Settle()
	{
		return Run(() => startwalk.unblock && !anirots.ani_wait && !tesmove.tblock
			&& Math.Abs(lo.transform.position.x - marker.transform.position.x) < 0.01f
			&& Math.Abs(lo.transform.position.z - marker.transform.position.z) < 0.01f);
	}
}
