using System;
using System.Collections;
using UnityEngine;

namespace Rooster
{
	public class DownloadTexture
	{
		// Hands the texture to the callback, or null when the download failed.
		public static IEnumerator Download(string url, Action<Texture2D> callback)
		{
			WWW www = new WWW(url);
			while (!www.isDone)
			{
				yield return null;
			}
			callback(string.IsNullOrEmpty(www.error) ? www.texture : null);
		}
	}
}
