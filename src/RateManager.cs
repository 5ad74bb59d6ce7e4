/*
 * Decides whether to show a rate-the-app prompt, using timing and choice flags kept in persisted
 * prefs. ConfigRate must run before Show. Only its first call takes effect, and it turns day
 * counts into milliseconds. Show displays the prompt only when the wait times have passed and no
 * rate click or "never" choice is stored; otherwise it hides and runs the callback. The button
 * handlers store the choice and report it through the base class's button-finish event, and
 * ResetPrefrence clears all prefs but keeps the rating and mute values.
 */
using System;
using UnityEngine;
using BPUtils;

public class RateManager : BaseUIManager
{
    public UILabel rateContent;
    private long minDayToPrompInMilisecond;
    private long minDayUntilNextPrompInMilisecond;
    private bool configed = false;
    private string packageName;
    public StarManager startManager;

    /// <summary>
    /// Later calls are ignored, so the first configuration wins. For example, minDayToPrompRate 2
    /// becomes 2 * DayInMiliSeconds.
    /// </summary>
    public RateManager ConfigRate(float minDayToPrompRate, float minDayUntilNextPromp, string packageName, string content)
    {
        if (!configed)
        {
            configed = true;
            if (!string.IsNullOrEmpty(content))
            {
                rateContent.text = content;
                
            }
            this.packageName = packageName;
            minDayToPrompInMilisecond = (long)(minDayToPrompRate * DateUtils.DayInMiliSeconds);
            minDayUntilNextPrompInMilisecond = (long) (minDayUntilNextPromp*DateUtils.DayInMiliSeconds);
        }
        
        return this;
    }

    public override void Show(Action callbackWhenFinish)
    {
        // Unconfigured, base.Show is never reached, so callbackWhenFinish is not called.
        if (!configed)
        {
            Debug.LogError("ConfigRate is not configed!");
            return ;
        }

        // When the prompt can't show, Hide still gets the callback, so the caller's flow goes on.
        if (IsCanShow)
        {
            base.Show(callbackWhenFinish);
        }
        else
        {
            Hide(callbackWhenFinish);
        }
    }

    /// <summary>
    /// Reading this changes state through TimePassed. It may stamp the first check date, clear the
    /// first-launch flag and update the last-show date.
    /// </summary>
    public bool IsCanShow
    {
        get
        {
            if (TimePassed && !IsRated && !IsNeverRate)
            {
                return true;
            }
            return false;
        }
    }

    public void OnRateClick()
    {
        SoundManager.Instance.playSfx("click");
        Hide(() =>
        {
            PrefManager.SetInt(PrefKey.RateClicked, 1);
            // Four stars or more open the store page. Fewer stars open a mail popup, and that
            // popup's finish is forwarded as RateNow.
            if (startManager.MaxStar >= 4)
            {
                Application.OpenURL("market://details?id=" + packageName);
                DispatchTweenForButtonFinishEvent(ButtonName.RateNow);
            }
            else
            {
                SendMailPopup popup = Utils.FindOrLoadResource<SendMailPopup>("SendMailPopup");
                popup.RegisterTweenForButtonFinish((name) =>
                {
                    DispatchTweenForButtonFinishEvent(ButtonName.RateNow);
                });
                popup.ShowPopup(startManager.MaxStar);
            }
        });
    }
    
    public void OnRemindLaterClick()
    {
        SoundManager.Instance.playSfx("click");
        // Storing now as the last show makes the next prompt wait minDayUntilNextPromp again.
        PrefManager.SetDate(PrefKey.RateLastShow,DateTime.UtcNow);
        Hide(() =>
        {
            DispatchTweenForButtonFinishEvent(ButtonName.RateLater);
        });
    }

    public void OnNoClick()
    {
        SoundManager.Instance.playSfx("click");
        PrefManager.SetInt(PrefKey.RateNeverShow,1);
        Hide(() =>
        {
            DispatchTweenForButtonFinishEvent(ButtonName.No);
        });
    }

    private bool IsNeverRate
    {
        get { return PrefManager.GetInt(PrefKey.RateNeverShow, 0)==1?true:false; }
    }

    private bool IsRated
    {
        get { return PrefManager.GetInt(PrefKey.RateClicked, 0) ==1?true:false; }
    }

