// Stand-in for the cross-promotion ads (CrossAdsManager): no ad network here, so each call is
// logged, and the quit prompt's answer is to quit.
using System;
using UnityEngine;

public enum FloatAdPos { TOP_RIGHT }

public class CrossAdsManager
{
	public static CrossAdsManager Instance = new CrossAdsManager();

	public void ShowFloatAds(FloatAdPos position) { Debug.Log("Float ads at " + position); }

	public void ShowMoreAds(Action onClosed)
	{
		Debug.Log("More games ads");
		onClosed?.Invoke();
	}

	public void ShowQuitGame()
	{
		Debug.Log("Quit prompt");
		Application.Quit();
	}
}
