using UnityEngine;
using Xunit;

public class HudTests {
	static Texture2D Tex(string name) {
		Texture2D t = new Texture2D(8, 8);
		t.name = name;
		return t;
	}

	[Fact]
	public void TheRunHudShowsScoreTimerTitleSpeedsPointerAndFadingTips() {
		CActionController cac = MainScene.Run();
		CRunModeGUI run = MainScene.Find<CRunModeGUI>();
		Assert.True(int.Parse(run.yibiao.guiText.text) < 100);
		CMainSceneController.instance.AdjustTimer(75, 0);
		Loop.Step(100);
		Assert.Equal("100", run.yibiao.guiText.text);
		Assert.Equal("01:15", run.timer.guiText.text);
		Assert.Equal(CResource.ID_STRing_KDZ_NAME, run.title.guiText.text);
		Assert.Contains("[pointer]", GUI.shown);
		Assert.Same(run.operSpeedTextures[cac.operSpeedIndex], run.operSpeed.guiTexture.texture);
		Input.PressButton("HydraSafe");
		Input.PressButton("SwitchWalkSpeed");
		Loop.Step();
		Input.ReleaseButton("SwitchWalkSpeed");
		Loop.Step(2);
		Assert.Same(run.torrTexture, run.robbitAndTor.guiTexture.texture);

		cac.guiTip.AddTip("tip");
		Loop.Step();
		Assert.Contains("tip", GUI.shown);
		Loop.Step(45);
		Assert.DoesNotContain("tip", GUI.shown);
	}

	[Fact]
	public void TheShowScriptsFollowTheMachine() {
		CActionController cac = MainScene.Run();
		GameObject hud = new GameObject("hud");
		hud.active = false;
		hud.AddComponent<GUIText>();
		hud.AddComponent<CShowTimer>();
		hud.AddComponent<CShowPoint>().pointerTexture = Tex("point");
		hud.AddComponent<CLittleView>();
		GameObject speed = new GameObject("speed");
		speed.transform.parent = hud.transform;
		speed.AddComponent<GUITexture>();
		speed.AddComponent<CShowSpeed>().operSpeedTextures = new Texture[] { Tex("s1"), Tex("s2"), Tex("s3") };
		GameObject walk = new GameObject("walk");
		walk.transform.parent = hud.transform;
		walk.AddComponent<GUITexture>();
		CShowRobbitOrW rw = walk.AddComponent<CShowRobbitOrW>();
		rw.torrTexture = Tex("tortoise");
		hud.active = true;

		CMainSceneController.instance.AdjustTimer(61, 0);
		Input.PressButton("HydraSafe");
		Input.PressButton("SwitchWalkSpeed");
		Loop.Step();
		Input.ReleaseButton("SwitchWalkSpeed");
		Loop.Step(2);
		Assert.Equal("01:01", hud.guiText.text);
		Assert.Equal("s" + (cac.operSpeedIndex + 1), speed.guiTexture.texture.name);
		Assert.Same(rw.torrTexture, walk.guiTexture.texture);
		Assert.Contains("[point]", GUI.shown);
		Assert.Contains(CResource.ID_STRING_DIRVERCAMERA, GUI.shown);
		CMainSceneController.instance.mainCamera.tag = "DirverCamera";
		Loop.Step();
		Assert.Contains(CResource.ID_STRING_OUTSIDECAMERA, GUI.shown);
	}
}
