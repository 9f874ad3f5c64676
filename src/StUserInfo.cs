/*
 * Each player count is a static property that reads or writes PlayerPrefs on every access, so
 * nothing is cached here and a set is seen by the next get. A key that was never set gives its
 * default: 5 for Heart and 0 for every other count.
 */
using UnityEngine;

/// <summary>
/// The player's counts, each kept in PlayerPrefs.
/// </summary>
public class StUserInfo
{
    public static int Heart
    {
        get { return PlayerPrefs.GetInt("Heart", 5); }
        set { PlayerPrefs.SetInt("Heart", value); }
    }

    public static int Coin
    {
        get { return PlayerPrefs.GetInt("Coin", 0); }
        set { PlayerPrefs.SetInt("Coin", value); }
    }

    public static int Diamond
    {
        get { return PlayerPrefs.GetInt("Diamond", 0); }
        set { PlayerPrefs.SetInt("Diamond", value); }
    }

    public static int BestScoreTurbo
    {
        get { return PlayerPrefs.GetInt("BestScoreTurbo", 0); }
        set { PlayerPrefs.SetInt("BestScoreTurbo", value); }
    }

    public static int BestScoreClassic
    {
        get { return PlayerPrefs.GetInt("BestScoreClassic", 0); }
        set { PlayerPrefs.SetInt("BestScoreClassic", value); }
    }

    public static bool RemoveAds
    {
        // Only a stored 1 reads as true; any other stored number reads as false.
        get { return PlayerPrefs.GetInt("RemoveAds", 0) == 1; }
        set { PlayerPrefs.SetInt("RemoveAds", value ? 1 : 0); }
    }
}
