/*
 * Keeps one MusicMenu alive across scene loads by destroying any later copy in Awake; its
 * AudioSource starts and stops only when Play or Stop is called.
 */
using UnityEngine;

public class MusicMenu : MonoBehaviour {


	private static MusicMenu instance;
	static bool musicON = true;
	public static MusicMenu Instance { 
		get
		{
			if ( instance == null ){
				instance = (MusicMenu) FindObjectOfType( typeof( MusicMenu ) );
			}
			return instance;
		}
	}
	
	
	void Awake()
	{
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
	
	public void Play() {
			audio.Play();				
	}
	
	public void Stop() {
			audio.Stop();
	}
}
