/*
 * Contract for a bullet that moves in a direction and removes itself.
 */
namespace Rooster
{
	public interface IBullet
	{
		void Move(DirectionEnum direction);

		void DestroyBullet();
	}
}
