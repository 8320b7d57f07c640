/*
 * Handles button clicks in the game scenes and picks the action by the clicked object's name. It
 * shares the pause and load flags with FingerDetector, and it shows or hides panels by moving them
 * between on-screen and off-screen positions.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour 
{	
	
	void Start () 
	{ 
	}
	// Update is called once per frame
	void Update () 
	{	
		
	}
	
	/// <summary>
	/// Replay and ReplayMiss reload the current level. PauseBut pauses only while no finger is
	/// down, and No undoes that pause.
	/// </summary>
	void OnClick()
	{
		
	if (name == "Menu")
		{
			exitToMenu();
		}
	else if (name == "Replay") 
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
	else if (name == "ReplayMiss") 
		{	
			Application.LoadLevel(Application.loadedLevelName);	
		}
	else if (name == "Yes") 
		{	
			exitToMenu();
		}
	else if (name == "No")
		{
			FingerDetector.paused = false;
			GameObject.Find("YouLose").transform.localPosition = new Vector3(0,1000,0);
			GameObject.Find("Pause").transform.localPosition = new Vector3(0,700,0);
			GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,1);
		}
	else if (name == "PauseBut" && !FingerDetector.isPressed)
		{
			FingerDetector.paused = true;
			GameObject.Find("YouLose").transform.localPosition = new Vector3(0,1000,0);
			GameObject.Find("Pause").transform.localPosition = new Vector3(0,-107,0);
			GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,0);
		}	
		
	}
	
	void exitToMenu()
	{
			// Clearing loaded makes the next game scene show its description again.
			FingerDetector.loaded = false;
			FingerDetector.paused = false;
			GameObject.Find("YouLose").transform.localPosition = new Vector3(0,1000,0);
			GameObject.Find("Pause").transform.localPosition = new Vector3(0,700,0);
			GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,1);
			
			// Only the three game levels have music to stop.
			switch (Application.loadedLevelName)
			{
			case "game_bomb":
				MusicBomb.Instance.Stop();
				break;
			case "game_voltage":
				MusicVoltage.Instance.Stop();
				break;
			case "game_train":
				MusicTrain.Instance.Stop();		
				break;
			}
			
			Application.LoadLevel ("menu");	
	}
}
