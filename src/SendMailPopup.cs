using UnityEngine;

/// <summary>
/// Asks a player who rated below 4 stars for feedback by mail.
/// </summary>
public class SendMailPopup : BaseUIManager
{
	private int star;

	public void ShowPopup (int star)
	{
		this.star = star;
		Show (null);
	}

	public void OnSendClick ()
	{
		Application.OpenURL ("mailto:?subject=Feedback&body=My%20rating%3A%20" + star + "%20stars");
		Hide (() => DispatchTweenForButtonFinishEvent (ButtonName.Yes));
	}

	public void OnCancelClick ()
	{
		Hide (() => DispatchTweenForButtonFinishEvent (ButtonName.No));
	}
}
