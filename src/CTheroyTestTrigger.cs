/*
 * Waits for a collider on layer 11 to enter the trigger, then pauses the game and asks in a
 * message box whether to start the theory test. Either answer resumes time, and OK also turns off
 * the main scene camera and loads theroyLevel.
 */
using UnityEngine;

public class CTheroyTestTrigger : MonoBehaviour 
{
    public GameObject theroyTestPrefab;
    public GameObject messageboxPrefab;
    
    private GameObject instTheroyTester;
    private GameObject instMessageBox;
    
    public Camera[] otherCameras;
    
    public int theroyLevel;
    public GameObject loadingPrefab;
    
    void OnTriggerEnter(Collider other)
    {
        // Another box opens only while no earlier box is still referenced.
        if (other.gameObject.layer == 11 && instMessageBox == null)
        {
            // Pauses physics and scaled time while the question is shown.
            Time.timeScale = 0;
            instMessageBox = GameObject.Instantiate(messageboxPrefab) as GameObject;
            CMessageBox messageBoxController = instMessageBox.GetComponent(typeof(CMessageBox)) as CMessageBox;
            messageBoxController.message = CResource.ID_STRING_TEST_TIP;
            messageBoxController.Handle += HandleMessage;
        }
    }
    
    void HandleMessage(string message)
    {
        Time.timeScale = 1;
        if (message.Equals(CResource.ID_STRING_OK))
        {
            CMainSceneController.instance.mainCamera.active = false;
            Application.LoadLevel(theroyLevel);
        }
        if (message.Equals(CResource.ID_STRING_CANCEL))
        {
            
        }
    }
}
