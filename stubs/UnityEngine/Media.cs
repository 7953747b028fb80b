// Stand-in for the game engine's animation, audio, rendering and resources (UnityEngine). Clips and
// sounds are names with lengths on a clock the host advances; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float length;
		public bool loop;
		public float time;
		public float speed = 1;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public void AddClip(string name, float length, bool loop = false)
		{
			states[name] = new AnimationState { name = name, length = length, loop = loop };
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return name != null && states.TryGetValue(name, out s) ? s : null; }
		}

		// Switches to the clip; a clip already playing goes on.
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			if (playing != null && playing != s) playing.time = 0;
			playing = s;
			return true;
		}

		/// <summary>
		/// Switches at once, unlike Unity, which blends the clips over a fade length.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public bool IsPlaying(string name) { return playing != null && playing.name == name; }
		public bool isPlaying { get { return playing != null; } }

		// A clip that reaches its end stops and rewinds unless it loops.
		internal void Advance(float dt)
		{
			if (playing == null) return;
			playing.time += dt * playing.speed;
			if (!playing.loop && playing.time >= playing.length) { playing.time = 0; playing = null; }
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool mute, loop;
		float clipLeft;
		// The clips started with PlayOneShot that are still sounding, and the time each has left.
		public readonly List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

		public void Play() { clipLeft = clip == null ? 0 : clip.length / pitch; }
		public void Stop() { clipLeft = 0; oneShots.Clear(); }
		public void PlayOneShot(AudioClip c) { oneShots.Add(new KeyValuePair<AudioClip, float>(c, c.length / pitch)); }
		public bool isPlaying { get { return clipLeft > 0 || oneShots.Count > 0; } }

		internal void Advance(float dt)
		{
			if (clipLeft > 0 && !loop) clipLeft -= dt;
			for (int i = oneShots.Count - 1; i >= 0; i--)
			{
				float left = oneShots[i].Value - dt;
				if (left > 0) oneShots[i] = new KeyValuePair<AudioClip, float>(oneShots[i].Key, left);
				else oneShots.RemoveAt(i);
			}
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		/// <summary>
		/// Copies nothing, unlike Unity, which reads screen pixels into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Material(string name) { this.name = name; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string property, Texture texture) { values[property] = texture; }
		public Texture GetTexture(string property) { object v; return values.TryGetValue(property, out v) ? (Texture)v : null; }
		public void SetColor(string property, Color color) { values[property] = color; }
		public Color GetColor(string property) { object v; return values.TryGetValue(property, out v) ? (Color)v : new Color(1, 1, 1); }
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[] { new Material("Default") };
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The shared material itself, unlike Unity, whose material copies it for this renderer on
		/// first use.
		/// </summary>
		public Material material { get { return materials[0]; } }
		public Material sharedMaterial { get { return materials[0]; } }
		public Bounds bounds { get { return Physics.Box(transform, center, size); } }
	}

	public class ParticleAnimator : Component
	{
		public Vector3 force;
		public float sizeGrow;
	}

	public static class Resources
	{
		// A texture for a file under the game's Resources/ folder beside the built game, else null.
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(dir)) return null;
			// Any matching file gives a 1 by 1 texture, unlike Unity, which loads the packed asset
			// as its own type.
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				return new Texture2D(1, 1, TextureFormat.RGB24, false) { name = Path.GetFileNameWithoutExtension(file) };
			return null;
		}
	}
}
