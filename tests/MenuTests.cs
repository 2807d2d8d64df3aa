/*
 * Checks the start menu by driving the game through Player: each test calls Start, then Play with
 * typed commands (screen taps, back, wait, show), and checks the printed lines, PlayerPrefs and
 * the prefs file. Start has to run before Play. Each test gets its own temporary prefs file from
 * the Player constructor.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu's jobs, played from the start's menu scene (build index 1).
public class MenuTests : Player
{
	/// <summary>
	/// Tap coordinates of the menu buttons; the underscore keeps Play_ apart from the inherited
	/// Play method.
	/// </summary>
	const string Play_ = "tap 1139 389", Settings = "tap 1139 475", Share = "tap 1139 562", More = "tap 1139 648";
	const string Music = "tap 634 324", Sound = "tap 634 410", Ok = "tap 627 504", Yes = "tap 423 464", No = "tap 852 464";

	[Fact]
	public void OpeningTheMenuStoresTheSettingsAndDrawsTheButtons()
	{
		// An unreadable SoundOn value is written back as True, while MusicOn=False keeps MenuAudio
		// inactive.
		File.WriteAllText(prefs, "MusicOn=False\nSoundOn=loud\n");
		Start();
		string output = Play("wait 0.05", "show");
		Assert.Contains("active MenuAudio false", output);
		Assert.Null(GameObject.Find("MenuAudio"));
		Assert.Equal(new[] { "MusicOn=False", "SoundOn=True" }, File.ReadAllLines(prefs).OrderBy(l => l));
		foreach (string drawn in new[] { "texture 1 0 368.6 184.3 TITLE-2", "image play", "image settings", "image share", "image more" }) Assert.Contains(drawn, output);

		// With empty prefs, music defaults to on, so MenuAudio exists.
		File.WriteAllText(prefs, "");
		Start();
		Play("wait 0.05");
		Assert.NotNull(GameObject.Find("MenuAudio"));
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
	}

	[Fact]
	public void PlayClicksShowsTheSpinnerAndLoadsTheLevel()
	{
		Start();
		Assert.Equal(new[] { "sound buttonClick", "sound buttonClick", "spinner", "level 2" }, Lines(Play(Play_)).Take(4));
	}

	[Fact]
	public void SettingsToggleMusicAndSoundAndLast()
	{
		Start();
		Assert.Contains("settings-dai", Play(Settings, "show"));
		string output = Play(Music, Ok, "wait 0.05", "show");
		Assert.Equal(new[] { "active MenuAudio false", "sound buttonClick", "sound buttonClick" }, Lines(output).Take(3));
		Assert.DoesNotContain("settings-dai", output);
		Play(Settings);
		// Once sound is turned off, these taps print no click sound.
		Assert.DoesNotContain("sound", Play(Sound, Ok));

		// A fresh Start shows that both toggles were kept.
		Start();
		Assert.Contains("active MenuAudio false", Play("wait 0.05"));
		Assert.DoesNotContain("sound", Play(Settings));
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Contains("active MenuAudio true", Play(Music));
	}

	[Fact]
	public void ShareHandsOnTheTitleAndTheStoreAddress()
	{
		Start();
		Assert.Matches(@"(?m)^share \w.* https://play\.google\.com/store/apps/details\?id=\S+\r?$", Play(Share));
	}

	[Fact]
	public void MoreAppsOpensTheStoreSearch()
	{
		Start();
		Assert.Matches(@"(?m)^url https://play\.google\.com/store/search\?q=\S+\r?$", Play(More));
	}

	[Fact]
	public void BackAsksBeforeQuitting()
	{
		Start();
		Assert.Contains("texQuit", Play("back", "show"));
		Assert.DoesNotContain("texQuit", Play(No, "wait 0.05", "show"));
		Assert.Contains("texQuit", Play("back", "show"));
		// Pressing back while the quit dialog is open closes it, the same as No.
		Assert.DoesNotContain("texQuit", Play("back", "wait 0.05", "show"));
		Assert.Contains("quit", Play("back", Yes));
		Assert.True(Engine.quit);
	}
}
