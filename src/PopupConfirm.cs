/*
 * Reusable yes/no dialog. Show fades it in, fills the title and message, shows both buttons and
 * stores the callbacks. It returns itself so a caller can chain a hide-button call. Either click
 * runs its callback, if one is set, and then fades the dialog out.
 */
using Rooster;
using UnityEngine;

public class PopupConfirm : SingletonGame<PopupConfirm>
{
    public UILabel txtTitle;
    public UILabel txtMessage;

    public GameObject ButtonYes;
    public GameObject ButtonNo;
    public UIGrid GridButton;

    public TweenAlpha fade;
    public TweenPosition popup;

    System.Action OnActionYes;
    System.Action OnActionNo;

    /// <summary>
    /// With no No callback, a No click only hides the popup.
    /// </summary>
    public PopupConfirm Show(string title, string message, System.Action OnActionYes)
    {
        return Show(title, message, OnActionYes, null);
    }

    public PopupConfirm Show(string title, string message, System.Action OnActionYes, System.Action OnActionNo)
    {
        fade.gameObject.SetActive(true);
        fade.PlayForward();

        popup.gameObject.SetActive(true);
        popup.PlayForward();

        // Both buttons come back on every Show, so hiding one must come after Show; the grid is
        // repositioned to close the gap.
        ButtonYes.SetActive(true);
        ButtonNo.SetActive(true);
        GridButton.Reposition();

        txtTitle.text = title;
        txtMessage.text = message;

        // Overwrites any callbacks left from an earlier Show.
        this.OnActionYes = OnActionYes;
        this.OnActionNo = OnActionNo;

        return this;
    }

    public void HideButtonYes()
    {
        ButtonYes.SetActive(false);
        GridButton.Reposition();
    }

    public void HideButtonNo()
    {
        ButtonNo.SetActive(false);
        GridButton.Reposition();
    }

    public void HideButton()
    {
        HideButtonYes();
        HideButtonNo();
    }

    public void OnClickYes()
    {
        if (OnActionYes != null)
        {
            OnActionYes.Invoke();
        }

        Hide();
    }

    public void OnClickNo()
    {
        if (OnActionNo != null)
        {
            OnActionNo.Invoke();
        }
        
        Hide();
    }

    void Hide()
    {
        fade.PlayReverse();
        popup.PlayReverse();
        
        // The objects are deactivated 0.5s later so the reverse tweens can play first.
        Run.After(0.5f, () =>
        {
            fade.gameObject.SetActive(false);
            popup.gameObject.SetActive(false);
        });
    }
}
