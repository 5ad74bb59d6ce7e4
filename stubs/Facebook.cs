// Stand-in for the Facebook SDK and its wrappers (FB, BPFacebook, BPAutoFacebook): no sign-in
// service here. Every login, invite and post is answered with BPFacebook.answer (default Success).
using System.Collections;
using UnityEngine;

public enum FacebookAction { Login, InviteFriend, PostScreenShot }

public enum TaskState { Success, Cancel, Error }

public delegate void FacebookTaskFinishDelegate(FacebookAction action, TaskState state, string message);

public static class FB
{
	/// <summary>
	/// A plain field that Login sets here; the Facebook SDK's IsLoggedIn is a read-only property
	/// that the SDK keeps itself.
	/// </summary>
	public static bool IsLoggedIn;
}

public class BPFacebook
{
	public static BPFacebook Instance = new BPFacebook();
	public static TaskState answer = TaskState.Success;
	FacebookTaskFinishDelegate onLogin;

	public void RegisterLoginEvent(FacebookTaskFinishDelegate handler) { onLogin = handler; }

	public IEnumerator Login()
	{
		FB.IsLoggedIn |= answer == TaskState.Success;
		Answer(FacebookAction.Login, onLogin);
		yield break;
	}

	public void InviteFriend(FacebookTaskFinishDelegate handler) { Answer(FacebookAction.InviteFriend, handler); }

	public void PostScreenShot(string message, FacebookTaskFinishDelegate handler)
	{
		Debug.Log("Facebook post: " + message);
		Answer(FacebookAction.PostScreenShot, handler);
	}

	static void Answer(FacebookAction action, FacebookTaskFinishDelegate handler)
	{
		Debug.Log("Facebook " + action + ": " + answer);
		handler?.Invoke(action, answer, "");
	}
}

public class BPAutoFacebook
{
	public static BPAutoFacebook Instance = new BPAutoFacebook();

	public void InviteFriend(FacebookTaskFinishDelegate handler)
	{
		Debug.Log("Facebook automatic invite");
		BPFacebook.Instance.InviteFriend(handler);
	}
}
