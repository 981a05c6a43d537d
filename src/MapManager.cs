/*
 * Builds the level-select grid of MAX_LEVEL buttons, unlocks those below the saved maximum level,
 * and scrolls the grid so the maximum level's button sits at the origin.
 */
using UnityEngine;
using System.Collections.Generic;
using Rooster;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MapManager : SingletonGame<MapManager> {

	public const int MAX_LEVEL = 32;
	public GameObject itemLevel;
	public UIGrid gridMain;
	private List<Transform> itemList = new List<Transform>();

	void Start () {
		Time.timeScale = 1f;
		// Building the grid waits 0.1s before creating the items and repositioning the grid.
		DOTween.Sequence ().AppendInterval (0.1f).AppendCallback (() => {
			for (int i = 0; i < MAX_LEVEL; i++) {
				GameObject go = NGUITools.AddChild(gridMain.gameObject, itemLevel); 
				MapItem mi = go.GetComponent<MapItem>();
				// For example, with a maximum level of 3, indices 0 to 2 (Levels 1–3) are unlocked
				// and the rest are locked.
				if(i < GameSharedPref.GetMaxLevel())
					mi.SetLevel(i,false);
				else
					mi.SetLevel(i,true);
				itemList.Add(go.transform);
			}
			gridMain.Reposition();
			// This relies on GetMaxLevel being between 1 and MAX_LEVEL; any other value indexes
			// outside itemList.
			gridMain.transform.localPosition = new Vector3(-itemList[GameSharedPref.GetMaxLevel()-1].transform.localPosition.x,gridMain.transform.localPosition.y);
		});
	
	}

	public void OnClickBack(){
		SoundManager.Instance.PlaySound ("smb_click", 0.5f, () => {
			SceneManager.LoadScene("MenuScene");
		});
	}
}
