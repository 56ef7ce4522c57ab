/*
 * Draws the machine selection screen while the scene is in the INIT state. Update slides the top
 * and bottom masks and the info panel toward their resting positions, and destroys the object once
 * the state changes. OnGUI eases this object's own CPlayerInfo toward the current player's values
 * and draws the spec labels with yellow bars whose widths come from those eased lengths, so
 * switching machines animates the bars.
 */
using UnityEngine;

/// <summary>
/// Update and OnGUI also run in the editor, so the scene controller reference and its static
/// instance must exist there too.
/// </summary>
[ExecuteInEditMode]
public class CSelectionGUI : MonoBehaviour {

    public CMainSceneController mainSceneController;
    
    public GUISkin skin;
    public GUIStyle yellowBarStyle;
    
    public float moveSpeed = 5;
    
    public Texture topMask;
    public Texture bottomMask;
    public Texture infoTitleTexture;
    
    public Texture selectedTexture;
    public Texture selectingTexture;
    
    public Texture yellowBgTexture;
    
    public int leftBorder;
    public int topBorder;
    
    /// <summary>
    /// Positions of these rects are animated in Update and used as GUI areas in OnGUI.
    /// </summary>
    private Rect topRect;
    private Rect bottomRect;
    private Rect typeRect;
    
    public Rect infoTitleRect;
    public Rect infoContentRect;
    
    private GUIContent selectedContent;
    private GUIContent selectingContent;

    private CPlayerInfo cpi;
    
    //**********************Audio***********************/
    public AudioClip guiStart;
    //**************************************************/
    
	// Update is called once per frame
	void Update () {
        
        // Each frame closes a fixed fraction of the gap; with moveSpeed 5 at 60 fps that is about
        // 8%, so the panels slow down as they settle.
        topRect.y = Mathf.Lerp(topRect.y, 0, Time.deltaTime * moveSpeed);
        bottomRect.y = Mathf.Lerp(bottomRect.y, Screen.height - bottomRect.height, Time.deltaTime * moveSpeed);
        
        infoTitleRect.x = Mathf.Lerp(infoTitleRect.x, 50, Time.deltaTime * moveSpeed);
        
        // Keeps the machine type row 50 pixels above the bottom mask as it slides.
        typeRect.y = bottomRect.y - 50;
		
        // Leaving INIT ends the selection screen by deactivating and destroying this object.
        if(mainSceneController.gameStatue != GAMESTATE.INIT) {
            gameObject.active = false;
            Destroy(this.gameObject);
        }
	}
    
    void OnGUI() {
        // The screen's own CPlayerInfo eases toward the current player's values.
        if (cpi == null) cpi = GetComponent(typeof(CPlayerInfo)) as CPlayerInfo;
        CPlayerInfo pi = CMainSceneController.instance.CurrPlayer.GetComponent(typeof(CPlayerInfo)) as CPlayerInfo;
        // OnGUI runs for several GUI events per frame, so the easing advances more than once per
        // frame.
        cpi.TransformToTarget(pi, 1f);
        
        GUI.DrawTexture(topRect, topMask);
        GUI.DrawTexture(bottomRect, bottomMask);
        
        GUI.skin = skin;
        
        GUILayout.BeginArea(topRect);
        GUILayout.Space(10);
        GUILayout.BeginHorizontal();
        GUILayout.Space(80);
        float factor = 1.5f;
        Vector3 scale = new Vector3(factor, factor, factor);
        // The scale applies only until the matrix is reset, so only the tip label is drawn at 1.5
        // times size.
        GUI.matrix = Matrix4x4.Scale(scale);
        
        GUILayout.Label(CResource.ID_STRING_SELECTION_TIP);
        
        GUI.matrix = Matrix4x4.identity;
        GUILayout.EndHorizontal();
        
        GUILayout.EndArea();
        
        GUILayout.BeginArea(infoTitleRect, infoTitleTexture);
        GUILayout.BeginHorizontal();
        GUILayout.Space(leftBorder);
        
        GUILayout.BeginVertical();
        GUILayout.Space(topBorder);
        // This changes the label style on the shared skin, so the left alignment stays for every
        // later label drawn with it.
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        factor = 0.8f;
        scale = new Vector3(factor, factor, factor);
        GUI.matrix = Matrix4x4.Scale(scale);
        GUILayout.Label(CResource.ID_STRING_MACHINE_MASS);
        // Each bar's width is the eased length, so its caption shows the new machine's value at
        // once while the bar grows or shrinks toward it.
        GUILayout.Label(cpi.mass, yellowBarStyle, GUILayout.Width(cpi.massLength));
        GUILayout.Label(CResource.ID_STRING_MACHINE_POWER);
        GUILayout.Label(cpi.power, yellowBarStyle, GUILayout.Width(cpi.powerLength));
        GUILayout.Label(CResource.ID_STRING_MACHINE_CAPACITY);
        GUILayout.Label(cpi.capacity, yellowBarStyle, GUILayout.Width(cpi.capacityLength));
        GUILayout.Label(CResource.ID_STRING_MACHINE_SPEED);
        GUILayout.Label(cpi.speed, yellowBarStyle, GUILayout.Width(cpi.speedLength));
        GUILayout.Label(CResource.ID_STRING_MACHINE_MAXRADIUS);
        GUILayout.Label(cpi.maxRadius, yellowBarStyle, GUILayout.Width(cpi.radiusLength));
        GUILayout.Label(CResource.ID_STRING_MACHINE_MAXDEEP);
        GUILayout.Label(cpi.maxDeep, yellowBarStyle, GUILayout.Width(cpi.deepLength));
        GUILayout.Label(CResource.ID_STRING_MACHINE_MAXHEIGHT);
        GUILayout.Label(cpi.maxHeight, yellowBarStyle, GUILayout.Width(cpi.heightLength));
        GUILayout.Label(CResource.ID_STRING_MACHINE_MAXUNINSTALLHEIGHT);
        GUILayout.Label(cpi.maxUninstallHeight, yellowBarStyle, GUILayout.Width(cpi.uninstallHeightLength));
        GUILayout.Label(CResource.ID_STRING_MACHINE_TRANSPORTLWH);
        GUILayout.Label(cpi.transportLWH, yellowBarStyle, GUILayout.Width(cpi.transportLength));
        GUI.matrix = Matrix4x4.identity;
        GUILayout.EndVertical();
        
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
        
        GUILayout.BeginArea(bottomRect);
        GUILayout.BeginHorizontal();
        
        GUILayout.FlexibleSpace();
        
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        
        GUILayout.Label(selectingContent);
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        
        GUILayout.Space(50);
        
        GUILayout.Label(selectedContent);
        GUILayout.Space(50);
        
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
        
        GUILayout.BeginArea(typeRect);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        
        GUILayout.Label(CResource.ID_STRING_MACHINE_TYPE);
        GUILayout.Space(20);
        // The type bar has a fixed width of 100 instead of an eased length.
        GUILayout.Label(cpi.machineType, yellowBarStyle, GUILayout.Width(100));
        GUILayout.Space(20);
        
        GUILayout.EndHorizontal();
        GUI.matrix = Matrix4x4.identity;
        GUILayout.EndArea();
    }
}
