/*
 * Shows a modal OK/Cancel box that pauses the game by setting timeScale to 0. The window scales up
 * around the screen center from a tenth of its size, and input is ignored until it reaches full
 * scale. Body rotation moves the selection between the two buttons. Return or an upper-arm input
 * confirms the selection, and Quit cancels. Either way, the matching CResource string is sent to
 * Handle subscribers, then a click sound plays and the game object is destroyed.
 */
using UnityEngine;

public class CMessageBox : MonoBehaviour {
	
	public string title;
	public string message;
	public Texture okTexture;
	public Texture cancelTexture;
	public GUISkin skin;
	public Rect rect;	// The rect of the message box;	
	
	public int selected;
	private int preSelected;
	private GUIContent[] contents;
	private float scaleFactor = 0.1f;
	
	public AudioClip mouseMove;
	public AudioClip mouseClick;
	public AudioClip startAudio;
	
	// The delegate to pass the message to observers.
	private MessageHandle messageHandle;
	/// <summary>
	/// Subscribers receive either the OK or the Cancel string constant from CResource.
	/// </summary>
	public event MessageHandle Handle {
		add {messageHandle += value;}
		remove {messageHandle -= value;}
	}
	
	void Awake () {
		// Center the window.
		rect.x = (Screen.width - skin.window.fixedWidth) * 0.5f;
		rect.y = (Screen.height - skin.window.fixedHeight) * 0.5f;
		
		
		
		GUIContent ok = new GUIContent(CResource.ID_STRING_OK, okTexture, "ok");
		GUIContent cancel = new GUIContent(CResource.ID_STRING_CANCEL, cancelTexture, "cancel");
		
		contents = new GUIContent[]{ok, cancel};
		
		PreShow();
	}
	
	void Start () {
		Time.timeScale = 0.0f;	// 之前如果是播放状态，那么摆出来对话框后，保持进入choice会导致对话框不能交互
		if (startAudio){
			audio.PlayOneShot(startAudio);
		}		
	}
	// Update is called once per frame
	void Update () {
		int rotate = COneShotInput.GetBodyRotate();
		// Whatever GetBodyRotate returns is added as a step. After the clamp, selected is 0 for OK
		// or 1 for Cancel.
		selected += rotate;
		// 设置正确的上下限。
		selected = Mathf.Clamp(selected, 0, contents.Length - 1);
		// 按ESC退出。
		if ((scaleFactor >= 1.0f) && (Input.GetButtonDown("Quit"))){
			// Quit closes the box through PostShow even when nobody has subscribed.
			if (messageHandle != null){
				messageHandle.Invoke(CResource.ID_STRING_CANCEL);
			}
	
			PostShow();
		}
		if (scaleFactor >= 1.0f){
			if (Input.GetKeyDown(KeyCode.Return) || COneShotInput.GetUpperArm() != 0){
				// Unlike Quit, confirming closes the box only when a handler is subscribed. With
				// none, the box stays open.
				if (messageHandle != null){
					switch(selected){
					case 0:
						messageHandle.Invoke(CResource.ID_STRING_OK);
						break;
					case 1:
						messageHandle.Invoke(CResource.ID_STRING_CANCEL);
						break;
					}
					
					PostShow();
				}
			}
		}
	}
	
	void OnGUI() {
		// 总是显示于顶层
		// 否则本界面可能被键盘截获
		GUI.depth = 1000; 
		GUI.skin = skin;
		// Starting at 0.1, the scale runs 0.14, 0.196 and so on, and reaches 1 on the seventh GUI
		// call, since 0.1 * 1.4^7 ≈ 1.05 is clamped to 1.
		scaleFactor = Mathf.Clamp01(scaleFactor * 1.4f);
		Matrix4x4 backup = GUI.matrix;
		GUIUtility.ScaleAroundPivot(new Vector2(scaleFactor, scaleFactor), new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
		// The scale is applied only through GUI.matrix around the screen center, so rect keeps its
		// full-size position and size.
		rect = GUILayout.Window(10, rect, DoMessageBox, title);
		GUI.matrix = backup;
	}
	
	// Do the null-thing window.
	void DoMessageBox(int _windowID){
		GUI.BringWindowToFront(_windowID);
		GUILayout.Space(50);
		GUILayout.BeginHorizontal();
		GUILayout.Space(120);
		GUILayout.Label(message);
		GUILayout.EndHorizontal();
		GUILayout.Space(35);
		// 用GUILayout.BeginControl()同应用skin的形状背景冲突，不然可以按Layout排列。
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The Toolbar's return value is discarded, so a mouse click does not change selected. The
		// highlight only follows what Update sets.
		GUILayout.Toolbar(selected, contents);	// 直接吧选项复制到类里面，可能有副作用，暂时不要
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		// 鼠标声音
		if (preSelected != selected){
			PlayAudio(mouseMove);
			preSelected = selected;
		}
	}
	
	void PreShow(){
	}
	
	/// <summary>
	/// Plays the click clip if one is set, then destroys the whole game object the box sits on.
	/// </summary>
	void PostShow(){
		PlayAudio(mouseClick);
		Destroy(gameObject);
	}
	
	void PlayAudio(AudioClip ac){
		if (ac){
			audio.PlayOneShot(ac);
		}
	}
}
