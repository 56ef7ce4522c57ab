/*
 * Checks the menu levels. Click names a button for GUI.click and steps, and GUI.point hovers over
 * a button. Each test then reads GUI.color, GUI.shown, Application.loadedLevel, the screen and
 * quality settings, or the saved resolution after some frames.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// One frame by default; clicks that load a level get 2 or more frames so the load has
	/// happened.
	/// </summary>
	static void Click(string text, int frames = 1) {
		GUI.click = text;
		Loop.Step(frames);
	}

	[Fact]
	public void TheSplashFadesInAndOutThenLoadsItsNextLevel() {
		MainScene.Load(Levels.Splash);
		// With needHardware off, the key check that otherwise quits is skipped, as
		// TheRefusedKeyCheckQuitsAtOnce shows.
		MainScene.Find<CFadeInAndOut>().needHardware = false;
		Assert.True(Screen.fullScreen);
		Loop.Step(50);
		// Alpha 0.4 at 50 frames and near it again at 150 as the splash fades out; 110 frames more
		// and the next level is loaded.
		Assert.Equal(0.4f, GUI.color.a, 2);
		Loop.Step(100);
		Assert.InRange(GUI.color.a, 0.35f, 0.45f);
		Assert.Equal(Levels.Splash, Application.loadedLevel);
		Loop.Step(110);
		Assert.Equal(Levels.OperationDetails, Application.loadedLevel);
	}

	[Fact]
	public void TheRefusedKeyCheckQuitsAtOnce() {
		MainScene.Load(Levels.Splash);
		// Left on, the hardware check quits within one frame and stops time.
		Loop.Step();
		Assert.True(Application.quitRequested);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TheLoadingScreenLoadsItsLevelAfterTheDelayOrAtOnceOnAFullUpperArm() {
		MainScene.Load(Levels.LoadingLevel);
		// The loading delay ends between 90 and 110 frames.
		Loop.Step(90);
		Assert.Contains("[loading]", GUI.shown);
		Assert.Contains("[rotate]", GUI.shown);
		Assert.Equal(Levels.LoadingLevel, Application.loadedLevel);
		Loop.Step(20);
		Assert.Equal(Levels.MainMenu, Application.loadedLevel);

		MainScene.Load(Levels.LoadingLevel);
		// A full UpperArm loads the menu on the next frame.
		Input.SetAxis("UpperArm", 1);
		Loop.Step();
		Assert.Equal(Levels.MainMenu, Application.loadedLevel);
	}

	[Fact]
	public void TheMainMenuFadesInShowsDetailsAndLoadsThePracticeMenu() {
		MainScene.Load(Levels.MainMenu);
		Loop.Step(10);
		// Ten frames into the fade-in the alpha is 0.06.
		Assert.Equal(0.06f, GUI.color.a, 2);
		GUI.point = "实做考试";
		Loop.Step(2);
		Assert.Contains("[detail2]", GUI.shown);
		Click("实做考试", 2);
		Assert.Equal(Levels.Practice, Application.loadedLevel);
		Assert.Contains("实考", GUI.shown);
	}

	[Fact]
	public void TheMenusExitButtonsQuit() {
		MainScene.Load(Levels.MainMenu);
		Click("退出系统", 2);
		Assert.True(Application.quitRequested);
		MainScene.Load(Levels.Practice);
		Click("实考", 2);
		Assert.True(Application.quitRequested);
		MainScene.Load(Levels.Menu);
		GUI.point = "理论考试";
		// Clicking one button while hovering over another shows detail1 without quitting.
		Click("实做考试", 2);
		Assert.Contains("[detail1]", GUI.shown);
		Assert.False(Application.quitRequested);
		Click("退出系统");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void OperationDetailsPlaysItsMovieAndStartLoadsTheMainScene() {
		MainScene.Load(Levels.OperationDetails);
		Loop.Step();
		COperationDetails od = MainScene.Find<COperationDetails>();
		Assert.True(od.movieTexture.isPlaying);
		// The movie is stopped by hand to show that the manual button starts it again, with the
		// click sound as the last one-shot.
		od.movieTexture.Stop();
		Click(CResource.ID_STRING_MANUAL);
		Assert.True(od.movieTexture.isPlaying);
		Assert.Same(od.mouseClick, od.audio.lastOneShot);
		Loop.Step(50);
		Assert.True(MainScene.Find<CCameraFade>() == null);
		Click(CResource.ID_STRING_START, 2);
		Assert.Contains("[loading]", GUI.shown);
		Loop.Step(20);
		Assert.Equal(Levels.MainScene, Application.loadedLevel);
	}

	[Fact]
	public void TheUpperArmStartsOnlyAfterTheWaitAndConfigLeavesForTheConfiguration() {
		MainScene.Load(Levels.OperationDetails);
		// An UpperArm tap in the first frames is ignored; a tap after about 50 frames loads the
		// main scene within 20.
		MainScene.Tap("UpperArm", 1);
		Loop.Step(20);
		Assert.Equal(Levels.OperationDetails, Application.loadedLevel);
		Loop.Step(30);
		MainScene.Tap("UpperArm", 1);
		Loop.Step(20);
		Assert.Equal(Levels.MainScene, Application.loadedLevel);

		MainScene.Load(Levels.OperationDetails);
		Click(CResource.ID_STRING_CONFIG, 20);
		Assert.Equal(Levels.Configuration, Application.loadedLevel);
	}

	[Fact]
	public void ApplySetsTheChosenResolutionAndQuality() {
		MainScene.Load(Levels.Configuration);
		Loop.Step();
		Assert.Contains("1024X768", GUI.shown);
		Click("800x600");
		Click(CResource.ID_STRING_CONFIG_IMPACT);
		Click(CResource.ID_STRING_CONFIG_FASTEST);
		Click(CResource.ID_STRING_CONFIG_SAVE);
		// After save, the screen is 800 wide and the saved file holds 800 × 600.
		Assert.Equal(800, Screen.width);
		Assert.True(Screen.fullScreen);
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		int width, height;
		Assert.True(CXML.ReadResolution(out width, out height));
		Assert.Equal(800, width);
		Assert.Equal(600, height);
		// Writes 1024 × 768 back, the value the page showed at the start, so later loads see it
		// again.
		CXML.SaveResolutoin(1024, 768);
		Input.SetAxis("Horizontal", -1);
		Input.SetAxis("BodyRotate", 1);
		Input.SetAxis("UpperArm", -1);
		Click(CResource.ID_STRING_CONFIG_OPERATION, 2);
		// The operation page shows each held axis as an icon, along with the value -1.
		Assert.Contains("[leftFootUp]", GUI.shown);
		Assert.Contains("[leftHandRight]", GUI.shown);
		Assert.Contains("[rightHandUp]", GUI.shown);
		Assert.Contains("-1", GUI.shown);
	}

	[Fact]
	public void TheHostPlaysTheBackgroundSoundAndTheClicks() {
		MainScene.Load(Levels.OperationDetails);
		Loop.Step(3);
		Assert.Contains("sound field.ogg", Program.Shown());
		Click(CResource.ID_STRING_CONFIG);
		Assert.Contains("sound click", Program.Shown());
	}

	[Fact]
	public void CancelLeavesTheScreenAsItWasForThePreviousLevel() {
		MainScene.Load(Levels.Configuration);
		Loop.Step();
		int width = Screen.width;
		Click("800x600");
		// Cancel keeps the width from before the 800x600 choice and returns to OperationDetails
		// after the loading screen.
		Click(CResource.ID_STRING_CANCEL, 2);
		Assert.Contains("[loading]", GUI.shown);
		Assert.Equal(width, Screen.width);
		Loop.Step(20);
		Assert.Equal(Levels.OperationDetails, Application.loadedLevel);
	}
}
