/*
 * Switches once, on Awake, to full screen at the display's current resolution and refresh rate.
 */
using UnityEngine;

public class CSetResolution : MonoBehaviour
{
    void Awake()
    {
        //获得屏幕当前分辨率
        Resolution resolution = Screen.currentResolution;

        //以当前分辨率全屏显示
        Screen.SetResolution( resolution.width, resolution.height, true, resolution.refreshRate );
    }
}
