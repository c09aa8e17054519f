using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using App.Display;
using App.Packing;
using Layouts;
using StringResources;

namespace CardGame
{
	/// <summary>
	/// A control of a panel. One class serves every kind (the Slot it is made with): labels, buttons,
	/// the edit box (Slot3), choices that step through their items (Slot9, Slot7); App.Layouts
	/// derives the slider, shapes, buttons and tables from it. The edit box types through
	/// InsertChar and HandleKey (TextBox.cs); this half holds the state, the wiring, the edit history
	/// and the settings the pages call.
	/// </summary>
	public partial class TextBox
	{
		/// <summary>The most characters a box lays out; longer text is laid out to this length.</summary>
		internal const int MaxViewLength = 1024;
		/// <summary>The most edit records kept; the oldest goes first.</summary>
		internal const int HistoryLimit = 100;
		/// <summary>The shortest time between two caret steps from the scroll wheel.</summary>
		internal const double ScrollRepeatSeconds = 0.08;
		/// <summary>The kind of the edit box: the one slot that takes typing.</summary>
		public const Slot EditSlot = Slot.Slot3;

		public string Name;
		/// <summary>The panel the control belongs to (null for a box made on its own).</summary>
		public Panel Owner;
		public Slot Kind;
		/// <summary>The skin style (HudRenderer key) and font name the control is drawn with.</summary>
		public string Style;
		/// <summary>The box, relative to the panel.</summary>
		public Engine.Dimension Bounds;
		internal EditorState State = new EditorState();
		internal LayoutState Layout = new LayoutState();
		internal GlyphState Glyph = new GlyphState();
		internal DrawState Paint = new DrawState();
		internal TextStyle TextStyle;
		public bool IsFocused { get; private set; }
		public bool IsVisible = true;
		public bool IsEnabled = true;

		private readonly List<EditRecord> history = new List<EditRecord>();
		private int recordCaret;
		private DateTime lastScroll = DateTime.MinValue;
		private ChangedHandler changed;
		private FocusHandler focusChanged;
		private KeyFilter keyFilter;
		private KeyEventFilter keyEventFilter;
		private ScrollHandler scrollHandler;
		private ValidatedHandler validated;
		private ReadyHandler clicked;

		/// <summary>How long FadeIn takes, in seconds.</summary>
		internal const double FadeSeconds = 0.25;
		/// <summary>What separates the item labels of a choice given as one string.</summary>
		public const char ItemSeparator = '|';

		public string FontName;
		public string Tooltip;
		public HudRenderer.TextureIds? Texture;
		public HudRenderer.StdOverlay Overlay = HudRenderer.StdOverlay.None;
		public Engine.ColourRGBA Colour = new Engine.ColourRGBA(1f, 1f, 1f, 1f);
		public Engine.ColourRGBA? HighlightColour;
		public Engine.ColourRGB? TextColour;
		public Engine.ColourRGB? Tint;
		public float ScaleX = 1f;
		public float ScaleY = 1f;
		public Font.Palette TextAlign = Font.Palette.Center;
		/// <summary>Where SetTextPlacement put the text, in percent of the box; null for the alignment's place.</summary>
		public Vector2? TextAnchor;
		public float TextSize;
		/// <summary>A label (Slot1) is drawn highlighted under the pointer only when interactive.</summary>
		public bool Interactive;
		/// <summary>For focus navigation: whether it stops at the box, and whether it wraps past the last item.</summary>
		public bool Focusable = true;
		public bool WrapNavigation;
		/// <summary>Fixed: auto-sizing leaves the box alone. AutoSize: the box is sized to its text when laid out.</summary>
		public bool Fixed;
		public bool AutoSize;
		/// <summary>Dimmed: drawn disabled. Collapsed: hidden and left out of the panel's arrangement.</summary>
		public bool Dimmed;
		public bool Collapsed;
		public float MinWidth;
		public TextBox Linked;
		/// <summary>The items of a choice, the selected one (-1 for none) and how many show at once.</summary>
		public readonly List<string> Items = new List<string>();
		public int Selected = -1;
		public int VisibleRows = 1;

		public TextBox(Panel panel, string name, Slot slot, string style, string text, Engine.Dimension bounds)
		{
			Owner = panel;
			Name = name;
			Kind = slot;
			Style = style;
			Bounds = bounds;
			State.Buffer.SetText(text ?? "");
			State.CaretPos = State.Buffer.Text.Length;
			Layout.Dirty = true;
		}

		public bool IsEditable => Kind == EditSlot;

		#region Input wiring

		/// <summary>
		/// A key for the box: the key filter sees it first, then, for an edit box, HandleKey (Enter
		/// starts editing an unfocused box; while editing: Escape cancels, Enter commits, caret keys,
		/// Back, Delete). A button keeps the focus after its press and leaves the keys to the table.
		/// </summary>
		public virtual bool PressKey(InputKey key)
		{
			if (keyFilter != null && keyFilter(key, this))
				return true;
			return IsEditable && HandleKey(key);
		}

		/// <summary>
		/// A typed character for a box being edited. It goes to InsertChar (copy, paste, the input
		/// mode's checks, the length limit); Control+Z, which InsertChar leaves, undoes the last edit.
		/// False when the box isn't editing or the character is refused.
		/// </summary>
		public bool TypeChar(char character, InputKey? key = null)
		{
			if (!IsFocused)
				return false;
			if (InsertChar(character, key))
				return true;
			if ((character == 'z' || character == 'Z') && Keyboard.IsControlDown() && !Keyboard.IsAltDown())
				return Undo();
			return false;
		}

