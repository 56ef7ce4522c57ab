/*
 * Checks how the main scene starts a run and ends a course. BodyRotate chooses the machine and
 * UpperArm starts the run. MissionComplete removes the course and puts the machine back at the
 * sign's respawn point in KDZ.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class MainSceneTests {
	[Fact]
	public void BodyRotateChoosesAndUpperArmStartsTheRun() {
		CMainSceneController cmsc = MainScene.Load();
		GameObject first = cmsc.players[0], second = cmsc.players[1];
		Assert.Equal(GAMESTATE.INIT, cmsc.gameStatue);
		// BodyRotate moves the choice to the second machine; an UpperArm tap and one more frame
		// start the run, turn the first machine off and start the chosen one's engine with a score
		// of 100.
		MainScene.Tap("BodyRotate", 1);
		Assert.Same(second, cmsc.CurrPlayer);
		MainScene.Tap("UpperArm", 1);
		Loop.Step();

		Assert.Equal(GAMESTATE.RUN, cmsc.gameStatue);
		Assert.False(first.active);
		Assert.True(second.GetComponent<CActionController>().enabled);
		Assert.True(second.GetComponent<CActionController>().smokingParticle.emit);
		Assert.Equal("engineStart", second.GetComponent<AudioSource>().clip.name);
		Assert.Equal(100, second.GetComponent<CPlayerScore>().totalScore);
		Assert.Contains(CResource.ID_STRING_KDZ_NAME, MainScene.Texts());
		Assert.Empty(Debug.logged);
	}

	[Fact]
	public void MissionCompleteEndsTheCourseAndRespawns() {
		CActionController cac = MainScene.Run();
		CMainSceneController cmsc = CMainSceneController.instance;
		CLevelSign sign = (CLevelSign)Object.FindObjectOfType(typeof(CLevelSign));
		cac.transform.position = sign.respawn.position;
		Loop.Step();
		MainScene.Answer(true);
		Assert.Equal(LEVELSIGN.WTSF, cmsc.currentLevel);
		GameObject course = sign.levelObjectInst;
		Assert.True(course != null);
		Assert.Contains(GUI.shown, s => s.StartsWith(CResource.ID_STRING_MISSION_TARGET1));

		cac.transform.position = new Vector3(40, 1.5f, 40);
		// isShow is a private static, so it is cleared through reflection to let the completion
		// screen show again after earlier tests.
		typeof(CMissionComplete).GetField("isShow", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		cmsc.MissionComplete();
		Loop.Step();
		Assert.True(course == null);
		Assert.Contains("[missionComplete]", Program.Shown());
		Assert.Equal(sign.respawn.position, cac.transform.position);
		Assert.Equal(LEVELSIGN.KDZ, cmsc.currentLevel);
		Assert.DoesNotContain(GUI.shown, s => s.StartsWith(CResource.ID_STRING_MISSION_TARGET1));
		Assert.Empty(Debug.logged);
	}
}
