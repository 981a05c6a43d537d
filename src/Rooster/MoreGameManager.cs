/*
 * Builds and toggles the panel of other games. SetData creates one item per game in the grid,
 * keeps the array in a static cache so a later instance can rebuild from it in Start, and counts
 * games not installed. Notify shows that count as a badge, and RefreshInstall recounts it.
 */
using UnityEngine;
using AmberRespone;

namespace Rooster
{
	public class MoreGameManager : SingletonGame<MoreGameManager> {

		public ScreenType type;

		public TweenPosition mainPanel;
		public GameObject fade;

		public GameObject itemPrefL;
		public GameObject itemPrefP;

		public UIGrid grid;

		public GameObject notifyIcon;
		public UILabel txtNotify;
		public GameObject commingSoon;

		public static MoreGameData[] moreGameCache;

		private bool isShow;
		private int nNotInstall;
		private MoreGameData[] moreGames;

		void Start()
		{
			if (moreGameCache != null && moreGameCache.Length > 0)
			{
				mainPanel.gameObject.SetActive(true);
				SetData(moreGameCache);
			}
			else
			{
				mainPanel.gameObject.SetActive(false);
			}
		}

		public void OnClickButton()
		{
			SoundManager.Instance.PlaySound("btn_moregame");

			// isShow flips after the branch, so the first click shows the panel and block, the
			// next hides them.
			if (!isShow)
			{
				MenuManager.Instance.ShowBlock();
				fade.SetActive(true);
				mainPanel.PlayForward();
			}
			else
			{
				MenuManager.Instance.HideBlock();
				fade.SetActive(false);
				mainPanel.PlayReverse();
			}

			isShow = !isShow;
			Notify();
		}

		public void SetData(MoreGameData[] moreGames)
		{
			// Null or empty data shows the coming-soon marker and leaves the cache, items and
			// count as they were.
			if (moreGames == null || moreGames.Length == 0)
			{
				commingSoon.SetActive(true);
				return;
			}

			mainPanel.gameObject.SetActive(true);

			moreGameCache  = moreGames;

			commingSoon.SetActive(false);

			this.moreGames = moreGames;

			foreach (var ga in moreGames)
			{
				GameObject itemObj = null;

				if (type == ScreenType.Potrait)
				{
					itemObj = NGUITools.AddChild(grid.gameObject, itemPrefP);			
				}
				else
				{
					itemObj = NGUITools.AddChild(grid.gameObject, itemPrefL);
				}
				
				var item = itemObj.GetComponent<MoreGameItem>();

				var instal = AmberGame.Utils.Installed(ga.packageName);

				// Installed games are reported to analytics; the others raise the badge count,
				// e.g. three games with one installed give a badge of 2.
				if (!instal)
				{
					nNotInstall++;
				}
				else
				{
					SingletonGame<GoogleAnalyticManager>.Instance.ReportEvent("Installed",ga.packageName + " || " + ga.name);
				}

				item.SetItemData(ga.icon, ga.name, instal, ga.packageName);
			}

			grid.Reposition();

			Notify();
		}

		private void Notify()
		{
			if (nNotInstall > 0)
			{
				notifyIcon.SetActive(true);
				txtNotify.text = nNotInstall.ToString();
			}
			else
			{
				notifyIcon.SetActive(false);
			}
		}

		/// <summary>
		/// Needs SetData to have run with data first, since moreGames is null until then.
		/// </summary>
		public void RefreshInstall()
		{
			nNotInstall = 0;

			foreach (var ga in moreGames)
			{
				var instal = AmberGame.Utils.Installed(ga.packageName);

				if (!instal)
				{
					nNotInstall++;
				}
			}

			Notify();
		}
	}
}
