// Stand-in for the analytics service (GoogleAnalyticManager): each event is logged, none is sent.
using UnityEngine;

public enum EventCategory { Facebook, WatchVideo, GooglePlus, Tweeter }

public class GoogleAnalyticManager
{
	public static GoogleAnalyticManager Instance = new GoogleAnalyticManager();

	public void Init() { Debug.Log("Analytics started"); }
	public void ReportEvent(string category, string action) { Debug.Log("Analytics " + category + ": " + action); }
	public void ReportEvent(EventCategory category, string action) { ReportEvent(category.ToString(), action); }
}
