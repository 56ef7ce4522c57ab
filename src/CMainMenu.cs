/*
 * Settings menu drawn every OnGUI pass. A fixed column of buttons switches between three pages:
 * the resolution list, the quality levels and a live preview of the input axes. Save and Cancel
 * are also in that column. The pages only change resIndex and qualityIndex. Those choices reach
 * the engine only when Apply runs. Awake and Cancel both fill the indices from the live screen and
 * quality settings. Cancel then can spawn a loading screen and remove this component.
 */
using UnityEngine;

/*
 * 游戏主菜单
 */
[ExecuteInEditMode]

public class CMainMenu : MonoBehaviour
{

	public Texture bgTexture;
	public Texture okTexture;
	public Texture cancelTexture;
	public Texture configureTexture;
	public Texture impactTexture;
	public Texture operationTexture;
	public Texture leftHandTexture;
	public Texture leftHandUp;
	public Texture leftHandDown;
	public Texture leftHandLeft;
	public Texture leftHandRight;
	public Texture rightHandTexture;
	public Texture rightHandUp;
	public Texture rightHandDown;
	public Texture rightHandLeft;
	public Texture rightHandRight;
	public Texture leftFootTexture;
	public Texture leftFootUp;
	public Texture leftFootDown;
	public Texture rightFootTexture;
	public Texture rightFootUp;
	public Texture rightFootDown;

	public GUISkin skin;

	public AudioClip mouseMove;//纹理按钮移上去的音效
	public AudioClip mouseClick;//纹理按钮点击的音效
	public AudioClip subMouseClick;//副按钮点击的音效

	private string preToolTip;//记录移动的信息

	public Rect buttonPrecentSize;//按钮的相对大小
	private Rect buttonRect; //注入scrollview的区域

	public Rect windowPercentSize;//相对大小
	private Rect windowPixelRect;//基于分辨率的区域

	public GUISkin englishSkin;
	private CURROPER currOpera;//当前选中操作（三个按钮）

	private string[] strResolutions;//屏幕显示分辨率

	private int resIndex=0;//观察分辨率缩引

	private Vector2 scrollPosition;//滚动文本高度

	private int qualityIndex=0;//当前值

