using System.Reflection;
using UnityEngine;
using Xunit;

public class CourseTests {
	static bool Has(GameObject course, string name) { return MainScene.Child(course.transform, name) != null; }

	[Fact]
	public void EnteringASignAsksThenOkStartsTheCourse() {
		CActionController cac = MainScene.Run();
		CLevelSign sign = MainScene.Sign(LEVELSIGN.WTSF);
		sign.totalScore = 300;
		MainScene.DriveInto(sign.respawn);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(CResource.ID_STRING_WTSF, GUI.shown);
		MainScene.Answer(true);
		Assert.True(sign.levelObjectInst != null);
		Assert.True(cac.GetComponent<CPlayerLevelObjects>().wtsfNeedActive[0].active);
		Assert.Equal(300, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_MISSION_TARGET1 + CResource.strMissionTips[(int)MISSIONTIPS.MOVE_TO_WORKSITE], GUI.shown);
		Assert.Contains(CResource.ID_STRING_WTSF_NAME, MainScene.Texts());
		Loop.Step(50);
		Assert.Equal(1, CMainSceneController.instance.timer);
	}

	[Fact]
	public void CancelLeavesAllAsItWasAndLeavingACourseCosts1000() {
		CActionController cac = MainScene.Run();
		CLevelSign sign = MainScene.Sign(LEVELSIGN.WTSF);
		sign.totalScore = 2000;
		cac.transform.position = sign.respawn.position;
		Loop.Step();
		MainScene.Answer(false);
		Assert.True(sign.levelObjectInst == null);
		Assert.Equal(LEVELSIGN.KDZ, CMainSceneController.instance.currentLevel);
		Assert.Equal(1f, Time.timeScale);
		cac.transform.position = new Vector3(0, 1.5f, 0);
		Loop.Step();
		Assert.Equal(100, MainScene.Score());

		MainScene.Enter(LEVELSIGN.WTSF);
		cac.transform.position = new Vector3(0, 1.5f, 0);
		Loop.Step();
		Assert.Equal(1000, MainScene.Score());
	}

