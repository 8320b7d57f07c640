/*
 * Drives the main menu buttons from one script attached to several objects, choosing behaviour by
 * the object's name. Start looks up shared scene objects by name and, for the music and play
 * buttons, syncs the sprite and fills localized labels. The music setting lives in PlayerPrefs
 * "music" (0 on, -1 off) and also gates sound effects. The play button slides the "Preview" panel
 * to y=0 to show game modes, while the back button or Escape moves it to y=980. A mode button
 * stops the music and runs loadscene, which highlights the choice, shakes the camera and loads
 * that scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ButtonMenu : MonoBehaviour
{
	/// <summary>
	/// Each field is filled in Start by a name lookup, so Update and OnClick depend on Start having
	/// run first.
	/// </summary>
	GameObject musicBut;
	GameObject playBut;
	GameObject musicMenu;
	GameObject preview;
	GameObject mCamera;
	GameObject pB;
	GameObject pV;
	GameObject pT;

	void	Start ()
	{
		pB 			= GameObject.Find("PreviewBomb");
		pV 			= GameObject.Find("PreviewVoltage");
		pT 			= GameObject.Find("PreviewTrain"); 
		
		mCamera 	= GameObject.Find("Camera");
		preview		= GameObject.Find("Preview");
		musicMenu 	= GameObject.Find("MusicMenu");

		// PlayerPrefs.GetInt returns 0 for a missing key, so music starts on; stored values other
		// than 0 or -1 leave the sprite unchanged.
		if(name == "MusicBut")
		{
			switch(PlayerPrefs.GetInt("music"))
			{
				case 0	:
					gameObject.GetComponent<UISprite>().spriteName = "button_music_on";
					if(musicMenu.audio.isPlaying == false)
					{
						MusicMenu.Instance.Play();
					}
					break;
				case -1 :
					gameObject.GetComponent<UISprite>().spriteName = "button_music_off";
					MusicMenu.Instance.Stop();
					break;
			}	
		}

		if(name.Equals("PlayBut"))
		{
			GameObject.Find("ModeLabel"		).GetComponent<UILabel>().text = Words.selectmode;
			GameObject.Find("BackLabel"		).GetComponent<UILabel>().text = Words.back;
			GameObject.Find("BombLabel"		).GetComponent<UILabel>().text = Words.bomb;
			GameObject.Find("VoltageLabel"	).GetComponent<UILabel>().text = Words.circuit;
			GameObject.Find("TrainLabel"	).GetComponent<UILabel>().text = Words.train;
		}
	}

	void	Update ()
	{
		if(name.Equals("PlayBut") && Input.GetKeyDown(KeyCode.Escape))
		{
			// The hidden panel sits at y=980, above 300, so Escape quits from the main screen;
			// when the panel is shown at y=0, Escape hides it instead.
			if(preview.transform.localPosition.y > 300)
			{
				print("Quit");
				Application.Quit();
			}
			else
			{	
				preview.transform.localPosition = new Vector3(0,980,0);
			}
		}
	}

	void	OnClick()
	{
		if(name == "MusicBut")
		{
			switch(PlayerPrefs.GetInt("music"))
			{
			case 0	:
				gameObject.GetComponent<UISprite>().spriteName = "button_music_off";
				PlayerPrefs.SetInt("music",-1);
				MusicMenu.Instance.Stop();
				break;
				
			case -1 : 
				gameObject.GetComponent<UISprite>().spriteName = "button_music_on";
				PlayerPrefs.SetInt("music",0);
				if(musicMenu.audio.isPlaying == false)
				{
					MusicMenu.Instance.Play();
				}
				break;
			}
			// Writes the toggled value to disk right away, so it survives even if the app is later
			// killed.
			PlayerPrefs.Save();
		}

		else if (name == "PlayBut")
		{
			if(PlayerPrefs.GetInt("music") == 0)
			{	
				SoundBomb.instance.playGo();
			}	
			preview.transform.localPosition = new Vector3(0,0,0);
		}
		
		else if (name == "PreviewBomb")
		{
			MusicMenu.Instance.Stop();
			StartCoroutine(loadscene("game_bomb"));
			
		}
		
		else if (name == "PreviewVoltage")
		{
			MusicMenu.Instance.Stop();
			StartCoroutine(loadscene("game_voltage"));

		}
		
		else if (name == "PreviewTrain")
		{

			MusicMenu.Instance.Stop();
			StartCoroutine(loadscene("game_train"));
			
		}

		else if(name == "BackBut")
		{
			preview.transform.localPosition = new Vector3(0,980,0);
		}
	}

	IEnumerator loadscene(string sName)
	{
		switch(sName)
		{
		// Scales the chosen preview to 1.1 and the other two to 0.9, so the selection stands out
		// during the delay before loading.
		case "game_bomb"		:pB.transform.localScale 	= new Vector3(1.1f,1.1f,1);
								pV.transform.localScale 	= new Vector3(0.9f,0.9f,1);	
								pT.transform.localScale 	= new Vector3(0.9f,0.9f,1);
								break;
		case "game_voltage"		:pV.transform.localScale 	= new Vector3(1.1f,1.1f,1);	
								pB.transform.localScale 	= new Vector3(0.9f,0.9f,1f);
								pT.transform.localScale 	= new Vector3(0.9f,0.9f,1f);
								break;
		case "game_train"		:pT.transform.localScale 	= new Vector3(1.1f,1.1f,1);
								pV.transform.localScale 	= new Vector3(0.9f,0.9f,1f);
								pB.transform.localScale 	= new Vector3(0.9f,0.9f,1f);
								break;

		}

		// Stops the camera animation so it does not run while the shake below sets the camera
		// position.
		mCamera.animation.Stop();

		if(PlayerPrefs.GetInt("music") == 0)
		{			
			SoundBomb.instance.playExplosion();
		}			
	
		yield return new WaitForSeconds(0.1f);

		// Shakes the camera by a random vertical offset within ±5 for 20 steps, each waiting at
		// least 0.01 s. With the 0.1 s and 0.6 s waits, the load comes at least 0.9 s after the
		// click.
		for(int i = 0; i < 20; i++)
		{
			mCamera.transform.localPosition = new Vector3(0,Random.Range(-5f,5f),0);
			yield return new WaitForSeconds(0.01f);
		}
		
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel(sName);
	} 

}
