/*
 * Declares a game singleton with no members beyond what SingletonGame gives.
 */
using Rooster;

namespace Rooster
{
	public class RoosterFacebookManager : SingletonGame<RoosterFacebookManager>
	{
	}
}
