using System;
using System.IO;
using StandIn;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts in an empty world, with the game's shared flags as a fresh run has them.
public abstract class World
{
	protected World()
	{
		Host.Reset();
		startwalk.unblock = true;
		startwalk.hcname = null;
		tesmove.swblock = tesmove.tblock = tesmove.itstop = false;
		tesmove.itstart = true;
		tesmove.c_type = tesmove.w_type = null;
		anirots.ani_wait = anirots.joy_turns = false;
		UIItemSlot.pointerItem = null;
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static Collider Box(GameObject go, float size, string tag = null, bool trigger = false)
	{
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(size, size, size);
		c.isTrigger = trigger;
		if (tag != null) go.tag = tag;
		return c;
	}

	// "SFX" with its AudioSource and an sfx_driver whose clips are named after its fields.
	public static sfx_driver Sfx()
	{
		GameObject go = Obj("SFX");
		go.AddComponent<AudioSource>();
		sfx_driver d = go.AddComponent<sfx_driver>();
		foreach (var f in typeof(sfx_driver).GetFields())
			if (f.FieldType == typeof(AudioClip) && f.Name != "cur_music") f.SetValue(d, new AudioClip(f.Name, 0.5f));
		return d;
	}

	public static string Log(Action act)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { act(); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}

	// A button as the UI kit has it: a collider, the scripts given, and a message for each function
	// (sent to the target, or to the button itself when none is given).
	public static GameObject Button(string name, GameObject parent, params (GameObject target, string function)[] messages)
	{
		GameObject b = Obj(name, parent);
		Box(b, 1);
		foreach (var m in messages)
		{
			UIButtonMessage msg = b.AddComponent<UIButtonMessage>();
			msg.target = m.target;
			msg.functionName = m.function;
		}
		return b;
	}
}
