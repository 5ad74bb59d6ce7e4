using System;
using UnityEngine;

/// <summary>
/// A screen or popup. Show and Hide call onFinish when done (either may be null); the player's
/// choice goes to the handler that RegisterTweenForButtonFinish keeps.
/// </summary>
public class BaseUIManager : MonoBehaviour
{
	private Action<ButtonName> onButtonFinish;

	public virtual void Show (Action onFinish)
	{
		gameObject.SetActive (true);
		if (onFinish != null) {
			onFinish ();
		}
	}

	public void Hide (Action onFinish)
	{
		gameObject.SetActive (false);
		if (onFinish != null) {
			onFinish ();
		}
	}

	public void RegisterTweenForButtonFinish (Action<ButtonName> handler)
	{
		onButtonFinish = handler;
	}

	public void DispatchTweenForButtonFinishEvent (ButtonName button)
	{
		if (onButtonFinish != null) {
			onButtonFinish (button);
		}
	}
}
