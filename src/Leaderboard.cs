/*
 * Builds a custom top-ten leaderboard, global or friends depending on isGlobal, by moving through
 * stages in Update. Once connected, it submits the best turbo score and requests the connected
 * players and top scores. It then polls until the leaderboard dictionary is filled, reads the
 * score list, and instantiates one row per score, plus one for the current player when ranked
 * beyond the list. Each stage has its own flag, and Init clears them to restart the sequence.
 * Progress is appended to the shared debug text.
 */
using UnityEngine;
using System.Collections.Generic;

public class Leaderboard : MonoBehaviour 
{
	const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER_2";

	/// <summary>
	/// The row prefab. Each instance must carry an ItemLeaderboard component for names and scores
	/// to appear.
	/// </summary>
	public Object itemLeaderBoardPrefab;

	public bool isGlobal = false;
	public GameObject oLoading;

	bool isUpdateScore = false; // Call after connect google first
	bool isLoadedLeaderBoard = false;
	/// <summary>
	/// Keyed by leaderboard id, as filled by GooglePlayManager.
	/// </summary>
	Dictionary<string, GPLeaderBoard> lstGPLeaderBoard;
	GPLeaderBoard GPLEADERBOARD;
	List<GPScore> lstGPScore;
	bool isGetLeaderBoard;
	bool isShowedScore = false;

	public bool IsShowedScore 
	{
		get 
		{
			return isShowedScore;
		}
		set 
		{
			isShowedScore = value;
		}
	}
	
	/// <summary>
	/// Resets the stage flags and the score list so the next Update starts again from submit; the
	/// shared debug text is also wiped.
	/// </summary>
	public void Init()
	{
		SLDebug.STTEXT = string.Empty;
		lstGPScore = null;
		isUpdateScore = false;
		isLoadedLeaderBoard = false;
		IsShowedScore = false;
		isGetLeaderBoard = false;
		oLoading.SetActive(true);
	}

	void Awake()
	{
		
	}

