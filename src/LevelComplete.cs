/*
 * Runs the level-complete screen. After the base show transition finishes, a coroutine reveals the
 * stars one at a time, then the coin and score labels and the current level number. The share,
 * continue and rate buttons all end by hiding the screen, saving the current level plus one, and
 * loading the scene named after that level. Start replaces the playing music with the completion
 * sound.
 */
using System.Collections;
using UnityEngine;

public class LevelComplete : BaseUIManager
{
    public UILabel scoreLabel;

    public UILabel coinReward;

    public UILabel level;
    
    public UITweener[] stars;

    public void ShowStars(int numberStar, int numberCoin, int score, int moreLifeByCoin, int moreLifeByScore)
    {
        Show(() => StartCoroutine(AnimateShow(numberStar, numberCoin, score, moreLifeByCoin, moreLifeByScore)));
    }

    /// <summary>
    /// With numberStar = 3, the stars appear at about 0, 0.6 and 1.2 seconds and the labels at 1.8
    /// seconds. numberStar must not exceed stars.Length, or indexing throws.
    /// </summary>
    private IEnumerator AnimateShow(int numberStar, int numberCoin, int score, int moreLifeByCoin, int moreLifeByScore)
    {
        for (int i = 0; i < numberStar; i++)
        {
            if (i != 0)
            {
                yield return new WaitForSeconds(.6f);
            }
            stars[i].gameObject.SetActive(true);
            stars[i].PlayForward();
            // Sound names count from 1, so the first star plays "star_1".
            SoundManager.Instance.playSfx("star_"+(i+1));
        }
        yield return new WaitForSeconds(.6f);
        coinReward.gameObject.SetActive(true);
        coinReward.text = numberCoin + " coins : "+moreLifeByCoin+" lifes";
        scoreLabel.gameObject.SetActive(true);
        scoreLabel.text = score + " score : "+moreLifeByScore+" lifes";
        level.text = "Level " + PrefManager.GetCurrentLevel();
    }

    public void ShowAdmob()
    {

    }

    public void OnFacebookClick()
    {
        SoundManager.Instance.playSfx("click");
        // For the screenshot action, the next level loads only after a successful post and a press
        // of the popup button, and a post that does not succeed leaves the screen up. For any
        // other action, the screen hides and the next level loads at once.
        BPFacebook.Instance.PostScreenShot("King of platform game (Old School game with new experience) Download for FREE https://play.google.com/store/apps/details?id=com.bridanex.adventure", (action, state, message) =>
        {
            if (action == FacebookAction.PostScreenShot)
            {
                
                if (state == TaskState.Success)
                {
                    GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Facebook, "ShareSuccessAt: " + PrefManager.GetCurrentLevel());
                    Utils.ShowPopup("Share facebook success", (button) =>
                    {
                        Hide(LoadNextLevel);
                    });
                }
            }
            else
            {
                Hide(LoadNextLevel);
            }
        });
    }

    public void OnContinousClick()
    {
        SoundManager.Instance.playSfx("click");
        Hide(() =>
        {
            // The rate prompt is skipped when offline or below level 3. At level 2 the next level
            // loads straight away.
            if (!BPNetworkUtils.IsNetworkAvailable || PrefManager.GetCurrentLevel() < 3)
            {
                LoadNextLevel();
            }
            else
            {
                Utils.ShowRate(LoadNextLevel);
            }
        });
    }

    void Start()
    {
        SoundManager.Instance.stopMusic();
        SoundManager.Instance.playSfx("music_level_complete");
    }

    public void OnRateClick()
    {
        SoundManager.Instance.playSfx("click");
        Hide(() =>
        {
            Application.OpenURL("market://details?id=com.bridanex.adventure");
            LoadNextLevel();
        });
    }

    /// <summary>
    /// The save must come first because the scene name is read back from prefs. From level 4 it
    /// saves 5 and loads "Level5".
    /// </summary>
    private void LoadNextLevel()
    {
        PrefManager.SaveCurrentLevel(PrefManager.GetCurrentLevel() + 1);
        Application.LoadLevel("Level" + PrefManager.GetCurrentLevel());
    }
}
