/*
 * Runs a countdown gift whose target time is stored in PlayerPrefs through TimeMobie. Each display
 * call compares the clock with that target and either shows an hh:mm:ss countdown with the gift
 * disabled, or enables the gift once the time is reached. NextTimeTarget and DegreaseTimeWait
 * rewrite the stored target. If today's date is earlier than the stored target date, a flag is
 * saved, a popup is shown and the object is deactivated. The static wrappers forward to the single
 * instance set in Awake.
 */
using UnityEngine;
using System;

public partial class Gift : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only. While it is null, the static wrappers do nothing or return
    /// null.
    /// </summary>
    public static Gift instance;
    [SerializeField] bool isTest = false;
    [SerializeField] GameObject objNote;
    [SerializeField] TextMesh tex_Time;
    [SerializeField] Color colorWait;
    [SerializeField] GameObject objPobupHack;
    /// <summary>
    /// Hours added to the current hour by NextTimeTarget when it is called without an argument.
    /// </summary>
    [SerializeField] int hourTarget = 8;
    /// <summary>
    /// Hours removed from the remaining wait by DegreaseTimeWait when it is called without an
    /// argument.
    /// </summary>
    [SerializeField] int hourDegreaseVideo = 2;

    /// <summary>
    /// Key suffixes passed to TimeMobie. The target persists across sessions, while the remain
    /// entry is rewritten on every computation.
    /// </summary>
    readonly string str_idTimeTarget = "timeTarget123432";
    readonly string str_idTimeRemain = "timeRemain123332";

    public static void DisplayTextTimeRemainStatic()
    {
        if (instance != null)
        {
            instance.DisplayTexTimeRemain();
        }
    }

    public static void DegreeTimeWaitStatic(int _hourDegree = -9999)
    {
        if (instance != null)
        {
            instance.DegreaseTimeWait(_hourDegree);
        }
    }

    public static void NextTimeTargetStatic(int _hourNextTarget = -9999)
    {
        if (instance != null)
        {
            instance.NextTimeTarget(_hourNextTarget);
        }
    }
    
    public static TimeMobie GetTimeRemainStatic()
    {
        if (instance != null)
        {
            return instance.GetTimeRemain();
        }
        return null;
    }


    /// <summary>
    /// The countdown refreshes every frame only in test mode. Otherwise callers must call
    /// DisplayTextTimeRemainStatic.
    /// </summary>
    void Update()
    {
        if (!isTest) return;
        DisplayTexTimeRemain();
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Debug.Log("Time hien tai: " + DateTime.Now);
    }
    public void DisplayTexTimeRemain()
    {
        TimeMobie t = GetTimeRemain();
        if (t.hour <= 0 && t.minute <= 0 && t.second <= 0)
        {
            // The collider state marks whether the ready state was already applied, so the switch
            // happens once rather than on every call.
            if (!GetComponent<BoxCollider>().enabled)
            {
                objNote.SetActive(true);
                tex_Time.text = string.Empty;
                GetComponent<BoxCollider>().enabled = true;
                GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
        }
        else
        {
            // Zero-pads each part, so 7 becomes "07" and 12 stays "12", giving text like
            // "07:05:30".
            string strHour = t.hour < 10 ? "0" + t.hour : t.hour.ToString();
            string strMinute = t.minute < 10 ? "0" + t.minute : t.minute.ToString();
            string strSecond = t.second < 10 ? "0" + t.second : t.second.ToString();
            tex_Time.text = string.Empty + strHour + ":" + strMinute + ":" + strSecond;
            // While a video is loaded and more than 2 hours remain, the gift stays clickable
            // during the countdown.
            if (RewarVideoUnity.IsLoadVideoUnityStatic() && t.hour > 2)
            {
                objNote.SetActive(true);
                GetComponent<BoxCollider>().enabled = true;
                GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                objNote.SetActive(false);
                GetComponent<BoxCollider>().enabled = false;
                GetComponent<SpriteRenderer>().color = colorWait;
            }
        }
    }

    public void DegreaseTimeWait(int timeDegree = -9999)
    {
        TimeMobie t = GetTimeRemain();
        int newTimeTarget = 0;
        // -9999 is the "use the default" marker. For example, with 5 hours remaining and the
        // default of 2, the result is 3, which passes the 0 to 7 check and becomes the new offset
        // from the current hour.
        if (timeDegree == -9999)
        {
            newTimeTarget = t.hour - hourDegreaseVideo;
        }
        else
        {
            newTimeTarget = t.hour - timeDegree;
        }
        if (newTimeTarget >= 0 && newTimeTarget < 8)
        {
            NextTimeTarget(newTimeTarget);
        }
    }

    public void NextTimeTarget(int _hourTarget = -9999)
    {
        _hourTarget = _hourTarget == -9999 ? hourTarget : _hourTarget;
        TimeMobie times = new TimeMobie();
        // For example, hour 20 plus 8 gives 28, so the target is capped at 23:59:59 today. Hour 16
        // plus 8 gives 24, which is still stored as hour 24.
        int nextTimeTarget = times.hour + _hourTarget;
        if (nextTimeTarget <= 24)
        {
            SetTimeTarget(nextTimeTarget);
        }
        else
        {
            // The constructor writes the values to PlayerPrefs, so the object itself is not kept.
            new TimeMobie(str_idTimeTarget, times.year, times.month, times.date, 23, 59, 59);
        }
    }

    void SetTimeTarget(int hour, int day = -1, int month = -1, int year = -1)
    {
        day = day == -1 ? DateTime.Now.Day : day;
        month = month == -1 ? DateTime.Now.Month : month;
        year = year == -1 ? DateTime.Now.Year : year;
        // Minute and second are copied from now, so the target lies exactly the given number of
        // hours past the current time.
        new TimeMobie(str_idTimeTarget, year, month, day, hour, DateTime.Now.Minute, DateTime.Now.Second);
    }

    void SetHack(int _isHack)
    {
        // Saved on every remaining-time check. The popup is raised only when the flag turns on and
        // has not already been shown.
        PlayerPrefs.SetInt("PlayerHack", _isHack);
        if (_isHack == 1 && GetDisplayPubup() == 0)
        {
            SetDisplaypobup(1);
            OnOffObjHack(true);
        }
    }
    int GetHack()
    {
        return PlayerPrefs.GetInt("PlayerHack", 0);
    }
    void SetDisplaypobup(int _i)
    {
        PlayerPrefs.SetInt("DisplayPobupWarring", _i);
    }
    int GetDisplayPubup()
    {
        return PlayerPrefs.GetInt("DisplayPobupWarring", 0);
    }
    void OnOffObjHack(bool isOn = true)
    {
        objPobupHack.SetActive(isOn);
    }

    public TimeMobie GetTimeRemain()
    {
        return TimeRemain();
    }

    TimeMobie TimeRemain()
    {
        TimeMobie nowTime = new TimeMobie();
        TimeMobie targetTime = new TimeMobie(str_idTimeTarget);
        // An earlier date than the stored target is treated as a rolled-back clock. The countdown
        // is abandoned and the gift is hidden.
        if (DayKey(nowTime) < DayKey(targetTime))
        {
            Debug.Log("Nguoi choi da hack");
            SetHack(1);
            gameObject.SetActive(false);
            return nowTime;
        }
        else//tinh thoi gian con lai
        {
            // Clearing the shown flag lets the popup appear again on the next detection.
            SetDisplaypobup(0);
            SetHack(0);
            // The target counts as passed on any later day, or on the same day at a later hour. A
            // zero time is then stored and returned.
            if ((nowTime.hour > targetTime.hour && DayKey(nowTime) == DayKey(targetTime)) || DayKey(nowTime) > DayKey(targetTime))
            {
                return new TimeMobie(str_idTimeRemain, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            }
            else
            {
                // Example: target 18:30:00 and now 15:45:10 gives 66600 - 56710 = 9890 seconds,
                // which is 2:44:50.
                int timeRemainInSecond = CovertToSecond(targetTime) - CovertToSecond(nowTime);
                return CovertSecondToTM(timeRemainInSecond);
            }
        }
    }

    int DayKey(TimeMobie t)
    {
        // Packs a date into one integer, year*10000 + month*100 + day, which orders the same way
        // as the calendar because month and day stay below 100.
        return t.year * 10000 + t.month * 100 + t.date;
    }

    int CovertToSecond(TimeMobie t)
    {
        return t.hour * 3600 + t.minute * 60 + t.second;
    }

    TimeMobie CovertSecondToTM(int s)
    {
        int hour = s / 3600;
        s = s % 3600;
        int minute = s / 60;
        int second = s % 60;
        // Building the result also stores it under the remain key.
        return new TimeMobie(str_idTimeRemain, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
    }
}
