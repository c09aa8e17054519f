using System.Collections.Generic;

namespace CardGame
{
    /// <summary>
    /// A pop-up menu: items (a label and the handler it runs) are added first, then the menu opens
    /// as a panel of buttons next to a control of a page. Clicking an item runs its handler; a
    /// handler that returns true closes the menu.
    /// </summary>
    public class EventRouter
    {
        /// <summary>Which side of the anchor control the menu opens on.</summary>
        public enum dfu
        {
            Below,
            Above,
            /// <summary>The in-game bar's menu button sits at the canvas's bottom edge (GameHudScreen.SubscribeEvents): its menu opens above it.</summary>
            bPz = Above,
        }

        /// <summary>What an item's handler is told.</summary>
        public class RouteEvent
        {
            public int Index;
            public string Label;
            public TextBox Control;
        }

        public delegate bool RouteHandler(RouteEvent routeEvent);

        /// <summary>Asks whether a menu is open (IsOpen of the router asked).</summary>
        public delegate bool dfy();

        private class Item
        {
            public string Label;
            public RouteHandler Handler;
            public bool Disabled;
        }

        public const float ItemWidth = 160f;
        public const float ItemHeight = 30f;

        private readonly List<Item> items = new List<Item>();
        private Panel menu;

        /// <summary>Adds an item at the end of the menu.</summary>
        public void AddItem(string label, RouteHandler handler, bool disabled)
        {
            items.Add(new Item { Label = label, Handler = handler, Disabled = disabled });
        }
        public void A(string label, RouteHandler handler, bool disabled) => AddItem(label, handler, disabled);

        /// <summary>Whether the menu is open.</summary>
        public bool IsOpen() => menu != null;
        public bool a() => IsOpen();

        /// <summary>
        /// Opens the menu beside anchor (below or above it, its left edge on the anchor's when
        /// alignLeft, else its right edge: the in-game bar's menu button, at the canvas's right
        /// edge, passes false), as a panel of the anchor's page that goes to the same page object.
        /// False when the anchor has no panel.
        /// </summary>
        public bool Open(TextBox anchor, dfu side, string style, string font, bool alignLeft, bool modal)
        {
            Close();
            Panel owner = anchor?.Owner;
            if (owner?.Page == null)
                return false;
            Engine.Dimension at = anchor.GetScreenBounds();
            float height = items.Count * ItemHeight;
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                X = alignLeft ? at.X : at.X + at.W - ItemWidth,
                Y = side == dfu.Above ? at.Y - height : at.Y + at.H,
                Width = ItemWidth,
                Height = height,
                IsModal = modal,
                BackgroundStyle = style,
            };
            menu = owner.Page.CreatePanel(GetHashCode().ToString(), in options);
            menu.SetOwner(owner.Owner);
            for (int i = 0; i < items.Count; i++)
            {
                Item item = items[i];
                TextBox button = menu.Controls().CreateTextBox(null, TextBox.Slot.Slot1, style ?? StringResources.StringTable.GetString334(), item.Label, 0f, i * ItemHeight, ItemWidth, ItemHeight);
                button.SetTextFont(font);
                button.SetInteractive(true);
                button.SetEnabled(!item.Disabled);
                RouteEvent routeEvent = new RouteEvent { Index = i, Label = item.Label, Control = button };
                button.SetClickHandler(_ =>
                {
                    if (item.Handler == null || item.Handler(routeEvent))
                        Close();
                }, false);
            }
            return true;
        }
        public bool A(TextBox anchor, dfu side, string style, string font, bool alignLeft, bool modal) => Open(anchor, side, style, font, alignLeft, modal);

        /// <summary>Closes the menu (its panel leaves the page).</summary>
        public void Close()
        {
            menu?.Page.Panels.Remove(menu);
            menu = null;
        }
        public void A() => Close();
    }
}
