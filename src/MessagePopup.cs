using UnityEngine;

/// <summary>
/// The message popup that Utils.ShowPopup shows.
/// </summary>
public class MessagePopup : BaseUIManager
{
	public UILabel content;

	public void OnYesClick ()
	{
		Hide (() => DispatchTweenForButtonFinishEvent (ButtonName.Yes));
	}

	public void OnNoClick ()
	{
		Hide (() => DispatchTweenForButtonFinishEvent (ButtonName.No));
	}
}
