/*
 * Runs a truck as a two-state machine: while LOADING it turns the mound's addedDirt into mission
 * progress, and after being full for movingDelay seconds it takes the mound as a child, makes its
 * rigidbody non-kinematic, lowers the mission's car count and switches to MOVING, where it drives
 * all four wheels.
 */
using UnityEngine;

public class CLoadDirtCar : MonoBehaviour {
	public enum CARSTATUE{LOADING,MOVING}

	public CDiggedMound cdm;
	public CMissionProgress cmp;	
	public CARSTATUE carStatue;
	float timer;
	public float maxLoad=3f;
	float movingDelay = 2f;
	
	public WheelCollider bl;
    public WheelCollider br;
    public WheelCollider fl;
    public WheelCollider fr;
	public float motorTorque = 10f;
	
	public CWTZCMission mission;
	
	void Start () {
		carStatue = CARSTATUE.LOADING;
	}
	
	// Update is called once per frame
	void Update () {
		switch (carStatue)
		{
			case CARSTATUE.LOADING:				
				Loading();
				break;	
			case CARSTATUE.MOVING:				
				Moving();
				break;	
		}
	}
	
	void Loading()
	{
		// For example, addedDirt 1.5 with maxLoad 3 gives progress 0.5.
		cmp.progress = cdm.addedDirt/maxLoad;
		cmp.progress = Mathf.Clamp01(cmp.progress);
		if (cmp.progress ==1f)
		{
			// Time adds up only in frames where progress is exactly 1.
			timer +=Time.deltaTime;
			if (timer > movingDelay)
			{
				carStatue = CARSTATUE.MOVING;
				cdm.transform.parent = this.transform;
				if (rigidbody)
				{
					rigidbody.isKinematic = false;
				}
				if (mission)
				{
					mission.numCar --;
				}
			}
		}
	}
	
	void Moving()
	{
		 float drive = 10 ;
		
            fr.motorTorque = drive;
            fl.motorTorque = drive;
            br.motorTorque = drive;
            bl.motorTorque = drive;		
	}
}
