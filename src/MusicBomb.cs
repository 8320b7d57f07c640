/*
 * Keeps one MusicBomb alive across scene loads by destroying later copies in Awake, and
 * FixedUpdate restarts its AudioSource whenever it has stopped while "game_bomb" is loaded and the
 * "music" setting reads 0.
 */
using UnityEngine;

public class MusicBomb : MonoBehaviour {

	
	private static MusicBomb instance;
	static bool musicON = true;
	
	public static MusicBomb Instance { 
		get
		{
			if ( instance == null ){
				instance = (MusicBomb) FindObjectOfType( typeof( MusicBomb ) );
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
		if( !audio.isPlaying && Application.loadedLevelName == "game_bomb" )
			Play();
	}
	
	public void Play() {
		audio.Play();			
	}
	
	public void Stop() {
		audio.Stop();
	}
}
