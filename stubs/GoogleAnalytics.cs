// Stand-in for the Google Analytics plug-in (not on NuGet): no network; each hit is logged.
using UnityEngine;

public class GoogleAnalytics
{
	public static GoogleAnalytics m_Instance = new GoogleAnalytics();

	public static GoogleAnalytics Instance
	{
		get { return m_Instance; }
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("Analytics event: " + category + " / " + action + " / " + label + " / " + value);
	}

	public void LogPageView(string page)
	{
		Debug.Log("Analytics page view: " + page);
	}
}
