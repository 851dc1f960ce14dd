/*
 * Runs a claim cooldown for a shop reward and keeps its state in PlayerPrefs under KeyTimer. An
 * empty value means claimable, "Standby" means just claimed, and any other value is the time of
 * day the cooldown began, with the day stored under "_date". Start either enables the button or
 * runs CheckTime, which waits for TimeManager.getTime and then calls updateTime to record a new
 * start (and count down from it), free the reward on a later day, or compute the remaining time. Update then drains the
 * progress fill, schedules a reminder and counts down the label until CheckTime runs again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class DailyReward : MonoBehaviour
{
    public Text timeLabel;
    public Button timerButton;
    public Image _progress;
    public Text CooldownTime;

    /// <summary>
    /// The cooldown length is joined as "h:m:s" for TimeSpan.Parse, so hours must stay below 24 and
    /// minutes and seconds below 60.
    /// </summary>
    public int hours;
    public int minutes;
    public int seconds;

    private float _value = 1f;

    public string KeyTimer;
    
    
    public int IdNotificationLocal;

    public string Title;
    public string Message;
    
    private bool _timerComplete;
    private bool _timerIsReady;

    private TimeSpan _startTime;
    private TimeSpan _cooldownLength;
    private TimeSpan _remainingTime;
    
    /// <summary>
    /// Set by updateTime; while it is set, Update schedules the reminder, and StartCountdownDaily
    /// clears it.
    /// </summary>
    private bool timerSet = false;

    /// <summary>
    /// Milliseconds left on the countdown label, decreased every frame.
    /// </summary>
    private double tcounter;
    private string Timeformat;
    private bool countIsReady = false;
    private TimeSpan CurrentTime;
    private TimeSpan EndTime;
    
    private void Start()
    {
        if (PlayerPrefs.GetString(KeyTimer) == string.Empty)
        {
            // First run!
            Singleton<GuiMenuController>.Instance.GetComponent<NotifficationController>().Setup();
            enableButton();
        }
        else
        {
            StartCoroutine(CheckTime());
        }
    }
    
    
    private void updateTime()
    {
        timerSet = true;


        // After a claim, the current time and date become the new cooldown start.
        if (PlayerPrefs.GetString(KeyTimer) == "Standby")
        {
            PlayerPrefs.SetString(KeyTimer, TimeManager.sharedInstance.getCurrentTimeNow());
            PlayerPrefs.SetInt("_date", TimeManager.sharedInstance.getCurrentDateNow());
            _configTimerSettings();
        }
        else if (PlayerPrefs.GetString(KeyTimer) != string.Empty && PlayerPrefs.GetString(KeyTimer) != "Standby")
        {
            int curDate = PlayerPrefs.GetInt("_date");
            int newDate = TimeManager.sharedInstance.getCurrentDateNow();

            // A later calendar day ends the cooldown whatever the time of day. The key KeyTimer +
            // 1 has the character 1 appended and is cleared before the notifications are set up
            // again.
            if (newDate > curDate)
            {
                PlayerPrefs.SetString(KeyTimer + 1, string.Empty);
                Singleton<GuiMenuController>.Instance.GetComponent<NotifficationController>().Setup();
                enableButton();
            }
            else if (newDate == curDate)
            {
                _configTimerSettings();
            }
        }
        else
        {
            _configTimerSettings();
        }
    }
    
    private void _configTimerSettings()
    {

        _startTime = TimeSpan.Parse(PlayerPrefs.GetString(KeyTimer));
        // The full cooldown length, not a time of day.
        _cooldownLength = TimeSpan.Parse(hours + ":" + minutes + ":" + seconds);
        
        EndTime = UltiGenerics.AddingTimeCooldown(_startTime.ToString(),hours+":"+minutes+":"+seconds);

        TimeSpan curTime = TimeSpan.Parse(TimeManager.sharedInstance.getCurrentTimeNow());
        CurrentTime = curTime;
        TimeSpan difference = curTime.Subtract(_startTime);
        
        // Example: a 4:00:00 cooldown that started at 10:00:00, checked at 11:30:00, gives a
        // difference of 1:30:00 and a remaining time of 2:30:00. At 14:00:00 or later the
        // difference reaches _cooldownLength and the reward unlocks.
        _remainingTime = _cooldownLength.Subtract(difference);
        
        setProgressWhereWeLeftOff();

        if (difference >= _cooldownLength)
        {
            _timerComplete = true;
            PlayerPrefs.SetString(KeyTimer + 1, string.Empty);
            Singleton<GuiMenuController>.Instance.GetComponent<NotifficationController>().Setup();
            enableButton();
        }
        else
        {
            _timerComplete = false;
            disableButton();
            _timerIsReady = true;
        }
    }
    
    private void setProgressWhereWeLeftOff()
    {
        if(!_progress.gameObject.activeSelf)
            _progress.gameObject.SetActive(true);
        
        float secondsToAdd = (1f / (float) _cooldownLength.TotalSeconds);
        float ratioLeft = 1f / (float) _remainingTime.TotalSeconds;

        // This equals remaining divided by the cooldown length, so 2:30:00 left of 4:00:00 gives a fill of 0.625.
        // Collected stays visible while the fill is above zero.
        _value = secondsToAdd / ratioLeft;
        
        _progress.fillAmount = _value;
        
        if (this._value <= 0f)
        {
            GetComponent<DailyDealController>().Collected.gameObject.SetActive(false);
        }
        else
        {
            if (!GetComponent<DailyDealController>().Collected.gameObject.activeSelf)
                GetComponent<DailyDealController>().Collected.gameObject.SetActive(true);
        }
    }


    private void enableButton()
    {
        timerButton.interactable = true;
        if (GetComponent<DailyDealController>().typeCard == DailyDealController.TypeCard.Daily)
        {
            // Daily deals draw a new free card each time the reward becomes claimable.
            GetComponent<CardFreeInShopController>().InitGenericCardFreeInShop();
        }
        
        GetComponent<DailyDealController>().Collected.gameObject.SetActive(false);

        if (timeLabel != null)
        {
            timeLabel.text = "CLAIM REWARD";
        }
        
        CooldownTime.text = "FREE";
    }

    private void disableButton()
    {
        timerButton.interactable = false;

        if (timeLabel != null)
        {
            timeLabel.text = "NOT READY";
        }
    }

    IEnumerator CheckTime()
    {
        disableButton();

        if (timeLabel != null)
        {
            timeLabel.text = ("Checking the time");
        }
        
        yield return StartCoroutine(TimeManager.sharedInstance.getTime());
        updateTime();
    }
    /// <summary>
    /// Uses up one shop badge count and hides the badge at zero or below, then saves the count. It
    /// marks both keys "Standby" and reruns CheckTime, so updateTime stores the new start time.
    /// </summary>
    public void rewardClicked()
    {
        StaticDatagame.CountNotiInShop--;
        if (StaticDatagame.CountNotiInShop <= 0)
        {
            Singleton<GuiMenuController>.Instance.Shop_Button.AmountNotification.transform.parent.gameObject
                .SetActive(false);
        }
        else
        {
            Singleton<GuiMenuController>.Instance.Shop_Button.AmountNotification.text =
                string.Empty + StaticDatagame.CountNotiInShop;
            Singleton<GuiMenuController>.Instance.Shop_Button.AmountNotification.transform.parent.gameObject
                .SetActive(true);
        }

        PlayerPrefs.SetInt(StaticDatagame.NotiInShop, StaticDatagame.CountNotiInShop);
        PlayerPrefs.SetString(KeyTimer + 1, "Standby");
        PlayerPrefs.SetString(KeyTimer, "Standby");
        StartCoroutine("CheckTime");


    }

    // Update is called once per frame
    private void Update()
    {
        if (this._timerIsReady)
        {
            if (!_timerComplete && PlayerPrefs.GetString(KeyTimer) != string.Empty)
            {
                // Each frame removes deltaTime divided by the cooldown seconds, so a fill of 0.625
                // on a 4-hour cooldown reaches zero after 9000 seconds. At that point the time is
                // checked again.
                _value -= Time.deltaTime * 1f / (float) _cooldownLength.TotalSeconds;
                _progress.fillAmount = this._value;
            
                if (this._value <= 0f && !_timerComplete)
                {
                    validateTime();
                    _timerComplete = true;
                }
            }

            if (timerSet)
            {
                
                // This runs only while timerSet is true, and StartCountdownDaily clears it on the
                // next frame. The reminder is cancelled and then rescheduled under the same id
                // with the milliseconds left.
                if (CurrentTime < EndTime)
                {
                    _remainingTime = EndTime.Subtract(CurrentTime);
                    tcounter = _remainingTime.TotalMilliseconds;
                    Singleton<GuiMenuController>.Instance.Shop.GetComponent<NotificationScheduleController>().CancleNotificationSchedule(IdNotificationLocal);
                    Singleton<GuiMenuController>.Instance.Shop.GetComponent<NotificationScheduleController>().NotificationSchedule(IdNotificationLocal, (long) tcounter, Title , Message );
                    countIsReady = true;
                }
            }
        }

        if (countIsReady)
        {
            StartCountdownDaily();
        }

    }

    void validateTime()
    {
        StartCoroutine("CheckTime");
    }

    void claimReward(int x)
    {
    }

    public void StartCountdownDaily()
    {
        timerSet = false;
        // Counts down by frame time in milliseconds. At zero the countdown stops and CheckTime
        // reads the clock again.
        tcounter -= Time.deltaTime * 1000;
        DisplayTime(GetRemainingTime(tcounter));
        if (tcounter <= 0)
        {
            countIsReady = false;

            validateTime();
        }
    }
    
    private void DisplayTime(string x)
    {
        if (CooldownTime != null)
        {
            CooldownTime.text = x;
        }
    }

    public string GetRemainingTime(double x)
    {
        // Days are dropped: 9,000,000 ms shows 02:30:00, while 90,000,000 ms (25 hours) shows
        // 01:00:00.
        TimeSpan times = TimeSpan.FromMilliseconds(x);
        Timeformat = string.Format("{0:D2}:{1:D2}:{2:D2}", times.Hours, times.Minutes, times.Seconds);
        return Timeformat;
    }
}
