using App.Display;
using App.Packing;
using CardGame;
using Layouts;

namespace App.Chat
{
    /// <summary>
    /// The table's online side: it opens the online session (lobby, match board and the HUD that
    /// tracks them), hosts or joins a match, and runs them once a frame. The table learns of a
    /// new or ended session through cgs and then takes the HUD from a().
    /// </summary>
    public class GameInterfaceModel
    {
        public delegate SaveSlot cgr();
        public delegate void cgs(bool closed);
        public delegate void cgt(ActionArgs state);
        public delegate void cgu(ActionArgs state);
        public delegate void cgv();
        public delegate void cgw();

        private readonly DeviceProfile device;
        private readonly cgr getSaveSlot;
        private readonly IdleTracker.OptionsCallback getOptions;
        private readonly cgs onSessionChanged;
        private readonly cgt navigate;
        private readonly IdleTracker.cdf applyCommand;
        private PlayerPanel panel;
        private Board board;
        private IdleTracker tracker;
        private Serializer2.GameType gameType;
        private bool inMatch;
        private int maxSeats = Board.MaxSeats;
        private bool wasOnline;

        /// <summary>
        /// The arguments the online session does not use here (menu, flow parts, view, chat font,
        /// titles and versions, the table's screens and callbacks) are taken as the table passes
        /// them.
        /// </summary>
        public GameInterfaceModel(DeviceProfile device, object menu, object flowPart1, object flowPart2, PageRequest view, Font chatFont, string title, float version, string gameName, int gameId, ActionArgs tableState, string serverName, float serverVersion, object eventHandler, cgr getSaveSlot, IdleTracker.OptionsCallback getOptions, IdleTracker.ccw getMusic, IdleTracker.ccz onVersion, IdleTracker.cdb onViewport, cgs onSessionChanged, cgt navigate, cgu openPanel, cgv advance, cgw closePreview, IdleTracker.cdf applyCommand, IdleTracker.cdg showLobby, IdleTracker.ccx isOnline, Logger2.LogFormatter settings)
        {
            this.device = device;
            this.getSaveSlot = getSaveSlot;
            this.getOptions = getOptions;
            this.onSessionChanged = onSessionChanged;
            this.navigate = navigate;
            this.applyCommand = applyCommand;
        }

        /// <summary>
        /// The seats of an online match (the table asks for 2 to 4) and its options.
        /// </summary>
        public void Configure(int minSeats, int seats, sbyte option, IdleTracker.cdj tableOptions)
        {
            maxSeats = System.Math.Min(seats, Board.MaxSeats);
        }
        public void A(int minSeats, int seats, sbyte option, IdleTracker.cdj tableOptions) => Configure(minSeats, seats, option, tableOptions);

        /// <summary>
        /// Opens the online session of this kind (name: the session's, unused by the lobby here).
        /// </summary>
        public bool OpenSession(Serializer2.GameType type, string name, bool quiet)
        {
            if (tracker != null)
            {
                return true;
            }
            SaveSlot slot = getSaveSlot?.Invoke();
            gameType = type;
            panel = new PlayerPanel(getOptions, slot?.GetResolvedName(true), slot?.GetUserId() ?? 0);
            board = new Board(getOptions);
            tracker = new IdleTracker(device, board, panel, type);
            onSessionChanged?.Invoke(false);
            // The match screen takes the board's handlers (TableController.ApplyCommand).
            applyCommand?.Invoke(board);
            return true;
        }
        public bool A(Serializer2.GameType type, string name, bool quiet) => OpenSession(type, name, quiet);

        public IdleTracker GetTracker() => tracker;
        public IdleTracker a() => GetTracker();

        /// <summary>
        /// Hosts a match on the port of the options; the lobby is told so others can join.
        /// </summary>
        public bool HostMatch()
        {
            l me = panel?.GetSelf();
            if (board == null || !board.Host(getOptions?.Invoke()?.PortNum ?? 0, (sbyte)maxSeats, gameType, me?.Name, me?.UserId ?? 0, null))
            {
                return false;
            }
            panel.SetPort(board.GetPort());
            panel.SetHosting(true);
            return true;
        }

        /// <summary>
        /// Joins the match a player of the lobby hosts.
        /// </summary>
        public bool JoinMatch(l host)
        {
            l me = panel?.GetSelf();
            return board != null && host != null && board.Join(host.Address, host.Port, me?.Name, me?.UserId ?? 0, null);
        }

        /// <summary>
        /// Runs the lobby and the match (once a frame); the table goes on with its own update. Once
        /// logged in, the lobby's page shows (AppState.cc).
        /// </summary>
        public bool Update()
        {
            panel?.Update();
            board?.Update();
            bool online = panel?.IsOnline() ?? false;
            if (online && !wasOnline)
            {
                navigate?.Invoke(App.Layouts2.AppState.cc);
            }
            wasOnline = online;
            return false;
        }
        public bool E() => Update();

        /// <summary>
        /// The table is in an online match (its screens show the match's seats).
        /// </summary>
        public void SetInMatch(bool on) => inMatch = on;
        public void A(bool on) => SetInMatch(on);
        public bool IsInMatch() => inMatch;
        public bool A() => IsInMatch();

        /// <summary>
        /// Leaves the match (the others are told; a hosted match ends).
        /// </summary>
        public void LeaveMatch()
        {
            if (board != null && board.IsConnected())
            {
                board.Leave(Board.cju.Quit, true, null);
            }
            panel?.SetHosting(false);
            inMatch = false;
        }
        public void H() => LeaveMatch();

        /// <summary>
        /// The table starts over: the match is dropped without a word to the others.
        /// </summary>
        public void ResetMatch()
        {
            board?.Close();
            panel?.SetHosting(false);
            inMatch = false;
        }
        public void h() => ResetMatch();

        /// <summary>
        /// Closes the online session: the match is left and the lobby logged out of.
        /// </summary>
        public void CloseSession()
        {
            if (tracker == null)
            {
                return;
            }
            LeaveMatch();
            panel.Logout();
            tracker = null;
            board = null;
            panel = null;
            onSessionChanged?.Invoke(true);
        }
        public void D() => CloseSession();

        /// <summary>
        /// A local game starts: the lobby's list is put away.
        /// </summary>
        public void OnLocalGame() => panel?.Hide();
        public void c() => OnLocalGame();

        /// <summary>
        /// The view was rebuilt: the lobby's list is shown again.
        /// </summary>
        public void OnViewReset() => panel?.Refresh();
        public void d() => OnViewReset();

        /// <summary>
        /// While the program is paused the chat lines are put away.
        /// </summary>
        public void SetPaused(bool paused)
        {
            if (paused)
            {
                board?.OnBarOpened(null);
            }
            else
            {
                board?.OnBarClosed(null);
            }
        }
        public void a(bool paused) => SetPaused(paused);
    }
}
