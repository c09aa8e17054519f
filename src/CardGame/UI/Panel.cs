using System;
using System.Collections.Generic;
using App.Display;

namespace CardGame
{
    /// <summary>
    /// A rectangle of a page that holds controls. Its box comes from the PanelOptions it was created
    /// with (in the page's 640 by 480 layout units); colour, scale, palette and offset are set after
    /// creation. Controls are made through the control factory (Controls()) and kept in its list.
    /// </summary>
    public class Panel
    {
        /// <summary>What the panel is. The generated pages all pass the one standard kind.</summary>
        public enum PanelKind
        {
            Standard = 0,
            boy = Standard, Dialog = Standard, Frame = Standard, Window = Standard,
        }

        /// <summary>
        /// Where the page's 640 by 480 layout frame, in which X and Y are given, sits on a screen of
        /// another shape: at its top-left corner, centred, or on its bottom edge.
        /// </summary>
        public enum PanelAlignment
        {
            TopLeft = 0,
            Center = 1,
            Bottom = 2,
            boX = TopLeft, Pixels = TopLeft,
            box = Center,
            boY = Bottom,
        }

        /// <summary>
        /// How to create a panel. Each generated page names the twenty fields in its own words; the
        /// fields are stored once (Kind to Tag) and every other name is a forward to the field at the
        /// same place.
        /// </summary>
        public struct PanelOptions
        {
            public PanelKind Kind;
            public float X;
            public float Y;
            public float Width;
            public float Height;
            public PanelAlignment Alignment;
            public bool HasCloseButton;
            public bool IsModal;
            public bool IsVisible;
            public string BackgroundStyle;
            public string BorderStyle;
            public string TitleImage;
            public string TitleStyle;
            public string FontName;
            public string Title;
            public string CaptionText;
            public string CloseText;
            public string IconImage;
            public string CloseAction;
            public string Tag;

            /// <summary>The right edge, X + Width; setting it keeps X and changes the width.</summary>
            /// <summary>Sets the styles, the title and the size (Dialogs.MainMenuScreen's name-entry panel).</summary>
            public void Set(string background, string border, string title, float width, float height, string font)
            {
                BackgroundStyle = background;
                BorderStyle = border;
                Title = title;
                Width = width;
                Height = height;
                FontName = font;
            }
            public void A(string background, string border, string title, float width, float height, string font) => Set(background, border, title, width, height, font);

            public float Right { get => X + Width; set => Width = value - X; }
            /// <summary>The bottom edge, Y + Height; setting it keeps Y and changes the height.</summary>
            public float Bottom { get => Y + Height; set => Height = value - Y; }

