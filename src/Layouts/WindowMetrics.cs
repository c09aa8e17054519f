using App.Display;
using CardGame;
using Engine;

namespace Layouts
{
    /// <summary>The standard sizes of the menus on the current screen: dialog buttons, the title area, and laying out again.</summary>
    public static class WindowMetrics
    {
        /// <summary>
        /// A dialog button in the grid's cell (column, row) with the label, running handler when
        /// pressed, at the menu button size of the device's layout.
        /// </summary>
        public static TextBox AddButton(DeviceProfile device, LayoutBuilder grid, int row, string label, TextBox.ChangedHandler handler, int column)
            => grid.AddButton(column, row, label, handler, StringResources.StringTable.Lv(), StringResources.StringTable.GetString334(), StringResources.StringTable.aKW(), null, false, false, MainMenuScreen.GetLayoutRegion(device))?.Control;
        public static TextBox AddButton(DeviceProfile device, LayoutBuilder grid, int row, TextBox.ChangedHandler handler, int column, string label) => AddButton(device, grid, row, label, handler, column);
        public static TextBox AddAlignedButton(DeviceProfile device, LayoutBuilder grid, int row, string label, TextBox.ChangedHandler handler, int column) => AddButton(device, grid, row, label, handler, column);
        public static TextBox A(DeviceProfile device, LayoutBuilder grid, int row, string label, TextBox.ChangedHandler handler, int column) => AddButton(device, grid, row, label, handler, column);
        public static TextBox A(DeviceProfile device, LayoutBuilder grid, int row, TextBox.ChangedHandler handler, int column, string label) => AddButton(device, grid, row, label, handler, column);

        /// <summary>The title area above the menu: the menu panel's width and a quarter of the canvas high.</summary>
        public static Size GetTitleSize(DeviceProfile device) => new Size(MainMenuScreen.GetLayout(device).PanelWidth, device.GetScreenArea().H / 4f);
        public static Size A(DeviceProfile device) => GetTitleSize(device);
        /// <summary>The top of the title area.</summary>
        public static float GetTitleTop(DeviceProfile device) => MainMenuScreen.GetLayout(device).Margin;
        public static float a(DeviceProfile device) => GetTitleTop(device);

        /// <summary>Has the screens lay out again (after a screen or popup changed).</summary>
        public static void C(DeviceProfile device) => device.LayOutAgain();
        public static void c(DeviceProfile device) => device.LayOutAgain();
    }
}
