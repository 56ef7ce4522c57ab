using UnityEngine;
using Xunit;

public class DiggingTests {
	/// <summary>In the WTSF course, with the bucket tilted 60 degrees and the digger 1 above the mound.</summary>
	static CDigger OverTheMound(out CDiggedMound mound) {
		MainScene.Run();
		MainScene.Enter(LEVELSIGN.WTSF);
		mound = MainScene.Find<CDiggedMound>();
		CDigger digger = MainScene.Find<CDigger>();
		digger.transform.parent.localEulerAngles = new Vector3(0, 0, 60);
		MainScene.Place(digger.gameObject, mound.transform.position + new Vector3(0, 1.5f, 0));
		return digger;
	}

	static float Lowest(CDiggedMound mound) {
		float y = float.MaxValue;
		foreach (Vector3 v in mound.GetComponent<MeshFilter>().mesh.vertices) y = Mathf.Min(y, v.y);
		return y;
	}

	[Fact]
	public void TheTiltedBucketDigsTheMoundAndFillsUntilFull() {
		CDiggedMound mound;
		CDigger digger = OverTheMound(out mound);
		CActionController cac = MainScene.Player().GetComponent<CActionController>();
		GameObject mass = new GameObject("mass");
		mass.AddComponent<GUIText>();
		mass.AddComponent<CShowMass>();
		Loop.Step(2);
		Assert.True(Lowest(mound) < 0.5f);
		Assert.True(digger.dirts[0].active);
		Assert.False(digger.dirts[1].active);
		Assert.True(cac.dirtAmount > 0);

		Loop.Step(60);
		Assert.True(digger.isFull);
		Assert.True(digger.dirts[4].active);
		Assert.Equal(5 * 0.2f * 0.22f, cac.dirtAmount, 4);
		Assert.Contains(CResource.ID_STRING_DIRTFULL, GUI.shown);
		Assert.StartsWith("0.2", mass.guiText.text);
	}

	[Fact]
	public void AwayFromTheMoundTheTiltedBucketPoursOntoIt() {
		CDiggedMound mound;
		CDigger digger = OverTheMound(out mound);
		Loop.Step(60);
		digger.transform.root.position += new Vector3(0, 5, 0);
		Loop.Step(2);
		Assert.False(digger.dirts[4].active);
		Assert.True(digger.dirts[0].active);
		Assert.True(mound.addedDirt > 0);
		Loop.Step(40);
		Assert.False(digger.dirts[0].active);
		Assert.Equal(0f, MainScene.Player().GetComponent<CActionController>().dirtAmount);
		Assert.Equal(100, MainScene.Score());
	}

	[Fact]
	public void PouringOverNothingOrWhereItCannotChargesTheWrongPlace() {
		CDiggedMound mound;
		CDigger digger = OverTheMound(out mound);
		Transform machine = digger.transform.root;
		Loop.Step(60);
		machine.position += new Vector3(0, 5, 6);
		Loop.Step(2);
		Assert.Equal(95, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_WRONG_PLACE, GUI.shown);
		Assert.Contains(Object.FindObjectsOfType(typeof(TextMesh)), t => ((TextMesh)t).text == "-5$");

		Loop.Step(40);
		machine.position -= new Vector3(0, 5, 6);
		Loop.Step(60);
		mound.cannotPour = true;
		machine.position += new Vector3(0, 5, 0);
		Loop.Step(2);
		Assert.Equal(90, MainScene.Score());
	}
}
