using UnityEngine;

/// <summary>
/// The theory exam's levels: the login, and the exam with its result.
/// </summary>
public static partial class Levels {
	static void BuildLogin() {
		GameObject login = Obj("Login");
		CTesterStarter ts = Add<CTesterStarter>(login);
		ts.theroyTester = Loop.Prefab("TheroyTester");
		ts.mouseClick = Click();
		ts.loadingPrefab = Loading();
		ts.nextLevel = TheoryExam;
		ts.delayTime = 1;
		Add<AudioSource>(login);
	}

	static void BuildExam() {
		GameObject result = Loop.Prefab("TestResult");
		CTestResulter tr = Add<CTestResulter>(result);
		tr.nextLevel = MainMenu;
		GameObject exam = Obj("Exam Camera");
		CTheroyTest test = Add<CTheroyTest>(exam);
		test.testerResultPrefab = result;
		test.messageboxPrefab = MessageBox();
	}
}
