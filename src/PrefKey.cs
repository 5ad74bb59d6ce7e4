/// <summary>
/// The names under which PrefManager keeps saved progress and settings.
/// </summary>
public enum PrefKey
{
	CurrentLevel,
	CurrentLife,
	CurrentCoin,
	CurrentScore,
	CurrentCheckPoint,
	PlayerState,
	BeforeSaveCurrentLevel,
	RateFirstCheck,
	RateLastShow,
	RateFistLaunch,
	RateNeverShow,
	RateClicked,
	TodayFirstSetConfig,
	LastAutoInviteFacebook,
	AdmobBannerEnable,
	AdmobIntertialEnable,
	AdmobIntertialId,
	AdmobBannerId,
	MaxInviteFriend,
	MaxFriendToShow,
	MaxAutoInviteFriend,
	InviteCycleDayConfig,
	InviteFriendByCustomDialog,
	AutoInviteFriendEnable,
	AutoGooglePlusEnable
}
