/*
 * Each test puts the machine into a scoring case, such as a collision, the dead area, dirt or a
 * bad pour, and checks the score, tips and text that follow.
 */
using UnityEngine;
using Xunit;

public class PenaltyTests {
	[Fact]
	public void APartHittingAnObstacleCostsWithTipAndText() {
		MainScene.Run();
		CObstacle cone = MainScene.Find<CObstacle>();
		MainScene.Place(MainScene.Part("Bucket"), cone.transform.position);
		Loop.Step();
		// The score starts at 100 here, so an obstacle hit costing 5 leaves 95.
		Assert.Equal(95, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_COLLIDER, GUI.shown);
		Assert.True(MainScene.ShowsText("-5$"));
		Assert.False(cone.rigidbody.isKinematic);
		// A struck cone turns non-kinematic and is gone 151 frames later.
		Loop.Step(151);
		Assert.True(cone == null);
	}

	[Fact]
	public void TheWallCostsAndTheDeadAreaCosts1000() {
		MainScene.Run();
		GameObject player = MainScene.Player();
		player.SendMessage("SetScore", 2000);
		MainScene.Place(MainScene.Part("Bucket"), MainScene.Find<COtherCollider>().transform.position);
		Loop.Step();
		Assert.Equal(1995, MainScene.Score());
		player.transform.position = MainScene.Find<CDeadArea>().transform.position;
		Loop.Step();
		// From 2000, the wall costs 5 to give 1995 and the dead area 1000 more to give 995.
		Assert.Equal(995, MainScene.Score());
	}

	[Fact]
	public void AScoreReachingZeroEndsTheCourse() {
		MainScene.Run();
		GameObject course = MainScene.Enter(LEVELSIGN.WTSF);
		// Taking 150 drives the score to zero or below, which destroys the course and sets the
		// level back to KDZ.
		MainScene.Player().SendMessage("AddScore", -150);
		Loop.Step();
		Assert.True(course == null);
		Assert.Equal(LEVELSIGN.KDZ, CMainSceneController.instance.currentLevel);
	}

	[Fact]
	public void TouchingDirtWarnsFromTheSecondContactOn() {
		MainScene.Run();
		GameObject dirt = new GameObject("dirt");
		dirt.layer = (int)LAYER.DIRT;
		dirt.AddComponent<BoxCollider>();
		Vector3 at = MainScene.Part("Bucket").transform.position;
		dirt.transform.position = at;
		Loop.Step();
		Assert.DoesNotContain(CResource.ID_STRING_TOODEEP, GUI.shown);
		dirt.transform.position = at + new Vector3(0, 10, 0);
		Loop.Step();
		// Moving the dirt away and back makes a second contact, the first one expected to warn.
		dirt.transform.position = at;
		Loop.Step();
		Assert.Contains(CResource.ID_STRING_TOODEEP, GUI.shown);
	}

	[Fact]
	public void DirtPouredInTheWrongPlaceSubtractsItsScore() {
		MainScene.Run();
		new GameObject("particle").AddComponent<CDirtParticle>().SendMessage("OnWrongPlace", true);
		Loop.Step();
		Assert.Equal(95, MainScene.Score());
		Assert.Contains(CResource.ID_STRING_WRONG_PLACE, GUI.shown);
	}
}
