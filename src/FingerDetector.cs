/*
 * Runs a hold-and-release reflex round for three scenes, bomb, voltage and train, chosen by the
 * loaded level name. The player holds a press on this object, and CountScript.startCounter calls
 * Counter, which starts a timer coroutine that fires after a random number of 0.1 s ticks. A
 * success needs the finger lifted within a short window after it fires. Lifting earlier marks a
 * miss, holding past the window plays a losing animation, and a success adds score and replays
 * GetReady. The public static flags carry press, pause, load and cancel state to ButtonClick and
 * between coroutines.
 */
using UnityEngine;
using System.Collections;

public class FingerDetector: MonoBehaviour 
{
	
	// common
	public static FingerDetector instance;
	/// <summary>
	/// When false, the praise words after a success are skipped and the result label keeps its
	/// fired text; each scene setup recomputes it from the system language.
	/// </summary>
	public static bool cool_words = true;
	/// <summary>
	/// Start shows the description panel only while this is false and then sets it, so a Replay
	/// reload, which leaves it true, skips that step.
	/// </summary>
	public static bool loaded;
	/// <summary>
	/// Mirrors the latest OnPress state; the timer coroutines poll it to tell a held finger from a
	/// release.
	/// </summary>
	public static bool isPressed;
	/// <summary>
	/// Set when a round is missed, which ends digitGeneratorBomb; a success or exitGame clears it.
	/// </summary>
	public static bool cancel;
	/// <summary>
	/// Status light: grey while idle in the bomb scene, green while a timer runs, red once it
	/// fires; digitGeneratorBomb and electricityGenerator compare against the red value to stop.
	/// </summary>
	UISprite diode;
	// bomb
	UISprite explosion;
	UISprite bomb;
	UISprite trace;
	UISprite beetle;

	// voltage
	UISprite eshock;
	UISprite shadow;
	UISprite wire; 
	UILabel result; 
	
	// train
	UISprite blood;
	UISprite target;
	UISprite horse;
	UISprite rails;
	
	// common
	GameObject youlose;
	GameObject counter;
	GameObject youmiss;
	GameObject description;
	
	// train
	GameObject traktor;

	/// <summary>
	/// Zeroed in every Start, so each load or replay begins at 0.
	/// </summary>
	static int score;
	
	// common
	public static bool paused;	
	
	/// <summary>
	/// Caches the scene objects by name, parks the lose and miss panels off-screen, starts the
	/// GetReady countdown animation, then runs the setup for the loaded level; any other level name
	/// skips the scene-specific setup.
	/// </summary>
	void Start () 
	{
		description = GameObject.Find("Description");
		
		// Cleared here because the static value may still be set from the previous load.
		cancel = false;
		
		if (!loaded)
		{
			loaded = true;
			description.transform.localPosition = new Vector3(0,115,0);
		}
		
		score = 0;
	
		instance = this;		
		
		counter = GameObject.Find("Counter");
		
		blood = GameObject.Find("Blood").GetComponent<UISprite>();
		target = GameObject.Find("Target").GetComponent<UISprite>();
		youlose = GameObject.Find("YouLose");
		// y = 1000 and y = 1300 are off-screen rests; Update treats any y above 100 as hidden, and
		// -107 is the on-screen slot used when a panel is shown.
		youlose.transform.localPosition = new Vector3(0,1000,0);
		youmiss = GameObject.Find("YouMiss");
		youmiss.transform.localPosition = new Vector3(0,1300,0);		
		counter.animation.Play("GetReady");
		
		diode = GameObject.Find("Diode").GetComponent<UISprite>();
		
		switch (Application.loadedLevelName)
		{
		case "game_bomb":
			StartBomb(); 
			break;
		case "game_voltage":
			StartVoltage();
			break;
		case "game_train":
			StartTrain();		
			break;
		}
	}
	
