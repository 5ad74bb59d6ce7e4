using System;
using UnityEngine;

/// <summary>
/// Shows the game's screens and popups, each loaded from Resources when the scene has none.
/// </summary>
public static class Utils
{
	public static void ShowPopup (string message, Action<ButtonName> onButton)
	{
		MessagePopup popup = FindOrLoadResource<MessagePopup> ("MessagePopup");
		popup.content.text = message;
		popup.RegisterTweenForButtonFinish (onButton);
		popup.Show (null);
	}

	public static void ShowSaveme (Action<ButtonName> onButton)
	{
		SaveManager saveme = FindOrLoadResource<SaveManager> ("SaveManager");
		saveme.RegisterTweenForButtonFinish (onButton);
		saveme.Show (null);
	}

	public static void ShowLevelComplete (int star, int coin, int score, int lifeByCoin, int lifeByScore)
	{
		FindOrLoadResource<LevelComplete> ("LevelComplete").ShowStars (star, coin, score, lifeByCoin, lifeByScore);
	}

	/// <summary>
	/// The game over screen: its button restarts the level.
	/// </summary>
	public static void ShowGameOver ()
	{
		ShowPopup ("Game Over", (button) => GameManager.Instance.GameRestart ());
	}

	public static void ShowRate (Action onFinish)
	{
		RateManager rate = FindOrLoadResource<RateManager> ("RateManager")
			.ConfigRate (0, 3, "com.bridanex.adventure", "Do you enjoy the game? Please rate it!");
		rate.RegisterTweenForButtonFinish ((button) => onFinish ());
		rate.Show (null);
		// Show hides the dialog when its rules hold it back; then the game goes on at once.
		if (!rate.gameObject.activeSelf) {
			onFinish ();
		}
	}

	public static void ReloadCurrentScence ()
	{
		Application.LoadLevel (Application.loadedLevelName);
	}

	public static T FindOrLoadResource<T> (string name) where T : Component
	{
		T found = UnityEngine.Object.FindObjectOfType<T> ();
		if (found == null) {
			found = UnityEngine.Object.Instantiate (Resources.Load<GameObject> (name)).GetComponent<T> ();
		}
		return found;
	}
}
