using App.Layouts2;
using CardGame;
using Engine;
using Layouts;

namespace App.Layouts
{
    /// <summary>The profile's table options the in-game bar and the table read.</summary>
    public class TableOptions
    {
        private readonly TableController table;

        public TableOptions(TableController table)
        {
            this.table = table;
        }

        /// <summary>How opaque the in-game bar is drawn (0 to 1; 1 without a profile).</summary>
        public float GetHudOpacity() => System.Math.Clamp(table.GetRoundData(false)?.btx.bTn ?? 1f, 0f, 1f);
        public float C() => GetHudOpacity();

        /// <summary>Brings the table in line with the profile's options (record: the one changed, null for all); save writes them.</summary>
        public void Apply(CardGame.TextBox.EditRecord record, bool save)
        {
            table.GetStatsScreen().ApplyQuality();
            if (save)
                table.GetRoundContext()?.Save();
        }
        public void A(CardGame.TextBox.EditRecord record, bool save) => Apply(record, save);
    }

    /// <summary>The player asked to leave the series of games; the end of the round starts the table over (InputController.CompleteRound).</summary>
    public class EndRequest
    {
        private bool requested;

        public void Set() => requested = true;
        public bool IsSet() => requested;
        public bool i() => IsSet();
        public void Clear() => requested = false;
        public void J() => Clear();
    }

    /// <summary>The table's pop-up menu (the game interface asks whether it is open).</summary>
    public class PopupMenus
    {
        private readonly EventRouter menu = new EventRouter();

        public EventRouter GetMenu() => menu;
        public EventRouter i() => GetMenu();
        public void Close() => menu.Close();
        public void f() => Close();
    }

    /// <summary>The online pages: the options pages opened at a section, and the account name they show.</summary>
    public class OnlinePages
    {
        private readonly FlowController flow;
        private readonly CardGame.TextBox accountName = new CardGame.TextBox(null, null, CardGame.TextBox.Slot.Slot1, null, null, default(Dimension));

        public OnlinePages(FlowController flow)
        {
            this.flow = flow;
        }

        /// <summary>Opens the options pages (PortState.To) at the section (null: the first one).</summary>
        public bool Open(ActionArgs? section) => ((HostContext)flow).Open(PortState.To, section);
        public bool A(ActionArgs? section) => Open(section);

        /// <summary>The account name the online pages show (the saved sign-in's name is put there).</summary>
        public CardGame.TextBox GetAccountName() => accountName;
        public CardGame.TextBox A() => GetAccountName();
    }

    /// <summary>The saved games list and the players' statistics.</summary>
    public class SavePages
    {
        /// <summary>The keys the two pages are registered under.</summary>
        public static readonly ActionArgs SavedGames = new ActionArgs(nameof(SavedGames));
        public static readonly ActionArgs Statistics = new ActionArgs(nameof(Statistics));

        private readonly GameListPanel savedGames;
        private readonly StatsPage statistics;

        public SavePages(TableController table, FlowController flow)
        {
            savedGames = new GameListPanel(table, flow, SavedGames);
            statistics = new StatsPage(table, flow, Statistics);
        }

        public GameListPanel GetSavedGames(bool log) => savedGames;
        public GameListPanel a(bool log) => GetSavedGames(log);
        public StatsPage GetStatistics(bool log) => statistics;
        public StatsPage C(bool log) => GetStatistics(log);
    }

    /// <summary>The history pages: the games played and the log of the game in play.</summary>
    public class HistoryPages
    {
        private readonly dJ games;
        private readonly di gameLog;

        public HistoryPages(PageRequest view, FlowController flow, TableController table)
        {
            games = new dJ(view, flow, table);
            gameLog = new di(view, flow, table);
        }

        public dJ GetGames(bool log) => games;
        public dJ a(bool log) => GetGames(log);
        public di GetGameLog(bool log) => gameLog;
        public di A(bool log) => GetGameLog(log);
    }

    /// <summary>The score pages: the players' scores and the statistics of the game in play.</summary>
    public class StatsPages
    {
        private readonly dU scores;
        private readonly du gameStats;

        public StatsPages(PageRequest view, FlowController flow, TableController table)
        {
            scores = new dU(view, flow, table);
            gameStats = new du(view, flow, table);
        }

        public dU GetScores() => scores;
        public dU a() => GetScores();
        public du GetGameStats() => gameStats;
        public du A() => GetGameStats();
    }
}
