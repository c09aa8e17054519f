/*
 * Holds per-card display flags as sbyte values, with the constructor setting Active, ShowFront,
 * Highlighted and Enabled to 1 and every other flag to 0.
 */
using Microsoft.Xna.Framework;

namespace CardGame2
{
	public struct CardViewState
	{
		public sbyte ShowBack;
		public sbyte Active;
		public sbyte Dimmed;
		public sbyte Hidden;
		public sbyte Pressed;
		public sbyte Flipped;
		public sbyte ShowFront;
		public sbyte Locked;
		public sbyte Highlighted;
		public sbyte Selected;
		public sbyte Enabled;
		public sbyte Dragging;
		public sbyte Marked;
		/// <summary>
		/// These defaults apply only when this constructor is called with an argument, such as new
		/// CardViewState(0). Plain new CardViewState() gives all zeros.
		/// </summary>
		public CardViewState(byte unused = 0)
		{
			ShowBack = 0;
			Active = 1;
			Dimmed = 0;
			Hidden = 0;
			Pressed = 0;
			Flipped = 0;
			ShowFront = 1;
			Locked = 0;
			Highlighted = 1;
			Selected = 0;
			Enabled = 1;
			Dragging = 0;
			Marked = 0;
		}
	}
}
