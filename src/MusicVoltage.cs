/*
 * Keeps one MusicVoltage alive across scene loads by destroying later copies in Awake, and
 * FixedUpdate restarts its AudioSource whenever it has stopped while "game_voltage" is loaded and
 * the "music" setting reads 0.
 */
using UnityEngine;

public class MusicVoltage : MonoBehaviour {

	
	private static MusicVoltage instance;
	static bool musicON = true;
	
	public static MusicVoltage Instance { 
		get
		{
			if ( instance == null ){
				instance = (MusicVoltage) FindObjectOfType( typeof( MusicVoltage ) );
			}
			return instance;
		}
	}
	
	
	void Awake()
	{
	    // A missing "music" key also reads as 0, so music starts enabled.
	    if (PlayerPrefs.GetInt("music") == 0) {
						musicON = true;
				} else {
						musicON = false;
				}
		if( Instance != this )
			Destroy( gameObject );
		else	
			DontDestroyOnLoad( gameObject );
	}
	
	
	void FixedUpdate() {
		if(musicON)
		if( !audio.isPlaying && Application.loadedLevelName == "game_voltage" )
			Play();
	}
	
	public void Play() {
		audio.Play();			
	}
	
	public void Stop() {
		audio.Stop();
	}
}
