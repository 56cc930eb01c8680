/*
 * This keeps a float count of seconds that Update moves by deltaTime in the direction that has
 * been set, but only while the timer is started and not paused. Start/stop and pause/resume are
 * separate flags, and counting needs both to allow it. UpdateTime adds or removes seconds, and
 * GetFormatedTime shows a value as mm:ss.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour, ITimer
{
    private float currentTime;
    private bool startCounting, isPause;
    private int timeDirection = 1;

    void Update()
    {
        if (startCounting && !isPause)
        {
            // Time.deltaTime is scaled by Time.timeScale, so changing the game speed changes how
            // fast this counts.
            currentTime += timeDirection * Time.deltaTime;
        }
    }

    public bool GetPause()
    {
        return isPause;
    }

    public void SetPause(bool _pause)
    {
        isPause = _pause;
    }

    public void SetPositiveOrNegativeCounter(bool positive = true)
    {
        if (positive)
        {
            timeDirection = 1;
        }
        else { timeDirection = -1; }
    }

    public void UpdateTime(float value)
    {
        // The value follows the direction, so a positive value adds time when counting up and
        // removes it in a countdown. For example, a countdown at 5 with UpdateTime(8) gives -3,
        // which is clamped to 0.
        currentTime += value * timeDirection;
        if (currentTime < 0)
        {
            currentTime = 0;
        }
    }

    public void ResetTimer()
    {
        currentTime = 0;
        StopTimer();
    }

    public void StartTimer(float _currentTime)
    {
        currentTime = _currentTime;
        startCounting = true;
    }

    public void PauseTimer()
    {
        isPause = true;
    }

    public void ResumeTimer()
    {
        Debug.Log("resume time");
        isPause = false;
    }

    public void StopTimer()
    {
        startCounting = false;
    }

    public float GetFloatTime()
    {
        return currentTime;
    }

    public string GetFormatedTime(float timeInSeconds = -1)
    {
        TimeSpan timeSpan;
        // Passing -1 means the current time is formatted.
        if (timeInSeconds == -1) { timeSpan = TimeSpan.FromSeconds(currentTime); }
        else { timeSpan = TimeSpan.FromSeconds(timeInSeconds); }
        // Only the Minutes and Seconds parts are used, so hours are dropped: 3725 seconds shows as
        // "02:05".
        string time = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes,
                            timeSpan.Seconds);
        return time;
    }
}