	void StartBomb()
	{
		beetle = GameObject.Find("Beetle").GetComponent<UISprite>();	
		
		explosion = GameObject.Find("Explosion").GetComponent<UISprite>();	
		bomb = GameObject.Find("Bomb").GetComponent<UISprite>();
		trace = GameObject.Find("Trace").GetComponent<UISprite>();		
		
		// Equal RGB components give a light grey; OnPress restores this same value on each release
		// in the bomb scene.
		diode.color = new Color(0.78039217f,0.78039217f,0.78039217f,1);		

		result = GameObject.Find("Result").GetComponent<UILabel>();
		
		// Turns praise words off for Chinese, Korean and Japanese system languages; the same test
		// sits in each scene setup, and only one of them runs per load.
		cool_words = Application.systemLanguage != SystemLanguage.Chinese 
					&& Application.systemLanguage != SystemLanguage.Korean 
					&& Application.systemLanguage != SystemLanguage.Japanese;
		
		loadLabelsBomb();
	}
	
	void StartVoltage()
	{	
		shadow = GameObject.Find("Shadow").GetComponent<UISprite>();	
		eshock = GameObject.Find("ElectricShock").GetComponent<UISprite>();	
		wire = GameObject.Find("Wire").GetComponent<UISprite>();	
		
		result = GameObject.Find("Result").GetComponent<UILabel>();
		
		cool_words = Application.systemLanguage != SystemLanguage.Chinese 
					&& Application.systemLanguage != SystemLanguage.Korean 
					&& Application.systemLanguage != SystemLanguage.Japanese;
		
		loadLabelsVoltage();
	}
	
	void StartTrain()
	{
		traktor = GameObject.Find("Traktor");
		// Starts the TraktorMove clip at a random point between 0 and 65 seconds, so its position
		// differs per load.
		traktor.gameObject.animation["TraktorMove"].time = Random.Range(0f, 65f);
		
		horse = GameObject.Find("Horse").GetComponent<UISprite>();
		
		result = GameObject.Find("Result").GetComponent<UILabel>();
		rails = GameObject.Find("Rails").GetComponent<UISprite>();
		
		cool_words = Application.systemLanguage != SystemLanguage.Chinese 
					&& Application.systemLanguage != SystemLanguage.Korean 
					&& Application.systemLanguage != SystemLanguage.Japanese;
		
		loadLabelsTrain();
	}
		 
	/// <summary>
	/// Fills every shared label from Words for the bomb scene. Score labels start at the
	/// Words.score prefix plus 0 to match the reset score, and the best line reads the bestbomb
	/// PlayerPrefs key, which reads 0 until a best is stored.
	/// </summary>
	void loadLabelsBomb()
	{		
		GameObject.Find("Result").GetComponent<UILabel>().text		= Words.ready;
		GameObject.Find("GameMissDescrLabel").GetComponent<UILabel>().text = Words.youmiss;
		GameObject.Find("GameMissLabel").GetComponent<UILabel>().text = Words.gameover;
		GameObject.Find("GameOverLabel").GetComponent<UILabel>().text = Words.gameover;
		GameObject.Find("MenuLabel").GetComponent<UILabel>().text 	= Words.menu;
		GameObject.Find("NoLabel").GetComponent<UILabel>().text 	= Words.no;
		GameObject.Find("PauseLabel").GetComponent<UILabel>().text = Words.areyoureally;
		GameObject.Find("ReplayLabel").GetComponent<UILabel>().text = Words.replay;
		GameObject.Find("ReplayMissLabel").GetComponent<UILabel>().text = Words.replay;
		GameObject.Find("ScoreLoseLabel").GetComponent<UILabel>().text = Words.score + "0";
		GameObject.Find("ScoreLabel").GetComponent<UILabel>().text = Words.score + "0";
		GameObject.Find("ScoreMissLabel").GetComponent<UILabel>().text = Words.score + "0";
		GameObject.Find("ScoreBestLabel").GetComponent<UILabel>().text = Words.best + PlayerPrefs.GetInt("bestbomb").ToString();
		GameObject.Find("YesLabel").GetComponent<UILabel>().text 	= Words.yes;	
		GameObject.Find("DescrLabel").GetComponent<UILabel>().text 	= Words.descriptionBomb;	
		
		// Only the bomb scene animates the beetle.
		StartCoroutine(beetleAniBomb());
	}

