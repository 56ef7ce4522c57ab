/*
 * Checks that the message box, with BodyRotate moving its choice and Return confirming it, hands
 * the cancel string to Handle subscribers and then destroys itself.
 */
using UnityEngine;
using Xunit;

public class MessageBoxTests {
	[Fact]
	public void BodyRotateThenReturnAnswersCancelAndCloses() {
		Loop.Reset();
		CMessageBox box = new GameObject("box").AddComponent<CMessageBox>();
		string answer = null;
		box.Handle += delegate(string message) { answer = message; };
		Loop.Step(8);
		Input.SetAxis("BodyRotate", 1);
		Loop.Step();
		Input.SetAxis("BodyRotate", 0);
		Input.PressKey(KeyCode.Return);
		Loop.Step();
		Assert.Equal(CResource.ID_STRING_CANCEL, answer);
		Assert.True(box == null);
	}
}
