using UnityEngine;
using System.Collections;

/*
 * 视频播放gui界面
 */
[ RequireComponent (typeof(AudioSource))]
public class CVideoGUI : MonoBehaviour
{
	private WWW www;//wwww类
	private MovieTexture movieTexture;//纹理动画
	private Texture2D tex;
	public GUIStyle windowStyle;
	// Use this for initialization
	IEnumerator Start ()
	{
		// The frame buffer can only be read once the frame has been drawn.
		yield return new WaitForEndOfFrame();
		int width=Screen.width;int height=Screen.height;
		tex=new Texture2D(width,height,TextureFormat.RGB24,false);
		// Captures the current frame once so it can be drawn behind the video window.
		tex.ReadPixels(new Rect(0,0,width,height),0,0);//从屏幕抓调桢缓冲,图片的上下左右
		tex.Apply();
	}
	//加载视频方法
	public void PlayVideo(string path)
	{
		StartCoroutine("LoadVideo",path);
	}
	IEnumerator LoadVideo(string path)
	{
		//创建www对象，装载url指定文件
		www=new WWW(path);

/**
		 Important !!!!:
		 Don't add "yield return www" like this way in OnGUI, it may cause crash.
 */
		movieTexture=www.movie;//从www对象抓取返回的移动电影

		//等待视频可以播放
		while(!movieTexture.isReadyToPlay)
			yield return www;
		movieTexture.Play();

	}
	//关闭视频
	public void StopVideo()
	{
		StopCoroutine("LoadVideo");

		if(movieTexture)
			movieTexture.Stop();
		if(www!=null)
			www.Dispose();
	}
	void OnGUI()
	{
		if(tex)
		{
			Rect windowRect=new Rect(0,0,Screen.width,Screen.height);
			GUI.DrawTexture(windowRect,tex,ScaleMode.StretchToFill);//调整高度宽度
		}
		// Centres on the movie's size but fixes the window rect at 200 by 200; GUILayout may
		// resize it to fit.
		Rect rect=new Rect((Screen.width-movieTexture.width)*0.5f,(Screen.height-movieTexture.height)*0.5f,200,200);
		// Window ID 11 has to stay unique among the GUI windows shown at the same time.
		GUILayout.Window(11,rect,DoVideoWindow,"",windowStyle);
	}
	//定义视频播放的窗口
	void DoVideoWindow(int windowID)
	{
		GUILayout.Label(movieTexture,GUILayout.Width(movieTexture.width),GUILayout.Height(movieTexture.height));
		
	}
}
