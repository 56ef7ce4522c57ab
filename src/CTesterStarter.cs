/*
 * Shows the sign-in screen before the quiz: a background, then a centred window that grows from a
 * tenth of full size, with student-number and password fields and a start button. Update turns an
 * upper-arm gesture from COneShotInput into delta once delayTime has passed, and the window
 * function treats a non-zero delta like a button press. Pressing start plays the click sound,
 * spawns the loading prefab to load nextLevel and removes this component. The entered student
 * number is kept in a static field, so it is still readable after the level changes.
 */
using UnityEngine;

public class CTesterStarter : MonoBehaviour 
{
    public GameObject theroyTester;
    
    public GUIStyle bgStyle;
    public Texture   bgTexture;
    public Texture   titleTexture;
    public GUIStyle windowStyle;
    
    public GUIStyle buttonStyle;
    
    public GUIStyle labelStyle;
    public GUIStyle textStyle;
    
    public AudioClip windowStartSE;
    public AudioClip mouseClick;
    
    public int nextLevel;
    public GameObject loadingPrefab;
	
	private int delta = 0;
    
    public float delayTime;
    
    private float scaleFactor = 0.1f;
    
    /// <summary>
    /// Static, so it survives the level load; CTheroyTest reads it when it builds the result.
    /// </summary>
    public static string studentNO = "";
    private string password = "";
    
    private Rect tipRect;
    public Texture tipTexture;
    
	// Use this for initialization
	void Start () 
    {
	    if (audio)
        {
            audio.Play();
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Gestures made during the first delayTime seconds after the level loads are ignored.
        if (Time.timeSinceLevelLoad > delayTime)
        {
            	delta = COneShotInput.GetUpperArm ();
        }
	}
    
    void OnGUI()
    {
        Rect bgRect = new Rect(0, 0, Screen.width, Screen.height);
        GUI.Label(bgRect,titleTexture,bgStyle);
        
        // Grows by 10% on every OnGUI call and stops at 1, so 0.1, 0.11, 0.121 and so on reach
        // full size after 25 calls. OnGUI can run several times a frame, so the animation is not
        // tied to frame count.
        scaleFactor = Mathf.Clamp01(scaleFactor * 1.1f);
        
        Matrix4x4 oldMatrix = GUI.matrix;
        GUIUtility.ScaleAroundPivot(new Vector2(scaleFactor,scaleFactor),new Vector2(Screen.width * 0.5f,Screen.height * 0.5f));
        
        // The window is given zero size so the layout sizes it from the style; the fixed width and
        // height are used only to centre it.
        Rect windowRect = new Rect( (Screen.width - windowStyle.fixedWidth) * 0.5f, (Screen.height - windowStyle.fixedHeight) * 0.5f,0,0);
        GUILayout.Window(5,windowRect,DoWindowFunc,"",windowStyle);
        
        // The matrix is restored so the tip below is drawn unscaled.
        GUI.matrix = oldMatrix;
        
        // The tip appears once the window is nearly full size and bobs 5 pixels up and down below
        // it.
        if (scaleFactor>0.9f && tipTexture)
        {
            tipRect.width = tipTexture.width;
            tipRect.height = tipTexture.height;
            tipRect.x = windowRect.x+50;
            tipRect.y = windowRect.y+windowStyle.fixedHeight + 10 + 5.0f * Mathf.Sin(8.0f*Time.time);
            GUI.DrawTexture(tipRect,tipTexture);
        }
    }
    
    void DoWindowFunc(int windowID)
    {
        GUI.skin.settings.cursorColor = Color.black;
        GUILayout.Space(20);
        
        GUILayout.BeginHorizontal();
        
        GUILayout.BeginVertical();
        GUILayout.Label(CResource.ID_STRING_TEST_STUDENTNO,labelStyle);
        GUILayout.Label(CResource.ID_STRING_TEST_PASS,labelStyle);
        GUILayout.EndVertical();
        
        GUILayout.BeginVertical();
        // Both fields accept at most 12 characters.
        studentNO = GUILayout.TextField(studentNO,12,textStyle,GUILayout.Width(160));
        password = GUILayout.TextField(password,12,textStyle,GUILayout.Width(160));
        GUILayout.EndVertical();
        		
		if(GUILayout.Button(CResource.ID_STRING_START,buttonStyle) || delta != 0)
        {
            // The gesture is used up, as OnGUI runs several times a frame.
            delta = 0;
            if(theroyTester)
            {
                if (audio && mouseClick)
                {
                    audio.PlayOneShot(mouseClick);
                }
                
                // Start does nothing unless both theroyTester and loadingPrefab are set; the load
                // waits for the click sound, when there is one.
                if (loadingPrefab)
                {
                    GameObject instLoading = Instantiate(loadingPrefab) as GameObject;
                    CLoading loadingController = instLoading.GetComponent(typeof(CLoading)) as CLoading;
                    // The click clip's length is passed as a delay, or 0 without a clip.
                    loadingController.LoadWithProgress(nextLevel,mouseClick ? mouseClick.length : 0f);
                    // Only this component is removed, so the window stops drawing while the
                    // loading object carries on.
                    Destroy(this);
                }
            }
        }
        
        GUILayout.EndHorizontal();
    }
}
