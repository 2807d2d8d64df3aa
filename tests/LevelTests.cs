/*
 * Plays the level scene through console command lines and checks the text the engine prints:
 * sound, spawn, destroy, mute, active and particles lines, and the draws that show lists. Each
 * test calls StartLevel first and then passes command lines to Play; Play, Manager, Score, Lines,
 * Count and the prefs path come from the Player base. Button positions are pixels from the top
 * left of the 1280 by 720 screen. Each wait runs as whole 0.05 s frames, so the times in the
 * asserts count frames. Settings are written to the prefs file before StartLevel so that the start
 * reads them.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The level's jobs, played from the start's level scene (build index 2), then the rules they rest on.
public class LevelTests : Player
{
	/// <summary>
	/// HoldFire ends in a space so that the seconds can be appended, as in hold 1187 570 7.
	/// </summary>
	const string Fire = "tap 1187 570", HoldFire = "hold 1187 570 ", Scope = "tap 1221 335", Pause = "tap 1233 53";
	const string Resume = "tap 620 313", PauseMenu = "tap 620 392", PauseRestart = "tap 620 471", OverRestart = "tap 620 342", OverMenu = "tap 620 428";
	/// <summary>
	/// Multiline, so each sound line must be a whole hit voice line; \r? allows Windows line ends.
	/// </summary>
	const string Voice = @"(?m)^sound hit[123]\w+\r?$";

	/// <summary>
	/// Aims, taps fire once, then waits 0.3 s (six frames) by default for the hit to play out.
	/// </summary>
	static string Shoot(string target, float wait = 0.3f) { return Play("aim " + target, Fire, "wait " + wait); }

	[Fact]
	public void StartingTheLevelDrawsTheHudAndMutesTheEnemyBulletsAtFirst()
	{
		string output = StartLevel() + Play("show");
		foreach (string drawn in new[] { "Score : 0", "Best : 0", "texTargetPointer", "health-bar", "health-bar2", "image paused-btn", "image target-btn", "fire-btn" })
			Assert.Contains(drawn, output);
		Assert.Contains("mute Enemybulletsound true", output);
		// The unmute comes in the four frames that follow 36 frames of waiting.
		Assert.DoesNotContain("mute", Play("wait 1.8"));
		Assert.Contains("mute Enemybulletsound false", Play("wait 0.2"));
	}

	[Fact]
	public void SoundOffSilencesTheLevel()
	{
		File.WriteAllText(prefs, "SoundOn=False\n");
		Assert.Contains("volume 0", StartLevel());
		// The six-second wait passes the launcher's first rocket at 5 s, so its explosion must
		// stay silent as well.
		string output = Play(Fire, "wait 6", "aim Enemy2", Fire, "wait 1");
		Assert.Contains("destroy Enemy2", output);
		Assert.DoesNotMatch("(?m)^sound ", output);
	}

	[Fact]
	public void FiringEmptiesAMagazineOfThirtyThenReloads()
	{
		StartLevel();
		Play(Fire);
		Renderer flash = Manager.muzzleFlash;
		Assert.False(flash.enabled);
		// The flash lags the tap by one frame and lasts for one frame.
		Play("wait 0.05");
		Assert.True(flash.enabled);
		Play("wait 0.05");
		Assert.False(flash.enabled);

		// Seven seconds is 140 held frames; with the tap above as the first shot, 29 more empty
		// the thirty, and the reload follows only after them.
		string[] sounds = Lines(Play(HoldFire + 7)).Where(l => l == "sound FireSound" || l == "sound ReloadSound").ToArray();
		Assert.Equal(Enumerable.Repeat("sound FireSound", 29).Append("sound ReloadSound"), sounds);

		// After a fresh start the first tap fires again, so an emptied magazine does not carry
		// over.
		StartLevel(true);
		Assert.Contains("sound FireSound", Play(Fire));
	}

	[Fact]
	public void HitsDoWhatTheirTagSays()
	{
		StartLevel();
		string output = Shoot("Enemy1");
		Assert.Matches(Voice, output);
		Assert.Contains("spawn LauncherRegdoll(Clone)", output);
		Assert.Contains("destroy Enemy1", output);
		Assert.Equal(10, Score());

		output = Shoot("Enemy2");
		Assert.Matches(Voice, output);
		Assert.Contains("spawn Regdoll(Clone)", output);
		Assert.Contains("destroy Enemy2", output);
		foreach (string enemy in new[] { "Enemy3", "TowerEnemy" }) {
			output = Shoot(enemy, 1);
			Assert.Matches(Voice, output);
			Assert.Contains("spawn bloodSplash(Clone)", output);
			Assert.Contains("destroy " + enemy, output);
		}
		Assert.Equal(40, Score());

		// The helicopter takes five hits: four score nothing, and the fifth destroys it for 30
		// points.
		for (int i = 0; i < 4; i++) Shoot("HeliEnmies");
		Assert.Equal(40, Score());
		Assert.Contains("destroy HeliEnmies", Shoot("HeliEnmies", 1.6f));
		Assert.Equal(70, Score());

		Assert.Contains("sound metalSound", Shoot("Container"));
		output = Shoot("HeliEffct", 1.5f);
		Assert.Contains("spawn heiSmokeEffect(Clone)", output);
		// The smoke appears between 1.5 and 2 s after the shot, not with the hit.
		Assert.DoesNotContain("smokeEffect true", output);
		Assert.Contains("active smokeEffect true", Play("wait 0.5"));
		Assert.Contains("spawn dust(Clone)", Shoot("Sandbags"));
		Assert.Contains("sound concreteSound", Shoot("HeliPad"));
		Assert.Contains("sound woodSound", Shoot("WoodenTower"));
		Assert.Contains("sound concreteSound", Shoot("Ground"));

		// Enemy1, the rocket launcher, died before its first launch.
		Assert.DoesNotContain("particles", Play("wait 6"));
	}

	[Fact]
	public void TheScopeZoomsAndShowsItsOverlay()
	{
		StartLevel();
		string output = Play(Scope, "show");
		Assert.Contains("fov 10", output);
		Assert.Contains("texture 0 0 1280 720 snipper", output);
		output = Play(Scope, "show");
		Assert.Contains("fov 40", output);
		Assert.DoesNotContain("snipper", output);
	}

	[Fact]
	public void PauseSilencesTheGameAndOffersResumeMenuAndRestart()
	{
		StartLevel();
		// LauncherEnemy skips firing while GameManager.isPause is set, yet time runs on.
		string output = Play(Pause, "wait 0.05", "show");
		Assert.Contains("volume 0", output);
		Assert.Contains("active heliAudio false", output);
		foreach (string drawn in new[] { "paused-dialogbox", "image resume", "image menu", "image restart" }) Assert.Contains(drawn, output);
		Assert.DoesNotContain("particles", Play("wait 6"));

		output = Play(Resume, "wait 0.05", "show");
		Assert.Contains("volume 1", output);
		Assert.DoesNotContain("paused-dialogbox", output);
		// By now Time.time is past the launcher's 5 s, so it fires on its first unpaused Update.
		Assert.Contains("particles explosion", Play("wait 0.1"));

		Assert.Contains("level 1", Play(Pause, "wait 0.05", PauseMenu));
		Play("tap 1139 389", "wait 0.05");
		Assert.Contains("level 2", Play(Pause, "wait 0.05", PauseRestart));
	}

	[Fact]
	public void EachRocketExplodesHurtsAndShakesTheCamera()
	{
		StartLevel();
		string output = Play("wait 5.1", "show");
		Assert.Contains("particles explosion", output);
		Assert.Contains("texture 42.5 39.2 174.9 -18 health-bar2", output);
		Assert.DoesNotContain("explosionSound", output);
		Assert.Contains("sound explosionSound", Play("wait 1"));

		// A launch shakes the camera one time in three: the launcher does no harm while this waits.
		GameObject.Find("Enemy1").GetComponent<LauncherEnemy>().damage = 0;
		Transform eye = GameObject.Find("Player").transform;
		// A launch comes every 5 s, so 4000 frames (200 s) leave room for many launches.
		for (int frame = 0; frame < 4000 && !Manager.script.enabled; frame++) Play("wait 0.05");
		Assert.True(Manager.script.enabled);
		Play("wait 0.05");
		// Headbobber moves x by 0.1 either way from the player's x of 0.
		Assert.NotEqual(0, eye.position.x);
		// 0.6 s passes the 0.5 s shake, after which Headbobber restores the rest position and
		// disables itself.
		Play("wait 0.6");
		Assert.False(Manager.script.enabled);
		Assert.Equal(0, eye.position.x);
	}

	[Fact]
	public void GameOverShowsTheAdOnceAndStoresABetterScore()
	{
		StartLevel();
		Shoot("Enemy2");
		string output = Play("wait 51", "show");
		Assert.Equal(1, Count(output, "ad interstitial"));
		foreach (string drawn in new[] { "game-over", "image restart", "image menu" }) Assert.Contains(drawn, output);
		Assert.DoesNotContain("ad", Play("wait 1"));
		// The 10 points of Enemy2 beat the empty best, so they are saved.
		Assert.Contains("bestScore=10", File.ReadAllLines(prefs));
		Assert.Contains("level 2", Play(OverRestart));
	}

	[Fact]
	public void TheRadioPlaysItsSixLinesInOrder()
	{
		StartLevel();
		string[] radio = { "circleBackSound", "ctAffirmSound", "allQuietSound", "anyoneSeeAnythingSound", "nothingHappeningOverHereSound", "ctEnemysSound" };
		Assert.Equal(radio.Select(r => "sound " + r), Lines(Play("wait 31")).Where(l => radio.Any(r => l == "sound " + r)));
	}

	[Fact]
	public void NoShotAndNoScopeUntilTheReloadEnds()
	{
		StartLevel();
		Assert.Contains("sound ReloadSound", Play(HoldFire + 7));
		Assert.Contains("fov 40", Play(Scope, "show"));
		Assert.DoesNotContain("FireSound", Play(HoldFire + 0.5));
		Assert.Contains("sound FireSound", Play("wait 4", HoldFire + 0.3));
	}

	[Fact]
	public void OneHitCountServesEveryHelicopter()
	{
		StartLevel();
		// A clone 15 units behind the player, with copies of the collider and the animation.
		Object.Instantiate(GameObject.Find("HeliEnmies"), new Vector3(0, 7.934039f, -15), Quaternion.identity);
		for (int i = 0; i < 3; i++) Shoot("HeliEnmies");
		Shoot("HeliEnmies(Clone)");
		// Three hits on the original and two on the clone make five, so the shared count destroys
		// the clone while the original stays.
		Assert.Contains("destroy HeliEnmies(Clone)", Shoot("HeliEnmies(Clone)", 1.6f));
		Assert.Equal(30, Score());
		Assert.NotNull(GameObject.Find("HeliEnmies"));
	}

	[Fact]
	public void ADyingSoldierScoresOnce()
	{
		StartLevel();
		foreach (string enemy in new[] { "Enemy3", "TowerEnemy" }) {
			string output = Play("aim " + enemy, HoldFire + 0.9);
			// A 0.9 s hold fires several shots, yet the dying soldier speaks and scores only once.
			Assert.True(Count(output, "spawn prefebFireEffect(Clone)") > 1);
			Assert.Single(Regex.Matches(output, Voice));
		}
		Assert.Equal(20, Score());
	}

	[Fact]
	public void ALowerScoreLeavesTheBestAlone()
	{
		File.WriteAllText(prefs, "bestScore=50\n");
		Assert.Contains("Best : 50", StartLevel() + Play("show"));
		Shoot("Enemy2");
		Play("wait 51");
		// A 10-point game leaves a stored 50 unchanged.
		Assert.Contains("bestScore=50", File.ReadAllLines(prefs));
		Assert.Contains("level 1", Play(OverMenu));
	}
}
