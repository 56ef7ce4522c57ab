using UnityEngine;

/*
 * 用来存放正侧面两个摄像机的物体集合
 */
[ExecuteInEditMode]
public class CSideViewObjects : MonoBehaviour
{
	/// <summary>
	/// Holds references to the arm parts for the side view cameras.
	/// </summary>
	public CMainSceneController mainSceneController;

	public GameObject upperArm;
	public GameObject lowerArm;
	public GameObject hand;
	// Update is called once per frame
	void Update ()
	{
		
	}
}
