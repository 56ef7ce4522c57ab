using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class OperatingTests {
	[Fact]
	public void HydraSafeUnlocksTheArmsAndLocksThemAgain() {
		Loop.Reset();
		GameObject machine = new GameObject("machine");
		machine.active = false;
		CPlayerInfo info = machine.AddComponent<CPlayerInfo>();
		info.capacity = "1.2m3";
		info.operationSpeed = new float[] { 0.5f, 1f };
		machine.AddComponent<CEngineAudio>();
		CActionController cac = machine.AddComponent<CActionController>();
		cac.engineObject = machine;
		machine.active = true;

		Input.PressButton("HydraSafe");
		Input.SetAxis("UpperArm", 1);
		Loop.Step();
		Assert.Equal(1f, cac.statue.upperSpeed);
		Assert.Equal(info.operationSpeed[cac.operSpeedIndex], cac.GetArmSpeed(PART.UPPER));

		Input.ReleaseButton("HydraSafe");
		Loop.Step();
		Input.PressButton("HydraSafe");
		Loop.Step();
		Assert.False(cac.statue.hydraSafe);
		Assert.Equal(0f, cac.statue.upperSpeed);
		Assert.Equal(0f, cac.GetArmSpeed(PART.UPPER));
		Assert.Equal(0f, cac.GetBodyRotationSpeed());
	}
}
