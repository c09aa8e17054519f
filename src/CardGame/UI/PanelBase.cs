using Layouts;

namespace CardGame
{
    /// <summary>
    /// A dialog screen of the table: a ScreenBase with one column of rows (GetRowCount), entered and
    /// left through its own internal slots.
    /// </summary>
    public abstract class PanelBase : ScreenBase
    {
        /// <summary>The table the dialog belongs to.</summary>
        protected readonly TableController bYg;
        /// <summary>The table's device.</summary>
        protected readonly DeviceProfile bYG;
        /// <summary>The session the dialog is shown in (its popups).</summary>
        protected PageRequest bYh => aJR;

        protected PanelBase(TableController table, HostContext flow, ActionArgs key) : base(flow, key)
        {
            bYg = table;
            bYG = table?.GetGame();
        }

        public sealed override ScreenOptions GetOptions() => new ScreenOptions { Rows = GetRowCount() };
        public sealed override bool Build(LayoutBuilder builder) => Enter() && BuildLayout(builder);
        public sealed override void OnDataChanged(object data) => Refresh();
        public sealed override void Relayout() => UpdateLayout();
        public sealed override void ResetState(ActionArgs? next)
        {
            OnLeave();
            Exit();
            ResetState();
        }

        /// <summary>The dialog's back button: the host goes back (HostContext.Back).</summary>
        protected void H() => aJr?.Back();
        /// <summary>The dialog's exit button: the series ends and the table's menu shows.</summary>
        protected void g() => ((App.Layouts2.de)bYg.G().D()).Quit();

        /// <summary>The number of rows of the dialog's grid.</summary>
        internal virtual int GetRowCount() => 1;
        /// <summary>Called before the dialog is built; false stops the build.</summary>
        internal virtual bool Enter() => true;
        /// <summary>Called after the dialog was left.</summary>
        internal virtual void Exit() { }
        /// <summary>Lays the dialog's rows out.</summary>
        internal virtual bool BuildLayout(LayoutBuilder builder) => true;
        /// <summary>Brings the shown values up to date.</summary>
        internal virtual void Refresh() { }
        /// <summary>Arranges the built rows.</summary>
        internal virtual void UpdateLayout() { }
        /// <summary>Called when another screen replaces the dialog.</summary>
        internal virtual void OnLeave() { }
        /// <summary>Drops the control references.</summary>
        internal virtual void ResetState() { }
    }
}
