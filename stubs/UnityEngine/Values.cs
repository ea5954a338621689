// Stand-in for the Unity engine (UnityEngine): its value types, settings and services, with only the
// members that the game's scripts, the other stand-ins and the example call. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0.0f, 0.0f, 0.0f); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0.0f, 1.0f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.#},{1:0.#},{2:0.#})", x, y, z);
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1.0f;
	}

	// Kept in memory for the run; an unset key reads 0.
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	// Scene loads and quitting are recorded and said; the example acts on them.
	public static class Application
	{
		public static int requestedLevel = -1;
		public static bool quitRequested;

		public static void Quit()
		{
			quitRequested = true;
			System.Console.WriteLine("Application.Quit");
		}

		public static void LoadLevel(int index)
		{
			requestedLevel = index;
			System.Console.WriteLine("Application.LoadLevel(" + index + ")");
		}
	}

	// Unity's bridge to a Java class: here the class of that name among the stand-ins.
	public class AndroidJavaObject
	{
		private object target;

		public AndroidJavaObject(string className)
		{
			target = System.Activator.CreateInstance(System.Type.GetType(className, true));
		}

		public T Call<T>(string methodName)
		{
			return (T)target.GetType().GetMethod(methodName).Invoke(target, null);
		}

		public void Call(string methodName)
		{
			Call<object>(methodName);
		}
	}
}
