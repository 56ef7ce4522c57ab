/*
 * Draws the run-mode HUD. Awake hides all widgets and works out where the pointer goes from
 * meterBg's screen rectangle. The first OnGUI in the RUN state caches the player's action
 * controller and shows the widgets. After that, each pass draws the pointer rotated by the body
 * rotation, writes the load text and the countdown, and picks the speed-mode and operation-speed
 * textures from the controller.
 */
using UnityEngine;

public class CRunModeGUI : MonoBehaviour
{
    //场景控制器
    public CMainSceneController mainSceneController;

    //铲斗仪表 
	public GUITexture meterBg;//bg
	public Vector2 offset;	//偏移
	public Texture pointerTexture;	//指针形状
	
	//玩家动作控制器
	private CActionController ac;
	
	//铲斗仪表标题
	public GameObject title;//标题
	public GameObject titlebg;//标题背景
	
	//铲斗仪表质量数值
	public GameObject yibiao;//额定值
	public GameObject yibiaomass;//质量数值
	
	//计时器
	public GameObject timerLogo;//logo图标
	public GameObject timer;//时间

    //操作速度
    public GameObject operSpeed;
    public Texture[] operSpeedTextures;

    //兔子乌龟按钮
    public GameObject robbitAndTor;
    public Texture robbitTexture;
    public Texture robbitGlowTexture;
    public Texture torrTexture;

    //最终得到的指针区域
    private Rect rect;

	void Awake()
	{
        titlebg.active = false;
  	    title.active = false;
        yibiaomass.active = false;
  	    yibiao.active = false;
	    timer.active = false;
  	    timerLogo.active = false;
        robbitAndTor.active = false;
        operSpeed.active = false;
		
        //找到屏幕区域
        rect = meterBg.GetScreenRect( Camera.current );

        //设置图片要绘制的区域(在真正绘制的时候需要转换坐标系)
        rect.y = Screen.height - rect.y - rect.height;
        // The offset is added after the flip to top-down GUI coordinates, so a positive offset.y
        // moves the pointer down.
        rect.x += offset.x;
        rect.y += offset.y;
        // The size is replaced by the texture's size, so only meterBg's top-left corner is kept
        // from its rectangle.
        rect.width = pointerTexture.width;
        rect.height = pointerTexture.height;
	}
	
	void OnGUI()
	{
	    // Nothing is drawn outside the RUN state, and ac stays unset until the first RUN frame.
	    if ( mainSceneController && mainSceneController.gameStatue != GAMESTATE.RUN )
	    {
	        return;
	    }
		
		//如果个人动作控制器为空，则进行初始化
	    if (ac == null)
	    {
	        ac = mainSceneController.CurrPlayer.GetComponent( typeof( CActionController ) ) as CActionController;

	        titlebg.active = true;
  	        title.active = true;
            yibiaomass.active = true;
  	        yibiao.active = true;
	        timer.active = true;
  	        timerLogo.active = true;
            robbitAndTor.active = true;
            operSpeed.active = true;
	    }

        //记录旋转前矩阵
		Matrix4x4 matrix = GUI.matrix;

        //根据当前车身角度进行旋转
	    float angle = ac.statue.bodyRoation;
        // Rotating about the rect's centre makes the pointer turn in place.
        Vector2 pivot = new Vector2( rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f );
		// This rotates all GUI drawing that follows until GUI.matrix is restored below. Without
		// the restore, the later widgets would also be rotated.
		GUIUtility.RotateAroundPivot( angle, pivot );
		
		//绘制指针
		GUI.DrawTexture( rect, pointerTexture );
		
		//还原GUI矩阵
		GUI.matrix = matrix;

        //铲斗参数显示
	    yibiaomass.guiText.text = "0000KG";

        //倒计时
        timer.guiText.text = string.Format("{0:D2}:{1:D2}", mainSceneController.timer/60, mainSceneController.timer%60 );

	    switch (ac.walkAndRotation)
	    {
	        case WALKANDROTATION.MAX:
	            // The icon blinks once per second. FloorToInt(Time.time) % 2 is 1 at t=3.4, which
	            // shows the glow texture, and 0 at t=4.2. Enum values not listed keep the current
	            // texture.
	            robbitAndTor.guiTexture.texture = Mathf.FloorToInt(Time.time) % 2 != 0 ? robbitGlowTexture : robbitTexture;
	            break;
	        case WALKANDROTATION.MIN:
	            robbitAndTor.guiTexture.texture = torrTexture;
	            break;
	    }

	    //显示速度
	    if (operSpeedTextures[ac.operSpeedIndex])
	    {
	        // operSpeedIndex is used directly as an index, so it must stay within
	        // operSpeedTextures. A null entry leaves the old texture.
	        operSpeed.guiTexture.texture = operSpeedTextures[ac.operSpeedIndex];
	    }
	    
	}
}