		/// <summary>An input action (pad or key binding) for the box.</summary>
		public bool HandleAction(BoardView.KeyEvent keyEvent)
		{
			if (keyEventFilter != null && keyEventFilter(this, keyEvent))
				return true;
			return HandleKeyEvent(keyEvent);
		}

		/// <summary>A scroll-wheel step over the box.</summary>
		public virtual bool Scroll(float delta)
		{
			if (scrollHandler != null && scrollHandler(delta))
				return true;
			return HandleScroll(delta);
		}

		/// <summary>Focus went elsewhere.</summary>
		public void LoseFocus()
		{
			Paint.IsSelected = false;
			OnFocusLost();
		}

		/// <summary>Whether a point (panel units) is inside the box.</summary>
		public bool Contains(float x, float y)
		{
			return x >= Bounds.X && y >= Bounds.Y && x < Bounds.X + Bounds.W && y < Bounds.Y + Bounds.H;
		}

		/// <summary>While editing, navigation actions move the caret instead of the focus.</summary>
		private bool AllowsNavigation()
		{
			return IsFocused;
		}

		/// <summary>Whether a scroll step may move the caret now; taking one starts the wait for the next.</summary>
		private bool CanRepeatScroll(bool take)
		{
			DateTime now = DateTime.Now;
			if ((now - lastScroll).TotalSeconds < ScrollRepeatSeconds)
				return false;
			if (take)
				lastScroll = now;
			return true;
		}

		#endregion

		#region Editing

		/// <summary>
		/// Starts editing (phase 1 from a key, 2 from a touch); the caret goes to the end. The text at
		/// this point is what Escape goes back to, and the edit history starts from it.
		/// </summary>
		public bool BeginEdit(int phase)
		{
			if (!IsEditable || !IsEnabled || !IsVisible)
				return false;
			if (IsFocused)
				return true;
			IsFocused = true;
			State.IsOpen = true;
			State.Phase = (sbyte)phase;
			State.IsSelecting = true;
			State.UndoBuffer.SetText(State.Buffer.Text);
			State.HistoryBuffer.SetText(State.Buffer.Text);
			State.CaretPos = State.Buffer.Text.Length;
			recordCaret = State.CaretPos;
			history.Clear();
			focusChanged?.Invoke(true);
			RefreshLayout();
			RaiseChanged(PageRequest.ChangeKind.Focus);
			return true;
		}

		/// <summary>
		/// Ends editing: commit 0 cancels (the text goes back to what it was when editing began),
		/// anything else keeps the text and reports the box to its page.
		/// </summary>
		public void EndEdit(int commit)
		{
			if (!IsFocused)
				return;
			IsFocused = false;
			State.IsOpen = false;
			State.IsSelecting = false;
			State.Phase = 0;
			history.Clear();
			bool restored = commit == 0 && !State.Buffer.EqualsText(State.UndoBuffer);
			if (restored)
				State.Buffer.SetText(State.UndoBuffer.Text);
			if (State.CaretPos > State.Buffer.Text.Length)
				State.CaretPos = State.Buffer.Text.Length;
			focusChanged?.Invoke(false);
			RefreshLayout();
			RaiseChanged(restored ? PageRequest.ChangeKind.Text : PageRequest.ChangeKind.Focus);
			if (commit != 0)
			{
				Linked?.SetText(State.Buffer.Text);
				ReportToPage(1);
			}
		}

		/// <summary>Undoes the last recorded edit: the text and caret go back to before it.</summary>
		public bool Undo()
		{
			if (history.Count == 0)
				return false;
			EditRecord record = history[history.Count - 1];
			history.RemoveAt(history.Count - 1);
			if (!ReplaceText(record.Before, record.StartCaret - State.CaretPos, false))
				return false;
			State.HistoryBuffer.SetText(State.Buffer.Text);
			recordCaret = State.CaretPos;
			return true;
		}

		/// <summary>The edits recorded since editing began, oldest first.</summary>
		public IReadOnlyList<EditRecord> History => history;

		internal bool IsHistoryEnabled(bool evenWhenClosed)
		{
			return HistoryLimit > 0 && (State.IsOpen || evenWhenClosed);
		}

		/// <summary>An edit is recorded only when it changed the text since the last record.</summary>
		internal bool CanRecordEdit()
		{
			return !State.Buffer.EqualsText(State.HistoryBuffer);
		}

		/// <summary>A record of the edit since the last one: the text and caret before and after.</summary>
		internal EditRecord CreateEditRecord()
		{
			return new EditRecord
			{
				Before = State.HistoryBuffer.Text,
				After = State.Buffer.Text,
				Owner = this,
				StartCaret = recordCaret,
				EndCaret = State.CaretPos,
				Time = Environment.TickCount64 / 1000d,
				Kind = 1,
				Mode = (sbyte)State.Mode,
			};
		}

		internal void PushEditRecord(EditRecord record)
		{
			if (history.Count >= HistoryLimit)
				history.RemoveAt(0);
			history.Add(record);
			State.HistoryBuffer.SetText(record.After);
			recordCaret = record.EndCaret;
		}

		/// <summary>
		/// Activates the control (a click, or Confirm released): the changed handler runs (a list's
		/// runs as its selection steps); an edit box starts editing; any other control reports itself
		/// to its page.
		/// </summary>
		public bool Activate()
		{
			if (!IsEnabled || !IsVisible)
				return false;
			if (Items.Count == 0)
				changed?.Invoke();
			if (IsEditable)
				return BeginEdit(AppEnvironment.IsTouchDevice() ? 2 : 1);
			clicked?.Invoke(this);
			if (Items.Count > 0)
			{
				StepSelection();
				return true;
			}
			return ReportToPage(1);
		}
		public bool Click() => Activate();

