/*
 * Lets the player pick an .ogv video from a folder under the data path by thumbnail and play it
 * with its audio in a GUI window. Start fills textures in the same order as allVideoFiles, and the
 * selection index is used for both. Update moves the selection with body rotation input, starts or
 * stops LoadVideo on an upper-arm gesture or Return, and opens a quit box. OnGUI draws the window
 * and a scrolling thumbnail toolbar.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class CVideoPlayerGUI:MonoBehaviour{
	public Texture bgTexture;
	private Rect bgRect;
	
	public Texture titleTexture;
	private Rect titleRect;
	
	public GUIStyle windowStyle;
	private Rect windowRect;
	public Rect videoRelativeRect;
	
	public GUIStyle toolbarStyle;
	private Rect toolbarRect;
	public GUIStyle viewStyle;
	public GUIStyle nullStyle;
	private Vector2 scrollPosition;
	 
	private int selected=0;
	
	
	private CVideo[] allVideoFiles;
	private Texture2D[] textures;
	public string videoDir;

	private WWW www;
	public MovieTexture movieTexture;
	
	public GUIStyle labelStyle;
	private Rect tipsRect;
	
	private int preSelected=0;
	
	public GameObject messageBoxPrefab;
	private GameObject instMessagebox;
	
	public float delayTime=2f;
	
	public AudioClip mouseMove;
	public AudioClip mouseClick;
	
	private void Awake(){
		bgRect.width=Screen.width;
		bgRect.height=Screen.height;
		
		titleRect.width=titleTexture.width;
		titleRect.height=titleTexture.height;
		
		titleRect.x=20;
		titleRect.y=20;
		
		windowRect.x=(Screen.width-windowStyle.fixedWidth)*0.5f;
		windowRect.y=100;
		windowRect.width=windowStyle.fixedWidth;
		windowRect.height=windowStyle.fixedHeight;
		
		tipsRect.x=videoRelativeRect.x;
		tipsRect.y=videoRelativeRect.y+videoRelativeRect.height+10;
		tipsRect.width=videoRelativeRect.width;
		tipsRect.height=20;
		
		toolbarRect.x=20;
		toolbarRect.y=Screen.height-toolbarStyle.fixedHeight-30;
		toolbarRect.width=Screen.width-toolbarRect.x*2;
		toolbarRect.height=toolbarStyle.fixedHeight;
		
		preSelected=selected;
	}
	
	private IEnumerator Start(){
		// Time stays frozen until the last thumbnail has loaded; a failed load leaves a null slot.
		Time.timeScale=0;
		
		// videoDir is joined directly to the data path and to file names, so it needs its own
		// separators, e.g. "/Videos/".
		videoDir=Application.dataPath+videoDir;
		GetAllTypeFile(videoDir,"*.ogv",out allVideoFiles);
		textures=new Texture2D[allVideoFiles.Length];
		for(int i=0;i<allVideoFiles.Length;i++){
			var thumbnail=new WWW("file://"+allVideoFiles[i].videoTexturePath);
			yield return thumbnail;
			if(thumbnail.error==null){
				textures[i]=thumbnail.texture;
			}else{
				Debug.Log(thumbnail.error);
			}
		}
		Time.timeScale=1;
	}
	
	/// <summary>
	/// Each thumbnail is a .png with the video's base name in dir, or dir+"default.png" if absent.
	/// </summary>
	private void GetAllTypeFile(string dir,string suffix,out CVideo[] allFiles){
		DirectoryInfo folder=new DirectoryInfo(dir);
		FileInfo[] allType=folder.GetFiles(suffix);
		
		allFiles=new CVideo[allType.Length];
		
		for(int i=0;i<allType.Length;i++){
			allFiles[i].videoPath=allType[i].FullName;
			
			allFiles[i].videoTexturePath=Path.GetFileNameWithoutExtension(allFiles[i].videoPath);
			allFiles[i].videoTexturePath=dir+allFiles[i].videoTexturePath+".png";
			if(!File.Exists(allFiles[i].videoTexturePath)){
				allFiles[i].videoTexturePath=dir+"default.png";
			}
		}
	}
	
	private void Update(){
		if(instMessagebox==null){
			// The box pauses time; HandleMessage resumes it and loads level 6 on OK.
			if(Input.GetButtonDown("Quit") && messageBoxPrefab){
				if(instMessagebox==null){
					Time.timeScale=0;
					instMessagebox=Instantiate(messageBoxPrefab) as GameObject;
					CMessageBox box=instMessagebox.GetComponent(typeof(CMessageBox)) as CMessageBox;
					box.message=CResource.ID_STRING_VIDEO_QUIT;
					box.Handle+=HandleMessage;
				}
			}
		}
		
		// Selection input is ignored during the first delayTime seconds after the level loads, and
		// while the quit box is open, which reads it.
		if(Time.timeSinceLevelLoad<delayTime || instMessagebox!=null){
			return;
		}
		
		// Selection changes only when nothing is playing; the scroll offset eases 5% of the way
		// toward selected*130 each frame.
		if(movieTexture==null || !movieTexture.isPlaying){
			int step=COneShotInput.GetBodyRotate();
			
			if(step!=0){
				PlayAudio(mouseMove);
				selected+=step;
				selected=Mathf.Clamp(selected,0,textures.Length-1);
			}
			scrollPosition.x=Mathf.Lerp(scrollPosition.x,selected*130,0.05f);
		}
		// With nothing loaded this starts the selected video; otherwise it stops and frees the
		// current one and starts the new selection only if it changed, so activating the same
		// entry again just stops it.
		if(COneShotInput.GetUpperArm()!=0 || Input.GetKeyDown(KeyCode.Return)){
			if(www==null){
				if(selected>=0 && selected<allVideoFiles.Length){
					StartCoroutine("LoadVideo","file://"+allVideoFiles[selected].videoPath);
				}
			}else{
				movieTexture.Stop();
				audio.Stop();
				Destroy(movieTexture);
				StopCoroutine("LoadVideo");
				www.Dispose();
				www=null;
				
				if(preSelected!=selected){
					StartCoroutine("LoadVideo","file://"+allVideoFiles[selected].videoPath);
				}
			}
			PlayAudio(mouseClick);
			
			preSelected=selected;
		}
	}
	
	private void HandleMessage(string message){
		Time.timeScale=1;
		if (message.Equals (CResource.ID_STRING_OK)) {
			Application.LoadLevel(6);
		}
		if (message.Equals (CResource.ID_STRING_CANCEL)) {
		}
	}

	
	/// <summary>
	/// Starts video and audio together only after both report ready, plus one end of frame.
	/// </summary>
	private IEnumerator LoadVideo(string path){
		www=new WWW(path);
		movieTexture=www.movie;
		
		while(!movieTexture.isReadyToPlay){
			yield return www;
		}
        audio.clip=movieTexture.audioClip;
        
        while(!audio.clip.isReadyToPlay){
        	yield return www;
        }
        
        yield return new WaitForEndOfFrame();
        movieTexture.Play();
        audio.Play();
	}
	
	private void OnGUI(){
		GUI.DrawTexture(bgRect,bgTexture);
		GUI.DrawTexture(titleRect,titleTexture);
		GUI.Window(123,windowRect,DoVideoWindow,"",windowStyle);
		
		// The toolbar writes back into selected, so clicks also change the selection.
		if(textures.Length>0){
			GUILayout.BeginArea(toolbarRect);
			scrollPosition=GUILayout.BeginScrollView(scrollPosition,false,false,viewStyle,nullStyle,nullStyle);
			selected=GUILayout.Toolbar(selected,textures,toolbarStyle);
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
	}
	
	private void DoVideoWindow(int windowID){
		if(movieTexture!=null && movieTexture.isPlaying){
			GUI.DrawTexture(videoRelativeRect,movieTexture,ScaleMode.StretchToFill);
		}
		GUILayout.BeginArea(tipsRect);
		// The tip shows select, loading or playing state from www and movieTexture.
		if(www==null){
			GUILayout.Label(CResource.ID_STRING_SELECTVIDEO,labelStyle);
		}else{
			if(!movieTexture.isPlaying){
				GUILayout.Label(CResource.ID_STRING_LOAD,labelStyle);
			}else{
				GUILayout.Label(CResource.ID_STRING_PLAYING,labelStyle);
			}
		}
		GUILayout.EndArea();
	}
	
	private void PlayAudio(AudioClip ac){
		if(ac){
			audio.PlayOneShot(ac);
		}
	}
}
