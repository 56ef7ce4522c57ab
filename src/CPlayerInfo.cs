/*
 * Holds one machine's display specs as text, plus the lengths used as bar widths on the selection
 * screen, and can ease one instance toward another.
 */
using UnityEngine;

public class CPlayerInfo : MonoBehaviour {
    
    public string machineType;
    public string mass;
    public float massLength;                //挖掘机质量
    public string power;
    public float powerLength;               //引擎功率
    public string capacity;
    public float capacityLength;            //铲斗容量
    public string speed;
    public float speedLength;               //运输速度
    public string maxRadius;
    public float radiusLength;              //最大作业半径
    public string maxDeep;                  //最大挖掘深度
    public float deepLength;
    public string maxHeight;                //最大卸荷高度
    public float heightLength;
    public string maxUninstallHeight;       //最大拆卸高度
    public float uninstallHeightLength;
    public string transportLWH;             //运输状态外形尺寸
    public float transportLength;
    
    public float maxWalkAndRotSpeed;
    public float minWalkAndRotSpeed;
    public float[] operationSpeed;          //操作速度
    
    /// <summary>
    /// Text fields are copied at once, while each length moves a fraction toward its target per
    /// call; Lerp clamps t to 1. At 60 fps with speed 1, t is about 0.0167, so each call closes
    /// about 1.7% of the remaining gap, and the target is reached only when t hits 1.
    /// </summary>
    public void TransformToTarget(CPlayerInfo targetCPI, float speed) {
        // Calling it with itself as the target returns at once and changes nothing.
        if(targetCPI == this) return;
        //string
        machineType = targetCPI.machineType;
        mass = targetCPI.mass;
        power = targetCPI.power;
        capacity = targetCPI.capacity;
        this.speed = targetCPI.speed;
        maxRadius = targetCPI.maxRadius;
        maxDeep = targetCPI.maxDeep;
        maxHeight = targetCPI.maxHeight;
        maxUninstallHeight = targetCPI.maxUninstallHeight;
        transportLWH = targetCPI.transportLWH;
        //length
        massLength = Mathf.Lerp(massLength, targetCPI.massLength, Time.deltaTime * speed);
        powerLength = Mathf.Lerp(powerLength, targetCPI.powerLength, Time.deltaTime * speed);
        capacityLength = Mathf.Lerp(capacityLength, targetCPI.capacityLength, Time.deltaTime * speed);
        speedLength = Mathf.Lerp(speedLength, targetCPI.speedLength, Time.deltaTime * speed);
        radiusLength = Mathf.Lerp(radiusLength, targetCPI.radiusLength, Time.deltaTime * speed);
        deepLength = Mathf.Lerp(deepLength, targetCPI.deepLength, Time.deltaTime * speed);
        heightLength = Mathf.Lerp(heightLength, targetCPI.heightLength, Time.deltaTime * speed);
        uninstallHeightLength = Mathf.Lerp(uninstallHeightLength, targetCPI.uninstallHeightLength, Time.deltaTime * speed);
        transportLength = Mathf.Lerp(transportLength, targetCPI.transportLength, Time.deltaTime * speed);
    }
}
