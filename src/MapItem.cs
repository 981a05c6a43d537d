/*
 * One level button on the map. It shows a one-based level number and a locked or unlocked sprite.
 * When unlocked, a click stores the level and loads the loading scene once the click sound ends.
 */
using UnityEngine;
using Rooster;

public class MapItem : MonoBase {

	UISprite spriteMain;
	public UILabel txtLevel;
	public GameObject lockSprite;
	bool isLock = false;
	int level;

	public void SetLevel(int i, bool isLock){
		if(spriteMain == null)
			spriteMain = GetComponent<UISprite>();
		// i is zero-based: i = 0 shows "Level 1" and stores level 1.
		txtLevel.text = "Level " + (i+1);
		this.isLock = isLock;
		level = i+1;
		if(isLock){
			spriteMain.spriteName = "level_item_disable";
			lockSprite.SetActive(true);
		}else{
			spriteMain.spriteName = "level_item";
			lockSprite.SetActive(false);
		}
	}

	public void OnClick () {
		if(!isLock){
			GameSharedPref.SetCurrentLevel(level);
			SoundManager.Instance.PlaySound ("smb_click", 0.5f, () =>{
				Application.LoadLevel("LoadingGameScene");
			});
		}
	}
}
