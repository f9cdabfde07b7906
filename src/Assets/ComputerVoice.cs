/*
 * Plays spoken clips on this object's audio source: the first rule clip on load, then whichever
 * clip Say maps a phrase key to. Other scripts trigger it by sending a Say message with one of the
 * keys checked below.
 */
using UnityEngine;

public class ComputerVoice : MonoBehaviour{

	public AudioClip Rule1;
	public AudioClip Rule2;
	public AudioClip Rule3;
	public AudioClip Rule4;
	public AudioClip whatAreYouDoing;
	public AudioClip upgrades_excellent;
	public AudioClip upgrades_good;
	public AudioClip upgrades_music;
	public AudioClip upgrades_numbers;
	public AudioClip upgrades_oh_yeah;
	public AudioClip upgrades_picture;
	public AudioClip upgrades_sweet;
	public AudioClip upgrades_wise_choose;
	public AudioClip ou;
	public AudioClip ae;
	public AudioClip faster;
	public AudioClip yes;

	// Use this for initialization
	void Awake () {
		// Rule1 has no phrase key in Say, so this is the only place it plays.
		audio.clip = Rule1;
		audio.Play ();
	}

	/// <summary>
	/// Each key matches at most one of these independent checks; an unrecognised phrase leaves the
	/// clip unchanged, so Play repeats the last clip, restarting it if it is still sounding.
	/// </summary>
	public void Say(string phrase){
		if (phrase == "rule2") {
			audio.clip = Rule2;
		}
		if (phrase == "rule3") {
			audio.clip = Rule3;
		}
		if (phrase == "rule4") {
			audio.clip = Rule4;
		}
		if (phrase == "whatAreYouDoing") {
			audio.clip = whatAreYouDoing;
		}
		if (phrase == "excellent") {
			audio.clip = upgrades_excellent;
		}
		if (phrase == "good") {
			audio.clip = upgrades_good;
		}
		if (phrase == "music") {
			audio.clip = upgrades_music;
		}
		if (phrase == "numbers") {
			audio.clip = upgrades_numbers;
		}
		if (phrase == "oh_yeah") {
			audio.clip = upgrades_oh_yeah;
		}
		if (phrase == "picture") {
			audio.clip = upgrades_picture;
		}
		if (phrase == "sweet") {
			audio.clip = upgrades_sweet;
		}
		if (phrase == "wise") {
			audio.clip = upgrades_wise_choose;
		}
		if (phrase == "stillClicking1") {
			audio.clip = ou;
		}
		if (phrase == "stillClicking2") {
			audio.clip = ae;
		}
		if (phrase == "stillClicking3") {
			audio.clip = faster;
		}
		if (phrase == "stillClicking4") {
			audio.clip = yes;
		}
		audio.Play ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