            public PanelKind bPe { get => Kind; set => Kind = value; }
            public float bPF { get => X; set => X = value; }
            public float Left { get => X; set => X = value; }
            public float bPf { get => Y; set => Y = value; }
            public float Top { get => Y; set => Y = value; }
            public float bPG { get => Width; set => Width = value; }
            public float bPg { get => Height; set => Height = value; }
            public PanelAlignment bPH { get => Alignment; set => Alignment = value; }
            public bool bPh { get => HasCloseButton; set => HasCloseButton = value; }
            public bool HasTitleBar { get => HasCloseButton; set => HasCloseButton = value; }
            public bool ShowCloseButton { get => HasCloseButton; set => HasCloseButton = value; }
            public bool Visible { get => HasCloseButton; set => HasCloseButton = value; }
            public bool Scrollable { get => HasCloseButton; set => HasCloseButton = value; }
            public bool bPI { get => IsModal; set => IsModal = value; }
            public bool IsResizable { get => IsModal; set => IsModal = value; }
            public bool Enabled { get => IsModal; set => IsModal = value; }
            public bool Movable { get => IsModal; set => IsModal = value; }
            public bool FitToScreen { get => IsModal; set => IsModal = value; }
            public bool bPi { get => IsVisible; set => IsVisible = value; }
            public bool ShowTitle { get => IsVisible; set => IsVisible = value; }
            public bool Focusable { get => IsVisible; set => IsVisible = value; }
            public bool ClipChildren { get => IsVisible; set => IsVisible = value; }
            public bool IsEnabled { get => IsVisible; set => IsVisible = value; }
            public bool KeepAspect { get => IsVisible; set => IsVisible = value; }
            public string bPj { get => BackgroundStyle; set => BackgroundStyle = value; }
            public string Style { get => BackgroundStyle; set => BackgroundStyle = value; }
            public string Background { get => BackgroundStyle; set => BackgroundStyle = value; }
            public string Font { get => BackgroundStyle; set => BackgroundStyle = value; }
            public string Texture { get => BackgroundStyle; set => BackgroundStyle = value; }
            public string BackgroundName { get => BackgroundStyle; set => BackgroundStyle = value; }
            public string bPm { get => BorderStyle; set => BorderStyle = value; }
            public string TitleFont { get => BorderStyle; set => BorderStyle = value; }
            public string Border { get => BorderStyle; set => BorderStyle = value; }
            public string BorderName { get => BorderStyle; set => BorderStyle = value; }
            public string HoverTexture { get => BorderStyle; set => BorderStyle = value; }
            public string StyleName { get => BorderStyle; set => BorderStyle = value; }
            public string bPn { get => TitleImage; set => TitleImage = value; }
            public string Icon { get => TitleImage; set => TitleImage = value; }
            public string Frame { get => TitleImage; set => TitleImage = value; }
            public string IconName { get => TitleImage; set => TitleImage = value; }
            public string PressedTexture { get => TitleImage; set => TitleImage = value; }
            public string CloseName { get => TitleImage; set => TitleImage = value; }
            public string bPK { get => TitleStyle; set => TitleStyle = value; }
            public string BodyStyle { get => TitleStyle; set => TitleStyle = value; }
            public string LabelStyle { get => TitleStyle; set => TitleStyle = value; }
            public string TitleName { get => TitleStyle; set => TitleStyle = value; }
            public string HeaderFontName { get => TitleStyle; set => TitleStyle = value; }
            public string bPk { get => FontName; set => FontName = value; }
            public string bPJ { get => Title; set => Title = value; }
            public string TitleText { get => Title; set => Title = value; }
            public string Skin { get => Title; set => Title = value; }
            public string TitleFontName { get => Title; set => Title = value; }
            public string BackgroundImage { get => Title; set => Title = value; }
            public string bPM { get => CaptionText; set => CaptionText = value; }
            public string CloseCaption { get => CaptionText; set => CaptionText = value; }
            public string SecondaryAction { get => CaptionText; set => CaptionText = value; }
            public string TextFontName { get => CaptionText; set => CaptionText = value; }
            public string BorderImage { get => CaptionText; set => CaptionText = value; }
            public string bPN { get => CloseText; set => CloseText = value; }
            public string CloseIcon { get => CloseText; set => CloseText = value; }
            public string CloseButtonText { get => CloseText; set => CloseText = value; }
            public string PrimaryAction { get => CloseText; set => CloseText = value; }
            public string HeaderName { get => CloseText; set => CloseText = value; }
            public string CornerImage { get => CloseText; set => CloseText = value; }
            public string bPO { get => IconImage; set => IconImage = value; }
            public string HintText { get => IconImage; set => IconImage = value; }
            public string OnClose { get => IconImage; set => IconImage = value; }
            public string FooterName { get => IconImage; set => IconImage = value; }
            public string EdgeImage { get => IconImage; set => IconImage = value; }
            public string bPo { get => CloseAction; set => CloseAction = value; }
            public string TooltipText { get => CloseAction; set => CloseAction = value; }
            public string OnOpen { get => CloseAction; set => CloseAction = value; }
            public string Parent { get => CloseAction; set => CloseAction = value; }
            public string CursorName { get => CloseAction; set => CloseAction = value; }
            public string ShadowImage { get => CloseAction; set => CloseAction = value; }
            public string HeaderCommand { get => CloseAction; set => CloseAction = value; }
            public string bPP { get => Tag; set => Tag = value; }
            public string FooterText { get => Tag; set => Tag = value; }
            public string GlowImage { get => Tag; set => Tag = value; }
            public string Data { get => Tag; set => Tag = value; }
        }

