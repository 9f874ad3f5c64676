/*
 * Lazily created, scene-persistent holder for the last run's distance and bonus, with static
 * getters that derive score and coins from them.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour
{
	private static object _lock = new object();
	private static GameInfo _instance;
	public static GameInfo Instance
	{
		get 
		{
			lock (_lock) {
				if (_instance == null) {
					// If the prefab fails to load, Instance stays null and every getter throws.
					UnityEngine.Object prefab = Resources.Load ("Common/GameInfo");
					if (prefab != null) {
						GameObject newObj = UnityEngine.Object.Instantiate (prefab) as GameObject;
						if (newObj != null) {
							_instance = newObj.GetComponent<GameInfo> ();
							UnityEngine.Object.DontDestroyOnLoad (_instance.gameObject);
						}
					}
				}
				return _instance; 
			}
		}
	}

	public int distance = 0;
	public int bonus = 0;

	public static int getScore ()
	{
		// Distance is weighted by 12: distance 100 and bonus 50 give a score of 1250.
		return Instance.bonus + Instance.distance * 12;
	}

	public static int getDistance ()
	{
		return Instance.distance;
	}

	public static int getBonus ()
	{
		return Instance.bonus;
	}

	public static int getCoin ()
	{
		return Instance.distance / 10;
	}

}
