using System;
using Layouts;

namespace CardGame
{
    /// <summary>
    /// A page laid out on a grid: it registers itself with its host under its key, and when built it
    /// makes one full-layout panel, asks for its options (grid size, title, style), lays its controls
    /// out through a LayoutBuilder over the panel and then arranges them (Relayout).
    /// </summary>
    public abstract class ScreenBase : PageBase
    {
        /// <summary>How a screen is set up.</summary>
        public class ScreenOptions
        {
            public enum MenuModeInfo
            {
                None,
                Board,
            }

            public bool IsModal;
            public int Columns = 1;
            public int Rows = 1;
            public string Title;
            public string SubTitle;
            public string Style;
            public string ActionText;
            public Action Action;
            public bool ShowCloseButton;
            public bool DrawBottomStatus = true;
            public MenuModeInfo TopStatusMenuMode;
            public MenuModeInfo BottomStatusMenuMode;

            public bool bqP { get => IsModal; set => IsModal = value; }
            public int bqp { get => Columns; set => Columns = value; }
            public int bqQ { get => Rows; set => Rows = value; }
            public string bqq { get => Title; set => Title = value; }
            public string topStatusTitle { get => Title; set => Title = value; }
            public string bqr { get => Style; set => Style = value; }
            public string bqs { get => SubTitle; set => SubTitle = value; }
            public string topStatusSubTitle { get => SubTitle; set => SubTitle = value; }
            public string bqt { get => ActionText; set => ActionText = value; }
            public Action bqu { get => Action; set => Action = value; }
            public bool drawBottomStatus { get => DrawBottomStatus; set => DrawBottomStatus = value; }
            public MenuModeInfo topStatusMenuMode { get => TopStatusMenuMode; set => TopStatusMenuMode = value; }
            public MenuModeInfo bottomStatusMenuMode { get => BottomStatusMenuMode; set => BottomStatusMenuMode = value; }
        }

        public const float ActionButtonWidth = 160f;
        public const float ActionButtonHeight = 25f;

        /// <summary>The key the screen is registered under.</summary>
        public readonly ActionArgs Key;
        /// <summary>The device the screen is shown on (set by the screens that need it).</summary>
        public new DeviceProfile app;
        public ScreenOptions Options;
        private Panel panel;

        protected ScreenBase(HostContext host, ActionArgs key) : base(host)
        {
            Key = key;
            host?.Register(key, this);
        }

        /// <summary>The session the screen is built for.</summary>
        public PageRequest GetSession() => aJR;
        public PageRequest I() => GetSession();

        /// <summary>The host the screen is registered with.</summary>
        public HostContext GetHost() => aJr;
        public HostContext i() => GetHost();

        /// <summary>The screen's panel; made (over the whole 640 by 480 layout) when create is set and there is none.</summary>
        public Panel GetPanel(bool create)
        {
            if (panel == null && create && aJR != null)
            {
                Panel.PanelOptions options = new Panel.PanelOptions { Width = 640f, Height = 480f, IsModal = Options?.IsModal ?? false, Title = Options?.Title, BackgroundStyle = Options?.Style };
                panel = aJR.GetFactory().CreatePage(GetType().FullName + Key)?.CreatePanel(GetType().Name, options);
                panel?.SetOwner(this);
            }
            return panel;
        }
        public Panel A(bool create) => GetPanel(create);
        public Panel GetBaseWindow(bool create) => GetPanel(create);

        /// <summary>The session's popups and messages (PageRequest) for this screen.</summary>
        public PageRequest GetWindowManager() => GetSession();

        /// <summary>Leaves the screen when it is the one shown, the host going back (HostContext.Back: its back button and its panel's close button).</summary>
        public void Close()
        {
            if (aJr?.CurrentPage == this)
                aJr.Back();
        }
        public void M() => Close();

        /// <summary>Has the host show the page under key, handing it data.</summary>
        public bool Navigate(ActionArgs key, object data) => aJr != null && aJr.Open(key, data);
        public bool A(ActionArgs key) => Navigate(key, null);
        public bool A(ActionArgs key, object data) => Navigate(key, data);
        /// <summary>Leaves the screen: the page under next is shown, or with null the screen closes.</summary>
        public void Leave(ActionArgs? next)
        {
            if (next.HasValue)
                Navigate(next.Value, null);
            else
                Close();
        }
        public void a(ActionArgs? next) => Leave(next);

        /// <summary>Builds the screen: options, panel, grid, controls, then their arrangement.</summary>
        public override bool TryBuildPage(PageRequest request)
        {
            if (request != null)
                aJR = request;
            Options = GetOptions() ?? new ScreenOptions();
            Panel target = GetPanel(true);
            if (target == null)
                return false;
            target.Controls().Clear();
            LayoutBuilder builder = new LayoutBuilder(target, new Engine.Dimension(0f, 0f, target.Options.Width, target.Options.Height), Options.Columns, Options.Rows);
            if (!Build(builder))
                return false;
            builder.Arrange();
            // The screen's action (ActionText, Action): a button at the bottom right of the panel.
            if (Options.ActionText != null && Options.Action != null)
            {
                Action action = Options.Action;
                TextBox button = target.Controls().CreateTextBox(null, TextBox.Slot.Slot1, Options.Style, Options.ActionText, target.Options.Width - ActionButtonWidth - 5f, target.Options.Height - ActionButtonHeight - 2f, ActionButtonWidth, ActionButtonHeight);
                button.SetInteractive(true);
                button.SetClickHandler(_ => action(), false);
            }
            Relayout();
            return true;
        }

        /// <summary>Drops the control references (a screen's slot for it is ResetState).</summary>
        public override void ClearControls() => ResetState(aJr?.CurrentKey);

        /// <summary>The screen's options; the defaults are one cell and no title.</summary>
        public virtual ScreenOptions GetOptions() => new ScreenOptions();
        /// <summary>Lays the controls out; false when the screen could not be built.</summary>
        public virtual bool Build(LayoutBuilder builder) => true;
        /// <summary>Arranges the built controls (after the build and whenever the layout changes).</summary>
        public virtual void Relayout() { }
        /// <summary>Drops the control references before the screen is torn down (next: the screen that follows, if known).</summary>
        public virtual void ResetState(ActionArgs? next) { }
    }
}
