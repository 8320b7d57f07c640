using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>Plays the host's scenes with typed commands and returns what they printed.</summary>
static class Play
{
	/// <summary>In this process, from a fresh start, as the host's Main would.</summary>
	public static string Scene(string scene, params string[] commands)
	{
		// The scripts' statics outlive a scene, as in the engine; a fresh start clears them.
		FingerDetector.loaded = FingerDetector.paused = FingerDetector.isPressed = FingerDetector.cancel = false;
		return More(() => Host.Start(scene), commands);
	}

	/// <summary>Goes on from where the last play stopped.</summary>
	public static string More(params string[] commands) => More(null, commands);

	static string More(Action first, string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			first?.Invoke();
			foreach (string command in commands)
				Host.Do(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>The host as its own process, on a machine whose language is LANG.</summary>
	public static string Process(string lang, string arguments, string input)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" " + arguments)
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment["LANG"] = start.Environment["LC_ALL"] = lang;
		using System.Diagnostics.Process host = System.Diagnostics.Process.Start(start);
		host.StandardInput.Write(input);
		host.StandardInput.Close();
		string output = host.StandardOutput.ReadToEnd();
		Assert.True(host.WaitForExit(60000));
		return output;
	}
}