	void loadLabelsVoltage()
	{
		// The voltage scene starts its readout at 0 V instead of a word.
		GameObject.Find("Result").GetComponent<UILabel>().text = "0 V";
		GameObject.Find("GameMissDescrLabel").GetComponent<UILabel>().text = Words.youmiss;
		GameObject.Find("GameMissLabel").GetComponent<UILabel>().text = Words.gameover;
		GameObject.Find("GameOverLabel").GetComponent<UILabel>().text = Words.gameover;
		GameObject.Find("MenuLabel").GetComponent<UILabel>().text = Words.menu;
		GameObject.Find("NoLabel").GetComponent<UILabel>().text = Words.no;
		GameObject.Find("PauseLabel").GetComponent<UILabel>().text = Words.areyoureally;
		GameObject.Find("ReplayLabel").GetComponent<UILabel>().text = Words.replay;
		GameObject.Find("ReplayMissLabel").GetComponent<UILabel>().text = Words.replay;
		GameObject.Find("ScoreLoseLabel").GetComponent<UILabel>().text = Words.score + "0";
		GameObject.Find("ScoreLabel").GetComponent<UILabel>().text = Words.score + "0";
		GameObject.Find("ScoreMissLabel").GetComponent<UILabel>().text = Words.score + "0";
		GameObject.Find("ScoreBestLabel").GetComponent<UILabel>().text = Words.best + PlayerPrefs.GetInt("bestvoltage").ToString();
		GameObject.Find("YesLabel").GetComponent<UILabel>().text = Words.yes;
		GameObject.Find("DescrLabel").GetComponent<UILabel>().text 	= Words.descriptionVoltage;	
	}
	
	void loadLabelsTrain()
	{
		// The train scene starts with an empty result label.
		GameObject.Find("Result").GetComponent<UILabel>().text		= string.Empty;
		GameObject.Find("GameMissDescrLabel").GetComponent<UILabel>().text = Words.youmiss;
		GameObject.Find("GameMissLabel").GetComponent<UILabel>().text = Words.gameover;
		GameObject.Find("GameOverLabel").GetComponent<UILabel>().text = Words.gameover;
		GameObject.Find("MenuLabel").GetComponent<UILabel>().text = Words.menu;
		GameObject.Find("NoLabel").GetComponent<UILabel>().text 	= Words.no;
		GameObject.Find("PauseLabel").GetComponent<UILabel>().text = Words.areyoureally;
		GameObject.Find("ReplayLabel").GetComponent<UILabel>().text = Words.replay;
		GameObject.Find("ReplayMissLabel").GetComponent<UILabel>().text = Words.replay;
		GameObject.Find("ScoreLoseLabel").GetComponent<UILabel>().text = Words.score + "0";
		GameObject.Find("ScoreLabel").GetComponent<UILabel>().text = Words.score + "0";
		GameObject.Find("ScoreMissLabel").GetComponent<UILabel>().text = Words.score + "0";
		GameObject.Find("ScoreBestLabel").GetComponent<UILabel>().text = Words.best + PlayerPrefs.GetInt("besttrain").ToString();
		GameObject.Find("YesLabel").GetComponent<UILabel>().text 	= Words.yes;	
		GameObject.Find("DescrLabel").GetComponent<UILabel>().text 	= Words.descriptionTrain;	      	
	}

	/// <summary>
	/// Never ends on its own: it flips the beetle sprite between two frames every 0.1 s. After each
	/// 0.2 s cycle it starts one of the clips Beetle1 to Beetle5 if none is playing, since the
	/// integer Random.Range excludes its upper bound 6.
	/// </summary>
	IEnumerator beetleAniBomb()
	{
		float delay = 0.1f;
		int i = 1;
		while(true)
		{
			i = Random.Range(1,6);
	        beetle.spriteName = "beetle1"; 
	        yield return new WaitForSeconds(delay); 
	        beetle.spriteName = "beetle2";
	        yield return new WaitForSeconds(delay);
			if(!beetle.animation.isPlaying)
			{
				beetle.animation.Play("Beetle" + i.ToString());
			}
		}
	}
	
