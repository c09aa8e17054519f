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
            skin.DrawElement(skin.Find(Options.BackgroundStyle), HudRenderer.State.Normal, in area, Colour);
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
        /// A pointer press at a canvas point: the control under it gets the focus and the press; a
        /// press beside every control takes the focus away. False when the point is off the panel.
        /// </summary>
        public bool PressAt(float canvasX, float canvasY)
        {
            Engine.Dimension area = GetScreenArea();
            if (canvasX < area.X || canvasY < area.Y || canvasX >= area.X + area.W || canvasY >= area.Y + area.H)
                return false;
            float x = canvasX - area.X;
            float y = canvasY - area.Y;
            TextBox control = FindControl(x, y);
            SetFocus(control);
            control?.PressAt(x, y);
            return true;
        }

        /// <summary>Marks the control under a canvas point as hovered and every other one as not.</summary>
        public void HoverAt(float canvasX, float canvasY)
        {
            Engine.Dimension area = GetScreenArea();
            TextBox hovered = FindControl(canvasX - area.X, canvasY - area.Y);
            foreach (TextBox control in Items)
                control.SetHovered(control == hovered);
        }

        /// <summary>The page that handles this panel's control events.</summary>
        public void SetOwner(PageBase owner) => Owner = owner;
        public void A(PageBase owner) => SetOwner(owner);
        public void SetHandler(PageBase owner) => SetOwner(owner);
        public void setWatcher(PageBase owner) => SetOwner(owner);
    }
}
