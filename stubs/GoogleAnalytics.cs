// Stand-in for the Google Analytics plugin (can't be had here): screens and events are printed as "analytics" lines.
using UnityEngine;

public static class GoogleAnalytics
{
	public static void LogScreen (string title)
	{
		Engine.Print("analytics", "screen: " + title);
	}

	public static void LogEvent (string category, string action, string label)
	{
		Engine.Print("analytics", "event: " + category + " / " + action + " / " + label);
	}
}
