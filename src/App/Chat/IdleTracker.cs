using System.Collections.Generic;
using System.Threading.Tasks;
using Layouts;

namespace App.Chat
{
    /// <summary>
    /// The online side of the table (the HUD of the lobby and the online game): the lobby board,
    /// the player panel, the kind of online game, and whether the player is idle or away (no input
    /// for IdleSeconds or AwaySeconds). Its options are kept in the table settings of the profile.
    /// </summary>
    public class IdleTracker
    {
        public delegate Options OptionsCallback();
        public delegate LayoutOptions ccw();
        public delegate void ccz(string version);
        public delegate void cdb(bool show, SidePanelContent content, bool preview);
        public delegate bool cdf(Board board);
        public delegate bool cdg();
        public delegate bool ccx();

        /// <summary>
        /// The online table options set by the game (ToggleSet values).
        /// </summary>
        public class cdj
        {
            public sbyte axh;
            public sbyte axI;
            public sbyte axi;
            public sbyte axJ;
            public sbyte axj;
            public sbyte axK;
            public sbyte axk;
            public sbyte axL;
            public sbyte axl;
            public sbyte axM;
            public sbyte axm;
            public sbyte axN;
        }

        /// <summary>
        /// The chat and connection options of the profile.
        /// </summary>
        public class Options
        {
            public enum ChatPlaceSetting : sbyte
            {
                Both,
                ListsOnly,
                AvatarsOnly
            }

            public Engine.StringHolder ServerIPHolder = new Engine.StringHolder();
            public ushort PortNum;
            public bool ShowComingOnline;
            public bool ShowGoingOffline;
            public bool ShowNumberOnline;
            public int ConnSounds;
            public float ConnSoundsVolume = 1f;
            public bool AutoLogin;
            public bool OpenPortsAtLogin;
            public bool ChatSoundsOn;
            public float ChatSoundsVolume = 1f;
            public bool ClosePortsOnExit;
            public int ListsChatTextsSize_100;
            public int ListsChatTextsAlpha_100;
            public int AvatarChatTextsSize_100;
            public int AvatarChatTextsAlpha_100;
            public int AvatarChatTextsTimeShown_100;
            public ChatPlaceSetting ChatPlaceLobby;
            public ChatPlaceSetting ChatPlacePlay;
            public PlayerQuittingGameData PlayerQuittingGameData = new PlayerQuittingGameData();

            public void SetDefaultChatTextSizes()
            {
                ListsChatTextsSize_100 = 100;
                ListsChatTextsAlpha_100 = 100;
                AvatarChatTextsSize_100 = 100;
                AvatarChatTextsAlpha_100 = 100;
                AvatarChatTextsTimeShown_100 = 100;
            }
        }

        /// <summary>
        /// The players who left online games early, counted per user id.
        /// </summary>
        public class PlayerQuittingGameData
        {
            public System.Collections.Generic.Dictionary<ushort, int> Counts = new System.Collections.Generic.Dictionary<ushort, int>();
        }

        /// <summary>
        /// The end of an online game as reported to the online service: the games it counts for,
        /// whether the player won (took the fewest points; null when not known), whether every
        /// seat had a player, and the match code and ranks submitted for it.
        /// </summary>
        public class Result
        {
            public float Games;
            public bool? Won;
            public bool Rated;
            public string Code;
            public short[] Ranks;
        }

        /// <summary>
        /// The chat lines of the match board shown over the game's HUD.
        /// </summary>
        public class Overlay
        {
            private readonly IdleTracker owner;

            public Overlay(IdleTracker owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Shows the lines on the panel (none: kept for the board only) at the options' chat
            /// size and alpha unless given.
            /// </summary>
            public void Show(CardGame.Panel panel, string style, float? scale, float? alpha, bool visible)
            {
                Options options = owner.board?.GetOptions();
                owner.board?.SetResponses(new Board.chc(owner.board.GetChat(), panel, visible, scale ?? (options?.ListsChatTextsSize_100 ?? 100) / 100f,
                    alpha ?? (options?.ListsChatTextsAlpha_100 ?? 100) / 100f, false, null, style));
            }
            public void A(CardGame.Panel panel, string style, float? scale, float? alpha, bool visible) => Show(panel, style, scale, alpha, visible);

            public void Close() => owner.board?.SetResponses(null);
            public void e() => Close();
        }

        public const double IdleSeconds = 20.0;
        public const double AwaySeconds = 50.0;

        /// <summary>
        /// Whether the profile signs in to the online service (set by the login).
        /// </summary>
        public static bool SignedIn;
        /// <summary>
        /// Whether the ports of the online service stay open for the next start.
        /// </summary>
        public static bool PortsOpen;

        private readonly DeviceProfile device;
        private readonly Board board;
        private readonly PlayerPanel panel;
        private readonly Serializer2.GameType gameType;
        private double lastInput;
        private bool chatFocused;
        private bool localTurn;
        private readonly Overlay overlay;
        private readonly List<Result> results = new List<Result>();
        private int shownPage = -1;

