/*
 * Fades music in: MusicEnable starts playback, and Update raises the volume linearly from 0 to 1
 * over five seconds.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	private float startTime;
	private float durationTime = 5.0f;

	void MusicEnable () {
		audio.Play ();
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (audio.isPlaying && audio.volume < 1) {
			audio.volume = Mathf.Lerp(0.0f, 1.0f, (Time.time - startTime)/durationTime ) ;
		}
	}
}
