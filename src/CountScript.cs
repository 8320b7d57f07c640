/*
 * Steps of the countdown shown on the counter label: each plays a SoundBomb cue and writes its
 * text. startCounter starts the round in FingerDetector, and targetShow reveals the target.
 */
using UnityEngine;

public class CountScript : MonoBehaviour 
{	

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	void one()
	{
		SoundBomb.instance.playOne();
		gameObject.GetComponent<UILabel>().text = "1";
	}

	void two()
	{
		SoundBomb.instance.playTwo();
		gameObject.GetComponent<UILabel>().text = "2";
	}

	void three()
	{
		SoundBomb.instance.playThree();
		gameObject.GetComponent<UILabel>().text = "3";
	}
	
	void go()
	{
		SoundBomb.instance.playGo();
		gameObject.GetComponent<UILabel>().text = Words.go;
	}
	
	void startCounter()
	{
		FingerDetector.instance.Counter();
	}
	
	void getready()
	{
		SoundBomb.instance.playGetready();
		gameObject.GetComponent<UILabel>().text = Words.getready;
	}	
	
	void targetShow()
	{
		GameObject target = GameObject.Find("Target");
		target.GetComponent<UISprite>().color = new Color(1,1,1,1);
		// Starts nothing if the target already plays any clip.
		if(!target.animation.isPlaying)
		{
			target.animation.Play("TargetMove");
		}
	}
}
