/*
 * Shows the current level number, starts the activity indicator and then loads the main game
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rooster;
using SolteVio;

public class LoadingManager : SingletonGame<LoadingManager> {

	public UILabel txtLevel;

	void Awake(){
		txtLevel.text = "Level "+ GameSharedPref.GetCurrentLevel();
		StartCoroutine (Load());
	}

	IEnumerator Load() {
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator ();
		// A zero-second wait still yields, so the label and indicator get at least one frame
		// before the scene load begins.
		yield return new WaitForSeconds (0f);
		Application.LoadLevel("MainGameScene");
	}
}
