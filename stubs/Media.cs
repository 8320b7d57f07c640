// Stand-in for the Unity engine's values and media: Vector3, Color, AudioClip, Font, AudioSource
// (prints what it plays) and Animation (a clip is a list of timed events sent to its object).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
	}

	/// <summary>A blank clip: only its name.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>A blank font: only its name.</summary>
	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// This stub prints instead of playing, so isPlaying stays true until Stop; in Unity it
			// turns false when the clip ends.
			isPlaying = true;
			Console.WriteLine("audio " + name + " play");
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("audio " + name + " stop");
		}

		public void PlayOneShot(AudioClip clip) => Console.WriteLine("audio " + name + " " + clip.name);
	}

	public class AnimationState
	{
		public float time;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, List<(float time, string method)>> clips = new Dictionary<string, List<(float, string)>>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		double started;
		int next;

		/// <summary>The clip now playing, or null.</summary>
		public string playing { get; private set; }
		public bool isPlaying => playing != null;

		public AnimationState this[string clip] => states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState();

		/// <summary>Describes a clip as events, each sent to this object's behaviours once its time is reached.</summary>
		public void Describe(string clip, params (float time, string method)[] events) => clips[clip] = new List<(float, string)>(events);

		public bool Play(string clip)
		{
			playing = clips.ContainsKey(clip) ? clip : null;
			started = Engine.time;
			next = 0;
			// Returns true even for a clip that was never described, where Unity's Play returns
			// false; playing is then null.
			return true;
		}

		public void Stop() => playing = null;

		internal void Advance()
		{
			string clip = playing;
			while (clip != null && playing == clip && next < clips[clip].Count && Engine.time - started >= clips[clip][next].time - 1e-6)
				gameObject.SendMessage(clips[clip][next++].method);
			if (clip != null && playing == clip && next == clips[clip].Count)
				playing = null;
		}
	}
}
