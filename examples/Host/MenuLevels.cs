/*
 * Builds the screens around the main scene. Each screen is a root made with Obj, so it wakes only
 * when Load has finished the build. The screens point at each other by level number: splash to
 * details, details to configuration or the main scene, configuration back to details, and the
 * loading level on to the main menu. BuildMenu fills the three menus' shared fields by name
 * through reflection.
 */
using UnityEngine;

/// <summary>
/// The screens before and around the main scene: the splash, the operation details, the
/// configuration, the menus and a loading level.
/// </summary>
public static partial class Levels {
	static void BuildSplash() {
		GameObject splash = Obj("Splash");
		Add<CSetResolution>(splash);
		CFadeInAndOut fade = Add<CFadeInAndOut>(splash);
		fade.texture = Tex("splash");
		fade.fadeTime = 1;
		fade.stayTime = 1;
		// The splash fades in and out for one time unit each, stays one in between, and then moves
		// to the details level.
		fade.nextLevel = OperationDetails;
		fade.needHardware = true;
	}

	static void BuildOperationDetails() {
		GameObject details = Obj("OperationDetails");
		Add<AudioSource>(details);
		COperationDetails od = Add<COperationDetails>(details);
		od.bgTexture = Tex("operationBg");
		od.okTexture = Tex("start");
		od.manualTexture = Tex("manual");
		od.configTexture = Tex("config");
		od.detailTexture = Tex("operationDetail");
		od.tipTexture = Tex("tip");
		od.mouseMove = new AudioClip("mouseMove", 0.2f);
		od.mouseClick = Click();
		od.buttonPrecentSize = new Rect(5, 10, 20, 80);
		od.windowPercentSize = new Rect(30, 10, 65, 70);
		// Each call to Loading makes a new loading-screen prefab for this screen.
		od.loadingPrefab = Loading();
		od.nextLevel = Configuration;
		od.mainLevel = MainScene;
		od.waitTime = 1;
		od.movieTexture = new MovieTexture();
		od.movieTexture.name = "operationMovie";
		CCameraFade fadeIn = Add<CCameraFade>(details);
		fadeIn.fadeLength = 1;
		fadeIn.originColor = Color.black;
		// The background sound is a second root with its own looping AudioSource, which reads from
		// the "sound" folder.
		GameObject sound = Obj("BackgroundSound");
		Add<AudioSource>(sound).loop = true;
		Add<CLoadAudio>(sound).dir = "sound";
		Add<CDontDestroy>(sound);
	}

	static void BuildConfiguration() {
		GameObject config = Obj("Configuration");
		Add<AudioSource>(config);
		CMainMenu menu = Add<CMainMenu>(config);
		menu.bgTexture = Tex("configBg");
		menu.okTexture = Tex("ok");
		menu.cancelTexture = Tex("cancel");
		menu.leftFootTexture = Tex("leftFoot");
		menu.leftFootUp = Tex("leftFootUp");
		menu.leftFootDown = Tex("leftFootDown");
		menu.rightFootTexture = Tex("rightFoot");
		menu.rightFootUp = Tex("rightFootUp");
		menu.rightFootDown = Tex("rightFootDown");
		menu.leftHandTexture = Tex("leftHand");
		menu.leftHandUp = Tex("leftHandUp");
		menu.leftHandDown = Tex("leftHandDown");
		menu.leftHandLeft = Tex("leftHandLeft");
		menu.leftHandRight = Tex("leftHandRight");
		menu.rightHandTexture = Tex("rightHand");
		menu.rightHandUp = Tex("rightHandUp");
		menu.rightHandDown = Tex("rightHandDown");
		menu.rightHandLeft = Tex("rightHandLeft");
		menu.rightHandRight = Tex("rightHandRight");
		menu.mouseClick = Click();
		menu.buttonPrecentSize = new Rect(5, 10, 20, 80);
		menu.windowPercentSize = new Rect(30, 10, 65, 70);
		menu.loadingPrefab = Loading();
		// The configuration screen goes back to the details level, not on to a later one.
		menu.preLevel = OperationDetails;
		Add<CLoadConfFile>(Obj("ConfFile"));
	}

	/// <summary>MainMenu, Menu and PracticeMenu share their look: a left and a top picture, three details.</summary>
	static T BuildMenu<T>(string name) where T : MonoBehaviour {
		GameObject menu = Obj(name);
		T m = Add<T>(menu);
		// GetField finds only public fields. If T has no field with this name, it returns null and
		// SetValue throws, so every menu type must have all three fields.
		typeof(T).GetField("leftTexture").SetValue(m, Tex("menuLeft"));
		typeof(T).GetField("topTexture").SetValue(m, Tex("menuTop"));
		typeof(T).GetField("detailTextures").SetValue(m, new Texture[] { Tex("detail1"), Tex("detail2"), Tex("detail3") });
		return m;
	}

	static void BuildMainMenu() {
		GameObject menu = BuildMenu<MainMenu>("MainMenu").gameObject;
		QuitApplication quit = Add<QuitApplication>(menu);
		quit.messageBoxPrefab = MessageBox();
		quit.exitApplication = true;
		Add<CReplaceMouse>(menu).icon = Tex("cursor");
	}

	static void BuildLoading() {
		GameObject loading = Obj("Loading");
		CLoading cl = LoadingScreen(loading);
		// This screen starts loading at once. Both scripts are pointed at MainMenu, one with a
		// delay of 2 and one with a delay of 5.
		cl.startLoading = true;
		cl.nextLevel = MainMenu;
		cl.delay = 2;
		CLoadNextLevel next = Add<CLoadNextLevel>(loading);
		next.nextLevel = MainMenu;
		next.delayTime = 5;
	}
}
