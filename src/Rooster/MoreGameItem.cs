/*
 * One entry in the list of other games: SetItemData fills its label and icon, and a click reports
 * an analytics event, then launches the game if installed or opens its store page.
 */
using UnityEngine;

namespace Rooster
{
	public class MoreGameItem : MonoBehaviour {

		public UILabel txtName;
		public UILabel txtDownload;
		public UITexture image;
		public string packageName;

		public GameObject loading;
		public GameObject gameIcon;

		void Start()
		{
			loading.SetActive(false);
		}

		void OnClick()
		{
			SingletonGame<GoogleAnalyticManager>.Instance.ReportEvent("ClickCrossAds",packageName + " || " + txtName.text);

			if (AmberGame.Utils.Installed(packageName))
			{
				AmberGame.Utils.Lauch(packageName);
			}
			else
			{
				AmberGame.Utils.OpenMarket(packageName);
			}
		}

		public void SetItemData(string icon, string gameName, bool instaled, string packageName)
		{
			// Only installed games change style; for the rest the prefab's own label color and
			// download text stay.
			if (instaled)
			{
				txtName.color = Color.black;
				txtDownload.text = "Play Now";
				gameIcon.SetActive(true);
			}

			this.packageName = packageName;
			txtName.text = gameName;
			loading.SetActive(true);

			// The icon is fetched once per item; a null result leaves the loading indicator shown.
			if (image.mainTexture == null)
			{
				StartCoroutine(DownloadTexture.Download(icon, texture =>
				{
					if (texture != null)
					{
						loading.SetActive(false);
						image.mainTexture = texture;
					}
					else
					{
						loading.SetActive(true);
					}
				}));
			}
		}
	}
}
