/*
 * Keeps one scene-persistent object that holds shared counters and config. On Awake it reads the
 * running Android activity, quits if the package name differs from the expected one, then logs a
 * hex hash of the app's signing signature.
 */
using UnityEngine;

public class GameContext : MonoBehaviour {

	private static GameContext mGameContext;

	public GameConfig gameConfig;

	public float timeConter = 0;

	/// <summary>
	/// Counts end-of-game ad showings: GameManager.ProcessEndgameAd resets it at 3 and increments
	/// it on every call.
	/// </summary>
	public int intertitalCount = 0;

	public static GameContext Instance {
		get {
			mGameContext = GameObject.FindObjectOfType<GameContext>();
			
			if (mGameContext == null) {
				GameObject go = new GameObject("[GameContext]");
				DontDestroyOnLoad(go);
				mGameContext = go.AddComponent<GameContext>();
			}
			return mGameContext;
		}
	}

	void Awake() {
		CheckSignaturePackage();
	}

	public void CheckSignaturePackage()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		string packageName = jo.Call<string>("getPackageName");
		if (packageName != "com.bridanex.adventure") {
			Application.Quit ();
		}
				
		int GET_SIGNATURES = 64;
		AndroidJavaObject packageManager = jo.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject> ("getPackageInfo", packageName, GET_SIGNATURES);
		AndroidJavaObject[] signatures = packageInfo.Get<AndroidJavaObject[]> ("signatures");

		string result = string.Empty;
		foreach (AndroidJavaObject signature in signatures) {
			// Each pass overwrites result, so only the last signature's hash is logged.
			result = signature.Call<int> ("hashCode").ToString ("X");
		}
		
		Debug.Log("SIGNATURE_HASHCODE: " + result);
	}
}
