/*
 * Formats a count of seconds as minutes and two-digit seconds.
 */
namespace Rooster
{
	public class StringUtils
	{
		// 90 gives "1:30".
		public static string ConvertSecondToTimer(int seconds)
		{
			return string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
		}
	}
}
