/*
 * Adds no behaviour of its own; it only makes its object carry a Camera and a GUILayer.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(GUILayer))]
public class CVideoPlayer : MonoBehaviour 
{	
}