        public readonly string Name;
        public readonly Page Page;
        public PanelOptions Options;
        public Engine.ColourRGBA Colour = new Engine.ColourRGBA(1f, 1f, 1f, 1f);
        public float ScaleX = 1f;
        public float ScaleY = 1f;
        public Font.Palette Palette = Font.Palette.Center;
        public float OffsetX;
        public float OffsetY;
        public bool DebugBounds;
        public bool DebugBoundsLabels;
        /// <summary>The page that receives this panel's control events.</summary>
        public PageBase Owner;
        private readonly ControlFactory controls;

        public Panel(Page page, string name, in PanelOptions options)
        {
            Page = page;
            Name = name;
            Options = options;
            controls = new ControlFactory(this);
        }

        /// <summary>A panel of its own (not in a page's list) on page, or on a new page of the session, built for layout.</summary>
        public Panel(PageRequest session, string name, Page page, Layouts.DeviceProfile.Layout layout, in PanelOptions options)
            : this(page ?? session?.GetFactory().CreatePage(name), name, in options)
        {
            Page?.SetLayout(layout);
        }

        /// <summary>The controls of the panel, in creation order (drawn in that order).</summary>
        public List<TextBox> Items => controls.aJI;

        /// <summary>The control factory: every control of this panel is created through it.</summary>
        public ControlFactory Controls() => controls;
        public ControlFactory Bm() => Controls();
        public ControlFactory GetElements() => Controls();
        public ControlFactory GetBuilder() => Controls();
        public ControlFactory GetFactory() => Controls();
        public ControlFactory getMenus() => Controls();

        /// <summary>The tint the panel's background is drawn with.</summary>
        public void SetColor(float r, float g, float b, float a) => Colour = new Engine.ColourRGBA(r, g, b, a);
        public void A(float r, float g, float b, float a) => SetColor(r, g, b, a);
        public void SetBackColor(float r, float g, float b, float a) => SetColor(r, g, b, a);
        public void setClr(float r, float g, float b, float a) => SetColor(r, g, b, a);

        /// <summary>Scales the panel's box (its width and height).</summary>
        public void SetScale(float x, float y)
        {
            ScaleX = x;
            ScaleY = y;
        }
        public void A(float x, float y) => SetScale(x, y);
        public void setScale(float x, float y) => SetScale(x, y);

        /// <summary>The text placement used for the panel's own title.</summary>
        public void SetPalette(Font.Palette palette) => Palette = palette;
        public void A(Font.Palette palette) => SetPalette(palette);
        public void SetAlignment(Font.Palette palette) => SetPalette(palette);
        public void setJustify(Font.Palette palette) => SetPalette(palette);

        /// <summary>Moves the panel by (x, y) layout units from where its options put it.</summary>
        public void SetOffset(float x, float y)
        {
            OffsetX = x;
            OffsetY = y;
        }
        public void B(float x, float y) => SetOffset(x, y);
        public void SetPosition(float x, float y) => SetOffset(x, y);
        public void setXY(float x, float y) => SetOffset(x, y);

        /// <summary>Draws the outline of the panel and its controls (and, with labels, their names).</summary>
        public void SetDebugBounds(bool show, bool labels)
        {
            DebugBounds = show;
            DebugBoundsLabels = labels;
        }
        public void A(bool show, bool labels) => SetDebugBounds(show, labels);
        public void ShowBounds(bool show, bool labels) => SetDebugBounds(show, labels);
        public void SetDebugDraw(bool show, bool labels) => SetDebugBounds(show, labels);
        public void SetDraggable(bool show, bool labels) => SetDebugBounds(show, labels);
        public void setFocused(bool show, bool labels) => SetDebugBounds(show, labels);

        /// <summary>The control that has the focus (it gets the keys), or null.</summary>
        public TextBox Focused;

        /// <summary>Gives the focus to a control (null: none); the control that had it loses it.</summary>
        public void SetFocus(TextBox control)
        {
            TextBox old = Focused;
            if (old == control)
                return;
            Focused = control;
            old?.LoseFocus();
        }
        public void A(TextBox control) => SetFocus(control);

