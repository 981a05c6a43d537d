/*
 * Left, right or random direction, as taken by IBullet.Move.
 */
namespace Rooster
{
	public enum DirectionEnum
	{
		Left,
		Right,
		Random
	}
}
