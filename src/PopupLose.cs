/*
 * Lose popup. Show notifies the ads manager, plays the lose track, disables the controller and
 * reveals an effect after 0.2s. Each button sends its ads action, then loads its scene as the
 * click sound's callback.
 */
using Rooster;
using UnityEngine;

public class PopupLose : SingletonGame<PopupLose>, IPopupBase
{
    public GameObject effect;
    public void Show()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("lose");
        SoundTrack.Lose();
        Run.After(.2f, () =>
        {
            effect.SetActive(true);
        });
        
        Run.After(UnityEngine.Random.Range(1f, 1.5f), () =>
        {
        });
        ControllerManager.Instance.DeactiveController();
        
        // The label is "Level" joined to the current level, so level 5 gives "Level5".
        GoogleAnalyticManager.Instance.ReportEvent("LevelFailed", "Level" + GameSharedPref.GetCurrentLevel());
    }

    public void Hide()
    {
    }

    public void OnClickReplay()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("reload");
        // Replay goes through the loading scene rather than straight to the game scene.
        SoundManager.Instance.PlaySound("smb_click", 0.5f, () => { Application.LoadLevel("LoadingGameScene"); });
    }

    public void OnClickMenu()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("menu");
        SoundManager.Instance.PlaySound("smb_click", 0.5f, () => { Application.LoadLevel("MenuScene"); });
    }

    public void OnClickLevels()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("map");
        SoundManager.Instance.PlaySound("smb_click", 0.5f, () => { Application.LoadLevel("LevelScene"); });
    }
}