        /// <summary>
        /// The panel's box on the canvas: the page's 640 by 480 layout frame is put on the canvas by
        /// the alignment, then the box is placed in it at X, Y plus the offset.
        /// </summary>
        public Engine.Dimension GetScreenArea()
        {
            Engine.Dimension canvas = Page?.Factory?.Session?.aHW?.GetScreenArea() ?? new Engine.Dimension(0f, 0f, Layouts.DeviceProfile.CanvasWidth, Layouts.DeviceProfile.CanvasHeight);
            float x = canvas.X;
            float y = canvas.Y;
            if (Options.Alignment == PanelAlignment.Center)
            {
                x += (canvas.W - Layouts.DeviceProfile.CanvasWidth) / 2f;
                y += (canvas.H - Layouts.DeviceProfile.CanvasHeight) / 2f;
            }
            else if (Options.Alignment == PanelAlignment.Bottom)
                y += canvas.H - Layouts.DeviceProfile.CanvasHeight;
            return new Engine.Dimension(x + Options.X + OffsetX, y + Options.Y + OffsetY, Options.Width * ScaleX, Options.Height * ScaleY);
        }

        /// <summary>
        /// Draws the panel through the skin: its background element (BackgroundStyle) in its colour,
        /// its controls in creation order, and with debug bounds the outlines of the panel and controls.
        /// </summary>
        public void Draw(HudRenderer skin)
        {
            if (skin == null)
                return;
            Engine.Dimension area = GetScreenArea();
            float shown = GetFadeProgress();
            if (dimBehind)
                skin.DrawRectangle(Page?.Factory?.Session?.aHW?.GetScreenArea() ?? area, new Engine.ColourRGBA(0f, 0f, 0f, DimAlpha * shown));
            skin.DrawElement(skin.Find(Options.BackgroundStyle), HudRenderer.State.Normal, in area, new Engine.ColourRGBA(Colour.Red, Colour.Green, Colour.Blue, Colour.Alpha * shown));
            foreach (TextBox control in Items.ToArray())
                control.Draw(skin, area.X, area.Y);
            if (!DebugBounds)
                return;
            Engine.ColourRGBA line = new Engine.ColourRGBA(1f, 0f, 1f, 1f);
            DrawOutline(skin, area, line);
            foreach (TextBox control in Items)
                if (control.IsVisible)
                    DrawOutline(skin, new Engine.Dimension(area.X + control.Bounds.X, area.Y + control.Bounds.Y, control.Bounds.W, control.Bounds.H), line);
            if (DebugBoundsLabels)
            {
                Font font = Page?.Factory?.Session?.aHW?.YN;
                foreach (TextBox control in Items)
                    if (control.IsVisible && control.Name != null)
                        font?.DrawSimpleText2D(area.X + control.Bounds.X, area.Y + control.Bounds.Y, Font.Palette.Left, Font.Alignment.Top, new App.Packing.TextLine(control.Name), false);
            }
        }

        private static void DrawOutline(HudRenderer skin, Engine.Dimension box, Engine.ColourRGBA colour)
        {
            skin.DrawRectangle(new Engine.Dimension(box.X, box.Y, box.W, 1f), colour);
            skin.DrawRectangle(new Engine.Dimension(box.X, box.Y + box.H - 1f, box.W, 1f), colour);
            skin.DrawRectangle(new Engine.Dimension(box.X, box.Y, 1f, box.H), colour);
            skin.DrawRectangle(new Engine.Dimension(box.X + box.W - 1f, box.Y, 1f, box.H), colour);
        }

        /// <summary>The topmost visible control at a point in panel units, or null.</summary>
        public TextBox FindControl(float x, float y)
        {
            for (int i = Items.Count - 1; i >= 0; i--)
                if (Items[i].IsVisible && Items[i].Contains(x, y))
                    return Items[i];
            return null;
        }

        /// <summary>
        /// A pointer press at a canvas point: the control under it gets the press, then the focus (so
        /// a button pressed beside a box being edited reads the box before it loses the focus, which
        /// cancels its edit); a press beside every control takes the focus away. False when the point
        /// is off the panel, or beside every control of a panel that isn't modal.
        /// </summary>
        public bool PressAt(float canvasX, float canvasY)
        {
            Engine.Dimension area = GetScreenArea();
            if (canvasX < area.X || canvasY < area.Y || canvasX >= area.X + area.W || canvasY >= area.Y + area.H)
                return false;
            float x = canvasX - area.X;
            float y = canvasY - area.Y;
            TextBox control = FindControl(x, y);
            control?.PressAt(x, y);
            SetFocus(control);
            if (control != null && control == GetCancelButton())
                closeHandler?.Invoke(this);
            else if (control?.Name != null && control.Name == Options.HintText)
                helpHandler?.Invoke(this);
            // A press beside every control of a see-through panel (the in-game bar over the table) is left to the table.
            return control != null || Options.IsModal;
        }