		/// <summary>The box changed (text, value or focus): it is laid out again, and a text or value change runs the changed handler.</summary>
		internal void RaiseChanged(PageRequest.ChangeKind kind)
		{
			Layout.Dirty = true;
			if (kind != PageRequest.ChangeKind.Focus)
				changed?.Invoke();
		}

		/// <summary>Hands the control to its page's control event; true when the page handled it.</summary>
		internal bool ReportToPage(sbyte kind)
		{
			PageBase page = Owner?.Owner;
			if (page == null)
				return false;
			EditRecord record = CreateEditRecord();
			record.Kind = kind;
			return page.OnControlEvent(this, record);
		}

		#endregion

		#region Layout

		/// <summary>
		/// Lays the text out again: it is broken into lines (wrapping when asked), the box grows to fit
		/// when auto-sized, and the view scrolls so the caret stays inside the box.
		/// </summary>
		public void RefreshLayout()
		{
			FontFace font = GetFont();
			string text = State.Buffer.Text ?? "";
			if (text.Length > MaxViewLength)
				text = text.Substring(0, MaxViewLength);
			BoardView.Layout2 lines = Layout.Layout ?? (Layout.Layout = new BoardView.Layout2());
			float inner = Bounds.W - GetSideInset() * 2f;
			lines.Build(font, TextStyle == null ? text : TextStyle.Apply(text), inner, Layout.IsMultiline);
			Layout.LineTexts = lines.Lines.ToArray();
			Layout.LineWidths = lines.Widths.ToArray();
			Layout.Count = lines.Lines.Count;
			float caretX = MeasureText(font.Apply(), TextStyle, text.Substring(0, Math.Min(State.CaretPos, text.Length)));
			if (AutoSize && !Fixed && !Layout.IsMultiline)
			{
				ApplySize();
				inner = Bounds.W - GetSideInset() * 2f;
			}
			if (Layout.IsMultiline || caretX <= inner)
				Layout.Scroll = 0f;
			else if (caretX - Layout.Scroll > inner)
				Layout.Scroll = caretX - inner;
			else if (caretX < Layout.Scroll)
				Layout.Scroll = caretX;
			Layout.Dirty = false;
		}

		internal FontFace GetFont()
		{
			if (Paint.Font == null)
				Paint.Font = new FontFace(new Font(FontName), 0, 1f);
			Paint.Font.Face = Glyph.IsBold ? 1 : 0;
			Paint.Font.Scale = TextSize > 0f ? TextSize / Font.LineHeight : ScaleX * Glyph.Zoom;
			return Paint.Font;
		}

		private float GetSideInset()
		{
			return Layout.Padding.HasValue ? Layout.Padding.Value.Left : 0f;
		}

		#endregion

		#region Text and value

		/// <summary>Replaces the text from code (no edit record); the caret keeps its place where it can.</summary>
		public void SetText(string text)
		{
			ReplaceText(text ?? "", 0, false);
		}
		public void A(string text) => SetText(text);
		public void B(string text) => SetText(text);

		public string GetText() => State.Buffer.Text;
		public string Ba() => GetText();

		public int CaretPosition => State.CaretPos;

		/// <summary>The longest text the box takes; null or zero for no limit.</summary>
		public void SetMaxLength(int? length) => State.MaxLength = length;
		public void b(int? length) => SetMaxLength(length);

		public void SetInputMode(InputMode mode) => State.Mode = mode;
		public void A(InputMode mode) => SetInputMode(mode);

