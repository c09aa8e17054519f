using CardGame;

namespace App.Layouts
{
	/// <summary>
	/// A framed shape drawn from the skin, which may carry text: the panels, frames and group
	/// headers of the generated pages.
	/// </summary>
	public class ShapeControl : CardGame.TextBox
	{
		public ShapeControl(Panel panel, string name, string style, string text, Engine.Dimension bounds)
			: base(panel, name, Slot.NoSlot, style, text, bounds)
		{
		}
	}
}