        /// <summary>
        /// Opens a page of the program (the table's navigation, set by the online session).
        /// </summary>
        public GameInterfaceModel.cgt Navigate;

        public IdleTracker(DeviceProfile device, Board board, PlayerPanel panel, Serializer2.GameType gameType)
        {
            this.device = device;
            this.board = board;
            this.panel = panel;
            this.gameType = gameType;
            lastInput = device.TotalSeconds;
            overlay = new Overlay(this);
        }

        public static bool IsSignedIn() => SignedIn;
        public static bool s() => IsSignedIn();
        public static bool R() => IsSignedIn();

        /// <summary>
        /// On leaving the program: the ports close unless the options keep them open.
        /// </summary>
        public static void SetPortsOpen(bool closeOnExit)
        {
            PortsOpen = !closeOnExit;
        }
        public static void B(bool closeOnExit) => SetPortsOpen(closeOnExit);

        public Board GetBoard() => board;
        public Board H() => GetBoard();

        public PlayerPanel GetPlayerPanel() => panel;
        public PlayerPanel g() => GetPlayerPanel();

        public Serializer2.GameType GetGameType() => gameType;
        public Serializer2.GameType b() => GetGameType();

        public Overlay GetOverlay() => overlay;
        public Overlay h() => GetOverlay();

        /// <summary>
        /// The help of the menus (asked for on a page of the online games).
        /// </summary>
        public void ShowHelp() => Navigate?.Invoke(ScreenHost.HelpKind);

        public IReadOnlyList<Result> GetResults() => results;

        /// <summary>
        /// A finished online game counts in the player's record.
        /// </summary>
        public void ReportGame(float games, bool? won) => results.Add(new Result { Games = games, Won = won });
        public void A(float games, bool? won) => ReportGame(games, won);

        /// <summary>
        /// The last game reported was a rated one.
        /// </summary>
        public void ReportRated(bool? won)
        {
            if (results.Count > 0)
            {
                results[results.Count - 1].Rated = true;
                results[results.Count - 1].Won = won;
            }
        }
        public void A(bool? won) => ReportRated(won);

        /// <summary>
        /// Submits the match code and the seats' ranks of the last game reported; true once the
        /// lobby session (logged in) has them.
        /// </summary>
        public Task<bool> SubmitResult(string code, short[] ranks, string note, object extra, bool rated)
        {
            if (results.Count == 0 || panel?.IsOnline() != true)
            {
                return Task.FromResult(false);
            }
            results[results.Count - 1].Code = code;
            results[results.Count - 1].Ranks = ranks;
            return Task.FromResult(true);
        }
        public Task<bool> A(string code, short[] ranks, string note, object extra, bool rated) => SubmitResult(code, ranks, note, extra, rated);

        /// <summary>
        /// Shows a page of the online overlay (the lobby's pages by number); false without a
        /// lobby session.
        /// </summary>
        public bool ShowPage(int page)
        {
            if (panel == null)
            {
                return false;
            }
            shownPage = page;
            panel.Refresh();
            return true;
        }
        public bool A(int page) => ShowPage(page);
        public int GetShownPage() => shownPage;

        /// <summary>
        /// Every input event counts as activity; none is used up here.
        /// </summary>
        public bool OnInput(in App.Display.az.InputEvent e)
        {
            lastInput = device.TotalSeconds;
            return false;
        }
        public bool A(in App.Display.az.InputEvent e) => OnInput(e);

        public bool IsIdle() => device.TotalSeconds - lastInput >= IdleSeconds;
        public bool d() => IsIdle();
        public bool IsAway() => device.TotalSeconds - lastInput >= AwaySeconds;
        public bool E() => IsAway();

        /// <summary>
        /// The chat line has the keys.
        /// </summary>
        public bool IsChatFocused() => chatFocused;
        public bool I() => IsChatFocused();
        public void SetChatFocused(bool focused) => chatFocused = focused;

        /// <summary>
        /// The game is left: whether it was the player's turn is kept for the report.
        /// </summary>
        public void SetLocalTurn(bool turn)
        {
            localTurn = turn;
            lastInput = device.TotalSeconds;
        }
        public void a(bool turn) => SetLocalTurn(turn);

        /// <summary>
        /// The online overlay (the player panel) over the page.
        /// </summary>
        public void Draw()
        {
            panel?.Draw();
        }
        public void dmq() => Draw();

        public void Close()
        {
            chatFocused = false;
        }
        public void Q() => Close();

        /// <summary>
        /// The board's hand start: the player's status (computer seats, ready, timeout, fill).
        /// </summary>
        public void ReportHandStart(bool computers, bool ready, bool timedOut, bool? over, float? fill)
        {
            lastInput = device.TotalSeconds;
        }
        public void A(bool computers, bool ready, bool timedOut, bool? over, float? fill) => ReportHandStart(computers, ready, timedOut, over, fill);
    }
}
