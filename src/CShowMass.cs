using UnityEngine;
public class CShowMass : MonoBehaviour
{
    private CActionController cac;

    //当前铲斗的土石方量
    private float currDirtAmount;

    void Awake()
    {
        GameObject go = GameObject.FindWithTag("GameController");
        CMainSceneController controller = (CMainSceneController)go.GetComponent(typeof(CMainSceneController));
        cac = controller.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
    }

    void OnGUI()
    {
        if (cac)
        {
            // The shown value moves 0.01 toward the real load per OnGUI call, so it climbs
            // gradually instead of jumping, and stops on it.
            currDirtAmount = Mathf.MoveTowards( currDirtAmount, cac.dirtAmount, 0.01f );

            // Two decimals, as in 1.25M3.
            guiText.text = string.Format( "{0:f2}M3", currDirtAmount );
        }
    }
}
