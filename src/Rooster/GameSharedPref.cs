/*
 * Reads and writes the player's progress in PlayerPrefs, each value under its own key: current and
 * highest unlocked level, score, coins, lives, a score counter for lives, body form and a
 * first-run flag. Both levels read as 1 when never saved, and every other int reads as 0. GetWorld
 * is simply the max level. Passlevel can only raise the max level, while ResetWorld puts it back
 * to 1 together with the current level and 3 lives.
 */
using UnityEngine;

namespace Rooster
{
	// The saved game, kept in PlayerPrefs.
	public static class GameSharedPref
	{
		private const string CURRENT_LEVEL = "pref_current_level";
		private const string MAX_LEVEL = "pref_max_level";
		private const string SCORE = "pref_score";
		private const string COIN = "pref_coin";
		private const string LIFE = "pref_life";
		private const string SCORE_LIFE = "pref_score_life";
		private const string BODY = "pref_body_mario";
		private const string FIRST = "pref_first_done";

		public static int GetCurrentLevel()
		{
			return PlayerPrefs.GetInt(CURRENT_LEVEL, 1);
		}

		public static void SetCurrentLevel(int level)
		{
			PlayerPrefs.SetInt(CURRENT_LEVEL, level);
		}

		public static int GetMaxLevel()
		{
			return PlayerPrefs.GetInt(MAX_LEVEL, 1);
		}

		/// <summary>
		/// Always writes 1, the first level; the max level is raised only through Passlevel.
		/// </summary>
		public static void SetMaxLevel()
		{
			PlayerPrefs.SetInt(MAX_LEVEL, 1);
		}

		// Unlocks the level after the one passed; the max level never goes down.
		public static void Passlevel(int level)
		{
			// Passing level 3 with max 2 stores 4; passing 3 again once max is 5 changes nothing,
			// and passing MAX_LEVEL itself unlocks nothing further.
			if (level < MapManager.MAX_LEVEL && level + 1 > GetMaxLevel())
			{
				PlayerPrefs.SetInt(MAX_LEVEL, level + 1);
			}
		}

		public static int GetWorld()
		{
			return GetMaxLevel();
		}

		// A new game after a game over: world 1 and 3 lives.
		public static void ResetWorld()
		{
			SetMaxLevel();
			SetCurrentLevel(1);
			SetLife(3);
		}

		public static int GetScore()
		{
			return PlayerPrefs.GetInt(SCORE);
		}

		public static void SetScore(int score)
		{
			PlayerPrefs.SetInt(SCORE, score);
		}

		public static int GetCoin()
		{
			return PlayerPrefs.GetInt(COIN);
		}

		public static void SetCoin(int coin)
		{
			PlayerPrefs.SetInt(COIN, coin);
		}

		public static int GetLife()
		{
			return PlayerPrefs.GetInt(LIFE);
		}

		public static void SetLife(int life)
		{
			PlayerPrefs.SetInt(LIFE, life);
		}

		public static int GetScoreLife()
		{
			return PlayerPrefs.GetInt(SCORE_LIFE);
		}

		public static void SetScoreLife(int score)
		{
			PlayerPrefs.SetInt(SCORE_LIFE, score);
		}

		public static void ResetScoreLife()
		{
			SetScoreLife(0);
		}

		/// <summary>
		/// An unsaved body reads as 0, which casts to Small.
		/// </summary>
		public static MarioBodyEnum GetBodyMario()
		{
			return (MarioBodyEnum)PlayerPrefs.GetInt(BODY);
		}

		public static void SetBodyMario(MarioBodyEnum body)
		{
			PlayerPrefs.SetInt(BODY, (int)body);
		}

		/// <summary>
		/// True until SetFirst has stored 1.
		/// </summary>
		public static bool IsFirst()
		{
			return PlayerPrefs.GetInt(FIRST) == 0;
		}

		public static void SetFirst()
		{
			PlayerPrefs.SetInt(FIRST, 1);
		}
	}
}
