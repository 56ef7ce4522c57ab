/*
 * Sends ChangeTitle with the given text to every component on this object and its children.
 */
using UnityEngine;

public class CRunGUI : MonoBehaviour
{
    public void SetTitle(string title)
    {
        BroadcastMessage( "ChangeTitle", title);
    }
}
