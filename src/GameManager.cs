/*
 * Sets up the main game scene when it wakes: loads the current level's prefab unless IsTest is
 * set, starts the music, reports the screen to analytics and hides the banner ad.
 */
using UnityEngine;
using Rooster;
using SolteVio;

public class GameManager : SingletonGame<GameManager> {

	public bool IsTest = false;

	public override void Awake (){
		Time.timeScale = 1f;
		if(!IsTest)
			PrefapUtils.LoadPrefab("Level"+GameSharedPref.GetCurrentLevel(), true, null);
		SoundTrack.MusicPlay();
		SingletonGame<GoogleAnalyticManager>.Instance.ReportScreen("MainGame_Level"+GameSharedPref.GetCurrentLevel());
		AmberSingleton<AmberAdsManager>.Instance.HideBanner();
	}
}
