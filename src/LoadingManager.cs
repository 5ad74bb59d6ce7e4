/*
 * Queues the order of ad networks for the video and interstitial ad managers, starts preloading
 * one ad from each, then switches to the current level's scene after five seconds.
 */
using MyAdPlugin;
using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    #region MonoBehaviour Callbacks --------------------------------------------
    private void Start()
    {
        // Invoke finds the method by its string name, so renaming LoadGameScene silently stops the
        // delayed scene load.
        Invoke("LoadGameScene", 5);

        VideoAdManager.Instance.PushSequence(AdNetwork.UNITYADS);
        VideoAdManager.Instance.PushSequence(AdNetwork.UNITYADS);
        VideoAdManager.Instance.PushSequence(AdNetwork.UNITYADS);
        VideoAdManager.Instance.PushSequence(AdNetwork.ADCOLONY);
        VideoAdManager.Instance.PushSequence(AdNetwork.UNITYADS);
        VideoAdManager.Instance.PushSequence(AdNetwork.ADCOLONY);
        VideoAdManager.Instance.PushSequence(AdNetwork.UNITYADS);
        VideoAdManager.Instance.PreloadNextVideo();

        InterAdManager.Instance.PushSequence(AdNetwork.ADMOB);
        InterAdManager.Instance.PushSequence(AdNetwork.ADMOB);
        InterAdManager.Instance.PushSequence(AdNetwork.ADMOB);
        InterAdManager.Instance.PushSequence(AdNetwork.ADMOB);
        InterAdManager.Instance.PushSequence(AdNetwork.ADMOB);
        InterAdManager.Instance.PushSequence(AdNetwork.ADMOB);
        InterAdManager.Instance.PreloadNextInterAd();
    }
    #endregion


    #region Public Methods -----------------------------------------------------
    public void LoadGameScene()
    {
        // For example, a stored current level of 3 loads the scene named "Level3".
        Application.LoadLevel("Level" + PrefManager.GetCurrentLevel());
    }
    #endregion
}
