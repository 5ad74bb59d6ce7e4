/*
 * Offers ways to earn extra lives. Start shows the invite button when logged in to Facebook, the
 * login button otherwise, and the video button only when a video ad is available. Each click hides
 * the panel and then dispatches the matching button name for listeners to handle.
 */
using MyAdPlugin;
using UnityEngine;

public class SaveManager : BaseUIManager
{
    public UILabel content;

    public GameObject inviteBtn;

    public GameObject loginBtn;

    public GameObject watchVideoBtn;
    void Start()
    {
        content.text = "You will get more 3 life to continue this level";
        inviteBtn.SetActive(FB.IsLoggedIn);
        loginBtn.SetActive(!FB.IsLoggedIn);
        watchVideoBtn.SetActive(VideoAdManager.Instance.IsVideoAvalable());
    }

    public void OnLoginFbClick()
    {
        Hide(()=>DispatchTweenForButtonFinishEvent(ButtonName.LoginFB));
    }

    public void OnInviteFbClick()
    {
        Hide(()=>DispatchTweenForButtonFinishEvent(ButtonName.Invite));
    }

    public void OnWatchVideoClick()
    {
        Hide(()=>DispatchTweenForButtonFinishEvent(ButtonName.WatchVideo));
    }

    public void OnNoClick()
    {
        Hide(()=>DispatchTweenForButtonFinishEvent(ButtonName.No));
    }
}