	/// <summary>
	/// Handles the Escape key only while no finger is down.
	/// </summary>
	void Update () 
	{	
		if(Input.GetKeyDown(KeyCode.Escape) && !isPressed)
		{
			// Escape toggles pause only when the lose panel, the miss panel and the description
			// are all off-screen; with any of them showing, it leaves to the menu. Example: after
			// a load that placed the description at y = 115, that value is not below -500, so
			// Escape exits.
			if (youlose.transform.localPosition.y > 100)
			{
				if (youmiss.transform.localPosition.y > 100)
				{
					if (description.transform.localPosition.y < -500)
					{
						// Flips the shared pause flag and moves the Pause panel to y = -107 or
						// back to 700, hiding the pause button while paused; ButtonClick uses the
						// same positions for PauseBut and No.
						paused = !paused;		
						if(paused)
						{
							GameObject.Find("Pause").transform.localPosition = new Vector3(0,-107,0);
							GameObject.Find("YouLose").transform.localPosition = new Vector3(0,1000,0);
							GameObject.Find("Pause").transform.localPosition = new Vector3(0,-107,0);
							GameObject.Find("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,0);
						}
						else
						{
							GameObject.Find("Pause").transform.localPosition = new Vector3(0,700,0);
							GameObject.Find("YouLose").transform.localPosition = new Vector3(0,1000,0);
							GameObject.Find("Pause").transform.localPosition = new Vector3(0,700,0);
							GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,1);
						}
					}
					else
					{
						exitGame();
					}
				}
				else
				{
					exitGame();
				}
			}
			else
			{
				exitGame();
			}
		}
	}
	
