/*
 * Runs a level. On Start it spawns the player at the BeginPoint, points the camera at the player,
 * clamps the camera between two CameraClamp markers, and starts a one-second countdown that kills
 * the player when time runs out. Reborn respawns the player after a death, and Victory records the
 * level as passed and loads the map scene.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Rooster;
using SolteVio;
using UnityEngine.SceneManagement;

public class LevelManager : SingletonGame<LevelManager> {

	public Transform pointTopCamera;
	public Transform pointBelowCamera;
	public Transform pointVinesCamera;

	public int time;
	public string level;
	[HideInInspector]public Transform vinePoint;

	void Start(){
		GameObject Spawn = GameObject.FindGameObjectWithTag ("BeginPoint");
		// The clamps are sorted by name so clamps[0] and clamps[1] are always the same pair. The
		// level needs at least two of them.
		GameObject[] clamps = GameObject.FindGameObjectsWithTag("CameraClamp").OrderBy(d => d.name).ToArray();
		PlayerController player = Instantiate(ControllerManager.Instance.playerPref,Spawn.transform.position, Quaternion.identity); 
		ControllerManager.Instance.SetPlayer(player);
		APCamera.Instance.SetPlayerCamera(player.trans);
		APCamera.Instance.SetPointCamera(pointTopCamera);
		APCamera.Instance.SetCameraClamp(clamps[0].transform.position,clamps[1].transform.position);
		// The VinesPoint tag is optional; vinePoint stays null if no object has it.
		if(GameObject.FindGameObjectWithTag("VinesPoint")) vinePoint = GameObject.FindGameObjectWithTag ("VinesPoint").transform;
		StartCoroutine ("StartTimer");
	}

	public void Reborn(Vector3 trans){
		// The new player spawns 1 unit above the given position.
		trans.y += 1f;
		PlayerController player = Instantiate(ControllerManager.Instance.playerPref,trans, Quaternion.identity); 
		ControllerManager.Instance.SetPlayer(player);
		APCamera.Instance.SetPlayerCamera(player.trans);
	}

	/// <summary>
	/// Each tick waits 1s first, then checks the time. For example, with time = 3 the display shows
	/// 2, 1 and 0, and GameOver fires on the fourth tick.
	/// </summary>
	IEnumerator StartTimer() {
		while(true){
			yield return new WaitForSeconds(1f);
			if(time<= 0){
				GameOver();
				yield break;
			}
			time --;
			GameUIManager.Instance.txtTimer.text = StringUtils.ConvertSecondToTimer(time);
		}
	}
	
	public void GameOver(){
		ControllerManager.player.Death();
		// This also stops StartTimer, so GameOver is not called again.
		StopAllCoroutines();
	}
	
	/// <summary>
	/// The current level is marked passed before the map scene loads.
	/// </summary>
	public void Victory(){
		GameSharedPref.Passlevel(GameSharedPref.GetCurrentLevel());
		SceneManager.LoadScene ("MapScene");
		StopAllCoroutines();
	}
}
