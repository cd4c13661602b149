// Each job played through the example's scenes and commands, then the rules the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using GameGlobalInfo;

/// <summary>
/// The engine's object list and the console writer are static and shared, so each test loads a
/// scene to rebuild what it checks. xUnit makes a new instance for each test, so the constructor
/// below runs before every one.
/// </summary>
public class JobTests {
	// The scripts keep static state: each test starts on level 1, sound on, nothing saved, an 800 x 480 screen.
	public JobTests() {
		GlobalInfo.selLevelNo = 0;
		GlobalInfo.soundFlag = true;
		PlayerPrefs.SetInt("MaxLevel", 0);
		// The next Play call installs a fresh writer, so the output of this setup is discarded.
		Play("screen 800 480");
	}

	// Types the lines as a player would; returns what the program printed.
	static string Play(params string[] lines) {
		StringWriter output = new StringWriter();
		// Each call takes over Console, so the returned text holds only what these lines printed.
		// Lines printed while a scene is being built are already dropped by Engine.Print.
		Console.SetOut(output);
		foreach (string line in lines) Program.Run(line);
		return output.ToString();
	}
	static void Has(string output, params string[] parts) {
		// These are substring checks, so a part that spans several lines joined by \n pins the
		// exact order and adjacency of those printed lines.
		foreach (string part in parts) Assert.Contains(part, output);
	}
	/// <summary>
	/// Hidden objects are found too, so this returns false for them. A name that no object has
	/// makes it throw NullReferenceException.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name).activeInHierarchy;
	static PlayerController Player => GameObject.Find("Shark").GetComponent<PlayerController>();
	static float Speed => Player.rigidbody.velocity.z;
	static float Walk => Player.playerAnimation["PlayerWalk"].speed;
	/// <summary>
	/// This alternates BoatMan and BoatWoman triggers starting with BoatMan. For example, eaten 5
	/// gives BoatMan, BoatWoman, BoatMan, BoatWoman, BoatMan. Only the output of the given lines is
	/// returned.
	/// </summary>
	static string Level(int eaten, params string[] lines) {
		Play("load GamePlay 1");
		Play(Enumerable.Range(0, eaten).Select(i => i % 2 == 0 ? "trigger BoatMan" : "trigger BoatWoman").ToArray());
		return Play(lines);
	}

	[Fact]
	public void MainMenuOpens() {
		GlobalInfo.soundFlag = false;
		Has(Play("load MainMenu"), "AdMob Standard banner shown at BoRight", "interstitial", "sprite sound_2", "volume 0");
	}

	[Fact]
	public void SoundOnAndOff() {
		Has(Play("load MainMenu", "click PressSound", "click PressSound"), "volume 0\nSoundButton sprite sound_2\nvolume 1\nSoundButton sprite sound_1");
	}

