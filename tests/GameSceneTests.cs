/*
 * Each test drives the game scene that Program builds, through Program.Run: a command name goes to
 * the controller as a message, and "wait n" plays round(n × 30) frames of 1/30 s. The tests then
 * check the static state in GlobalInfo.MainGameInfo, Time, AudioListener and PlayerPrefs, and the
 * scene's objects. Begin must open every test, since it sets what the menu would leave and
 * rebuilds the scene. Static counters such as playads.interstitialsShown carry over from earlier
 * tests, so tests compare them against a value read at their own start.
 */
using System.Globalization;
using com.example.googleplayplugin;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's game scene frame by frame and sends messages as the buttons do.
public class GameSceneTests
{
	/// <summary>
	/// Read afresh on every use, because a replay makes Run call Program.Build, which clears the
	/// scene and makes a new controller; a cached handler would point at removed objects.
	/// </summary>
	static EventHandler handler
	{
		get { return Program.controller.GetComponent<EventHandler>(); }
	}

	// Sets up what the menu would, loads the game scene and plays its first frames.
	static void Begin(GlobalInfo.GameLevel level, int maxLevel = 0, bool sound = true)
	{
		GlobalInfo.MainGameInfo.currentLevel = level;
		GlobalInfo.MainGameInfo.soundFlag = sound;
		// Pause and score start at values the scene must change, so the tests can see that the
		// stage's start resets them (pauseFlag false, score 0).
		GlobalInfo.MainGameInfo.pauseFlag = true;
		GlobalInfo.MainGameInfo.score = 7;
		GlobalInfo.MainGameInfo.maxLevelIndex = maxLevel;
		PlayerPrefs.SetInt("MaxLevel", maxLevel);
		Time.timeScale = 1.0f;
		// Set to 0.5 so that the start visibly picks 1 or 0 from soundFlag.
		AudioListener.volume = 0.5f;
		Program.Build();
		// 0.1 s is 3 frames: Awake, Start and the first Updates have run before any assertion.
		Program.Run("wait 0.1");
	}

	// The first enemies leave after 30 s; the reinforcements are shot down.
	static void ClearStage(GameObject[] reinforcement)
	{
		// The first enemies leave between 29.5 s and 30.5 s after Begin, so after 31 s only the
		// inactive reinforcements remain. Destroying them empties the origin at once, and the 3
		// frames that follow let the stage's clear run.
		Program.Run("wait 31");
		foreach (GameObject gb in reinforcement)
			Object.Destroy(gb);
		Program.Run("wait 0.1");
	}

	/// <summary>
	/// Each OnHealthCalc costs one health, as the hit test shows with 100 going to 99; no frames
	/// are played between hits.
	/// </summary>
	static void Hits(int count)
	{
		for (int i = 0; i < count; i++)
			Program.Run("OnHealthCalc");
	}

	// From just after a stage's set-up: its mission label after 3 s, its reinforcements `later` s after that.
	static void AssertArrivals(GameObject label, GameObject[] reinforcement, float later)
	{
		// Begin has already played 0.1 s, so the label is checked at 2.9 s (still off) and at 3.1
		// s (on). The 0.2 s margins absorb the rounding of seconds to whole frames.
		Program.Run("wait 2.8");
		Assert.False(label.activeSelf);
		Program.Run("wait 0.2");
		Assert.True(label.activeSelf);
		// Invariant formatting matches Run's invariant parsing. Under a comma-decimal culture, Run
		// would print its usage line and play no frames.
		Program.Run("wait " + (later - 0.2f).ToString(CultureInfo.InvariantCulture));
		Assert.False(reinforcement[0].activeSelf);
		Program.Run("wait 0.2");
		Assert.All(reinforcement, gb => Assert.True(gb.activeSelf));
	}

	static void AssertAt(GameObject panel, float x, float y)
	{
		Assert.True(panel.activeInHierarchy);
		// Exact equality holds only once the tween has reached `to`; Vector3.Lerp clamps t to 1,
		// so the panel stays there afterwards.
		Assert.Equal(new Vector3(x, y, 0.0f), panel.transform.localPosition);
	}