		/// <summary>Shows a whole number.</summary>
		public void SetValue(int value) => SetText(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		public void i(int value) => SetValue(value);

		/// <summary>The text read as a whole number; 0 when it isn't one.</summary>
		public int GetIntValue()
		{
			int.TryParse(State.Buffer.Text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int value);
			return value;
		}
		public int cJ() => GetIntValue();

		/// <summary>The box whose text this editor edits: a committed edit is copied into it.</summary>
		public void SetLinked(TextBox box) => Linked = box;
		public void A(TextBox box) => SetLinked(box);

		#endregion

		#region Look

		/// <summary>The skin element the box is drawn with (HudRenderer style key; the pages pass the key SkinBuilder registers).</summary>
		public void SetStyle(string key)
		{
			Style = key;
			Layout.Dirty = true;
		}
		public void a(string key) => SetStyle(key);
		public void SetFont(string key) => SetStyle(key);
		public void SetFontName(string key) => SetStyle(key);
		public void setExtra(string key) => SetStyle(key);

		/// <summary>The font the text is drawn in (by name: a text style key, as the shadow sets use).</summary>
		public void SetTextFont(string name)
		{
			FontName = name;
			Paint.Font = null;
			Layout.Dirty = true;
		}
		public void D(string name) => SetTextFont(name);
		public void e(string name) => SetTextFont(name);

		/// <summary>A skin texture slot drawn instead of the style element.</summary>
		public void SetTexture(HudRenderer.TextureIds id) => Texture = id;
		public void A(HudRenderer.TextureIds id) => SetTexture(id);

		/// <summary>The standard icon drawn over the box.</summary>
		public void SetOverlay(HudRenderer.StdOverlay overlay) => Overlay = overlay;
		public void A(HudRenderer.StdOverlay overlay) => SetOverlay(overlay);

		/// <summary>The colour the box is drawn with at rest.</summary>
		public void SetColor(float r, float g, float b, float a) => Colour = new Engine.ColourRGBA(r, g, b, a);
		public void SetColor(Engine.ColourRGBA colour) => Colour = colour;
		public void A(Engine.ColourRGBA colour) => SetColor(colour);
		public void B(float r, float g, float b, float a) => SetColor(r, g, b, a);
		public void SetBackColor(float r, float g, float b, float a) => SetColor(r, g, b, a);
		public void setClr(float r, float g, float b, float a) => SetColor(r, g, b, a);

		/// <summary>The colour the box is drawn with while highlighted (pointer over it, or focused).</summary>
		public void SetHighlightColor(float r, float g, float b, float a) => HighlightColour = new Engine.ColourRGBA(r, g, b, a);
		public void b(float r, float g, float b, float a) => SetHighlightColor(r, g, b, a);
		public void SetHoverColor(float r, float g, float b, float a) => SetHighlightColor(r, g, b, a);
		public void SetTextColor(float r, float g, float b, float a) => SetHighlightColor(r, g, b, a);
		public void setTextClr(float r, float g, float b, float a) => SetHighlightColor(r, g, b, a);
		public void SetFillColor(float r, float g, float b, float a) => SetHighlightColor(r, g, b, a);

		/// <summary>The colour of the text; null for the skin's.</summary>
		public void SetTextColour(Engine.ColourRGB? colour) => TextColour = colour;
		public void A(Engine.ColourRGB? colour) => SetTextColour(colour);

		/// <summary>A tint over the whole box; null for none.</summary>
		public void SetTint(Engine.ColourRGB? tint) => Tint = tint;
		public void a(Engine.ColourRGB? tint) => SetTint(tint);

		/// <summary>The opacity the box is drawn with.</summary>
		public void SetAlpha(float alpha) => Glyph.Opacity = alpha;
		public void n(float alpha) => SetAlpha(alpha);
		public void T(float alpha) => SetAlpha(alpha);

		/// <summary>The text scale.</summary>
		public void SetScale(float x, float y)
		{
			ScaleX = x;
			ScaleY = y;
			Layout.Dirty = true;
		}
		public void b(float x, float y) => SetScale(x, y);
		public void setMagnify(float x, float y) => SetScale(x, y);

		/// <summary>Where the text sits across the box (left, centre, right).</summary>
		public void SetPalette(Font.Palette palette) => TextAlign = palette;
		public void A(Font.Palette palette) => SetPalette(palette);
		public void SetAlignment(Font.Palette palette) => SetPalette(palette);
		public void setJustify(Font.Palette palette) => SetPalette(palette);

		/// <summary>Centres the text vertically in the box (otherwise it sits at the top).</summary>
		public void SetCentered(bool centered) => Glyph.Effect = centered ? Font.Alignment.Middle : Font.Alignment.Top;
		public void E(bool centered) => SetCentered(centered);
		public void CenterText() => SetCentered(true);

		/// <summary>
		/// Places the text by percentages of the box (x across, y down), at a text size, with a line
		/// height and a vertical alignment (the speech bubbles).
		/// </summary>
		public void SetTextPlacement(float xPercent, float yPercent, float size, float lineHeight, Font.Alignment alignment)
		{
			TextAnchor = new Vector2(xPercent, yPercent);
			TextSize = size;
			Layout.Scroll = 0f;
			Glyph.Size = new Engine.Dimension(0f, 0f, size, lineHeight);
			Glyph.Effect = alignment;
		}
		public void A(int xPercent, float yPercent, float size, int lineHeight, Font.Alignment alignment) => SetTextPlacement(xPercent, yPercent, size, lineHeight, alignment);

		public void SetBold(bool bold)
		{
			Glyph.IsBold = bold;
			Layout.Dirty = true;
		}

		public void SetWordWrap(bool wrap)
		{
			Layout.IsMultiline = wrap;
			Layout.Dirty = true;
		}
		public void SetWrapping(bool wrap) => SetWordWrap(wrap);

		/// <summary>Draws an outline round the box.</summary>
		public void SetOutlined(bool outlined) => Glyph.IsUnderlined = outlined;

		/// <summary>The tooltip shown while the pointer rests on the box.</summary>
		public void SetTooltip(string text) => Tooltip = text;
		public void C(string text) => SetTooltip(text);
		public void SetAction(string text) => SetTooltip(text);
		public void SetCommand(string text) => SetTooltip(text);
		public void SetLangHelper(string text) => SetTooltip(text);

		#endregion

		#region State

		public void SetEnabled(bool enabled) => IsEnabled = enabled;
		public void Disable() => SetEnabled(false);
		public void A(bool enabled) => SetEnabled(enabled);
		public void a(bool disabled) => SetEnabled(!disabled);

		/// <summary>Draws the box in its disabled look while it still takes input.</summary>
		public void SetDimmed(bool dimmed) => Dimmed = dimmed;

		/// <summary>
		/// Gives the box the keyboard focus: an edit box starts editing; any other control is drawn
		/// highlighted as the one Confirm acts on, until LoseFocus.
		/// </summary>
		public void Focus()
		{
			if (IsEditable)
				BeginEdit(1);
			else
				Paint.IsSelected = true;
		}

		/// <summary>Whether the box reacts to the pointer (buttons, and labels made clickable).</summary>
		public void SetInteractive(bool interactive) => Interactive = interactive;
		public void activate() => SetInteractive(true);

		/// <summary>Whether the pointer is over the box (drawn highlighted).</summary>
		public void SetHovered(bool hovered) => Paint.IsHovered = hovered;
		public void b(bool hovered) => SetHovered(hovered);

		/// <summary>Whether focus navigation stops at the box, and whether it wraps from its last item to the first.</summary>
		public void SetNavigation(bool focusable, bool wrap)
		{
			Focusable = focusable;
			WrapNavigation = wrap;
		}
		public void C(bool focusable, bool wrap) => SetNavigation(focusable, wrap);

		/// <summary>The accept and cancel buttons are the controls named as the panel's actions.</summary>
		public bool IsAcceptAction() => Name != null && Owner != null && Name == Owner.Options.SecondaryAction;
		public bool ax() => IsAcceptAction();
		public bool IsCancelAction() => Name != null && Owner != null && Name == Owner.Options.PrimaryAction;
		public bool aX() => IsCancelAction();

		public Slot GetKind() => Kind;
		public Slot j() => GetKind();

		public Panel GetPanel() => Owner;
		public Panel T() => GetPanel();
		/// <summary>The panel, for focusing the box through it (Panel.A(TextBox)).</summary>
		public Panel aGQ => Owner;

		/// <summary>The control created after this one on the same panel.</summary>
		public TextBox GetNext()
		{
			if (Owner == null)
				return null;
			List<TextBox> items = Owner.Items;
			int index = items.IndexOf(this);
			return index >= 0 && index + 1 < items.Count ? items[index + 1] : null;
		}
		public TextBox BU() => GetNext();

		#endregion

		#region Visibility

		public void SetVisible(bool visible) => IsVisible = visible;
		public void B(bool visible) => SetVisible(visible);

		public void Hide()
		{
			IsVisible = false;
			if (IsFocused)
				EndEdit(0);
		}
		public void at() => Hide();
		public void Bx() => Hide();
		public void Br() => Hide();
		public void K() => Hide();

		/// <summary>Hides the box and takes it out of the panel's arrangement until shown again.</summary>
		public void Collapse()
		{
			Hide();
			Collapsed = true;
		}

		public void Show()
		{
			IsVisible = true;
			Collapsed = false;
			Paint.Duration = 0d;
		}
		public void Cs() => Show();
		public void BR() => Show();

		/// <summary>Shows the box fading in over FadeSeconds.</summary>
		public void FadeIn()
		{
			IsVisible = true;
			Collapsed = false;
			Paint.Timestamp = Environment.TickCount64 / 1000d;
			Paint.Duration = FadeSeconds;
		}
		public void N() => FadeIn();

		public bool IsShown() => IsVisible;
		public bool n() => IsShown();

		/// <summary>How far the fade-in has got, 0 to 1 (1 when the box isn't fading).</summary>
		public float GetFadeProgress()
		{
			if (Paint.Duration <= 0d)
				return 1f;
			double t = (Environment.TickCount64 / 1000d - Paint.Timestamp) / Paint.Duration;
			return (float)Math.Clamp(t, 0d, 1d);
		}

		/// <summary>The opacity now: the set alpha times the fade-in reached so far.</summary>
		public float GetDrawAlpha() => (Glyph.Opacity ?? 1f) * GetFadeProgress();

		#endregion

		#region Geometry

		public Engine.Dimension GetBounds() => Bounds;
		public Engine.Dimension aGr => Bounds;
		public void SetBounds(float x, float y, float w, float h) => SetBounds(new Engine.Dimension(x, y, w, h));
		public void A(float x, float y, float w, float h) => SetBounds(x, y, w, h);
		public Engine.Dimension x() => GetBounds();
		/// <summary>The box itself, for callers that take it by reference.</summary>
		public ref Engine.Dimension aGS => ref Bounds;

		/// <summary>The box on the canvas: moved by where its panel is.</summary>
		public Engine.Dimension GetScreenBounds()
		{
			Engine.Dimension box = Bounds;
			if (Owner != null)
			{
				Engine.Dimension panel = Owner.GetScreenArea();
				box.X += panel.X;
				box.Y += panel.Y;
			}
			return box;
		}
		public Engine.Dimension am() => GetScreenBounds();

		public void SetBounds(in Engine.Dimension bounds)
		{
			Bounds = bounds;
			Layout.Dirty = true;
		}
		public void a(in Engine.Dimension bounds) => SetBounds(bounds);

		public void SetX(float x) => Bounds.X = x;
		public void d(float x) => SetX(x);
		public void h(float x) => SetX(x);
		public void SetY(float y) => Bounds.Y = y;
		public void E(float y) => SetY(y);
		public void I(float y) => SetY(y);
		public void X(float y) => SetY(y);
		public void N(float width) => SetWidth(width);
		public void SetWidth(float width)
		{
			Bounds.W = width;
			Layout.Dirty = true;
		}
		public void e(float width) => SetWidth(width);
		public void j(float width) => SetWidth(width);
		public void SetHeight(float height)
		{
			Bounds.H = height;
			Layout.Dirty = true;
		}
		public void F(float height) => SetHeight(height);
		public void SetSize(float width, float height)
		{
			SetWidth(width);
			SetHeight(height);
		}
		public void E(float width, float height) => SetSize(width, height);
		/// <summary>Sets the left edge and the width.</summary>
		public void SetSpan(float x, float width)
		{
			Bounds.X = x;
			SetWidth(width);
		}
		public void B(float x, float width) => SetSpan(x, width);
		/// <summary>Moves the box so its right edge is at x.</summary>
		public void SetRight(float x) => Bounds.X = x - Bounds.W;
		public void g(float x) => SetRight(x);
		/// <summary>Moves the box so its bottom edge is at y.</summary>
		public void SetBottom(float y) => Bounds.Y = y - Bounds.H;
		public void H(float y) => SetBottom(y);
		/// <summary>Keeps the left edge and sizes the box so its right edge is at x.</summary>
		public void StretchTo(float x) => SetWidth(x - Bounds.X);
		public void aa(float x) => StretchTo(x);
		public void k(float x) => StretchTo(x);

		/// <summary>The width of the panel the box is on (the page's 640 without one).</summary>
		public float GetParentWidth() => Owner != null ? Owner.Options.Width : 640f;

		/// <summary>Puts the box margin units from the panel's left edge.</summary>
		public void AlignLeft(float margin) => Bounds.X = margin;
		public void x(float margin) => AlignLeft(margin);
		/// <summary>Puts the box margin units from the panel's right edge.</summary>
		public void AlignRight(float margin) => Bounds.X = GetParentWidth() - margin - Bounds.W;
		public void w(float margin) => AlignRight(margin);
		/// <summary>Widens the box to end margin units from the panel's right edge.</summary>
		public void StretchRight(float margin) => StretchTo(GetParentWidth() - margin);
		public void W(float margin) => StretchRight(margin);
		/// <summary>Grows the box by amount on every side.</summary>
		public void Inflate(float amount)
		{
			Bounds.X -= amount;
			Bounds.Y -= amount;
			SetSize(Bounds.W + amount * 2f, Bounds.H + amount * 2f);
		}
		public void f(float amount) => Inflate(amount);
		/// <summary>Puts the box at another control's position, moved by (dx, dy).</summary>
		public void AttachTo(TextBox other, float dx, float dy)
		{
			if (other == null)
				return;
			Bounds.X = other.Bounds.X + dx;
			Bounds.Y = other.Bounds.Y + dy;
		}
		public void a(TextBox other, float dx, float dy) => AttachTo(other, dx, dy);

		public float GetX() => Bounds.X;
		public float ac() => GetX();
		public float ae() => GetX();
		public float ag() => GetX();
		public float GetY() => Bounds.Y;
		public float aD() => GetY();
		public float aF() => GetY();
		public float aH() => GetY();
		public float GetWidth() => Bounds.W;
		public float ad() => GetWidth();
		public float GetHeight() => Bounds.H;
		public float aE() => GetHeight();
		public float GetRight() => Bounds.X + Bounds.W;
		public float af() => GetRight();
		public float GetBottom() => Bounds.Y + Bounds.H;
		public float aG() => GetBottom();

		/// <summary>Keeps the box where it is set: auto-sizing leaves it alone.</summary>
		public void SetFixed(bool value) => Fixed = value;
		public void setFixtures(bool value) => SetFixed(value);
		public void FixPosition() => SetFixed(true);

		/// <summary>The box is sized to its text (ApplySize) whenever the text is laid out.</summary>
		public void SetAutoSize(bool value) => AutoSize = value;
		public void setAutoXYWH(bool value) => SetAutoSize(value);
		public void d(bool value) => SetAutoSize(value);

		public void SetMinWidth(float width) => MinWidth = width;
		public float GetMinWidth() => MinWidth;

		/// <summary>The width of the text as drawn, with the side insets when asked.</summary>
		public float GetTextWidth(bool withInsets)
		{
			return MeasureText(GetFont().Apply(), TextStyle, State.Buffer.Text) + (withInsets ? GetSideInset() * 2f : 0f);
		}
		public float F(bool withInsets) => GetTextWidth(withInsets);

		/// <summary>Sizes the box to its text, never narrower than MinWidth.</summary>
		public void ApplySize()
		{
			SetWidth(Math.Max(MinWidth, GetTextWidth(true)));
		}
		public void aU() => ApplySize();

		public void UpdateLayout() => RefreshLayout();
		public void Refresh() => RefreshLayout();

		#endregion

		#region Images

		/// <summary>A sprite drawn in the box, at a frame.</summary>
		public void SetImage(ActionCooldown sprite, sbyte frame)
		{
			Glyph.Glyphs = sprite;
			Glyph.Mode = frame;
			Glyph.IsHidden = sprite == null;
		}
		public void A(ActionCooldown sprite, sbyte frame) => SetImage(sprite, frame);
		public void A(ActionCooldown sprite) => SetImage(sprite, 0);

		/// <summary>An animation drawn in the box.</summary>
		public void SetAnimation(Measure animation)
		{
			Glyph.Measure = animation;
			Glyph.IsHidden = animation == null;
		}
		public void A(Measure animation) => SetAnimation(animation);

		/// <summary>The part of the sprite that is drawn.</summary>
		public void SetImageCoords(in Engine.TexCoords coords) => Glyph.UvRect = coords;
		public void A(in Engine.TexCoords coords) => SetImageCoords(coords);

		/// <summary>Where the image sits in the box.</summary>
		public void SetImageOffset(float x, float y) => Glyph.Origin = new Engine.Dimension(x, y, 0f, 0f);
		public void D(float x, float y) => SetImageOffset(x, y);

		/// <summary>Takes the sprite and animation away.</summary>
		public void ClearImage()
		{
			Glyph.Glyphs = null;
			Glyph.Measure = null;
			Glyph.IsHidden = true;
		}
		public void CY() => ClearImage();

		/// <summary>Stops drawing the image but keeps it.</summary>
		public void HideImage() => Glyph.IsHidden = true;
		public void CN() => HideImage();

		#endregion

		#region Choices

		/// <summary>
		/// The items a choice steps through: count items, labelled from labels (a missing label
		/// shows empty); rows is how many show at once when the choice is open as a list.
		/// </summary>
		public void SetItems(int count, int rows, string[] labels)
		{
			Items.Clear();
			for (int n = 0; n < count; n++)
				Items.Add(labels != null && n < labels.Length ? labels[n] : "");
			VisibleRows = rows;
			if (Selected >= count)
				Selected = count - 1;
			Layout.Dirty = true;
		}
		public void A(int count, int rows, string[] labels) => SetItems(count, rows, labels);
		public void SetItems(int count, string[] labels) => SetItems(count, 1, labels);
		public void SetChoices(int count, string[] labels) => SetItems(count, 1, labels);
		public void A(string[] labels) => SetItems(labels?.Length ?? 0, 1, labels);
		/// <summary>count items whose labels are one string, separated by ItemSeparator.</summary>
		public void SetChoices(int count, string labels) => SetItems(count, 1, labels?.Split(ItemSeparator));
		public void a(int count, string labels) => SetChoices(count, labels);
		/// <summary>count items labelled by a function of their index.</summary>
		public void SetItems(int count, PageRequest.ddl label)
		{
			string[] labels = new string[count];
			for (int n = 0; n < count; n++)
				labels[n] = label?.Invoke(n, this);
			SetItems(count, 1, labels);
		}
		public void A(int count, PageRequest.ddl label) => SetItems(count, label);

		public void ClearItems()
		{
			Items.Clear();
			Selected = -1;
		}
		public void q() => ClearItems();

		public int GetItemCount() => Items.Count;
		public int bc() => GetItemCount();

		/// <summary>Shows the items as an open list instead of one at a time.</summary>
		public void SetDropDown(bool open) => VisibleRows = open ? Math.Max(1, Items.Count) : 1;
		public void G(bool open) => SetDropDown(open);

		/// <summary>Selects an item (-1 for none); notify runs the value and changed handlers and reports the change to the page.</summary>
		public void Select(int index, bool notify)
		{
			Selected = index < -1 || index >= Items.Count && Items.Count > 0 ? -1 : index;
			Layout.Dirty = true;
			if (notify)
			{
				validated?.Invoke(this);
				RaiseChanged(PageRequest.ChangeKind.Value);
				ReportToPage(1);
			}
		}
		public void A(int index, int notify) => Select(index, notify != 0);
		public void A(int index, sbyte notify) => Select(index, notify != 0);
		public void A(int index, int notify, int row) => Select(index, notify != 0);
		public void b(int index) => Select(index, false);
		/// <summary>Selects an item as if the user had picked it: the value handler runs, so the bound setting follows.</summary>
		public void SetPosition(sbyte index) => Select(index, true);

		/// <summary>Selects the item of value (an index, an enum or a bool) and runs handler whenever the user changes it.</summary>
		public void BindValue<T>(T value, ValidatedHandler handler, bool notify)
		{
			validated = handler;
			Select(value is bool flag ? (flag ? 1 : 0) : Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture), notify);
		}
		public void A<T>(T value, ValidatedHandler handler, bool notify) => BindValue(value, handler, notify);
		public void BindChoice<T>(T value, ValidatedHandler handler, bool notify) => BindValue(value, handler, notify);
		public void a(sbyte value, ValidatedHandler handler) => BindValue(value, handler, false);

