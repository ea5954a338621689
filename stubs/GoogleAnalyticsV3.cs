// Stand-in for the Google Analytics V3 plugin, an analytics service that is not rebuilt: it says which
// screen was logged and keeps the last one.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public string lastScreen;

	public void LogScreen(string title)
	{
		lastScreen = title;
		System.Console.WriteLine("Analytics: screen " + title);
	}
}
