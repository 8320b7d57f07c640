/*
 * Quits the application as soon as this component starts.
 */
using UnityEngine;

public class MenuExit : MonoBehaviour 
{
	
	void Start () 
	{
        Application.Quit();
	}

	void Update () 
	{
	}
}
