/*
 * Checks the player's machine pose against a target pose while a collider on targetLayer stays
 * inside this trigger, showing tips and scoring each mismatch. Every tipInterval seconds it
 * compares the hand, lower and upper times, arm heading, body rotation and the DistanceFlag's
 * height above terrain. If every enabled check passes, it either completes the mission or copies
 * the next entry of theNextStatues into its own fields, so the same trigger then checks the next
 * pose. Awake needs the tagged GameController, whose current player supplies the pose, before any
 * trigger callback runs.
 */
using UnityEngine;

public class CDetectPlayerStatue : MonoBehaviour {
    
    //*******************************************************
    private CActionController cac;
    private CMainSceneController controller;
    
    /// <summary>
    /// Ordered poses to step through; on each success the next entry's target, flags and scores
    /// overwrite the fields below.
    /// </summary>
    public DETECTSTATUE[] theNextStatues;
    /// <summary>
    /// -1 means no entry has been applied yet, so the first success moves it to 0.
    /// </summary>
    int statueIndex = -1;
    bool toggle = false;
    
    public CActionStatue targetStatue;
    
    /// <summary>
    /// Only colliders whose layer equals this value are checked; -1 matches no Unity layer, so it
    /// must be set before anything is checked.
    /// </summary>
    public int targetLayer = -1;
    
    public bool adjustUpper = true;
    public bool adjustLower = true;
    public bool adjustHand = true;
    public bool adjustRotation = true;
    public bool adjustBodyRotation = true;
    public bool adjustDistance = true;
    
    /// <summary>
    /// Tolerance band for the time checks: with a target handTime of 0.5 and offset 0.2, values
    /// from 0.3 to 0.7 pass.
    /// </summary>
    public float offset = 0.2f;
    
    /// <summary>
    /// Score passed on for each failed check; a nonzero value also switches that check's tip from
    /// WARNING to ERROR style, while zero only warns.
    /// </summary>
    public int upperSubScore;
    public int lowerSubScore;
    public int handSubScore;
    public int rotationSubScore;
    public int bodyRotationSubScore;
    public int distanceSubScore;
    public float subScore;
    
    /*****************************************************/
    public float angleThreshold = 5f;
    
    /// <summary>
    /// Seconds between checks while the collider stays inside.
    /// </summary>
    public float tipInterval = 2f;
    public float tipAlpha = 10f;
    public GameObject scorePrefab;

    /// <summary>
    /// Starts at tipInterval in Awake, so the first stay frame checks at once.
    /// </summary>
    float timer;
    GameObject distanceFlag;
    public float minDistance;
    /// <summary>
    /// Height above terrain beyond which the distance check fails.
    /// </summary>
    public float maxDistance;
    
    /// <summary>
    /// -1 sets every bit, so the downward ray hits any layer.
    /// </summary>
    public LayerMask terrainLayerMask = -1;
    
    public bool needTip = true;
    
    /// <summary>
    /// Result of the latest check; set true, then cleared by any failing test.
    /// </summary>
    public bool rightStatue = false;
    public bool isEndStatue = false;
    
