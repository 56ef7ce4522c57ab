/*
 * Holds the focus points for the cameras and projector, assigned in the Inspector.
 */
using UnityEngine;

/*
 * 各个摄像机将要所对准的焦点，放在一个gameObject里面
 */
public class CSpecialPoint : MonoBehaviour
{
	public Transform selectCameraPoint;
	public Transform driverCameraPoint;
	public Transform fellowCameraPoint;
	public Transform projectorPoint;
	public Transform sideCameraPoint;
}
