/*
 * Provides static entry points for game UI actions. Sound names are routed to the Music object,
 * Play Games leaderboards are opened, and scores are reported. Interstitial display is gated by a
 * static timer that Service advances every frame.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
using GooglePlayGames;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Quavetix : MonoBehaviour {

	/// <summary>
	/// Holds the seconds accumulated by Service.Update since the last reset.
	/// </summary>
	public static float timer=0;
	/// <summary>
	/// Set once the first Service instance has claimed the persistent role.
	/// </summary>
	public static bool Service=false;

	public static void onBuy(string product){
		 Debug.Log("InApp");
		inApp x=(inApp)GameObject.Find("InApp").GetComponent("inApp");
  }
	
	public static void onMusic(string sound){
		
		GameObject x=GameObject.Find("Music");
		// SendMessage calls the method with this exact name on the Music object's components, so
		// sound must match a handler name such as onWin.
		x.SendMessage(sound);
	}

	public static void onLeaderBoard(int  _id){
		Debug.Log("onLeaderBoard "+_id);
		// Any id other than 0 selects the second leaderboard; for example, 0 opens the first and
		// both 1 and -1 open the second.
		PlayGamesPlatform.Instance.ShowLeaderboardUI(_id==0 ? "YOUR_LEADERBOARD_ID_1" : "YOUR_LEADERBOARD_ID_2");
	}
	
	public static void onLeaderBoards(){
		Debug.Log("onLeaderBoard");
		GameCenter x=(GameCenter)GameObject.Find("GameCenter").GetComponent("GameCenter");
		Social.ShowLeaderboardUI();	
	}

	private static System.Action<bool> nv;
	public static void onShowAchivments(){
          Debug.Log("onShowAchivments");
		GameCenter x=(GameCenter)GameObject.Find("GameCenter").GetComponent("GameCenter");
	}

	public static void OnAchivment(string num){
		Debug.Log("OnAchivment");
		if (GameObject.Find("GameCenter")!=null)
		{
		 GameCenter x=(GameCenter)GameObject.Find("GameCenter").GetComponent("GameCenter");
		}
	}

	public static void postScoreToLeaderBoard(int _score,string _id){
				Debug.Log("postScore");
				// Scores are reported only while the local user is authenticated; otherwise the
				// call does nothing, and the callback ignores the result.
				if (Social.localUser.authenticated)
				{
						GameCenter a=(GameCenter)GameObject.Find("GameCenter").GetComponent("GameCenter");
						Social.ReportScore(_score, _id, success => {});
				}
	}
	
	public static void onShowSmartBanner(){
		 Debug.Log("ShowSmartBanner");                      
		AdMob x=(AdMob)GameObject.Find("AdMob").GetComponent("AdMob");
	}

	public static void onShowInterstitial(){
			Debug.Log("onShowInterstitial");          
	}

	public static void onShow(){
		// Because timer counts seconds, this permits at most one interstitial attempt every 300
		// seconds; for example, at 301 the timer resets to 0 and the attempt runs.
		if (timer > 300)
		{
			timer=0;
			onShowInterstitial();
		}
	}

}