        /// <summary>Marks the control under a canvas point as hovered and every other one as not.</summary>
        public void HoverAt(float canvasX, float canvasY)
        {
            Engine.Dimension area = GetScreenArea();
            TextBox hovered = FindControl(canvasX - area.X, canvasY - area.Y);
            foreach (TextBox control in Items)
                control.SetHovered(control == hovered);
        }

        /// <summary>The control named after the panel's PrimaryAction: its close (cancel) button, or null.</summary>
        public TextBox GetCancelButton() => Options.PrimaryAction == null ? null : Items.Find(c => c.Name == Options.PrimaryAction);
        public TextBox F() => GetCancelButton();
        public TextBox GetLeftButton() => GetCancelButton();
        /// <summary>The control named after the panel's SecondaryAction: its accept button, or null.</summary>
        public TextBox GetAcceptButton() => Options.SecondaryAction == null ? null : Items.Find(c => c.Name == Options.SecondaryAction);
        public TextBox H() => GetAcceptButton();
        public TextBox GetRightButton() => GetAcceptButton();

        /// <summary>The panel is shown on its own (not as a section of another page): its close button shows.</summary>
        public void ShowCancelButton() => GetCancelButton()?.SetVisible(true);
        public void aX() => ShowCancelButton();

        public void SetTitle(string title) => Options.Title = title;

        /// <summary>Lays every control's text out again (after values or sizes changed).</summary>
        public void RefreshLayout()
        {
            foreach (TextBox control in Items)
                control.RefreshLayout();
        }
        public void Arrange() => RefreshLayout();
        public void Invalidate() => RefreshLayout();
        public void PerformLayout() => RefreshLayout();
        public void OnUpdateWindow() => RefreshLayout();

        private TextBox.ElementHandler helpHandler, closeHandler;
        /// <summary>Runs when the control named after the panel's HintText (its help button) is pressed.</summary>
        public void SetHelpHandler(TextBox.ElementHandler handler) => helpHandler = handler;
        public void a(TextBox.ElementHandler handler) => SetHelpHandler(handler);
        /// <summary>Runs when the panel's close button (GetCancelButton) is pressed.</summary>
        public void SetCloseHandler(TextBox.ElementHandler handler) => closeHandler = handler;
        public void A(TextBox.ElementHandler handler) => SetCloseHandler(handler);

        /// <summary>The panel's box in layout units (its options' place plus the offset, unscaled size).</summary>
        public Engine.Dimension GetArea() => new Engine.Dimension(Options.X + OffsetX, Options.Y + OffsetY, Options.Width, Options.Height);
        public Engine.Dimension aC() => GetArea();
        /// <summary>Puts the panel at area (layout units); with clearOffset the offset goes back to none.</summary>
        public void SetArea(in Engine.Dimension area, bool clearOffset)
        {
            if (clearOffset)
                OffsetX = OffsetY = 0f;
            Options.X = area.X - OffsetX;
            Options.Y = area.Y - OffsetY;
            Options.Width = area.W;
            Options.Height = area.H;
        }
        public void A(in Engine.Dimension area, bool clearOffset) => SetArea(in area, clearOffset);
        /// <summary>The height of the panel's title row (none without a title).</summary>
        public float GetTitleHeight() => Options.Title == null ? 0f : LayoutBuilder.DefaultTitleHeight;
        public float aP() => GetTitleHeight();
        public void d(string title) => SetTitle(title);
        public void BQ() => RefreshLayout();

        /// <summary>No control has the focus any more.</summary>
        public void ClearFocus() => SetFocus(null);
        public void Y() => ClearFocus();

        private double fadeStart, fadeSeconds;
        private bool dimBehind;
        private double Now => Page?.Factory?.Session?.aHW?.TotalSeconds ?? 0.0;

