/*
 * Results screen: on start it may show an interstitial ad and reads the run's score, distance and
 * bonus from GameInfo. It updates the best score, shows the values and adds the earned coins to
 * the saved total.
 */
using UnityEngine;

public class EndGame : Singleton<EndGame>
{
	public UILabel lblBestScore;
	public UILabel lblCurScore;
	public UILabel lblDistance;
	public UILabel lblBonus;
	public UILabel lblCoin;

	public static float time_ads = -60;//-60 - 1 phút 

	// Use this for initialization
	void Start ()
	{

		// An ad shows only if more than 120 seconds have passed since the last one; the -60 start
		// lets the first appear once Time.time passes 60.
		if (Time.time - time_ads > 120) //2 phút 
		{
			
			time_ads = Time.time;
			//add admod
			UM_AdManager.instance.StartInterstitialAd();
			
		}

		
		int curScore = GameInfo.getScore ();
		int distance = GameInfo.getDistance ();
		int bonus = GameInfo.getBonus ();

		int coin = distance / 10;
		if (StUserInfo.BestScoreTurbo < curScore) {
			StUserInfo.BestScoreTurbo = curScore;
		}
		lblBestScore.text = StUtil.convertString (StUserInfo.BestScoreTurbo);
		lblCurScore.text = StUtil.convertString (curScore);
		lblDistance.text = StUtil.convertString (distance);
		lblBonus.text = StUtil.convertString (bonus);
		lblCoin.text = StUtil.convertString (coin);
		StUserInfo.Coin += coin;
	}

	public void onClickBack ()
	{
		Application.LoadLevel ("StartGame");
	}

	public void onClickMore ()
	{
		StUtil.ClickALNELIN ();
	}
}