		public int GetSelectedIndex() => Selected;
		public int GetSelection() => GetSelectedIndex();
		public int bD() => GetSelectedIndex();
		public sbyte bE() => GetSelectedValue();
		public int by() => GetSelectedIndex();
		public sbyte GetSelectedValue() => (sbyte)Selected;
		public sbyte GetChoiceValue() => GetSelectedValue();
		public sbyte GetPosition() => GetSelectedValue();
		public bool GetChecked() => Selected > 0;
		public bool bd() => GetChecked();

		/// <summary>Steps to the next item, from the last back to the first.</summary>
		internal void StepSelection()
		{
			if (Items.Count == 0)
				return;
			Select((Selected + 1) % Items.Count, true);
		}

		/// <summary>The box of item index when the items show as a list (rows of equal height).</summary>
		public Engine.Dimension? GetItemBounds(int index)
		{
			if (index < 0 || index >= Items.Count)
				return null;
			int rows = Math.Max(1, VisibleRows);
			float height = Bounds.H / rows;
			return new Engine.Dimension(Bounds.X, Bounds.Y + height * (index % rows), Bounds.W, height);
		}
		public Engine.Dimension? f(int index) => GetItemBounds(index);

		#endregion

		#region Drawing

		/// <summary>The look the box is drawn in now.</summary>
		public HudRenderer.State GetDrawState()
		{
			if (!IsEnabled || Dimmed)
				return HudRenderer.State.Disabled;
			bool hovered = Paint.IsHovered && (Interactive || Kind != Slot.Slot1);
			return IsFocused || Paint.IsSelected || hovered ? HudRenderer.State.High : HudRenderer.State.Normal;
		}

