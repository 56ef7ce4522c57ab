/*
 * Drives the machine controller frame by frame with Loop.Step while setting Input axes and
 * buttons, then checks its state fields, part speeds, audio and GUI output. One test builds a bare
 * machine by hand; the others start the main scene through MainScene. Arm, body and track input is
 * expected to act only after the HydraSafe lock is pressed, so nearly every test presses it first.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The assembly attribute above turns off parallel runs because every test shares the static Loop,
/// Input, GUI and Application state.
/// </summary>
public class OperatingTests {
	[Fact]
	public void HydraSafeUnlocksTheArmsAndLocksThemAgain() {
		Loop.Reset();
		GameObject machine = new GameObject("machine");
		// Kept inactive while components are added, so the capacity, speed table and clip are set
		// before the machine switches on.
		machine.active = false;
		CPlayerInfo info = machine.AddComponent<CPlayerInfo>();
		info.capacity = "1.2m3";
		info.operationSpeed = new float[] { 0.5f, 1f };
		CEngineAudio engine = machine.AddComponent<CEngineAudio>();
		engine.loopSE = new AudioClip("engineLoop", 0f);
		// no engine object: the controller runs without the engine's sound
		CActionController cac = machine.AddComponent<CActionController>();
		machine.active = true;

		Input.PressButton("HydraSafe");
		Input.SetAxis("UpperArm", 1);
		Loop.Step();
		// With the lock on, an axis of 1 gives upperSpeed 1, and the arm's speed is the operation
		// speed at the current index.
		Assert.Equal(1f, cac.statue.upperSpeed);
		Assert.Equal(info.operationSpeed[cac.operSpeedIndex], cac.GetArmSpeed(PART.UPPER));

		// Releasing before pressing again makes a new press, which turns the lock off and zeroes
		// the arm and body speeds.
		Input.ReleaseButton("HydraSafe");
		Loop.Step();
		Input.PressButton("HydraSafe");
		Loop.Step();
		Assert.False(cac.statue.hydraSafe);
		Assert.Equal(0f, cac.statue.upperSpeed);
		Assert.Equal(0f, cac.GetArmSpeed(PART.UPPER));
		Assert.Equal(0f, cac.GetBodyRotationSpeed());
		Assert.DoesNotContain(Debug.logged, s => s.StartsWith("Exception"));

		// an engine with no start clip goes straight to its loop
		engine.EngineStart();
		Loop.Step();
		Assert.Equal("engineLoop", engine.audio.clip.name);
		Assert.True(engine.audio.isPlaying);
	}
}

public class MachineTests {
	[Fact]
	public void ArmsBodyAndTracksMoveOnlyWithTheLock() {
		CActionController cac = MainScene.Run();
		Input.SetAxis("UpperArm", 1);
		Input.SetAxis("LowerArm", -1);
		Input.SetAxis("HandArm", 1);
		Loop.Step(10);
		Assert.Equal(0f, cac.statue.upperTime);

		Input.PressButton("HydraSafe");
		Loop.Step(10);
		Assert.True(cac.statue.upperTime > 0 && cac.statue.lowerTime > 0 && cac.statue.handTime > 0);
		Assert.False(MainScene.Find<CHydraSafe>().guiTexture.enabled);
		Input.SetAxis("BodyRotate", 1);
		Input.SetAxis("Horizontal", -1);
		Input.SetAxis("Vertical", -1);
		float x = cac.transform.position.x;
		Loop.Step(20);
		Assert.True(cac.statue.bodyRoation > 0);
		Assert.True(cac.transform.position.x > x + 0.1f);
	}

	[Fact]
	public void AnArmStopsAtItsLimitWithTheLimitSoundAndAShake() {
		CActionController cac = MainScene.Run();
		Input.PressButton("HydraSafe");
		Input.SetAxis("UpperArm", 1);
		// Steps until upperTime reaches its limit of 1, capped at 200 frames so a stuck arm fails
		// instead of looping forever; one more frame lets the limit sound and shake show.
		for (int i = 0; i < 200 && cac.statue.upperTime < 1f; i++) Loop.Step();
		Loop.Step();
		Assert.Contains("sound limit", Program.Shown());
		Assert.True(cac.rigidbody.angularVelocity.magnitude > 0);
		Loop.Step(10);
		Assert.Equal(1f, cac.statue.upperTime);
		// At the limit the upper arm rests at a local z angle of 25 degrees, checked to three
		// decimals.
		Assert.Equal(25f, MainScene.Part("UpperArm").transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void SwitchesSwapTheRolesAndPickTheSpeeds() {
		CActionController cac = MainScene.Run();
		CPlayerInfo info = cac.GetComponent<CPlayerInfo>();
		Input.PressButton("HydraSafe");
		// With SwitchFanZheng on, the LowerArm axis of 1 turns the body at -1 and leaves
		// lowerSpeed at 0, and the indicator swaps to its anti texture.
		Input.PressButton("SwitchFanZheng");
		Input.SetAxis("LowerArm", 1);
		Loop.Step();
		Assert.Equal(-1f, cac.statue.bodyRotaionSpeed);
		Assert.Equal(0f, cac.statue.lowerSpeed);
		CAnitOper anti = MainScene.Find<CAnitOper>();
		Assert.Same(anti.antiTexture, anti.guiTexture.texture);

		Assert.Equal(info.maxWalkAndRotSpeed, cac.walkAndRotationSpeed);
		// Walk speed starts at the maximum; one press and release switches to MIN and its slower
		// speed.
		Input.PressButton("SwitchWalkSpeed");
		Loop.Step();
		Input.ReleaseButton("SwitchWalkSpeed");
		Loop.Step();
		Assert.Equal(WALKANDROTATION.MIN, cac.walkAndRotation);
		Assert.Equal(info.minWalkAndRotSpeed, cac.walkAndRotationSpeed);

		// A positive axis jumps to the last speed index and a negative one back to index 0.
		Input.SetAxis("SwitchOperSpeed", 1);
		Loop.Step();
		Assert.Equal(info.operationSpeed.Length - 1, cac.operSpeedIndex);
		Input.SetAxis("SwitchOperSpeed", -1);
		Loop.Step();
		Assert.Equal(0, cac.operSpeedIndex);
	}

	[Fact]
	public void EnginePitchFollowsTheFastestPartAwayFromItsLimit() {
		CActionController cac = MainScene.Run();
		AudioSource engine = cac.GetComponent<AudioSource>();
		Input.PressButton("HydraSafe");
		Input.SetAxis("UpperArm", 0.5f);
		Input.SetAxis("HandArm", 1);
		Loop.Step();
		Assert.Equal(1.4f, engine.pitch, 3);
		Loop.Step(2);
		Assert.Equal(1.8f, engine.pitch, 3);
	}

	[Fact]
	public void AResetTurnsTheBodyToItsResetAngleInDegrees() {
		CActionController cac = MainScene.Run();
		// The reset angle is given in degrees, and bodyRoation is expected to read 90, so it is
		// kept in degrees rather than radians.
		MainScene.Part("Body").GetComponent<CExecuteRotation>().localResetEularAngler = new Vector3(0, 90, 0);
		cac.ResetMachine();
		Loop.Step();
		Assert.Equal(90f, cac.statue.bodyRoation, 3);
	}

	[Fact]
	public void TurningTheBodyPast90GivesTheFrontGuideWheelTip() {
		CActionController cac = MainScene.Run();
		Input.PressButton("HydraSafe");
		Input.SetAxis("SwitchOperSpeed", 1);
		Input.SetAxis("BodyRotate", 1);
		for (int i = 0; i < 400 && cac.statue.bodyRoation < 90; i++) Loop.Step();
		Loop.Step();
		Assert.True(cac.fSphere.active);
		Assert.Contains(CResource.ID_STRING_TIP_FRONTGUIDEWHEEL, GUI.shown);
	}

	[Fact]
	public void TouchingTheGroundSlowsTheArmsThenTheyEaseBack() {
		CActionController cac = MainScene.Run();
		Input.PressButton("HydraSafe");
		Input.SetAxis("UpperArm", 1);
		Vector3 up = cac.transform.position;
		// Lowering the machine 1.5 units puts it in the ground: actionFactor falls to 0.2, so an
		// upper axis of 1 gives upperSpeed 0.2; after moving back up it only eases toward 1 over
		// frames.
		cac.transform.position = up - new Vector3(0, 1.5f, 0);
		Loop.Step(2);
		Assert.Equal(0.2f, cac.actionFactor);
		Assert.Equal(0.2f, cac.statue.upperSpeed);
		cac.transform.position = up;
		Loop.Step(2);
		Assert.InRange(cac.actionFactor, 0.21f, 0.99f);
	}

	[Fact]
	public void TheSecondMachinesBucketTouchesTheGroundAlongACapsule() {
		MainScene.Load();
		MainScene.Tap("BodyRotate", 1);
		MainScene.Tap("UpperArm", 1);
		Loop.Step(2);
		CActionController cac = MainScene.Player().GetComponent<CActionController>();
		Assert.True(MainScene.Part("Bucket").GetComponent<CCapTouchTerrain>() != null);
		Assert.True(MainScene.Part("Bucket").GetComponent<CTouchTerrain>() == null);
		Loop.Step(2);
		Assert.Equal(1f, cac.actionFactor);
		// Three units down brings the bucket's capsule into the ground, giving the same 0.2
		// factor.
		cac.transform.position -= new Vector3(0, 3, 0);
		Loop.Step(2);
		Assert.Equal(0.2f, cac.actionFactor);
	}
}
