/*
 * Runs one level. Awake gathers the player, pipe mover and HUD from the scene and loads saved
 * life, coin and score into the HUD, and Start warms the object pool and starts the music. AddCoin
 * and AddScore accumulate totals, and GameWin turns them into stars and extra lives and saves
 * them. GameOver offers a save-me dialog whose Facebook and video paths first wipe progress, then
 * restore it and reload the scene on success. Every failure falls back to ShowGameOver, which
 * shows the end screen and an ad.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	
	static GameManager instance = null;
	bool isWin = false;
	int collectedScore = 0;
	int collectedCoin = 0;
	int maxMissionCoin;
	private Player player;
	private HudManager hudManager;
	private Transform playerTrans;
	private PipeMovement pipeMovement;

	/// <summary>
	/// Each access searches the scene. The fallback object is not marked to survive scene loads,
	/// unlike GameContext's.
	/// </summary>
	public static GameManager Instance {
		get {
			instance = GameObject.FindObjectOfType<GameManager>();
			
			if (instance == null) {
				instance = new GameObject ("GameManager").AddComponent<GameManager> ();
			}
			return instance;
		}	
	}

	void Awake ()
	{
		FadeEffect.FadeIn ();
		player = GameObject.FindObjectOfType<Player>();
		playerTrans = player.gameObject.transform;
		pipeMovement = GameObject.FindObjectOfType<PipeMovement> ();
		hudManager = GameObject.FindObjectOfType<HudManager>();
		// Player and HudManager are dereferenced directly, so both must exist in the scene before
		// Awake runs.
		hudManager.UpdateLife(PrefManager.CurrentLife());
		collectedCoin = PrefManager.CurrentCoin();
		hudManager.UpdateCoin(collectedCoin);
		collectedScore = PrefManager.CurrentScore();
		hudManager.UpdateScore(collectedScore);
		// The count of CoinSwing objects present at load; GameWin treats it as the level's total
		// collectible coins when rating stars.
		maxMissionCoin = GameObject.FindObjectsOfType<CoinSwing>().Length;
	}

	public Player Player
	{
		get { return player; }
	}

	public Transform PlayerTrans
	{
		get { return playerTrans; }
	}
	
	public bool IsWin {
		get { return isWin; }
	}

	public PipeMovement PlayerTween
	{
		get { return pipeMovement; }
	}

	// Use this for initialization
	void Start ()
	{
		Init ();
	}

	public void Init ()
	{		
		DG.Tweening.DOTween.Init (true, true, DG.Tweening.LogBehaviour.Verbose);

		// support for the intial peek
		Vector3 defaultSpawnPos = new Vector3(-50f, 0, 0f);

		// Spawning and then at once despawning one of each pooled prefab off-screen at x = -50
		// creates their pool instances before play needs them.
		CoinNumber coinNumber = PoolUtil.Spawn<CoinNumber>("CoinNumber", defaultSpawnPos);
		coinNumber.SpinUp(0);

		Bonus mushRoom = PoolUtil.Spawn<Bonus>("MushRoom", defaultSpawnPos);
		BlackBox coinBox = PoolUtil.Spawn<BlackBox>("CoinBox", defaultSpawnPos);
		FireBall fireball = PoolUtil.Spawn<FireBall>("FireBall", defaultSpawnPos);
		Bonus flower = PoolUtil.Spawn<Bonus>("FlowerBonus", defaultSpawnPos);
		BlackBox flowerBox = PoolUtil.Spawn<BlackBox>("FlowerBox", defaultSpawnPos);
		KoopaRoot walkingKoopa = PoolUtil.Spawn<KoopaRoot>("KoopaRoot", defaultSpawnPos);
		BrickBreaker brick = PoolUtil.Spawn<BrickBreaker>("BrickBreaker", defaultSpawnPos);
		Coin coinItem = PoolUtil.Spawn<Coin>("Coin", defaultSpawnPos);
		Bomb bomb = PoolUtil.Spawn<Bomb>("Bomb", defaultSpawnPos);
		KoopaNormal walkingNoAutoKoopa = PoolUtil.Spawn<KoopaNormal>("KoopaNoAutoMove", defaultSpawnPos);
		BlackBox mushRoomBox = PoolUtil.Spawn<BlackBox>("MushRoomBox", defaultSpawnPos);
		ShotItem shotItem = PoolUtil.Spawn<ShotItem>("ShotItem", defaultSpawnPos);
		Bonus star = PoolUtil.Spawn<Bonus>("StarBonus", defaultSpawnPos);
		BlackBox starBox = PoolUtil.Spawn<BlackBox>("StarBox", defaultSpawnPos);

		PoolUtil.Despawn(coinNumber.transform);
		PoolUtil.Despawn(mushRoom.transform);
		PoolUtil.Despawn(coinBox.transform);
		PoolUtil.Despawn(fireball.transform);
		PoolUtil.Despawn(flower.transform);
		PoolUtil.Despawn(flowerBox.transform);
		PoolUtil.Despawn(walkingKoopa.transform);
		PoolUtil.Despawn(brick.transform);
		PoolUtil.Despawn(coinItem.transform);
		PoolUtil.Despawn(bomb.transform);
		PoolUtil.Despawn(walkingNoAutoKoopa.transform);
		PoolUtil.Despawn(mushRoomBox.transform);
		PoolUtil.Despawn(shotItem.transform);
		PoolUtil.Despawn(star.transform);
		PoolUtil.Despawn(starBox.transform);

		SoundManager.Instance.playMusic ("music_main");
	}

	public void AddScore (int addition)
	{
		collectedScore += addition;		
		hudManager.UpdateScore (collectedScore);
	}

	public void AddCoin (int addition)
	{
		collectedCoin += addition;		
		hudManager.UpdateCoin (collectedCoin);
	}	
	
	public void GameWin ()
	{
		GoogleAnalyticManager.Instance.ReportEvent (string.Format("Level{0}", PrefManager.GetCurrentLevel()), "Passed");
		isWin = true;
		player.IsWin = true;
		// Level 10 counts as the last level: nothing is saved and the app quits once the popup is
		// closed.
		if (PrefManager.GetCurrentLevel () == 10) {			
			Utils.ShowPopup ("Excellent! You're best game player, I'm sure that :). New world is coming soon. Please wait. Thank you for playing game", (button) => {
				Application.Quit();
			});
		}else {
			int star = 1;
			// This uses integer math. With 20 mission coins, 80*20/100 = 16, so 17 or more coins
			// gives 3 stars; 70*20/100 = 14, so 15 or 16 gives 2, and fewer gives 1.
			if(collectedCoin > 80 * maxMissionCoin / 100) {
				star = 3;
			}else if(collectedCoin > 70 * maxMissionCoin / 100) {
				star = 2;
			}

			//Reward
			int coin100 = collectedCoin / 100;
			// Every full 100 coins becomes one life and only the remainder is saved, e.g. 250
			// coins adds 2 lives and saves 50.
			PrefManager.SaveCurrentCoin(collectedCoin - (coin100 * 100));

			// Likewise each 10000 points is a life: 23500 adds 2 lives and saves 3500. Both
			// bonuses go into a single life save.
			int score10000 = collectedScore / 10000;
			PrefManager.SaveCurrentLife(PrefManager.CurrentLife() + score10000 + coin100);
			PrefManager.SaveCurrentScore(collectedScore - score10000 * 10000);

			//Keep state
			PrefManager.SavePlayerState (player);
			
			Utils.ShowLevelComplete (star, collectedCoin, collectedScore, coin100, score10000);			
		}
	}

	public void CheckPointArchive(int checkPoint)
	{
		PrefManager.SaveCurrentCheckPoint (checkPoint);
	}

	public void GameOver ()
	{		
		GoogleAnalyticManager.Instance.ReportEvent(string.Format("Level{0}", PrefManager.GetCurrentLevel()), "GameOver");
		// A No answer, or a Yes with no network, resets to the checkpoint and shows game over. The
		// online-only choices are tried only when a network is available.
		Utils.ShowSaveme ((button) => {
			if (button == ButtonName.No) {
				HomeManager.ResetAllGameByCheckPoint();
				ShowGameOver();
			} else {
				if(!BPNetworkUtils.IsNetworkAvailable)
				{
					Utils.ShowPopup("Please turn on your Wifi first!", (name)=>{
						HomeManager.ResetAllGameByCheckPoint();
						ShowGameOver();
					});
				}else {
					if (button == ButtonName.LoginFB) {
						GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, string.Format("Level{0}LoginClick", PrefManager.GetCurrentLevel()));
						ProccessLoginFacebook();
					} else if (button == ButtonName.Invite) {
						GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, string.Format("Level{0}InviteClick", PrefManager.GetCurrentLevel()));
						ProccessInviteFacebook();
					} else if (button == ButtonName.WatchVideo) {
						GoogleAnalyticManager.Instance.ReportEvent(EventCategory.WatchVideo, string.Format("Level{0}WatchVideoClick", PrefManager.GetCurrentLevel()));
						ProccessWatchRewardVideo();
					}
				}				
			}			
		});
	}
	
	public void ShowGameOver ()
	{
		Utils.ShowGameOver ();
		ProcessEndgameAd ();
	}

	/// <summary>
	/// Sets saved progress to level 1 with zero coin and score before a rescue attempt, and keeps
	/// the real level under BeforeSaveCurrentLevel. On success the handlers restore that level, and
	/// they take coin and score from this object's fields.
	/// </summary>
	void RememberBeforDieState(){
		PrefManager.SetInt (PrefKey.BeforeSaveCurrentLevel, PrefManager.GetCurrentLevel ());
		PrefManager.ResetLife ();
		PrefManager.SaveCurrentCoin (0);
		PrefManager.SaveCurrentScore (0);
		PrefManager.SaveCurrentLevel (1);
	}

	public void ProccessLoginFacebook(){
		RememberBeforDieState ();
		// The handler is registered before the Login coroutine starts at the end of this method.
		// Success restores progress with 3 lives and reloads the scene. On failure the player may
		// retry, which wipes state and registers the handler again.
		BPFacebook.Instance.RegisterLoginEvent((action, state, message) => {			
			if(state == TaskState.Success)
			{
				PrefManager.SaveCurrentLife(3);
				PrefManager.SaveCurrentCoin(collectedCoin);
				PrefManager.SaveCurrentScore(collectedScore);
				PrefManager.SaveCurrentLevel(PrefManager.GetInt(PrefKey.BeforeSaveCurrentLevel, 1));
				Utils.ReloadCurrentScence ();
				GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, string.Format("Level{0}LoginSuccess", PrefManager.GetCurrentLevel()));
				
				BPAutoFacebook.Instance.InviteFriend((action1, state1, message1) =>{
					GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, string.Format("Level{0}InviteAfterLogin{1}{2}", PrefManager.GetCurrentLevel(), state1.ToString(), message1));
				});
				
			}
			else
			{
				Utils.ShowPopup("Login fail. Do you want to try again", (button) => {
					if(button == ButtonName.Yes)
					{
						ProccessLoginFacebook();
					}
					else
					{
						ShowGameOver ();
					}
					
				});
			}
		});
		StartCoroutine (BPFacebook.Instance.Login());
	}

	public void ProccessInviteFacebook()
	{
		RememberBeforDieState ();
		// Cancel and Error end the rescue with the game-over screen and an ad. Only an
		// InviteFriend action that reaches Success restores progress and reloads.
		BPFacebook.Instance.InviteFriend((action, state, message) =>{
			if(state == TaskState.Cancel || state == TaskState.Error)
			{
				Utils.ShowGameOver ();
				ProcessEndgameAd();
				return;
			}
			
			if(action == FacebookAction.InviteFriend)			
			{	
				if(state == TaskState.Success)
				{
					PrefManager.SaveCurrentLife(3);
					PrefManager.SaveCurrentCoin(collectedCoin);
					PrefManager.SaveCurrentScore(collectedScore);
					PrefManager.SaveCurrentLevel(PrefManager.GetInt(PrefKey.BeforeSaveCurrentLevel, 1));
					Utils.ReloadCurrentScence ();
					GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, string.Format("Level{0}InviteSuccess", PrefManager.GetCurrentLevel()));
				}
				else if(state == TaskState.Error)
				{
					Utils.ShowPopup("Error. Do you want to try again", (button) => {
						if(button == ButtonName.Yes)
						{
							ProccessInviteFacebook();
						}
						else
						{
							ShowGameOver ();
						}
						
					});
				}
				else
				{
					ShowGameOver ();
				}				
			}
		});
	}

	public void OnWatchVideoHandle(){

	}
	
	public void ProccessWatchRewardVideo() {
		RememberBeforDieState ();
		// Only USER_WATCH_SUCCESS restores progress with 3 lives. Unavailable or skipped videos
		// show a popup before game over, and any other result goes straight to ShowGameOver.
		MyAdPlugin.VideoAdManager.Instance.ShowVideo ((adNetwork, result) =>
		{
			if(result == MyAdPlugin.UserVideoAction.USER_WATCH_SUCCESS)
			{			
				PrefManager.SaveCurrentLife(3);
				PrefManager.SaveCurrentCoin(collectedCoin);
				PrefManager.SaveCurrentScore(collectedScore);
				PrefManager.SaveCurrentLevel(PrefManager.GetInt(PrefKey.BeforeSaveCurrentLevel, 1));
				Utils.ReloadCurrentScence();
				GoogleAnalyticManager.Instance.ReportEvent(EventCategory.WatchVideo, string.Format("Level{0}WatchVideoSuccess{1}", PrefManager.GetCurrentLevel(), adNetwork.ToString()));
			}
			else if (result == MyAdPlugin.UserVideoAction.VIDEO_UNAVAILABLE)
			{
				Utils.ShowPopup("Sorry, Video unavailable at the moment. Please try later!", (button) => {
					ShowGameOver ();
				});
			}
			else if(result == MyAdPlugin.UserVideoAction.VIDEO_SKIPPED)
			{
				Utils.ShowPopup("Sorry, Please don't skip video to complete saving player!", (button) => {
					ShowGameOver ();
				});
			}
			else 
			{
				ShowGameOver ();
			}			
		}, true);
	}

	public void GameRestart ()
	{
		isWin = false;
		// Invoke finds ReloadScene by its name string after 1.5 seconds, so renaming that method
		// breaks restart.
		Invoke ("ReloadScene", 1.5f);
	}

	void ProcessEndgameAd(){
		// At count 3 it resets the count and tries a video, using an interstitial if that fails;
		// otherwise it shows an interstitial and falls back to a video. From 0, calls 1–3 get
		// interstitials and call 4 a video. Reset plus increment then leaves the count at 1, so a
		// video follows every third call.
		if (GameContext.Instance.intertitalCount == 3) {
			GameContext.Instance.intertitalCount = 0;
			MyAdPlugin.VideoAdManager.Instance.ShowVideo ((adNetwork, result) => {
				if(result == MyAdPlugin.UserVideoAction.FAIL)
				{
					MyAdPlugin.InterAdManager.Instance.ShowInterAd (null);
				}								
				else GoogleAnalyticManager.Instance.ReportEvent(EventCategory.WatchVideo, string.Format("ShowVideoSuccess{0}", PrefManager.GetCurrentLevel()));
			}, false);
		} else {
			MyAdPlugin.InterAdManager.Instance.ShowInterAd ((adNetwork, sucess) => {
				if(!sucess)
				{
					MyAdPlugin.VideoAdManager.Instance.ShowVideo ((adNetwork2, result) => {
						if(result != MyAdPlugin.UserVideoAction.FAIL)
							GoogleAnalyticManager.Instance.ReportEvent(EventCategory.WatchVideo, string.Format("ShowVideoSuccess{0}", PrefManager.GetCurrentLevel()));
					}, false);
				}
			});
		}
		GameContext.Instance.intertitalCount ++;
	}

	/// <summary>
	/// Shows the end-game ad and resets starting state, then loads the scene named Level plus the
	/// saved level number, e.g. Level3.
	/// </summary>
	public void ReloadScene () {
		ProcessEndgameAd ();
		PrefManager.StartingState(false);
		Application.LoadLevel ("Level" + PrefManager.GetCurrentLevel());
	}
}