	[Fact]
	public void WTSFProgressFollowsTheDirtUpToItsTargetThenCompletes() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.WTSF);
		CWTSFMission mission = MainScene.Find<CWTSFMission>();
		mission.cdm.addedDirt = 1.1f;
		Loop.Step(2);
		Assert.Equal(0.5f, mission.cmp.progress, 4);
		Assert.Equal(0.5f, mission.cmp.progressTransform.localScale.x, 4);
		mission.cdm.addedDirt = 2.3f;
		Loop.Step();
		Assert.True(course == null);
		Assert.Equal(LEVELSIGN.KDZ, CMainSceneController.instance.currentLevel);
	}

	[Fact]
	public void PastTheTargetTheNextMissionFollows() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.WTSF);
		CWTSFMission mission = MainScene.Find<CWTSFMission>();
		mission.nextMissionPrefab = Loop.Prefab("NextMission");
		mission.cdm.addedDirt = 2.3f;
		Loop.Step();
		Assert.True(mission == null);
		Assert.True(Has(course, "NextMission(Clone)"));
	}

	[Fact]
	public void ATruckFullForItsDelayDrivesOffAndTheCourseCompletes() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.WTZC);
		CLoadDirtCar truck = MainScene.Find<CLoadDirtCar>();
		CWTZCMission mission = MainScene.Find<CWTZCMission>();
		truck.cdm.addedDirt = truck.maxLoad;
		int frames = 0;
		for (; frames < 200 && truck.carStatue == CLoadDirtCar.CARSTATUE.LOADING; frames++) Loop.Step();
		Assert.InRange(frames, 100, 102);
		Assert.Equal(1f, truck.cmp.progress);
		Assert.Equal(0f, mission.numCar);
		Assert.Same(truck.transform, truck.cdm.transform.parent);
		Assert.False(truck.rigidbody.isKinematic);
		Loop.Step();
		Assert.True(course == null);
	}

	[Fact]
	public void APathCarDrivesToAFreeNodeAndWaitsAtATakenOne() {
		MainScene.Run();
		MainScene.Enter(LEVELSIGN.WTZC);
		CPathCar car = MainScene.Find<CPathCar>();
		car.pathNodes[2].notEmpty = true;
		Loop.Step(2);
		Assert.Equal(CPathCar.CARSSTATUE.MOVING, car.CarsStatue);
		Assert.Equal(car.motorTorque, car.bl.motorTorque);
		Assert.True(car.fr.steerAngle > 0);
		car.transform.position = car.pathNodes[1].node.transform.position;
		Loop.Step(3);
		Assert.Equal(CPathCar.CARSSTATUE.WAITING, car.CarsStatue);
		Assert.Equal(100f, car.bl.brakeTorque);
	}

	[Fact]
	public void TheExitRemovesTheCarThatReachesIt() {
		MainScene.Run();
		MainScene.Enter(LEVELSIGN.WTZC);
		CLoadDirtCar truck = MainScene.Find<CLoadDirtCar>();
		truck.transform.position = MainScene.Find<CResetCar>().transform.position;
		Loop.Step(2);
		Assert.True(truck == null);
	}

	[Fact]
	public void DiggingTheDitchTooDeepCostsAndEnoughDeepCompletes() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.WGSP);
		CDiggedMound ditch = MainScene.Find<CDiggedMound>();
		ditch.SubDeformMesh(new Vector3(0, 0.5f, 0), -1f, 2, 2);
		Loop.Step();
		Assert.Equal(95, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_WGTOODEEP, GUI.shown);
		Assert.True(MainScene.ShowsText("-5$"));
		Assert.True(course != null);
		ditch.SubDeformMesh(new Vector3(0, 0.5f, 0), -1f, 2, 2);
		Loop.Step();
		Assert.True(course == null);
	}

	[Fact]
	public void TheLevellingDiggerCostsWhenTooDeepAndLevellingCompletes() {
		MainScene.Run();
		MainScene.Sign(LEVELSIGN.PMZP).totalScore = 10000;
		GameObject course = MainScene.Enter(LEVELSIGN.PMZP);
		GameObject digger = MainScene.Part("PMZPDigger");
		Assert.True(digger.activeInHierarchy);
		MainScene.Place(digger, MainScene.Find<CDiggedMound>().transform.position + new Vector3(0, 2, 0));
		Loop.Step(2);
		Assert.Contains(CResource.ID_STRING_MISSION_TARGET2 + CResource.ID_STRING_PMZP_PING, GUI.shown);
		for (int i = 0; i < 100 && MainScene.Score() == 10000; i++) Loop.Step();
		Assert.Equal(9995, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_PMZPTOODEEP, GUI.shown);
		for (int i = 0; i < 200 && course != null; i++) Loop.Step();
		Assert.True(course == null);
	}

	[Fact]
	public void TheHammerBreaksThePiecesAndTheLastOneCompletes() {
		MainScene.Run();
		CHousePieces.numOfPieces = 0;
		GameObject course = MainScene.Enter(LEVELSIGN.PSC);
		GameObject hammer = MainScene.Part("PoShuiAxe");
		Assert.True(hammer.activeInHierarchy);
		Assert.False(MainScene.Part("Bucket").activeSelf);
		hammer.transform.root.rigidbody.isKinematic = true;
		Loop.Step();
		Assert.Equal(3, CHousePieces.numOfPieces);
		Input.PressButton("PoShui");
		CHousePieces top = MainScene.Child(course.transform, "Piece2").GetComponent<CHousePieces>();
		CHousePieces middle = MainScene.Child(course.transform, "Piece1").GetComponent<CHousePieces>();
		CHousePieces bottom = MainScene.Child(course.transform, "Piece0").GetComponent<CHousePieces>();
		Hammer(hammer, top);
		Assert.False(middle.rigidbody.isKinematic);
		Assert.True(bottom.rigidbody.isKinematic);
		Loop.Step(110);
		Assert.True(top == null && middle == null);
		Hammer(hammer, bottom);
		for (int i = 0; i < 200 && course != null; i++) Loop.Step();
		Assert.True(course == null);
	}

	/// <summary>Holds the hammer over the piece until its hp is gone.</summary>
	static void Hammer(GameObject hammer, CHousePieces piece) {
		for (int i = 0; i < 200 && piece.hp > 0; i++) {
			MainScene.Place(hammer, piece.transform.position + new Vector3(0, 1.5f, 0));
			Loop.Step();
		}
	}

	[Fact]
	public void ASlantedHammerGivesTheVerticalTipAndItsDeduction() {
		MainScene.Run();
		MainScene.Enter(LEVELSIGN.PSC);
		GameObject hammer = MainScene.Part("PoShuiAxe");
		hammer.transform.root.rigidbody.isKinematic = true;
		hammer.transform.localEulerAngles = new Vector3(0, 0, 90);
		MainScene.Place(hammer, MainScene.Find<CStone>().transform.position + new Vector3(1.5f, 0, 0));
		Input.PressButton("PoShui");
		Loop.Step(105);
		Assert.Equal(95, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_PSC_VERTICAL, GUI.shown);
		Assert.True(MainScene.ShowsText("-5$"));
	}

	[Fact]
	public void StonesSplitIntoFragmentsThatFadeAndTheLastCompletes() {
		MainScene.Run();
		typeof(CStone).GetField("stoneTotalNum", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		GameObject course = MainScene.Enter(LEVELSIGN.PSC);
		CStone stone = MainScene.Find<CStone>();
		stone.SendMessage("Damage", 5000f);
		Loop.Step();
		Object[] stones = Object.FindObjectsOfType(typeof(CStone));
		Assert.Equal(3, stones.Length);
		Loop.Step(100);
		Assert.True(stone == null);
		Assert.True(course != null);
		foreach (CStone fragment in stones) if (fragment) fragment.SendMessage("Damage", 5000f);
		Loop.Step(100);
		Assert.True(course == null);
	}

	[Fact]
	public void TheHammerTouchingAPieceLiftsTheMachine() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.PSC);
		GameObject hammer = MainScene.Part("PoShuiAxe");
		MainScene.Place(hammer, MainScene.Child(course.transform, "Piece0").transform.position + new Vector3(0, 0.7f, 0));
		Loop.Step(2);
		Assert.Contains("Collision", Debug.logged);
		Assert.True(hammer.transform.root.rigidbody.velocity.y > 0);
	}

	[Fact]
	public void HoldingTheUphillThenTheDownhillPoseCompletesTheSlope() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.SXP);
		CDetectPlayerStatue pose = MainScene.Find<CDetectPlayerStatue>();
		MainScene.Player().transform.position = pose.transform.position + new Vector3(-2, -0.5f, 0);
		Loop.Step(2);
		Assert.Contains(CResource.missionNo[1] + CResource.strMissionTips[(int)MISSIONTIPS.UPHILL_POSE], GUI.shown);
		Assert.Equal(94, MainScene.Score());
		MainScene.Hold(0.5f, 1.5f, 0.5f);
		Loop.Step(101);
		Assert.Equal(1.5f, pose.targetStatue.upperTime);
		MainScene.Hold(1.5f, 0.5f, 1.5f);
		Loop.Step(101);
		Assert.True(course == null);
	}

	[Fact]
	public void WrongPartsCostEachIntervalAndTheRightPoseSwitchesDown() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.SXB);
		GameObject on = MainScene.Child(course.transform, "OnTrailer");
		MainScene.Player().transform.position = on.transform.position + new Vector3(-2, -0.5f, 0);
		Loop.Step(2);
		Assert.Equal(94, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_OPEN_DABI, GUI.shown);
		Loop.Step(101);
		Assert.Equal(88, MainScene.Score());

		MainScene.Hold(1, 1, 1);
		Loop.Step(101);
		Assert.False(MainScene.Child(course.transform, "Shang").activeSelf);
		Assert.True(MainScene.Child(course.transform, "Xia").activeSelf);
		Assert.Contains(CResource.ID_STRING_SXB_MOVEFORWARD, GUI.shown);
		Loop.Step(2);
		Assert.Contains(CResource.missionNo[2] + CResource.strMissionTips[(int)MISSIONTIPS.PARKING_POSE], GUI.shown);
	}
}
