using UnityEngine;

/*
 * 该脚本用来培植水杯，使之能够上下运动
 */
public class CUpAndDown : MonoBehaviour
{
	public Vector3 velcity;
	private Vector3 oldPosition;
	private float initValue;
	// Use this for initialization
	void Awake ()
	{
		oldPosition=transform.localPosition;
		// A random phase from 0 to 10 stops copies of this object from moving in step.
		initValue=10.0f*Random.value;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves back and forth by up to velcity around the starting local position.
		transform.localPosition=oldPosition+velcity*Mathf.Sin(Time.time+initValue);
	}
}
