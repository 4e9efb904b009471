/*
 * Plays the game through Host commands and checks both the printed reports and the live engine
 * state. The constructor sends Console output to a fresh writer and restarts the engine, which
 * resets the scene, input, time scale, volume, quit flag and saved ints, so each test starts at
 * Menu. Tests run one at a time because that engine state is static. Play runs commands and
 * returns only the text they printed, while Car, Speed and Has read the current objects directly.
 * Any saved ints a test needs are set after the constructor, since the restart clears them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		Host.Start();
	}

	string Play(params string[] lines)
	{
		// The length is taken before the commands run, so reports from earlier calls stay out of
		// the result.
		int from = output.GetStringBuilder().Length;
		foreach (var line in lines)
			Host.Run(line);
		return output.ToString().Substring(from);
	}

	static Transform Car
	{
		get { return UnityEngine.Object.FindObjectOfType<PlayerMovment>().transform; }
	}

	static Vector3 Speed
	{
		get { return UnityEngine.Object.FindObjectOfType<Rigidbody>().velocity; }
	}

	static bool Has(string name)
	{
		// Looks only at Engine.objects, so destroyed objects and prefab templates, which Host
		// keeps out of that list, count as absent.
		return Engine.objects.Any(o => o.name == name);
	}

	[Fact]
	public void PlayOpensTheNextSceneOfTheBuildList()
	{
		Assert.Contains("scene Level1", Play("click Play", "wait 0.02"));
	}

	[Fact]
	public void OnlyUnlockedLevelButtonsLoadWithTheBarAndABanner()
	{
		PlayerPrefs.SetInt("numberIn", 2);
		var locked = Play("click Level2", "wait 0.1");
		Assert.Contains("scene Menu", locked);
		Assert.Contains("[Level2] locked", locked);
		var loading = Play("click Level1", "wait 0.04");
		Assert.Contains("Bar fill 0.33", loading);
		Assert.Contains("Loading: Loading Progress : 33.3", loading);
		var level = Play("wait 0.06");
		Assert.Contains("scene Level1", level);
		Assert.Contains("Ad: banner", level);
	}

	[Fact]
	public void ResetSetsProgressBackAndOpensLevel1()
	{
		PlayerPrefs.SetInt("levelReched", 2);
		Assert.Contains("scene Level1", Play("click Reset", "wait 0.02"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelReched"));
	}

	[Fact]
	public void QuitEndsTheProgramFromMenuAndPause()
	{
		Play("click Quit");
		Assert.True(Engine.quit);
		// The quit flag stays set until Start resets it, so the second half needs a fresh start.
		Host.Start();
		Play("click Play", "wait 0.02", "click Pause", "wait 0.02", "click Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void CarSpeedsUpWithCameraScoreAndTimer()
	{
		Play("click Play", "wait 0.5");
		float speed = Speed.z;
		var report = Play("wait 0.5");
		Assert.True(Speed.z > speed);
		Assert.True(UnityEngine.Object.FindObjectOfType<lookat>().transform.position.z > Car.position.z - 12);
		Assert.Contains("Score: " + Car.position.z.ToString("0") + " Km", report);
		Assert.Contains("Timer: Time for Level :9.02", report);
		Assert.Contains("Timer fill 0.90", report);
	}

	[Fact]
	public void KeysAndTouchSteer()
	{
		Play("click Play", "press a", "wait 0.2", "release a");
		Assert.True(Car.position.x < 0);
		Play("touch Right", "wait 0.4", "untouch Right");
		Assert.True(Speed.x > 0);
	}

	[Fact]
	public void BrakingHoldsTheSpeedWithBrakeLightsAndSkidSound()
	{
		Play("click Play", "wait 0.2");
		var braking = Play("press s", "wait 0.2");
		float speed = Speed.z;
		Assert.Contains("BrakeLight1 on\n  BrakeLight2 on", braking);
		Assert.Contains("sound Skid", braking);
		Assert.DoesNotContain("sound Engine", braking);
		Assert.Contains("sound Skid", Play("release s", "touch Skid", "wait 0.2"));
		// Compared to three decimal places.
		Assert.Equal(speed, Speed.z, 3);
		Assert.Contains("sound Engine", Play("untouch Skid", "wait 0.02"));
	}

	[Fact]
	public void JumpOnlyFromTheRoad()
	{
		Play("click Play", "wait 0.1", "press j", "wait 0.1", "release j");
		Assert.True(Car.position.y > 0.6f);
		float rising = Speed.y;
		Play("press j", "wait 0.02", "release j");
		Assert.True(Speed.y < rising);
		Play("wait 1", "touch Jump", "wait 0.1", "untouch Jump");
		Assert.True(Car.position.y > 0.6f);
	}

	[Fact]
	public void KeyAndLampToggleTheHeadlights()
	{
		Assert.Contains("Headlight1 on\n  Headlight2 on", Play("click Play", "wait 0.02", "press l", "wait 0.02"));
		Assert.DoesNotContain("Headlight", Play("release l", "click Lamp", "wait 0.02"));
	}

	[Fact]
	public void ObstaclesBreakAndExplodeAndPassedRoadPiecesGo()
	{
		var broken = Play("click Play", "wait 1.5");
		Assert.False(Has("Box"));
		// Clicking prints nothing, so this output holds exactly one report, and exactly one
		// BrokenBox source line may appear in it.
		Assert.Single(Regex.Matches(broken, "sound BrokenBox"));
		Assert.False(Has("RoadPiece1"));
		Assert.True(Has("RoadPiece2"));
		Play("wait 1.5");
		Assert.False(Has("Barrel"));
		Assert.True(Has("Explosion"));
		Play("wait 5");
		Assert.False(Has("BrokenBox"));
	}

	[Fact]
	public void FallingOffEndsTheGameAfterTheDelayAndMenuSilencesTheSounds()
	{
		var fallen = Play("click Play", "press a", "wait 2.6");
		Assert.Contains("sound Crash", fallen);
		Assert.DoesNotContain("GameOverUI on", fallen);
		Assert.Contains("GameOverUI on", Play("release a", "wait 1"));
		Play("click Menu");
		// No frame runs between the click and this check, so the level's sources are still there
		// to inspect.
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => Assert.False(s.enabled));
		Assert.Contains("scene Menu", Play("wait 0.02"));
	}

	[Fact]
	public void OutOfTimeEndsTheGameRetryReloadsAndTheInterstitialComesOnTheThirdStartOnly()
	{
		PlayerPrefs.SetInt("numberIn", 2);
		var third = Play("click Play", "press s", "wait 11.1");
		Assert.Contains("GameOverUI on", third);
		Assert.DoesNotContain("banner", third);
		Assert.Single(Regex.Matches(third, "interstitial loaded"));
		Assert.Single(Regex.Matches(third, "interstitial shown"));
		Assert.DoesNotContain("no interstitial", third);
		Assert.DoesNotContain("GameOverUI on", Play("click Retry", "wait 0.02"));
		// wait 11.1 runs 555 frames.
		Assert.DoesNotContain("interstitial", Play("wait 11.1"));
	}

	[Fact]
	public void ReachingTheDistanceCompletesTheLevelAndContinueUnlocksTheNext()
	{
		var done = Play("click Play", "wait 7.5");
		Assert.Contains("CompleteUI on", done);
		Assert.Matches("CompleteUI: [1-9][0-9]* Km", done);
		Assert.Contains("Ad: rewarded video shown", done);
		Assert.DoesNotContain("GameOverUI on", Play("wait 4"));
		Assert.Contains("scene Level2", Play("click Continue", "wait 0.02"));
		var menu = Play("click Pause", "wait 0.02", "click MainMenu", "wait 0.4");
		// A newline right after the bracket rules out the locked mark.
		Assert.Contains("[Level2]\n", menu);
		PlayerPrefs.SetInt("levelReched", 3);
		Play("click Play", "wait 7.5", "click Continue");
		// Level1 unlocks 2, so Continue must leave the higher saved value of 3 in place.
		Assert.Equal(3, PlayerPrefs.GetInt("levelReched"));
	}

	[Fact]
	public void TheCompleteScreenComesOnceAndItsMenuOpensMenu()
	{
		Play("click Play", "wait 0.02");
		var manager = UnityEngine.Object.FindObjectOfType<GameManager>();
		manager.WinLevel();
		manager.WinLevel();
		Play("wait 1.1");
		Assert.Single(Regex.Matches(output.ToString(), "rewarded video loaded"));
		Assert.Single(Regex.Matches(output.ToString(), "rewarded video shown"));
		Assert.Contains("scene Menu", Play("click Menu", "wait 0.02"));
	}

	[Fact]
	public void PauseFreezesTheCarAndTimerUntilResumeOrEscape()
	{
		var paused = Play("click Play", "wait 0.5", "click Pause", "wait 0.02");
		Assert.Contains("PausePanel on", paused);
		float z = Car.position.z;
		var still = Play("wait 1");
		// Exact equality: no frame may move the car while it is paused.
		Assert.Equal(z, Car.position.z);
		// The timer text from the later report must already appear in the paused one, so the timer
		// must not have advanced.
		Assert.Contains(Regex.Match(still, "Level :.*").Value, paused);
		Assert.DoesNotContain("PausePanel", Play("click Resume", "wait 0.1"));
		Assert.True(Car.position.z > z);
		// Key names are lower case, because the engine reads KeyCode.Escape as escape.
		Assert.Contains("PausePanel on", Play("press escape", "wait 0.02", "release escape"));
		Assert.DoesNotContain("PausePanel", Play("press escape", "wait 0.02"));
	}

	[Fact]
	public void MainMenuOpensMenuAfterADelay()
	{
		Play("click Play", "wait 0.02", "click Pause", "wait 0.02");
		// After 10 frames the level is still open; 6 more frames must reach Menu.
		Assert.Contains("scene Level1", Play("click MainMenu", "wait 0.2"));
		Assert.Contains("scene Menu", Play("wait 0.12"));
	}

	[Fact]
	public void SoundIsOnAtFirstAndMuteSwitchesAndIsKept()
	{
		var first = Play("click Play", "wait 0.02", "click Pause", "wait 0.02");
		Assert.Contains("volume 1", first);
		Assert.Contains("Mute: mute", first);
		var muted = Play("click Mute", "wait 0.02");
		Assert.Contains("volume 0", muted);
		Assert.Contains("Mute: Unmute", muted);
		// The volume survives the scene change because AudioListener.volume is static and only
		// Engine.Start resets it.
		Assert.Contains("scene Level1, volume 0", Play("click MainMenu", "wait 0.4", "click Play", "wait 0.04"));
	}
}
