/*
 * Switches between the global and friends leaderboard panels. Each switch activates the target
 * panel and calls Init on its Leaderboard so it reloads from the start. A switch to the panel
 * already shown does nothing. Both content objects must carry a Leaderboard component.
 */
using UnityEngine;

public class ManagerLeaderBoard : MonoBehaviour 
{
	public GameObject contentGlobal;
	public GameObject contentFriends;
    
	public bool isGlobal = true;

	void Start () 
	{
		// The inspector value of isGlobal decides which panel is shown first.
		if (isGlobal) 
		{
			contentGlobal.SetActive(true);
            contentFriends.SetActive(false);

		}
		else
		{
			contentGlobal.SetActive(false);
            contentFriends.SetActive(true);

		}
	}

    void Update()
    {

    }

	public void GlobalLeaderboard()
	{
		if (!isGlobal) 
		{
			contentFriends.SetActive (false);
			contentGlobal.SetActive (true);
			Leaderboard lb = contentGlobal.GetComponent<Leaderboard> ();
			lb.Init ();
			isGlobal = true;
		}
	}

    public void FriendsLeaderboard()
	{
		if (isGlobal) 
		{
			contentGlobal.SetActive (false);
			contentFriends.SetActive (true);
			Leaderboard lb = contentFriends.GetComponent<Leaderboard> ();
			lb.Init ();
			isGlobal = false;
		}
	}
}
