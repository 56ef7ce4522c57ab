using UnityEngine;

public class CQuitLevel : MonoBehaviour {
  private bool toggle;

  // message box to comfim quit
  public GameObject messageBoxPrefab;
  private GameObject go;

  // Update is called once per frame
  void Update() {

    // if no message box exists and the quit key is pressed, create a new message box.
    if (go == null && Input.GetButtonDown("Quit")) {
      //当退出消息弹出时切入系统状态为暂停状态
      Time.timeScale = 0;

      //创建新的消息弹出窗
      go = Instantiate(messageBoxPrefab) as GameObject;

      //获得消息弹出窗的控制脚本
      CMessageBox cmb = (CMessageBox)go.GetComponent(typeof(CMessageBox));

      //设置提示标题
      if (CMainSceneController.instance.currentLevel == ( LEVELSIGN.KDZ ) )
      {
          cmb.message = CResource.ID_STRING_MAINMENU;
      }
      else
      {
          cmb.message = CResource.ID_STRING_QUIT_LEVEL;
      }

      //绑定消息弹出窗事件句柄
      cmb.Handle += HandleMessage;
    }
  }

  void HandleMessage( string message ) {

    // first of all : resume to normal game.
    Time.timeScale = 1;

    //如果点击的是确定
    if (message.Equals(CResource.ID_STRING_OK)) {
      //退出这个场地，回到主菜单
      if (CMainSceneController.instance.currentLevel == (LEVELSIGN.KDZ))
      {
          // Scene 6 in the build list is loaded only from the KDZ level.
          Application.LoadLevel(6);
      }

      // Confirming costs 100 points; since Reset starts at 100 and AddScore ends the mission at 0,
      // this normally ends the current course.
      CMainSceneController.instance.CurrPlayer.SendMessage("AddScore", -100);
    }

    //如果点击的是取消则不执行任何动作
    if (message.Equals(CResource.ID_STRING_CANCEL)) {
    }
  }
}
