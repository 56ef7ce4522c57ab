/*
 * Hides the system cursor. If an icon is set, it draws the icon at the mouse position on every GUI
 * pass. With no icon, it locks the cursor instead.
 */
using UnityEngine;

public class CReplaceMouse : MonoBehaviour {
  public Texture icon;

  private Rect rect;
  
  void Awake() {
    Screen.showCursor = false;

    if (icon == null) {
      Screen.lockCursor = true;
    }

    else {
      Screen.lockCursor = false;

      rect.width = icon.width;
      rect.height = icon.height;
    }
  }

  void OnGUI() {
    if (icon) {

      // set position
      rect.x = Input.mousePosition.x;
      // GUI coordinates count down from the top, while mouse coordinates count up. For example, a
      // screen height of 768 with mouse y 100 gives a rect y of 668.
      rect.y = Screen.height - Input.mousePosition.y;

      // reset depth
      GUI.depth = 100;

      // draw cursor
      GUI.DrawTexture(rect, icon);
    }
  }
}
