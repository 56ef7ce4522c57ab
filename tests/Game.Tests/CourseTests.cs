/*
 * Drives the main scene's course signs and their missions the way a player would. Each test starts
 * a run with MainScene.Run, moves the machine or sets inputs, and advances frames with Loop.Step.
 * It then checks the scene controller, the player's score, the GUI texts and which objects still
 * exist. Entering a course means standing on a sign's respawn point, letting the message box open
 * and answering it; the course's objects live under sign.levelObjectInst until it ends. A
 * destroyed course or component compares equal to null, which is how the tests see a course
 * finish. Static counters of game classes keep their values from test to test, so tests that count
 * pieces or stones zero them first.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class CourseTests {
	/// <summary>
	/// Searches the whole hierarchy under the course, depth first, so a nested part is found too.
	/// </summary>
	static bool Has(GameObject course, string name) { return MainScene.Child(course.transform, name) != null; }

	[Fact]
	public void EnteringASignAsksThenOkStartsTheCourse() {
		CActionController cac = MainScene.Run();
		CLevelSign sign = MainScene.Sign(LEVELSIGN.WTSF);
		// The sign's totalScore becomes the player's score on entering, checked below as 300.
		sign.totalScore = 300;
		MainScene.DriveInto(sign.respawn);
		// The open message box pauses the game with a time scale of zero until it is answered.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(CResource.ID_STRING_WTSF, GUI.shown);
		MainScene.Answer(true);
		Assert.True(sign.levelObjectInst != null);
		Assert.True(cac.GetComponent<CPlayerLevelObjects>().wtsfNeedActive[0].active);
		Assert.Equal(300, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_MISSION_TARGET1 + CResource.strMissionTips[(int)MISSIONTIPS.MOVE_TO_WORKSITE], GUI.shown);
		Assert.Contains(CResource.ID_STRING_WTSF_NAME, MainScene.Texts());
		// After fifty more frames the course timer reads 1.
		Loop.Step(50);
		Assert.Equal(1, CMainSceneController.instance.timer);
	}

	[Fact]
	public void CancelLeavesAllAsItWasAndLeavingACourseCosts1000() {
		CActionController cac = MainScene.Run();
		CLevelSign sign = MainScene.Sign(LEVELSIGN.WTSF);
		// With the sign at 2000, leaving the entered course further down drops the score to 2000 −
		// 1000 = 1000.
		sign.totalScore = 2000;
		cac.transform.position = sign.respawn.position;
		Loop.Step();
		// Cancel is one BodyRotate tap right of OK; it creates no course, keeps the level at KDZ
		// and sets the time scale back to 1.
		MainScene.Answer(false);
		Assert.True(sign.levelObjectInst == null);
		Assert.Equal(LEVELSIGN.KDZ, CMainSceneController.instance.currentLevel);
		Assert.Equal(1f, Time.timeScale);
		cac.transform.position = new Vector3(0, 1.5f, 0);
		Loop.Step();
		// Leaving the sign's area without having entered costs nothing, so the run's 100 stays.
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
		// Progress is dirt over target: 0.11 / 0.22 = 0.5, and the progress bar's x scale follows
		// it.
		mission.cdm.addedDirt = 0.11f;
		Loop.Step(2);
		Assert.Equal(0.5f, mission.cmp.progress, 4);
		Assert.Equal(0.5f, mission.cmp.progressTransform.localScale.x, 4);
		// 0.23 passes the 0.22 target, so one step ends the course and returns to KDZ.
		mission.cdm.addedDirt = 0.23f;
		Loop.Step();
		Assert.True(course == null);
		Assert.Equal(LEVELSIGN.KDZ, CMainSceneController.instance.currentLevel);
		// Leaving after a completed course keeps 100, with none of the 1000 that leaving an
		// unfinished course takes.
		MainScene.Player().transform.position = new Vector3(0, 1.5f, 0);
		Loop.Step();
		Assert.Equal(100, MainScene.Score());
	}

	[Fact]
	public void PastTheTargetTheNextMissionFollows() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.WTSF);
		CWTSFMission mission = MainScene.Find<CWTSFMission>();
		// With a next mission set, passing the target destroys this mission and puts the prefab's
		// clone under the course instead of ending it.
		mission.nextMissionPrefab = Loop.Prefab("NextMission");
		mission.cdm.addedDirt = 0.23f;
		Loop.Step();
		Assert.True(mission == null);
		Assert.True(Has(course, "NextMission(Clone)"));
	}

	[Fact]
	public void DirtDugBesideTheTruckAndPouredIntoItLoadsIt() {
		MainScene.Run();
		// The lock is turned off before entering so that the arms answer the axes.
		Input.PressButton("HydraSafe");
		MainScene.Enter(LEVELSIGN.WTZC);
		CLoadDirtCar truck = MainScene.Find<CLoadDirtCar>();
		Transform machine = MainScene.Player().transform;
		// The bucket fills beside the truck at z = 15 and is then carried over it, at z = 20, to
		// pour.
		machine.position = new Vector3(24.5f, 1.5f, 15);
		MainScene.Move("UpperArm", -1, 300);
		MainScene.Move("UpperArm", 1, 250);
		machine.position = new Vector3(24.5f, 1.5f, 20);
		Loop.Step(2);
		Assert.Contains(CResource.ID_STRING_MISSION_TARGET2 + "装满1车土", GUI.shown);
		MainScene.Move("HandArm", 1, 100);
		// The expected load is 5 × 0.2 × 0.22 = 0.22, as for the full bucket in DiggingTests; the
		// score staying at 100 shows that pouring into the truck costs nothing.
		Assert.Equal(5 * 0.2f * 0.22f, truck.cdm.addedDirt, 4);
		Assert.Equal(100, MainScene.Score());
	}

	[Fact]
	public void ATruckFullForItsDelayDrivesOffAndTheCourseCompletes() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.WTZC);
		CLoadDirtCar truck = MainScene.Find<CLoadDirtCar>();
		CWTZCMission mission = MainScene.Find<CWTZCMission>();
		// A load at maxLoad starts the loading delay; the loop counts frames until the truck
		// leaves LOADING and stops at 200, so a stuck truck fails the range check instead of
		// hanging.
		truck.cdm.addedDirt = truck.maxLoad;
		int frames = 0;
		for (; frames < 200 && truck.carStatue == CLoadDirtCar.CARSTATUE.LOADING; frames++) Loop.Step();
		// The delay is about 100 frames, and up to two more are allowed for the frame on which the
		// state is read.
		Assert.InRange(frames, 100, 102);
		Assert.Equal(1f, truck.cmp.progress);
		Assert.Equal(0f, mission.numCar);
		// When it leaves, the dirt mound has been parented to the truck and the truck's body is
		// non-kinematic, so physics moves it.
		Assert.Same(truck.transform, truck.cdm.transform.parent);
		Assert.False(truck.rigidbody.isKinematic);
		Loop.Step();
		Assert.True(course == null);
	}

	[Fact]
	public void APathCarDrivesRoundItsLoopAndWaitsAtTheLoadNode() {
		MainScene.Run();
		MainScene.Enter(LEVELSIGN.WTZC);
		CPathCar car = MainScene.Find<CPathCar>();
		// The smallest squared distance seen to each of the three path nodes while the car drives.
		float[] nearest = { float.MaxValue, float.MaxValue, float.MaxValue };
		for (int i = 0; i < 1000 && car.CarsStatue != CPathCar.CARSSTATUE.WAITING; i++) {
			Loop.Step();
			for (int n = 0; n < 3; n++) nearest[n] = Mathf.Min(nearest[n], (car.pathNodes[n].node.transform.position - car.transform.position).sqrMagnitude);
		}
		// distanceThreshold is compared with squared distances; nodes 1 and 2 must both have been
		// reached on the way round to node 0.
		Assert.True(nearest[1] <= car.distanceThreshold && nearest[2] <= car.distanceThreshold);
		Assert.Equal(0, car.currentNodeIndex);
		Vector3 at = car.transform.position;
		// While waiting at node 0, the car must stay within the threshold, move less than 0.5 in
		// 50 frames and hold a brake torque of 100.
		Loop.Step(50);
		Assert.True((car.pathNodes[0].node.transform.position - car.transform.position).sqrMagnitude <= car.distanceThreshold);
		Assert.True((car.transform.position - at).magnitude < 0.5f);
		Assert.Equal(100f, car.bl.brakeTorque);
	}

	[Fact]
	public void APathCarWaitsAtItsNodeUntilTheNodeAheadFrees() {
		MainScene.Run();
		GameObject course = MainScene.Sign(LEVELSIGN.WTZC).levelObjectPrefab;
		// Node 1 is marked taken on the prefab's car before the course is instantiated, so the car
		// starts out WAITING.
		MainScene.Child(course.transform, "PathCar").GetComponent<CPathCar>().pathNodes[1].notEmpty = true;
		MainScene.Enter(LEVELSIGN.WTZC);
		CPathCar car = MainScene.Find<CPathCar>();
		Assert.Equal(CPathCar.CARSSTATUE.WAITING, car.CarsStatue);
		Loop.Step(2);
		Assert.True(car.pathNodes[0].notEmpty);
		Vector3 at = car.transform.position;
		// Freeing the node ahead lets the car move on within 50 frames, releasing node 0 and
		// travelling more than 1 unit.
		car.pathNodes[1].notEmpty = false;
		Loop.Step(50);
		Assert.Equal(CPathCar.CARSSTATUE.MOVING, car.CarsStatue);
		Assert.False(car.pathNodes[0].notEmpty);
		Assert.True((car.transform.position - at).magnitude > 1);
	}

	[Fact]
	public void ATruckDrivingIntoTheExitIsRemoved() {
		MainScene.Run();
		MainScene.Enter(LEVELSIGN.WTZC);
		CLoadDirtCar truck = MainScene.Find<CLoadDirtCar>();
		// The truck is set moving by hand, and up to 300 frames are allowed for it to reach the
		// exit and be destroyed.
		truck.rigidbody.isKinematic = false;
		truck.carStatue = CLoadDirtCar.CARSTATUE.MOVING;
		for (int i = 0; i < 300 && truck != null; i++) Loop.Step();
		Assert.True(truck == null);
	}

	[Fact]
	public void DiggingTheDitchTooDeepCostsAndEnoughDeepCompletes() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.WGSP);
		// the course's sound is optional
		Object.Destroy(course.GetComponent<AudioSource>());
		Loop.Step();
		CDiggedMound ditch = MainScene.Find<CDiggedMound>();
		// The first cut is too deep: 5 is taken, from 100 to 95, with a tip and a floating -5$
		// text, yet the course stays; the same cut again completes it.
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
		// A sign score of 10000 makes the deduction plain: 10000 − 5 = 9995.
		MainScene.Sign(LEVELSIGN.PMZP).totalScore = 10000;
		GameObject course = MainScene.Enter(LEVELSIGN.PMZP);
		Object.Destroy(course.GetComponent<AudioSource>());
		Loop.Step();
		GameObject digger = MainScene.Part("PMZPDigger");
		Assert.True(digger.activeInHierarchy);
		// The digger is held 2 units above the mound; the loops allow up to 100 frames for the
		// first deduction and 200 for the levelling to end the course.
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
		// Zeroes the static piece count left by earlier tests; the course's three pieces register
		// on the first step.
		CHousePieces.numOfPieces = 0;
		GameObject course = MainScene.Enter(LEVELSIGN.PSC);
		GameObject hammer = MainScene.Part("PoShuiAxe");
		Assert.True(hammer.activeInHierarchy);
		Assert.False(MainScene.Part("Bucket").activeSelf);
		// A kinematic body is not moved by physics, so the placements made in Hammer hold.
		hammer.transform.root.rigidbody.isKinematic = true;
		Loop.Step();
		Assert.Equal(3, CHousePieces.numOfPieces);
		Input.PressButton("PoShui");
		CHousePieces top = MainScene.Child(course.transform, "Piece2").GetComponent<CHousePieces>();
		CHousePieces middle = MainScene.Child(course.transform, "Piece1").GetComponent<CHousePieces>();
		CHousePieces bottom = MainScene.Child(course.transform, "Piece0").GetComponent<CHousePieces>();
		// Breaking the top piece frees the middle one to fall while the bottom one stays fixed;
		// 110 frames later both upper pieces are gone.
		Hammer(hammer, top);
		Assert.False(middle.rigidbody.isKinematic);
		Assert.True(bottom.rigidbody.isKinematic);
		Loop.Step(110);
		Assert.True(top == null && middle == null);
		// Breaking the last piece completes the course, which brings the bucket back and turns the
		// levelling digger off.
		Hammer(hammer, bottom);
		for (int i = 0; i < 200 && course != null; i++) Loop.Step();
		Assert.True(course == null);
		Assert.True(MainScene.Part("Bucket").activeSelf);
		Assert.False(MainScene.Part("PMZPDigger").activeSelf);
	}

	/// <summary>Holds the hammer over the piece until its hp is gone.</summary>
	static void Hammer(GameObject hammer, CHousePieces piece) {
		// Up to 200 frames, placing the machine again every frame so the hammer stays over the
		// piece.
		for (int i = 0; i < 200 && piece.hp > 0; i++) {
			MainScene.Place(hammer, piece.transform.position + new Vector3(0, 1.5f, 0));
			Loop.Step();
		}
	}

	[Fact]
	public void ASlantedHammerGivesTheVerticalTipAndItsDeduction() {
		MainScene.Run();
		MainScene.Enter(LEVELSIGN.PSC);
		// Both arms lowered for 300 frames leave the hammer slanted; 105 frames of hammering then
		// cost 5, shown with the vertical tip.
		MainScene.Player().transform.position = new Vector3(18.5f, 1.5f, 80);
		Input.PressButton("HydraSafe");
		Input.SetAxis("UpperArm", -1);
		Input.SetAxis("LowerArm", -1);
		Loop.Step(300);
		Input.SetAxis("UpperArm", 0);
		Input.SetAxis("LowerArm", 0);
		Input.PressButton("PoShui");
		Loop.Step(105);
		Assert.Equal(95, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_PSC_VERTICAL, GUI.shown);
		Assert.True(MainScene.ShowsText("-5$"));
	}

	[Fact]
	public void StonesSplitIntoFragmentsThatFadeAndTheLastCompletesEachAttempt() {
		MainScene.Run();
		// stoneTotalNum is private and static, so it is zeroed through reflection to keep earlier
		// tests' counts out.
		typeof(CStone).GetField("stoneTotalNum", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		// the first stone has no projector
		MainScene.Child(MainScene.Sign(LEVELSIGN.PSC).levelObjectPrefab.transform, "Stone").GetComponent<CStone>().projector = null;
		GameObject course = MainScene.Enter(LEVELSIGN.PSC);
		CStone stone = MainScene.Find<CStone>();
		// 5000 damage splits the stone: one step later there are three CStone objects, and the
		// original is gone after 100 frames.
		stone.SendMessage("Damage", 5000f);
		Loop.Step();
		Object[] stones = Object.FindObjectsOfType(typeof(CStone));
		Assert.Equal(3, stones.Length);
		Loop.Step(100);
		Assert.True(stone == null);
		Assert.True(course != null);
		// The truth test skips stones already destroyed; breaking every fragment completes the
		// course.
		foreach (CStone fragment in stones) if (fragment) fragment.SendMessage("Damage", 5000f);
		Loop.Step(100);
		Assert.True(course == null);

		// Leaving and entering again starts a new attempt, in which breaking only the first stone
		// leaves the course open after 101 frames.
		MainScene.Player().transform.position = new Vector3(0, 1.5f, 0);
		Loop.Step();
		course = MainScene.Enter(LEVELSIGN.PSC);
		MainScene.Find<CStone>().SendMessage("Damage", 5000f);
		Loop.Step(101);
		Assert.True(course != null);
	}

	[Fact]
	public void AfterAnUnfinishedAttemptTheStoneCompletesAndThenTheHouse() {
		MainScene.Run();
		CHousePieces.numOfPieces = 0;
		typeof(CStone).GetField("stoneTotalNum", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		GameObject course = MainScene.Enter(LEVELSIGN.PSC);
		// Leaving right after entering ends this attempt unfinished, and the course is removed
		// within two frames.
		MainScene.Player().transform.position = new Vector3(0, 1.5f, 0);
		Loop.Step(2);
		Assert.True(course == null);

		course = MainScene.Enter(LEVELSIGN.PSC);
		MainScene.Find<CStone>().SendMessage("Damage", 5000f);
		Loop.Step();
		foreach (CStone fragment in Object.FindObjectsOfType(typeof(CStone))) fragment.SendMessage("Damage", 5000f);
		Loop.Step(100);
		Assert.True(course == null);

		MainScene.Player().transform.position = new Vector3(0, 1.5f, 0);
		Loop.Step();
		// With the stones done, the next entry gives a course whose house pieces, freed to fall,
		// complete it within 200 frames.
		course = MainScene.Enter(LEVELSIGN.PSC);
		Assert.True(course != null);
		foreach (CHousePieces piece in Object.FindObjectsOfType(typeof(CHousePieces))) piece.rigidbody.isKinematic = false;
		for (int i = 0; i < 200 && course != null; i++) Loop.Step();
		Assert.True(course == null);
	}

	[Fact]
	public void PiecesSwallowedByATriggerOnLayer8CountOffAndComplete() {
		MainScene.Run();
		CHousePieces.numOfPieces = 0;
		GameObject course = MainScene.Enter(LEVELSIGN.PSC);
		// A trigger box on layer 8, 8 units tall and put where the bottom piece is, takes every
		// piece within two frames: the count reaches 0 and the course ends.
		GameObject pit = new GameObject("pit");
		pit.layer = 8;
		BoxCollider box = pit.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(2, 8, 2);
		pit.transform.position = MainScene.Child(course.transform, "Piece0").transform.position;
		Loop.Step(2);
		Assert.True(course == null);
		Assert.Equal(0, CHousePieces.numOfPieces);
	}

	[Fact]
	public void TheHammerTouchingAPieceLiftsTheMachine() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.PSC);
		GameObject hammer = MainScene.Part("PoShuiAxe");
		// Placed 0.7 above the bottom piece, the hammer touches it; the collision is logged and
		// the machine's body gets an upward velocity.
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
		// Standing 2 left of and 0.5 below the pose detector starts mission 1 and takes 6, from
		// 100 to 94.
		MainScene.Player().transform.position = pose.transform.position + new Vector3(-2, -0.5f, 0);
		Loop.Step(2);
		Assert.Contains(CResource.missionNo[1] + CResource.strMissionTips[(int)MISSIONTIPS.UPHILL_POSE], GUI.shown);
		Assert.Equal(94, MainScene.Score());
		MainScene.Hold(0.5f, 0.5f, 0.5f);
		// Holding the uphill pose for 101 frames consumes the target, whose upperTime then reads
		// -1; the downhill pose held as long completes the course.
		Loop.Step(101);
		Assert.Equal(-1f, pose.targetStatue.upperTime);
		MainScene.Hold(-1, 1, 1);
		Loop.Step(101);
		Assert.True(course == null);
	}

	[Fact]
	public void WrongPartsCostEachIntervalAndTheRightPosesLeadOffTheTrailerToParking() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.SXB);
		MainScene.Player().transform.position = MainScene.Child(course.transform, "Trailer").transform.position;
		// On the trailer with the wrong parts, 6 is taken at once and again after each interval:
		// 100, 94, 88.
		Loop.Step(2);
		Assert.Equal(94, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_OPEN_DABI, GUI.shown);
		Loop.Step(101);
		Assert.Equal(88, MainScene.Score());

		// The right pose swaps the Shang marker for Xia; the move-off tip follows two frames later
		// and the parking tip two after that.
		MainScene.Hold(1, 1, 1);
		Loop.Step(101);
		Assert.False(MainScene.Child(course.transform, "Shang").activeSelf);
		Assert.True(MainScene.Child(course.transform, "Xia").activeSelf);
		Assert.DoesNotContain(CResource.ID_STRING_SXB_MOVEFORWARD, GUI.shown);
		Loop.Step(2);
		Assert.Contains(CResource.missionNo[2] + CResource.strMissionTips[(int)MISSIONTIPS.MOVE_OFF_TRAILER], GUI.shown);
		Assert.Contains(CResource.ID_STRING_SXB_MOVEBACKWARD, GUI.shown);
		Loop.Step(2);
		Assert.Contains(CResource.missionNo[3] + CResource.strMissionTips[(int)MISSIONTIPS.PARKING_POSE], GUI.shown);
		// All arm times at 0, held for 101 frames, are the parking pose that completes the course.
		MainScene.Hold(0, 0, 0);
		Loop.Step(101);
		Assert.True(course == null);
	}
}
