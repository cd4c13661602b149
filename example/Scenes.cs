// The scenes, built in code as the scene files would hold them: objects, components, the public fields that the
// scripts read, and the on-screen buttons with the script method that each is wired to.
using System;
using System.Collections.Generic;
using UnityEngine;
using GameGlobalInfo;

public static class Scenes {
	/// <summary>
	/// Describes one clickable button: Program.Click matches method by name, accepts the press only
	/// while window is active in the hierarchy, and sends method to script.
	/// </summary>
	public class Button { public string method; public GameObject window; public MonoBehaviour script; }
	/// <summary>
	/// All scenes share this list, but each scene build clears it, so it holds only the buttons of
	/// the last loaded scene.
	/// </summary>
	public static List<Button> buttons = new List<Button>();

	public static void Register() {
		Scene("MainMenu", MainMenu);
		Scene("SelectLevel", () => { });
		Scene("Loading", () => Add<LoadingScript>("Loading"));
		Scene("GamePlay 1", GamePlay);
	}
	/// <summary>
	/// The stored builder clears the list before building, so buttons of the previous scene can no
	/// longer be clicked. SelectLevel's empty builder leaves the list empty.
	/// </summary>
	static void Scene(string name, Action build) { Engine.scenes[name] = () => { buttons.Clear(); build(); }; }

	static void MainMenu() {
		MainScript menu = Add<MainScript>("Menu");
		menu.MainWin = Obj("MainWin");
		// The window is inactive at start, so Click refuses PressYes and PressNo until something
		// activates it.
		menu.ExitWin = Obj("ExitWin", active: false);
		menu.soundSprite = Add<UIButton>("SoundButton", menu.MainWin);
		Buttons(menu.MainWin, menu, "LoadSelectLevel ShowExitWin PressMore PressRate PressSound");
		Buttons(menu.ExitWin, menu, "PressYes PressNo");
		GameObject gui = Obj("GUI");
		gui.AddComponent<GuiScale>();
		Add<GUITexture>("Background", gui).pixelInset = new Rect(0, 0, 800, 480);
		GUIText title = Add<GUIText>("Title", gui);
		title.pixelOffset = new Vector2(400, 420);
		title.fontSize = 40;
	}

