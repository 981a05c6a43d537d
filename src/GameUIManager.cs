/*
 * Keeps the in-level HUD for score, lives and coins in step with stored progress, and opens the
 * win, lose and pause popups. Start seeds the running totals from GameSharedPref. Each Update
 * method then adds a delta, refreshes its text and writes the new total back at once. Score also
 * feeds a separate counter that grants a life at 10000. Losing a life schedules a return to the
 * map, or a game over when no lives remain. Every popup is shown over a shared root and block
 * overlay.
 */
using Rooster;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameUIManager : SingletonGame<GameUIManager>
{
    public GameObject UIRoot;
    public GameObject block;

    [Header("Danh sách popup")] 
    public GameObject popupWin;
    public GameObject popupLose;
    public GameObject popupSettings;

    [Header("Danh sách text và ui")] 
    public TextMeshPro txtScore;

    public TextMeshPro txtTimer;
    public TextMeshPro txtLife;
    public TextMeshPro txtCoin;
    public tk2dButton buttonPause;

    [HideInInspector] public int totalScore;
    [HideInInspector] public int totalLife;
    [HideInInspector] public int totalCoin;

    /// <summary>
    /// Must run before any Update call, since the totals below start at zero and the Update methods
    /// add onto them.
    /// </summary>
    private void Start()
    {
		txtScore.text = GameSharedPref.GetScore().ToString();
		txtLife.text = GameSharedPref.GetLife().ToString();
		txtCoin.text = GameSharedPref.GetCoin().ToString();

		totalScore = GameSharedPref.GetScore();
		totalLife = GameSharedPref.GetLife();
		totalCoin = GameSharedPref.GetCoin();

		buttonPause.ButtonDownEvent += OnClickPause;
    }

    void ShowRoot()
    {
        this.UIRoot.SetActive(true);
        block.SetActive(true);
    }

    /// <summary>
    /// Only HidePopupSettings calls this here; the win and lose popups leave the root and block up
    /// until a scene load.
    /// </summary>
    void HideRoot()
    {
        this.UIRoot.SetActive(false);
        block.SetActive(false);
    }

    public void ShowPopupWin()
    {
        ShowRoot();
        popupWin.SetActive(true);
        PopupWin.Instance.Show();
    }

    public void ShowPopupLose()
    {
        ShowRoot();
        popupLose.SetActive(true);
        PopupLose.Instance.Show();
    }
    
    public void ShowPopupSettings()
    {
        ShowRoot();
        popupSettings.SetActive(true);
        PopupSettings.Instance.Show();
    }

    public void HidePopupSettings()
    {
        HideRoot();
        popupSettings.SetActive(false);
    }

    public void UpdateScore(int score)
    {
        totalScore += score;
        txtScore.text = totalScore.ToString();
        GameSharedPref.SetScore(totalScore);

        // This counter is separate from the score total. For example, at 9800, adding 500 gives
        // 10300, which plays the life sound, adds one life and resets the counter.
        GameSharedPref.SetScoreLife(GameSharedPref.GetScoreLife() + score);
        if (GameSharedPref.GetScoreLife() >= 10000)
        {
            SoundTrack.EatLife();
            // The delta is positive, so neither death branch in UpdateLife runs.
            UpdateLife(1);
            GameSharedPref.ResetScoreLife();
        }
    }

    public void UpdateLife(int life)
    {
        totalLife += life;
        txtLife.text = totalLife.ToString();
        GameSharedPref.SetLife(totalLife);

        // A life lost with lives still left: the ads manager gets "lose" after 1s, and the map
        // scene loads after 3s.
        if (life < 0 && totalLife > 0)
        {
            Run.After(1f, () => { SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("lose"); });
            SoundManager.Instance.PlaySound("smb_mariodie");
            SoundManager.Instance.StopAllMusic();
            LevelManager.Instance.StopAllCoroutines();
            Run.After(3f, () =>
            {
                SceneManager.LoadScene("MapScene");
            });
        }

        // Game over: world progress is reset, the game-over sound plays at 3s, and the map loads
        // 3.5s after that, about 6.5s in all.
        if (totalLife <= 0)
        {
            SoundManager.Instance.PlaySound("smb_mariodie");
            SoundManager.Instance.StopAllMusic();
            LevelManager.Instance.StopAllCoroutines();
            GameSharedPref.ResetWorld();
            Run.After(1f, () => { SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("lose"); });
            Run.After(3f, () =>
            {
                SoundManager.Instance.PlaySound("smb_gameover");
                Run.After(3.5f, () =>
                {
                    SceneManager.LoadScene("MapScene");
                });
                
            });
        }
    }

    public void UpdateCoin(int coin)
    {
        totalCoin += coin;
        txtCoin.text = totalCoin.ToString();
        GameSharedPref.SetCoin(totalCoin);
    }

    void OnClickPause(tk2dButton source)
    {
        // Pausing is refused once the player is dead or the level is finished.
        if (ControllerManager.player.IsDeath) return;
        if (ControllerManager.Instance.isFinish) return;
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("pause");
        SoundManager.Instance.PlaySound("smb_pause");
        // The settings popup sets timeScale to 0, freezing play until it is hidden.
        ShowPopupSettings();
    }
}
