/*
 * Checks what a run shows on screen: the score gauge, timer, title, speed icons, pointer and
 * fading tips. It reads them from GUI.shown, the GUIText and GUITexture objects and what the host
 * lists in Program.Shown. It also checks that the show scripts exist only once the run starts and
 * follow the machine.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudTests {
	[Fact]
	public void TheRunHudShowsScoreTimerTitleSpeedsPointerAndFadingTips() {
		CActionController cac = MainScene.Run();
		CRunModeGUI run = MainScene.Find<CRunModeGUI>();
		// The gauge starts below 100 and reads 100 after 100 frames.
		Assert.True(int.Parse(run.yibiao.guiText.text) < 100);
		// 75 seconds show as 01:15.
		CMainSceneController.instance.AdjustTimer(75, 0);
		Loop.Step(100);
		Assert.Equal("100", run.yibiao.guiText.text);
		Assert.Equal("01:15", run.timer.guiText.text);
		Assert.Equal(CResource.ID_STRING_KDZ_NAME, run.title.guiText.text);
		Assert.Contains("[pointer]", GUI.shown);
		Assert.Same(run.operSpeedTextures[cac.operSpeedIndex], run.operSpeed.guiTexture.texture);
		// With the lock off, pressing SwitchWalkSpeed and then releasing it turns the speed icon
		// to the tortoise.
		Input.PressButton("HydraSafe");
		Input.PressButton("SwitchWalkSpeed");
		Loop.Step();
		Input.ReleaseButton("SwitchWalkSpeed");
		Loop.Step(2);
		Assert.Same(run.torrTexture, run.robbitAndTor.guiTexture.texture);

		cac.guiTip.AddTip("tip");
		Loop.Step();
		Assert.Contains("tip", GUI.shown);
		// A tip added with the defaults is gone within 46 frames.
		Loop.Step(45);
		Assert.DoesNotContain("tip", GUI.shown);
		// a tip fades by its own step, given with either sign
		CGUITip.StaticAddTip("slow", 2f, 0.01f);
		// The slower tip still shows after 150 frames and is gone 60 frames later.
		Loop.Step(150);
		Assert.Contains("slow", GUI.shown);
		Loop.Step(60);
		Assert.DoesNotContain("slow", GUI.shown);
	}

	[Fact]
	public void TheHostShowsTheHudIconsAndTheirChanges() {
		MainScene.Run();
		List<string> shown = Program.Shown();
		Assert.Contains("[speed1]", shown);
		Assert.Contains("[oper]", shown);
		Assert.Contains(shown, s => s == "[robbit]" || s == "[robbitGlow]");
		bool blinkOn = false, blinkOff = false;
		// Over 60 frames the lock icon must be seen both shown and hidden, so it blinks until
		// HydraSafe is pressed.
		for (int i = 0; i < 60; i++) {
			Loop.Step();
			if (Program.Shown().Contains("[hydraSafe]")) blinkOn = true;
			else blinkOff = true;
		}
		Assert.True(blinkOn && blinkOff);
		Input.PressButton("HydraSafe");
		Input.PressButton("SwitchWalkSpeed");
		Input.PressButton("SwitchFanZheng");
		Input.SetAxis("SwitchOperSpeed", 1);
		Loop.Step();
		Input.ReleaseButton("SwitchWalkSpeed");
		Loop.Step(2);
		shown = Program.Shown();
		Assert.Contains("[tortoise]", shown);
		Assert.Contains("[anti]", shown);
		Assert.Contains("[speed3]", shown);
		Assert.DoesNotContain("[hydraSafe]", shown);
	}

	[Fact]
	public void TheShowScriptsWakeWithTheRunAndFollowTheMachine() {
		MainScene.Load();
		// The show scripts do not exist before the run, so Find returns null.
		Assert.True(MainScene.Find<CShowTimer>() == null);
		CActionController cac = MainScene.Run();
		// 61 seconds show as 01:01.
		CMainSceneController.instance.AdjustTimer(61, 0);
		Input.PressButton("HydraSafe");
		Input.PressButton("SwitchWalkSpeed");
		Loop.Step();
		Input.ReleaseButton("SwitchWalkSpeed");
		Loop.Step(2);
		Assert.Equal("01:01", MainScene.Find<CShowTimer>().guiText.text);
		CShowSpeed speed = MainScene.Find<CShowSpeed>();
		Assert.Same(speed.operSpeedTextures[cac.operSpeedIndex], speed.guiTexture.texture);
		CShowRobbitOrW rw = MainScene.Find<CShowRobbitOrW>();
		Assert.Same(rw.torrTexture, rw.guiTexture.texture);
		Assert.Contains("[bodyPointer]", GUI.shown);
		Assert.Contains(MainScene.Find<CShowMass>().guiText.text, new[] { "0.00M3", "0.01M3" });
		Assert.Contains(CResource.ID_STRING_DIRVERCAMERA, GUI.shown);
		// Tagging the main camera as the driver camera makes the camera button offer the outside
		// view.
		CMainSceneController.instance.mainCamera.tag = "DirverCamera";
		Loop.Step();
		Assert.Contains(CResource.ID_STRING_OUTSIDECAMERA, GUI.shown);
	}
}
