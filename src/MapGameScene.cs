/*
 * The map screen. It fills its labels from saved score, coin, world and life values, and shows the
 * banner ad. Its buttons go to the menu, show the leaderboard, or start the game. Play always
 * starts the highest unlocked level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rooster;
using SolteVio;
using UnityEngine.SceneManagement;

public class MapGameScene : SingletonGame<MapGameScene> {

	public UILabel txtScore;
	public UILabel txtTime;
	public UILabel txtCoin;
	public UILabel txtWorld;
	public UILabel txtWorld1;
	public UILabel txtLife;

	void Start(){
		AmberAdsManager.Instance.ShowBanner();
		txtScore.text = GameSharedPref.GetScore ().ToString ();
		// The time label is a fixed text, not a saved value.
		txtTime.text = "1:30"; 
		txtCoin.text = GameSharedPref.GetCoin ().ToString ();
		txtWorld.text = "World " +  GameSharedPref.GetWorld ().ToString ();
		txtWorld1.text = txtWorld.text;
		txtLife.text = "x  " +  GameSharedPref.GetLife ().ToString ();
	}
	
	public void OnClickMenu(){
		AmberAdsManager.Instance.Action("menu");
		SceneManager.LoadScene("MenuScene");
	}

	public void OnClickPlay(){
		AmberAdsManager.Instance.Action("play");
		SoundManager.Instance.PlaySound ("smb_click");
		// Play sets the current level to the saved maximum level, so the game opens at the
		// furthest unlocked level.
		GameSharedPref.SetCurrentLevel (GameSharedPref.GetMaxLevel ());
		StartCoroutine ("Load");
	}

	public void OnClickRank(){
		AmberAdsManager.Instance.Action("rank");
		SoundManager.Instance.PlaySound ("smb_click");
		GPSManager.Instance.AuthenticateAndShowLeaderBoard();
	}

	/// <summary>
	/// The zero-second yield lets the indicator start before the game scene loads.
	/// </summary>
	IEnumerator Load() {
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds (0f);
		SceneManager.LoadScene("MainGameScene");
	}
}
