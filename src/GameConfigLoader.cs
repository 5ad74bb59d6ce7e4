/*
 * Fetches a remote game config once per app run, stores its ad and friend-invite settings in
 * preferences, and hands the result to a caller-supplied callback. LoadConfig starts the
 * ELoadConfig coroutine. On its first run, that coroutine triggers DownloadConfig on the shared
 * instance. Static flags track whether a download has started and whether one is in progress.
 * LoadConfig also marks the first network-backed config of the day and may start a Facebook
 * auto-invite.
 */
using System.Collections;
using UnityEngine;
using System;

public class GameConfigLoader : MonoBehaviour
{
	private static bool init;
	private static bool isDownloading;
	private static Action<GameConfig> onFinishCallback;
	private static GameConfigLoader mInstance;
	/// <summary>
	/// Searches the scene on every access and creates a persistent object only if none is found.
	/// </summary>
	public static GameConfigLoader Instance
	{
		get
		{
			mInstance = FindObjectOfType<GameConfigLoader> ();
			if (mInstance == null) {
				GameObject go = new GameObject ("[GameConfigLoader]");
				DontDestroyOnLoad (go);
				mInstance = go.AddComponent<GameConfigLoader> ();
			}
			return mInstance;
		}
	}
	static IEnumerator ELoadConfig (Action<GameConfig> onConfigLoaded)
	{
		// Waits a single frame while a download runs, then continues.
		if (isDownloading) {
			yield return null;
		}
		// Each call replaces the stored callback, so an earlier caller is not notified if a later
		// call arrives before the download ends.
		onFinishCallback = onConfigLoaded;
		// Only the first call ever downloads, and init stays set after a failure.
		if (!init) {
			init = true;
			Instance.DownloadConfig (url);
		}
		yield return null;
	}
	void DownloadConfig (String configFileUrl)
	{
		isDownloading = true;
		StartCoroutine (BPNetworkUtils.DownloadTxt<GameConfig> (configFileUrl, 
		                                                        (GameConfig result) => {
			// Preferences are written before the callback runs, so the callback can read them.
			PrefManager.SetBool (PrefKey.AdmobBannerEnable, result.ABaE);
			PrefManager.SetBool (PrefKey.AdmobIntertialEnable, result.AInEn);
			PrefManager.SetString (PrefKey.AdmobIntertialId, result.AdmobIntertialId);
			PrefManager.SetString (PrefKey.AdmobBannerId, result.AdmobBannerId);
			PrefManager.SetInt (PrefKey.MaxInviteFriend, result.maInFr);
			PrefManager.SetInt (PrefKey.MaxFriendToShow, result.maFrToSh);
			PrefManager.SetInt (PrefKey.MaxAutoInviteFriend, result.maAuInFr);
			PrefManager.SetFloat (PrefKey.InviteCycleDayConfig, result.InCyDaCo);
			PrefManager.SetBool (PrefKey.InviteFriendByCustomDialog, result.InFrByCuDi);
			PrefManager.SetBool (PrefKey.AutoInviteFriendEnable, result.auInFrEn);
			PrefManager.SetBool (PrefKey.AutoGooglePlusEnable, result.AGoPE);
			if (onFinishCallback != null) {
				onFinishCallback (result);
			}
			isDownloading = false;
		}, 
		 (String error) => {
			isDownloading = false;
			BPDebug.LogMessage (error);
		}));
	}
	static string url = "https://config.example/adsconfig/com.example.adventure.json";
	public void LoadConfig (Action<GameConfig> onConfigLoaded)
	{
		StartCoroutine (ELoadConfig (onConfigLoaded));
		// The flag defaults to true and is cleared only while the network is available.
		if (PrefManager.GetBool (PrefKey.TodayFirstSetConfig, true)) {
			if (BPNetworkUtils.IsNetworkAvailable) {
				GameContext.Instance.timeConter = Time.realtimeSinceStartup;
				PrefManager.SetBool (PrefKey.TodayFirstSetConfig, false);
			}
		}
		// The date check runs only when logged in.
		if (FB.IsLoggedIn && MinDayUtilNexAutoInvitePassed (1)) {
			BPAutoFacebook.Instance.InviteFriend (
				new FacebookTaskFinishDelegate ((FacebookAction action, TaskState state, string message) => {
					GoogleAnalyticManager.Instance.ReportEvent (EventCategory.Facebook, 
					                                            string.Format ("InviteAtHomeFromStart{0}{1}", state.ToString (), message));
				}));
		}
	}
	bool MinDayUtilNexAutoInvitePassed (float cycleDay)
	{
		// For example, with cycleDay 1, this is true once 86,400,000 ms have passed since the
		// stored date, and it restamps that date.
		if (BPUtils.DateUtils.DateTimeToMillis (PrefManager.GetDate (PrefKey.LastAutoInviteFacebook))
				+ cycleDay * BPUtils.DateUtils.DayInMiliSeconds < BPUtils.DateUtils.CurrentTimeMilliseconds) {
			PrefManager.SetDate (PrefKey.LastAutoInviteFacebook, DateTime.UtcNow);
			return true;
		}
		return false;
	}
}
