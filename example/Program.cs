// The start: it does Unity's part for the game scene (scene 2) and no more. It builds the scene's objects
// and wires the scripts' fields as the scene would, plays frames of 1/30 s, and sends typed commands on
// to the controller as the NGUI buttons and enemy fire would.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static GameObject controller;
	private static List<GameObject> panels = new List<GameObject>();
	private static GameObject[] origins;

	public static void Main()
	{
		Build();
		string line;
		while ((line = Console.ReadLine()) != null && Run(line))
			Console.WriteLine(Status());
	}

	// Loads the game scene: its objects, with the scripts' public fields set by name as the scene sets them.
	public static void Build()
	{
		Engine.Clear();
		Application.requestedLevel = -1;
		Application.quitRequested = false;
		panels.Clear();
		controller = Make("controller", true, null);
		EventHandler handler = controller.AddComponent<EventHandler>();
		HealthBehaviour health = controller.AddComponent<HealthBehaviour>();

		GameObject camera = Make("camera", true, null);
		camera.transform.localPosition = new Vector3(0.0f, 5.0f, -10.0f);
		camera.AddComponent<Camera>();
		camera.AddComponent<AdmobGwangGo>();
		handler.googleAnalytics = Make("analytics", true, null).AddComponent<GoogleAnalyticsV3>();

		foreach (string name in new[] { "gtaLabel", "gtgLabel" })
			Wire(handler, name, true).AddComponent<UILabel>();
		foreach (string name in new[] { "resumeBut", "exitBut", "gToaMissileBut", "gTogMissileBut", "fireBut" })
			Wire(handler, name, true).AddComponent<BoxCollider>();
		Wire(handler, "mouseController", true);
		foreach (string name in new[] { "pauseMenu", "exitSelectMenu", "levelClear", "levelFail", "comingSoon", "gameOverLabel",
			"mission_Brief_Panel", "mission_1", "mission_2", "mission_3", "mission_4", "mission_5" })
			panels.Add(Wire(handler, name, false));
		handler.mission_Brief = new GameObject[5];
		for (int stage = 0; stage < 5; stage++)
			panels.Add(handler.mission_Brief[stage] = Make("mission_Brief[" + stage + "]", false, handler.mission_Brief_Panel));

		// Each stage's origin holds its enemies and, inactive, its reinforcements; an enemy leaves once its
		// DestroyAfterTime runs out, standing in for being shot down.
		origins = new GameObject[5];
		string[] stages = { "first", "second", "third", "forth", "fifth" };
		for (int stage = 0; stage < 5; stage++)
		{
			origins[stage] = Wire(handler, stages[stage] + "Stage_Origin", false);
			GameObject[] reinforcement = new GameObject[2];
			for (int enemy = 0; enemy < 5; enemy++)
			{
				GameObject plane = Make(enemy < 3 ? "enemy" : "reinforcement", enemy < 3, origins[stage]);
				plane.AddComponent<DestroyAfterTime>();
				if (enemy >= 3)
					reinforcement[enemy - 3] = plane;
			}
			typeof(EventHandler).GetField(stages[stage] + "Stage_reinforcement").SetValue(handler, reinforcement);
		}

		health.bloodSprite = Make("bloodSprite", true, null);
		health.bloodSprite.AddComponent<UISprite>();
		health.healthBar = Make("healthBar", true, null);
		health.healthBar.AddComponent<UISlider>();
		health.cameraInterpolation = 0.5f;
	}

	// Plays one typed command; false once the game has quit or asked for a scene this project doesn't hold.
	public static bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		if (words.Length == 0)
			return true;
		if (words[0] != "wait")
			controller.SendMessage(words[0]);
		else if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
			Console.WriteLine("wait takes a number of seconds, such as: wait 3.5");
		else
			for (int frame = (int)Math.Round(seconds * 30); frame > 0; frame--)
				Engine.Frame(1.0f / 30);

		if (Application.quitRequested)
			return false;
		if (Application.requestedLevel == 2)
			Build();
		else if (Application.requestedLevel >= 0)
		{
			Console.WriteLine("scene " + Application.requestedLevel + " is a menu that this project doesn't hold: the game ends");
			return false;
		}
		return true;
	}

	public static string Status()
	{
		HealthBehaviour health = controller.GetComponent<HealthBehaviour>();
		EventHandler handler = controller.GetComponent<EventHandler>();
		int stage = (int)GlobalInfo.MainGameInfo.currentLevel;
		string shown = "";
		foreach (GameObject panel in panels)
			if (panel.activeInHierarchy)
				shown += " " + panel.name + panel.transform.localPosition;
		return string.Format(CultureInfo.InvariantCulture,
			"stage {0} health {1} score {2} GTA {3} GTG {4} pause {5} timeScale {6} volume {7} axis {8} blood {9:0.##} bar {10:0.##} cameraY {11:0.##} origin {12} MaxLevel {13} panels:{14}",
			GlobalInfo.MainGameInfo.currentLevel, GlobalInfo.MainGameInfo.health, GlobalInfo.MainGameInfo.score,
			handler.gtaLabel.GetComponent<UILabel>().text, handler.gtgLabel.GetComponent<UILabel>().text,
			GlobalInfo.MainGameInfo.pauseFlag, Time.timeScale, AudioListener.volume, GlobalInfo.MainGameInfo.axisValue,
			health.bloodSprite.GetComponent<UISprite>().alpha, health.healthBar.GetComponent<UISlider>().value,
			Camera.main.transform.localPosition.y, stage < 5 ? origins[stage].transform.childCount.ToString() : "-",
			PlayerPrefs.GetInt("MaxLevel"), shown);
	}

	private static GameObject Make(string name, bool active, GameObject parent)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(active);
		if (parent != null)
			gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	private static GameObject Wire(EventHandler handler, string field, bool active)
	{
		GameObject gameObject = Make(field, active, null);
		typeof(EventHandler).GetField(field).SetValue(handler, gameObject);
		return gameObject;
	}
}
