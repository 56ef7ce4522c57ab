/*
 * Drives a wheeled car around a looped list of path nodes, using each node's notEmpty flag as an
 * occupancy lock. FINDNEXTNODE takes the following node and either moves toward it if free or
 * waits. MOVING clears the current node's flag and steers until close enough. WAITING brakes,
 * marks the current node taken and resumes once the target is free.
 */
using UnityEngine;

/// <summary>
/// One waypoint; notEmpty is set while a car waits on it and cleared when that car moves off.
/// </summary>
[System.Serializable]
public class CPathNode{
	public GameObject node;
	public bool notEmpty;
	public bool forward;	
}

public class CPathCar : MonoBehaviour {
	public enum CARSSTATUE{STOP,FINDNEXTNODE,WAITING,MOVING,LOADDIRT}

	/// <summary>
	/// Compared with a squared distance, so 5 means about 2.24 units.
	/// </summary>
	public float 	 distanceThreshold = 5f;
	public CPathNode[] pathNodes;
	public int initNodeIndex;
	public int loadDirtNodeIndex;
	public int currentNodeIndex;
	
	public WheelCollider fl;
    public WheelCollider fr;
    public WheelCollider bl;
    public WheelCollider br;
	public float maxSteerAngle = 30f;
	public float rotSpeed;
	public float motorTorque;
	
	/// <summary>
	/// Component mask; for example, (1,0,1) drops height, so distances and angles are measured on
	/// the ground.
	/// </summary>
	public Vector3 projectPlane;
	
	CPathNode  targetNode = null;
	
	public CARSSTATUE CarsStatue;
	
	void FixedUpdate () {
		switch (CarsStatue)
		{
			case CARSSTATUE.STOP:				
				break;
			case CARSSTATUE.FINDNEXTNODE:
				// Wraps around: with 4 nodes and current index 3, the target is node 0.
				targetNode = pathNodes[(currentNodeIndex + 1) % pathNodes.Length];
				if (!targetNode.notEmpty)
				{
					CarsStatue = CARSSTATUE.MOVING;
				}else {
					CarsStatue = CARSSTATUE.WAITING;
				}
				break;					
			case CARSSTATUE.WAITING:
				Waiting ();
				break;
			case CARSSTATUE.MOVING:
				pathNodes[currentNodeIndex].notEmpty = false;
				if (MoveTo (ref targetNode)){
					currentNodeIndex = System.Array.IndexOf(pathNodes, targetNode);
					// At the load node the target is the current node, which Waiting marks as
					// taken, so the car remains in WAITING; nothing in this class leaves that
					// state.
					if (targetNode == pathNodes[loadDirtNodeIndex])
					{
						CarsStatue = CARSSTATUE.WAITING;
					}else {
						CarsStatue = CARSSTATUE.FINDNEXTNODE;
					}
				}
				break;	
		}
		
	}
	
	bool ReachNode(CPathNode node)
	{
		// 0.1 is a squared distance (about 0.32 units) and an angle in degrees.
		if (DistanceInPlane(transform.position - node.node.transform.position,projectPlane) < 0.1f 
			&& AngleInPlane(transform.forward, node.node.transform.forward,projectPlane) < 0.1f	)
			{
				return true;
			}
		return false;
	}
	
	float  DistanceInPlane(Vector3 direction,Vector3 plane) {	
		return Vector3.Scale(direction,plane).sqrMagnitude;
	}
	
	float AngleInPlane(Vector3 from,Vector3 to, Vector3 plane) {
		from.Scale(plane);
		to.Scale(plane);
		return Vector3.Angle(from,to);
	}
	
	bool MoveTo(ref CPathNode node){
		Transform tf = node.node.transform;
		Vector3 direction = tf.position - transform.position;
		// When close enough it returns true without changing wheel torque or steering.
		if (direction.sqrMagnitude > distanceThreshold)
		{
			if (bl && br)
			{
				bl.brakeTorque = 0;
			    br.brakeTorque = 0;
		        bl.motorTorque = motorTorque;
		        br.motorTorque = motorTorque;			
			}		
			
			float angle = AngleInPlane(direction,transform.forward,projectPlane);			 
			
			// Vector3.Angle is unsigned, so a target to the left gets a negative steer; 50 degrees
			// left with a 30 maximum gives -30.
			if (Vector3.Dot(direction,transform.right)<0f) {
				angle = -angle;
			}				
			
			angle = Mathf.Clamp(angle,-maxSteerAngle,maxSteerAngle);
			fr.steerAngle = angle;
            fl.steerAngle = angle;
			
			return false;
		}else {
			return true;
		}
	}
	
	// 等待
	bool Waiting()
	{
		// MoveTo sets these brakes back to 0 when it drives.
		bl.brakeTorque = 100;
		br.brakeTorque = 100;
		
		pathNodes[currentNodeIndex].notEmpty = true;
		if (!targetNode.notEmpty) {
			CarsStatue = CARSSTATUE.MOVING;
		}
		
		return true;
	}
	
	/// <summary>
	/// Draws the route as a closed loop, joining the last node to the first.
	/// </summary>
	void OnDrawGizmos()
	{
		for(int i=0; i < pathNodes.Length; i++)
		{
			Gizmos.color = Color.blue;
			Vector3 p1 = pathNodes[i].node.transform.position ;
			Vector3 p2 = pathNodes[0].node.transform.position;
			if (i+1 < pathNodes.Length)
			{
				 p2 = pathNodes[i+1].node.transform.position;
			}
			
			// 路线
			Gizmos.DrawLine (p1,p2);
		}
		
	}
}
