using UnityEngine;

/// <summary>
/// 管理外部摄影机的定位
/// </summary>
public class CSelectCameraPositions : MonoBehaviour
{
    //初始状态尚未进入场景时摄影机的定位数组
    public GameObject[] positions;
}
