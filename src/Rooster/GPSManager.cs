/*
 * Wraps Google Play Games for sign-in, leaderboards and achievements, driven by inspector flags.
 * Start activates the platform and, when asked, tries a silent sign-in. The show methods sign in
 * first when needed and open their UI only after a successful sign-in, while score and achievement
 * reports return quietly if no one is signed in.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Rooster
{
	public class GPSManager : SingletonGame<GPSManager>
	{
		public bool IsActive;

		public bool				IsAuthenticate;

		public List<string> LeaderBoards;

		void Start()
		{
			if (IsActive)
			{
				PlayGamesPlatform.Activate();

				if (IsAuthenticate)
				{
					if (!PlayGamesPlatform.Instance.IsAuthenticated())
					{
						Authenticate(null);
					}
				}
			}
		}

		/// <summary>
		/// Runs the callback only when sign-in succeeds and a callback was given; on failure
		/// nothing is called, so the requested UI never opens.
		/// </summary>
		void Authenticate(Action callback)
		{
			Social.localUser.Authenticate((bool success) =>
			{
				if (success && callback != null)
				{
					callback();
				}
			});
		}

		public void AuthenticateAndShowLeaderBoard()
		{
			if (!PlayGamesPlatform.Instance.IsAuthenticated())
			{
				Authenticate(ShowAllLeaderBoard);
			}
			else
			{
				ShowAllLeaderBoard();
			}
		}

		public void ShowLeaderBoard(string leaderBoard)
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoard);
		}

		public void ShowAllLeaderBoard()
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}

		public void UnLockAchievement(string achievement, Action callBackSuccess)
		{
			if (!PlayGamesPlatform.Instance.IsAuthenticated())
			{
				return;
			}

			PlayGamesPlatform.Activate();

			Social.ReportProgress(achievement, 100, success => {
				
				if (success && callBackSuccess != null)
				{
					callBackSuccess();
				}
			});
		}

		public void ShowAchievementUI()
		{
			if (!PlayGamesPlatform.Instance.IsAuthenticated())
			{
				Authenticate(Social.ShowAchievementsUI);
			}
			else
			{
				Social.ShowAchievementsUI();
			}
		}

		/// <summary>
		/// The report's result is discarded, so a failed submit gives no sign to the caller.
		/// </summary>
		public void PutScore(long score, string leaderBoard)
		{
			if (!PlayGamesPlatform.Instance.IsAuthenticated())
			{
				return;
			}

			PlayGamesPlatform.Activate();
			Social.ReportScore(score, leaderBoard, success => {});
		}

		/// <summary>
		/// Total score goes to LeaderBoards[0] and PutTotalLevel uses LeaderBoards[1], so the list
		/// needs at least two entries in that order.
		/// </summary>
		public void PutTotalHighScore()
		{
			PutScore(GameSharedPref.GetScore(), LeaderBoards[0]);
		}

		public void PutTotalLevel()
		{
			PutScore(GameSharedPref.GetMaxLevel(), LeaderBoards[1]);
		}
	}
}