		/// <summary>
		/// Draws the box with its panel's origin at (originX, originY): the skin element, the image,
		/// the items, the text (with the caret while editing) and the overlay icon.
		/// </summary>
		public virtual void Draw(HudRenderer skin, float originX, float originY)
		{
			RememberDraw(skin, originX, originY);
			if (!IsVisible)
				return;
			if (Layout.Dirty)
				RefreshLayout();
			Engine.Dimension area = Bounds;
			area.X += originX;
			area.Y += originY;
			HudRenderer.State state = GetDrawState();
			Engine.ColourRGBA colour = state == HudRenderer.State.High && HighlightColour.HasValue ? HighlightColour.Value : Colour;
			if (Tint.HasValue)
				colour = new Engine.ColourRGBA(colour.Red * Tint.Value.Red, colour.Green * Tint.Value.Green, colour.Blue * Tint.Value.Blue, colour.Alpha);
			colour.Alpha *= GetDrawAlpha();
			skin?.DrawElement(Texture.HasValue ? skin.Find(Texture.Value) : skin.Find(Style), state, in area, colour);
			if (!Glyph.IsHidden && Glyph.Glyphs != null && skin?.Device?.Yo != null)
			{
				Engine.Dimension image = area;
				image.X += Glyph.Origin.X;
				image.Y += Glyph.Origin.Y;
				skin.Device.Yo.DrawTexture(Glyph.Glyphs.GetTexture(), in image, in Glyph.UvRect, new Color(1f, 1f, 1f, colour.Alpha));
			}
			if (Glyph.IsUnderlined)
				DrawOutline(skin, in area, 1f, colour);
			DrawItems(area, state, colour);
			DrawText(skin, area, colour);
			if (Overlay != HudRenderer.StdOverlay.None)
				skin?.DrawOverlay(Overlay, state, in area, colour);
		}

