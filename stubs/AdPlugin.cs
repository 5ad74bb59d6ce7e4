// Stand-in for the ad plugin (MyAdPlugin): no ad network here. Each show answers with the next
// network of the rotation; VideoAdManager.answer (default USER_WATCH_SUCCESS; VIDEO_UNAVAILABLE
// also makes IsVideoAvalable false) and InterAdManager.answer (default true: shown) give the result.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyAdPlugin
{
	public enum AdNetwork { UNITYADS, ADCOLONY, ADMOB }

	public enum UserVideoAction { USER_WATCH_SUCCESS, VIDEO_SKIPPED, VIDEO_UNAVAILABLE, FAIL }

	public class AdRotation
	{
		public readonly List<AdNetwork> sequence = new List<AdNetwork>();
		int next;

		public void PushSequence(AdNetwork network) { sequence.Add(network); }

		protected AdNetwork Next(string what)
		{
			AdNetwork network = sequence.Count == 0 ? default(AdNetwork) : sequence[next++ % sequence.Count];
			Debug.Log(what + " " + network);
			return network;
		}
	}

	public class VideoAdManager : AdRotation
	{
		public static VideoAdManager Instance = new VideoAdManager();
		public static UserVideoAction answer = UserVideoAction.USER_WATCH_SUCCESS;

		public void PreloadNextVideo() { Debug.Log("Video ads preloaded: " + string.Join(",", sequence)); }
		public bool IsVideoAvalable() { return answer != UserVideoAction.VIDEO_UNAVAILABLE; }

		public void ShowVideo(Action<AdNetwork, UserVideoAction> callback, bool isRewardVideo)
		{
			AdNetwork network = Next("Video ad " + answer);
			callback?.Invoke(network, answer);
		}
	}

	public class InterAdManager : AdRotation
	{
		public static InterAdManager Instance = new InterAdManager();
		public static bool answer = true;

		public void PreloadNextInterAd() { Debug.Log("Interstitial ads preloaded: " + string.Join(",", sequence)); }

		public void ShowInterAd(Action<AdNetwork, bool> callback)
		{
			AdNetwork network = Next("Interstitial ad " + (answer ? "shown" : "failed"));
			callback?.Invoke(network, answer);
		}
	}
}
