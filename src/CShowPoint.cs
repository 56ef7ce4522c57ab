/*
 * Draws a pointer texture near the bottom-left of the screen, rotated by the player's body
 * rotation. Awake finds the player's action controller through the GameController-tagged object
 * and fixes the pointer rect once. OnGUI then redraws the pointer on every GUI pass.
 */
using UnityEngine;
public class CShowPoint : MonoBehaviour
{
    private CActionController cac;

    public Vector2 offset;  //偏移
    public Texture pointerTexture;  //指针形状

    private Rect rect;  //最终得到的指针区域

    void Awake()
    {
        GameObject go = GameObject.FindWithTag("GameController");
        CMainSceneController controller = (CMainSceneController)go.GetComponent(typeof(CMainSceneController));
        cac = controller.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;

        rect.x = offset.x;
        // offset.y is measured up from the bottom edge. For example, a screen height of 768, a
        // 64-pixel texture and offset.y 10 give a y of 694.
        rect.y = Screen.height - pointerTexture.height - offset.y;
        rect.width = pointerTexture.width;
        rect.height = pointerTexture.height;
    }

    void OnGUI()
    {
        // If the controller is missing, nothing is drawn.
        if (cac)
        {
            //记录旋转前矩阵
            Matrix4x4 matrix = GUI.matrix;

            //根据当前车身角度进行旋转
            float angle = cac.statue.bodyRoation;
            // The pivot is the rect's centre, so the pointer spins in place rather than swinging
            // around a corner.
            Vector2 pivot = new Vector2( rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f );

            //旋转绘制指针旋转
            GUIUtility.RotateAroundPivot( angle, pivot );
            // The texture is drawn under the rotated matrix. The restore that follows keeps later
            // GUI drawing unrotated.
            GUI.DrawTexture( rect, pointerTexture );

            //还原GUI矩阵
            GUI.matrix = matrix;
        }
    }
}