		/// <summary>Runs the item painter and the paint callback for each item, in its box.</summary>
		protected virtual void DrawItems(Engine.Dimension area, HudRenderer.State state, Engine.ColourRGBA colour)
		{
			if (Layout.SizeChanged == null && Paint.PaintCallback == null)
				return;
			for (int index = 0; index < Items.Count; index++)
			{
				Engine.Dimension? box = GetItemBounds(index);
				if (!box.HasValue)
					continue;
				Engine.Dimension item = box.Value;
				item.X += area.X - Bounds.X;
				item.Y += area.Y - Bounds.Y;
				Layout.SizeChanged?.Invoke(index, item);
				Paint.PaintCallback?.Invoke(this, in item, index == Selected ? HudRenderer.State.High : state, colour, index, Paint.Tag);
			}
		}

		private void DrawText(HudRenderer skin, Engine.Dimension area, Engine.ColourRGBA colour)
		{
			string[] lines = Items.Count > 0 && Selected >= 0 && Selected < Items.Count && VisibleRows <= 1 ? new[] { Items[Selected] } : Layout.LineTexts;
			if (lines == null)
				return;
			Font font = GetFont().Apply();
			Engine.ColourRGB text = TextColour ?? new Engine.ColourRGB(1f, 1f, 1f);
			font.SetColour(text, colour.Alpha);
			float inset = GetSideInset();
			float x = TextAlign == Font.Palette.Left ? area.X + inset : TextAlign == Font.Palette.Right ? area.X + area.W - inset : area.X + area.W / 2f;
			float y = Glyph.Effect == Font.Alignment.Middle ? area.Y + area.H / 2f : Glyph.Effect == Font.Alignment.Bottom ? area.Y + area.H : area.Y;
			if (TextAnchor.HasValue)
			{
				x = area.X + area.W * TextAnchor.Value.X / 100f;
				y = area.Y + area.H * TextAnchor.Value.Y / 100f;
			}
			float lineHeight = TextAnchor.HasValue && Glyph.Size.H > 0f ? Glyph.Size.H : font.GetLineHeight();
			for (int n = 0; n < lines.Length; n++)
				font.DrawSimpleText2D(x - Layout.Scroll, y + n * lineHeight, TextAlign, Glyph.Effect, new TextLine(lines[n]), false);
			if (IsFocused && skin != null)
			{
				float caretX = area.X + inset + MeasureText(font, TextStyle, State.Buffer.Text.Substring(0, Math.Min(State.CaretPos, State.Buffer.Text.Length))) - Layout.Scroll;
				skin.DrawRectangle(new Engine.Dimension(caretX, area.Y + 2f, 2f, area.H - 4f), new Engine.ColourRGBA(text.Red, text.Green, text.Blue, colour.Alpha));
			}
		}

