// Stand-in for the Unity engine's player loop: frames of 0.02 s virtual time, coroutines, level
// loading, Application, PlayerPrefs, Input and Random. Engine is the part the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const double FrameSeconds = 0.02;
		const double Epsilon = 1e-6;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public long frame;
			public double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static long frame;
		internal static string pendingLevel;

		/// <summary>Virtual seconds since the start.</summary>
		public static double time => frame * FrameSeconds;

		/// <summary>Lays out the named scene's objects; set by the host.</summary>
		public static Action<string> layout;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit { get; internal set; }

		/// <summary>Runs one frame: FixedUpdate, Update, due coroutines, due animation events, then a pending level load.</summary>
		public static void Frame(params KeyCode[] down)
		{
			frame++;
			keysDown.UnionWith(down);
			CallAll("FixedUpdate");
			CallAll("Update");
			keysDown.Clear();
			foreach (Routine r in routines.ToList())
				if (r.owner == null)
					routines.Remove(r);
				else if (r.frame < frame && time >= r.due - Epsilon)
					Step(r);
			foreach (Animation a in objects.ToList().Select(g => g.animation).Where(a => a != null))
				a.Advance();
			LoadPending();
		}

		/// <summary>Clears every object, coroutine, setting and pending load, as a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects)
				g.destroyed = true;
			objects.Clear();
			routines.Clear();
			PlayerPrefs.values.Clear();
			frame = 0;
			pendingLevel = null;
			quit = false;
			Application.loadedLevelName = "";
		}

		internal static bool KeyDown(KeyCode key) => keysDown.Contains(key);

		internal static void Report(Exception e, string where)
		{
			Console.WriteLine("error " + e.GetType().Name + ": " + e.Message + " (" + where + ")");
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour b in objects.SelectMany(g => g.behaviours).ToList())
				b.Call(method, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
				{
					routines.Remove(r);
					return;
				}
			}
			catch (Exception e)
			{
				routines.Remove(r);
				Report(e, r.owner.GetType().Name + " coroutine");
				return;
			}
			r.frame = frame;
			r.due = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		/// <summary>Ends the frame that asked for a level, as input sent within it does: destroys what DontDestroyOnLoad did not keep, lays out the level, then wakes and starts its new behaviours.</summary>
		public static void LoadPending()
		{
			string level = pendingLevel;
			if (level == null)
				return;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => !g.kept).ToList())
				Object.Destroy(g);
			Application.loadedLevelName = level;
			Console.WriteLine("scene " + level);
			int first = objects.Count;
			layout?.Invoke(level);
			List<MonoBehaviour> fresh = objects.Skip(first).SelectMany(g => g.behaviours).ToList();
			foreach (MonoBehaviour b in fresh)
				b.Call("Awake", null);
			foreach (MonoBehaviour b in fresh)
				b.Call("Start", null);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) => Engine.pendingLevel = name;

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}

		/// <summary>The machine's language, from its UI culture (LANG).</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "zh": return SystemLanguage.Chinese;
					case "de": return SystemLanguage.German;
					case "fr": return SystemLanguage.French;
					case "it": return SystemLanguage.Italian;
					case "pt": return SystemLanguage.Portuguese;
					case "pl": return SystemLanguage.Polish;
					case "es": return SystemLanguage.Spanish;
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "ru": return SystemLanguage.Russian;
					default: return SystemLanguage.English;
				}
			}
		}
	}

	/// <summary>Settings kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void Save() { }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.KeyDown(key);
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) => source.Next(min, max);

		/// <summary>Both ends are included.</summary>
		public static float Range(float min, float max) => min + (max - min) * (source.Next(0, (1 << 24) + 1) / (float)(1 << 24));
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }

	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Polish, Portuguese, Russian, Spanish }
}