    void Awake()
	{
		// Builds one label per supported resolution, e.g. "1280x720". resIndex moves to the entry
		// that matches the current resolution and stays 0 if none matches.
		strResolutions=new string[Screen.resolutions.Length];
		for(int i=0;i<Screen.resolutions.Length;i++)
		{
			Resolution resolution=Screen.resolutions[i];
			strResolutions[i]=resolution.width.ToString()+"x"+resolution.height.ToString();
			if(Screen.currentResolution.width==resolution.width)
			{
				if(Screen.currentResolution.height==resolution.height)
				{
					resIndex=i;
				}
			}
		}//画质的级别
		// The six quality labels in ShowImpact are listed in the same order as these levels, so
		// the cast index lines up with them.
		qualityIndex=(int)QualitySettings.currentLevel;
	}
	//背景，三个按钮选择页面，当前页面，应用和取消
	void OnGUI()
	{
		// Both rects are rebuilt from the percentage rects on every OnGUI call rather than cached
		// once.
		buttonRect=COperationDetails.PixelRect(buttonPrecentSize);
		windowPixelRect=COperationDetails.PixelRect(windowPercentSize);
		GUI.skin=skin;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),bgTexture,ScaleMode.StretchToFill);
		GUILayout.BeginArea(buttonRect);
		// The tooltip strings are not shown anywhere. They only let the hover check below tell the
		// buttons apart.
		if(GUILayout.Button(new GUIContent(CResource.ID_STRING_CONFIG_RESOLUTION,configureTexture,"configure")))
		{
			PlayAudio(mouseClick);
			currOpera=CURROPER.CONFIGURE;
		}
		if(GUILayout.Button(new GUIContent(CResource.ID_STRING_CONFIG_IMPACT,impactTexture,"impact")))
		{
			PlayAudio(mouseClick);
			currOpera=CURROPER.IMPACT;
		}
		if(GUILayout.Button(new GUIContent(CResource.ID_STRING_CONFIG_OPERATION,operationTexture,"operation")))
		{
			PlayAudio(mouseClick);
			currOpera=CURROPER.OPERATION;
		}
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(new GUIContent(CResource.ID_STRING_CONFIG_SAVE,okTexture,"ok")))
		{
			PlayAudio(mouseClick);
			Apply();
		}
		if(GUILayout.Button(new GUIContent(CResource.ID_STRING_CANCEL,cancelTexture,"cancel")))
		{
			PlayAudio(mouseClick);
			Cancel();
		}
		//鼠标移到新的按钮上时的音效
		if(GUI.tooltip.Length!=0 && GUI.tooltip!=preToolTip)
		{
			PlayAudio(mouseMove);
			preToolTip=GUI.tooltip;
		}
		GUILayout.EndArea();
		GUILayout.BeginArea(windowPixelRect);
		// currOpera starts at its default value, CONFIGURE, so the resolution page is shown before
		// any button is pressed.
		switch(currOpera)
		{
		case CURROPER.CONFIGURE:ShowResolutions();break;
		case CURROPER.IMPACT:ShowImpact();break;
		case CURROPER.OPERATION:ShowOperation();break;
		}
		GUILayout.EndArea();
	}
	//在ongui里实现gui，菜单上面的三个按钮
	void ShowResolutions()
	{
		GUI.skin=englishSkin;
		int preIndex=resIndex;
		//有下拉滚动条的文本框（gui类）
		scrollPosition=GUILayout.BeginScrollView(scrollPosition);//开始滚动
		// One column in "Label" style. Clicking an entry returns its index, which Apply later uses
		// to index Screen.resolutions.
		resIndex=GUILayout.SelectionGrid(resIndex,strResolutions,1,"Label");
		GUILayout.EndScrollView();//结束滚动
		//如果点击按钮，发生变化
		if(preIndex!=resIndex)
		{
			PlayAudio(subMouseClick);
			preIndex=resIndex;
		}
	}
	void ShowImpact()
	{
		GUI.skin=skin;
		int preIndex=qualityIndex;
		// This writes to the shared skin's label style, so the centred alignment stays in effect
		// wherever that skin is used afterwards.
		GUI.skin.label.alignment=TextAnchor.MiddleCenter;
		//把画质定义为一个数组
		string[] strQualitys=new string[]{CResource.ID_STRING_CONFIG_FASTEST,
										CResource.ID_STRING_CONFIG_FAST,
										CResource.ID_STRING_CONFIG_SIMPLE,
										CResource.ID_STRING_CONFIG_GOOD,
										CResource.ID_STRING_CONFIG_BEAUTIFUL,
										CResource.ID_STRING_CONFIG_FANTASTIC};
		//把数组的标签的类型，赋值给选择栅格，切画质以单独形式的列排序
		qualityIndex=GUILayout.SelectionGrid(qualityIndex,strQualitys,1,"Label");
		if(qualityIndex!=preIndex)
		{
			PlayAudio(subMouseClick);
			preIndex=qualityIndex;
		}
	}
	void ShowOperation()
	{
		GUILayout.FlexibleSpace();//使得它下面的相对于它的偏移
		GUILayout.BeginHorizontal();//水平部分（gui类）

		GUILayout.FlexibleSpace();
		//如果没有超过预设值，这为正常纹理
		Texture tex=leftFootTexture;
		// Raw axis value with no smoothing. With maxThreshold 0.8, a value of -1 shows leftFootUp,
		// 1 shows leftFootDown and 0.5 keeps the plain texture.
		float horizontal=Input.GetAxisRaw("Horizontal");
		if(horizontal<=-maxThreshold)//最大值，小于-0.8，超过向上
			tex=leftFootUp;
		if(horizontal>=maxThreshold)
			tex=leftFootDown;
		GUILayout.Label(tex);//text mesh 纹理显示的元素
		GUILayout.Label(horizontal.ToString());

		tex=rightFootTexture;
		float vertical=Input.GetAxisRaw("Vertical");
		if(vertical<=-maxThreshold)
			tex=rightFootUp;
		if(vertical>=maxThreshold)
			tex=rightFootDown;
		GUILayout.Label(tex);
		GUILayout.Label(vertical.ToString());
		GUILayout.FlexibleSpace();

		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		
		tex=leftHandTexture;
		float lowerArm=Input.GetAxis("LowerArm");
		if(lowerArm<=-maxThreshold)
			tex=leftHandUp;
		if(lowerArm>=maxThreshold)
			tex=leftHandDown;
		// Body rotation is tested after the lower arm, so when both axes pass the threshold the
		// left/right texture wins.
		float bodyRotate=Input.GetAxis("BodyRotate");
		if(bodyRotate<=-maxThreshold)
			tex=leftHandLeft;
		if(bodyRotate>=maxThreshold)
			tex=leftHandRight;
		GUILayout.Label(tex);
		GUILayout.Label(lowerArm.ToString());GUILayout.Label(bodyRotate.ToString());

		tex=rightHandTexture;
		float handArm=Input.GetAxis("HandArm");
		if(handArm<=-maxThreshold)
			tex=rightHandLeft;
		if(handArm>=maxThreshold)
			tex=rightHandRight;
		float upperArm=Input.GetAxis("UpperArm");
		// Same order as the left hand: the upper-arm test runs last and overrides the hand-arm
		// texture.
		if(upperArm<=-maxThreshold)
			tex=rightHandUp;
		if(upperArm>=maxThreshold)
			tex=rightHandDown;
		GUILayout.Label(tex);
		GUILayout.Label(handArm.ToString());GUILayout.Label(upperArm.ToString());
		
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
	}
	//应用点击事件
	void Apply()
	{
		// Applies the chosen entry full screen, then the chosen quality level, then stores the
		// size so CXML.ReadResolution can read it later.
		Screen.SetResolution(Screen.resolutions[resIndex].width,
		                     Screen.resolutions[resIndex].height,true);
		QualitySettings.currentLevel=(QualityLevel)qualityIndex;
		CXML.SaveResolutoin(Screen.resolutions[resIndex].width,Screen.resolutions[resIndex].height);
	}
	//取消点击事件
	void Cancel()
	{
		// Discards the pending choices by matching the live resolution and quality again, the same
		// way Awake does.
		for(int i=0;i<Screen.resolutions.Length;i++)
		{
			Resolution resolution=Screen.resolutions[i];
			if(Screen.currentResolution.width==resolution.width)
			{
				if(Screen.currentResolution.height==resolution.height)
				{
					resIndex=i;
				}
			}
		}
		qualityIndex=(int)QualitySettings.currentLevel;
		if(loadingPrefab)
		{
			//加载loading界面
			GameObject go=Instantiate(loadingPrefab) as GameObject;
			CLoading loading=go.GetComponent(typeof(CLoading)) as CLoading;
					//loading页面到preLevel级别
			loading.LoadWithProgress(preLevel, mouseClick.length);

			//删除此对象（不是删除所有，READ_ME 删除的对象这记入内存。避免内存一直增大）
			Destroy(this);
		}
	}
	//普通按钮，音效
	void PlayAudio(AudioClip ac)
	{
		// A clip left unassigned is skipped rather than played.
		if(ac)
			audio.PlayOneShot(ac);
	}
	//页面元素
	enum CURROPER
	{
		CONFIGURE,
		IMPACT,
		OPERATION,
	}
	public GameObject loadingPrefab;//点击后跳转页面
	public int preLevel;
	public MovieTexture movieTexture;
	/// <summary>
	/// Used symmetrically: an axis at or below -0.8 or at or above 0.8 counts as pushed.
	/// </summary>
	public float maxThreshold=0.8f;//设置最大的阀值
}