    /// <summary>
    /// The controller must be found first, because the action controller is taken from its current
    /// player.
    /// </summary>
    void Awake() {
        GameObject gc = GameObject.FindWithTag("GameController");
        controller = gc.GetComponent(typeof(CMainSceneController)) as CMainSceneController;
        cac = controller.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
        distanceFlag = GameObject.FindWithTag("DistanceFlag");
        
        timer = tipInterval;
    }
    
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer != targetLayer) return;
        // Broadcast to this GameObject's own components; no receiver is required.
        SendMessage("StatueStart", other.transform, SendMessageOptions.DontRequireReceiver);
    }
    
    void OnTriggerStay(Collider other) {
        if(other.gameObject.layer != targetLayer) return;
        //每过一定时间检查
        timer += Time.deltaTime;
        if(timer < tipInterval) return;
        timer = 0;
        
        rightStatue = true;

        //手连杆校正
        if(adjustHand) {
            TIPSTYLE ts = TIPSTYLE.WARNING;
            if(handSubScore != 0) ts = TIPSTYLE.ERROR;
            // Below the band and above the band are exclusive, so each enabled time check adds at
            // most one tip and one score.
            if(cac.statue.handTime < targetStatue.handTime - offset) {
                if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_OPEN_CHANDOU, tipAlpha, 0.01f, ts);
                AddScoreWithObject(handSubScore, other.transform.position);
                rightStatue = false;
            }
            if(cac.statue.handTime > targetStatue.handTime + offset) {
                if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_CLOSE_CHANDOU, tipAlpha, 0.01f, ts);
                AddScoreWithObject(handSubScore, other.transform.position);
                rightStatue = false;
            }
        }
        //小臂连杆校正
        if(adjustLower) {
            TIPSTYLE ts = TIPSTYLE.WARNING;
            if(lowerSubScore != 0) ts = TIPSTYLE.ERROR;
            if(cac.statue.lowerTime < targetStatue.lowerTime - offset) {
                if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_OPEN_ZHONGBU, tipAlpha, 0.01f, ts);
                AddScoreWithObject(lowerSubScore, other.transform.position);
                rightStatue = false;
            }
            if(cac.statue.lowerTime > targetStatue.lowerTime + offset) {
                if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_CLOSE_ZHONGBU, tipAlpha, 0.01f, ts);
                AddScoreWithObject(lowerSubScore, other.transform.position);
                rightStatue = false;
            }
        }
        //大臂连杆校正
        if(adjustUpper) {
            TIPSTYLE ts = TIPSTYLE.WARNING;
            if(upperSubScore != 0) ts = TIPSTYLE.ERROR;
            if(cac.statue.upperTime < targetStatue.upperTime - offset) {
                if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_OPEN_DABI, tipAlpha, 0.01f, ts);
                AddScoreWithObject(upperSubScore, other.transform.position);
                rightStatue = false;
            }
            if(cac.statue.upperTime > targetStatue.upperTime + offset) {
                if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_CLOSE_DABI, tipAlpha, 0.01f, ts);
                AddScoreWithObject(upperSubScore, other.transform.position);
                rightStatue = false;
            }
        }
        //大臂角度校正
        if(adjustRotation) {
            TIPSTYLE ts = TIPSTYLE.WARNING;
            if(rotationSubScore != 0) ts = TIPSTYLE.ERROR;
            // Both right vectors are flattened onto the ground plane, so only heading is compared;
            // Angle gives 0 to 180, and with threshold 5 a 7 degree difference fails.
            Vector3 fromV = transform.right;
            Vector3 toV = other.transform.right;
            fromV.y = 0;
            toV.y = 0;
            if(Vector3.Angle(fromV, toV) > angleThreshold) {
                // A zero sub-score gives the machine rotation tip; a nonzero one gives the banner
                // tip instead.
                if(rotationSubScore == 0) {
                    if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_ROTATION_MACHINE, tipAlpha, 0.01f, ts);
                } else {
                    if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_BANNER_ROTATION, tipAlpha, 0.01f, ts);
                }
                AddScoreWithObject(rotationSubScore, other.transform.position);
                rightStatue = false;
            }
        }
        //身体朝向校正
        if(adjustBodyRotation) {
            TIPSTYLE ts = TIPSTYLE.WARNING;
            if(bodyRotationSubScore != 0) ts = TIPSTYLE.ERROR;
            float fromA = cac.statue.bodyRoation;
            // For a target of 0 the accepted range wraps around: with threshold 5, values up to 5
            // or from 355 pass. Only targets of 0 and 180 are tested; any other target never
            // fails.
            if(targetStatue.bodyRoation == 0 && fromA > angleThreshold && fromA < 360 - angleThreshold) {
                if(bodyRotationSubScore == 0) {
                    if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_ROTATION_BODY_FORWARD, tipAlpha, 0.01f, ts);
                } else {
                    if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_BANNER_ROTATION, tipAlpha, 0.01f, ts);
                }
                AddScoreWithObject(bodyRotationSubScore, other.transform.position);
                rightStatue = false;
            }
            
            if(targetStatue.bodyRoation == 180) {
                // With threshold 5 a backward target accepts 175 to 185.
                if((fromA < 180 - angleThreshold) || fromA > 180 + angleThreshold) {
                    if(bodyRotationSubScore == 0) {
                        if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_ROTATION_BODY_BACKWARD, tipAlpha, 0.01f, ts);
                    } else {
                        if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_BANNER_ROTATION, tipAlpha, 0.01f, ts);
                    }
                    AddScoreWithObject(bodyRotationSubScore, other.transform.position);
                    rightStatue = false;
                }
            }
            
        }
        //距离校正
        if(adjustDistance && distanceFlag) {
            float distance = CalculatDistance(distanceFlag, terrainLayerMask);
            if(distance > maxDistance) {                
                TIPSTYLE ts = TIPSTYLE.WARNING;
                if(distanceSubScore != 0) ts = TIPSTYLE.ERROR;
                if(needTip) CGUITip.StaticAddTip(CResource.ID_STRING_MOREHIGH, tipAlpha, 0.01f, ts);
                
                AddScoreWithObject(distanceSubScore, other.transform.position);
                rightStatue = false;
            }
        }
        if(rightStatue) {
            // An end pose completes the mission and returns before the sequence can advance.
            if(isEndStatue) {
                controller.MissionComplete();
                return;
            }

            // Sent when the index already sits on the last entry; with three entries the index
            // goes -1, 0, 1, 2, and each later success at 2 sends it again. With an empty array,
            // -1 >= -1 sends it on the first success.
            if(statueIndex >= theNextStatues.Length - 1) SendMessage("StatueComplete", other.transform, SendMessageOptions.DontRequireReceiver);
            
            
            if(theNextStatues.Length > 0) {
                statueIndex ++;
                // The clamp keeps the index on the last entry, so later successes reload that same
                // entry.
                statueIndex = Mathf.Clamp(statueIndex, 0, theNextStatues.Length - 1);
                
                targetStatue = theNextStatues[statueIndex].targetStatue;

                adjustUpper		= theNextStatues[statueIndex].adjustUpper;
                adjustLower 	= theNextStatues[statueIndex].adjustLower;
                adjustHand 		= theNextStatues[statueIndex].adjustHand;
                adjustRotation 	= theNextStatues[statueIndex].adjustRotation;
                adjustBodyRotation = theNextStatues[statueIndex].adjustBodyRotation;
                adjustDistance 	= theNextStatues[statueIndex].adjustDistance;
                
                upperSubScore 	= theNextStatues[statueIndex].upperSubScore;
                lowerSubScore 	= theNextStatues[statueIndex].lowerSubScore;
                handSubScore 	= theNextStatues[statueIndex].handSubScore;
                rotationSubScore = theNextStatues[statueIndex].rotationSubScore;
                bodyRotationSubScore = theNextStatues[statueIndex].bodyRotationSubScore;
                distanceSubScore = theNextStatues[statueIndex].distanceSubScore;
                
                subScore = theNextStatues[statueIndex].subScore;
                
                
                minDistance 	= theNextStatues[statueIndex].minDistance;
                maxDistance 	= theNextStatues[statueIndex].maxDistance;
                
                isEndStatue = theNextStatues[statueIndex].isEndStatue;
            }
        }
    }
    
    //显示动作分数
    void AddScoreWithObject(float subScore, Vector3 pos) {
        if(subScore != 0) {
            if(scorePrefab) {
                // The rotation points from the camera toward the spawn point, so the text faces
                // away from the camera and reads correctly.
                Quaternion rot = Quaternion.LookRotation(pos - controller.followCamera.transform.position);
                GameObject score = Instantiate(scorePrefab, pos, rot) as GameObject;
                TextMesh tm = score.GetComponent(typeof(TextMesh)) as TextMesh;
                tm.text = subScore.ToString() + "$";
            }
            controller.CurrPlayer.SendMessage("AddScore", subScore);
        }   
    }
    
    //计算距离
    float CalculatDistance(GameObject distanceFlag, LayerMask mask) {
        RaycastHit hit;
        if(Physics.Raycast(distanceFlag.transform.position, -Vector3.up, out hit, 20f, mask)) {
            return hit.distance;
        }
        return -1;
    }
    
}
