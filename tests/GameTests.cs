/*
 * Plays each game scene in this process through Play, which starts the scene fresh and feeds Host
 * commands, then checks what was printed and the state of named objects. The helpers read a named
 * object's height, label text or sprite alpha after the commands have run. A round starts with
 * about 1.1 s for Get Ready, then a press on FingerDetector and the countdown ending with
 * startCounter at 3.5 s. The tests then release early, just after the danger, or never. The
 * engine's state is static and shared, so these tests rely on the assembly setting that turns off
 * parallel runs.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
	static float Y(string name) => GameObject.Find(name).transform.localPosition.y;
	static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;
	static float Alpha(string name) => GameObject.Find(name).GetComponent<UISprite>().color.a;

	/// <summary>Holds on through the countdown and waits, a frame at a time, for the danger.</summary>
	static string HoldUntil(string danger)
	{
		// 1.1 s passes GetReady, whose last event is at 1 s, and 3.6 s passes startCounter at 3.5
		// s; then up to 500 frames, ten seconds, run one by one until Result shows the danger.
		string output = Play.More("wait 1.1", "press FingerDetector", "wait 3.6");
		for (int frame = 0; frame < 500 && Text("Result") != danger; frame++)
			output += Play.More("wait 0.02");
		Assert.Equal(danger, Text("Result"));
		return output;
	}

	[Theory]
	[InlineData("game_bomb", "Ready", @"label Result: \d{5}\n")]
	[InlineData("game_voltage", "0 V", @"Shadow at .* color RGBA\(0\.00, 0\.00, 0\.00, 0\.[3-6]\d\)")]
	[InlineData("game_train", "", @"label Result: 0 V\n")]
	public void RoundSetsLabelsAndCountsDownToTheWait(string scene, string result, string waiting)
	{
		Play.Scene(scene);
		Assert.Equal(result, Text("Result"));
		Assert.Equal("Score: 0", Text("ScoreLabel"));
		Assert.Equal("Best: 0", Text("ScoreBestLabel"));
		Assert.Equal(115, Y("Description"));

		Assert.Contains("audio SoundBomb getready\nlabel Counter: Get Ready!", Play.More("wait 1.1"));
		Assert.Equal(1, Alpha("Target"));

		// 3.7 s after the press is just past startCounter; in scenes without a Shadow the look
		// prints no object Shadow, which the pattern ignores.
		string round = Play.More("press FingerDetector", "wait 3.7", "look Shadow");
		Assert.Equal(-715, Y("Description"));
		Assert.Contains("audio SoundBomb three\nlabel Counter: 3\naudio SoundBomb two\nlabel Counter: 2\naudio SoundBomb one\nlabel Counter: 1\naudio SoundBomb go\nlabel Counter: GO!", round);
		Assert.Matches(waiting, round);
	}

	[Theory]
	[InlineData("game_bomb", "BOOM", "bestbomb", 177)]
	[InlineData("game_voltage", "800 V", "bestvoltage", 147)]
	[InlineData("game_train", "800 V", "besttrain", 147)]
	public void LiftingJustAfterTheDangerWinsPoints(string scene, string danger, string best, int least)
	{
		Play.Scene(scene);
		HoldUntil(danger);
		// The release comes one frame after the danger shows, and the 1.3 s after it is long
		// enough for the next round's Get Ready to print.
		string won = Play.More("wait 0.02", "release FingerDetector", "wait 1.3");
		// The praise stays: nothing overwrites it until the next round.
		Assert.Contains(Text("Result"), new[] { "not bad", "done", "yeah", "master", "cool", "great", "fck yeah" });
		int score = int.Parse(Text("ScoreLabel").Substring("Score: ".Length));
		// The score lies within 28 points of the scene's least, and the best is saved under the
		// scene's own key.
		Assert.InRange(score, least, least + 28);
		Assert.Equal(score, PlayerPrefs.GetInt(best));
		Assert.Equal("Best: " + score, Text("ScoreBestLabel"));
		Assert.Equal(1300, Y("YouMiss"));
		Assert.Contains("label Counter: Get Ready!", won);
	}

	[Fact]
	public void WinInChineseShowsNoPraise()
	{
		CultureInfo machine = CultureInfo.CurrentUICulture;
		// Setting CurrentUICulture makes Application.systemLanguage return Chinese on this thread;
		// finally puts the machine's culture back for later tests.
		CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
		try
		{
			Play.Scene("game_bomb");
			HoldUntil("BOOM");
			Play.More("wait 0.1", "release FingerDetector", "wait 0.5");
			Assert.Equal("BOOM", Text("Result"));
			Assert.True(PlayerPrefs.GetInt("bestbomb") >= 177);
			// After 1.9 s more and a press, the next round's countdown sets Result to five digits
			// again.
			Assert.Matches(@"label Result: \d{5}\n", Play.More("wait 1.9", "press FingerDetector", "wait 3.7"));
		}
		finally
		{
			CultureInfo.CurrentUICulture = machine;
		}
	}

	[Theory]
	[InlineData("game_bomb", "Explosion at .* sprite blow_6")]
	[InlineData("game_voltage", "ElectricShock at .* sprite current_6")]
	[InlineData("game_train", "audio SoundBomb scream")]
	public void HoldingPastTheWindowLoses(string scene, string frames)
	{
		Play.Scene(scene);
		// 15 s is far past any danger; looking at both Explosion and ElectricShock covers two
		// scenes, because a missing object only prints no object.
		string lost = Play.More("wait 1.1", "press FingerDetector", "wait 15", "look Explosion", "look ElectricShock");
		Assert.Matches(frames, lost);
		Assert.Equal(1, Alpha("Blood"));
		Assert.Equal(-107, Y("YouLose"));
		Assert.Equal(0, Alpha("PauseBut"));
	}

	[Theory]
	[InlineData("game_bomb")]
	[InlineData("game_voltage")]
	[InlineData("game_train")]
	public void LiftingEarlyMisses(string scene)
	{
		Play.Scene(scene);
		// The release comes two seconds into the 3.5 s countdown, so it is too early.
		Play.More("wait 1.1", "press FingerDetector", "wait 2", "release FingerDetector");
		Assert.Equal("-----", Text("Result"));
		Assert.Equal(-107, Y("YouMiss"));

		// ReplayMiss reloads the same scene, and another early release misses again.
		Assert.Contains("scene " + scene, Play.More("click ReplayMiss", "press FingerDetector", "wait 3.6", "release FingerDetector", "wait 0.2"));
		Assert.Equal("-----", Text("Result"));
		Assert.Equal(-107, Y("YouMiss"));
	}

	[Fact]
	public void PauseShowsAndResumesAndEscapeLeavesFromAPanel()
	{
		Play.Scene("game_bomb", "wait 1.1", "press FingerDetector", "click PauseBut");
		Assert.Equal(700, Y("Pause"));
		Play.More("release FingerDetector", "click PauseBut");
		Assert.Equal(-107, Y("Pause"));
		Assert.Equal(0, Alpha("PauseBut"));
		Play.More("click No");
		Assert.Equal(700, Y("Pause"));
		Assert.Equal(1, Alpha("PauseBut"));

		// After a replay the description stays hidden, so Escape toggles the pause.
		Play.More("click ReplayMiss", "key escape");
		Assert.Equal(-107, Y("Pause"));
		Play.More("key escape");
		Assert.Equal(700, Y("Pause"));
		Play.More("press FingerDetector", "wait 1", "release FingerDetector");
		Assert.Contains("scene menu", Play.More("key escape"));

		// On first entry the description shows, and Escape leaves too.
		Assert.Contains("scene menu", Play.Scene("game_train", "key escape"));
	}

	[Theory]
	[InlineData("game_bomb", "Menu", "MusicBomb")]
	[InlineData("game_voltage", "Yes", "MusicVoltage")]
	public void LeavingStopsTheMusicAndReplayStartsAtZero(string scene, string leave, string music)
	{
		// Holding for 12 s loses the round before Replay is clicked.
		Play.Scene(scene, "wait 1.1", "press FingerDetector", "wait 12");
		Assert.Contains("scene " + scene, Play.More("click Replay", "wait 0.1"));
		Assert.Equal("Score: 0", Text("ScoreLabel"));
		Assert.Equal(-715, Y("Description"));
		Assert.Equal(1000, Y("YouLose"));

		string left = Play.More("click PauseBut", "click " + leave, "wait 0.1");
		Assert.Contains("audio " + music + " stop\nscene menu", left);
		Assert.False(GameObject.Find(music).audio.isPlaying);
	}

	[Fact]
	public void ModeMusicIsOneCopyThatRestartsInItsScene()
	{
		string first = Play.Scene("menu", "click PreviewTrain", "wait 1.2");
		Assert.Contains("audio MusicTrain play", first);
		MusicTrain music = MusicTrain.Instance;
		Play.More("wait 1.1", "click Menu", "click PreviewTrain", "wait 1.2");
		// After returning, the music object is the same component as before, and a frame after its
		// Stop the audio plays again.
		Assert.Same(music, GameObject.Find("MusicTrain").GetComponent<MusicTrain>());
		Assert.True(music.audio.isPlaying);
		music.Stop();
		Play.More("wait 0.02");
		Assert.True(music.audio.isPlaying);

		// With the music switched off in the menu, the mode plays no music and no SoundBomb
		// sounds.
		string silent = Play.Scene("menu", "click MusicBut", "click PreviewTrain", "wait 1.2", "wait 1.1", "press FingerDetector", "wait 4");
		Assert.DoesNotContain("audio MusicTrain play", silent);
		Assert.DoesNotContain("audio SoundBomb", silent);
	}
}