	[Fact]
	public void MissionStartSetsUpTheFirstStageOnItsTimeline()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		Assert.Equal(0, GlobalInfo.MainGameInfo.score);
		Assert.Equal(100, GlobalInfo.MainGameInfo.health);
		Assert.Equal(20, GlobalInfo.MainGameInfo.maxGTAAmmo);
		Assert.Equal(500, GlobalInfo.MainGameInfo.maxGTGAmmo);
		Assert.Equal("AirFirstMission", handler.googleAnalytics.lastScreen);
		Assert.Equal(1.0f, AudioListener.volume);
		Assert.False(GlobalInfo.MainGameInfo.pauseFlag);
		Assert.True(handler.firstStage_Origin.activeSelf);
		// On the first stage the reinforcements come 75 s after the mission label.
		AssertArrivals(handler.mission_1, handler.firstStage_reinforcement, 75.0f);
	}

	[Theory]
	[InlineData(GlobalInfo.GameLevel.SecondStage, true, 250, 30, 400, "AirSecondMission")]
	[InlineData(GlobalInfo.GameLevel.ThirdStage, false, 300, 30, 350, "AirThirdMission")]
	[InlineData(GlobalInfo.GameLevel.ForthStage, true, 300, 50, 300, "AirForthMission")]
	[InlineData(GlobalInfo.GameLevel.FifthStage, true, 350, 50, 100, "AirFifthMission")]
	public void EachStageStartsWithItsHealthAmmoScreenAndOrigin(GlobalInfo.GameLevel level, bool sound, int health, int gta, int gtg, string screen)
	{
		Begin(level, 0, sound);
		Assert.Equal(health, GlobalInfo.MainGameInfo.health);
		Assert.Equal(gta, GlobalInfo.MainGameInfo.maxGTAAmmo);
		Assert.Equal(gtg, GlobalInfo.MainGameInfo.maxGTGAmmo);
		Assert.Equal(screen, handler.googleAnalytics.lastScreen);
		Assert.Equal(sound ? 1.0f : 0.0f, AudioListener.volume);
		GameObject[] origins = { handler.firstStage_Origin, handler.secondStage_Origin, handler.thirdStage_Origin, handler.forthStage_Origin, handler.fifthStage_Origin };
		for (int stage = 0; stage < 5; stage++)
			Assert.Equal(stage == (int)level, origins[stage].activeSelf);
	}

	[Fact]
	public void HudShowsAmmoAndLocksTheFireButtonsWhilePaused()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		Assert.Equal("20", handler.gtaLabel.GetComponent<UILabel>().text);
		Assert.Equal("500", handler.gtgLabel.GetComponent<UILabel>().text);
		Assert.True(handler.fireBut.GetComponent<BoxCollider>().enabled);
		// A negative ammo count is expected to show as "0". Pausing must then disable all three
		// fire buttons' colliders.
		GlobalInfo.MainGameInfo.maxGTAAmmo = -2;
		Program.Run("OnEscapeState");
		Program.Run("wait 0.1");
		Assert.Equal("0", handler.gtaLabel.GetComponent<UILabel>().text);
		Assert.Equal("500", handler.gtgLabel.GetComponent<UILabel>().text);
		foreach (GameObject button in new[] { handler.gToaMissileBut, handler.gTogMissileBut, handler.fireBut })
			Assert.False(button.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void StageClearsOnceItsOriginIsEmptyReinforcementsIncluded()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		Program.Run("wait 31");
		// The two left are the inactive reinforcements. They still count, so the stage is not
		// cleared yet.
		Assert.Equal(2, handler.firstStage_Origin.transform.childCount);
		Assert.Equal(GlobalInfo.GameLevel.FirstStage, GlobalInfo.MainGameInfo.currentLevel);
		int shown = playads.interstitialsShown;
		GlobalInfo.MainGameInfo.score = 7;
		foreach (GameObject gb in handler.firstStage_reinforcement)
			Object.Destroy(gb);
		Program.Run("wait 0.1");
		Assert.Equal(GlobalInfo.GameLevel.SecondStage, GlobalInfo.MainGameInfo.currentLevel);
		Assert.Equal(250, GlobalInfo.MainGameInfo.health);
		Assert.Equal(0, GlobalInfo.MainGameInfo.score);
		Assert.True(GlobalInfo.MainGameInfo.pauseFlag);
		// MaxLevel becomes 1, the index of SecondStage, the stage now reached.
		Assert.Equal(1, PlayerPrefs.GetInt("MaxLevel"));
		Assert.Equal(1, GlobalInfo.MainGameInfo.maxLevelIndex);
		Assert.Equal(shown + 1, playads.interstitialsShown);
		// The clear panel stays hidden about half a second after the clear. It then slides in from
		// y between 1000 and 1999 and rests at the origin about 0.3 s later.
		Program.Run("wait 0.4");
		Assert.False(handler.levelClear.activeSelf);
		Program.Run("wait 0.1");
		Assert.InRange(handler.levelClear.transform.localPosition.y, 1000.0f, 1999.0f);
		Program.Run("wait 0.3");
		AssertAt(handler.levelClear, 0.0f, 0.0f);
	}

	[Fact]
	public void GameOverShowsTheLabelThenTheFailPanelAndStopsTime()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		// 101 hits take 100 health to -1; the theory below shows that 0 alone is not enough.
		Hits(101);
		Program.Run("wait 0.1");
		Assert.True(handler.gameOverLabel.activeSelf);
		// At 4.9 s after game over the fail panel is still hidden and time runs; at 5.1 s time has
		// stopped.
		Program.Run("wait 4.8");
		Assert.False(handler.levelFail.activeSelf);
		Assert.Equal(1.0f, Time.timeScale);
		Program.Run("wait 0.2");
		Assert.Equal(0.0f, Time.timeScale);
		Program.Run("wait 0.3");
		AssertAt(handler.levelFail, 0.0f, 0.0f);
		// Game over starts one fail routine: with time running again, no other one brings the panel back.
		Time.timeScale = 1.0f;
		Program.Run("wait 5.5");
		AssertAt(handler.levelFail, 0.0f, 0.0f);
		Assert.Equal(1.0f, Time.timeScale);
	}

	[Theory]
	[InlineData(0, 20, 500, false)]
	[InlineData(50, 0, 0, true)]
	[InlineData(50, 0, 10, false)]
	[InlineData(50, 10, -1, false)]
	public void GameOverNeedsHealthBelowZeroOrBothAmmoSpent(int health, int gta, int gtg, bool over)
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		GlobalInfo.MainGameInfo.health = health;
		GlobalInfo.MainGameInfo.maxGTAAmmo = gta;
		GlobalInfo.MainGameInfo.maxGTGAmmo = gtg;
		// Rows: health 0 is not game over. Both ammo at 0 is. One ammo left is not, even when the
		// other is -1.
		Program.Run("wait 0.1");
		Assert.Equal(over, handler.gameOverLabel.activeSelf);
	}

	[Fact]
	public void PauseStopsTheGameUnderTheMenuAndResumeBringsItBack()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		int shown = playads.interstitialsShown;
		// The pause takes effect inside the message itself, before any frame: sound off, time
		// stopped, steering hidden.
		Program.Run("OnEscapeState");
		Assert.Equal(0.0f, AudioListener.volume);
		Assert.Equal(0.0f, Time.timeScale);
		Assert.False(handler.mouseController.activeSelf);
		Program.Run("wait 0.1");
		Assert.Equal(shown + 1, playads.interstitialsShown);
		// The menu moves while timeScale is 0 because TweenPosition advances on unscaledDeltaTime.
		Assert.InRange(handler.pauseMenu.transform.localPosition.y, 1000.0f, 1999.0f);
		Program.Run("wait 0.3");
		AssertAt(handler.pauseMenu, 0.0f, 0.0f);
		Assert.Equal(0.0f, Time.timeScale);

		Program.Run("OnResumeButtonPressed");
		Assert.Equal(1.0f, Time.timeScale);
		Assert.True(handler.mouseController.activeSelf);
		Program.Run("wait 0.2");
		// Time runs again at once, but the menu slides down and the sound stays off until the menu
		// is gone, about 0.4 s later.
		Assert.True(handler.pauseMenu.transform.localPosition.y < 0.0f);
		Assert.Equal(0.0f, AudioListener.volume);
		Program.Run("wait 0.2");
		Assert.False(handler.pauseMenu.activeSelf);
		Assert.Equal(1.0f, AudioListener.volume);
		Assert.False(GlobalInfo.MainGameInfo.pauseFlag);
		Assert.True(handler.resumeBut.GetComponent<BoxCollider>().enabled);
		Assert.True(handler.exitBut.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void ExitDialogNoReturnsAndYesSavesAndQuits()
	{
		// Starting on ThirdStage with saved progress 1, so Yes is expected to save 2, the index of
		// the stage being played.
		Begin(GlobalInfo.GameLevel.ThirdStage, 1);
		Program.Run("OnExitButtonPressed");
		Assert.Equal(0.0f, Time.timeScale);
		Program.Run("wait 0.4");
		AssertAt(handler.exitSelectMenu, 0.0f, 0.0f);
		Program.Run("OnNoExitLevel");
		Assert.Equal(1.0f, Time.timeScale);
		Program.Run("wait 0.2");
		// No slides the dialog out to the right and then hides it.
		Assert.True(handler.exitSelectMenu.transform.localPosition.x > 0.0f);
		Program.Run("wait 0.2");
		Assert.False(handler.exitSelectMenu.activeSelf);
		Assert.True(handler.exitBut.GetComponent<BoxCollider>().enabled);

		Program.Run("OnExitButtonPressed");
		// Run returns false because Application.Quit set quitRequested.
		Assert.False(Program.Run("OnYesExitLevel"));
		Assert.True(Application.quitRequested);
		Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
	}

	[Fact]
	public void ReplayAfterAClearGoesBackToTheStageJustCleared()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		ClearStage(handler.firstStage_reinforcement);
		Program.Run("wait 1");
		Time.timeScale = 0.0f;
		// The replay asks for scene 2, so Run rebuilds the scene and returns true. The level
		// returns to FirstStage, which the clear had moved on to SecondStage.
		Assert.True(Program.Run("OnReplayButtonPressed"));
		Assert.Equal(GlobalInfo.GameLevel.FirstStage, GlobalInfo.MainGameInfo.currentLevel);
		Assert.True(GlobalInfo.MainGameInfo.firstStateFlag);
		Assert.Equal(0, GlobalInfo.MainGameInfo.score);
		Assert.Equal(1.0f, Time.timeScale);
		Program.Run("wait 0.1");
		Assert.Equal(100, GlobalInfo.MainGameInfo.health);
		// All 5 planes are back under the rebuilt origin, and the clear panel is gone.
		Assert.Equal(5, handler.firstStage_Origin.transform.childCount);
		Assert.False(handler.levelClear.activeSelf);
	}

	[Fact]
	public void ReplayAfterAFailStaysOnTheStage()
	{
		Begin(GlobalInfo.GameLevel.SecondStage);
		Hits(251);
		Program.Run("wait 5.5");
		// 251 hits take 250 health to -1; the 5.5 s wait reaches the fail panel before the replay.
		Assert.True(Program.Run("OnReplayButtonPressed"));
		Assert.Equal(GlobalInfo.GameLevel.SecondStage, GlobalInfo.MainGameInfo.currentLevel);
		Program.Run("wait 0.1");
		Assert.Equal(250, GlobalInfo.MainGameInfo.health);
		Assert.False(handler.gameOverLabel.activeSelf);
	}

	[Fact]
	public void MenuSavesProgressRunsTimeAndLeavesForSceneOne()
	{
		Begin(GlobalInfo.GameLevel.ThirdStage);
		Time.timeScale = 0.0f;
		// Scene 1 is a menu that Program doesn't hold, so Run ends with false. Progress is still
		// saved as 2 (ThirdStage), and time is restored to 1 before leaving.
		Assert.False(Program.Run("OnMenuButtonPressed"));
		Assert.Equal(1, Application.requestedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
		Assert.Equal(2, GlobalInfo.MainGameInfo.maxLevelIndex);
		Assert.Equal(1.0f, Time.timeScale);
	}

	[Fact]
	public void SavedProgressIsOnlyEverRaised()
	{
		Begin(GlobalInfo.GameLevel.FirstStage, 3);
		ClearStage(handler.firstStage_reinforcement);
		// Clearing stage one and leaving from SecondStage would save 1, but the stored 3 is kept.
		Assert.Equal(3, PlayerPrefs.GetInt("MaxLevel"));
		Program.Run("OnMenuButtonPressed");
		Assert.Equal(3, PlayerPrefs.GetInt("MaxLevel"));
		Assert.Equal(3, GlobalInfo.MainGameInfo.maxLevelIndex);
	}

	[Fact]
	public void NextMissionShowsTheBriefThenPlaysTheNewStage()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		ClearStage(handler.firstStage_reinforcement);
		Program.Run("wait 1");
		Program.Run("OnNextLevelPressed");
		Assert.False(handler.levelClear.activeSelf);
		Assert.True(handler.mission_Brief_Panel.activeSelf);
		for (int stage = 0; stage < 5; stage++)
			Assert.Equal(stage == 1, handler.mission_Brief[stage].activeSelf);
		Program.Run("OnMissionBriefBackPressed");
		Assert.False(handler.mission_Brief_Panel.activeSelf);
		Assert.True(handler.levelClear.activeSelf);

		Program.Run("OnNextLevelPressed");
		Program.Run("OnMissionBriefPlayPressed");
		Program.Run("wait 0.5");
		Assert.False(handler.levelClear.activeSelf);
		Assert.False(GlobalInfo.MainGameInfo.pauseFlag);
		Assert.True(handler.secondStage_Origin.activeSelf);
		Assert.Equal("AirSecondMission", handler.googleAnalytics.lastScreen);
		Assert.Equal(250, GlobalInfo.MainGameInfo.health);
		Assert.Equal(30, GlobalInfo.MainGameInfo.maxGTAAmmo);
		Assert.Equal(400, GlobalInfo.MainGameInfo.maxGTGAmmo);
		// On the second stage the reinforcements come 60 s after the label.
		AssertArrivals(handler.mission_2, handler.secondStage_reinforcement, 60.0f);

		// The next stage gets its own ground ammo, whatever was left of the last.
		GlobalInfo.MainGameInfo.maxGTGAmmo = 0;
		ClearStage(handler.secondStage_reinforcement);
		Program.Run("wait 1");
		Program.Run("OnNextLevelPressed");
		Program.Run("OnMissionBriefPlayPressed");
		Program.Run("wait 0.5");
		Assert.Equal(350, GlobalInfo.MainGameInfo.maxGTGAmmo);
	}

	[Fact]
	public void CampaignEndShowsComingSoonAndBackSlidesItAway()
	{
		Begin(GlobalInfo.GameLevel.FifthStage);
		ClearStage(handler.fifthStage_reinforcement);
		Program.Run("wait 1");
		Program.Run("OnNextLevelPressed");
		Program.Run("wait 0.4");
		// Past the fifth stage, Next shows the coming-soon panel instead of a brief; progress
		// reads 4.
		AssertAt(handler.comingSoon, 0.0f, 0.0f);
		Assert.Equal(4, PlayerPrefs.GetInt("MaxLevel"));
		Assert.Equal(4, GlobalInfo.MainGameInfo.maxLevelIndex);
		Program.Run("OnComingSoonBack");
		Program.Run("wait 0.4");
		Assert.False(handler.comingSoon.activeSelf);
		AssertAt(handler.levelClear, 0.0f, 0.0f);
	}

	[Fact]
	public void JoysticksSteer()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		Program.Run("OnLeftJoystickPressed");
		Assert.Equal(-1.0f, GlobalInfo.MainGameInfo.axisValue);
		Program.Run("OnLeftJoystickReleased");
		Assert.Equal(0.0f, GlobalInfo.MainGameInfo.axisValue);
		Program.Run("OnRightJoystickPressed");
		Assert.Equal(1.0f, GlobalInfo.MainGameInfo.axisValue);
		// The right release message is sent under this exact name.
		Program.Run("OnRightJoystickReleasd");
		Assert.Equal(0.0f, GlobalInfo.MainGameInfo.axisValue);
	}

	[Fact]
	public void AHitCostsHealthReddensAndShakesOnce()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		UISprite blood = Program.controller.GetComponent<HealthBehaviour>().bloodSprite.GetComponent<UISprite>();
		Hits(1);
		Assert.Equal(99, GlobalInfo.MainGameInfo.health);
		// Alpha reads 0.3 after one hit and 0.7 after three.
		Assert.Equal(0.3f, blood.alpha, 3);
		Hits(2);
		Assert.Equal(0.7f, blood.alpha, 3);
		Engine.Frame(1.0f / 30);
		// The camera starts at y 5, set in Build; one frame after the hits it stands at 5.5.
		Assert.Equal(5.5f, Camera.main.transform.localPosition.y, 3);
		Program.Run("wait 0.1");
		float before = Camera.main.transform.localPosition.y;
		Hits(1);
		Engine.Frame(1.0f / 30);
		// A later hit shakes the camera by 0.1 to 0.45. Two more frames (0.07 s rounds to 2) put
		// it back at exactly 5.
		Assert.InRange(System.Math.Abs(Camera.main.transform.localPosition.y - before), 0.1f, 0.45f);
		Program.Run("wait 0.07");
		Assert.Equal(5.0f, Camera.main.transform.localPosition.y);
	}

	[Fact]
	public void OverlayFadesShakeDecaysAndBarShowsHealthOverTheStagesTotal()
	{
		Begin(GlobalInfo.GameLevel.SecondStage);
		HealthBehaviour display = Program.controller.GetComponent<HealthBehaviour>();
		GlobalInfo.MainGameInfo.health = 127;
		// 127 minus two hits leaves 125. Over the second stage's total of 250, the bar should read
		// 125 / 250 = 0.5.
		Hits(2);
		float y = 5.0f, step = 1.0f, sign = -1.0f;
		for (int frame = 0; frame < 6; frame++)
		{
			Engine.Frame(1.0f / 30);
			float moved = Camera.main.transform.localPosition.y - y;
			// Each frame the shake must reverse direction and move no further than the frame
			// before.
			Assert.True(moved * sign < 0.0f && System.Math.Abs(moved) <= step);
			y += moved;
			step = System.Math.Abs(moved);
			sign = moved;
		}
		Assert.Equal(0.6f - 0.2f, display.bloodSprite.GetComponent<UISprite>().alpha, 3);
		Assert.Equal(0.5f, display.healthBar.GetComponent<UISlider>().value, 3);
		Engine.Frame(1.0f / 30);
		// The seventh frame puts the camera exactly back at 5.
		Assert.Equal(5.0f, Camera.main.transform.localPosition.y);
		GlobalInfo.MainGameInfo.health = -5;
		Program.Run("wait 1");
		Assert.Equal(0.0f, display.bloodSprite.GetComponent<UISprite>().alpha);
		// With health below zero, both the overlay and the bar read 0; UISlider also clamps any
		// negative value to 0.
		Assert.Equal(0.0f, display.healthBar.GetComponent<UISlider>().value);
	}

	[Fact]
	public void EnemiesLeaveTheirOriginOnceTheirLifeTimeHasPassed()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		Program.Run("wait 29.4");
		// 29.5 s after the start all 5 planes remain; at 30.5 s the 3 first enemies have gone.
		Assert.Equal(5, handler.firstStage_Origin.transform.childCount);
		Program.Run("wait 1");
		Assert.Equal(2, handler.firstStage_Origin.transform.childCount);
	}

	[Fact]
	public void ARequestedInterstitialIsShownOnce()
	{
		Begin(GlobalInfo.GameLevel.FirstStage);
		AdmobGwangGo ads = Camera.main.GetComponent<AdmobGwangGo>();
		int shown = playads.interstitialsShown;
		ads.jflag = true;
		Engine.Frame(1.0f / 30);
		Assert.False(ads.jflag);
		Engine.Frame(1.0f / 30);
		// One frame clears the request, and after two frames exactly one interstitial has been
		// shown.
		Assert.Equal(shown + 1, playads.interstitialsShown);
	}
}
