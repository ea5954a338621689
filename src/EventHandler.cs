/*
 * Runs one play session of a stage-based game. Start reads the shared GlobalInfo.MainGameInfo
 * state, sets health, ammo and score for the current stage, and starts that stage's spawn
 * coroutine. Update then checks the same shared state every frame. A stage counts as cleared once
 * its origin object has no children left: Update advances currentLevel, sets levelUpFlag and
 * slides in the clear panel, while losing all health or both ammo types brings up the fail panel
 * instead. The button handlers run the pause, exit, replay, menu and next-stage flows, each
 * pairing pauseFlag, Time.timeScale, audio volume and the main camera component's jflag with a
 * slide animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventHandler : MonoBehaviour {

	#region Variable Members

    /// <summary>
    /// Gets a screen name each time a stage starts, from Start for the first stage or from
    /// OnNextLevel for the others.
    /// </summary>
    public GoogleAnalyticsV3 googleAnalytics;

	public GameObject sceneGUIHandler;
	public GameObject touchController;
	/// <summary>
	/// Deactivated while the pause or exit menu is open and reactivated on resume or when exit is
	/// declined.
	/// </summary>
	public GameObject mouseController;

	public GameObject pauseMenu;

	public GameObject mainBase;

	public GameObject exitSelectMenu;

	public GameObject mainCam;

	/// <summary>
	/// Set once the fail condition is first met, so Update starts LoadScoreScene only a single time
	/// per scene; Start resets it.
	/// </summary>
	public bool gameOverFlag;
	public GameObject gameOverLabel;

	public GameObject enemyProgressBar;

	/// <summary>
	/// Each origin is activated when its stage begins, and Update treats the stage as cleared once
	/// this object has no child objects left. The matching reinforcement array is activated in one
	/// pass after a fixed delay: 75 s for the first stage, 60 or 120 s for the others.
	/// </summary>
	public GameObject firstStage_Origin;
	public GameObject[] firstStage_reinforcement;
	public GameObject secondStage_Origin;
	public GameObject[] secondStage_reinforcement;
	public GameObject thirdStage_Origin;
	public GameObject[] thirdStage_reinforcement;
	public GameObject forthStage_Origin;
	public GameObject[] forthStage_reinforcement;
	public GameObject fifthStage_Origin;
	public GameObject[] fifthStage_reinforcement;

	public GameObject resumeBut;
	public GameObject exitBut;

	/// <summary>
	/// Each mission object is activated three seconds after its stage begins.
	/// </summary>
	public GameObject mission_1;
	public GameObject mission_2;
	public GameObject mission_3;
	public GameObject mission_4;
	public GameObject mission_5;

	/// <summary>
	/// gtgLabel shows maxGTGAmmo and gtaLabel shows maxGTAAmmo, rewritten every frame in Update.
	/// </summary>
	public GameObject gtgLabel;
	public GameObject gtaLabel;

	/// <summary>
	/// True from the frame a stage is cleared until NextLevelAction starts the next one. While it
	/// is true, currentLevel already names the following stage, which is why OnReplayButtonPressed
	/// steps it back by one.
	/// </summary>
	private bool levelUpFlag;

	public GameObject levelClear;
	public GameObject levelFail;
	public GameObject comingSoon;


	/// <summary>
	/// Indexed by the numeric value of currentLevel in OnNextLevelPressed, so the element order has
	/// to follow the GameLevel enum values.
	/// </summary>
	public GameObject[] mission_Brief;
	public GameObject mission_Brief_Panel;

	/// <summary>
	/// Colliders on these three buttons are switched off every frame while pauseFlag is set and
	/// back on otherwise.
	/// </summary>
	public GameObject gToaMissileBut;
	public GameObject gTogMissileBut;
	public GameObject fireBut;

	#endregion

	// Use this for initialization
	void Start () {
		// Cleared on every scene load; OnReplayButtonPressed sets it true just before reloading
		// the scene.
		GlobalInfo.MainGameInfo.firstStateFlag = false;
        gameOverFlag = false;

		// Volume follows soundFlag here and whenever play resumes, while pause, exit and end
		// screens force it to 0.
		if(GlobalInfo.MainGameInfo.soundFlag)
		{
			AudioListener.volume = 1.0f;
		}
		else
		{
			AudioListener.volume = 0.0f;
		}
		GlobalInfo.MainGameInfo.pauseFlag = false;
		
		// Each stage resets score and sets its own health and two ammo limits; for example
		// SecondStage starts with health 250, maxGTAAmmo 30 and maxGTGAmmo 400. From the second
		// stage on, the coroutine defers to OnNextLevel, which sets these same values again.
		switch(GlobalInfo.MainGameInfo.currentLevel)
		{
			case GlobalInfo.GameLevel.FirstStage:
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.health = 100;
		GlobalInfo.MainGameInfo.maxGTAAmmo = 20;
		GlobalInfo.MainGameInfo.maxGTGAmmo = 500;
                    googleAnalytics.LogScreen("AirFirstMission");
                    StartCoroutine(FirstLevel());
			break;
			case GlobalInfo.GameLevel.SecondStage:
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.health = 250;
		GlobalInfo.MainGameInfo.maxGTAAmmo = 30;
		GlobalInfo.MainGameInfo.maxGTGAmmo = 400;
                    googleAnalytics.LogScreen("AirSecondMission");
                    StartCoroutine(SecondLevel());
			break;
			case GlobalInfo.GameLevel.ThirdStage:
		GlobalInfo.MainGameInfo.health = 300;
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.maxGTAAmmo = 30;
		GlobalInfo.MainGameInfo.maxGTGAmmo = 350;
                    googleAnalytics.LogScreen("AirThirdMission");
                    StartCoroutine(ThirdLevel());
			break;
			case GlobalInfo.GameLevel.ForthStage:
		GlobalInfo.MainGameInfo.health = 300;
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.maxGTAAmmo = 50;
		GlobalInfo.MainGameInfo.maxGTGAmmo = 300;
                    googleAnalytics.LogScreen("AirForthMission");
                    StartCoroutine(ForthLevel());
			break;
			case GlobalInfo.GameLevel.FifthStage:
		GlobalInfo.MainGameInfo.health = 350;
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.maxGTAAmmo = 50;
		GlobalInfo.MainGameInfo.maxGTGAmmo = 100;
                    googleAnalytics.LogScreen("AirFifthMission");
                    StartCoroutine(FifthLevel());
				break;
			// Any other level, SixthStage included, starts no stage coroutine.
			default:
				break;
		}
	}
	
	/// <summary>
	/// Undoes OnExitButtonPressed. timeScale goes back to 1 before NoAction starts, because
	/// NoAction's WaitForSeconds counts scaled time and would never finish at timeScale 0.
	/// </summary>
	public void OnNoExitLevel()
	{
		Camera.main.GetComponent<AdmobGwangGo>().jflag=false;
		mouseController.SetActive(true);
		GlobalInfo.MainGameInfo.pauseFlag = false;

		Time.timeScale = 1.0f;
		if(GlobalInfo.MainGameInfo.soundFlag)
		{
			AudioListener.volume = 1.0f;
		}
		else
		{
			AudioListener.volume = 0.0f;
		}
		
		StartCoroutine(NoAction());
	}
	
	/// <summary>
	/// Slides the exit menu off to the right over 0.3 s. After 0.35 s, just past the slide, it
	/// re-enables the resume and exit colliders and hides the menu.
	/// </summary>
	IEnumerator NoAction()
	{
		// Destroy on a component takes effect only at the end of the frame. The one-frame wait
		// below ensures the GetComponent calls after AddComponent find the new tween rather than
		// the old one; every slide in this class follows the same pattern.
		if(exitSelectMenu.GetComponent<TweenPosition>() != null)
		{
			Destroy(exitSelectMenu.GetComponent<TweenPosition>());
		}
		yield return new WaitForEndOfFrame();
		
		exitSelectMenu.AddComponent<TweenPosition>();
		exitSelectMenu.GetComponent<TweenPosition>().from = Vector3.zero;
		exitSelectMenu.GetComponent<TweenPosition>().to = new Vector3(2000.0f, 0.0f, 0.0f);
		exitSelectMenu.GetComponent<TweenPosition>().duration = 0.3f;
		
		yield return new WaitForSeconds(0.35f);
		
		exitBut.GetComponent<BoxCollider>().enabled = true;
		resumeBut.GetComponent<BoxCollider>().enabled = true;
		exitSelectMenu.SetActive(false);
	}

	/// <summary>
	/// Saves progress before quitting, and MaxLevel only ever grows: a stored 2 with currentLevel 3
	/// writes 3, while a stored 3 with currentLevel 2 writes nothing. GetInt returns 0 for a
	/// missing key, so the first save happens for any stage value above 0.
	/// </summary>
	public void OnYesExitLevel()
	{
		if(PlayerPrefs.GetInt("MaxLevel") < (int)GlobalInfo.MainGameInfo.currentLevel)
		{
			PlayerPrefs.SetInt("MaxLevel", (int)GlobalInfo.MainGameInfo.currentLevel);
			GlobalInfo.MainGameInfo.maxLevelIndex = (int)GlobalInfo.MainGameInfo.currentLevel;
		}
		Application.Quit();
	}

	/// <summary>
	/// Pauses the game. The resume and exit colliders are disabled before the pause menu slides in,
	/// and timeScale 0 freezes everything driven by scaled time, including the stage coroutines'
	/// waits.
	/// </summary>
	public void OnEscapeState()
	{
		AudioListener.volume = 0.0f;
		
		resumeBut.GetComponent<BoxCollider>().enabled = false;
		exitBut.GetComponent<BoxCollider>().enabled = false;
		
		Camera.main.GetComponent<AdmobGwangGo>().jflag = true;
		GlobalInfo.MainGameInfo.pauseFlag = true;

		Time.timeScale = 0.0f;
		mouseController.SetActive(false);
		
		StartCoroutine(PauseAction());
	}
	
	/// <summary>
	/// Uses only WaitForEndOfFrame, which still advances at timeScale 0, so the coroutine completes
	/// while the game is frozen; the menu drops in from 2000 units above.
	/// </summary>
	IEnumerator PauseAction()
	{
		if(pauseMenu.GetComponent<TweenPosition>() != null)
		{
			Destroy(pauseMenu.GetComponent<TweenPosition>());
		}
		yield return new WaitForEndOfFrame();
		
		pauseMenu.SetActive(true);
		
		pauseMenu.AddComponent<TweenPosition>();
		pauseMenu.GetComponent<TweenPosition>().from = new Vector3(0.0f, 2000.0f, 0.0f);
		pauseMenu.GetComponent<TweenPosition>().to = Vector3.zero;
		pauseMenu.GetComponent<TweenPosition>().duration = 0.3f;
	}
	
	/// <summary>
	/// Freezes the game the same way OnEscapeState does but opens the exit confirmation, which
	/// OnNoExitLevel or OnYesExitLevel then closes.
	/// </summary>
	public void OnExitButtonPressed()
	{		
		AudioListener.volume = 0.0f;
		
		GlobalInfo.MainGameInfo.pauseFlag = true;
		mouseController.SetActive(false);

		Camera.main.GetComponent<AdmobGwangGo>().jflag = true;
		
		exitBut.GetComponent<BoxCollider>().enabled = false;
		resumeBut.GetComponent<BoxCollider>().enabled = false;
		
		Time.timeScale = 0.0f;
		
		StartCoroutine(ExitAction());
	}
	
	/// <summary>
	/// Slides the exit menu in from the left and, like PauseAction, needs no scaled-time wait,
	/// since timeScale is already 0.
	/// </summary>
	IEnumerator ExitAction()
	{
		if(exitSelectMenu.GetComponent<TweenPosition>() != null)
		{
			Destroy(exitSelectMenu.GetComponent<TweenPosition>());
		}
		yield return new WaitForEndOfFrame();
		
		exitSelectMenu.AddComponent<TweenPosition>();
		exitSelectMenu.GetComponent<TweenPosition>().from = new Vector3(-2000.0f, 0.0f, 0.0f);
		exitSelectMenu.GetComponent<TweenPosition>().to = Vector3.zero;
		exitSelectMenu.GetComponent<TweenPosition>().duration = 0.3f;
		
		exitSelectMenu.SetActive(true);
	}

	/// <summary>
	/// Started by Update after currentLevel has been advanced, so the progress saved here is the
	/// value of the next stage; clearing FirstStage, for example, stores SecondStage's value.
	/// </summary>
	IEnumerator LevelClear()
	{
		if(PlayerPrefs.GetInt("MaxLevel") < (int)GlobalInfo.MainGameInfo.currentLevel)
		{
			PlayerPrefs.SetInt("MaxLevel", (int)GlobalInfo.MainGameInfo.currentLevel);
			GlobalInfo.MainGameInfo.maxLevelIndex = (int)GlobalInfo.MainGameInfo.currentLevel;
		}

		Camera.main.GetComponent<AdmobGwangGo>().jflag=true;
		GlobalInfo.MainGameInfo.pauseFlag = true;
		exitBut.GetComponent<BoxCollider>().enabled = false;
		resumeBut.GetComponent<BoxCollider>().enabled = false;
		
		// Scaled time still runs here, because a clear does not change timeScale, so this 0.5 s
		// delay elapses.
		yield return new WaitForSeconds(0.5f);
		AudioListener.volume = 0.0f;
		
		if(levelClear.GetComponent<TweenPosition>() != null)
		{
			Destroy(levelClear.GetComponent<TweenPosition>());
		}
		yield return new WaitForEndOfFrame();
		
		levelClear.SetActive(true);
		
		levelClear.AddComponent<TweenPosition>();
		levelClear.GetComponent<TweenPosition>().from = new Vector3(0.0f, 2000.0f, 0.0f);
		levelClear.GetComponent<TweenPosition>().to = Vector3.zero;
		levelClear.GetComponent<TweenPosition>().duration = 0.3f;

		resumeBut.GetComponent<BoxCollider>().enabled = false;
		exitBut.GetComponent<BoxCollider>().enabled = false;
	}

	// Update is called once per frame
	void Update () {
		// Both fail checks share gameOverFlag, so whichever trips first starts LoadScoreScene and
		// the other is skipped for the rest of the scene. Health has to drop below 0, and exactly
		// 0 keeps playing.
		if(GlobalInfo.MainGameInfo.health < 0 && !gameOverFlag)
		{
			gameOverFlag = true;
			gameOverLabel.SetActive(true);
			StartCoroutine(LoadScoreScene());
		}

		// Requires both ammo types to be used up; counts of 0 and 5 keep the game running.
		if( GlobalInfo.MainGameInfo.maxGTAAmmo <= 0 && GlobalInfo.MainGameInfo.maxGTGAmmo <= 0 && !gameOverFlag)
		{
			gameOverFlag = true;
			gameOverLabel.SetActive(true);
			StartCoroutine(LoadScoreScene());
		}

		if(GlobalInfo.MainGameInfo.pauseFlag)
		{
			gToaMissileBut.GetComponent<BoxCollider>().enabled = false;
			gTogMissileBut.GetComponent<BoxCollider>().enabled = false;
			fireBut.GetComponent<BoxCollider>().enabled = false;
		} else {
			gToaMissileBut.GetComponent<BoxCollider>().enabled = true;
			gTogMissileBut.GetComponent<BoxCollider>().enabled = true;
			fireBut.GetComponent<BoxCollider>().enabled = true;
		}

		gtaLabel.GetComponent<UILabel>().text = GlobalInfo.MainGameInfo.maxGTAAmmo.ToString ();
		gtgLabel.GetComponent<UILabel>().text = GlobalInfo.MainGameInfo.maxGTGAmmo.ToString ();
		
		// Counts of zero or below are shown as "0" in place of the raw value.
		if(GlobalInfo.MainGameInfo.maxGTAAmmo <= 0)
			gtaLabel.GetComponent<UILabel>().text = "0";
		
		if(GlobalInfo.MainGameInfo.maxGTGAmmo <= 0)
			gtgLabel.GetComponent<UILabel>().text = "0";

		// Each check matches only while currentLevel names its own stage and then advances
		// currentLevel, so a given stage's clear is handled on one frame. Each check also sets the
		// next stage's health and sets pauseFlag, which disables the fire buttons until play
		// resumes.
		if(GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.FirstStage)
		{	
			if(firstStage_Origin.transform.childCount == 0)
		   {
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.SecondStage;
				GlobalInfo.MainGameInfo.score = 0;
				GlobalInfo.MainGameInfo.health = 250;
				GlobalInfo.MainGameInfo.pauseFlag = true;
				levelUpFlag = true;
				StartCoroutine(LevelClear());
			}
		}

		if(GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.SecondStage)
		{	
			if(secondStage_Origin.transform.childCount == 0)
			{
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ThirdStage;
				GlobalInfo.MainGameInfo.score = 0;				
				GlobalInfo.MainGameInfo.health = 300;
				GlobalInfo.MainGameInfo.pauseFlag = true;
				levelUpFlag = true;
				StartCoroutine(LevelClear());
			}
		}

		if(GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.ThirdStage)
		{			
			if(thirdStage_Origin.transform.childCount == 0)
			{
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ForthStage;
				GlobalInfo.MainGameInfo.health = 300;
				GlobalInfo.MainGameInfo.score = 0;
				GlobalInfo.MainGameInfo.pauseFlag = true;
				levelUpFlag = true;
				StartCoroutine(LevelClear());
			}
		}
		
		if(GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.ForthStage)
		{
			if(forthStage_Origin.transform.childCount == 0)
			{
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FifthStage;
				GlobalInfo.MainGameInfo.health = 350;
				GlobalInfo.MainGameInfo.pauseFlag = true;
				GlobalInfo.MainGameInfo.score = 0;
				levelUpFlag = true;
				StartCoroutine(LevelClear());
			}
		}
		
		// Clearing FifthStage moves to SixthStage, which has no origin object; from the clear
		// panel, the next button then leads to the coming-soon screen.
		if(GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.FifthStage)
		{
			if(fifthStage_Origin.transform.childCount == 0)
			{
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.SixthStage;
				GlobalInfo.MainGameInfo.pauseFlag = true;
				GlobalInfo.MainGameInfo.health = 350;
				GlobalInfo.MainGameInfo.score = 0;
				levelUpFlag = true;
				StartCoroutine(LevelClear());
			}
		}
	}
	
	/// <summary>
	/// The joystick handlers write -1, 0 or 1 to the shared axisValue. Either release writes 0,
	/// whichever side was pressed.
	/// </summary>
	public void OnLeftJoystickPressed()
	{
		GlobalInfo.MainGameInfo.axisValue = -1.0f;
	}
	
	public void OnLeftJoystickReleased()
	{
		GlobalInfo.MainGameInfo.axisValue = 0.0f;
	}
	
	public void OnRightJoystickPressed()
	{
		GlobalInfo.MainGameInfo.axisValue = 1.0f;
	}
	
	public void OnRightJoystickReleasd()
	{
		GlobalInfo.MainGameInfo.axisValue = 0.0f;
	}
	
	/// <summary>
	/// Activates the first stage at once, shows mission_1 after 3 s and all reinforcements 75 s
	/// after that, 78 s from the start. These are scaled-time waits, so time spent paused at
	/// timeScale 0 does not count.
	/// </summary>
	IEnumerator FirstLevel()
	{
		firstStage_Origin.SetActive(true);
		
		yield return new WaitForSeconds(3.0f);
		mission_1.SetActive(true);

		yield return new WaitForSeconds(75.0f);
		
		foreach(GameObject gb in firstStage_reinforcement)
		{
			gb.SetActive(true);
		}
	}
	
	/// <summary>
	/// The later stages share one body, run through OnNextLevel after a zero-second wait.
	/// </summary>
	IEnumerator SecondLevel()
	{
		yield return new WaitForSeconds(0.0f);
		StartCoroutine(OnNextLevel());
	}
	
	IEnumerator ThirdLevel()
	{
		yield return new WaitForSeconds(0.0f);
		StartCoroutine(OnNextLevel());
	}
	
	IEnumerator ForthLevel()
	{
		yield return new WaitForSeconds(0.0f);
		StartCoroutine(OnNextLevel());
	}
	
	IEnumerator FifthLevel()
	{
		yield return new WaitForSeconds(0.0f);
		StartCoroutine(OnNextLevel());
	}
	
	/// <summary>
	/// Waits 5 s of scaled time, then shows the fail panel and only then sets timeScale to 0. The
	/// order matters, because the 5 s WaitForSeconds would never end once time is frozen.
	/// </summary>
	IEnumerator LoadScoreScene()
	{
		GlobalInfo.MainGameInfo.pauseFlag = true;

		resumeBut.GetComponent<BoxCollider>().enabled = false;
		exitBut.GetComponent<BoxCollider>().enabled = false;
		
		yield return new WaitForSeconds(5.0f);

		AudioListener.volume = 0.0f;
		
		levelFail.SetActive(true);
		
		if(levelFail.GetComponent<TweenPosition>() != null)
		{
			Destroy(levelFail.GetComponent<TweenPosition>());
		}
		
		yield return new WaitForEndOfFrame();
		
		Time.timeScale = 0.0f;
		GlobalInfo.MainGameInfo.pauseFlag = true;
		
		levelFail.AddComponent<TweenPosition>();
		levelFail.GetComponent<TweenPosition>().from = new Vector3(0.0f, 2000.0f, 0.0f);
		levelFail.GetComponent<TweenPosition>().to = Vector3.zero;
		levelFail.GetComponent<TweenPosition>().duration = 0.3f;
	}
	
	//======================================================================
	//	Behavior when Resume button pressed
	//======================================================================
	public void OnResumeButtonPressed()
	{
		// Restores timeScale before ResumeAction starts so its 0.35 s wait can elapse; pauseFlag
		// is cleared here and again once the slide is over.
		Camera.main.GetComponent<AdmobGwangGo>().jflag = false;
		GlobalInfo.MainGameInfo.pauseFlag = false;
		
		Time.timeScale = 1.0f;
		mouseController.SetActive(true);
		
		StartCoroutine(ResumeAction());
	}
	
	//======================================================================
	//	Resume action after resume button pressed
	//======================================================================
	IEnumerator ResumeAction()
	{
		if(pauseMenu.GetComponent<TweenPosition>() != null)
		{
			Destroy(pauseMenu.GetComponent<TweenPosition>());
		}
		yield return new WaitForEndOfFrame(); //skip one frame

		//moving
		pauseMenu.AddComponent<TweenPosition>();
		pauseMenu.GetComponent<TweenPosition>().from = Vector3.zero;
		pauseMenu.GetComponent<TweenPosition>().to = new Vector3(0.0f, -2000.0f, 0.0f);
		pauseMenu.GetComponent<TweenPosition>().duration = 0.3f;
		
		yield return new WaitForSeconds(0.35f);  //waiting until the moving is over
		
		// Sound comes back only after the pause menu has slid away.
		if(GlobalInfo.MainGameInfo.soundFlag)
		{
			AudioListener.volume = 1.0f;
		}
		else
		{
			AudioListener.volume = 0.0f;
		}
		
		GlobalInfo.MainGameInfo.pauseFlag = false;
		
		pauseMenu.SetActive(false);

		resumeBut.GetComponent<BoxCollider>().enabled = true;
		exitBut.GetComponent<BoxCollider>().enabled = true;
	}
	
	//======================================================================
	//	Behavior when Replay button pressed
	//======================================================================
	public void OnReplayButtonPressed()
	{
		GlobalInfo.MainGameInfo.score = 0;
		
		GlobalInfo.MainGameInfo.pauseFlag = false;
		Time.timeScale = 1.0f;
		
		// After a clear, Update has already moved currentLevel on, so each case steps it back one
		// to replay the stage just finished. For example, clearing ThirdStage leaves ForthStage,
		// which replay turns back into ThirdStage; scene index 2 is reloaded and Start sets the
		// stage up again.
		if(levelUpFlag)
		{
			// Set only on the replay-after-clear path; Start clears it once the scene has loaded.
			GlobalInfo.MainGameInfo.firstStateFlag = true;
			switch(GlobalInfo.MainGameInfo.currentLevel)
			{
			case GlobalInfo.GameLevel.SecondStage:
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FirstStage;
				Application.LoadLevel(2);
				break;
			case GlobalInfo.GameLevel.ThirdStage:
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.SecondStage;
				Application.LoadLevel(2);
				break;
			case GlobalInfo.GameLevel.ForthStage:
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ThirdStage;
				Application.LoadLevel(2);
				break;
			case GlobalInfo.GameLevel.FifthStage:
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ForthStage;
				Application.LoadLevel(2);
				break;
			case GlobalInfo.GameLevel.SixthStage:
				GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FifthStage;
				Application.LoadLevel(2);
				break;
			default:
				break;
			}
		}
		else if(!levelUpFlag)
		{
			Application.LoadLevel(2);
		}
	}
	
	
	//======================================================================
	//	Behavior when Menu button pressed
	//======================================================================
	public void OnMenuButtonPressed()
	{
		// Unfreezes time before loading scene 1 and saves MaxLevel with the same only-grows rule
		// used on exit and on a clear.
		GlobalInfo.MainGameInfo.pauseFlag = false;
		Time.timeScale = 1.0f;
        
		if(PlayerPrefs.GetInt("MaxLevel") < (int)GlobalInfo.MainGameInfo.currentLevel)
		{
			PlayerPrefs.SetInt("MaxLevel", (int)GlobalInfo.MainGameInfo.currentLevel);
			GlobalInfo.MainGameInfo.maxLevelIndex = (int)GlobalInfo.MainGameInfo.currentLevel;
		}
		Application.LoadLevel(1);
	}

	public void OnNextLevelPressed()
	{
		// At SixthStage there is no briefing, so the coming-soon path in NextLevelAction runs
		// directly.
		if(GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.SixthStage)
		{
			StartCoroutine(NextLevelAction());
		} else {
			// All briefings are hidden first so that only the new stage's one shows. After
			// clearing FirstStage, for example, currentLevel is SecondStage, and the element at
			// that enum value is shown.
			foreach(GameObject gb in mission_Brief)
			{
				gb.SetActive(false);
			}
			
			levelClear.SetActive(false);
		
			mission_Brief[(int)GlobalInfo.MainGameInfo.currentLevel].SetActive(true);
			mission_Brief_Panel.SetActive(true);
		}
	}

	/// <summary>
	/// Goes back from the briefing to the clear panel without changing any shared state.
	/// </summary>
	public void OnMissionBriefBackPressed()
	{
		mission_Brief_Panel.SetActive(false);
		levelClear.SetActive(true);
	}

	/// <summary>
	/// Starts the stage the briefing described; pauseFlag stays true at SixthStage, since no
	/// further stage starts there.
	/// </summary>
	public void OnMissionBriefPlayPressed()
	{
		levelClear.SetActive(false);
		mission_Brief_Panel.SetActive(false);

		if(GlobalInfo.MainGameInfo.currentLevel != GlobalInfo.GameLevel.SixthStage)
		   GlobalInfo.MainGameInfo.pauseFlag = false;
		else
			GlobalInfo.MainGameInfo.pauseFlag = true;
		Time.timeScale = 1.0f;

		StartCoroutine(NextLevelAction());
	}
	
	/// <summary>
	/// Has two outcomes. At SixthStage it shows the coming-soon panel and writes FifthStage's value
	/// to MaxLevel whatever value is stored. Otherwise it slides the clear panel up and away,
	/// restores sound and buttons, and starts OnNextLevel for the stage Update already selected.
	/// </summary>
	IEnumerator NextLevelAction()
	{
		if(GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.SixthStage)
		{
			StartCoroutine(ComingSoon());
			GlobalInfo.MainGameInfo.maxLevelIndex = (int)GlobalInfo.GameLevel.FifthStage;
			PlayerPrefs.SetInt("MaxLevel", (int)GlobalInfo.GameLevel.FifthStage);
		}
		else
		{
			levelUpFlag = false;
			Camera.main.GetComponent<AdmobGwangGo>().jflag = false;
			if(GlobalInfo.MainGameInfo.soundFlag)
			{
				AudioListener.volume = 1.0f;
			}
			else
			{
				AudioListener.volume = 0.0f;
			}
			if(PlayerPrefs.GetInt("MaxLevel") < (int)GlobalInfo.MainGameInfo.currentLevel)
			{
				PlayerPrefs.SetInt("MaxLevel", (int)GlobalInfo.MainGameInfo.currentLevel);
				GlobalInfo.MainGameInfo.maxLevelIndex = (int)GlobalInfo.MainGameInfo.currentLevel;
			}
			
			if(levelClear.GetComponent<TweenPosition>() != null)
			{
				Destroy(levelClear.GetComponent<TweenPosition>());
			}
			yield return new WaitForEndOfFrame();
			
			//moving
			levelClear.AddComponent<TweenPosition>();
			levelClear.GetComponent<TweenPosition>().from = Vector3.zero;
			levelClear.GetComponent<TweenPosition>().to = new Vector3(0.0f, 2000.0f, 0.0f);
			levelClear.GetComponent<TweenPosition>().duration = 0.3f;

			// Scaled time is running here, since OnMissionBriefPlayPressed set timeScale to 1
			// before starting this coroutine.
			yield return new WaitForSeconds(0.35f);

			GlobalInfo.MainGameInfo.pauseFlag = false;
			
			resumeBut.GetComponent<BoxCollider>().enabled = true;
			exitBut.GetComponent<BoxCollider>().enabled = true;
			
			levelClear.SetActive(false);
			
			// The next stage starts only after the clear panel has gone, and it reads the already
			// advanced currentLevel.
			StartCoroutine(OnNextLevel());
		}
	}

	public void OnComingSoonBack()
	{
		StartCoroutine (ComingSoonBack());
	}

	/// <summary>
	/// Swaps the panels side by side: coming-soon slides in from the left while the clear panel
	/// slides out to the right, both over 0.3 s. Both old tweens are removed in the same frame,
	/// before the single wait.
	/// </summary>
	IEnumerator ComingSoon()
	{
		if(comingSoon.GetComponent<TweenPosition>() != null)
		{
			Destroy(comingSoon.GetComponent<TweenPosition>());
		}

		if(levelClear.GetComponent<TweenPosition>() != null)
		{
			Destroy(levelClear.GetComponent<TweenPosition>());
		}
		
		yield return new WaitForEndOfFrame();
		
		comingSoon.SetActive(true);
		
		comingSoon.AddComponent<TweenPosition>();
		comingSoon.GetComponent<TweenPosition>().from = new Vector3(-2000.0f, 0.0f, 0.0f);
		comingSoon.GetComponent<TweenPosition>().to = Vector3.zero;
		comingSoon.GetComponent<TweenPosition>().duration = 0.3f;
		
		levelClear.AddComponent<TweenPosition>();
		levelClear.GetComponent<TweenPosition>().from = Vector3.zero;
		levelClear.GetComponent<TweenPosition>().to = new Vector3(2000.0f, 0.0f , 0.0f);
		levelClear.GetComponent<TweenPosition>().duration = 0.3f;
		
		yield return new WaitForSeconds(0.35f);
	}

	/// <summary>
	/// Reverses ComingSoon and hides the coming-soon panel once its 0.3 s slide is past.
	/// </summary>
	IEnumerator ComingSoonBack()
	{
		if(comingSoon.GetComponent<TweenPosition>() != null)
		{
			Destroy(comingSoon.GetComponent<TweenPosition>());
		}
		
		if(levelClear.GetComponent<TweenPosition>() != null)
		{
			Destroy(levelClear.GetComponent<TweenPosition>());
		}
		
		yield return new WaitForEndOfFrame();
		
		comingSoon.AddComponent<TweenPosition>();
		comingSoon.GetComponent<TweenPosition>().from = Vector3.zero;
		comingSoon.GetComponent<TweenPosition>().to = new Vector3(-2000.0f, 0.0f, 0.0f);
		comingSoon.GetComponent<TweenPosition>().duration = 0.3f;
		
		levelClear.AddComponent<TweenPosition>();
		levelClear.GetComponent<TweenPosition>().from = new Vector3(2000.0f, 0.0f , 0.0f);
		levelClear.GetComponent<TweenPosition>().to = Vector3.zero;
		levelClear.GetComponent<TweenPosition>().duration = 0.3f;
		
		yield return new WaitForSeconds(0.35f);

		comingSoon.SetActive(false);
	}
	
	/// <summary>
	/// Sets up the stage that currentLevel names, with the same health and ammo values Start uses.
	/// It logs the screen, activates the origin, shows the mission after 3 s, and activates the
	/// reinforcements after a further 60 s for the second and fourth stages or 120 s for the third
	/// and fifth.
	/// </summary>
	IEnumerator OnNextLevel()
	{
		switch(GlobalInfo.MainGameInfo.currentLevel)
		{
		case GlobalInfo.GameLevel.SecondStage:
                googleAnalytics.LogScreen("AirSecondMission");
			GlobalInfo.MainGameInfo.health = 250;
			GlobalInfo.MainGameInfo.maxGTAAmmo = 30;
			GlobalInfo.MainGameInfo.maxGTGAmmo = 400;
			secondStage_Origin.SetActive(true);
			
			yield return new WaitForSeconds(3.0f);
			
			mission_2.SetActive(true);
			
			yield return new WaitForSeconds(60.0f);
			
			foreach(GameObject gb in secondStage_reinforcement)
			{
				gb.SetActive(true);
			}
			break;
		case GlobalInfo.GameLevel.ThirdStage:
                googleAnalytics.LogScreen("AirThirdMission");
			GlobalInfo.MainGameInfo.maxGTAAmmo = 30;
			GlobalInfo.MainGameInfo.maxGTGAmmo = 350;
			GlobalInfo.MainGameInfo.health = 300;
			thirdStage_Origin.SetActive(true);
			
			yield return new WaitForSeconds(3.0f);
			
			mission_3.SetActive(true);
			
			yield return new WaitForSeconds(120.0f);
			
			foreach(GameObject gb in thirdStage_reinforcement)
			{
				gb.SetActive(true);
			}
			break;
		case GlobalInfo.GameLevel.ForthStage:
                googleAnalytics.LogScreen("AirForthMission");
			GlobalInfo.MainGameInfo.maxGTAAmmo = 50;
			GlobalInfo.MainGameInfo.maxGTGAmmo = 300;
			GlobalInfo.MainGameInfo.health = 300;
			forthStage_Origin.SetActive(true);
			
			yield return new WaitForSeconds(3.0f);
			
			mission_4.SetActive(true);
			
			yield return new WaitForSeconds(60.0f);
			
			foreach(GameObject gb in forthStage_reinforcement)
			{
				gb.SetActive(true);
			}
			break;
		case GlobalInfo.GameLevel.FifthStage:
                googleAnalytics.LogScreen("AirFifthMission");
			GlobalInfo.MainGameInfo.maxGTAAmmo = 50;
			GlobalInfo.MainGameInfo.maxGTGAmmo = 100;
			GlobalInfo.MainGameInfo.health = 350;
			fifthStage_Origin.SetActive(true);
			
			yield return new WaitForSeconds(3.0f);
			
			mission_5.SetActive(true);
			
			yield return new WaitForSeconds(120.0f);
			
			foreach(GameObject gb in fifthStage_reinforcement)
			{
				gb.SetActive(true);
			}
			break;
		// SixthStage resets currentLevel to FifthStage and loads scene index 0 instead of starting
		// a stage.
		case GlobalInfo.GameLevel.SixthStage:
			GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FifthStage;
			Application.LoadLevel(0);
			yield return new WaitForSeconds(0.0f);
			break;
		default:
			yield return new WaitForSeconds(0.0f);
			break;
		}
	}
}
