// The stand-in host's part: it puts in objects as a loaded level does, runs frames, registers the
// level callback, clicks buttons and sets the input, the way the engine and a player do for the
// example and the tests. It adds no game logic.
using System;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		public static float frameLength = 1 / 60f;
		// Called when a level loads, to put in that level's objects.
		public static Action<string> levelLoaded;

		// Puts in objects as a level holds them: each awakes once all are made and set.
		public static void Build(Action build) { Engine.Build(build); }

		// Application.Quit ends the loop: no frame runs after it.
		public static void Frame(int count = 1) { for (int i = 0; i < count && !Application.quit; i++) Engine.Frame(); }

		// Runs frames until done holds; the number of frames run, or -1 past the limit or after a quit.
		public static int RunUntil(Func<bool> done, int limit = 10000)
		{
			for (int i = 0; i < limit && !Application.quit; i++)
			{
				if (done()) return i;
				Engine.Frame();
			}
			return done() ? limit : -1;
		}

		// A click sends OnClick to the button when its collider is enabled.
		public static bool Click(GameObject button)
		{
			if (button == null || !button.activeInHierarchy || button.collider == null || !button.collider.enabled) return false;
			button.SendMessage("OnClick");
			return true;
		}

		public static void Mouse(bool down, float x = 0, float y = 0)
		{
			if (down) Input.buttons.Add(0); else Input.buttons.Remove(0);
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void Key(string name, bool down) { if (down) Input.keys.Add(name); else Input.keys.Remove(name); }
		public static void Axis(string name, float value) { Input.axes[name] = value; }

		// An empty world: no objects, saved preferences, input or loaded level, time and sound reset.
		public static void Reset()
		{
			Engine.Clear();
			PlayerPrefs.values.Clear();
			Input.buttons.Clear(); Input.keys.Clear(); Input.axes.Clear();
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Application.loadedLevelName = "";
			Application.openedURLs.Clear();
			Application.quit = false;
			levelLoaded = null;
			frameLength = 1 / 60f;
		}
	}
}
