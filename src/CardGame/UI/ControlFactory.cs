using System.Collections.Generic;
using App.Layouts;
using Engine;

namespace CardGame
{
    /// <summary>
    /// Creates the controls of one panel and keeps them, in creation order, in aJI. Bounds are in the
    /// panel's layout units (x, y of the top-left corner, then width and height).
    /// </summary>
    public class ControlFactory
    {
        public readonly Panel Panel;
        /// <summary>The panel's controls, in creation order.</summary>
        public readonly List<TextBox> aJI = new List<TextBox>();

        public ControlFactory(Panel panel)
        {
            Panel = panel;
        }

        private T Add<T>(T control) where T : TextBox
        {
            aJI.Add(control);
            return control;
        }

        /// <summary>A text box (label, button or editable field, by slot and style).</summary>
        public TextBox CreateTextBox(string name, TextBox.Slot slot, string style, string text, Dimension bounds)
            => Add(new TextBox(Panel, name, slot, style, text, bounds));
        public TextBox A(string name, TextBox.Slot slot, string style, string text, Dimension bounds) => CreateTextBox(name, slot, style, text, bounds);
        /// <summary>An editable text box (Dialogs.MainMenuScreen's name editor).</summary>
        public TextBox CreateEditBox(string name, string text, Dimension bounds, string style) => CreateTextBox(name, TextBox.EditSlot, style, text, bounds);
        public TextBox A(string name, string text, Dimension bounds, string style) => CreateEditBox(name, text, bounds, style);
        public TextBox CreateTextBox(string name, TextBox.Slot slot, string style, string text, float x, float y, float w, float h)
            => CreateTextBox(name, slot, style, text, new Dimension(x, y, w, h));
        public TextBox A(string name, TextBox.Slot slot, string style, string text, float x, float y, float w, float h) => CreateTextBox(name, slot, style, text, x, y, w, h);
        public TextBox AddText(string name, TextBox.Slot slot, string style, string text, float x, float y, float w, float h) => CreateTextBox(name, slot, style, text, x, y, w, h);
        public TextBox AddTextBox(string name, TextBox.Slot slot, string style, string text, float x, float y, float w, float h) => CreateTextBox(name, slot, style, text, x, y, w, h);
        public TextBox Create(string name, TextBox.Slot slot, string style, string text, float x, float y, float w, float h) => CreateTextBox(name, slot, style, text, x, y, w, h);
        public TextBox createSB(string name, TextBox.Slot slot, string style, string text, float x, float y, float w, float h) => CreateTextBox(name, slot, style, text, x, y, w, h);
        public TextBox Add(string name, TextBox.Slot slot, string style, string text, float x, float y, float w, float h) => CreateTextBox(name, slot, style, text, x, y, w, h);

        /// <summary>A slider.</summary>
        public App.Layouts.TextBox CreateSlider(string name, string style, string text, float x, float y, float w, float h)
            => Add(new App.Layouts.TextBox(Panel, name, style, text, new Dimension(x, y, w, h)));
        public App.Layouts.TextBox A(string name, string style, string text, float x, float y, float w, float h) => CreateSlider(name, style, text, x, y, w, h);

        /// <summary>A shape (a framed box that may carry text).</summary>
        public ShapeControl CreateShape(string name, string style, string text, float x, float y, float w, float h)
            => Add(new ShapeControl(Panel, name, style, text, new Dimension(x, y, w, h)));
        public ShapeControl C(string name, string style, string text, float x, float y, float w, float h) => CreateShape(name, style, text, x, y, w, h);
        public ShapeControl AddShape(string name, string style, string text, float x, float y, float w, float h) => CreateShape(name, style, text, x, y, w, h);

        /// <summary>A push button.</summary>
        public ButtonControl CreateButton(string name, string style, string text, float x, float y, float w, float h)
            => Add(new ButtonControl(Panel, name, style, text, new Dimension(x, y, w, h)));
        public ButtonControl b(string name, string style, string text, float x, float y, float w, float h) => CreateButton(name, style, text, x, y, w, h);

        /// <summary>A hover-information area.</summary>
        public HoverInfo CreateHover(string name, string style, float x, float y, float w, float h)
            => Add(new HoverInfo(Panel, name, style, new Dimension(x, y, w, h)));
        public HoverInfo AddHover(string name, string style, float x, float y, float w, float h) => CreateHover(name, style, x, y, w, h);
        public HoverInfo Add(string name, string style, float x, float y, float w, float h) => CreateHover(name, style, x, y, w, h);

        /// <summary>An image.</summary>
        public ImageItem CreateImage(string name, string style, float x, float y, float w, float h)
            => Add(new ImageItem(Panel, name, style, new Dimension(x, y, w, h)));
        public ImageItem AddImage(string name, string style, float x, float y, float w, float h) => CreateImage(name, style, x, y, w, h);

        /// <summary>A chart (the statistics page's).</summary>
        public App.Layouts2.DV CreateChart(string name, string style, Dimension bounds)
            => Add(new App.Layouts2.DV(Panel, name, style, bounds));
        public App.Layouts2.DV a(string name, string style, Dimension bounds) => CreateChart(name, style, bounds);

        /// <summary>Takes a control off the panel.</summary>
        public void Remove(TextBox control) => aJI.Remove(control);
        public void a(TextBox control) => Remove(control);

        /// <summary>Takes every control off the panel.</summary>
        public void Clear() => aJI.Clear();
        public void h() => Clear();
    }
}
