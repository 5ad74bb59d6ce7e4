/*
 * Drives the home screen menu: on start it syncs the music and sound toggle sprites with
 * SoundManager's mute flags, starts analytics, cross-promotion ads and push notifications, then
 * shows the screen and starts the main music once showing completes. Button handlers play a click
 * sound and then load a scene, open the store page, toggle audio, or run Facebook login and invite
 * flows. Those flows report their results through callbacks as popups and analytics events. Static
 * reset helpers rewrite the saved progress in PrefManager before a level is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using OneSignalPush.MiniJSON;

public class HomeManager : BaseUIManager {
	public UISprite toggleMusic;
	public UISprite toggleSound;
	
	void Start () {
		ApplicationChrome.statusBarState = ApplicationChrome.States.Hidden;
		toggleMusic.spriteName = SoundManager.IsMusicMute? "music_off": "music_on";
		toggleSound.spriteName = SoundManager.IsSoundMute? "sound_off": "sound_on";

		GoogleAnalyticManager.Instance.Init ();
		CrossAdsManager.Instance.ShowFloatAds(FloatAdPos.TOP_RIGHT);
		// The float ad is requested twice: once immediately and again when the loaded config is
		// passed to this callback.
		GameConfigLoader.Instance.LoadConfig(delegate(GameConfig config) {
			CrossAdsManager.Instance.ShowFloatAds(FloatAdPos.TOP_RIGHT);
		});
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER",  HandleNotification);
		OneSignal.EnableInAppAlertNotification(false);
		// The main music starts only from Show's completion callback, so it waits until the screen
		// has been shown.
		Show(delegate {
			SoundManager.Instance.playMusic("music_main");
		});
	}
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{
	}
	public void OnNewGameClick()
	{
		SoundManager.Instance.playSfx("click");
		
		// Progress is reset before the scene name is built, so GetCurrentLevel returns 1 and
		// "Level1" is loaded.
		ResetAllGame ();
		
		Application.LoadLevel ("Level" + PrefManager.GetCurrentLevel ());
	}
	public static void ResetAllGame()
	{
		//reset all game
		PrefManager.SaveCurrentLife (6);
		PrefManager.SaveCurrentLife (1);

		PrefManager.SaveCurrentCoin (0);
		PrefManager.SaveCurrentScore (0);
		
		PrefManager.SaveCurrentCheckPoint (1);
		PrefManager.SaveCurrentLevel (1);
		
		PrefManager.StartingState (true);
	}
	/// <summary>
	/// Restarts from the last checkpoint: coins and score go to zero and the checkpoint becomes the
	/// current level. Lives depend on the level read before that overwrite, so level 2 gives 6
	/// lives and level 5 gives 2.
	/// </summary>
	public static void ResetAllGameByCheckPoint()
	{
		if (PrefManager.GetCurrentLevel () < 3) {
			PrefManager.SaveCurrentLife (6);
		} else {
			PrefManager.SaveCurrentLife (2);
		}

		PrefManager.SaveCurrentCoin (0);
		PrefManager.SaveCurrentScore (0);

		int level = PrefManager.GetCurrentCheckPoint ();
		PrefManager.SaveCurrentLevel (level);
		
		PrefManager.StartingState (true);
	}
	/// <summary>
	/// Continue keeps the saved progress and goes through the loading scene rather than loading a
	/// level directly.
	/// </summary>
	public void OnContinueClick()
	{
		SoundManager.Instance.playSfx("click");
		Application.LoadLevel ("LoadingScene");
	}
	public void OnRateClick()
	{
		SoundManager.Instance.playSfx("click");
		Application.OpenURL ("market://details?id=com.bridanex.adventure");
	}
	public void InviteFriend()
	{
			
		// Cancel and Error show the failure popup. An invite action with Success shows thanks and
		// reports an event, other invite states show the failure popup, and other actions show
		// nothing.
		BPFacebook.Instance.InviteFriend (delegate (FacebookAction action, TaskState state, string message) {
				if (state == TaskState.Cancel || state == TaskState.Error)	{
					Utils.ShowPopup( "Share friend fail ", delegate (ButtonName button) {
						});
				} else{
					if (action == FacebookAction.InviteFriend) {
						if (state == TaskState.Success) {
								Utils.ShowPopup( "Share friend success. Thank you!",delegate (ButtonName button) {
									});
						GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, "HomeInviteSuccess ");

						} else if (state == TaskState.Error) {
							Utils.ShowPopup("Unknown Error", delegate (ButtonName button) {
											});
							} else {
							Utils.ShowPopup( "Share friend fail ",delegate (ButtonName button) {
						});
					}
				}
			}
		});
	}
	public void ShareScreenShot()
	{
		BPFacebook.Instance.PostScreenShot ("King of platform game (Old School game with new experience) Download for FREE https://play.google.com/store/apps/details?id=com.bridanex.adventure", delegate(FacebookAction action, TaskState state, string message) {
			if (state == TaskState.Success) {
				Utils.ShowPopup("Successfully. Thank you for sharing!", null);
				GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, "ShareFBHomeSuccess");
			}
		});
		// The click event is reported as soon as posting starts, without waiting for the callback;
		// the success event follows only on Success, and other states show nothing.
		GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, "ShareFBHomeClick");

	}
	public void OnFacebookClick() {
		SoundManager.Instance.playSfx("click");
		if (FB.IsLoggedIn) {
			InviteFriend();
		} else {
			// The login callback is registered before the login coroutine starts, so it is in
			// place when the result arrives. A successful login shows a popup and immediately
			// starts an invite through BPAutoFacebook, reporting its state and message.
			BPFacebook.Instance.RegisterLoginEvent(delegate(FacebookAction action, TaskState state, string message) {
				if (action == FacebookAction.Login) {
					GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, "HomeLogin" + state.ToString());
					if (state == TaskState.Success) {
						Utils.ShowPopup("You login facebook success", null);
						BPAutoFacebook.Instance.InviteFriend(delegate(FacebookAction action1, TaskState state1, string message1){
							GoogleAnalyticManager.Instance.ReportEvent (EventCategory.Facebook, string.Format ("InviteAtHomeAffterLogin{0}{1}", state1.ToString (), message1));
						});
					} else {
						Utils.ShowPopup("You login facebook fail. Please try again later", null);
					}
				}
			});
			StartCoroutine(BPFacebook.Instance.Login());
			GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, "HomeLoginClick");
		}
	}
	
	public void OnGooglePlusClick()
	{
		SoundManager.Instance.playSfx("click");
		GoogleAnalyticManager.Instance.ReportEvent (EventCategory.GooglePlus, "G+ClickAtHome");
	}
	
	public void OnTweeterClick()
	{
		SoundManager.Instance.playSfx("click");
		GoogleAnalyticManager.Instance.ReportEvent (EventCategory.Tweeter, "TweeterClickAtHome");
	}
	public void OnToogleSoundClick()
	{
		SoundManager.Instance.playSfx("click");
		SoundManager.ToggleSound ();
		// The icon is refreshed from the flag after toggling, so it matches the stored mute state.
		toggleSound.spriteName = SoundManager.IsSoundMute? "sound_off": "sound_on";
	}
	
	public void OnToogleMusicClick()
	{
		SoundManager.Instance.playSfx("click");
		SoundManager.ToggleMusic ();
		toggleMusic.spriteName = SoundManager.IsMusicMute? "music_off": "music_on";
	}
	
	public void OnMoreClick()
	{
		CrossAdsManager.Instance.ShowMoreAds(null);
	}
	void Update () {
		// On Android the back button arrives as Escape, and here it opens the ads manager's quit
		// prompt instead of exiting directly.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SoundManager.Instance.playSfx("click");
			CrossAdsManager.Instance.ShowQuitGame();
		}
	}
}
