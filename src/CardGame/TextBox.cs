/*
 * Handles keyboard, gamepad and scroll input for an editable text box and declares its nested
 * delegates, enums and state types. Typed characters go through InsertChar, which catches the copy
 * and paste shortcuts and filters by input mode. Caret and deletion keys go through HandleKey, and
 * key events and scroll deltas are turned into PressKey calls. Each edit here builds a new string
 * around State.CaretPos and passes it to ReplaceText, which runs the Keys check, enforces the
 * length limit, clamps the caret, refreshes layout, may record history and raises a Text change.
 * State.Buffer and State.CaretPos are the state all these methods share.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using App.Display;
using App.Packing;
using Layouts;
using StringResources;

namespace CardGame
{
	public partial class TextBox
	{
		/// <summary>
		/// Returns true when the character was consumed, including when it is dropped because the
		/// box is full. Returns false when it is rejected or when other handling should see it. The
		/// copy and paste shortcuts are checked before the general modifier test, so they are not
		/// swallowed by it.
		/// </summary>
		private bool InsertChar(char character, InputKey? key = null)
		{
			if (character == 'c' || character == 'C')
			{
				// Copy needs Control and paste needs Command, each with neither Shift nor Alt
				// held.
				if (Keyboard.IsControlDown() && !Keyboard.IsShiftDown() && !Keyboard.IsAltDown())
				{
					CopyText();
					return true;
				}
			}
			if (character == 'v' || character == 'V')
			{
				if (Keyboard.IsCommandDown() && !Keyboard.IsShiftDown() && !Keyboard.IsAltDown())
				{
					PasteText();
					return true;
				}
			}
			// Any other held modifier leaves the character unconsumed and the text unchanged.
			if (Keyboard.IsModifierHeld())
				return false;

			if (State.Buffer.Text == null)
			{
				Logger.Warn(null);
				return false;
			}

			int length = State.Buffer.Text.Length;
			// A null MaxLength, or one of zero or less, means no limit. A full box still returns
			// true, so the keystroke is eaten without an insertion.
			if (State.MaxLength.HasValue && State.MaxLength.Value > 0 && length >= State.MaxLength.Value)
				return true;

			if (State.Mode == InputMode.Integer || State.Mode == InputMode.Decimal)
			{
				// Minus and point are recognised from either the key code or the character, so
				// either source is enough.
				bool isMinus = key == InputKey.Minus || character == '-';
				bool isPoint = key == InputKey.Period || character == '.';
				bool isDigit = character >= '0' && character <= '9';

				if (State.Mode == InputMode.Integer)
				{
					// A minus is accepted only as the first character of an empty buffer.
					if (isMinus && length != 0)
						return false;
					if (!isDigit && !isMinus && !isPoint)
						return false;
					// Rejects a second minus. The empty-buffer test above already ensures the
					// buffer is non-empty here whenever isMinus holds.
					for (int i = 0; i < length; i++)
					{
						if (State.Buffer.Text[i] == '-' & isMinus)
							return false;
					}
					for (int i = 0; i < length; i++)
					{
						// The | binds tighter than &&, so a point or a minus is rejected once the
						// text already holds a point.
						if (State.Buffer.Text[i] == '.' && isPoint | isMinus)
							return false;
					}
				}

				if (State.Mode == InputMode.Decimal)
				{
					if (!isDigit && !isPoint)
						return false;
					// Decimal mode takes no minus. A point cannot start the text or directly
					// follow another point.
					if ((length > 0 && State.Buffer.Text[length - 1] == '.') & isPoint)
						return false;
					if (length == 0 & isPoint)
						return false;
					// A digit is refused when none of the last three characters is a point. For
					// example, "12" accepts '3', but "123" refuses '4'. Likewise "1.23" accepts
					// '4' because text[1] is '.', but "1.234" refuses '5'.
					if (isDigit && length >= 3 && State.Buffer.Text[length - 3] != '.' && State.Buffer.Text[length - 2] != '.' && State.Buffer.Text[length - 1] != '.')
						return false;
				}
			}
			else if (State.Mode == InputMode.Custom)
			{
				// Custom mode only screens out the space key here. Any further check is left to
				// the Keys callback in ReplaceText.
				if (key == InputKey.Space)
					return false;
			}

			// Splices the character in at the caret, and the shift of 1 puts the caret just after
			// it.
			ReplaceText(State.Buffer.Text.Substring(0, State.CaretPos) + character.ToString() + State.Buffer.Text.Substring(State.CaretPos), 1, true);
			return true;
		}

		/// <summary>
		/// Copies the whole buffer rather than a selection. Returns false on empty text, an
		/// unavailable clipboard or a failed set.
		/// </summary>
		private bool CopyText()
		{
			if (CardUtil.IsNullOrEmpty(State.Buffer.Text))
				return false;
			if (!Clipboard.IsAvailable())
				return false;
			if (!Clipboard.SetText(State.Buffer.Text))
				return false;
			return true;
		}

		private bool PasteText()
		{
			if (!Clipboard.IsAvailable())
				return false;

			// Reads the clipboard text, then runs three StringTable replacements on it before it
			// is inserted.
			string text = Clipboard.GetText(-1);
			if (CardUtil.IsNullOrEmpty(text))
				return false;

			text = text.Replace(StringTable.PasteExclusion1(), StringTable.GetString200());
			text = text.Replace(StringTable.PasteExclusion2(), StringTable.GetString200());
			text = text.Replace(StringTable.PasteExclusion3(), StringTable.GetString200());

			// Trims the paste to the room that is left. For example, with MaxLength 10 and 7
			// characters present, a 5-character paste keeps its first 3. When the box is already
			// full it returns true without inserting.
			if (State.MaxLength.HasValue && State.MaxLength.Value > 0)
			{
				int current = TextLineExtensions.TextLength(State.Buffer);
				if (current >= State.MaxLength.Value)
					return true;
				if (text.Length + current > State.MaxLength.Value)
					text = text.Substring(0, State.MaxLength.Value - current);
			}

			// The caret advances by the length of the text after trimming, so it ends just after
			// what was pasted.
			if (!ReplaceText(State.Buffer.Text.Substring(0, State.CaretPos) + text + State.Buffer.Text.Substring(State.CaretPos), text.Length, true))
				return false;
			return true;
		}

		/// <summary>
		/// Single commit point for edits. caretShift is added to the caret, and null leaves the
		/// caret where it is. addHistory allows an undo record. Returns false only when there is no
		/// buffer or the Keys callback rejects the new text.
		/// </summary>
		private bool ReplaceText(string text, int? caretShift, bool addHistory)
		{
			if (State.Buffer == null)
			{
				Logger.Warn(null);
				return false;
			}
			// Keys acts as a validator on the whole proposed string. When it returns false the
			// buffer, caret and layout are left untouched.
			if (State.Keys != null && !State.Keys.Invoke(text))
				return false;

			State.Buffer.SetText(text);
			// Applies the length limit again after the callback, so text from any caller is cut to
			// MaxLength.
			if (State.MaxLength.HasValue && State.MaxLength.Value > 0 && State.Buffer.Text.Length > State.MaxLength.Value)
				State.Buffer.SetText(State.Buffer.Text.Substring(0, State.MaxLength.Value));

			if (caretShift.HasValue)
			{
				State.CaretPos += caretShift.Value;
				// Clamps the caret to the range 0 to the text length. For example, backspace at
				// caret 1 gives 0, and a shift past the end stops at the length.
				if (State.CaretPos < 0)
					State.CaretPos = 0;
				if (State.CaretPos > State.Buffer.Text.Length)
					State.CaretPos = State.Buffer.Text.Length;
			}

			// Layout is refreshed before the history record is made and before listeners are
			// notified.
			RefreshLayout();

			// A history entry is pushed only when every one of these conditions holds. Each entry
			// gets Position -1.
			if (addHistory && State.IsSelecting && IsHistoryEnabled(false) && CanRecordEdit())
			{
				EditRecord record = CreateEditRecord();
				record.Position = -1;
				PushEditRecord(record);
			}

			NotifyChanged();
			return true;
		}

		private bool HandleKey(InputKey key)
		{
			// Enter on an unfocused box starts editing. Every other key is ignored until the box
			// has focus.
			if (!IsFocused && key == InputKey.Enter)
			{
				BeginEdit(1);
				return true;
			}
			if (!IsFocused)
				return false;

			if (State.Buffer == null)
			{
				Logger.Error(StringTable.MissingBufferMessage());
				return false;
			}

			if (key == InputKey.Escape)
			{
				// Escape and Enter both finish editing, passing 0 and 1 respectively.
				EndEdit(0);
				return true;
			}
			if (key == InputKey.Enter)
			{
				EndEdit(1);
				return true;
			}
			if (key == InputKey.Left)
			{
				// Caret moves stay within 0 to the text length. Layout and listeners are refreshed
				// even when the caret is already at the edge.
				if (State.CaretPos > 0)
					State.CaretPos--;
				RefreshLayout();
				NotifyChanged();
				return true;
			}
			if (key == InputKey.Right)
			{
				if (State.CaretPos < State.Buffer.Text.Length)
					State.CaretPos++;
				RefreshLayout();
				NotifyChanged();
				return true;
			}
			if (key == InputKey.Home)
			{
				State.CaretPos = 0;
				RefreshLayout();
				NotifyChanged();
				return true;
			}
			if (key == InputKey.End)
			{
				State.CaretPos = State.Buffer.Text.Length;
				RefreshLayout();
				NotifyChanged();
				return true;
			}
			if (key == InputKey.Back)
			{
				// Backspace removes the character before the caret and moves the caret back one.
				// At position 0 the key is still consumed.
				if (State.CaretPos <= 0)
					return true;
				ReplaceText(State.Buffer.Text.Substring(0, State.CaretPos - 1) + State.Buffer.Text.Substring(State.CaretPos), -1, true);
				return true;
			}
			if (key == InputKey.Delete)
			{
				// Delete removes the character at the caret, so the caret shift is 0. At the end
				// of the text the key is consumed with no change.
				if (State.CaretPos >= State.Buffer.Text.Length)
					return true;
				ReplaceText(State.Buffer.Text.Substring(0, State.CaretPos) + State.Buffer.Text.Substring(State.CaretPos + 1), 0, true);
				return true;
			}
			// Up and Down are consumed without effect, presumably so they do not move focus away
			// from the box.
			if (key == InputKey.Up || key == InputKey.Down)
				return true;
			return false;
		}

		/// <summary>
		/// Maps abstract input actions onto PressKey or activation. Returns true when the action is
		/// consumed, so only unhandled cases reach the caller.
		/// </summary>
		private bool HandleKeyEvent(BoardView.KeyEvent keyEvent)
		{
			switch (keyEvent.Action)
			{
				case PageRequest.InputAction.Confirm:
					// Confirm acts on release. It activates an unfocused box, or acts as Enter on
					// a focused one.
					if (!keyEvent.IsPressed)
					{
						if (!IsFocused)
							Activate();
						else
							PressKey(InputKey.Enter);
					}
					return true;
				case PageRequest.InputAction.Menu:
				// Menu and Options are swallowed while this box handles input.
				case PageRequest.InputAction.Options:
					return true;
				case PageRequest.InputAction.Back:
					// Back is passed on when the box is unfocused. When focused it cancels, like
					// Escape, on release.
					if (!IsFocused)
						return false;
					if (!keyEvent.IsPressed)
						PressKey(InputKey.Escape);
					return true;
				case PageRequest.InputAction.NavLeft:
				case PageRequest.InputAction.NavRight:
				case PageRequest.InputAction.NavStart:
				case PageRequest.InputAction.NavEnd:
					// Nav actions count only when AllowsNavigation holds. Otherwise the case
					// breaks and the method returns false.
					if (AllowsNavigation())
					{
						if (keyEvent.IsPressed)
						{
							if (keyEvent.Action == PageRequest.InputAction.NavLeft)
								PressKey(InputKey.Left);
							if (keyEvent.Action == PageRequest.InputAction.NavRight)
								PressKey(InputKey.Right);
							if (keyEvent.Action == PageRequest.InputAction.NavStart)
								PressKey(InputKey.Home);
							if (keyEvent.Action == PageRequest.InputAction.NavEnd)
								PressKey(InputKey.End);
						}
						return true;
					}
					break;
				case PageRequest.InputAction.MoveLeft:
				case PageRequest.InputAction.MoveRight:
				case PageRequest.InputAction.MoveStart:
				case PageRequest.InputAction.MoveEnd:
					// Move actions are always consumed, but they only move the caret on press.
					if (keyEvent.IsPressed)
					{
						if (keyEvent.Action == PageRequest.InputAction.MoveLeft)
							PressKey(InputKey.Left);
						if (keyEvent.Action == PageRequest.InputAction.MoveRight)
							PressKey(InputKey.Right);
						if (keyEvent.Action == PageRequest.InputAction.MoveStart)
							PressKey(InputKey.Home);
						if (keyEvent.Action == PageRequest.InputAction.MoveEnd)
							PressKey(InputKey.End);
					}
					return true;
			}
			return false;
		}

		/// <summary>
		/// Deltas from -0.5 to 0.5 are ignored. Larger ones step the caret left or right. The
		/// scroll is still consumed when CanRepeatScroll blocks the step.
		/// </summary>
		private bool HandleScroll(float delta)
		{
			if (AllowsNavigation())
			{
				if (delta < -0.5f)
				{
					if (CanRepeatScroll(true))
						PressKey(InputKey.Left);
					return true;
				}
				if (delta > 0.5f)
				{
					if (CanRepeatScroll(true))
						PressKey(InputKey.Right);
					return true;
				}
			}
			return false;
		}

		private void OnFocusLost()
		{
			if (IsFocused)
			{
				// Losing focus cancels the edit, except on a touch device while Phase is 2.
				if (!AppEnvironment.IsTouchDevice() || State.Phase != 2)
					EndEdit(0);
			}
		}

		internal bool HasFocus()
		{
			return IsFocused;
		}

		private void NotifyChanged()
		{
			RaiseChanged(PageRequest.ChangeKind.Text);
		}

		/// <summary>
		/// A null font measures as 0. When a style is given, it is applied to the text before
		/// measuring.
		/// </summary>
		internal static float MeasureText(Font font, TextStyle style, string text)
		{
			if (font == null)
			{
				Logger.Debug(null);
				return 0f;
			}
			if (style == null)
				return font.MeasureString(text, true, true);
			return font.MeasureString(style.Apply(text), true, true);
		}

		#region DELEGATES

		public delegate void SizeChangedHandler(int index, Engine.Dimension area);

		public delegate void ValidateHandler(BoardView view, EditRecord record, int row, int column);

		public delegate void ElementHandler(Panel panel);

		public delegate bool ConfirmHandler(bool value);

		public delegate bool KeyFilter(InputKey key, TextBox textBox);

		public delegate bool KeyEventFilter(TextBox textBox, BoardView.KeyEvent keyEvent);

		public delegate void PaintHandler(TextBox textBox, in Engine.Dimension area, HudRenderer.State renderState, Engine.ColourRGBA? foreColour, int flash, object data);

		public delegate void FocusHandler(bool focused);

		public delegate void ChangedHandler();

		public delegate void ReadyHandler(TextBox textBox);

		public delegate bool ScrollHandler(float delta);

		public delegate void ValidatedHandler(TextBox textBox);

		public delegate void SizeHandler(int index, Engine.Dimension area);

		public delegate void PaintCallback(TextBox textBox, in Engine.Dimension area, HudRenderer.State renderState, Engine.ColourRGBA? foreColour, int flash, object data);

		#endregion

		#region STRUCTURES

		/// <summary>
		/// Values run from NoSlot at -1 to Slot18 at 18.
		/// </summary>
		public enum Slot : int
		{
			NoSlot = -1,
			Slot0 = 0,
			Slot1 = 1,
			Slot2 = 2,
			Slot3 = 3,
			Slot4 = 4,
			Slot5 = 5,
			Slot6 = 6,
			Slot7 = 7,
			Slot8 = 8,
			Slot9 = 9,
			Slot10 = 10,
			Slot11 = 11,
			Slot12 = 12,
			Slot13 = 13,
			Slot14 = 14,
			Slot15 = 15,
			Slot16 = 16,
			Slot17 = 17,
			Slot18 = 18,
		}

		/// <summary>
		/// Each PositionN has an odd-numbered alias one above it. Position7 is 14 and has no alias.
		/// </summary>
		public enum Placement : int
		{
			Position0 = 0,
			Position0Alias = 1,
			Position1 = 2,
			Position1Alias = 3,
			Position2 = 4,
			Position2Alias = 5,
			Position3 = 6,
			Position3Alias = 7,
			Position4 = 8,
			Position4Alias = 9,
			Position5 = 10,
			Position5Alias = 11,
			Position6 = 12,
			Position6Alias = 13,
			Position7 = 14,
		}

		/// <summary>
		/// Selects the filter in InsertChar. Integer and Decimal restrict characters, Custom only
		/// blocks the space key, and Any adds no filtering.
		/// </summary>
		public enum InputMode : int
		{
			Any = 0,
			Integer = 1,
			Decimal = 2,
			Custom = 3,
		}

		internal class Palette
		{
			public float LeftMargin;
			public float RightMargin;
			public Engine.ColourRGBA BackColour;
			public Engine.ColourRGBA FocusColour;
			public Engine.ColourRGBA TextColour;
			public Bitmap BackImage;
			public Bitmap FocusImage;
			public Bitmap CaretImage;
		}

		internal class TextMetrics
		{
			public float CaretWidth;
			public float ScrollOffset;
			public float Leading;
			public float Trailing;
			public float Spacing;
			public int FirstVisible;
			public int LastVisible;
			public bool IsWrapped;
			public sbyte Alignment;
			public float Baseline;
			public string Label;
		}

		/// <summary>
		/// Holds optional width limits and an origin, together with a one-shot delay timer driven
		/// by HasElapsed.
		/// </summary>
		public class KeyRepeatTimer
		{
			public float? MaxWidth;
			public float? ClampedMaxWidth;
			public float? MinWidth;
			public float? ClampedMinWidth;
			public Vector2? Origin;
			public float Scale;
			public float? Offset;
			public bool IsClamped;
			private double Delay;
			private DateTime? Deadline;
			private bool IsLatched;

			internal KeyRepeatTimer(float? maxWidth, float? minWidth, Vector2? origin, double delay = 0d, float scale = 1f)
			{
				MaxWidth = maxWidth;
				MinWidth = minWidth;
				Origin = origin;
				Scale = scale;
				Delay = delay;
				ApplyLimits();
			}

			/// <summary>
			/// Fills ClampedMaxWidth only when MaxWidth is set and is not 1, and ClampedMinWidth
			/// only when MinWidth is below 1. An Origin resets Offset to 0. IsClamped is true when
			/// any of these three apply.
			/// </summary>
			private void ApplyLimits()
			{
				IsClamped = false;

				if (MaxWidth.HasValue && MaxWidth.Value != 1f)
				{
					ClampedMaxWidth = MaxWidth.Value;
					IsClamped = true;
				}
				else
					ClampedMaxWidth = null;

				if (MinWidth.HasValue && MinWidth.Value < 1f)
				{
					ClampedMinWidth = MinWidth.Value;
					IsClamped = true;
				}
				else
					ClampedMinWidth = null;

				if (Origin.HasValue)
				{
					Offset = 0f;
					IsClamped = true;
				}
				else
					Offset = null;
			}

			/// <summary>
			/// The first call while unlatched starts the deadline at now plus Delay. While latched,
			/// no deadline is started, and the result is false until one exists.
			/// </summary>
			internal bool HasElapsed()
			{
				if (IsLatched)
					return Deadline.HasValue && DateTime.Now >= Deadline.Value;

				if (!Deadline.HasValue)
					Deadline = DateTime.Now.AddSeconds(Delay);

				return DateTime.Now >= Deadline.Value;
			}

			internal void Latch()
			{
				IsLatched = true;
			}

			internal void Unlatch()
			{
				IsLatched = false;
			}

			/// <summary>
			/// Returns Delay while latched or before the timer starts. Otherwise it returns the
			/// seconds past the deadline, floored at 0. For example, with Delay 0.5 started at t=0,
			/// a call at t=0.7 gives 0.2.
			/// </summary>
			internal double GetElapsed(out bool latched)
			{
				latched = IsLatched;
				if (IsLatched || !Deadline.HasValue)
					return Delay;
				double elapsed = (DateTime.Now - Deadline.Value).TotalSeconds;
				if (elapsed < 0d)
					return 0d;
				return elapsed;
			}
		}

		internal class LayoutState
		{
			public bool IsEnabled;
			public int Row;
			public int Column;
			public BoardView.Layout2 Layout;
			public BoardView.Renderer Renderer;
			public TextLine[] Lines;
			public string[] LineTexts;
			public float[] LineWidths;
			public bool ShowCaret;
			public bool IsMultiline;
			public int Count;
			public bool IsReadOnly;
			public float Scroll;
			public bool Dirty;
			public bool Blink;
			public Engine.Margin? Padding;
			public SizeChangedHandler SizeChanged;
		}

		public class EditRecord
		{
			public string Before;
			public string After;
			public TextBox Owner;
			public int Position;
			public bool IsMerged;
			public double Time;
			public sbyte Kind;
			/// <summary>
			/// The caret, selection, anchor and tag fields start at -1 rather than 0.
			/// </summary>
			public int StartCaret = -1;
			public bool HasSelection;
			public int SelectionStart = -1;
			public bool HasAnchor;
			public int Anchor = -1;
			public int EndCaret = -1;
			public sbyte Flags;
			public bool IsTransient;
			public int Tag = -1;
			public bool IsFinal;
			public bool Coalesced;
			public sbyte Mode;
			public bool Pending;
		}

		internal class SavedValues
		{
			public Placement Placement;
			public Engine.BoolHolder BoolFlag;
			public Engine.SByteHolder SByteBox;
			public Engine.ByteHolder ByteBox;
			public Engine.IntHolder IntBox;
			public int IntPlain;
			public Engine.UIntHolder UIntBox;
			public uint UIntPlain;
			public Engine.ShortHolder ShortBox;
			public short ShortPlain;
			public Engine.UShortHolder UShortBox;
			public ushort UShortPlain;
			public Engine.LongHolder LongBox;
			public long LongPlain;
			public Engine.ULongHolder ULongBox;
			public ulong ULongPlain;
			public Engine.FloatHolder FloatBox;
			public Engine.FloatHolder FloatValue;
			public Engine.FloatHolder FloatBoxAlt;
			public float FloatAltValue;
			public Engine.ColourRGBHolder ColourBox;
			public Engine.StringHolder TextBox;
		}

		public class CaretBounds
		{
			public sbyte Kind;
			public float Left;
			public float Right;
		}

		private class ViewCache
		{
			private TextBox Owner;
			public int SelectStart;
			public int SelectEnd;
			public BoardView.Layout2 Layout;
			public TextLine[] Lines;
			public BoardView.Renderer Renderer;
			public bool Dirty;
			public bool Blink;
			public int CaretLine = -1;
			public int CaretColumn = -1;
			public int FirstLine = -1;
			public int LastLine = -1;
			public float OffsetX = -1f;
			public float OffsetY = -1f;
			public float Scale = -1f;
			public float Gap = -1f;
			public float Margin = -1f;
			public float Depth = -1f;
			public float Height = -1f;
			public bool Wrapped;
			public bool Focused;
			public float Top = -1f;
			public float Bottom = -1f;
			public float Left = -1f;
			public float Right = -1f;
			public int Start;
			public int End;
			public double Elapsed;
			public Vector2 Position;
			public sbyte Mode;
			public SizeHandler Resized;

			/// <summary>
			/// End starts at MaxViewLength, while Start keeps its default of 0.
			/// </summary>
			public ViewCache(TextBox owner)
			{
				Owner = owner;
				End = MaxViewLength;
			}
		}

		internal class DrawState
		{
			public bool IsActive;
			public int Rows;
			public int Columns;
			public bool[] Flags;
			public int Offset;
			public int Index;
			public int Width;
			public bool IsSelected;
			public bool IsHovered;
			public bool IsCaretVisible = true;
			public BoardView.Layout2 Layout;
			public BoardView.Renderer Renderer;
			public TextLine[] TextLines;
			public bool IsDirty;
			public PaintCallback PaintCallback;
			public object Tag;
			public float Top;
			public float Left;
			public int Tick;
			public bool IsTicking;
			public EdgeValues Edges;
			public List<Engine.ColourRGBA> Colours;
			public bool IsLocked;
			public bool IsQueued;
			public bool IsPending;
			public FontFace Font;
			public float Advance;
			public float Ascent;
			public float Descent;
			public double Duration;
			public double Timestamp;
			public float Weight;
			public float Leading;
		}

		internal class GlyphState
		{
			public sbyte Mode;
			public ActionCooldown Glyphs;
			public Measure Measure;
			public int? MaxLength;
			public bool IsUnderlined;
			public float Angle;
			public bool IsBold;
			public Engine.TexCoords UvRect;
			public ActionCooldown.GlyphAnchor? Anchor;
			public bool IsHidden;
			public bool IsLoaded;
			public Font.Alignment Effect;
			public float? Opacity;
			public Engine.Dimension Size;
			public Engine.Dimension Origin;
			public bool IsEnabled;
			/// <summary>
			/// Holds four padding values, and Zoom starts at 1 rather than 0.
			/// </summary>
			public float[] Padding = new float[4];
			public float Zoom = 1f;
		}

		internal class EditorState
		{
			public bool IsOpen = false;
			public sbyte Phase = 0;
			public TextLine Buffer = new TextLine(StringTable.GetString17());
			/// <summary>
			/// A null MaxLength, or one of zero or less, disables every length check in this code.
			/// </summary>
			public int? MaxLength = null;
			/// <summary>
			/// CaretPos indexes into Buffer.Text, from 0 up to its length, and every method above
			/// keeps it inside that range.
			/// </summary>
			public int CaretPos = 0;
			public InputMode Mode = InputMode.Any;
			public BoardView.KeyMap Keys;
			public BoardView.KeyFilter Filter = null;
			public bool IsDragging = false;
			public bool IsSelecting = false;
			public bool IsComposing = false;
			public bool IsSubmitting = false;
			/// <summary>
			/// The undo, scratch and history buffers are each seeded from their own StringTable
			/// entry.
			/// </summary>
			public TextLine UndoBuffer = new TextLine(StringTable.UndoSeed());
			public TextLine ScratchBuffer = new TextLine(StringTable.GetString200());
			public TextLine HistoryBuffer = new TextLine(StringTable.HistorySeed());
		}

		internal struct EdgeValues
		{
			public float Edge1;
			public float Edge2;
			public float Edge3;
			public float Edge4;
			public float Edge5;
			public float Edge6;
			public float Edge7;
			public float Edge8;
			public float Edge9;
			public float Edge10;
			public float Edge11;
			public float Edge12;
			public float Edge13;
			public float Edge14;
			public float Edge15;
			public float Edge16;
		}

		private struct ComposedText
		{
			public BoardView Source;
			public string Prefix;
			public string Body;
			public string Suffix;
		}

		#endregion
	}
}
