/*
 * Tests the theory exam: a helper writes an exam file and pictures into a fresh temp folder and
 * points Application.dataPath at it, then the tests answer questions, read failures from
 * Debug.logged, and walk from the trigger through login to the result.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TheoryTests {
	/// <summary>A data folder with this exam file and a picture for each of its questions.</summary>
	static void ExamData(string xml, params string[] pictures) {
		// A new GUID per call keeps each exam folder apart, and the data path is set to the parent
		// of "test" so the game finds test/TheroyTest.xml there.
		string dir = Path.Combine(Path.GetTempPath(), "exam" + System.Guid.NewGuid().ToString("N"), "test");
		Directory.CreateDirectory(dir);
		if (xml != null) File.WriteAllText(Path.Combine(dir, "TheroyTest.xml"), xml);
		foreach (string p in pictures) File.Copy(Path.Combine(Levels.DataPath, "test", "q01.png"), Path.Combine(dir, p));
		Application.dataPath = Path.GetDirectoryName(dir);
	}

	[Fact]
	public void TheRightAnswersScoreAndTheResultShowsTheTimeUsed() {
		MainScene.Load(Levels.TheoryExam);
		ExamData("<Test><TestRuler time=\"600\" amount=\"3\" />"
			+ "<Question texture=\"a.png\" type=\"0\" score=\"30\" answer=\"1\" />"
			+ "<Question texture=\"b.png\" type=\"1\" score=\"20\" answer=\"3\" />"
			+ "<Question texture=\"c.png\" type=\"1\" score=\"10\" answer=\"0\" /></Test>", "a.png", "b.png", "c.png");
		Loop.Step(3);
		// The expected 50 = 30 + 20 means the WRONG button for a.png and D for b.png hit answers 1
		// and 3, while B for c.png misses answer 0.
		for (int i = 0; i < 3; i++) {
			GUI.click = GUI.shown.Contains("[a.png]") ? CResource.ID_STRING_WRONG : GUI.shown.Contains("[b.png]") ? "D" : "B";
			Loop.Step();
			GUI.click = string.Format(CResource.ID_STRING_TEST_LIST, i + 2);
			Loop.Step(3);
		}
		Input.PressButton("Quit");
		Loop.Step(8);
		// The clock is read as hh:mm:ss before leaving; the time used is 600 minus the seconds
		// left, so 00:09:50 left is 590 seconds and gives 10.
		string left = GUI.shown.Find(s => Regex.IsMatch(s, @"^\d\d:\d\d:\d\d$"));
		Input.PressKey(KeyCode.Return);
		Loop.Step(2);

		CTestResulter result = MainScene.Find<CTestResulter>();
		Assert.Equal(50, result.lastScore);
		Assert.Equal(600 - (int)System.TimeSpan.Parse(left).TotalSeconds, result.time);
		Assert.Contains("50", GUI.shown);
		Assert.Contains(string.Format(CResource.ID_STRING_TEST_TIME, 0, 0, result.time), GUI.shown);
		MainScene.Tap("BodyRotate", 1);
		MainScene.Tap("UpperArm", 1);
		Assert.Equal(result.nextLevel, Application.loadedLevel);
	}

	[Fact]
	public void AMissingFileOrABadAttributeFailsTheRead() {
		MainScene.Load(Levels.TheoryExam);
		ExamData(null);
		Loop.Step();
		Assert.Contains("Read the test xml failed!", Debug.logged);
		Debug.logged.Clear();
		// A type of "x" is not a number, so reading fails with the same message as a missing file.
		ExamData("<Test><TestRuler time=\"600\" amount=\"1\" /><Question texture=\"a.png\" type=\"x\" score=\"1\" answer=\"0\" /></Test>", "a.png");
		Application.Load(Levels.TheoryExam, null);
		Loop.Step();
		Assert.Contains("Read the test xml failed!", Debug.logged);
	}

	[Fact]
	public void TheTriggerAsksAndTheLoginStartsTheExam() {
		MainScene.Run();
		MainScene.DriveInto(MainScene.Find<CTheroyTestTrigger>());
		Assert.Contains(CResource.ID_STRING_TEST_TIP, GUI.shown);
		MainScene.Answer(true);
		Assert.Equal(Levels.TheoryLogin, Application.loadedLevel);
		// the login starts the exam without a click sound too
		MainScene.Find<CTesterStarter>().mouseClick = null;
		GUI.typed[0] = "20261214";
		Loop.Step();
		Assert.Contains("20261214", GUI.shown);
		GUI.click = CResource.ID_STRING_START;
		Loop.Step(2);
		Assert.Contains("[loading]", GUI.shown);
		Loop.Step(20);
		Assert.Equal(Levels.TheoryExam, Application.loadedLevel);
		Loop.Step(3);
		Input.PressButton("Quit");
		Loop.Step(8);
		Input.PressKey(KeyCode.Return);
		Loop.Step(2);
		Assert.Equal("20261214", MainScene.Find<CTestResulter>().studentNo);
		Assert.Contains("20261214", GUI.shown);
	}
}
