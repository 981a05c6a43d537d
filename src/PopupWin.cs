/*
 * Win popup. Show sends the win action, plays victory music and schedules five firework effects
 * half a second apart, starting at 2s. It also stops the controller, fills the labels from the HUD
 * totals and level timer, saves coins and score, marks the level passed, posts the high score and
 * reports a LevelPass event. The buttons do nothing until the last firework at 4s sets IsOpen.
 */
using System.Collections.Generic;
using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupWin : SingletonGame<PopupWin>, IPopupBase
{
    public UILabel txtTimer;
    public UILabel txtCoin;
    public UILabel txtScore;
    public List<GameObject> effectList;

    private bool IsOpen = false;
    public void Show()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("win");
        
        SoundTrack.Victory();
        
        Run.After(2f, () =>
        {
            SoundTrack.FireWork();
            // effectList needs at least five entries, indexed 0 to 4.
            effectList[0].SetActive(true);
        });
        
        Run.After(2.5f, () =>
        {
            SoundTrack.FireWork();
            effectList[1].SetActive(true);
        });
        
        Run.After(3f, () =>
        {
            SoundTrack.FireWork();
            effectList[2].SetActive(true);
        });
        
        Run.After(3.5f, () =>
        {
            SoundTrack.FireWork();
            effectList[3].SetActive(true);
        });

        Run.After(4f, () =>
        {
            SoundTrack.FireWork();
            effectList[4].SetActive(true);
            // The buttons open only after the fifth effect.
            IsOpen = true;
        });


        Run.After(UnityEngine.Random.Range(5f, 6.5f), () =>
        {
        });
        
        ControllerManager.Instance.DeactiveController();
        
        txtScore.text = GameUIManager.Instance.totalScore.ToString();
        txtCoin.text = GameUIManager.Instance.totalCoin.ToString();
        // Turns the level time in seconds into display text.
        txtTimer.text = StringUtils.ConvertSecondToTimer(LevelManager.Instance.time);
        
        // Lưu Coin + score
        GameSharedPref.SetCoin(GameUIManager.Instance.totalCoin);
        GameSharedPref.SetScore(GameUIManager.Instance.totalScore);
        
        // pass Level
        GameSharedPref.Passlevel(GameSharedPref.GetCurrentLevel());
        GPSManager.Instance.PutTotalHighScore();
        
        GoogleAnalyticManager.Instance.ReportEvent("LevelPass", "Level" + GameSharedPref.GetCurrentLevel());
    }

    public void Hide()
    {
    }

    public void OnClickNext()
    {
		// Each button checks IsOpen before sending its ads action, so early taps send nothing at
		// all.
		if (!IsOpen) return;
		SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("next");
		
        // At MAX_LEVEL the ads action still fires, but no level is set and nothing loads.
        if (GameSharedPref.GetCurrentLevel() + 1 <= MapManager.MAX_LEVEL)
        {
            GameSharedPref.SetCurrentLevel(GameSharedPref.GetCurrentLevel() + 1);
            SoundManager.Instance.PlaySound("smb_click", 0.5f, () => { Application.LoadLevel("LoadingGameScene"); });
        }
    }

    public void OnClickMenu()
    {
		if (!IsOpen) return;
		SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("menu");
		
        SoundManager.Instance.PlaySound("smb_click", 0.5f, () => { Application.LoadLevel("MenuScene"); });
    }

    public void OnClickLevels ()
    {
		if (!IsOpen) return;
		SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("map");
		
		SoundManager.Instance.PlaySound("smb_click", 0.5f, () => { Application.LoadLevel("LevelScene"); });
    }
}
