/*
 * Plays the bomb game's effects and voice cues as one-shots on this object's AudioSource, reached
 * through the static instance. Each play method does nothing when the stored "music" setting is
 * nonzero. Otherwise it sets the volume and plays its clip, and some methods first stop whatever
 * the source is playing.
 */
using UnityEngine;

public class SoundBomb : MonoBehaviour {

	public static SoundBomb instance;
	public AudioClip explosion;
	public AudioClip timer;
	public AudioClip defused;
	public AudioClip ended;
	
	public AudioClip three;
	public AudioClip two;
	public AudioClip one;
	public AudioClip getready;
	public AudioClip go;
	public AudioClip disappointed;
	public AudioClip bloodrain;
	public AudioClip scream;
	static bool soundON = true;
	
	// Use this for initialization
	void Start () {
		// Set in Start, not Awake, so a caller that runs before this Start still sees null or an
		// earlier instance.
		instance = this;
	    if (PlayerPrefs.GetInt("music") == 0) {
						soundON = true;
				} else {
						soundON = false;
				}
	}
	
	public void playExplosion() {
		if(soundON){
		// In the train scene the explosion plays over the current sound instead of cutting it off.
		if(Application.loadedLevelName != "game_train")
			audio.Stop();
		audio.volume = 1.0f;
		audio.PlayOneShot(explosion);
 		}
	}
	public void playTimer() {
		if(soundON){
		// This lower volume stays on the source, and playDefused does not reset it, so a defuse
		// right after a timer tick plays at 0.4.
		audio.volume = 0.4f;
		audio.PlayOneShot(timer);
		}
	}
	public void playDefused() {
		if(soundON){
		audio.Stop();
		audio.PlayOneShot(defused);
		}
	}
	public void playEnded() {
		if(soundON){
		audio.Stop();
		audio.volume = 1.0f;
		audio.PlayOneShot(ended);
		}
	}
	/// <summary>
	/// Stops playback and restores full volume without starting any clip.
	/// </summary>
	public void playCancel() {
		if(soundON){
		audio.Stop();
		audio.volume = 1.0f;
		}
	}
		
	public void playOne() {
		if(soundON){
		audio.volume = 1.0f;
		audio.PlayOneShot(one);
		}
	}
	public void playTwo() {
		if(soundON){
		audio.volume = 1.0f;
		audio.PlayOneShot(two);
		}
	}
	public void playThree() {
		if(soundON){
		audio.volume = 1.0f;
		audio.PlayOneShot(three);
		}
	}
	public void playGetready() {
		if(soundON){
		audio.volume = 1.0f;
		audio.PlayOneShot(getready);
		}
	}
	public void playGo() {
		if(soundON){
		audio.volume = 1.0f;
		audio.PlayOneShot(go);
		}
	}
	public void playDisappointed() {
		if(soundON){
		audio.volume = 1.0f;
		audio.PlayOneShot(disappointed);
		}
	}
	public void playBloodrain() {
		if(soundON){
		audio.volume = 1.0f;
		audio.PlayOneShot(bloodrain);
		}
	}
	public void playScream() {
		if(soundON){
		audio.volume = 1.0f;
		audio.PlayOneShot(scream);
		}
	}
}
