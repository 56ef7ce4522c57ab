/*
 * Covers the video gallery, the scene video, background sound, quit prompts, the gate, the trial
 * timer and small scene effects, all run through MainScene helpers and Loop.Step. Press holds a
 * button for one frame and releases it for another, so each call is a fresh press; Key presses a
 * key and steps the given frames. Prompts are answered with MainScene.Answer, or with BodyRotate
 * then Return to pick the other choice.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class VideoAndPromptTests {
	static void Press(string button) {
		Input.PressButton(button);
		Loop.Step();
		Input.ReleaseButton(button);
		Loop.Step();
	}

	static void Key(KeyCode key, int frames) {
		Input.PressKey(key);
		Loop.Step(frames);
	}

	[Fact]
	public void TheGalleryPlaysTheChosenVideoStopsItAndQuitsToTheMainMenu() {
		MainScene.Run();
		MainScene.DriveInto(MainScene.Find<CVideoPlayerTrigger>());
		Assert.Contains(CResource.ID_STRING_VIDEOPLAYER, GUI.shown);
		MainScene.Answer(true);
		Assert.Equal(Levels.VideoGallery, Application.loadedLevel);
		Loop.Step();
		Assert.Equal(0f, Time.timeScale);
		Loop.Step(120);
		Assert.Contains("[default.png]", GUI.shown);
		// The thumbnails' shown order decides which video the first selection plays, so the test
		// reads that order and names the other video first.
		string second = GUI.shown.IndexOf("[lesson1.png]") < GUI.shown.IndexOf("[default.png]") ? "[lesson2.ogv]" : "[lesson1.ogv]";
		string first = second == "[lesson2.ogv]" ? "[lesson1.ogv]" : "[lesson2.ogv]";

		MainScene.Tap("BodyRotate", 1);
		Key(KeyCode.Return, 1);
		Assert.Contains(CResource.ID_STRING_LOAD, GUI.shown);
		Loop.Step();
		Assert.Contains(second, GUI.shown);
		Assert.Contains(CResource.ID_STRING_PLAYING, GUI.shown);
		GUI.click = first == "[lesson1.ogv]" ? "[lesson1.png]" : "[default.png]";
		Loop.Step();
		Key(KeyCode.Return, 2);
		Assert.Contains(first, GUI.shown);
		// A second Return on a playing video stops it and goes back to the select prompt.
		Key(KeyCode.Return, 2);
		Assert.Contains(CResource.ID_STRING_SELECTVIDEO, GUI.shown);

		Press("Quit");
		Loop.Step(8);
		// BodyRotate then Return picks cancel on the quit prompt, so the gallery stays; a second
		// Quit shows the video quit prompt and Return accepts it.
		MainScene.Tap("BodyRotate", 1);
		Key(KeyCode.Return, 2);
		Assert.Equal(Levels.VideoGallery, Application.loadedLevel);
		Assert.Contains(CResource.ID_STRING_SELECTVIDEO, GUI.shown);
		Assert.DoesNotContain(CResource.ID_STRING_VIDEO_QUIT, GUI.shown);
		Press("Quit");
		Loop.Step(8);
		Assert.Contains(CResource.ID_STRING_VIDEO_QUIT, GUI.shown);
		Key(KeyCode.Return, 2);
		Assert.Equal(Levels.MainMenu, Application.loadedLevel);
	}

	[Fact]
	public void TheSceneVideoPlaysOverTheStoppedCamerasUntilVertical() {
		MainScene.Run();
		GameObject main = CMainSceneController.instance.mainCamera;
		MainScene.DriveInto(MainScene.Find<CVideoTrigger>());
		Assert.Contains(CResource.ID_STRING_VIDEO, GUI.shown);
		MainScene.Answer(true);
		// Accepting hides the main camera and stops time; one Vertical press ends the video,
		// destroys its GUI and restores both.
		Assert.False(main.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("[lesson1.ogv]", GUI.shown);
		Press("Vertical");
		Loop.Step();
		Assert.True(main.activeSelf);
		Assert.True(MainScene.Find<CVideoGUI>() == null);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheBackgroundSoundPlaysARandomOggOrNothing() {
		MainScene.Load(Levels.OperationDetails);
		Loop.Step(2);
		AudioSource sound = MainScene.Find<CLoadAudio>().audio;
		Assert.Equal("field.ogg", sound.clip.name);
		Assert.True(sound.isPlaying);

		MainScene.Load(Levels.OperationDetails);
		// With a data folder holding no sounds, the clip stays null.
		Application.dataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "nosound" + System.Guid.NewGuid().ToString("N"))).FullName;
		Loop.Step(2);
		Assert.True(MainScene.Find<CLoadAudio>().audio.clip == null);
	}

	[Fact]
	public void QuitGoesToTheMainMenuFromFreeDrivingAndCosts100InACourse() {
		MainScene.Run();
		// In a course worth 300, quitting costs 100 to give 200 and returns to the main scene;
		// after MissionComplete, Quit offers the main menu instead.
		MainScene.Sign(LEVELSIGN.WTSF).totalScore = 300;
		MainScene.Enter(LEVELSIGN.WTSF);
		Press("Quit");
		Assert.Contains(CResource.ID_STRING_QUIT_LEVEL, GUI.shown);
		MainScene.Answer(true);
		Assert.Equal(200, MainScene.Score());
		Assert.Equal(Levels.MainScene, Application.loadedLevel);

		CMainSceneController.instance.MissionComplete();
		Press("Quit");
		Assert.Contains(CResource.ID_STRING_MAINMENU, GUI.shown);
		MainScene.Answer(true);
		Assert.Equal(Levels.MainMenu, Application.loadedLevel);
	}

	[Fact]
	public void QuitApplicationQuitsOrGoesToTheMainMenu() {
		MainScene.Load(Levels.MainMenu);
		Loop.Step();
		Press("Quit");
		Assert.Contains(CResource.ID_STRING_QUIT, GUI.shown);
		MainScene.Answer(true);
		// From the main menu Quit asks to leave the application; from practice it goes to the main
		// menu.
		Assert.True(Application.quitRequested);

		MainScene.Load(Levels.Practice);
		Loop.Step();
		Press("Quit");
		Assert.Contains(CResource.ID_STRING_MAINMENU, GUI.shown);
		MainScene.Answer(true);
		Assert.Equal(Levels.MainMenu, Application.loadedLevel);
	}

	[Fact]
	public void TheGateOpensBothDoorsAndTheExerciseAreaLoadsItsLevel() {
		CActionController cac = MainScene.Run();
		CDoorCollider gate = MainScene.Find<CDoorCollider>();
		MainScene.DriveInto(gate);
		Assert.Contains(CResource.ID_STRING_EXECISE, GUI.shown);
		MainScene.Answer(true);
		// Unity's == reports the destroyed gate as null while the reference still reaches its door
		// fields, which now both turn.
		Assert.True(gate == null);
		Quaternion turned = gate.leftDoor.transform.rotation;
		Loop.Step(10);
		Assert.True(gate.leftDoor.enabled && gate.rightDoor.enabled);
		Assert.True(Vector3.Angle(turned * Vector3.forward, gate.leftDoor.transform.forward) > 1);

		cac.transform.position = MainScene.Find<CCollideLoadLevel>().transform.position;
		Loop.Step();
		Assert.Equal(Levels.Practice, Application.loadedLevel);
	}

	[Fact]
	public void PastTheTrialTimeTheGameFreezesWhateverTheStartLevelAndAnyAnswerQuits() {
		MainScene.Load(Levels.MainScene);
		// Shortening the trial time lets 30 frames pass it; time then freezes, and answering no
		// still quits.
		MainScene.Find<CBetaTimer>().betatime = 0.5f;
		Loop.Step(30);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(CResource.ID_STRING_BETATIME, GUI.shown);
		MainScene.Answer(false);
		Assert.True(Application.quitRequested);
	}
}

/// <summary>
/// Checks each scene effect against Time.time after 30 frames, then the collide sign's colour and
/// the cursor after a level load.
/// </summary>
public class EffectsTests {
	[Fact]
	public void TheSceneEffectsChangeWhatTheyDriveOverTheFrames() {
		MainScene.Run();
		Transform ping = MainScene.Find<CPingPong>().transform, flag = MainScene.Find<CRotation>().transform;
		Transform cup = MainScene.Find<CUpAndDown>().transform, enter = MainScene.Find<CEnterPoint>().transform;
		Material water = MainScene.Find<CUVOffset>().renderer.material;
		Projector spot = MainScene.Find<CIntervalToggle>().GetComponent<Projector>();
		Camera top = MainScene.Find<CRenderIntervals>().camera, side = MainScene.Find<CSideCamera>().camera;
		Vector3 cupAt = cup.localPosition;
		bool spotOn = spot.enabled;
		Loop.Step(30);
		// Scale x ping-pongs over 0.8 and the flag turns 30 degrees per second, both matched
		// against Time.time.
		Assert.Equal(Mathf.PingPong(Time.time, 0.8f), ping.localScale.x, 4);
		Assert.Equal(30 * Time.time, flag.eulerAngles.y, 1);
		Assert.True(cup.localPosition != cupAt);
		Assert.True(enter.eulerAngles.y > 40);
		Assert.Equal(4f, water.mainTextureScale.x);
		Assert.Equal(0.1f * Time.time, water.mainTextureOffset.x, 4);
		Assert.True(MainScene.Find<CSwing>().rigidbody.angularVelocity.magnitude > 0);
		Assert.NotEqual(spotOn, spot.enabled);
		// The top camera stays disabled yet renders 3 or 4 times in 30 frames, the side camera
		// once or twice.
		Assert.False(top.enabled);
		Assert.InRange(top.renders, 3, 4);
		Assert.InRange(side.renders, 1, 2);

		Renderer wall = MainScene.Find<CCollideSign>().objRenderer;
		MainScene.Place(MainScene.Part("Bucket"), wall.transform.position);
		Loop.Step();
		// The sign turns red while the bucket touches it and white once the player is moved away.
		Assert.Equal(Color.red, wall.material.color);
		MainScene.Player().transform.position = new Vector3(0, 1.5f, 0);
		Loop.Step();
		Assert.Equal(Color.white, wall.material.color);

		MainScene.Load(Levels.OperationDetails);
		Loop.Step();
		CLoadAudio sound = MainScene.Find<CLoadAudio>();
		// CLoadAudio survives the level change, and the cursor is hidden and drawn through the GUI
		// instead.
		Application.LoadLevel(Levels.MainMenu);
		Loop.Step(2);
		Assert.True(sound != null);
		Assert.False(Screen.showCursor);
		Assert.Contains("[cursor]", GUI.shown);
	}
}
