/*
 * Draws hearts as fill sprites and shows a countdown to the next heart. Update redraws whenever
 * StUserInfo.Heart changes. While StUserDateTime's timer ticks, FixedUpdate partly fills the first
 * unfilled heart and prints minutes and seconds; when the timer expires, onResumeDone credits the
 * hearts earned. updateHeart fills one sprite per heart and asks StUserDateTime to recover one
 * when below capacity.
 */
using UnityEngine;
using System;

public class HeartBar : Singleton<HeartBar> 
{
    public HeartElement[] hearts;
    public UILabel lblNumHeart;

    /// <summary>
    /// The heart count last drawn. Update compares against it so it only redraws on a change.
    /// </summary>
    public int cacheHeart;

    public void Start()
    {
        onHeartEffectDone();
        updateHeart();
    }

    public float RemainSecond
    {
        get
        {
            // Positive while the next heart is pending and negative once DateHeart has passed;
            // onResumeDone uses that overshoot.
            return (float)(StUserDateTime.DateHeart - DateTime.Now).TotalSeconds;
        }
    }

    public void Update()
    {
        if (cacheHeart != StUserInfo.Heart)
        {
            cacheHeart = StUserInfo.Heart;
            updateHeart();
        }
    }

    public void FixedUpdate()
    {
        if (StUserDateTime.IsTickHeart)
        {
            float RemainSecond = this.RemainSecond;

            if (RemainSecond > 0)
            {
                string format = "{0}:{1}";
                // For example, 125.4 seconds gives minute 2 and second 5.4, which the zero-padded
                // format and the int cast print as "2:05".
                float minute = Mathf.Floor(RemainSecond / 60);
                float second = RemainSecond % 60;
                minute = minute > 0 ? minute : 0;
                second = second > 0 ? second : 0;
                if (second < 10)
                {
                    format = "{0}:0{1}";
                }
                // The fraction of the recovery period already elapsed; 300 seconds left of 600
                // gives 0.5.
                float per = 1 - RemainSecond / StUserDateTime.TimeResumeHeart;

                setNextHeart(per);
				lblNumHeart.text = string.Format(format, minute, (int)second);
            }
            else
            {
                onResumeDone();
            }
        }
        else
        {
            // With no timer running, the display is redrawn on every physics step.
            updateHeart();
        }
    }
    public int HeartAvailable
    {
        get
        {
            int count = 0;
            for (int i = 0; i < hearts.Length; i++)
            {
                // Only completely filled sprites are counted.
                if (hearts[i].spHeart.fillAmount == 1)
                {
                    count++;
                }
            }
            return count;
        }
    }
    public int MinHeart
    {
        get
        {
            return Mathf.Min(hearts.Length, StUserInfo.Heart);
        }
    }

    public void setNextHeart(float percent)
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            // Only the first sprite that is not full takes the partial fill.
            if (hearts[i].spHeart.fillAmount < 1)
            {
                hearts[i].setHeart(percent);
                break;
            }
        }
    }
    public void updateHeart()
    {
        if (hearts != null)
        {
            // Hearts beyond the number of sprites are not drawn. For example, 7 hearts with 5
            // sprites fills all five and the label reads "+2".
            int minHeart = MinHeart;

            for (int i = 0; i < hearts.Length; i++)
            {
                if (i < minHeart)
                {
                    hearts[i].setHeart(1);
                }
                else
                {
                    hearts[i].setHeart(0);
                }
            }
            if (StUserInfo.Heart < 5)
            {
                if (minHeart < hearts.Length)
                {
                    // recoverOneHeart is called on every redraw while below capacity.
                    StUserDateTime.Instance.recoverOneHeart();
                }
                else
                {
                    lblNumHeart.text = "MAX";
                }
            }
            else if (StUserInfo.Heart == 5)
            {
                lblNumHeart.text = "MAX";
            }
            else
            {
				lblNumHeart.text = string.Format("+{0}",StUserInfo.Heart - 5);
            }
        }
    }

    public void onResumeDone()
    {
        StUserDateTime.IsTickHeart = false;
        float RemainSecond = this.RemainSecond;
        if (StUserDateTime.TickHeart > 0)
        {
            // One heart for the period just ended, plus one per whole extra period overdue. For
            // example, 1300 seconds past with 600-second periods gives 2 + 1 = 3, capped by the
            // free slots: with 3 of 5 hearts, only 2 are added.
            int addheart = (int)Mathf.Floor(Mathf.Abs(RemainSecond) / StUserDateTime.TimeResumeHeart);
            addheart++;
            if (StUserInfo.Heart < hearts.Length)
            {
                int remainHeart = hearts.Length - StUserInfo.Heart;
                int addHeartActual = Mathf.Min(addheart, remainHeart);
                StUserInfo.Heart += addHeartActual;
            }
            // Cleared so the same elapsed time is not credited twice.
            StUserDateTime.TickHeart = 0;
        }
    }

    public void onHeartEffectDone()
    {
        if (hearts != null && hearts.Length > 0)
        {
            // The integer Random.Range excludes its upper bound, so a filled index from 0 to
            // HeartAvailable - 1 is picked. With none filled, it returns 0.
            int index = UnityEngine.Random.Range(0, HeartAvailable);
            hearts[index].effect();
        }
    }

    public void onClick()
    {
        if (Application.loadedLevelName != "HeartShop")
        {
            Application.LoadLevel("HeartShop");
        }
    }
}
