/*
 * One leaderboard row. ShowItem fills in the rank badge, name and score and starts the avatar
 * downloads; Update then shows the avatar once a texture arrives.
 */
using UnityEngine;

public class ItemLeaderboard : MonoBehaviour 
{
	public UI2DSprite crownIcon;
	public UILabel crownIcon_Label;	
	
	public UI2DSprite avatar_image;
	public UILabel avatar_lblUsername;
	public UILabel avatar_lblScore;
	
	public UI2DSprite character;
	public UILabel character_spLevel_level;
	
	public GameObject status;
	
	public GooglePlayerTemplate GPPLAYER;
	public GPScore GPSCORE;
	public bool IS_START;
	private bool isShowAvatarPlayer;
	public Sprite iconVang, iconBac, iconDong;

	public void ShowItem(GooglePlayerTemplate _PLAYER, GPScore _GPSCORE)
	{
		// Fields that are already set are kept; the arguments only fill empty ones.
		if (GPPLAYER == null) 
		{
			GPPLAYER = _PLAYER;
		}

		if(GPSCORE == null)
		{
			GPSCORE = _GPSCORE;
		}
		
		GPPLAYER.LoadIcon();
		GPPLAYER.LoadImage();

		// Ranks 1 and 2 get their own sprites. Every other rank, including 0, shares the third
		// sprite.
		if (GPSCORE.rank == 1) 
		{
			crownIcon.sprite2D = iconVang;
		}
		else if(GPSCORE.rank == 2)
		{
			crownIcon.sprite2D = iconBac;
		}
		else
		{
			crownIcon.sprite2D = iconDong;
		}
		crownIcon_Label.text = GPSCORE.rank.ToString();
		avatar_lblUsername.text = GPPLAYER.name;
        // Scores of zero or below are shown as "0".
        avatar_lblScore.text = GPSCORE.score > 0 ? GPSCORE.score.ToString() : "0";
		// Setting this flag lets Update start polling for the avatar textures.
		IS_START = true;
	}
	
	void Start () 
    {
    }
    
    void Update () 
	{
		// Polled until a texture has loaded; the hi-res image is preferred over the icon, cropped to
		// 376 or 96 pixels respectively.
		if (IS_START == true && isShowAvatarPlayer == false) 
		{
			if (GPPLAYER.image != null)
			{
				avatar_image.sprite2D = Sprite.Create(GPPLAYER.image, new Rect(0, 0, 376, 376), Vector2.zero);
				isShowAvatarPlayer = true;
			}
			else if (GPPLAYER.icon != null)
			{
				avatar_image.sprite2D = Sprite.Create(GPPLAYER.icon, new Rect(0, 0, 96, 96), Vector2.zero);
				isShowAvatarPlayer = true;
			}
		}
	}
}
