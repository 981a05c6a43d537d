/*
 * Pause popup. Show plays the fade and scale tweens forward and freezes time. Hide reverses them
 * and, when the scale tween finishes, restores time and lets GameUIManager hide its root.
 */
using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupSettings : SingletonGame<PopupSettings>, IPopupBase
{
    public TweenAlpha fade;
    public TweenScale popup;

    private EventDelegate eventD;
    public void Show()
    {
        // Drops the finish hook from a prior Hide, so the end of the forward tween does not call
        // FinishHide.
        popup.RemoveOnFinished(eventD);

        fade.PlayForward();
        popup.PlayForward();
        
        Time.timeScale = 0f;
        
    }

    public void Hide()
    {
        fade.PlayReverse();
        popup.PlayReverse();

        eventD = new EventDelegate(FinishHide);
        popup.AddOnFinished(eventD);
    }

    void FinishHide()
    {
        Time.timeScale = 1f;
        GameUIManager.Instance.HidePopupSettings();
    }

    public void OnClickResume()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("resume");
        Hide();
    }

    public void OnClickMenu()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("menu");
        // The time scale is still 0 here; MenuManager.Start sets it back to 1.
        SceneManager.LoadScene("MenuScene");
    }

    public void OnClickReplay()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("reload");
        SceneManager.LoadScene("MainGameScene");
    }
}