	/// <summary>
	/// Receives the press state of this object: true when the finger goes down, false when it
	/// lifts.
	/// </summary>
	void OnPress(bool pressed)
	{
		
		// Stored first, so timer coroutines polling isPressed see the release on their next step.
		isPressed = pressed;
		if (pressed)
		{
			// Pressing starts the CounterAni countdown, stops and hides the target cue, and moves
			// the description to y = -715, below the -500 that Update checks.
			counter.animation.Play("CounterAni");		
			target.animation.Stop();	
			target.color = new Color(1,1,1,0);		
			description.transform.localPosition = new Vector3(0,-715,0);
		}
		else
		{
			switch (Application.loadedLevelName)
			{
			case "game_bomb":
				diode.color = new Color(0.78039217f,0.78039217f,0.78039217f,1);
				break;
			}
			
			// Scaling to zero hides the counter on every release.
			counter.transform.localScale = new Vector3(0,0,1);
			
			// A countdown still playing means the finger lifted before the timer started: the
			// round counts as a miss, the pause button is hidden and cancel is set.
			if (counter.animation.isPlaying)
			{
				result.text = "-----";
				youmiss.transform.localPosition = new Vector3(0,-107,0);		
				GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,0);
				cancel = true;			
				counter.animation.Stop();
			}
			
			// Plays the cancel and disappointed sounds unless the result already shows the fired
			// text, BOOM in the bomb scene and 800 V in the others, so a release inside the window
			// or after a loss stays quiet. Example: lifting while digits are still cycling leaves
			// a number in the label, so both sounds play.
			switch (Application.loadedLevelName)
			{
			case "game_bomb":
				if (result.text != "BOOM")
				{
					SoundBomb.instance.playCancel();			
					SoundBomb.instance.playDisappointed();
				}
				break;
			case "game_voltage":
				if (result.text != "800 V")
				{
					SoundBomb.instance.playCancel();			
					SoundBomb.instance.playDisappointed();
				}
				break;			
			case "game_train":
				if (result.text != "800 V")
				{
					SoundBomb.instance.playCancel();			
					SoundBomb.instance.playDisappointed();
				}
				break;
			}
		}		
	}

	/// <summary>
	/// Starts the round for the loaded level and turns the diode green. Bomb and voltage also start
	/// their visual generators, which run until the diode turns red or the finger lifts.
	/// </summary>
	public void Counter()
	{
		switch (Application.loadedLevelName)
		{
		case "game_bomb":
			StartCoroutine(digitGeneratorBomb());			
			diode.color = new Color(0,1,0,1);					
			StartCoroutine(TimerBomb());		
			break;
		case "game_voltage":
			StartCoroutine(electricityGenerator());			
			diode.color = new Color(0,1,0,1);						
			StartCoroutine(TimerVoltage());						
			break;
		case "game_train":		
			diode.color = new Color(0,1,0,1);						
			StartCoroutine(TimerTrain());						
			break;
		}
	}
	
	/// <summary>
	/// Waits cnt ticks of 0.1 s while watching for a release, then fires and gives the player 0.35
	/// s to lift.
	/// </summary>
	IEnumerator TimerBomb()
	{	
		// Integer Random.Range excludes 80, so cnt is 5 to 79 and the fuse runs about 0.5 to 7.9
		// s; for example, cnt = 20 fires after about 2 s.
		int cnt = Random.Range(5,80);
		float delay = 0.1f;
		SoundBomb.instance.playTimer();
		for (int i = 0; i < cnt; i++)
		{
			// A release during the fuse is a miss: show the miss panel, set cancel, wait one frame
			// and leave the loop. The isPressed check below then skips the rest.
			if (!isPressed)
			{
				result.text = "-----";
				youmiss.transform.localPosition = new Vector3(0,-107,0);							
				delay = 0;
				cancel = true;			
				yield return null;
				break;
			}
			yield return new WaitForSeconds(delay);			
		}
		
		if (isPressed)
		{	
			// The red diode also ends digitGeneratorBomb, and BOOM is the text OnPress checks to
			// stay silent.
			result.text = "BOOM";
			SoundBomb.instance.playEnded();
			diode.color = new Color(1,0,0,1);	
			
			yield return new WaitForSeconds(0.35f);	
			
			// Still holding after 0.35 s loses the round; lifting within it succeeds.
			if (isPressed)
			{
				SoundBomb.instance.playExplosion();
			 	StartCoroutine(explodeBomb());		
			}
			else
			{
				if (cool_words)
				{	
					// A range of 1 to 7 picks one praise word, since 8 is excluded.
					int dd = Random.Range(1,8);
					switch(dd)
					{
					case 1:
							result.text = "not bad";					
						break;
					case 2:
							result.text = "done";						
						break;
					case 3:
							result.text = "yeah";						
						break;
					case 4:
							result.text = "master";						
						break;
					case 5:
							result.text = "cool";						
						break;
					case 6:
							result.text = "great";						
						break;
					case 7:
							result.text = "fck yeah";						
						break;						
					}
				}
				// Each success adds 170 plus 7 to 35, so 177 to 205; for example, a roll of 10
				// gives 180. The bestbomb key is overwritten only when the running score beats it.
				score += 170 + Random.Range(7,36);
				if (score > PlayerPrefs.GetInt("bestbomb"))
				{
					PlayerPrefs.SetInt("bestbomb",score);
				}
				GameObject.Find("ScoreLoseLabel").GetComponent<UILabel>().text = Words.score + score.ToString();
				GameObject.Find("ScoreMissLabel").GetComponent<UILabel>().text = Words.score + score.ToString();
				GameObject.Find("ScoreLabel").GetComponent<UILabel>().text = Words.score + score.ToString();
				GameObject.Find("ScoreBestLabel").GetComponent<UILabel>().text = Words.best + PlayerPrefs.GetInt("bestbomb").ToString();
				SoundBomb.instance.playDefused();
				cancel = false;
				yield return new WaitForSeconds(0.8f);
				// After 0.8 s the GetReady countdown is replayed for the next round, unless the
				// counter already plays an animation.
				if(!counter.animation.isPlaying)
				{
					counter.animation.Play("GetReady");
				}
			}
		}
	}
	
	/// <summary>
	/// Same flow as TimerBomb, with a 0.25 s window after firing, the BSwitcher clip, 140 base
	/// points and the bestvoltage key.
	/// </summary>
	IEnumerator TimerVoltage()
	{	
		int cnt = Random.Range(5,80);
		float delay = 0.1f;
		SoundBomb.instance.playTimer();
		// Resets the readout each round, replacing the previous round's praise word or 800 V.
		result.text = "0 V";		
		for (int i = 0; i < cnt; i++)
		{
			if (!isPressed)
			{
				result.text = "-----";
				youmiss.transform.localPosition = new Vector3(0,-107,0);							
				delay = 0;
				cancel = true;			
				yield return null;
				break;
			}
			yield return new WaitForSeconds(delay);		
		}
		
		if (isPressed)
		{	
			result.text = "800 V";
			SoundBomb.instance.playEnded();
			diode.color = new Color(1,0,0,1);	
			
			GameObject.Find("BSwitcher").animation.Play("SwitchOnOff");
			
			yield return new WaitForSeconds(0.25f);	
			
			if (isPressed)
			{
				SoundBomb.instance.playExplosion();
			 	StartCoroutine(electricShock());		
			}
			else
			{				
				if (cool_words)
				{
					int dd = Random.Range(1,8);
					switch(dd)
					{
					case 1:
							result.text = "not bad";					
						break;
					case 2:
							result.text = "done";						
						break;
					case 3:
							result.text = "yeah";						
						break;
					case 4:
							result.text = "master";						
						break;
					case 5:
							result.text = "cool";						
						break;
					case 6:
							result.text = "great";						
						break;
					case 7:
							result.text = "fck yeah";						
						break;						
					}
				}					
				// Adds 147 to 175 per success; for example, a roll of 7 gives 147.
				score += 140 + Random.Range(7,36);
				if (score > PlayerPrefs.GetInt("bestvoltage"))
				{
					PlayerPrefs.SetInt("bestvoltage",score);
				}
				
				GameObject.Find("ScoreLoseLabel").GetComponent<UILabel>().text = Words.score + score.ToString();
				GameObject.Find("ScoreMissLabel").GetComponent<UILabel>().text = Words.score + score.ToString();
				GameObject.Find("ScoreLabel").GetComponent<UILabel>().text = Words.score + score.ToString();
				GameObject.Find("ScoreBestLabel").GetComponent<UILabel>().text = Words.best + PlayerPrefs.GetInt("bestvoltage").ToString();
				SoundBomb.instance.playDefused();		
				cancel = false;						
				yield return new WaitForSeconds(0.8f);				
				if(!counter.animation.isPlaying)
				{
					counter.animation.Play("GetReady");
				}
			}
		}
	}

	/// <summary>
	/// Same flow again, with a 0.47 s window, the Train and Horse clips on firing, 140 base points
	/// and the besttrain key.
	/// </summary>
	IEnumerator TimerTrain()
	{	
		int cnt = Random.Range(5,80);
		float delay = 0.1f;
		SoundBomb.instance.playTimer();
		// The readout shows 0 V here too and 800 V on firing, which is the text OnPress compares
		// in this scene.
		result.text = "0 V";
		for (int i = 0; i < cnt; i++)
		{
			if (!isPressed)
			{
				result.text = "-----";
				youmiss.transform.localPosition = new Vector3(0,-107,0);							
				delay = 0;
				cancel = true;			
				yield return null;
				break;
			}
			yield return new WaitForSeconds(delay);		
		}
		
		if (isPressed)
		{	
			result.text = "800 V";
			SoundBomb.instance.playEnded();
			diode.color = new Color(1,0,0,1);	
			
			GameObject.Find("Train").animation.Play("TrainGo");
			horse.animation.Play("HorseAmazing");
			
			yield return new WaitForSeconds(0.47f);	
			
			if (isPressed)
			{
				SoundBomb.instance.playExplosion();
			 	StartCoroutine(trainGO());		
			}
			else
			{				
				if (cool_words)
				{
					int dd = Random.Range(1,8);
					switch(dd)
					{
					case 1:
							result.text = "not bad";					
						break;
					case 2:
							result.text = "done";						
						break;
					case 3:
							result.text = "yeah";						
						break;
					case 4:
							result.text = "master";						
						break;
					case 5:
							result.text = "cool";						
						break;
					case 6:
							result.text = "great";						
						break;
					case 7:
							result.text = "fck yeah";						
						break;						
					}
				}
				// Adds 147 to 175 per success, as in the voltage scene.
				score += 140 + Random.Range(7,36);
				if (score > PlayerPrefs.GetInt("besttrain"))
				{
					PlayerPrefs.SetInt("besttrain",score);
				}
				GameObject.Find("ScoreLoseLabel").GetComponent<UILabel>().text = Words.score + score.ToString();
				GameObject.Find("ScoreMissLabel").GetComponent<UILabel>().text = Words.score + score.ToString();
				GameObject.Find("ScoreLabel").GetComponent<UILabel>().text = Words.score + score.ToString();
				GameObject.Find("ScoreBestLabel").GetComponent<UILabel>().text = Words.best + PlayerPrefs.GetInt("besttrain").ToString();
				cancel = false;						
				yield return new WaitForSeconds(0.8f);				
				if(!counter.animation.isPlaying)
				{
					counter.animation.Play("GetReady");
				}
			}
		}
	}	
	
	/// <summary>
	/// Hides the bomb, shows the trace and plays frames blow_1 to blow_6 at 0.05 s each. On frame
	/// 3, about 0.1 s in, blood and the lose panel appear and the pause button is hidden.
	/// </summary>
	IEnumerator explodeBomb()
	{
		SoundBomb.instance.playScream();
	   	bomb.color = new Color(1,1,1,0);	
		trace.color = new Color(1,1,1,1);
	    for(int i = 1; i<7; i++)
	    {
	        explosion.spriteName = "blow_"+i; 
	        if (i==3)
	        {
			blood.color = new Color(1,1,1,1);
			youlose.transform.localPosition = new Vector3(0,-107,0);
			GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,0);
			}
	        yield return new WaitForSeconds(0.05f); 
	    }
	}
	
	/// <summary>
	/// Plays current_1 to current_5 and then current_1 to current_6 at 0.06 s per frame. The lose
	/// panel appears on the third frame of the second pass, after seven waits, about 0.42 s.
	/// </summary>
	IEnumerator electricShock()
	{
	    float delay = 0.06f;  
		SoundBomb.instance.playScream();
		for(int i = 1; i<6; i++)
	    {
	        eshock.spriteName = "current_"+i; 
	        yield return new WaitForSeconds(delay); 
	    }
		for(int i = 1; i<7; i++)
	    {
	        eshock.spriteName = "current_"+i; 
	        if (i==3)
	        {
				blood.color = new Color(1,1,1,1);
				youlose.transform.localPosition = new Vector3(0,-107,0);
				GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,0);
			}
	        yield return new WaitForSeconds(delay); 
	    }
	}
	
	/// <summary>
	/// Changes no sprite: after two 0.05 s waits it shows blood and the lose panel, then runs
	/// through the remaining waits.
	/// </summary>
	IEnumerator trainGO()
	{
		SoundBomb.instance.playScream();	
		for(int i = 1; i<7; i++)
	    {
	        if (i==3)
	        {
				blood.color = new Color(1,1,1,1);
				youlose.transform.localPosition = new Vector3(0,-107,0);
				GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,0);
			}
	        yield return new WaitForSeconds(0.05f); 
	    }
	}
	
	IEnumerator digitGeneratorBomb()
	{		
		// Stops once the timer turns the diode red, the finger is lifted (a quick release repaints the
		// diode grey before this loop sees red), or the round is cancelled; the exact colour compare
		// relies on both sides using the same literal.
		while (diode.color != new Color(1,0,0,1) && isPressed && !cancel)
		{
			// Integer Random.Range excludes 100000, so the label always shows five digits, 11111
			// to 99999, refreshed every 0.2 s.
			int d = Random.Range(11111,100000);
			result.text = d.ToString();
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Flickers the shadow's alpha between 0.3 and 0.6 every 0.05 s while the finger is down and
	/// the diode is not red. It then flickers 20 more times, about 1 s, however the loop ended.
	/// </summary>
	IEnumerator electricityGenerator()
	{		
		while (diode.color != new Color(1,0,0,1) && isPressed)
		{
			float d = Random.Range(0.3f,0.6f);	
			shadow.color = new Color(0,0,0,d);
			yield return new WaitForSeconds(0.05f);
		}
		for (int i=0; i<20; i++)
		{
			float d = Random.Range(0.3f,0.6f);	
			shadow.color = new Color(0,0,0,d);
			yield return new WaitForSeconds(0.05f);
		}
		// Finally clears the shadow and cancel and sets the diode back to green.
		shadow.color = new Color(0,0,0,0);
		cancel = false;
		diode.color = new Color(0,1,0,1);
	}
	
	/// <summary>
	/// Shows the lose panel at y = -107 and hides the pause button.
	/// </summary>
	void loseGame()
	{
		youlose.transform.localPosition = new Vector3(0,-107,0);
		GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,0);
	}
	
	/// <summary>
	/// Resets the shared static flags before leaving, since they persist across the scene load;
	/// loaded = false makes the next game show its description again.
	/// </summary>
	void exitGame()
	{
		isPressed = false;
		cancel = false;
		loaded = false;
		GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,1);
		paused = false;
		GameObject.Find("YouLose").transform.localPosition = new Vector3(0,1000,0);
		GameObject.Find("Pause").transform.localPosition = new Vector3(0,700,0);
		GameObject.Find ("PauseBut").GetComponent<UISprite>().color = new Color(1,1,1,1);
		
		// Stops the current scene's music singleton, then loads the menu.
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