    /// <summary>
    /// The first read stamps the first-check date and returns false unless the minimum is zero.
    /// Once minDayToPromp has passed since that stamp, the first true result uses up the
    /// first-launch flag, and later results need minDayUntilNextPromp since the last show. With 3
    /// days: a read on day 0 gives false and a read on day 3 gives true.
    /// </summary>
    private bool TimePassed
    {
        get
        {
            // IsFirtCheck is evaluated first, so it writes the stamp even when the minimum is
            // zero. With zero, MinDayPrompPassed then passes at once.
            if (IsFirtCheck && minDayToPrompInMilisecond != 0)
            {
                return false;
            }
            if (MinDayPrompPassed)
            {
                if (IsFirtLauch)
                {
                    PrefManager.SetInt(PrefKey.RateFistLaunch,0);
                    return true;
                }
                if (MinDayUtilNextPrompPassed)
                {
                    return true;
                }
            }
            return false;
        }
    }
     
    private bool IsFirtLauch
    {
        get { return PrefManager.GetInt(PrefKey.RateFistLaunch, 1)==1?true:false; }
    }

    private bool MinDayUtilNextPrompPassed
    {
        get
        {
            // A true result also stores now as the last show, so repeated reads return true at
            // most once per interval.
            if (DateUtils.DateTimeToMillis(PrefManager.GetDate(PrefKey.RateLastShow))+minDayUntilNextPrompInMilisecond < DateUtils.CurrentTimeMilliseconds)
            {
                PrefManager.SetDate(PrefKey.RateLastShow,DateTime.UtcNow);
                return true;
            }
            return false;
        }
    }

    private bool MinDayPrompPassed
    {
        get
        {
            // Reaching the boundary exactly counts as passed, since only a strictly later deadline
            // returns false.
            if (DateUtils.DateTimeToMillis(PrefManager.GetDate(PrefKey.RateFirstCheck)) + minDayToPrompInMilisecond > DateUtils.CurrentTimeMilliseconds)
            {
                return false;
            }
            return true;
        }
    }

    private bool IsFirtCheck
    {
        get
        {
            // The Jan1St1970 value means no stamp is stored yet. The stamp is written here, so
            // only the first such read returns true.
            if (PrefManager.GetDate(PrefKey.RateFirstCheck) == DateUtils.Jan1St1970)
            {
                PrefManager.SetDate(PrefKey.RateFirstCheck,DateTime.UtcNow);
                return true;
            }
            return false;
        }
    }

    public static DateTime FirtDayRateCheck
    {
        get { return PrefManager.GetDate(PrefKey.RateFirstCheck); }
    }

    public static int FirtRateLaunch
    {
        get { return PrefManager.GetInt(PrefKey.RateFistLaunch,1); }
    }

    public static DateTime DateLastShow
    {
        get { return PrefManager.GetDate(PrefKey.RateLastShow); }
    }

    /// <summary>
    /// PlayerPrefs.DeleteAll removes every key, so the values to keep are read first and written
    /// back after. Rating state and mute settings survive, and everything else is cleared.
    /// </summary>
    public static void ResetPrefrence()
    {
        DateTime firtDayRateCheck = FirtDayRateCheck;
        DateTime dateLastShow = DateLastShow;
        int firtRateLaunch = FirtRateLaunch;
        int neverShow = PrefManager.GetInt(PrefKey.RateNeverShow, 0);
        int clicked = PrefManager.GetInt(PrefKey.RateClicked,0);
        int muteSound = PlayerPrefs.GetInt("mute_sound", 0);
        int muteMusic = PlayerPrefs.GetInt("mute_music", 0);
        int muteAll = PlayerPrefs.GetInt("mute_all", 0);
        
        PlayerPrefs.DeleteAll();
 
        PrefManager.SetDate(PrefKey.RateFirstCheck,firtDayRateCheck);
        PrefManager.SetDate(PrefKey.RateLastShow, dateLastShow);
        PrefManager.SetInt(PrefKey.RateFistLaunch, firtRateLaunch);
        PrefManager.SetInt(PrefKey.RateNeverShow,neverShow);
        PrefManager.SetInt(PrefKey.RateClicked,clicked);
        PlayerPrefs.SetInt("mute_sound", muteSound);
        PlayerPrefs.SetInt("mute_music", muteMusic);
        PlayerPrefs.SetInt("mute_all", muteAll);
    }
}
