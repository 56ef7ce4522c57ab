using UnityEngine;

/*
 * 纹理偏移对象
 */
public class CUVOffset : MonoBehaviour
{
	public Vector2 tiling;
	public Vector2 offsetSpeed;
	
	void Awake()
	{
		renderer.material.mainTextureScale=tiling;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//周期 speed *time 0-1（等于1说明走了一个周期）
		renderer.material.mainTextureOffset=offsetSpeed*Time.time;
	}
}