	[Fact]
	public void MenuExitDialog() {
		Has(Play("load MainMenu", "click ShowExitWin", "click PressNo", "click ShowExitWin", "click PressYes"),
			"MainWin hidden\nExitWin shown", "MainWin shown\nExitWin hidden", "quit");
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void MoreGamesAndRate() {
		Has(Play("load MainMenu", "click PressMore", "click PressRate"), "open https://play.google.com/store/apps/developer?id=", "details?id=");
	}

	[Fact]
	public void PlayOpensLevelSelect() {
		GlobalInfo.hideBanner = false;
		// EndsWith requires the level load to be the very last thing printed, directly after the
		// interstitial.
		Assert.EndsWith("interstitial shown at Default\nlevel SelectLevel loaded\n", Play("load MainMenu", "click LoadSelectLevel"));
		Assert.True(GlobalInfo.hideBanner);
	}

	[Fact]
	public void LoadingScreen() {
		Has(Play("load Loading"), "AdMob banner removed\nlevel GamePlay 1 loaded");
	}

	[Fact]
	public void LevelStart() {
		GlobalInfo.selLevelNo = 2;
		Has(Play("load GamePlay 1"), "SharkSimulator_2\nChartboost interstitial shown at Default\nShark plays Music", "LevelSet3 shown", "\"8 / 0\"", "\"Level 3\"\nLevelLabel shown");
		Assert.True(Player.timeSlider.value > 0.99f && Player.transform.position.x == 2000);
		// 40 frames at 0.02 s each are 0.8 s of game time.
		Has(Play("frames 40"), "LevelLabel hidden");
	}

	[Fact]
	public void SwimAndSteer() {
		Play("load GamePlay 1", "frames 3");
		Assert.True(Player.transform.position.z < 0);
		Has(Play("stick Vertical 1", "frames 1", "stick Horizontal -1", "frames 1"), "Splash shown", "Shark animation LeftRound");
		Assert.True(Speed > 799 && Player.transform.forward.x < 0);
	}

	[Fact]
	public void Dash() {
		Play("load GamePlay 1", "key UpArrow");
		Assert.True(Speed == 3500 && Walk == 7);
		Play("frames 36");
		// 36 frames are 0.72 s of game time, after which the dash is expected to have ended
		// completely.
		Assert.True(Speed == 0 && Walk == 1);
	}

	[Fact]
	public void Jump() {
		Has(Play("load GamePlay 1", "click Jump"), "Shark animation Jump");
		Assert.Equal(800, Speed);
		Has(Play("frames 50"), "Shark animation PlayerWalk");
	}

	[Fact]
	public void Roar() {
		Has(Play("load GamePlay 1", "click OnPlayerVoice"), "Shark plays Roar");
	}

	[Fact]
	public void EatPeople() {
		Play("load GamePlay 1");
		Player.timeSlider.value = 0.5f;
		GameObject person = GameObject.FindGameObjectsWithTag("BoatWoman")[0];
		Has(Play("trigger BoatWoman"), "Eat\nMouth plays WomanScream\nKillWater particles play\nBlood particles play\nboatmanScore reads \"5 / 1\"\nMan hidden\nBoatWoman hidden");
		Assert.True(Player.playerAnimation["Eat"].speed == 2.2f && !person.activeSelf);
		// Eating one person is expected to raise the time bar from 0.5 to 0.8, compared to 3
		// decimal places.
		Assert.Equal(0.8f, Player.timeSlider.value, 3);
	}

	[Fact]
	public void LevelComplete() {
		// Five people eaten, then 50 frames (1 s), is expected to finish level 1 and save MaxLevel
		// as 1.
		Has(Level(5, "frames 50"), "time scale 0\nChartboost interstitial shown at Default\nTouchController hidden\nControls hidden\nFadePlane colour RGBA(0, 0, 0, 0.7)\nMouth stops\nPlayerPrefs MaxLevel = 1\nCongratWin shown");
	}

	[Fact]
	public void TimeRunsOut() {
		// 1990 frames are 39.8 s of game time and play must still be going. The next 15 frames
		// (0.3 s) are expected to bring the death.
		Play("load GamePlay 1", "frames 1990");
		Assert.Equal(GlobalInfo.enumGameState.Ingame, GlobalInfo.gameState);
		Has(Play("frames 15"), "interstitial shown at Default\nShark animation Death");
		Has(Play("frames 150"), "FadePlane colour", "FailedWin shown");
	}

	[Fact]
	public void Bumps() {
		Has(Play("load GamePlay 1", "trigger Building", "trigger Deck", "frames 19"), "Shark plays Break\nMouth plays Break", "DeckParticles particles play");
		// The deck hides on the 20th frame after its trigger, 0.4 s in, and not before.
		Has(Play("frames 1"), "Deck hidden");
		Play("collide Plane", "stick Vertical 1", "frames 1", "click Jump");
		// While the shark touches the Plane, the rotation stays free, there is no splash and a
		// jump is refused.
		Assert.False(Player.rigidbody.freezeRotation || Shown("Splash") || Player.playerAnimation.IsPlaying("Jump"));
		Play("leave Plane", "frames 1");
		Assert.True(Player.rigidbody.freezeRotation && Shown("Splash"));
	}

	[Fact]
	public void TargetMarkers() {
		// Splitting on "Target (" gives one more piece than matches, so 7 means six markers in the
		// last markers line after loading.
		Assert.Equal(7, Play("load GamePlay 1").Split('\n').Last(line => line.StartsWith("markers")).Split("Target (").Length);
		Has(Play("stick Vertical 1", "frames 20"), "markers: none");
	}

	[Fact]
	public void PauseMenu() {
		Has(Play("load GamePlay 1", "click GamePause", "click GameResume"), "time scale 0", "PauseWin shown", "PauseWin hidden", "time scale 1");
		Has(Play("key Escape", "click ShowExit", "click quitNoButtonPress"), "ExitWin shown", "TouchController shown\nControls shown\nShark plays Music\nExitWin hidden");
		Has(Play("key Escape", "click Replay", "click GamePause", "click LoadMainMenu"), "level GamePlay 1 loaded", "level MainMenu loaded");
		Has(Play("load GamePlay 1", "click GamePause", "click ShowExit", "click quitYesButtonPress"), "quit");
		Has(Play("load GamePlay 1", "click GamePause", "click Exit"), "quit");
	}

	[Fact]
	public void AfterALevel() {
		Has(Level(5, "frames 50", "click NextLevel"), "LevelSet2 shown");
		Has(Play("frames 2200", "click Retry"), "FailedWin shown", "level GamePlay 1 loaded", "LevelSet2 shown");
	}

	[Fact]
	public void LevelKeys() {
		// The Alpha6 key is expected to make PlayerController.Start throw. Engine.Send catches the
		// exception and prints it, so the test goes on.
		Has(Play("load GamePlay 1", "key Alpha4", "key Alpha6"), "LevelSet4 shown", "IndexOutOfRangeException in PlayerController.Start");
	}

	[Fact]
	public void GuiScaling() {
		// The screen is twice the 800 x 480 set in the constructor, and the test expects the
		// background and title positions and the font size to scale with it.
		Has(Play("screen 1600 960", "load MainMenu", "show Background", "show Title"), "pixelInset (0, 0, 1600, 960)", "pixelOffset (800, 840), fontSize 80");
	}

	[Fact]
	public void NoDashJumpOrRoarWhenTimeIsOut() {
		Play("load GamePlay 1");
		Player.timeSlider.value = 0;
		// With no time left, none of these clicks may print any line about the shark, such as an
		// animation or a sound.
		Assert.DoesNotContain("Shark", Play("click RunPlayer", "click Jump", "click OnPlayerVoice"));
	}

	[Fact]
	public void EatingRules() {
		Play("load GamePlay 1", "stick Vertical -1");
		// With the stick pulled back, touching a BoatMan must print nothing.
		Assert.Equal("", Play("trigger BoatMan"));
		GameObject.FindGameObjectsWithTag("BoatMan")[0].GetComponent<ManScript>().man.SetActive(false);
		Play("stick Vertical 0", "trigger BoatMan", "trigger SwimMan");
		Assert.True(Player.boatmanScore.text == "5 / 0" && Player.swimmanScore.text == "0 / 0");
	}

	[Fact]
	public void LevelEndRules() {
		PlayerPrefs.SetInt("MaxLevel", 3);
		// With MaxLevel already 3, finishing level 1 must not save anything. Triggers that come
		// after the fifth person is eaten print nothing.
		Assert.Equal("", Level(5, "trigger SwimMan", "trigger Deck"));
		Assert.DoesNotContain("PlayerPrefs", Play("frames 50"));
		GlobalInfo.selLevelNo = 4;
		// On level 5 (index 4), eating twelve people is expected to show the final congratulation
		// window.
		Has(Level(12, "frames 50"), "LastCongratWin shown");
	}
}
