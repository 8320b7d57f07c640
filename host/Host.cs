// The start: does the engine's part for the game's scripts. It lays out each scene's named
// objects in code (there are no scene files), runs frames and takes typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// The first argument names the starting scene, menu by default; each input line is then one
	/// command, until input ends or Application.Quit sets Engine.quit.
	/// </summary>
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "menu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	/// <summary>Starts afresh and loads the scene through Application.LoadLevel.</summary>
	public static void Start(string scene)
	{
		Engine.Reset();
		// The layout must be set before the frame below loads the level, because LoadPending only
		// invokes it when it is set and would otherwise lay out nothing.
		Engine.layout = Layout;
		// LoadLevel only records the name; the next frame loads it at its end and then calls Awake
		// and Start on the new behaviours.
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	/// <summary>Runs one typed command.</summary>
	public static void Do(string line)
	{
		// A null separator splits on whitespace, and the count of two keeps the rest of the line
		// as one argument, so a name with spaces stays whole.
		string[] words = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		// Invariant culture lets 1.1 parse on machines whose language uses a decimal comma; a wait
		// without a number falls through and is reported as unknown.
		if (words[0] == "wait" && double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
		{
			// One frame per 0.02 s, rounded: wait 1.1 runs 55 frames, or fewer if a frame quits.
			for (int i = 0; i < Math.Round(seconds / Engine.FrameSeconds) && !Engine.quit; i++)
				Engine.Frame();
			return;
		}
		// Escape is held for one frame only, because Engine.Frame clears its keys after Update;
		// any other key is reported as unknown.
		if (words[0] == "key" && arg == "escape")
		{
			Engine.Frame(KeyCode.Escape);
			return;
		}
		if (!new[] { "click", "press", "release", "look" }.Contains(words[0]))
		{
			Console.WriteLine("unknown command: " + line.Trim());
			return;
		}
		GameObject target = GameObject.Find(arg);
		if (target == null)
			Console.WriteLine("no object " + arg);
		else if (words[0] == "click")
			target.SendMessage("OnClick");
		else if (words[0] == "look")
			Console.WriteLine(Look(target));
		else
			target.SendMessage("OnPress", words[0] == "press");
		// The engine's UI sends input within a frame, so a level it asks for loads at that frame's end.
		Engine.LoadPending();
	}

	/// <summary>
	/// Position and scale print to one decimal, followed by a part for each label, sprite, playing
	/// animation or playing audio the object has; the tests match this text.
	/// </summary>
	static string Look(GameObject g)
	{
		string seen = g.name + " at " + g.transform.localPosition + " scale " + g.transform.localScale;
		UILabel label = g.GetComponent<UILabel>();
		if (label != null)
			seen += " text \"" + label.text + "\"" + (label.trueTypeFont != null ? " font " + label.trueTypeFont.name : "");
		UISprite sprite = g.GetComponent<UISprite>();
		if (sprite != null)
			seen += " sprite " + sprite.spriteName + " color " + sprite.color;
		if (g.animation != null && g.animation.isPlaying)
			seen += " playing " + g.animation.playing;
		if (g.audio != null && g.audio.isPlaying)
			seen += " playing";
		return seen;
	}

	/// <summary>
	/// The GameObject constructor puts the object in the scene at once, so the level being loaded
	/// counts it as new.
	/// </summary>
	static GameObject Obj(string name, float y = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.localPosition = new Vector3(0, y, 0);
		return g;
	}

	/// <summary>
	/// Returns the object for chaining; the call order matters, because GetComponent and
	/// SendMessage walk components in the order they were added.
	/// </summary>
	static GameObject With<T>(this GameObject g) where T : Component, new()
	{
		g.AddComponent<T>();
		return g;
	}

	/// <summary>Lays out the named scene; art and sounds are blank placeholders named after their use.</summary>
	static void Layout(string scene)
	{
		SoundBomb sounds = Obj("SoundBomb").With<AudioSource>().With<SoundBomb>().GetComponent<SoundBomb>();
		// Each public AudioClip field gets a blank clip named after the field, so a one-shot
		// prints as, for example, audio SoundBomb getready.
		foreach (FieldInfo clip in typeof(SoundBomb).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(sounds, new AudioClip(clip.Name));
		switch (scene)
		{
			case "menu":
				Menu();
				break;
			case "exit":
				Obj("MenuExit").With<MenuExit>();
				break;
			case "game_bomb":
			case "game_voltage":
			case "game_train":
				Game(scene);
				break;
		}
	}

	static void Game(string scene)
	{
		Obj("FingerDetector").With<FingerDetector>();
		Animation counter = Obj("Counter").With<UILabel>().With<Animation>().With<CountScript>().animation;
		// Times are seconds after Play: GetReady sends getready at once and targetShow a second
		// later, and CounterAni sends three, two, one and go a second apart and startCounter at
		// 3.5 s.
		counter.Describe("GetReady", (0f, "getready"), (1f, "targetShow"));
		counter.Describe("CounterAni", (0f, "three"), (1f, "two"), (2f, "one"), (3f, "go"), (3.5f, "startCounter"));
		Obj("Description", -715);
		Obj("Pause", 700);
		Obj("YouLose");
		Obj("YouMiss");
		// Blood and the target are hidden until the scripts colour them in.
		Obj("Blood").With<UISprite>().GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
		Obj("Diode").With<UISprite>();
		Obj("Target").With<UISprite>().With<Animation>().GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
		foreach (string name in new[] { "Result", "GameMissDescrLabel", "GameMissLabel", "GameOverLabel", "MenuLabel", "NoLabel", "PauseLabel",
			"ReplayLabel", "ReplayMissLabel", "ScoreLoseLabel", "ScoreLabel", "ScoreMissLabel", "ScoreBestLabel", "YesLabel", "DescrLabel" })
			Obj(name).With<UILabel>();
		Obj("PauseBut").With<UISprite>().With<ButtonClick>();
		foreach (string name in new[] { "Menu", "Replay", "ReplayMiss", "Yes", "No" })
			Obj(name).With<ButtonClick>();
		switch (scene)
		{
			case "game_bomb":
				Obj("MusicBomb").With<AudioSource>().With<MusicBomb>();
				Obj("Beetle").With<UISprite>().With<Animation>();
				foreach (string name in new[] { "Explosion", "Bomb", "Trace" })
					Obj(name).With<UISprite>();
				break;
			case "game_voltage":
				Obj("MusicVoltage").With<AudioSource>().With<MusicVoltage>();
				foreach (string name in new[] { "Shadow", "ElectricShock", "Wire" })
					Obj(name).With<UISprite>();
				Obj("BSwitcher").With<Animation>();
				break;
			case "game_train":
				Obj("MusicTrain").With<AudioSource>().With<MusicTrain>();
				Obj("Traktor").With<Animation>();
				Obj("Train").With<Animation>();
				Obj("Horse").With<UISprite>().With<Animation>();
				Obj("Rails").With<UISprite>();
				break;
		}
	}

	static void Menu()
	{
		Obj("Words").With<Words>();
		Obj("MusicMenu").With<AudioSource>().With<MusicMenu>();
		Obj("Camera").With<Animation>();
		Obj("Preview", 980);
		Obj("MusicBut").With<UISprite>().With<ButtonMenu>();
		foreach (string name in new[] { "PlayBut", "BackBut", "PreviewBomb", "PreviewVoltage", "PreviewTrain" })
			Obj(name).With<ButtonMenu>();
		foreach (string name in new[] { "ModeLabel", "BackLabel", "BombLabel", "VoltageLabel", "TrainLabel", "SSSSS" })
			Obj(name).With<UILabel>();
		// Only this label gets a font here; Find works because SSSSS was created just above.
		GameObject.Find("SSSSS").GetComponent<UILabel>().trueTypeFont = new Font("SSSSS");
	}
}
