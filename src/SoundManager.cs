/*
 * Gives the game one sound player, made on first use from the Common/SoundManager prefab and kept
 * across scene loads. Music clips loop on the music source, each replacing the last; effects go
 * through PlayOneShot on the effect source, so they can overlap.
 */
using UnityEngine;

/// <summary>
/// Built from the Common/SoundManager prefab and kept across scenes, like GameInfo. Music loops on
/// one AudioSource; effects play on the other.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static object _lock = new object();
    private static SoundManager _instance;

    public static SoundManager Instance
    {
        get
        {
            // The lock keeps two callers from each building an instance.
            lock (_lock)
            {
                if (_instance == null)
                {
                    UnityEngine.Object prefab = Resources.Load("Common/SoundManager");
                    if (prefab != null)
                    {
                        GameObject newObj = UnityEngine.Object.Instantiate(prefab) as GameObject;
                        if (newObj != null)
                        {
                            _instance = newObj.GetComponent<SoundManager>();
                            // Without this the player would be destroyed on the next scene load
                            // and rebuilt from the prefab on the next call.
                            UnityEngine.Object.DontDestroyOnLoad(_instance.gameObject);
                        }
                    }
                }
                return _instance;
            }
        }
    }

    public AudioSource music;
    public AudioSource effect;

    public AudioClip intro;
    public AudioClip[] backgrounds;

    public AudioClip u_shoping;
    public AudioClip r_landing;
    public AudioClip r_jump;
    public AudioClip r_second_jump_boy;
    public AudioClip r_get_star_01;
    public AudioClip r_get_star_02;
    public AudioClip r_get_star_03;
    public AudioClip r_get_star_04;

    public static void playIntro()
    {
        playMusic(Instance.intro);
    }

    public static void playBgRandom()
    {
        // Random.Range with ints excludes its upper bound, so three clips give index 0, 1 or 2.
        playMusic(Instance.backgrounds[Random.Range(0, Instance.backgrounds.Length)]);
    }

    private static void playMusic(AudioClip clip)
    {
        Instance.music.clip = clip;
        Instance.music.loop = true;
        Instance.music.Play();
    }

    public static void playOneShot(AudioClip clip)
    {
        Instance.effect.PlayOneShot(clip);
    }
}
