namespace CardGame
{
	/// <summary>
	/// The notifications the flow hands to every page once a frame while the table is drawn
	/// (TableController: before the view is drawn, after it, after the overlays), and the help
	/// request.
	/// </summary>
	public enum InputEvent
	{
		None = 0,
		BeforeDraw = 1,
		Drawn = 2,
		AfterDraw = 3,
		Help = 4,
		aJp = BeforeDraw,
		aJQ = Drawn,
		aJq = AfterDraw,
	}
}
