/*
 * Contract for a popup that can be shown and hidden.
 */
namespace Rooster
{
	public interface IPopupBase
	{
		void Show();

		void Hide();
	}
}
