using App.Layouts;
using CardGame;
using Layouts;
using StringResources;

namespace App.Layouts2
{
    /// <summary>A page of the table's flow: built by the menu pages' helper, rebuilt by Refresh while it is shown.</summary>
    public abstract class TablePage : cV
    {
        protected readonly TableController table;
        public readonly ActionArgs Key;

        protected TablePage(PageRequest view, HostContext host, TableController table, ActionArgs key) : base(view, host)
        {
            this.table = table;
            Key = key;
            host?.Register(key, this);
        }

        /// <summary>Builds the page again when it is the one shown, so it shows the table's values of now.</summary>
        public void Refresh()
        {
            if (aJr != null && aJr.IsShown(Key))
                aJr.Rebuild();
        }
    }

    /// <summary>
    /// The page after a game (FlowController.bsS) or a round (bss): play on (the next round or a
    /// new game) or quit the series to the table's menu.
    /// </summary>
    public class de : TablePage
    {
        public de(PageRequest view, HostContext host, TableController table, ActionArgs key) : base(view, host, table, key)
        {
        }

        public override bool TryBuildPage(PageRequest request)
        {
            if (!base.TryBuildPage(request))
                return false;
            ControlFactory controls = MenuPanels.Create(this);
            MenuPanels.AddButton(controls, StringTable.bmm(), 340f, () => Continue(true));
            MenuPanels.AddButton(controls, StringTable.bbu(), 390f, Quit);
            return true;
        }

        /// <summary>Plays on: newGame starts a new game, otherwise the saved one goes on.</summary>
        public void Continue(bool newGame) => table.GetFlow().GetTransition().Restart(newGame);
        public void A(bool newGame) => Continue(newGame);

        public void j() => Refresh();

        /// <summary>Leaves the series: the end of the round starts the table over, and the table's menu shows.</summary>
        public void Quit()
        {
            table.GetFlow().GetEndRequest().Set();
            aJr?.Open(FlowController.bsr, null);
        }
        public void g() => Quit();
    }

    /// <summary>The games played (FlowController.n().a).</summary>
    public class dJ : TablePage
    {
        public static readonly ActionArgs PageKey = new ActionArgs(nameof(dJ));

        public dJ(PageRequest view, HostContext host, TableController table) : base(view, host, table, PageKey)
        {
        }
    }

    /// <summary>The log of the game in play (FlowController.n().A): refreshed after a profile loads and when the background changes.</summary>
    public class di : TablePage
    {
        public static readonly ActionArgs PageKey = new ActionArgs(nameof(di));

        public di(PageRequest view, HostContext host, TableController table) : base(view, host, table, PageKey)
        {
        }

        public void K() => Refresh();
        public void L() => Refresh();
    }

    /// <summary>The players' scores (FlowController.N().a): refreshed when the table restarts.</summary>
    public class dU : TablePage
    {
        public static readonly ActionArgs PageKey = new ActionArgs(nameof(dU));

        public dU(PageRequest view, HostContext host, TableController table) : base(view, host, table, PageKey)
        {
        }

        public void X() => Refresh();
    }

    /// <summary>The statistics of the game in play (FlowController.N().A): refreshed when a game ends.</summary>
    public class du : TablePage
    {
        public static readonly ActionArgs PageKey = new ActionArgs(nameof(du));

        public du(PageRequest view, HostContext host, TableController table) : base(view, host, table, PageKey)
        {
        }

        public void r() => Refresh();
    }
}
