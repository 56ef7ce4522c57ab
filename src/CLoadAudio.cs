/*
 * Picks one random .ogg file from a folder under the game's data path, loads it in a coroutine and
 * plays it on this object's AudioSource.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class CLoadAudio : MonoBehaviour
{
	public string dir;

	void Start ()
	{
		string path=Application.dataPath+"/"+dir;
		if(Directory.Exists(path))
		{
			DirectoryInfo dt=new DirectoryInfo(path);
			FileInfo[] fi=dt.GetFiles("*.ogg");
			if(fi.Length==0)
				return;
			// The integer overload excludes its upper bound, so the index is always between 0 and
			// Length-1.
			int index=Random.Range(0,fi.Length);
			StartCoroutine(PlaySpecialAudio(fi[index].FullName));
		}
		else
			return;
	}
	//在携程中加载
	IEnumerator PlaySpecialAudio(string path)
	{
		WWW www=new WWW("file://"+path);
		yield return www;
		if(www.error!=null)
			Debug.Log(www.error);
		audio.clip=www.audioClip;
		audio.Play();
	}
}
