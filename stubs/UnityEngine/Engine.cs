// Stand-in for the game engine's player loop (UnityEngine): the lifecycle (Awake, Start, Update,
// LateUpdate), trigger messages, coroutines, the animation and audio clocks, Destroy and level loads
// at the end of a frame, and SendMessage. The host (StandIn.Host) drives it one frame at a time.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// An exception thrown by a called method leaves Frame and ends the rest of that frame, unlike
	/// Unity, which logs the exception and goes on with the other scripts.
	/// </summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static int building, frameCount;
		internal static string pendingLevel;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Clear()
		{
			objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); coroutines.Clear(); doomed.Clear();
			touching.Clear(); building = 0; pendingLevel = null;
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		// Calls the method on one behaviour; false when it has none.
		internal static bool Call(MonoBehaviour mb, string name, bool hasValue, object value)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object v = hasValue ? value : null;
				if (v != null && !pt.IsInstanceOfType(v)) v = Convert.ChangeType(v, pt);
				if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
				args = new object[] { v };
			}
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		// Calls the method on every behaviour of the object; false when none has it.
		static bool Tell(GameObject go, string name, bool hasValue, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= Call((MonoBehaviour)c, name, hasValue, value);
			return received;
		}

		internal static void SendMessage(GameObject go, string name, bool hasValue, object value)
		{
			// A missing receiver is only printed here, while Unity's default RequireReceiver
			// option logs it as an error.
			if (!go.activeInHierarchy || !Tell(go, name, hasValue, value)) Debug.Log("SendMessage " + name + " has no receiver!");
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", false, null);
		}

		// Queued while objects are put in, else awakes now when active.
		internal static void Wake(MonoBehaviour mb)
		{
			if (building > 0) pendingAwake.Add(mb);
			else if (mb.gameObject.activeInHierarchy) Awake(mb);
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		// Puts in objects as a loaded level does: each awakes once all are made.
		internal static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			MonoBehaviour[] awake = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in awake) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Awake(mb);
		}

		internal static void Frame()
		{
			frameCount++;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && mb.awoken && Live(mb)) { mb.started = true; Call(mb, "Start", false, null); }
			Triggers();
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Live(mb)) Call(mb, "Update", false, null);
			foreach (Coroutine c in coroutines.ToArray())
			{
				// One started or resumed in this frame goes on in a later one.
				if (!coroutines.Contains(c) || c.frame == frameCount) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				c.waited += Time.deltaTime;
				if (c.waited >= c.wait && !c.Step()) coroutines.Remove(c);
			}
			foreach (Animation a in Object.FindObjectsOfType<Animation>()) if (a.enabled) a.Advance(Time.deltaTime);
			foreach (AudioSource s in Object.FindObjectsOfType<AudioSource>()) s.Advance(StandIn.Host.frameLength);
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Live(mb)) Call(mb, "LateUpdate", false, null);
			EndOfFrame();
		}

		static void Triggers()
		{
			List<Collider> all = new List<Collider>(Physics.Colliders());
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Any overlapping pair with a trigger counts, with no rigidbody needed, unlike
					// Unity, which sends trigger messages only when one of the two has a
					// Rigidbody.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Physics.Overlap(a.bounds, b.bounds))
						now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
				Touch(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && all.Contains(a) && all.Contains(b)) Touch(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Touch(Collider a, Collider b, string message)
		{
			Tell(a.gameObject, message, true, b);
			Tell(b.gameObject, message, true, a);
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			foreach (Component c in go.components.ToArray()) Remove(c);
			objects.Remove(go);
			if (go.transform.parent != null) go.transform.parent = null;
		}

		static void Remove(Component c)
		{
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) { behaviours.Remove(mb); coroutines.RemoveAll(r => r.owner == mb); }
		}

		static void EndOfFrame()
		{
			Object[] gone = doomed.ToArray();
			doomed.Clear();
			foreach (Object o in gone)
			{
				if (o is GameObject) { if (!((GameObject)o).destroyed) Remove((GameObject)o); }
				else if (o is Component && !((Component)o).destroyed) Remove((Component)o);
			}
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) Remove(go);
			touching.Clear();
			Application.loadedLevelName = level;
			if (StandIn.Host.levelLoaded != null) Build(() => StandIn.Host.levelLoaded(level));
		}
	}
}