	static void GamePlay() {
		GameObject shark = Obj("Shark");
		PlayerController player = shark.AddComponent<PlayerController>();
		shark.AddComponent<Rigidbody>().freezeRotation = true;
		player.playerAnimation = shark.AddComponent<Animation>();
		// A clip whose name occurs in "Eat Jump Death" plays once, and the others, such as
		// PlayerWalk, loop. The test is a substring search on that string.
		foreach (string clip in new[] { "PlayerWalk", "LeftRound", "RightRound", "Eat", "Jump", "Death" })
			player.playerAnimation.AddClip(new AnimationClip { name = clip, isLooping = !"Eat Jump Death".Contains(clip) }, clip);
		player.gameAudioSource = shark.AddComponent<AudioSource>();
		player.gameAudioSource.clip = Clip("Music");
		player.waterParticle = Obj("Splash", shark, active: false);
		// The MainCamera tag lets Camera.main find this camera. As the shark's child, it rides 3
		// units up and 8 behind the shark.
		Obj("Main Camera", shark, 0, 3, -8, "MainCamera").AddComponent<Camera>();
		// The mouth sits one unit ahead of the shark, and Program.Nearest measures distances from
		// this point.
		GameObject mouth = Obj("Mouth", shark, 0, 0, 1);
		KillScript killer = mouth.AddComponent<KillScript>();
		mouth.AddComponent<Collider>();
		// One AudioSource serves both fields, so the whale sound and the kill sounds share a
		// source.
		killer.whaleAudio = killer.killAudioSrc = mouth.AddComponent<AudioSource>();
		killer.whaleAudio.clip = Clip("Whale");
		killer.playerCtl = player;

		// Killer and player get the same TouchController here and, below, the same windows, fade
		// plane and time bar, so each sees changes made through the other.
		killer.myTouchController = player.myTouchController = Add<TouchController>("TouchController");
		killer.uiControlls = player.uiControlls = Obj("Controls");
		player.pauseWin = Obj("PauseWin", active: false);
		player.exitWin = Obj("ExitWin", active: false);
		killer.FailedWin = player.FailedWin = Obj("FailedWin", active: false);
		killer.CongratWin = player.CongratWin = Obj("CongratWin", active: false);
		killer.lastCongratWin = Obj("LastCongratWin", active: false);
		killer.fadePlane = player.fadePlane = Obj("FadePlane");
		player.fadePlane.AddComponent<Renderer>().material.color = Color.clear;
		Buttons(player.uiControlls, player, "RunPlayer Jump OnPlayerVoice GamePause");
		Buttons(player.pauseWin, player, "GameResume Replay ShowExit LoadMainMenu Exit");
		Buttons(player.exitWin, player, "quitYesButtonPress quitNoButtonPress");
		Buttons(player.FailedWin, player, "Retry LoadMainMenu");
		Buttons(player.CongratWin, player, "NextLevel Retry LoadMainMenu");
		// LastCongratWin is held by the killer, but its buttons are sent to the player script.
		Buttons(killer.lastCongratWin, player, "LoadMainMenu Exit");

		player.LevelLabel = Add<UILabel>("LevelLabel", active: false);
		// With no parent, these local positions are world positions: x -300 with y 200 and 150.
		player.scorePos1 = Obj("ScorePos1", null, -300, 200).transform;
		player.scorePos2 = Obj("ScorePos2", null, -300, 150).transform;
		foreach (string kind in new[] { "swimman", "boatman", "yachtman", "beachman", "houseman" }) {
			GameObject scorePos = Obj(kind + "ScorePos", active: false);
			// The field names are built from the kind, such as boatmanScorePos and boatmanScore.
			// PlayerController must declare each as a public field, or GetField returns null and
			// SetValue throws.
			Wire(player, kind + "ScorePos", scorePos);
			Wire(player, kind + "Score", Add<UILabel>(kind + "Score", scorePos));
		}
		killer.timeSlider = player.timeSlider = Add<UISlider>("TimeBar");
		player.playerVoice = Clip("Roar");
		killer.breakSound = player.breakSound = Clip("Break");
		killer.deaManVoice = Clip("ManScream");
		killer.deaWomanVoice = Clip("WomanScream");
		killer.bloodPaticle = Add<ParticleSystem>("Blood");
		killer.killWaterPaticle = Add<ParticleSystem>("KillWater");
		killer.deckPaticle = Add<ParticleSystem>("DeckParticles");
		player.googleAnalytics = Add<GoogleAnalyticsV3>("Analytics");
		player.TargetTexture = new Texture2D(32, 32) { name = "Target" };

		// Five level sets, each 1000 apart: the start point facing +z, the boat people ahead, one swimmer,
		// a deck, a building, the ground and a Block_R wall on the right of the start.
		player.levelSets = new GameObject[5];
		player.playerStartPositions = new Transform[5];
		for (int level = 0; level < 5; level++) {
			// Each set sits 1000 units further along x and starts inactive, so index 2 is at x
			// 2000.
			GameObject set = player.levelSets[level] = Obj("LevelSet" + (level + 1), null, level * 1000, 0, 0, active: false);
			player.playerStartPositions[level] = Obj("Start", set).transform;
			// One person is added per boatman kill of the level. Even i gives BoatMan and odd i
			// BoatWoman, x cycles -6, 0, 6 and z steps by 12, so i = 4 is a BoatMan at x 0, z 78.
			for (int i = 0; i < GlobalInfo.boatmanKills[level]; i++)
				Person(set, i % 2 == 0 ? "BoatMan" : "BoatWoman", i % 3 * 6 - 6, 30 + 12 * i);
			Person(set, "SwimMan", -10, 20);
			Obj("Deck", set, 8, 0, 15, "Deck").AddComponent<Collider>();
			Obj("Building", set, -20, 0, 40, "Building").AddComponent<Collider>();
			Obj("Ground", set, 0, -10, 0, "Plane").AddComponent<Collider>();
			Obj("Wall", set, 1.5f, 0, 0, "Block_R").AddComponent<Collider>();
		}
	}

	/// <summary>
	/// The person carries its kind as tag and has a collider. ManScript.man points at a child one
	/// unit up, tagged TargetMan.
	/// </summary>
	static void Person(GameObject set, string kind, float x, float z) {
		GameObject person = Obj(kind, set, x, 0, z, kind);
		person.AddComponent<Collider>();
		person.AddComponent<ManScript>().man = Obj("Man", person, 0, 1, 0, "TargetMan");
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true) {
		// localPosition is set after parenting, so x, y and z are offsets from the parent.
		GameObject o = new GameObject(name) { tag = tag, activeSelf = active };
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Obj(name, parent, active: active).AddComponent<T>();
	}
	static AudioClip Clip(string name) => new AudioClip { name = name };
	static void Wire(object script, string field, object value) { script.GetType().GetField(field).SetValue(script, value); }
	static void Buttons(GameObject window, MonoBehaviour script, string methods) {
		foreach (string method in methods.Split(' ')) buttons.Add(new Button { method = method, window = window, script = script });
	}
}
