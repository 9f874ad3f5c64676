/*
 * Polls Google Play each frame until the signed-in player and the leaderboard are available. Once
 * they are, it shows the player's name, the locally stored best score and both avatar textures.
 * Start only requests a connection, and Update does all the waiting, with one flag per stage so
 * each stage runs once. LeaderBoardClick submits the stored best turbo score and then opens the
 * native leaderboard view.
 */
using UnityEngine;

public class ButtonLeaderboard : MonoBehaviour 
{
	const string LEADERBOARD_NAME = "leaderboard_highscore";
	const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";

	public GameObject playerDisplay;
	public GameObject playerDisplay2;
	public GameObject playerName;
	public GameObject playerScore;
	public GameObject GUIObj;
	public UILabel bxh;


	GooglePlayerTemplate playerGoogle;
	GPLeaderBoard gpLeaderBoard;
	GPScore gpScoreGlobal;
	GPScore gpScoreFriends;

	public Texture2D playerTextureIcon;
	public Texture2D playerTextureImage;
	/// <summary>
	/// Starts at 1 and is only written into the debug text, as the number of frames counted when
	/// the player first appeared.
	/// </summary>
	float frameCount = 1;

	/// <summary>
	/// These flags are set once and never cleared, so each stage runs at most once for the lifetime
	/// of this component.
	/// </summary>
	bool isLoadPlayer;
	bool isLoadLeaderboard;
	bool isLoadIcon;
	bool isLoadImage;
	
	#region MonoBehaviour function
	void Start()
	{
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) 
		{
			GooglePlayConnection.instance.connect();
		}
	}

	void Update()
	{
		frameCount ++;
		// Both values are fetched again every frame because either may still be null while the
		// connection and data are loading.
		playerGoogle = GooglePlayManager.instance.player;
		gpLeaderBoard = GooglePlayManager.instance.GetLeaderBoard(LEADERBOARD_ID);
		if (playerGoogle != null) 
		{
			// The textures are copied every frame. They become non-null only after the downloads
			// started below complete, and that lets the icon and image blocks further down run.
			playerTextureIcon = playerGoogle.icon;
			playerTextureImage = playerGoogle.image;
		}

		if (playerGoogle != null && !isLoadPlayer) 
		{
			SLDebug.STTEXT = frameCount.ToString() +" Name: " + playerGoogle.name + "\nHas Icon Image: " + playerGoogle.hasIconImage 
							+ ". Has HiRes Image: " + playerGoogle.hasHiResImage + "----\nIcon Image Url: " + playerGoogle.iconImageUrl
							+ ". Hires Image Url: " + playerGoogle.hiResImageUrl + "\n";

			showPlayer();
			isLoadPlayer = true;
			// Starts the texture downloads. The results are picked up by the icon and image checks
			// on later frames.
			playerGoogle.LoadIcon();
			playerGoogle.LoadImage();
		}

		// This reads playerGoogle.playerId, so it waits for the player as well as the board.
		if (gpLeaderBoard != null && playerGoogle != null && !isLoadLeaderboard) 
		{
			
			// Both score lookups need the player's id, which is why this block also waits for the
			// player.
			gpScoreGlobal = gpLeaderBoard.GetScoreByPlayerId(playerGoogle.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
			gpScoreFriends = gpLeaderBoard.GetScoreByPlayerId(playerGoogle.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS);
			isLoadLeaderboard = true;
			SLDebug.STTEXT += ". Score Gobal " + gpScoreGlobal.score + ". Score Friends " + gpScoreFriends.score + "----";
		}

		if (!isLoadIcon) 
		{
			if (playerTextureIcon != null) 
			{
				LoadIcon();
				isLoadIcon = true;
			}
		}

		if (!isLoadImage) 
		{
			if (playerTextureImage != null) 
			{
				LoadImage();
				isLoadImage = true;
			}
		}
	}
	#endregion

	public void LeaderBoardClick()
	{
		// The stored best turbo score is submitted on every click, whether or not it has changed.
		GooglePlayManager.instance.submitScoreById(LEADERBOARD_ID, StUserInfo.BestScoreTurbo);
        GooglePlayManager.instance.showLeaderBoardById(LEADERBOARD_ID);
    }

	public void showPlayer()
	{
		// Nothing is shown until the player is known. The score displayed is the local best, not
		// the one read from the leaderboard.
		if (playerGoogle != null) 
		{
			UILabel nametxt = playerName.GetComponent<UILabel>();
			nametxt.text = playerGoogle.name;

			UILabel scoretxt = playerScore.GetComponent<UILabel>();
			scoretxt.text = StUserInfo.BestScoreTurbo.ToString();
		}
	}

	public void LoadIcon()
	{
		UI2DSprite sp = playerDisplay.GetComponent<UI2DSprite>();

		// The rect is fixed at 96x96 from the texture origin, so the icon texture must be at
		// least that size.
		Sprite newSprite = Sprite.Create(playerGoogle.icon, new Rect(0, 0, 
		                                                               96, 96), Vector2.zero);
		sp.sprite2D = newSprite;
	}

	public void LoadImage()
	{
		UI2DSprite sp = playerDisplay2.GetComponent<UI2DSprite>();
		
		// The rect is fixed at 376x376 from the texture origin, so the hi-res image texture must be
		// at least that size.
		Sprite newSprite = Sprite.Create(playerGoogle.image, new Rect(0, 0, 
		                                                               376, 376), Vector2.zero);
		sp.sprite2D = newSprite;
	}
}
