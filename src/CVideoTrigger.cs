/*
 * Offers a video when a layer-11 object enters this trigger. Time is paused while a message box
 * asks the player. OK switches off every active camera, spawns the video camera and plays the
 * file. Cancel resumes time. While the video plays, pressing Vertical stops it, destroys the video
 * camera, turns the saved cameras back on and resumes time.
 */
using UnityEngine;

/*
 * 当玩家遇到视频播放的障碍物（触发器），显示视频功能
 */
public class CVideoTrigger : MonoBehaviour
{
	//视频路径
	public string filePath;
	//准备视频播放的摄像机
	public GameObject videoCamera;
	public GameObject messageboxPrefab;
	private GameObject instVideoCamera;
	private GameObject instMessageBox;
	public Camera[] otherCameras;
	// Use this for initialization
	void Awake ()
	{
		
	}
	//当有东西进入障碍物的触发器
	void OnTriggerEnter(Collider other)
	{
		//触发物体的层为11的时候
		if(other.gameObject.layer==11 && instMessageBox==null)
		{
			Time.timeScale=0;
			//LCD 时候的提示框
			instMessageBox=Instantiate(messageboxPrefab) as GameObject;
			CMessageBox box=instMessageBox.GetComponent(typeof(CMessageBox)) as CMessageBox;
			box.message=CResource.ID_STRING_VIDEO;//提示框
			// Centres the box using the fixed window size from its skin.
			box.rect.x=(Screen.width-box.skin.window.fixedWidth)*0.5f;
			box.rect.y=(Screen.height-box.skin.window.fixedHeight)*0.5f;
			box.Handle+=new MessageHandle(HandleMessage);
		}
	}
	//根据提示信息OK/cancel，关闭摄像机。
	void HandleMessage(string message)
	{
		if(message.Equals(CResource.ID_STRING_OK))
		{
			// Camera.allCameras lists only enabled cameras. This array is kept so Update can turn
			// exactly those cameras back on.
			otherCameras=Camera.allCameras;
			foreach(Camera cc in otherCameras)
			{
				cc.gameObject.active=false;
			}
			instVideoCamera=Instantiate(videoCamera) as GameObject;
			//如果播放视频的摄像机，播放视频
			if(instVideoCamera)
			{
				CVideoGUI vg=instVideoCamera.GetComponent(typeof(CVideoGUI)) as CVideoGUI;
				// No separator is added here, so filePath has to begin with one.
				vg.PlayVideo("file://"+Application.dataPath+filePath);
			}
			Destroy(instMessageBox);
			Time.timeScale=0;//改为视频播放的时间停止
		}
		if(message.Equals(CResource.ID_STRING_CANCEL))
		{
			Time.timeScale=1;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		//按方向健退出
		if(instVideoCamera &&Input.GetButtonDown("Vertical"))
		{
			CVideoGUI vg=instVideoCamera.GetComponent(typeof(CVideoGUI)) as CVideoGUI;
			vg.StopVideo();//停止视频播放

			Destroy(instVideoCamera);
			foreach(Camera cc in otherCameras)
			{
				cc.gameObject.active=true;
			}
			Time.timeScale=1;
		}
	}
}
