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

        public IdleTracker(DeviceProfile device, Board board, PlayerPanel panel, Serializer2.GameType gameType)
        {
            this.device = device;
            this.board = board;
            this.panel = panel;
            this.gameType = gameType;
            lastInput = device.TotalSeconds;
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
