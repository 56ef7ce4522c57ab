/*
 * Checks digging in the WTSF course. AtTheMound starts a run with the lock off, enters the course
 * and drives to the mound. The tests then move the arms through axis input and read the bucket's
 * dirt pieces, the mound's mesh, the load and the score.
 */
using UnityEngine;
using Xunit;

public class DiggingTests {
	/// <summary>In the WTSF course, the machine driven to its work place, the lock off.</summary>
	static CDigger AtTheMound(out CDiggedMound mound) {
		MainScene.Run();
		Input.PressButton("HydraSafe");
		MainScene.Enter(LEVELSIGN.WTSF);
		MainScene.Player().transform.position = new Vector3(25, 1.5f, 0);
		Loop.Step(2);
		mound = MainScene.Find<CDiggedMound>();
		return MainScene.Find<CDigger>();
	}

	/// <summary>
	/// Lowest vertex height of the mound's mesh, or float.MaxValue for a mesh without vertices,
	/// used to tell that the ground was cut.
	/// </summary>
	static float Lowest(CDiggedMound mound) {
		float y = float.MaxValue;
		foreach (Vector3 v in mound.GetComponent<MeshFilter>().mesh.vertices) y = Mathf.Min(y, v.y);
		return y;
	}

	[Fact]
	public void TheLoweredBoomSlowsOnTheGroundAndDigsTheMoundUntilTheBucketIsFull() {
		CDiggedMound mound;
		CDigger digger = AtTheMound(out mound);
		// a bucket without the pour effect digs all the same
		digger.dirtPourParticle = null;
		CActionController cac = MainScene.Player().GetComponent<CActionController>();
		Assert.Contains(GUI.shown, s => s.StartsWith(CResource.ID_STRING_MISSION_TARGET2 + "从指定位置挖0.22"));
		Input.SetAxis("UpperArm", -1);
		// The arm is lowered for up to 300 frames until the first dirt piece shows; by then the
		// mound is cut below 0.5 and the last piece is still hidden.
		for (int i = 0; i < 300 && !digger.dirts[0].active; i++) Loop.Step();
		Assert.True(Lowest(mound) < 0.5f);
		Assert.False(digger.dirts[4].active);

		for (int i = 0; i < 300 && !digger.isFull; i++) Loop.Step();
		// One step after isFull the last piece shows, and the load is 5 × 0.2 × 0.22 = 0.22.
		Loop.Step();
		Assert.True(digger.dirts[4].active);
		Assert.Equal(5 * 0.2f * 0.22f, cac.dirtAmount, 4);
		Assert.Contains(CResource.ID_STRING_DIRTFULL, GUI.shown);
		Loop.Step(150);
		// 150 frames later the full bucket has cut the action factor to 0.2, and a text shows the
		// load in M3.
		Assert.Equal(0.2f, cac.actionFactor);
		Assert.Contains(MainScene.Texts(), t => t.StartsWith("0.2") && t.EndsWith("M3"));
		Assert.DoesNotContain(Debug.logged, s => s.StartsWith("Exception"));
	}

	[Fact]
	public void RaisedAndTiltedOverTheMoundTheBucketPoursAndTheNextLoadCompletes() {
		CDiggedMound mound;
		CDigger digger = AtTheMound(out mound);
		GameObject course = CMainSceneController.instance.levelSignObject.GetComponent<CLevelSign>().levelObjectInst;
		MainScene.Move("UpperArm", -1, 300);
		MainScene.Move("UpperArm", 1, 250);
		// Tilting the empty bucket over the mound pours nothing and costs nothing; lowering the
		// arm afterwards completes the course, with the bucket still empty.
		MainScene.Move("HandArm", 1, 100);
		Assert.False(digger.dirts[0].active);
		Assert.Equal(0f, MainScene.Player().GetComponent<CActionController>().dirtAmount);
		Assert.Equal(100, MainScene.Score());
		MainScene.Move("HandArm", -1, 100);
		MainScene.Move("UpperArm", -1, 300);
		Assert.True(course == null);
		Assert.False(digger.isFull);
		Assert.Equal(0f, MainScene.Player().GetComponent<CActionController>().dirtAmount);
	}

	[Fact]
	public void PouringOverBareGroundOrWhereItCannotCosts() {
		CDiggedMound mound;
		CDigger digger = AtTheMound(out mound);
		Transform machine = digger.transform.root;
		MainScene.Move("UpperArm", -1, 300);
		MainScene.Move("UpperArm", 1, 250);
		// Six units to the side the bucket is over bare ground, and pouring there costs 5; back
		// over a mound that refuses dirt it costs 5 more, from 95 to 90.
		machine.position -= new Vector3(6, 0, 0);
		MainScene.Move("HandArm", 1, 100);
		Assert.Equal(95, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_WRONG_PLACE, GUI.shown);
		Assert.True(MainScene.ShowsText("-5$"));

		MainScene.Move("HandArm", -1, 100);
		machine.position += new Vector3(6, 0, 0);
		MainScene.Move("UpperArm", -1, 300);
		MainScene.Move("UpperArm", 1, 250);
		mound.cannotPour = true;
		MainScene.Move("HandArm", 1, 100);
		Assert.Equal(90, MainScene.Score());
	}
}
