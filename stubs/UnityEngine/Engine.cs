// Stand-in for the Unity engine (UnityEngine): its player loop, coroutines and clock, driven one frame
// at a time by the example and the tests. Not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1.0f;
		public static float deltaTime;
		public static float unscaledDeltaTime;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public bool endOfFrame;
		}

		private static List<Routine> routines = new List<Routine>();
		private static double gameTime;

		// Plays one frame: Awake and Start for behaviours not yet started, Update, the coroutines that are
		// due, OnGUI, then the coroutines waiting for the end of the frame.
		public static void Frame(float length)
		{
			Time.unscaledDeltaTime = length;
			Time.deltaTime = length * Time.timeScale;
			gameTime += Time.deltaTime;
			Send("Awake");
			Send("Start");
			Send("Update");
			Resume(false);
			Send("OnGUI");
			Resume(true);
		}

		// Unloads the scene: every object and routine is gone.
		public static void Clear()
		{
			foreach (GameObject gameObject in GameObject.scene.ToArray())
				gameObject.Remove();
			routines.Clear();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine();
			routine.owner = owner;
			routine.body = body;
			routines.Add(routine);
			Step(routine);
		}

		private static void Send(string message)
		{
			foreach (GameObject gameObject in GameObject.scene.ToArray())
				foreach (Component component in gameObject.components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour == null || behaviour.destroyed || !gameObject.activeInHierarchy)
						continue;
					if (!behaviour.awoken)
					{
						behaviour.awoken = true;
						behaviour.Call("Awake");
					}
					if (message == "Awake")
						continue;
					if (!behaviour.started)
					{
						behaviour.started = true;
						behaviour.Call("Start");
					}
					if (message != "Start")
						behaviour.Call(message);
				}
		}

		// A routine ends with its behaviour's object; the others due now go on to their next yield.
		private static void Resume(bool endOfFrame)
		{
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
					routines.Remove(routine);
				else if (routine.endOfFrame == endOfFrame && routine.until <= gameTime)
					Step(routine);
			}
		}

		private static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
			routine.until = gameTime + (wait != null ? wait.seconds : 0.0);
		}
	}
}
