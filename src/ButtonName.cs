/// <summary>
/// Names the button a popup hands to its registered finish handler.
/// </summary>
public enum ButtonName
{
	Yes,
	No,
	LoginFB,
	Invite,
	WatchVideo,
	RateNow,
	RateLater
}