		/// <summary>Keeps what the box was last drawn with (its skin and its panel's origin).</summary>
		protected void RememberDraw(HudRenderer skin, float originX, float originY)
		{
			if (Paint.Renderer == null)
				Paint.Renderer = new BoardView.Renderer();
			Paint.Renderer.Skin = skin;
			Paint.Renderer.OriginX = originX;
			Paint.Renderer.OriginY = originY;
		}

		/// <summary>A frame of lines width wide just inside area.</summary>
		protected static void DrawOutline(HudRenderer skin, in Engine.Dimension area, float width, Engine.ColourRGBA colour)
		{
			if (skin == null)
				return;
			skin.DrawRectangle(new Engine.Dimension(area.X, area.Y, area.W, width), colour);
			skin.DrawRectangle(new Engine.Dimension(area.X, area.Y + area.H - width, area.W, width), colour);
			skin.DrawRectangle(new Engine.Dimension(area.X, area.Y, width, area.H), colour);
			skin.DrawRectangle(new Engine.Dimension(area.X + area.W - width, area.Y, width, area.H), colour);
		}

		/// <summary>A pointer press at (x, y), panel units, inside the box.</summary>
		public virtual bool PressAt(float x, float y)
		{
			return Activate();
		}

		#endregion

		#region Handlers

		public void SetChangedHandler(ChangedHandler handler) => changed = handler;
		public void A(ChangedHandler handler) => SetChangedHandler(handler);
		public void SetFocusHandler(FocusHandler handler) => focusChanged = handler;
		public void SetKeyFilter(KeyFilter filter) => keyFilter = filter;
		public void SetKeyEventFilter(KeyEventFilter filter) => keyEventFilter = filter;
		public void SetScrollHandler(ScrollHandler handler) => scrollHandler = handler;

		/// <summary>Runs when the control is clicked; first also runs it once now.</summary>
		public void SetClickHandler(ReadyHandler handler, bool first)
		{
			clicked = handler;
			if (first)
				handler?.Invoke(this);
		}
		public void A(ReadyHandler handler, bool first) => SetClickHandler(handler, first);

		/// <summary>Draws item index in its box (lists whose items are pictures).</summary>
		public void SetItemPainter(SizeChangedHandler painter) => Layout.SizeChanged = painter;
		public void A(SizeChangedHandler painter) => SetItemPainter(painter);

		/// <summary>Draws over each item after the skin; data is handed back to it.</summary>
		public void SetPaintCallback(PaintCallback callback, object data)
		{
			Paint.PaintCallback = callback;
			Paint.Tag = data;
		}
		public void A(PaintCallback callback, object data) => SetPaintCallback(callback, data);

		#endregion
	}
}
