/*
 * Handles hits from objects on layer 9 for an obstacle. On each such hit it plays its sound and
 * schedules its own removal after delayTime. It turns its rigidbody dynamic and pushes it at the
 * first contact point. It shows a collision tip, spawns a floating score text at the hit point,
 * and sends AddScore with subScore to the root of the object that hit it. Start only caches the
 * scene controller and stops the sound from auto-playing or looping.
 */
using UnityEngine;

public class CObstacle : MonoBehaviour
{
	CActionController cac;
    CMainSceneController controller;
    public int subScore;
    public GameObject scorePrefab;
    public float powerFactor = 1f;
    public int fraction = 5;
    public bool needDestroy = true;
    public float delayTime = 3f;
	
    // Use this for initialization
    void Start()
    {
        //找到场景控制器
        controller = CMainSceneController.instance;

        //找到玩家控制器
        cac = CMainSceneController.instance.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;

        if (audio)
        {
            audio.playOnAwake = false;
            audio.loop = false;
        }
    }

    /// <summary>
    /// Every collision is filtered here; hits from any other layer are ignored completely.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 9)
        {
            //如果有声音则播放声音
            if (audio)
            {
                audio.Play();
            }

            //如果需要销毁自身则消除自身
            if (needDestroy)
            {
                // The method is found by its string name, so renaming DestroyObject breaks the
                // call without a compile error. Each further hit within delayTime schedules
                // another call.
                Invoke("DestroyObject", delayTime);
            }

            //施加碰撞冲击力
            if (rigidbody)
            {
                rigidbody.isKinematic = false;
                // The impulse scales with the relative speed of the hit. For example, a relative
                // velocity of (0,0,4) with powerFactor 1 gives an impulse of 4 along z. Because
                // the force is applied at the contact point rather than the centre, it also adds
                // spin.
                rigidbody.AddForceAtPosition(collision.relativeVelocity * powerFactor, collision.contacts[0].point, ForceMode.Impulse);
            }

            //冒泡提示
            CGUITip.StaticAddTip(CResource.ID_STRING_COLLIDER, 6, -0.01f, TIPSTYLE.ERROR);

            //创建冒泡提示
            if (scorePrefab)
            {
            	ContactPoint contact = collision.contacts[0];
            	Vector3 pos = contact.point;
            	// The prefab's forward axis points along the line from the main camera to the hit
            	// point.
            	Quaternion rot = Quaternion.LookRotation(pos - controller.mainCamera.transform.position);

            	GameObject go = Instantiate(scorePrefab, pos, rot) as GameObject;

            	TextMesh textMesh = (TextMesh)go.GetComponent(typeof(TextMesh));

            	// A negative subScore such as -5 shows as "-5$", and the same value is passed to
            	// AddScore.
            	textMesh.text = subScore.ToString() + "$";
            }

            //计算分数
            collision.transform.root.SendMessage("AddScore", subScore);
        }
    }

    void DestroyObject()
    {
        if (rigidbody)
        {
            Destroy(rigidbody);
        }
        Destroy(gameObject);
    }
}
