using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class CEngineAudio : MonoBehaviour {
	public AudioClip startSE;
	public AudioClip loopSE;
	public AudioClip endSE;


	public void EngineStart()
	{
		StopCoroutine("StartLoopSE");
		
		// Schedules the switch to the looping clip half a second before the start clip ends, so
		// the loop overlaps its tail; without a start clip the loop starts at once.
		StartCoroutine("StartLoopSE", startSE ? startSE.length : 0f);
		
		if(startSE)
		{
			audio.clip = startSE;
			audio.Play();
		}		
	}
	
	IEnumerator StartLoopSE(float waitTime)
	{
		// waitTime is the start clip length minus 0.5 s; a clip of 2 s switches at 1.5 s.
		yield return new WaitForSeconds(waitTime-0.5f);
		audio.Stop();
		audio.clip = loopSE;
		audio.Play();
	}
	

	
	public void SetPitch(float pitch)
	{
		audio.pitch = pitch;
	}
	
	public void SetVolume(float volume)
	{
		audio.volume = volume;
	}
}
