using UnityEngine;
/// <summary>
/// Operation detail scene.
/// </summary>
[ExecuteInEditMode]
public class COperationDetails : MonoBehaviour{
	public Texture bgTexture;	//表示背景图片的纹理
	public Texture okTexture, manualTexture, configTexture;//表示开始按钮、操作简介按钮、设置按钮的图片
	public GUISkin skin;//表示界面风格的GUISkin资源
	public AudioClip mouseMove;//表示当鼠标移动到按钮上时发生的音效
	public AudioClip mouseClick;//表示鼠标点击开始按钮发生的音效
	public AudioClip subMouseClick;//表示鼠标点击其他按钮发生的音效
	private string preToolTip;//表示鼠标刚刚进入或离开的物体名称
	public Rect buttonPrecentSize;//表示所有按钮占据整个屏幕大小的百分比
	private Rect buttonRect;//表示所有按钮占据的区域
	public Rect windowPercentSize;//表示展示纹理区域占据整个屏幕大小的百分比
	private Rect windowPixelRect;//表示展示纹理区域
	public Texture detailTexture;//表示展示的纹理
	public Rect tipRect;//表示提示信息的纹理区域
	public Texture tipTexture;//表示提示信息的纹理
	private float deltaY = 0;//计算tip的坐标y值
	public GameObject loadingPrefab;//表示加载场景的预设
	public int nextLevel;//表示第一个场景
	public int mainLevel;//表示第二个场景
	private int delta;
	public float waitTime;//表示在当前场景停留的时间
	public MovieTexture movieTexture;//表述界面中播放视频时的纹理
	private bool toggle = true;
	// Update is called once per frame
	private void Update () {
		// Arm input is ignored until waitTime seconds into the scene, so a gesture held over from
		// the previous scene cannot start the game at once.
		if(Time.timeSinceLevelLoad > waitTime){//当经过waittime后读取上臂输入
			delta = COneShotInput.GetUpperArm();
		}
	}
	// Called repeatly, create gui
	private void OnGUI () {
		buttonRect = PixelRect(buttonPrecentSize);
		windowPixelRect = PixelRect(windowPercentSize);
		GUI.skin = skin;
		//rect of menu background texture
		Rect center = new Rect(0,0,Screen.width,Screen.height);
		//draw menu background texture
		GUI.DrawTexture(center, bgTexture, ScaleMode.StretchToFill);
		//from menu background texture left to center
		GUILayout.BeginArea(buttonRect);
		//use GUILayout automatically, draw manual button and detect button "click" event,
		GUIContent manual = new GUIContent(CResource.ID_STRING_MANUAL,manualTexture,"manual");
		if(GUILayout.Button(manual)){
			PlayAudio(mouseClick);
		}//end if
		//use GUILayout automatically, draw config button and detect button "click" event
		GUIContent config = new GUIContent(CResource.ID_STRING_CONFIG,configTexture,"config");
		if(GUILayout.Button(config)){
			PlayAudio(mouseClick);
			if(loadingPrefab){
				GameObject loading = Instantiate(loadingPrefab) as GameObject;
				CLoading cl = loading.GetComponent(typeof(CLoading)) as CLoading;
				cl.LoadWithProgress(nextLevel,mouseClick.length);
				Destroy(this);
			}//end if
		}//end if
		// FlexibleSpace pushes the start button to the far end of buttonRect, away from the manual
		// and config buttons.
		GUILayout.FlexibleSpace();	//space ,without this the start button will 
									//locate in [0,0]
		// draw text texture in the center,detect  button click event, then if event 
		//happened play a sound, and enter main scene
		GUIContent ok = new GUIContent(CResource.ID_STRING_START,okTexture,"run");
		// Any nonzero upper-arm reading counts as pressing start; it is used up here, as OnGUI runs
		// several times a frame, so the start fires once before Destroy takes effect.
		if(GUILayout.Button(ok) || delta != 0){
			delta = 0;
			PlayAudio(mouseClick);
			EnterMainScene();
		}//end if
		//when mouse tooltip changed, play sound
		if(GUI.tooltip.Length != 0 && GUI.tooltip != preToolTip){
			PlayAudio(mouseMove);//positive effect audio clip of mouse cursor movement
			preToolTip = GUI.tooltip;
		}
		GUILayout.EndArea();
		if(movieTexture){
			//draw the scene background
			GUI.DrawTexture(windowPixelRect, movieTexture, ScaleMode.StretchToFill);
			// The movie is started from OnGUI, so it restarts whenever playback stops, which loops
			// it for as long as this script is alive.
			if(!movieTexture.isPlaying){
				movieTexture.Play();
			}
		}//end if
		//draw the scene background
		GUI.DrawTexture(windowPixelRect, detailTexture, ScaleMode.StretchToFill);
		// The tip sits 10 pixels below the video area and bobs by up to 5 pixels; for example,
		// with the area ending at y=400 it moves between 405 and 415.
		tipRect.y = windowPixelRect.y + windowPixelRect.height + 10 + 5*Mathf.Sin(8*Time.time);
		GUI.DrawTexture(tipRect,tipTexture);
	}//end function
	
	//rect in percent of the screen to pixels
	public static Rect PixelRect(Rect percent){
		return new Rect(percent.x*Screen.width/100f, percent.y*Screen.height/100f,
		                percent.width*Screen.width/100f, percent.height*Screen.height/100f);
	}//end function
	
	//function to playe audio
	private void PlayAudio(AudioClip ac){
		if(ac){
			audio.PlayOneShot(ac);
		}//end if
	}//end function
	
	//function to enter main scene
	private void EnterMainScene(){
		if(loadingPrefab){
			GameObject loading = Instantiate(loadingPrefab) as GameObject;
			CLoading cl = loading.GetComponent(typeof(CLoading)) as CLoading;
			// The loading delay is the click clip's length, so the click sound can finish before
			// the scene changes.
			cl.LoadWithProgress(mainLevel,mouseClick.length);
			// Destroying this component stops further OnGUI calls, so the start button cannot
			// queue a second load.
			Destroy(this);
		}//end if
	}
}//end class