	void Start()
	{
		Init();
		SLDebug.STTEXT += "\n1 Call Connect";
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) 
		{
			GooglePlayConnection.instance.connect();
			SLDebug.STTEXT += "\n2 Done Connect";
		}
	}

	#region MonoBehaviour function
	void Update()
	{
        // Until the connection check passes, existing rows are destroyed and the loading object is
        // re-shown every frame.
        if (!isUpdateScore)
        {
            DestroyListItem();
            oLoading.SetActive(true);
            if (GooglePlayConnection.CheckState())
            {
                // Negative best scores are submitted as 0.
                GooglePlayManager.instance.submitScoreById(LEADERBOARD_ID, StUserInfo.BestScoreTurbo > 0 ? StUserInfo.BestScoreTurbo : 0);
                GooglePlayManager.instance.loadConnectedPlayers();
                if (isGlobal)
                {
                    // Requests the top 10 scores of the chosen collection.
                    GooglePlayManager.instance.loadTopScores(LEADERBOARD_ID, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 10);
                }
                else
                {
                    GooglePlayManager.instance.loadTopScores(LEADERBOARD_ID, GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS, 10);
                }

                isUpdateScore = true;
            }
        }

		if (isUpdateScore) 
		{
			if (!isLoadedLeaderBoard) 
			{
				// Requested every frame until the manager's dictionary holds at least one entry.
				GooglePlayManager.instance.loadLeaderBoards();
				lstGPLeaderBoard = GooglePlayManager.instance.leaderBoards;
				if (lstGPLeaderBoard != null && lstGPLeaderBoard.Count > 0) 
				{
					isLoadedLeaderBoard = true;
					// Once the dictionary is non-empty, it must contain LEADERBOARD_ID; otherwise
					// this indexer throws KeyNotFoundException.
					GPLEADERBOARD = lstGPLeaderBoard[LEADERBOARD_ID];

					SLDebug.STTEXT +="\n3 Done LeaderBoard";
					SLDebug.STTEXT +="\n4 Name: " + lstGPLeaderBoard[LEADERBOARD_ID].name;
                    // Global ranks 1 and 2 are read here only to write them into the debug text.
                    GPScore testScore= GPLEADERBOARD.GetScore(1, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
                    if (testScore != null)
                    {
                        SLDebug.STTEXT += "\n:PlayerID " + testScore.playerId.ToString() + " Rank: " + testScore.rank + "Score : " + testScore.score;
                    }
                    else
                    {
                        SLDebug.STTEXT += "\ntest1 nullllllllll";
                    }

                    GPScore testScore2 = GPLEADERBOARD.GetScore(2, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
                    if (testScore2 != null)
                    {
                        SLDebug.STTEXT += "\n:PlayerID " + testScore2.playerId.ToString() + " Rank: " + testScore2.rank + "Score : " + testScore2.score;
                    }
                    else
                    {
                        SLDebug.STTEXT += "\ntest2 nullllllllll";
                    }
				}
			}

			if (isLoadedLeaderBoard && !isGetLeaderBoard) 
			{
				if (isGlobal)
				{
					SLDebug.STTEXT +="\nGLOBAL";
					// The list is read only once. If it is empty or null, no rows are built until
					// Init runs again.
					lstGPScore = GPLEADERBOARD.GetScoresList(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
				}
				else
				{
					SLDebug.STTEXT +="\nFRIENDS";
					lstGPScore = GPLEADERBOARD.GetScoresList(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS);
				}

				isGetLeaderBoard = true;
			}
		}

		// Rows are built once per Init, and only here is the loading object hidden.
		if (lstGPScore != null && lstGPScore.Count > 0 && !IsShowedScore) 
		{
			SLDebug.STTEXT +="\n5 Show Score";
			ShowCustomLeaderBoard();
			IsShowedScore = true;
			oLoading.SetActive(false);
		}
		#endregion
	}

	public void ShowCustomLeaderBoard()
	{
		if (lstGPScore != null && lstGPScore.Count > 0) 
		{
			SLDebug.STTEXT += "\n6 Pre Show + " + lstGPScore.Count;

            for (int i = 0; i < lstGPScore.Count; i++)
            {
                GPScore item = lstGPScore[i];
                SLDebug.STTEXT += "\n7 " + item.rank + " : " + item.score + " : " + StUserInfo.BestScoreTurbo + " : " + StUserInfo.BestScoreClassic;

				GooglePlayerTemplate PLAYER = GooglePlayManager.instance.GetPlayerById(item.playerId);
				
				GameObject itemLeaderBoard = Instantiate(itemLeaderBoardPrefab) as GameObject;
				itemLeaderBoard.transform.parent = this.transform;
				// Rows stack downward by deltaY. For example, yStart 200 and deltaY 60 put index 2
				// at 80.
				itemLeaderBoard.transform.localPosition = new Vector3(xStart, yStart - i * deltaY,0);
				itemLeaderBoard.transform.localScale = Vector3.one;
				// A score whose player is unknown still gets a placed row, left unfilled.
				if (PLAYER != null) 
				{
					ItemLeaderboard il = itemLeaderBoard.GetComponent<ItemLeaderboard>();
					il.ShowItem(PLAYER, item);
				}
				
				// Every row is tracked so DestroyListItem can remove it on the next reload.
				lstItem.Add(itemLeaderBoard);
            }

			//Vị trí người chơi hiện tại
			GPScore CurrentPlayerSCORE = GPLEADERBOARD.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, isGlobal ? GPCollectionType.GLOBAL : GPCollectionType.FRIENDS);
			// When the player ranks beyond the list, one extra row goes right below it, e.g. rank
			// 37 with 10 rows is placed at index 10. A player with no score gets no row.
			if (CurrentPlayerSCORE != null && CurrentPlayerSCORE.rank > lstGPScore.Count) 
			{
				GameObject itemLeaderBoardCurrent = Instantiate(itemLeaderBoardPrefab) as GameObject;
				itemLeaderBoardCurrent.transform.parent = this.transform;
				itemLeaderBoardCurrent.transform.localPosition = new Vector3(xStart, yStart - lstGPScore.Count * deltaY,0);
				itemLeaderBoardCurrent.transform.localScale = Vector3.one;
				ItemLeaderboard currentItem = itemLeaderBoardCurrent.GetComponent<ItemLeaderboard>();
				currentItem.ShowItem(GooglePlayManager.instance.player, CurrentPlayerSCORE);
				
				lstItem.Add(itemLeaderBoardCurrent);
			}
		}
	}
	/// <summary>
	/// Layout values for the rows: the first row's position and the vertical spacing between rows.
	/// </summary>
	public float xStart;
	public float yStart;
	public float deltaY;
    public UI2DSprite btnGlobal;
    public UI2DSprite btnFriends;

    private List<GameObject> lstItem = new List<GameObject>();

    /// <summary>
    /// Exchanges the two tab sprites.
    /// </summary>
    public void swapSpriteButtonLB()
    {
        Sprite temp = btnGlobal.sprite2D;
        btnGlobal.sprite2D = btnFriends.sprite2D;
        btnFriends.sprite2D = temp;
    }

    public void DestroyListItem()
    {
        if (lstItem != null && lstItem.Count > 0)
        {
            for (int i = 0; i < lstItem.Count; i++)
            {
                Destroy(lstItem[i]);
            }
        }
        // Clear runs after the rows are destroyed so the list does not keep references to
        // destroyed objects.
        lstItem.Clear();
    }
}
