/*
 * Hero body forms, stored as ints; 0, the unsaved default, is Small.
 */
namespace Rooster
{
	public enum MarioBodyEnum
	{
		Small,
		Big,
		BigFire
	}
}
