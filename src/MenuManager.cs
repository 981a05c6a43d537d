/*
 * Drives the main menu: it wires the button handlers, does first-run setup, syncs the music and
 * sound toggle sprites, starts menu music and shows the banner ad. Each button plays a click
 * sound, and scene loads or leaderboard opening are passed as that sound's callback. Escape opens
 * an exit confirmation behind the block overlay.
 */
using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuManager : SingletonGame<MenuManager>
{
	public tk2dButton btnPlay;
	public tk2dButton btnMusic;
	public tk2dButton btnSound;
	public tk2dButton btnFacebook;
	public tk2dButton btnRank;

	public bool clearData;
	public GameObject block;

	// Use this for initialization
	void Start ()
	{
		// When set, all saved prefs are wiped before the first-run check below.
		if (clearData)
		{
			PlayerPrefs.DeleteAll();
		}

		// Resets the time scale, since the pause popup sets it to 0 and can load this scene
		// directly.
		Time.timeScale = 1f;
		btnPlay.ButtonDownEvent += OnClickPlay;
		btnMusic.ButtonDownEvent += OnClickMusic;
		btnSound.ButtonDownEvent += OnClickSound;
		btnFacebook.ButtonDownEvent += OnClickFacebook;
		btnRank.ButtonDownEvent += OnClickRank;

		// Runs once: the player starts with three lives and with music and sound on, and then the
		// first run is marked done.
		if (GameSharedPref.IsFirst())
		{
			GameSharedPref.SetMaxLevel();
			GameSharedPref.SetLife(3);
			SoundManager.Instance.MusicOn();
			SoundManager.Instance.SoundOn();
			GameSharedPref.SetFirst();
		}

		// Each sprite-name pair gives a toggle's enabled and disabled look.
		SoundManager.Instance.StartMusic_ToolKit2D(btnMusic.GetComponent<tk2dSprite>(), "music_enable", "music_disable");
		SoundManager.Instance.StartSound_Toolkit2D(btnSound.GetComponent<tk2dSprite>(), "sound_enable", "sound_disable");

        SoundTrack.MusicMenu();
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.ShowBanner();
    }

	private void OnClickRank(tk2dButton source)
	{
		SoundManager.Instance.PlaySound("smb_click", 0.5f, () => { GPSManager.Instance.AuthenticateAndShowLeaderBoard(); });
	}

	public void OnClickPlay(tk2dButton btn)
	{
		SoundManager.Instance.PlaySound("smb_click", 0.5f, () => { SceneManager.LoadScene("MapScene"); });
	}

	public void OnClickMusic(tk2dButton btn)
	{
		SoundManager.Instance.PlaySound("smb_click");
		SoundManager.Instance.ButtonMusic_Toolkit2D(btnMusic.GetComponent<tk2dSprite>(), "music_enable", "music_disable");
		SoundTrack.MusicMenu();
	}

	public void OnClickSound(tk2dButton btn)
	{
		SoundManager.Instance.PlaySound("smb_click");
		SoundManager.Instance.ButtonSound_Toolkit2D(btnSound.GetComponent<tk2dSprite>(), "sound_enable", "sound_disable");
	}

	public void OnClickFacebook(tk2dButton btn)
	{
		SoundManager.Instance.PlaySound("smb_click");
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			block.SetActive(true);
			// Both callbacks hide the block, and only Yes quits. Pressing Escape again reopens the
			// popup and replaces the stored callbacks.
			PopupConfirm.Instance.Show("Exit Game", "Are you sure exit games?", () =>
			{ 
				block.SetActive(false);
				Application.Quit();
			}, () => { block.SetActive(false); });
		}
	}

	public void ShowBlock()
	{
		block.SetActive(true);
	}
	
	public void HideBlock()
	{
		block.SetActive(false);
	}
}
