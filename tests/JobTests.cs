/*
 * Runs the game's jobs end to end: it loads scenes through Host, calls the same handlers that
 * buttons call, and checks saved progress, HUD and popup texts and the lines the game writes to
 * the console. The constructor resets every static switch the tests steer, including login, video
 * and interstitial answers, reachability, the quit flag and preferences, and points WWW_BASE at a
 * temp folder. Find, Popup, Hud and Progress read state back. Count, Saw and Ads search the
 * captured output. Many asserts depend on calls being made in the order shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MyAdPlugin;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, then the rules that they rest on. The engine's state is
// static, so all tests stand in this one class, which xunit runs one test at a time.
public class JobTests
{
	/// <summary>
	/// Receives all Console output once the constructor redirects it here. xunit builds a new
	/// instance for each test, so each test searches only its own output.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	static readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests");
	/// <summary>
	/// The config tests write or delete this file under the WWW_BASE folder to control what the
	/// loader stores.
	/// </summary>
	static readonly string config = dir + "/adsconfig/com.example.adventure.json";

	public JobTests()
	{
		Console.SetOut(log);
		Directory.CreateDirectory(dir + "/adsconfig");
		Environment.SetEnvironmentVariable("WWW_BASE", "file://" + dir);
		// The config is downloaded once a run; each test starts a run of its own.
		typeof(GameConfigLoader).GetField("init", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Host.buildScene = Scenes.Build;
		// Preferences are static, so clearing them keeps values saved by one test out of the next.
		PlayerPrefs.DeleteAll();
		FB.IsLoggedIn = Application.hasQuit = false;
		// Every test starts online with every login and ad answer succeeding. Tests that need a
		// failure change these switches afterwards, and tests that continue past it restore
		// reachability themselves.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		BPFacebook.answer = TaskState.Success;
		VideoAdManager.answer = UserVideoAction.USER_WATCH_SUCCESS;
		InterAdManager.answer = true;
	}

	static void Load(string scene)
	{
		Application.LoadLevel(scene);
		// Runs the host for 0.15 after the load so the scene's start-up work has happened before
		// any assert reads it.
		Host.Run(0.15f);
	}

	/// <summary>
	/// Last throws when no object of the type exists, so every use of Find also fails the test if
	/// nothing was shown.
	/// </summary>
	static T Find<T>() { return UnityEngine.Object.FindObjectsOfType<T>().Last(); }
	static bool Shown<T>() { return UnityEngine.Object.FindObjectsOfType<T>().Any(); }
	static string Popup { get { return Find<MessagePopup>().content.text; } }
	/// <summary>
	/// Splitting on the whole text gives one more piece than there are non-overlapping matches. For
	/// example, "Play a Play" split on "Play" gives three pieces, which counts as 2.
	/// </summary>
	int Count(string text) { return log.ToString().Split(text).Length - 1; }
	bool Saw(string text) { return log.ToString().Contains(text); }

	static int[] Progress()
	{
		// The order is level, life, coin, score, checkpoint, and every Progress assert relies on
		// that order.
		return new[] { PrefManager.GetCurrentLevel(), PrefManager.CurrentLife(), PrefManager.CurrentCoin(), PrefManager.CurrentScore(), PrefManager.GetCurrentCheckPoint() };
	}

	static string[] Hud()
	{
		HudManager hud = Find<HudManager>();
		// Gives the life, coin and score label texts, in that order.
		return new[] { hud.lifeLabel.text, hud.coinLabel.text, hud.scoreLabel.text };
	}

	[Fact]
	public void HomeOpens()
	{
		// Only sound is muted, so the test expects the sound toggle to follow the saved pref while
		// music stays on.
		PlayerPrefs.SetInt("mute_sound", 1);
		Load("Home");
		Assert.Equal("music_on", Find<HomeManager>().toggleMusic.spriteName);
		Assert.Equal("sound_off", Find<HomeManager>().toggleSound.spriteName);
		// Each line only has to appear somewhere in the output. Their order is not checked.
		foreach (string line in new[] { "Status bar Hidden", "Analytics started", "Float ads at TOP_RIGHT", "WWW file://", "Push notifications started", "Push in-app alerts off", "Play music_main (loop)" })
			Assert.Contains(line, log.ToString());
	}

	[Fact]
	public void NewGameResetsProgress()
	{
		Load("Home");
		PrefManager.SaveCurrentLevel(5);
		PrefManager.SaveCurrentCoin(40);
		// Player state is set to 2 so the test can see that a new game resets it to 0.
		PrefManager.SetInt(PrefKey.PlayerState, 2);
		Find<HomeManager>().OnNewGameClick();
		Host.Frame();
		Assert.Equal("Level1", Application.loadedLevelName);
		// Expects level 1, life 1, no coins, no score and checkpoint 1, even though level 5 and 40
		// coins were saved before.
		Assert.Equal(new[] { 1, 1, 0, 0, 1 }, Progress());
		Assert.Equal(0, Find<Player>().state);
		Assert.True(Saw("Play click"));
	}

	[Fact]
	public void ContinueQueuesAdsThenLoadsSavedLevel()
	{
		// New managers give empty sequences, so the asserts below see only what Continue queued.
		VideoAdManager.Instance = new VideoAdManager();
		InterAdManager.Instance = new InterAdManager();
		PrefManager.SaveCurrentLevel(4);
		Load("Home");
		Find<HomeManager>().OnContinueClick();
		// The scene is still LoadingScene at 4.9 and is Level4 after another 0.3, so the switch
		// falls between 4.9 and 5.2.
		Host.Run(4.9f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal(new[] { AdNetwork.UNITYADS, AdNetwork.UNITYADS, AdNetwork.UNITYADS, AdNetwork.ADCOLONY, AdNetwork.UNITYADS, AdNetwork.ADCOLONY, AdNetwork.UNITYADS }, VideoAdManager.Instance.sequence);
		Assert.Equal(Enumerable.Repeat(AdNetwork.ADMOB, 6), InterAdManager.Instance.sequence);
		Assert.True(Saw("Video ads preloaded") && Saw("Interstitial ads preloaded"));
		Host.Run(0.3f);
		Assert.Equal("Level4", Application.loadedLevelName);
	}

	[Fact]
	public void RateFromHomeOpensStore()
	{
		Load("Home");
		Find<HomeManager>().OnRateClick();
		// The newline makes the click sound line directly precede the store URL line.
		Assert.True(Saw("Play click\nOpenURL market://details?id=com.bridanex.adventure"));
	}

	[Fact]
	public void FacebookFromHomeLogsInThenInvites()
	{
		Load("Home");
		HomeManager home = Find<HomeManager>();
		// One handler covers three cases, chosen by FB.IsLoggedIn. An error keeps the player
		// logged out, a success logs in, and a click while logged in sends an invite, which fails
		// on Cancel.
		BPFacebook.answer = TaskState.Error;
		home.OnFacebookClick();
		Assert.Equal("You login facebook fail. Please try again later", Popup);
		BPFacebook.answer = TaskState.Success;
		home.OnFacebookClick();
		Assert.Equal("You login facebook success", Popup);
		Assert.True(FB.IsLoggedIn && Saw("HomeLoginSuccess") && Saw("InviteAtHomeAffterLoginSuccess"));
		home.OnFacebookClick();
		Assert.Equal("Share friend success. Thank you!", Popup);
		BPFacebook.answer = TaskState.Cancel;
		home.OnFacebookClick();
		Assert.Equal("Share friend fail ", Popup);
	}

	[Fact]
	public void ShareFromHomePostsScreenshot()
	{
		Load("Home");
		Find<HomeManager>().ShareScreenShot();
		Assert.Equal("Successfully. Thank you for sharing!", Popup);
		Assert.True(Saw("Facebook PostScreenShot: Success") && Saw("ShareFBHomeClick"));
	}

	[Fact]
	public void GooglePlusAndTwitterAreReported()
	{
		Load("Home");
		Find<HomeManager>().OnGooglePlusClick();
		Find<HomeManager>().OnTweeterClick();
		Assert.True(Saw("Play click\nAnalytics GooglePlus: G+ClickAtHome") && Saw("Play click\nAnalytics Tweeter: TweeterClickAtHome"));
	}

	[Fact]
	public void SoundAndMusicToggle()
	{
		Load("Home");
		HomeManager home = Find<HomeManager>();
		home.OnToogleMusicClick();
		Assert.Equal("music_off", home.toggleMusic.spriteName);
		Assert.True(SoundManager.IsMusicMute && Saw("Stop music_main"));
		home.OnToogleMusicClick();
		Assert.Equal("music_on", home.toggleMusic.spriteName);
		// Two plays are expected: one when Home loads and one when the music is unmuted.
		Assert.Equal(2, Count("Play music_main"));
		home.OnToogleSoundClick();
		Assert.Equal("sound_off", home.toggleSound.spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("mute_sound"));
	}

	[Fact]
	public void MoreGamesShowsCrossAds()
	{
		Load("Home");
		Find<HomeManager>().OnMoreClick();
		Assert.True(Saw("More games ads"));
	}

	[Fact]
	public void BackKeyQuits()
	{
		Load("Home");
		Host.Press(KeyCode.Escape);
		Assert.True(Saw("Play click\nQuit prompt") && Application.hasQuit);
	}

	[Fact]
	public void LevelStartShowsSavedProgressAndReadiesPools()
	{
		PrefManager.SaveCurrentLife(4);
		PrefManager.SaveCurrentCoin(7);
		PrefManager.SaveCurrentScore(300);
		Load("Level2");
		Assert.Equal(new[] { "4", "7", "300" }, Hud());
		Assert.True(Find<FadeEffect>().played && Saw("Play music_main"));
		foreach (string pooled in new[] { "CoinNumber", "MushRoom", "CoinBox", "FireBall", "FlowerBonus", "FlowerBox", "KoopaRoot", "BrickBreaker", "Coin", "Bomb", "KoopaNoAutoMove", "MushRoomBox", "ShotItem", "StarBonus", "StarBox" })
			Assert.Single(Host.objects, g => g.name == pooled && !g.activeSelf && g.transform.position.x == -50);
	}

	[Fact]
	public void ScoreAndCoinsShowOnHud()
	{
		Load("Level1");
		Find<GameManager>().AddCoin(5);
		Find<GameManager>().AddScore(200);
		// With cleared prefs the HUD shows life 6. The added coins and score appear only on the
		// HUD, so the next line checks that neither was saved.
		Assert.Equal(new[] { "6", "5", "200" }, Hud());
		Assert.Equal(0, PrefManager.CurrentCoin() + PrefManager.CurrentScore());
	}

	[Fact]
	public void GameWinConvertsCoinsAndScoreToLives()
	{
		PrefManager.SaveCurrentLevel(2);
		PrefManager.SaveCurrentLife(3);
		PrefManager.SaveCurrentCoin(50);
		Load("Level2");
		Find<Player>().state = 2;
		Find<GameManager>().AddCoin(180);
		Find<GameManager>().AddScore(25000);
		Find<GameManager>().GameWin();
		// Expects 230 coins to give 2 lives with 30 left, and 25000 score to give 2 lives with
		// 5000 left, so lives go from 3 to 7.
		Assert.Equal(new[] { 2, 7, 30, 5000 }, Progress().Take(4));
		Assert.Equal(2, PrefManager.GetInt(PrefKey.PlayerState, 0));
		Host.Run(2);
		// 50 saved coins plus 180 added makes the 230 shown in the reward text.
		Assert.Equal("230 coins : 2 lifes", Find<LevelComplete>().coinReward.text);

		// On Level10 a win opens a popup instead of the next level, and answering No quits.
		PrefManager.SaveCurrentLevel(10);
		Load("Level10");
		Find<GameManager>().GameWin();
		Assert.StartsWith("Excellent!", Popup);
		Find<MessagePopup>().OnNoClick();
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void StarsCountCoinsAgainstTheLevelsCoins()
	{
		// Prefs are cleared on each pass so coins saved by an earlier pass don't count. On Level1,
		// 17 coins earn 3 stars, 16 earn 2 and 14 earn 1.
		foreach (var (coins, stars) in new[] { (17, 3), (16, 2), (14, 1) }) {
			PlayerPrefs.DeleteAll();
			Load("Level1");
			Find<GameManager>().AddCoin(coins);
			Find<GameManager>().GameWin();
			Host.Run(2);
			Assert.Equal(stars, Find<LevelComplete>().stars.Count(s => s.played));
		}
	}

	[Fact]
	public void CheckPointIsSaved()
	{
		Load("Level1");
		Find<GameManager>().CheckPointArchive(3);
		Assert.Equal(3, PrefManager.GetCurrentCheckPoint());
	}

	[Fact]
	public void AdsConfigIsStored()
	{
		// The short keys are stored under the longer pref names asserted below.
		File.WriteAllText(config, "{\"ABaE\":true,\"AdmobIntertialId\":\"inter-1\",\"maInFr\":30,\"InCyDaCo\":1.5,\"AGoPE\":true}");
		Load("Home");
		Assert.True(PrefManager.GetBool(PrefKey.AdmobBannerEnable, false) && PrefManager.GetBool(PrefKey.AutoGooglePlusEnable, false));
		Assert.Equal("inter-1", PlayerPrefs.GetString("AdmobIntertialId"));
		Assert.Equal(30, PrefManager.GetInt(PrefKey.MaxInviteFriend, 0));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("InviteCycleDayConfig"));
		// Float ads are placed twice: once at start-up and again after the config is applied.
		Assert.Equal(2, Count("Float ads at"));
	}

	[Fact]
	public void AdsConfigIsDownloadedOnceARunAndInvitesOnceADay()
	{
		File.Delete(config);
		Load("Home");
		Assert.True(Saw("Could not find file"));
		File.WriteAllText(config, "{\"maInFr\":30}");
		FB.IsLoggedIn = true;
		// Two more loads in the same run must not fetch again. The MaxInviteFriend value stays at
		// the -1 default below even though the file now sets 30.
		GameConfigLoader.Instance.LoadConfig(null);
		GameConfigLoader.Instance.LoadConfig(null);
		Host.Run(0.1f);
		Assert.Equal(-1, PrefManager.GetInt(PrefKey.MaxInviteFriend, -1));
		Assert.Equal(1, Count("WWW "));
		Assert.Equal(1, Count("Facebook automatic invite"));
		// Moving the last invite 1.1 days back lets the next load invite again without a second
		// fetch.
		PrefManager.SetDate(PrefKey.LastAutoInviteFacebook, DateTime.UtcNow.AddDays(-1.1));
		GameConfigLoader.Instance.LoadConfig(null);
		Assert.Equal(2, Count("Facebook automatic invite"));
	}

	SaveManager GameOverAt(int level)
	{
		PrefManager.SaveCurrentLevel(level);
		Load("Level" + level);
		// The 9 coins show which choices keep coins and which discard them.
		Find<GameManager>().AddCoin(9);
		Find<GameManager>().GameOver();
		Host.Frame();
		return Find<SaveManager>();
	}

	[Fact]
	public void SavemeNoGoesBackToCheckpoint()
	{
		// Expects the save-me text to promise 3 lives, the login and video buttons to be shown,
		// and the invite button to be hidden.
		SaveManager saveme = GameOverAt(2);
		Assert.Equal("You will get more 3 life to continue this level", saveme.content.text);
		Assert.True(saveme.loginBtn.activeSelf && !saveme.inviteBtn.activeSelf && saveme.watchVideoBtn.activeSelf);
		saveme.OnNoClick();
		// Choosing No sends the player to level 1 with life 6 and clears coins, score and
		// checkpoint.
		Assert.Equal(new[] { 1, 6, 0, 0, 1 }, Progress());
		Assert.Equal("Game Over", Popup);
	}

	[Fact]
	public void SavemeChoices()
	{
		PrefManager.SaveCurrentCheckPoint(3);
		GameOverAt(4).OnWatchVideoClick();
		Host.Frame();
		// A watched video gives 3 lives and keeps the 9 coins and checkpoint 3. The level is then
		// loaded a second time.
		Assert.Equal(new[] { 4, 3, 9, 0, 3 }, Progress());
		Assert.Equal(2, Count("LoadLevel Level4"));

		Application.internetReachability = NetworkReachability.NotReachable;
		GameOverAt(4).OnWatchVideoClick();
		Assert.Equal("Please turn on your Wifi first!", Popup);
		Find<MessagePopup>().OnYesClick();
		// Accepting the offline popup ends the game, leaving level 3 with life 2 and checkpoint 3
		// kept.
		Assert.Equal(new[] { 3, 2, 0, 0, 3 }, Progress());
		Assert.Equal("Game Over", Popup);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		BPFacebook.answer = TaskState.Error;
		GameOverAt(4).OnLoginFbClick();
		Assert.Equal("Login fail. Do you want to try again", Popup);
		BPFacebook.answer = TaskState.Success;
		Find<MessagePopup>().OnYesClick();
		// Retrying after a failed login grants 3 lives and keeps the 9 coins.
		Assert.Equal(new[] { 3, 9 }, Progress().Skip(1).Take(2));

		BPFacebook.answer = TaskState.Cancel;
		GameOverAt(4).OnInviteFbClick();
		Assert.Equal(new[] { 1, 6, 0, 0, 3 }, Progress());
		Assert.Equal("Game Over", Popup);

		VideoAdManager.answer = UserVideoAction.VIDEO_SKIPPED;
		GameOverAt(4).OnWatchVideoClick();
		Assert.Equal("Sorry, Please don't skip video to complete saving player!", Popup);
		Find<MessagePopup>().OnYesClick();
		Assert.Equal("Game Over", Popup);

		VideoAdManager.answer = UserVideoAction.VIDEO_UNAVAILABLE;
		SaveManager saveme = GameOverAt(4);
		// With no video available the button is hidden, yet its handler still reports the problem.
		Assert.False(saveme.watchVideoBtn.activeSelf);
		saveme.OnWatchVideoClick();
		Assert.Equal("Sorry, Video unavailable at the moment. Please try later!", Popup);
	}

	string Ads()
	{
		return string.Concat(log.ToString().Split('\n').Where(l => l.StartsWith("Video ad ") || l.StartsWith("Interstitial ad ")).Select(l => l[0]));
	}

	[Fact]
	public void GameOverScreenRestartsLevel()
	{
		PrefManager.SaveCurrentLevel(3);
		Load("Level3");
		Find<GameManager>().ShowGameOver();
		Assert.Equal("Game Over", Popup);
		Find<MessagePopup>().OnYesClick();
		Host.Run(1.4f);
		// After 1.4 only the first load is logged. The restart lands before another 0.2 has
		// passed, and two ads are shown in total.
		Assert.Equal(1, Count("LoadLevel Level3"));
		Host.Run(0.2f);
		Assert.Equal(2, Count("LoadLevel Level3"));
		Assert.Equal(2, Ads().Length);
	}

	[Fact]
	public void EndGameAdsRotate()
	{
		Load("Level1");
		// Resetting the counter starts the rotation from a known point. Seven game overs then give
		// the pattern IIIVIIV.
		GameContext.Instance.intertitalCount = 0;
		for (int i = 0; i < 7; i++) Find<GameManager>().ShowGameOver();
		Assert.Equal("IIIVIIV", Ads());
		InterAdManager.answer = false;
		VideoAdManager.answer = UserVideoAction.FAIL;
		for (int i = 0; i < 3; i++) Find<GameManager>().ShowGameOver();
		// When both ad kinds fail, each failed ad is followed by the other kind.
		Assert.Equal("IIIVIIV" + "IV" + "IV" + "VI", Ads());
	}

	LevelComplete CompleteAt(int level)
	{
		PrefManager.SaveCurrentLevel(level);
		Load("Level" + level);
		// The arguments give 120 coins and 300 score, which the labels later show as 1 life and 0
		// lives.
		Utils.ShowLevelComplete(2, 120, 300, 1, 0);
		return Find<LevelComplete>();
	}

	[Fact]
	public void LevelCompleteShowsStarsThenNextLevel()
	{
		LevelComplete done = CompleteAt(2);
		Assert.Equal(1, done.stars.Count(s => s.played));
		// One star shows at once and a second after 0.65. A third never plays with these
		// arguments.
		Host.Run(0.65f);
		Assert.Equal(2, done.stars.Count(s => s.played));
		Assert.True(Saw("Play star_1") && Saw("Play star_2") && !Saw("Play star_3"));
		Host.Run(0.65f);
		Assert.Equal(new[] { "120 coins : 1 lifes", "300 score : 0 lifes", "Level 2" }, new[] { done.coinReward.text, done.scoreLabel.text, done.level.text });
		done.OnContinousClick();
		Host.Frame();
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void LevelCompleteButtons()
	{
		CompleteAt(3).OnContinousClick();
		// Continuing from level 3 while online opens the rate dialog instead of loading Level4.
		// Offline, it goes straight to Level4.
		Assert.True(Shown<RateManager>());

		Application.internetReachability = NetworkReachability.NotReachable;
		CompleteAt(3).OnContinousClick();
		Host.Frame();
		Assert.Equal("Level4", Application.loadedLevelName);

		CompleteAt(3).OnRateClick();
		Host.Frame();
		Assert.True(Saw("OpenURL market://") && Application.loadedLevelName == "Level4");

		CompleteAt(3).OnFacebookClick();
		Assert.Equal("Share facebook success", Popup);
		Find<MessagePopup>().OnYesClick();
		Host.Frame();
		Assert.Equal("Level4", Application.loadedLevelName);
	}

	[Fact]
	public void RateDialogRatesOnTheStore()
	{
		Load("Level3");
		bool goneOn = false;
		// The continuation runs only once the dialog closes, here after the store is opened.
		Utils.ShowRate(() => goneOn = true);
		Assert.True(Shown<RateManager>() && !goneOn);
		Find<RateManager>().OnRateClick();
		Assert.True(Saw("OpenURL market://details?id=com.bridanex.adventure") && goneOn);
	}

	[Fact]
	public void RateDialogRules()
	{
		Load("Level3");
		int goneOn = 0;
		Utils.ShowRate(() => goneOn++);
		Find<RateManager>().OnRemindLaterClick();
		Utils.ShowRate(() => goneOn++);
		// After Remind later, a second request within the waiting time shows nothing but still
		// runs the continuation, so goneOn is 2.
		Assert.False(Shown<RateManager>());
		Assert.Equal(2, goneOn);

		PrefManager.SetDate(PrefKey.RateLastShow, DateTime.UtcNow.AddDays(-4));
		Utils.ShowRate(() => goneOn++);
		// A 3-star rating leads to the mail form instead of the store.
		Find<RateManager>().startManager.OnStarClick(3);
		Find<RateManager>().OnRateClick();
		Find<SendMailPopup>().OnSendClick();
		Assert.True(Saw("OpenURL mailto:") && !Saw("OpenURL market://"));
		Assert.Equal(3, goneOn);
		PrefManager.SetDate(PrefKey.RateLastShow, DateTime.UtcNow.AddDays(-4));
		Utils.ShowRate(() => goneOn++);
		Assert.Equal(4, goneOn);

		PlayerPrefs.SetInt("mute_music", 1);
		PrefManager.SaveCurrentLevel(5);
		RateManager.ResetPrefrence();
		// Resetting keeps RateClicked set and leaves the music pref and saved level as they were.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { PrefManager.GetInt(PrefKey.RateClicked, 0), PlayerPrefs.GetInt("mute_music"), PrefManager.GetCurrentLevel() });

		PlayerPrefs.DeleteAll();
		Utils.ShowRate(() => goneOn++);
		RateManager rate = Find<RateManager>();
		rate.OnNoClick();
		PrefManager.SetDate(PrefKey.RateLastShow, DateTime.UtcNow.AddDays(-4));
		Utils.ShowRate(() => goneOn++);
		// After No the dialog never comes back, even 4 days later, and calling Show directly
		// finishes at once.
		Assert.False(Shown<RateManager>());
		bool finished = false;
		rate.Show(() => finished = true);
		Assert.True(finished);
	}

	[Fact]
	public void PackageCheckStaysInForceAndContextKeepsCounter()
	{
		Load("Level1");
		// Expects the package check to throw PlatformNotSupportedException, then checks that the
		// ad counter survives a scene load.
		Assert.Throws<PlatformNotSupportedException>(() => GameContext.Instance.CheckSignaturePackage());
		GameContext.Instance.intertitalCount = 5;
		Load("Level2");
		Assert.Equal(5, GameContext.Instance.intertitalCount);
	}

	[Fact]
	public void FriendRowShowsNameAndAvatar()
	{
		// The avatar texture must end up holding exactly these three bytes.
		File.WriteAllBytes(dir + "/avatar.png", new byte[] { 1, 2, 3 });
		Load("Home");
		FBUserItem row = GameObject.Instantiate(Resources.Load<GameObject>("FBUserItem")).GetComponent<FBUserItem>();
		Host.Frame();
		row.SetAdapter("42", "Ann", "https://graph.example/avatar.png", 0);
		Host.Frame();
		Assert.Equal("Ann", row.userName.text);
		Assert.False(row.checkToggle.value);
		Assert.Equal(3, ((Texture2D)row.userAvartar.mainTexture).bytes.Length);
		// ForceSellect sets the toggle that SetAdapter left unchecked.
		row.ForceSellect(true);
		Assert.True(row.checkToggle.value);
	}
}
