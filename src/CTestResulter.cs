/*
 * Shows the test result window with the student number, elapsed time and score, and a two-button
 * toolbar below them. Body rotation input moves the highlighted button, upper arm input activates
 * it, and the N key loads nextLevel directly. The window grows from a tenth of its size up to full
 * size over its first GUI calls.
 */
using UnityEngine;

public class CTestResulter : MonoBehaviour {

    public int time;
    public int amount;
    public int rightAmount;
    
    public int lastScore;
    
    public GUIStyle windowStyle;
    public GUIStyle labelStyle;
    public Vector2 dims;
    
    public GUIStyle buttonStyle;
    public Texture okTexture;
    public Texture cancelTexture;
    private GUIContent[] contents;
    public int selected;
    
    public string studentNo = "1234567890";
    public GUIStyle numStyle;
    
    /// <summary>
    /// Multiplied by 1.1 on each OnGUI call and clamped to 1; from 0.1 it reaches full size after
    /// 25 calls.
    /// </summary>
    private float scaleFactor = 0.1f;
    
    public AudioClip startSE;
    public AudioClip mouseMove;
    public AudioClip mouseClick;
    
    public GameObject loadingPrefab;
    
    public int nextLevel;
    
	// Use this for initialization
	void Start () {
        GUIContent printContent = new GUIContent(CResource.ID_STRING_RESULT_PRINT, okTexture);
        GUIContent quitContent = new GUIContent(CResource.ID_STRING_RESULT_QUIT, cancelTexture);
        contents = new GUIContent[] {printContent, quitContent};
        PlayAudio(startSE);
	}
    
    void PlayAudio(AudioClip ac) {
        // Needs both an AudioSource on this object and a clip; otherwise nothing plays.
        if(audio && ac) audio.PlayOneShot(ac);
    }
	
	// Update is called once per frame
	void Update () {
        int bodyRotate = COneShotInput.GetBodyRotate();
        if(bodyRotate != 0) {
            PlayAudio(mouseMove);
            selected += bodyRotate;
            // Clamped to the two toolbar entries, index 0 or 1.
            selected = Mathf.Clamp(selected, 0, contents.Length - 1);
        }
        if(COneShotInput.GetUpperArm() != 0) {
            PlayAudio(mouseClick);
            // Only index 1 loads nextLevel; index 0 has no action here.
            switch(selected) {
                case 0:
                    break;
                case 1:
                    Application.LoadLevel(nextLevel);
                    break;
                default:
                    break;
            } 
        }
        if(Input.GetKeyDown(KeyCode.N)) {
            Application.LoadLevel(nextLevel);
        }
	}
    
    void OnGUI() {
        scaleFactor = Mathf.Clamp01(scaleFactor * 1.1f);
        // The previous matrix is kept so the scale applies only to this window and is restored
        // afterwards.
        Matrix4x4 matrix = GUI.matrix;
        GUIUtility.ScaleAroundPivot(new Vector2(scaleFactor, scaleFactor), new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
        
        Rect resultWindowRect = new Rect((Screen.width - dims.x) * 0.5f, (Screen.height - dims.y) * 0.5f, dims.x, dims.y);
        
        // Window id 11 identifies this window to the GUI system across calls.
        GUILayout.Window(11, resultWindowRect, DoLastScoreFunc, "", windowStyle);
        GUI.matrix = matrix;
    }
    
    void DoLastScoreFunc(int windowID) {    
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        GUILayout.Label(CResource.ID_STRING_TEST_STUDENTNO, labelStyle);
        GUILayout.Label(CResource.ID_STRING_RESULT_TIME, labelStyle);
        GUILayout.Label(CResource.ID_STRING_RESULT_SCORE, labelStyle);
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        GUILayout.Label(studentNo, numStyle);
        // Splits seconds into hours, minutes and seconds; 3725 gives 1, 2 and 5.
        GUILayout.Label(string.Format(CResource.ID_STRING_TEST_TIME, time/3600, (time/60)%60, time%60), numStyle);
        GUILayout.Label(lastScore.ToString(), numStyle);
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        // Mouse clicks on the toolbar also change selected, alongside the body rotation input in
        // Update.
        selected = GUILayout.Toolbar(selected, contents, buttonStyle);
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.Space(50);
    }
}