        /// <summary>
        /// Fades the panel in over seconds; with dim the page behind it is darkened as well. The last
        /// three arguments are passed by every caller as (false, n, false) and change nothing here.
        /// </summary>
        public void FadeIn(bool dim, double seconds, bool unused1, float unused2, bool unused3)
        {
            dimBehind = dim;
            fadeStart = Now;
            fadeSeconds = seconds;
        }
        public void A(bool dim, double seconds, bool unused1, float unused2 = 1f, bool unused3 = false) => FadeIn(dim, seconds, unused1, unused2, unused3);
        public void StartFade(bool dim, double seconds, bool unused1, float unused2, bool unused3) => FadeIn(dim, seconds, unused1, unused2, unused3);
        public void Fade(bool dim, double seconds, bool unused1, float unused2, bool unused3) => FadeIn(dim, seconds, unused1, unused2, unused3);

        /// <summary>How far the fade-in has come, 0 to 1 (1 when there is none).</summary>
        public float GetFadeProgress() => fadeSeconds <= 0.0 ? 1f : (float)Math.Clamp((Now - fadeStart) / fadeSeconds, 0.0, 1.0);
        /// <summary>A fade-in is still running.</summary>
        public bool IsFading() => GetFadeProgress() < 1f;
        public bool z() => IsFading();
        /// <summary>Ends a running fade-in at once (the panel shows fully).</summary>
        public void StopFade() => fadeSeconds = 0.0;
        public void Z() => StopFade();

        /// <summary>Shows the panel, fading it in or at once; dim darkens the page behind it.</summary>
        public void Show(bool dim, bool animated)
        {
            if (animated)
                FadeIn(dim, 0.25, false, 1f, false);
            else
            {
                dimBehind = dim;
                StopFade();
            }
        }
        public void a(bool dim, bool unused) => Show(dim, true);
        public void B(bool dim, bool unused) => Show(dim, false);

        /// <summary>The panel's height in canvas units.</summary>
        public float GetHeight() => Options.Height;
        public float aE() => GetHeight();
        public void aW() => RefreshLayout();
        public void A(bool dim, double seconds) => FadeIn(dim, seconds, false, 1f, false);

        /// <summary>How dark the page behind a dimming panel gets (0 to 1).</summary>
        public float DimAlpha = 0.5f;
        public void SetDimAlpha(float alpha) => DimAlpha = alpha;
        public void I(float alpha) => SetDimAlpha(alpha);

        /// <summary>How opaque the panel is drawn (its colour's alpha).</summary>
        public void SetAlpha(float alpha) => Colour.Alpha = alpha;
        public void B(float alpha) => SetAlpha(alpha);

        /// <summary>Moves the controls together so that the box around them is centred across the panel (across) and down it (down), then by offset.</summary>
        public void CenterControls(IList<TextBox> list, bool across, bool down, float? offset)
        {
            if (list.Count == 0)
                return;
            float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
            foreach (TextBox control in list)
            {
                left = Math.Min(left, control.Bounds.X);
                top = Math.Min(top, control.Bounds.Y);
                right = Math.Max(right, control.Bounds.X + control.Bounds.W);
                bottom = Math.Max(bottom, control.Bounds.Y + control.Bounds.H);
            }
            float shift = offset ?? 0f;
            float dx = across ? (Options.Width - (right - left)) / 2f - left + shift : 0f;
            float dy = down ? (Options.Height - (bottom - top)) / 2f - top + shift : 0f;
            foreach (TextBox control in list)
            {
                control.Bounds.X += dx;
                control.Bounds.Y += dy;
            }
        }
        public void A(List<TextBox> list, bool across, bool down, float? offset) => CenterControls(list, across, down, offset);
        public void A(TextBox[] list, bool across, bool down) => CenterControls(list, across, down, null);

        /// <summary>The page that handles this panel's control events.</summary>
        public void SetOwner(PageBase owner) => Owner = owner;
        public void A(PageBase owner) => SetOwner(owner);
        public void SetHandler(PageBase owner) => SetOwner(owner);
        public void setWatcher(PageBase owner) => SetOwner(owner);
    }
}
