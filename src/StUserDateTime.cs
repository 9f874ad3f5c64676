using UnityEngine;
using System;

/// <summary>
/// Heart refill timing: a heart comes back TimeResumeHeart seconds after the countdown starts. The
/// time it comes is kept in PlayerPrefs as ticks (0 for none), so a countdown survives a restart.
/// </summary>
public class StUserDateTime
{
    public static StUserDateTime Instance = new StUserDateTime();

    public static float TimeResumeHeart = 300;

    /// <summary>True while a countdown runs; not kept.</summary>
    public static bool IsTickHeart = false;

    public static long TickHeart
    {
        get
        {
            long ticks;
            return long.TryParse(PlayerPrefs.GetString("TickHeart", "0"), out ticks) ? ticks : 0;
        }
        set { PlayerPrefs.SetString("TickHeart", value.ToString()); }
    }

    public static DateTime DateHeart
    {
        get { return new DateTime(TickHeart); }
        set { TickHeart = value.Ticks; }
    }

    public void useOneHeart()
    {
        StUserInfo.Heart--;
        recoverOneHeart();
    }

    /// <summary>
    /// Starts the countdown if none runs: a stored time is resumed, else the next heart comes one
    /// period from now.
    /// </summary>
    public void recoverOneHeart()
    {
        if (!IsTickHeart)
        {
            if (TickHeart == 0)
            {
                DateHeart = DateTime.Now.AddSeconds(TimeResumeHeart);
            }
            IsTickHeart = true;
        }
    }
}
