/*
 * Checks the menu scene: the music switch and its saved setting, opening and closing the mode
 * picker, Escape, and picking a mode. Most tests play in this process. The language and exit tests
 * run the host as its own process, because the language comes from LANG and the exit scene quits
 * the host.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static float Y(string name) => GameObject.Find(name).transform.localPosition.y;

	[Fact]
	public void MusicSwitchFlipsSettingSpriteAndMusic()
	{
		string start = Play.Scene("menu", "look MusicBut");
		Assert.Contains("audio MusicMenu play", start);
		Assert.Contains("sprite button_music_on", start);

		string off = Play.More("click MusicBut", "look MusicBut", "click PlayBut");
		// The off setting is stored as -1 and the on setting as 0.
		Assert.Equal(-1, PlayerPrefs.GetInt("music"));
		Assert.Contains("audio MusicMenu stop", off);
		Assert.Contains("sprite button_music_off", off);
		Assert.DoesNotContain("audio SoundBomb go", off);

		string on = Play.More("click MusicBut", "look MusicBut");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Contains("audio MusicMenu play", on);
		Assert.Contains("sprite button_music_on", on);
	}

	[Fact]
	public void PickerOpensClosesAndEscapeQuitsWhenClosed()
	{
		Assert.Contains("audio SoundBomb go", Play.Scene("menu", "click PlayBut"));
		Assert.Equal(0, Y("Preview"));
		Play.More("click BackBut");
		Assert.Equal(980, Y("Preview"));

		// With the picker open, the first Escape closes it and only a second Escape quits.
		Play.More("click PlayBut", "key escape");
		Assert.Equal(980, Y("Preview"));
		Assert.False(Engine.quit);
		Assert.Contains("quit", Play.More("key escape"));
		Assert.True(Engine.quit);
	}

	[Theory]
	[InlineData("PreviewBomb", "game_bomb", "PreviewTrain")]
	[InlineData("PreviewVoltage", "game_voltage", "PreviewBomb")]
	[InlineData("PreviewTrain", "game_train", "PreviewVoltage")]
	public void PickingAModeShakesAndLoadsIt(string preview, string scene, string other)
	{
		// The looks right after the click catch the picked and the other preview at their shaken
		// scales; the level loads between 0.8 and 1.2 s.
		string picked = Play.Scene("menu", "click PlayBut", "click " + preview, "look " + preview, "look " + other, "wait 0.8");
		Assert.Contains("audio MusicMenu stop", picked);
		Assert.Contains("audio SoundBomb explosion", picked);
		Assert.Contains(preview + " at (0.0, 0.0, 0.0) scale (1.1, 1.1, 1.0)", picked);
		Assert.Contains(other + " at (0.0, 0.0, 0.0) scale (0.9, 0.9, 1.0)", picked);
		Assert.DoesNotContain("scene " + scene, picked);
		Assert.Contains("scene " + scene, Play.More("wait 0.4"));
	}

	[Fact]
	public void LabelsFollowTheMachineLanguage()
	{
		string german = Play.Process("de_DE.UTF-8", "", "click PreviewBomb\nwait 1.2\n");
		Assert.Contains("label ModeLabel: Auswahlmodus", german);
		Assert.Contains("label BackLabel: Zurück", german);
		Assert.Contains("label ScoreLabel: Punktzahl: 0", german);

		string russian = Play.Process("ru_RU.UTF-8", "", "look BackLabel\n");
		Assert.Contains("label BombLabel: Бомба", russian);
		Assert.Contains("text \"Назад\" font SSSSS", russian);

		// The C locale maps to none of the listed languages, so the labels fall back to English.
		Assert.Contains("label TrainLabel: Train", Play.Process("C", "", ""));
	}

	[Fact]
	public void ExitSceneQuitsAsItLoads()
	{
		// The exit scene quits as it loads, so Main's loop ends before it reads the look command,
		// which therefore prints nothing.
		Assert.Equal("scene exit\nquit\n", Play.Process("C", "exit", "look MenuExit\n"));
	}
}
