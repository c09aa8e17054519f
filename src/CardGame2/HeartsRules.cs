using System;
using System.Collections.Generic;
using App.Chat;
using App.Packing;
using CardGame;
using CardsCore;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;
using StringResources;

namespace CardGame2
{
    /// <summary>
    /// A flag stored in one byte.
    /// </summary>
    public struct BoolOneByte
    {
        private byte value;

        public static explicit operator BoolOneByte(bool flag) => new BoolOneByte { value = flag ? (byte)1 : (byte)0 };
        public static explicit operator bool(BoolOneByte flag) => flag.value != 0;
    }

    /// <summary>
    /// The game at the table (callers also name it GameContext). For a local game it hosts the
    /// round in a GameController and plays every seat of this machine: the player's seat through
    /// the input, the computer seats through the AI. Seats talk to the host only in messages,
    /// queued both ways and delivered in Update, so the host never runs inside a seat's call. The
    /// table shows the host's state: CardPassingController runs the pass, RoundController the
    /// tricks and the end of a hand, RoundHud the scores. Online, the hosting copy sends a remote
    /// seat's messages over the match board; a joining copy has no host: its seat is a client
    /// (MatchController) that keeps the host's state from the host's messages.
    /// </summary>
    public class HeartsRules
    {
        #region Nested types

        /// <summary>
        /// The kind of game at the table: a single game, an online game, a saved game played on,
        /// or a tournament game.
        /// </summary>
        public enum Mode : sbyte
        {
            Single,
            Online,
            Playing,
            Tournament
        }

        /// <summary>
        /// The table commands of the game HUD.
        /// </summary>
        public enum Command : sbyte
        {
            ShowScores,
            Hint,
            AutoPlay,
            SortHand,
            UndoPass,
            Restart,
            Resume
        }

        /// <summary>
        /// Where the table is in a hand. The order is compared: below Passing the hand is not
        /// dealt yet, below Playing no trick has started.
        /// </summary>
        public enum GameState : sbyte
        {
            None,
            Loading,
            Waiting,
            Passing,
            Ready,
            Playing,
            Finished
        }

        /// <summary>
        /// Standard shows only the player's hand; Open shows every hand.
        /// </summary>
        public enum GameType2 : sbyte
        {
            Standard,
            Open
        }

        /// <summary>
        /// The pass of a computer seat, in step order (CardPassingController compares with 5).
        /// </summary>
        public enum AiPassState : sbyte
        {
            Idle,
            CardsChosen,
            CardsSent,
            AwaitingAnimation,
            Animating,
            Checking,
            Finished,
            Stuck
        }

        /// <summary>
        /// The table's own variables of the game in progress.
        /// </summary>
        public class MainVars
        {
            public GameState State;
            public GameType2 GameType;
            public bool GameOver;
            public bool GameAddedToStats;
            public PlayingVars PlayingVars = new PlayingVars();
            public PassingVars PassingVars = new PassingVars();
            public MainPlayerVars[] Players = NewArray<MainPlayerVars>();
        }

        public class MainPlayerVars
        {
            /// <summary>
            /// The hand index of a card leaving the hand, -1 when none.
            /// </summary>
            public sbyte SplitHandForAnimCardNum = -1;
        }

        /// <summary>
        /// The tricks as the table plays them (RoundController).
        /// </summary>
        public class PlayingVars
        {
            public RoundController.GameState State;
            public RoundController.RoundState RoundState;
            public RoundController.EndState EndRoundState;
            public sbyte LocalNumPlayers;
            public sbyte LocalNumRounds;
            public sbyte LocalCurPlayer;
            public sbyte LocalLeader;
            public sbyte LocalRoundWinner;
            public PlayingPlayerVars[] Players = NewArray<PlayingPlayerVars>();
        }

        public class PlayingPlayerVars
        {
            public string NameNew;
            public CardRules.GroupKind Type;
            /// <summary>
            /// The card chosen and sent, kept until it lands (empty when none).
            /// </summary>
            public CardBasic CardToPlay;
            public sbyte CanTakeAllTricks = -1;
            /// <summary>
            /// The moon choice of the seat (0 or 1), -1 before it is made.
            /// </summary>
            public sbyte ShootType = -1;
        }

        /// <summary>
        /// The pass as the table plays it (CardPassingController).
        /// </summary>
        public class PassingVars
        {
            public CardPassingController.PassingPhase State;
            public sbyte HoverCard = -1;
            public Vector3 SaveHoverCardPos;
            public PassingPlayerVars[] Players = NewArray<PassingPlayerVars>();
        }

        public class PassingPlayerVars
        {
            public CardPassingController.PlayerPassState PassState;
            public sbyte SortingHandsState;
            public sbyte NumCardsPassed;
            public AiPassState CompState;
            public sbyte UndoLastPassedCard;
            public CardBasic[] CardsToPass = new CardBasic[3];
            public BoolOneByte NeedToSendCardsToServer;
            public sbyte RearrageHandNum = -1;
            public sbyte MpOppState;
            public CardBasic[] SortedHand = new CardBasic[CardRules.GroupCount + 1];
        }

        /// <summary>
        /// The card groups in front of one seat. The pass pile is also where the seat's card of
        /// the trick lies.
        /// </summary>
        public class PlayerCardGroups
        {
            public CardGroup Hand;
            public CardGroup PassPile;
            public CardGroup ReceivedPile;
            public CardGroup TrickPile;
            public CardGroup ScorePile;

            public CardGroup CaV => Hand;
            public CardGroup Caw => PassPile;
            public CardGroup CaX => TrickPile;
            public CardGroup Cax => ScorePile;

            public IEnumerable<CardGroup> All()
            {
                return new CardGroup[] { TrickPile, ScorePile, PassPile, ReceivedPile, Hand };
            }
        }

        /// <summary>
        /// The card groups of the table: one set per seat and the deck.
        /// </summary>
        public class TableSeats
        {
            public PlayerCardGroups[] Groups = NewArray<PlayerCardGroups>();
            public CardGroup Deck;

            public PlayerCardGroups[] Cay => Groups;
            public CardGroup CaY => Deck;
        }

        /// <summary>
        /// The table effects played by CardAnimator: pulse (Cap position, CaP timer, Cao on),
        /// rotation (Cas, CaT angle, CaS, Car), ripple (CaR, Caq, CaQ) and flash (Cau, CaU, Cat).
        /// </summary>
        public struct dks
        {
            public Vector3 Cap;
            public float CaP;
            public bool Cao;
            public Vector3 Cas;
            public float CaT;
            public float CaS;
            public bool Car;
            public Vector3 CaR;
            public float Caq;
            public bool CaQ;
            public Vector3 Cau;
            public float CaU;
            public bool Cat;
        }

        /// <summary>
        /// The log detail of the table (Level) and of its messages (SyncLevel).
        /// </summary>
        public class DebugLevels
        {
            public sbyte Level;
            public sbyte SyncLevel;

            public sbyte aQD => Level;
            public sbyte aQC => SyncLevel;
        }

        /// <summary>
        /// What the parts of the table put in their logs: its name and the settings source.
        /// </summary>
        public class TableIdentity
        {
            private readonly TableController table;
            private readonly TableLogOptions options;

            public TableIdentity(TableController table)
            {
                this.table = table;
                options = new TableLogOptions(table);
            }

            public string GetName() => table.GetGameName();
            public string e() => GetName();

            public TableLogOptions GetOptions() => options;
            public TableLogOptions A() => GetOptions();
        }

        public class TableLogOptions
        {
            private readonly TableController table;

            public TableLogOptions(TableController table)
            {
                this.table = table;
            }

            /// <summary>
            /// The startup settings, in the form of a Logger2.LogFormatter.
            /// </summary>
            public object Level() => table.Reporter.Settings?.Invoke();
            public object A() => Level();
        }

        /// <summary>
        /// The way a seat of this machine talks to the host.
        /// </summary>
        public class SeatChannel
        {
            private readonly HeartsRules owner;
            private readonly sbyte seat;

            public SeatChannel(HeartsRules owner, sbyte seat)
            {
                this.owner = owner;
                this.seat = seat;
            }

            public bool Send<T>(CardGroupCodes.GroupKind kind, T msg)
            {
                Serializer2.Destination packet = Serializer2.Serialize(msg, (byte)kind, Serializer2.FastFieldMode.AllPublicFields);
                return packet != null && (owner.host != null ? owner.ReceiveFromSeat(seat, kind, packet.Payload) : owner.aQp.TryMoveTo(packet));
            }

            public bool Send(CardGroupCodes.GroupKind kind) => Send<object>(kind, null);

            /// <summary>
            /// Tells the host the seat is ready to play (its pass is done).
            /// </summary>
            public bool Commit() => Send(CardGroupCodes.GroupKind.Group9);

            public bool A<T>(CardGroupCodes.GroupKind kind, T msg) => Send(kind, msg);
            public bool A(CardGroupCodes.GroupKind kind) => Send(kind);
        }

        /// <summary>
        /// The seats in the order the score panels list them (the player first, then round the
        /// table) and their colours.
        /// </summary>
        public class SeatOrder
        {
            public struct PlayerSlot
            {
                public int CCY;
                public ColourRGB CCz;
            }

            private static readonly ColourRGB[] Colours = new ColourRGB[] { Colour.White, Colour.AeroBlue, Colour.GreenC2, Colour.BlueA2, Colour.SlateGray };
            private readonly HeartsRules owner;
            private readonly PlayerSlot[] slots = new PlayerSlot[5];

            public SeatOrder(HeartsRules owner)
            {
                this.owner = owner;
                Refresh();
            }

            public void Refresh()
            {
                int count = owner.A(false) ? owner.d().SeatCount : slots.Length;
                for (int i = 0; i < slots.Length; i++)
                {
                    int seat = count > 0 ? (Math.Max(0, (int)owner.LocalPlayerIndex) + i) % Math.Min(count, slots.Length) : i;
                    slots[i] = new PlayerSlot { CCY = seat, CCz = Colours[seat] };
                }
            }
            public void B() => Refresh();

            public PlayerSlot GetSlot(int slot) => slots[slot];
            public PlayerSlot A(int slot) => GetSlot(slot);
        }

        /// <summary>
        /// A saved game. Members 1 to 5 are those of ReplayCursor.SavedState, so the file also
        /// reads as the replay of the game (its header holds the game in progress); the rest
        /// tells how it was played.
        /// </summary>
        [ProtoBuf.ProtoContract]
        public class HeartsSavedGame
        {
            [ProtoBuf.ProtoMember(1)]
            public int Version;
            [ProtoBuf.ProtoMember(2)]
            public Tableau Layout;
            [ProtoBuf.ProtoMember(3)]
            public string[] Labels;
            [ProtoBuf.ProtoMember(4)]
            public RecordSet.ByteBlock Options;
            [ProtoBuf.ProtoMember(5)]
            public List<ReplayCursor.Bookmark> Bookmarks;
            [ProtoBuf.ProtoMember(7)]
            public sbyte Mode;
            [ProtoBuf.ProtoMember(8)]
            public sbyte LocalSeat;
        }

        private struct QueuedPacket
        {
            public sbyte Seat;
            public CardGroupCodes.GroupKind Kind;
            public byte[] Body;
        }

        #endregion

        #region Fields

        private const int MaxSeats = 5;
        private const float TurnSeconds = 30f;
        private const float DealSeconds = 0.8f;

        private readonly TableController table;
        public readonly Logger2 aqG;
        public readonly TableIdentity aQL;
        public readonly CardPassingController aQm;
        public readonly PresetTable aQO;
        public readonly RoundController aQo;
        public readonly CardAnimator aQP;
        public readonly ActionManager aQp;
        public readonly TableSeats aQt;
        public dks aQu;
        public readonly DebugLevels aQv = new DebugLevels();
        public sbyte LocalPlayerIndex;
        public bool UseFan = true;
        public Card PointerCard;

        private readonly MainVars session = new MainVars();
        private readonly SeatOrder seatOrder;
        private readonly SeatChannel[] channels = new SeatChannel[MaxSeats];
        private readonly bool[] handActive = new bool[MaxSeats];
        private readonly List<QueuedPacket> toHost = new List<QueuedPacket>();
        private readonly List<QueuedPacket> toSeats = new List<QueuedPacket>();
        private static CardRules.GameState noGame = NewState();
        private GameController host;
        private MatchController client;
        private Mode mode = Mode.Single;
        private bool active;
        private bool dealReadyPending;
        private bool recordPending;
        private bool newGameRequested;
        private string statusText;
        private double statusUntil;
        private sbyte turnSeat = -1;
        private ActionCooldown rulesGlyph;

        #endregion

        public HeartsRules(TableController table)
        {
            this.table = table;
            aqG = new Logger2(table.GetGameName(), table.Reporter.Settings, StringTable.BdL(), 0, false);
            aQL = new TableIdentity(table);
            aQO = new PresetTable();
            aQt = new TableSeats();
            for (sbyte p = 0; p < MaxSeats; p++)
            {
                PlayerCardGroups groups = aQt.Groups[p];
                groups.Hand = NewGroup();
                groups.PassPile = NewGroup();
                groups.ReceivedPile = NewGroup();
                groups.TrickPile = NewGroup();
                groups.ScorePile = NewGroup();
                channels[p] = new SeatChannel(this, p);
            }
            aQt.Deck = NewGroup();
            aQm = new CardPassingController(this);
            aQo = new RoundController(this);
            aQP = new CardAnimator(this);
            aQp = new ActionManager(this);
            seatOrder = new SeatOrder(this);
        }

        #region Readable names of the parts

        public TableIdentity Identity => aQL;
        public TableSeats Seats => aQt;
        public DebugLevels Debug => aQv;
        public CardPassingController Input => aQm;
        public RoundController Play => aQo;
        public PresetTable Presets => aQO;
        public AiController Ai => table.GetAiPlayer();
        public bool ShowAllFaces => session.GameType == GameType2.Open;
        public sbyte aQU => LocalPlayerIndex;

        public TableController GetTable() => table;
        public TableController A() => GetTable();

        /// <summary>
        /// The host of the game when this copy hosts it (null on a joining copy).
        /// </summary>
        public GameController GetHost() => host;
        public GameController C() => GetHost();
        public GameController aqC => host;
        public PresetTable B() => aQO;

        public MainVars GetSession() => session;
        public MainVars b() => GetSession();

        public SeatOrder GetSeatOrder() => seatOrder;
        public SeatOrder a() => GetSeatOrder();
        public void n() => seatOrder.Refresh();

        /// <summary>
        /// The state of the game at the table: the host's. Without a game, a blank state that
        /// fails validation.
        /// </summary>
        public ref CardRules.GameState GetGameState()
        {
            if (host == null)
            {
                return ref client != null ? ref client.GetState() : ref noGame;
            }
            return ref host.GetStateRef();
        }
        public ref CardRules.GameState d() => ref GetGameState();

        #endregion

        #region The game

        public bool HasGame(bool log)
        {
            if ((host == null || !host.IsStateValid()) && client?.HasState() != true)
            {
                if (log)
                {
                    aqG.InvalidCall();
                }
                return false;
            }
            return true;
        }
        public bool A(bool log) => HasGame(log);
        public bool ad() => !HasGame(false);

        /// <summary>
        /// A game is on and not over.
        /// </summary>
        public bool IsGameActive() => (host != null || client != null) && !session.GameOver;
        public bool D() => IsGameActive();
        public bool J() => session.GameOver;

        public sbyte GetComputerSeatCount()
        {
            sbyte count = 0;
            for (int p = 0; p < (HasGame(false) ? d().SeatCount : 0); p++)
            {
                if (d().Players[p].Kind == CardRules.GroupKind.First)
                {
                    count++;
                }
            }
            return count;
        }
        public int i() => GetComputerSeatCount();

        public float GetFillRatio() => host?.GetFillRatio() ?? 0f;
        public float j() => GetFillRatio();

        public void SetMode(Mode value)
        {
            mode = value;
        }
        public void A(Mode value) => SetMode(value);

        public Mode GetMode() => mode;
        public Mode c() => GetMode();

        /// <summary>
        /// Readies the next game: newGame drops the game in progress and its save, so the table
        /// starts a new one; otherwise the saved game is played on.
        /// </summary>
        public void Prepare(bool newGame, string savePath, bool quiet, bool online)
        {
            if (!newGame)
            {
                return;
            }
            newGameRequested = true;
            string path = savePath ?? GetCurrentSavePath();
            if (CardUtil.a(path))
            {
                ResourceBinder.DeleteFile(path, false);
            }
            DropGame();
        }
        /// <summary>The table's menu readies its game this way before the transition starts it with no new game (Dialogs.MainMenuScreen.OpenPrompt): playOn keeps the game in progress and its save.</summary>
        public void A(bool playOn, string savePath, bool quiet, bool online) => Prepare(!playOn, savePath, quiet, online);

        /// <summary>
        /// The table opens in this mode: the game in memory goes on, else the saved one, else a
        /// new game starts. An online table starts the match of the board: see StartOnlineGame.
        /// </summary>
        public void Enter(Mode value)
        {
            SetMode(value);
            active = true;
            if (mode == Mode.Online)
            {
                StartOnlineGame();
                return;
            }
            if (host != null && !session.GameOver)
            {
                ApplyLayout();
                return;
            }
            if (!newGameRequested && LoadGame(GetCurrentSavePath()))
            {
                return;
            }
            newGameRequested = false;
            StartNewGame();
        }
        public void a(Mode value) => Enter(value);

        /// <summary>
        /// A new game: the player in seat 0 and computer players in the others.
        /// </summary>
        public bool StartNewGame() => StartGame(null);

        /// <summary>
        /// The match of the board (the pending action's): the hosting copy starts the game with
        /// the board's seats; a joining copy plays its seat as a client of the host, which asks
        /// the host for the game and waits for it.
        /// </summary>
        public bool StartOnlineGame()
        {
            Board board = aQp.pending?.GetUnit();
            if (board == null || board.D() < 0)
            {
                aqG.InvalidCall();
                return false;
            }
            if (board.b())
            {
                return StartGame(board);
            }
            DropGame();
            LocalPlayerIndex = board.D();
            client = new MatchController(table.GetGame(), LocalPlayerIndex, (elapsed, allowed) => aqG.Warning(null), seat => { }, OnSeatState, OnPassStarted,
                OnRoundUpdate, seat => { ReportReadyForDeal(seat); return false; }, (sbyte seat, in CardGroupCodes.Link msg) => { if (session.State == GameState.Passing) aQm.ApplyPassMessage(msg); },
                (sbyte seat, in CardGroupCodes.Route msg) => { if (session.State == GameState.Playing) aQo.HandleCardPlayed(msg); }, seat => channels[seat].Send(CardGroupCodes.GroupKind.Group13),
                seat => aQo.SendMoonChoice(seat), (seat, packet) => aQp.TryMoveTo(packet), OnClientSeat, null, aQv.Level, aQv.SyncLevel, aQv.Level, aQv.Level);
            session.State = GameState.Loading;
            ResetTable();
            client.BeginTurn();
            return true;
        }

        /// <summary>
        /// A new game: the player's seat, remote players where the board has seated them, computer
        /// players in the other seats.
        /// </summary>
        private bool StartGame(Board board)
        {
            DropGame();
            if (table.GetRoundData(false) != null)
            {
                table.GetRoundData(false).btU = aQO.GetRules(false);
            }
            sbyte seats = board?.c() ?? 4;
            host = NewHost();
            LocalPlayerIndex = board?.D() ?? 0;
            host.StartRound(seats, seats, LocalPlayerIndex);
            SaveSlot slot = table.GetSaveSlot();
            for (sbyte p = 0; p < seats; p++)
            {
                bool remote = board != null && p != LocalPlayerIndex && board.b(p) && !board.H(p);
                string name = p == LocalPlayerIndex ? slot?.GetResolvedName(true) : remote ? board.a(p).BfS : null;
                ushort id = p == LocalPlayerIndex && slot != null ? slot.GetUserId() : remote ? board.A(p).UserId : (ushort)0;
                if (!host.PlayCard(p, remote, name, id, (sbyte)Cards.ShuffleMethod.Random, 0, null))
                {
                    DropGame();
                    return false;
                }
            }
            session.State = GameState.Loading;
            ResetTable();
            if (!host.BeginGame())
            {
                DropGame();
                return false;
            }
            PumpMessages();
            return true;
        }

        private GameController NewHost()
        {
            return new GameController(table.GetGame(), TurnSeconds, aQO, new GameController.PlayCardHandler(OnAddComputer), new GameController.RoundEndedHandler(OnHandPrepared),
                new GameController.SendHandler(OnHostSend), new GameController.GameOverHandler(OnGameOver), new GameController.CanSkipHandler(OnSeatLeft), aQv.Level, aQv.Level, aQv.Level, aQv.Level, aQv.Level, aQv.Level);
        }

        private void DropGame()
        {
            host = null;
            client = null;
            toHost.Clear();
            toSeats.Clear();
            dealReadyPending = false;
            recordPending = false;
            session.State = GameState.None;
            session.GameOver = false;
            session.GameAddedToStats = false;
            session.PlayingVars = new PlayingVars();
            session.PassingVars = new PassingVars();
            aQo.RefreshVars();
            aQm.LoadPassData();
            aQm.ApplyTuning(); // a game loaded in play gets no deal (ResetPassing), so its card timings are set here
        }

        /// <summary>
        /// Leaves the table; the game stays in memory.
        /// </summary>
        public void Leave()
        {
            active = false;
            aQm.ClearHoverCard();
        }
        public void ag() => Leave();

        /// <summary>
        /// Clears what the table showed over the game: effects, status and score panels.
        /// </summary>
        public void ClearView()
        {
            aQP.ClearEffects();
            ShowStatus(null, null);
            table.GetCardPassing()?.ResetSweep();
        }
        public void y() => ClearView();

        /// <summary>
        /// Ends the game in progress: it is dropped with its save.
        /// </summary>
        public void Abandon()
        {
            string path = GetCurrentSavePath();
            if (CardUtil.a(path))
            {
                ResourceBinder.DeleteFile(path, false);
            }
            DropGame();
            active = false;
        }
        public void M() => Abandon();

        /// <summary>
        /// Forgets everything of the table (the profile is closed).
        /// </summary>
        public void Reset()
        {
            DropGame();
            active = false;
            newGameRequested = false;
            mode = Mode.Single;
            aQp.ClearPending();
            ResetTable();
        }
        public void O() => Reset();

        /// <summary>
        /// A profile is open: its rules become the rules of new games.
        /// </summary>
        public void OnProfileLoaded()
        {
            RoundContext.did data = table.GetRoundData(false);
            if (data != null)
            {
                aQO.SetRules(data.btU);
            }
        }
        public void e() => OnProfileLoaded();

        /// <summary>
        /// A game is in progress or saved, so the rules cannot change now.
        /// </summary>
        public bool HasChanges(string savePath, bool log, bool online)
        {
            return IsGameActive() || HasSavedGame(savePath, log);
        }

        /// <summary>
        /// Drops the game in progress and its save and brings back the standard rules.
        /// </summary>
        public void Restore(string savePath, bool log)
        {
            Prepare(true, savePath, !log, false);
            PresetTable.Reset(ref aQO.GetRules(false));
            PresetTable.Reset(ref aQO.GetRules(true));
            if (table.GetRoundData(false) != null)
            {
                table.GetRoundData(false).btU = aQO.GetRules(false);
            }
        }

        #endregion

        #region Per frame

        /// <summary>
        /// One frame of the game: the host, the messages and the part of the hand in progress.
        /// </summary>
        public void Update()
        {
            aQp.ProcessPending();
            if (!active || (host == null && client == null))
            {
                return;
            }
            host?.Update();
            PumpMessages();
            // A client waiting for the host's state leaves the table as it is.
            if (client != null && client.ProcessQueue() == 0)
            {
                return;
            }
            aQP.Update();
            if (statusText != null && statusUntil > 0 && Now() >= statusUntil)
            {
                ShowStatus(null, null);
            }
            switch (session.State)
            {
                case GameState.Loading:
                case GameState.Waiting:
                    if (dealReadyPending && IsDeckReady())
                    {
                        dealReadyPending = false;
                        channels[LocalPlayerIndex].Send(CardGroupCodes.GroupKind.Group4);
                    }
                    break;
                case GameState.Passing:
                    if (aQm.RunStateMachine())
                    {
                        session.State = GameState.Ready;
                        for (sbyte p = 0; p < d().SeatCount; p++)
                        {
                            if (IsLocallyControlled(p))
                            {
                                channels[p].Commit();
                            }
                        }
                    }
                    break;
                case GameState.Ready:
                    if ((sbyte)d().Trump >= (sbyte)CardRules.CardRank.Rank4 && !table.GetDeck().HasActiveLane())
                    {
                        BeginPlay();
                    }
                    break;
                case GameState.Playing:
                    if (aQo.Update())
                    {
                        OnHandDone();
                    }
                    break;
            }
            PumpMessages();
            if (recordPending)
            {
                recordPending = false;
                table.GetScorekeeper()?.RecordPlayedGame();
            }
        }
        public void ah() => Update();

        private void BeginPlay()
        {
            session.State = GameState.Playing;
            ApplyLayout();
            aQo.BeginRound(false);
            // A client asks for the hands as the pass left them.
            RequestState(CardRules.CardRank.Rank4);
        }

        /// <summary>
        /// The table has finished a hand (the cards are back in the deck): the host deals the
        /// next one, or the game is over.
        /// </summary>
        private void OnHandDone()
        {
            if (session.GameOver)
            {
                session.State = GameState.Finished;
                active = false;
                return;
            }
            session.State = GameState.Waiting;
            ResetTable();
            host?.TryStartRound(false);
            client?.ResetResolveTime();
            SaveGame(false, null);
        }

        #endregion

        #region Messages

        public bool ReceiveFromSeat(sbyte seat, CardGroupCodes.GroupKind kind, byte[] body)
        {
            if (host == null)
            {
                aqG.InvalidCall();
                return false;
            }
            toHost.Add(new QueuedPacket { Seat = seat, Kind = kind, Body = body });
            return true;
        }
        public bool A(sbyte reporter, CardGroupCodes.GroupKind kind, byte[] body) => ReceiveFromSeat(reporter, kind, body);

        public bool ReceiveForLocalSeat(CardGroupCodes.GroupKind kind, byte[] body)
        {
            toSeats.Add(new QueuedPacket { Seat = LocalPlayerIndex, Kind = kind, Body = body });
            return true;
        }
        public bool A(CardGroupCodes.GroupKind kind, byte[] body) => ReceiveForLocalSeat(kind, body);

        private bool OnHostSend(sbyte seat, Serializer2.Destination packet)
        {
            if (packet == null)
            {
                return false;
            }
            if (!IsLocallyControlled(seat))
            {
                return aQp.TryAssignTarget(seat, packet);
            }
            toSeats.Add(new QueuedPacket { Seat = seat, Kind = CardGroupCodes.FromRecord(packet), Body = packet.Payload });
            return true;
        }

        /// <summary>
        /// Delivers the queued messages; each round delivers what the round before produced.
        /// </summary>
        private void PumpMessages()
        {
            for (int round = 0; round < 16 && (toHost.Count > 0 || toSeats.Count > 0); round++)
            {
                QueuedPacket[] batch = toHost.ToArray();
                toHost.Clear();
                foreach (QueuedPacket packet in batch)
                {
                    host?.DispatchMessage(packet.Seat, packet.Kind, packet.Body);
                }
                batch = toSeats.ToArray();
                toSeats.Clear();
                foreach (QueuedPacket packet in batch)
                {
                    OnSeatMessage(packet.Seat, packet.Kind, packet.Body);
                }
            }
        }

        /// <summary>
        /// A message of the host to a seat of this machine. A client's controller takes it in
        /// turn and calls back the handlers below.
        /// </summary>
        private void OnSeatMessage(sbyte seat, CardGroupCodes.GroupKind kind, byte[] body)
        {
            if (client != null)
            {
                client.Dispatch(kind, body);
                return;
            }
            if (host == null || !IsLocallyControlled(seat))
            {
                return;
            }
            ref CardRules.GameState state = ref d();
            switch (kind)
            {
                case CardGroupCodes.GroupKind.Group2:
                case CardGroupCodes.GroupKind.Group3:
                    OnSeatState(seat, kind);
                    break;
                case CardGroupCodes.GroupKind.Group5:
                    if (seat == LocalPlayerIndex)
                    {
                        StartDeal();
                    }
                    break;
                case CardGroupCodes.GroupKind.Group8:
                    if (state.Bids.Entries[seat].Count >= state.Declarer)
                    {
                        channels[seat].Commit();
                    }
                    break;
                case CardGroupCodes.GroupKind.Group16:
                    ReportReadyForDeal(seat);
                    break;
                case CardGroupCodes.GroupKind.Group17:
                    CardGroupCodes.Link link = Serializer2.Deserialize<CardGroupCodes.Link>(body);
                    if (link != null && session.State == GameState.Passing)
                    {
                        aQm.ApplyPassMessage(link);
                    }
                    break;
                case CardGroupCodes.GroupKind.Group20:
                    CardGroupCodes.Route route = Serializer2.Deserialize<CardGroupCodes.Route>(body);
                    if (route != null && session.State == GameState.Playing)
                    {
                        aQo.HandleCardPlayed(route);
                    }
                    break;
                case CardGroupCodes.GroupKind.Group21:
                    channels[seat].Send(CardGroupCodes.GroupKind.Group13);
                    break;
                case CardGroupCodes.GroupKind.Group22:
                    aQo.SendMoonChoice(seat);
                    break;
            }
        }

        /// <summary>
        /// The game's state came for the seat: before the deal the seat reports ready; a client
        /// deals the hands it asked for; a reset state lays the table out again.
        /// </summary>
        private void OnSeatState(sbyte seat, CardGroupCodes.GroupKind kind)
        {
            ref CardRules.GameState state = ref d();
            if (state.Trump == CardRules.CardRank.Rank1)
            {
                ReportReadyForDeal(seat);
            }
            if (kind == CardGroupCodes.GroupKind.Group3 && seat == LocalPlayerIndex)
            {
                ResyncFromState();
            }
            else if (client != null && state.Trump == CardRules.CardRank.Rank2 && session.State < GameState.Passing && IsDeckReady())
            {
                StartDeal();
            }
        }

        /// <summary>
        /// A client: the host has dealt; the seat asks for the hands.
        /// </summary>
        private bool OnPassStarted(sbyte seat)
        {
            RequestState(CardRules.CardRank.Rank2);
            return true;
        }

        /// <summary>
        /// A client asks the host for its state once the host is at the phase (the answer is taken
        /// even when a state came shortly before).
        /// </summary>
        private void RequestState(CardRules.CardRank phase)
        {
            client?.ResetResolveTime();
            client?.RequestPhase(phase, false, 0);
        }

        /// <summary>
        /// A client: the trick as the host has it (and the one before). The client's state moves
        /// the cards as the host's GameController did: a card played leaves its hand for its
        /// seat's played pile, a taken trick's cards go to the winner's won pile. The table is
        /// laid out again from this state (SyncAllGroups), so it shows the trick in play.
        /// </summary>
        private bool OnRoundUpdate(sbyte seat, in CardGroupCodes.Range msg)
        {
            ref CardRules.GameState state = ref d();
            for (int p = 0; p < state.SeatCount * 2; p++)
            {
                bool current = p < state.SeatCount;
                CardRules.BidEntry entry = (current ? msg.Start : msg.End).Entries[p % state.SeatCount];
                if (entry.IsWinner && entry.Card.IsValid())
                {
                    ref CardRules.GroupSetPair hand = ref state.Hands[p % state.SeatCount];
                    // Only a card still held moves (a message sent again, or one after the hand's
                    // state, finds it moved already).
                    bool moved = hand.FirstSet.Group.Remove(entry.Card, false) | (!current && hand.ThirdSet.Group.Remove(entry.Card, false));
                    CardBasicGroup pile = current ? hand.ThirdSet.Group : msg.End.Round >= 0 ? state.Hands[msg.End.Round].FourthSet.Group : null;
                    if (moved && pile != null)
                    {
                        pile.Add(entry.Card, false);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A client sees the seats from its own: its seat is the player's, the host's a remote one.
        /// </summary>
        private void OnClientSeat(sbyte seat, ref CardRules.PlayerState player)
        {
            if (seat == LocalPlayerIndex)
            {
                player.Kind = CardRules.GroupKind.None;
            }
            else if (player.Kind == CardRules.GroupKind.None)
            {
                player.Kind = CardRules.GroupKind.Second;
            }
        }

        /// <summary>
        /// The seat may be dealt its cards: a computer seat at once, the player's seat once its
        /// cards are back in the deck.
        /// </summary>
        private void ReportReadyForDeal(sbyte seat)
        {
            if (seat == LocalPlayerIndex)
            {
                dealReadyPending = true;
                return;
            }
            channels[seat].Send(CardGroupCodes.GroupKind.Group4);
        }

        private bool OnAddComputer(sbyte seat, string principality, CardRules.GameSession game, out string name, out sbyte gameRule, out sbyte aiType, ref SuitCounts score)
        {
            AiController ai = Ai;
            name = ai != null ? ai.GetPlayerName(seat) : StringTable.BJt() + seat.ToString();
            gameRule = seat;
            aiType = (sbyte)(ai != null ? ai.GetScoreMode(seat) : TrickPlayer.ScoreMode.Cautious);
            return true;
        }

        private void OnHandPrepared()
        {
            session.State = GameState.Waiting;
            if (aQv.Level > 0)
            {
                aqG.Debug(host.GetGameState().ToString());
            }
        }

        private void OnGameOver()
        {
            session.GameOver = true;
            recordPending = true;
            string path = GetCurrentSavePath();
            if (CardUtil.a(path))
            {
                ResourceBinder.DeleteFile(path, false);
            }
        }

        /// <summary>
        /// A remote player left: the computer takes the seat over when its options allow.
        /// </summary>
        private bool OnSeatLeft(sbyte seat)
        {
            return Ai?.AllowsTakeover ?? false;
        }

        /// <summary>
        /// Online: seats whose player left are taken over by the computer (fill), or the seats
        /// stay as they are.
        /// </summary>
        public bool FillSeats(bool fill)
        {
            if (host == null || !fill)
            {
                return false;
            }
            bool done = false;
            for (sbyte p = 0; p < d().SeatCount; p++)
            {
                if (d().Players[p].Kind == CardRules.GroupKind.Second)
                {
                    done |= host.CompleteSkip(p);
                }
            }
            return done;
        }
        public bool B(bool fill) => FillSeats(fill);

        /// <summary>
        /// Online: the shuffle and level of a player who changed them, found by id and name.
        /// </summary>
        public void UpdatePlayer(ushort userId, string name, sbyte shuffle, sbyte level)
        {
            sbyte? seat = host?.LookupSeat(userId, name);
            if (!seat.HasValue)
            {
                return;
            }
            d().Players[seat.Value].Pending = shuffle;
            d().Players[seat.Value].Level = level;
        }
        public void A(ushort userId, string name, sbyte shuffle, sbyte level) => UpdatePlayer(userId, name, shuffle, level);

        #endregion

        #region Seats

        /// <summary>
        /// The seat is played on this machine: the player's seat, and on the host every
        /// computer seat.
        /// </summary>
        public bool IsLocallyControlled(sbyte seat)
        {
            if (seat < 0 || seat >= MaxSeats)
            {
                return false;
            }
            if (seat == LocalPlayerIndex)
            {
                return true;
            }
            return host != null && d().Players[seat].Kind == CardRules.GroupKind.First;
        }
        public bool b(sbyte seat) => IsLocallyControlled(seat);

        /// <summary>
        /// The host's game has a player of another copy in the seat: the computer may take it over.
        /// </summary>
        public bool IsRemoteSeat(sbyte seat) => host != null && seat >= 0 && seat < d().SeatCount && d().Players[seat].Kind == CardRules.GroupKind.Second;
        public bool a(sbyte seat) => IsRemoteSeat(seat);
        public bool A(int seat) => IsRemoteSeat((sbyte)seat);

        public SeatChannel GetChannel(sbyte seat) => IsLocallyControlled(seat) ? channels[seat] : null;
        public SeatChannel C(sbyte seat) => GetChannel(seat);

        public bool IsObserving() => LocalPlayerIndex < 0;

        public bool IsFaceUp(sbyte seat) => ShowAllFaces || (seat == LocalPlayerIndex && !IsObserving());
        public bool d(sbyte seat) => IsFaceUp(seat);
        public bool E(sbyte seat) => IsFaceUp(seat);

        public void ActivateHand(sbyte seat) => SetHandActive(seat, true);
        public void c(sbyte seat) => ActivateHand(seat);
        public void DeactivateHand(sbyte seat) => SetHandActive(seat, false);
        public void D(sbyte seat) => DeactivateHand(seat);

        /// <summary>
        /// A seat below zero means every seat.
        /// </summary>
        private void SetHandActive(sbyte seat, bool on)
        {
            for (int p = 0; p < MaxSeats; p++)
            {
                if (seat < 0 || seat == p)
                {
                    handActive[p] = on;
                }
            }
            if (!on && (seat < 0 || seat == LocalPlayerIndex))
            {
                aQm.ClearHoverCard();
            }
        }

        /// <summary>
        /// Activates the hands by who plays them: the player, the computer, remote players.
        /// </summary>
        public void SetHandsActive(bool local, bool computer, bool remote)
        {
            for (sbyte p = 0; p < MaxSeats; p++)
            {
                bool isComputer = HasGame(false) && p < d().SeatCount && d().Players[p].Kind == CardRules.GroupKind.First;
                SetHandActive(p, p == LocalPlayerIndex ? local : (isComputer ? computer : remote));
            }
        }
        public void A(bool local, bool computer, bool remote) => SetHandsActive(local, computer, remote);

        /// <summary>
        /// The player may act on the table now: a game, the player's hand active and no card of
        /// the player moving.
        /// </summary>
        public bool CanInteract(bool log)
        {
            if (!active || !HasGame(log) || IsObserving())
            {
                return false;
            }
            return handActive[LocalPlayerIndex] && !table.GetDeck().IsLaneActive(LocalPlayerIndex);
        }

        /// <summary>
        /// The seat whose turn the table shows (-1 none) and how (style).
        /// </summary>
        public void SetTurn(sbyte seat, sbyte style)
        {
            turnSeat = seat;
            if (seat >= 0 && style > 0 && seat == LocalPlayerIndex)
            {
                RefreshHint();
            }
        }
        public void A(sbyte seat, sbyte style) => SetTurn(seat, style);

        public void SetDealer(sbyte seat)
        {
            d().Trick = seat;
        }
        public void A(sbyte seat) => SetDealer(seat);

        /// <summary>
        /// Puts the deck in front of the dealer.
        /// </summary>
        public void PlaceDeck()
        {
            if (!HasGame(false))
            {
                return;
            }
            PlaceGroup(aQt.Deck, ScreenSlot(d().Trick), GroupPlace.Play);
        }
        public void r() => PlaceDeck();

        #endregion

        #region Status

        public void ShowStatus(string text, float? seconds)
        {
            statusText = CardUtil.a(text) ? text : null;
            statusUntil = seconds.HasValue ? Now() + seconds.Value : 0;
        }
        public void B(string text) => ShowStatus(text, null);

        /// <summary>
        /// The status shown again, so a touch player sees it after moving cards.
        /// </summary>
        public void RefreshHint()
        {
            if (statusText != null)
            {
                table.RecordActionTime();
            }
        }

        /// <summary>
        /// Marks the log at the point where a mismatch is reported.
        /// </summary>
        public void ShowLog() => aqG.Checkpoint(null);

        /// <summary>
        /// Cards moved: the table redraws and keeps running its frames.
        /// </summary>
        public void Redraw(bool full, bool animating)
        {
            table.RecordActionTime();
            if (full && !animating)
            {
                ArrangeAll();
            }
        }
        public void b(bool full) => Redraw(full, true);

        public void ShowResults(bool mine)
        {
            RoundHud hud = table.GetCardPassing();
            hud?.Layout();
            if (mine)
            {
                hud?.StartSweep();
            }
            hud?.StartFlashIn();
        }
        public void E(bool mine) => ShowResults(mine);

        public void HideResults()
        {
            table.GetCardPassing()?.EndSweep();
            table.GetCardPassing()?.StartFlashOut();
        }
        public void aB() => HideResults();

        #endregion

        #region Cards on the table

        private CardGroup NewGroup() => new CardGroup(table.GetDeck(), (string)null);

        /// <summary>
        /// Makes the group hold exactly these cards, face up or down.
        /// </summary>
        public static void SyncGroup(CardGroup group, CardBasicGroup cards, bool faceUp)
        {
            if (group == null)
            {
                Logger.ReportNull(null);
                return;
            }
            group.t();
            for (int i = 0; i < (cards?.NumCards ?? 0); i++)
            {
                group.Add(new Card(cards[i], faceUp), false, false, true);
            }
        }
        public static void A(CardGroup group, CardBasicGroup cards, bool faceUp) => SyncGroup(group, cards, faceUp);

        /// <summary>
        /// Lays every group out again from the host's state, without animation.
        /// </summary>
        public void SyncAllGroups()
        {
            if (!HasGame(true))
            {
                return;
            }
            ref CardRules.GameState state = ref d();
            for (sbyte p = 0; p < MaxSeats; p++)
            {
                PlayerCardGroups groups = aQt.Groups[p];
                bool seated = p < state.SeatCount;
                CardBasicGroup hand = seated ? new CardBasicGroup(state.Hands[p].FirstSet.Group) : null;
                if (hand != null)
                {
                    GameController.SortGroup(hand);
                }
                SyncGroup(groups.Hand, hand, IsFaceUp(p));
                SyncGroup(groups.PassPile, seated ? state.Hands[p].ThirdSet.Group : null, true);
                SyncGroup(groups.TrickPile, seated ? state.Hands[p].FourthSet.Group : null, false);
                SyncGroup(groups.ScorePile, null, true);
                SyncGroup(groups.ReceivedPile, null, true);
                session.Players[p].SplitHandForAnimCardNum = -1;
            }
            SyncGroup(aQt.Deck, state.Deck.Group, false);
            ApplyLayout();
            ArrangeAll();
        }
        public void I() => SyncAllGroups();

        /// <summary>
        /// The table no longer matches the host: its cards are laid out again from the state.
        /// </summary>
        public void RequestResync()
        {
            aqG.Warning(null);
            SyncAllGroups();
        }
        public void h() => RequestResync();

        /// <summary>
        /// The card is already played or won, so no seat can hold it.
        /// </summary>
        public bool IsCardOutOfPlay(in CardBasic card)
        {
            if (!HasGame(false))
            {
                return false;
            }
            ref CardRules.GameState state = ref d();
            for (int p = 0; p < state.SeatCount; p++)
            {
                if (state.Hands[p].ThirdSet.Group.Contains(card) || state.Hands[p].FourthSet.Group.Contains(card))
                {
                    return true;
                }
            }
            return false;
        }
        public bool A(in CardBasic card) => IsCardOutOfPlay(card);

        /// <summary>
        /// Every card in the deck, none elsewhere.
        /// </summary>
        private void ResetTable()
        {
            CardBasicGroup deck = new CardBasicGroup(CardRules.DeckSize);
            for (Cards.Suit suit = Cards.Suit.Hearts; suit <= Cards.Suit.Clubs; suit++)
            {
                for (Cards.Rank rank = Cards.Rank.Two; rank <= Cards.Rank.AceHigh; rank++)
                {
                    deck.Add(new CardBasic { Suit = suit, Rank = rank }, false);
                }
            }
            foreach (PlayerCardGroups groups in aQt.Groups)
            {
                foreach (CardGroup group in groups.All())
                {
                    SyncGroup(group, null, false);
                }
            }
            SyncGroup(aQt.Deck, deck, false);
            ApplyLayout();
            ArrangeAll();
        }

        private bool IsDeckReady()
        {
            if (table.GetDeck().HasActiveLane())
            {
                return false;
            }
            foreach (PlayerCardGroups groups in aQt.Groups)
            {
                foreach (CardGroup group in groups.All())
                {
                    if (group.Info.NumCards > 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The host has dealt: the deck is ordered as the hands and dealt seat by seat, each
        /// seat's cards in one move.
        /// </summary>
        private void StartDeal()
        {
            ref CardRules.GameState state = ref d();
            CardBasicGroup order = new CardBasicGroup(CardRules.DeckSize, null, true);
            for (int p = 0; p < state.SeatCount; p++)
            {
                CardBasicGroup hand = new CardBasicGroup(state.Hands[p].FirstSet.Group);
                GameController.SortGroup(hand);
                for (int i = 0; i < hand.NumCards; i++)
                {
                    order.Add(hand[i], false);
                }
            }
            SyncGroup(aQt.Deck, order, false);
            session.State = GameState.Waiting;
            DealToNextSeat(0);
        }

        /// <summary>
        /// Deals the last seat without cards (the deck's top cards are its hand); with every seat
        /// dealt the pass begins.
        /// </summary>
        private void DealToNextSeat(int slot)
        {
            ref CardRules.GameState state = ref d();
            for (int p = state.SeatCount - 1; p >= 0; p--)
            {
                CardGroup hand = aQt.Groups[p].Hand;
                int count = state.Hands[p].FirstSet.Group.NumCards;
                if (hand.Info.NumCards == 0 && count > 0 && aQt.Deck.Info.NumCards >= count)
                {
                    hand.Reserve(count);
                    table.GetDeck().SetActiveSlot(p);
                    table.GetDeck().MoveCards(count, count, false, 0, aQt.Deck, hand, -1, IsFaceUp((sbyte)p), DealSeconds, new Cards.MoveHandler(DealToNextSeat), true);
                    Redraw(false, true);
                    return;
                }
            }
            SyncAllGroups();
            session.State = GameState.Passing;
            aQm.ResetPassing();
        }

        /// <summary>
        /// Rebuilds the table from the host's state after the game was loaded or reset, and
        /// takes up the hand where it stands.
        /// </summary>
        private void ResyncFromState()
        {
            ref CardRules.GameState state = ref d();
            // Cards still moving belong to the table before the reset.
            table.GetDeck().ClearAllSlots();
            switch (state.Trump)
            {
                case CardRules.CardRank.Rank0:
                case CardRules.CardRank.Rank1:
                    ResetTable();
                    session.State = GameState.Waiting;
                    break;
                case CardRules.CardRank.Rank2:
                case CardRules.CardRank.Rank3:
                    SyncAllGroups();
                    session.State = GameState.Passing;
                    aQm.ResetPassing();
                    break;
                case CardRules.CardRank.Rank4:
                    SyncAllGroups();
                    BeginPlay();
                    break;
                case CardRules.CardRank.Rank5:
                    ResetTable();
                    session.State = GameState.Waiting;
                    host?.TryStartRound(false);
                    break;
                default:
                    session.GameOver = true;
                    session.State = GameState.Finished;
                    break;
            }
        }

        #endregion

        #region Layout

        private enum GroupPlace
        {
            Hand,
            Pass,
            Received,
            Play,
            Won,
            Score
        }

        /// <summary>
        /// The place of a seat on the screen: 0 at the bottom for the player, then round the table.
        /// </summary>
        private int ScreenSlot(int seat)
        {
            int count = HasGame(false) ? d().SeatCount : 4;
            count = Math.Max(1, count);
            return ((seat - Math.Max(0, (int)LocalPlayerIndex)) % count + count) % count;
        }

        /// <summary>
        /// Puts every group at its place from the table's layout values: the piles in front of a
        /// seat lie where the pass goes during the pass and where cards are played otherwise.
        /// </summary>
        public void ApplyLayout()
        {
            for (int p = 0; p < MaxSeats; p++)
            {
                PlayerCardGroups groups = aQt.Groups[p];
                int slot = ScreenSlot(p);
                PlaceGroup(groups.Hand, slot, GroupPlace.Hand);
                PlaceGroup(groups.PassPile, slot, session.State == GameState.Passing ? GroupPlace.Pass : GroupPlace.Play);
                PlaceGroup(groups.ReceivedPile, slot, GroupPlace.Received);
                PlaceGroup(groups.TrickPile, slot, GroupPlace.Won);
                PlaceGroup(groups.ScorePile, slot, GroupPlace.Score);
            }
            PlaceDeck();
        }
        public void S() => ApplyLayout();

        private void PlaceGroup(CardGroup group, int slot, GroupPlace place)
        {
            TableController.LayoutValues layout = table.GetLayout();
            if (group == null || layout == null)
            {
                return;
            }
            bool four = !HasGame(false) || d().SeatCount != 3;
            int index = Math.Min(slot, four ? 3 : 2);
            Vector2 position = Vector2.Zero;
            float angle = 0f;
            CardGroup.AlignType align = CardGroup.AlignType.HorzFromCenter;
            switch (place)
            {
                case GroupPlace.Hand:
                    position = (four ? layout.PlayersHandPos4 : layout.PlayersHandPos3)[index];
                    angle = (four ? layout.PlayersHandAng4 : layout.PlayersHandAng3)[index];
                    align = slot == 0 || !UseFan ? CardGroup.AlignType.HorzFromCenter : CardGroup.AlignType.HorzSpreadFan2;
                    break;
                case GroupPlace.Pass:
                    CardRules.CardSuit direction = HasGame(false) ? d().Bids.Leader : CardRules.CardSuit.Suit0;
                    if (direction == CardRules.CardSuit.Suit4)
                    {
                        position = layout.PlayersPassPilePosOpp4[index];
                        angle = layout.PlayersPassPileAngOpp4[index];
                    }
                    else if (direction == CardRules.CardSuit.Suit1 || direction == CardRules.CardSuit.Suit3)
                    {
                        position = (four ? layout.PlayersPassPilePosRight4 : layout.PlayersPassPilePosRight3)[index];
                        angle = (four ? layout.PlayersPassPileAngRight4 : layout.PlayersPassPileAngRight3)[index];
                    }
                    else
                    {
                        position = (four ? layout.PlayersPassPilePosLeft4 : layout.PlayersPassPilePosLeft3)[index];
                        angle = (four ? layout.PlayersPassPileAngLeft4 : layout.PlayersPassPileAngLeft3)[index];
                    }
                    break;
                case GroupPlace.Received:
                    CardRules.CardSuit from = HasGame(false) ? d().Bids.Leader : CardRules.CardSuit.Suit0;
                    if (from == CardRules.CardSuit.Suit4)
                    {
                        position = layout.LocalPassingOppRecPos4;
                        angle = layout.LocalPassingOppRecAng4;
                    }
                    else if (from == CardRules.CardSuit.Suit1 || from == CardRules.CardSuit.Suit3)
                    {
                        position = four ? layout.LocalPassingRightRecPos4 : layout.LocalPassingRightRecPos3;
                        angle = four ? layout.LocalPassingRightRecAng4 : layout.LocalPassingRightRecAng3;
                    }
                    else
                    {
                        position = four ? layout.LocalPassingLeftRecPos4 : layout.LocalPassingLeftRecPos3;
                        angle = four ? layout.LocalPassingLeftRecAng4 : layout.LocalPassingLeftRecAng3;
                    }
                    break;
                case GroupPlace.Play:
                    position = (four ? layout.PlayersPlayPilePos4 : layout.PlayersPlayPilePos3)[index];
                    angle = (four ? layout.PlayersPlayPileAng4 : layout.PlayersPlayPileAng3)[index];
                    break;
                case GroupPlace.Won:
                    position = (four ? layout.PlayersWinPilePos4 : layout.PlayersWinPilePos3)[index];
                    angle = (four ? layout.PlayersWinPileAng4 : layout.PlayersWinPileAng3)[index];
                    break;
                case GroupPlace.Score:
                    position = (four ? layout.PlayersScorePilePos4 : layout.PlayersScorePilePos3)[index];
                    angle = (four ? layout.PlayersScorePileAng4 : layout.PlayersScorePileAng3)[index];
                    break;
            }
            group.Info.Pos = new Vector3(position.X, position.Y, 0f);
            group.Info.Angle = angle;
            if (group.Info.Align != CardGroup.AlignType.None || place != GroupPlace.Hand)
            {
                group.Info.Align = align;
            }
        }

        /// <summary>
        /// Puts the cards of every group in their places at once.
        /// </summary>
        public void ArrangeAll()
        {
            foreach (PlayerCardGroups groups in aQt.Groups)
            {
                foreach (CardGroup group in groups.All())
                {
                    group.Arrange(0, false, 0f, 0f, 0f, 0f, false);
                }
            }
            aQt.Deck.Arrange(0, false, 0f, 0f, 0f, 0f, false);
        }
        public void F() => ArrangeAll();

        public void RefreshView()
        {
            ApplyLayout();
            ArrangeAll();
        }
        public void aj() => RefreshView();

        /// <summary>
        /// Drops the hover before the view is laid out again.
        /// </summary>
        public void ClearHover()
        {
            aQm.ClearHoverCard();
            PointerCard = null;
        }
        public void p() => ClearHover();

        /// <summary>
        /// The spacing of the player's hand for that many cards.
        /// </summary>
        public float GetFanSpread(int numCards)
        {
            float[] gaps = table.GetLayout()?.LocalPlayerHandHgaps;
            float gap = gaps == null ? 0f : gaps[numCards > CardRules.GroupCount - 4 ? 1 : 0];
            return gap > 0f ? gap : 1.2f;
        }

        /// <summary>
        /// The index of the topmost card of the group under the pointer, -1 when none.
        /// </summary>
        public sbyte GetHoveredIndex(CardGroup group)
        {
            if (group == null)
            {
                return -1;
            }
            // The pointer's window pixel seen on the hand's plane (the table's pointer point is in canvas units, for the HUD).
            table.GetDeck().TryProjectToWorld(table.GetPointerScreen() * table.GetGame().YO.GetScale(), group.Info.Pos.Z, out Vector3 world);
            Vector3 pointer = Vector3.Transform(world, Matrix.Invert(group.GetWorldMatrix()));
            float halfWidth = table.GetDeck().GetWidth() / 2f;
            float halfHeight = table.GetDeck().GetHeight() / 2f;
            for (int i = group.Info.NumCards - 1; i >= 0; i--)
            {
                Card card = group.Cards[i];
                float dx = pointer.X - card.Position.X;
                float dy = pointer.Y - card.Position.Y;
                float cos = (float)Math.Cos(-card.Rotation.Z);
                float sin = (float)Math.Sin(-card.Rotation.Z);
                float x = dx * cos - dy * sin;
                float y = dx * sin + dy * cos;
                if (Math.Abs(x) <= halfWidth && Math.Abs(y) <= halfHeight)
                {
                    return (sbyte)i;
                }
            }
            return -1;
        }

        #endregion

        #region Drawing

        public bool LoadContent()
        {
            rulesGlyph = table.PrimaryCooldown;
            return aQP.IsReady();
        }
        public bool Z() => LoadContent();

        public void UnloadContent()
        {
            aQP.ResetSprites();
        }
        public void aa() => UnloadContent();

        /// <summary>
        /// The glyph the HUD shows for the rules.
        /// </summary>
        public ActionCooldown GetRulesGlyph() => rulesGlyph ?? table.PrimaryCooldown;
        public ActionCooldown aA() => GetRulesGlyph();

        public void DrawCards()
        {
            if (!HasGame(false))
            {
                return;
            }
            aQt.Deck.o();
            foreach (PlayerCardGroups groups in aQt.Groups)
            {
                foreach (CardGroup group in groups.All())
                {
                    group.o();
                }
            }
        }
        public void ac() => DrawCards();

        public void DrawEffects()
        {
            if (HasGame(false))
            {
                aQP.Draw();
            }
        }
        public void aC() => DrawEffects();

        public void DrawStatus()
        {
            App.Display.Font font = table.GetChatPanel();
            if (statusText == null || font == null)
            {
                return;
            }
            font.DrawSimpleText2D(DeviceProfile.CanvasWidth / 2f, DeviceProfile.CanvasHeight * 0.62f, App.Display.Font.Palette.Center, App.Display.Font.Alignment.Middle, new TextLine(statusText), false);
        }
        public void aD() => DrawStatus();

        /// <summary>
        /// A filled rectangle on the screen.
        /// </summary>
        public void DrawRect(in Dimension area, ColourRGBA colour)
        {
            ActionCooldown fill = table.PrimaryCooldown;
            fill.SetColour(colour.Red, colour.Green, colour.Blue, colour.Alpha);
            fill.SetBounds(area.X, area.Y, area.W, area.H);
            fill.DrawRegion(new TexCoords(0f, 0f, 1f, 1f), false);
        }
        public void A(in Dimension area, ColourRGBA colour) => DrawRect(area, colour);

        #endregion

        #region Input

        public void OnPointer(in Vector2 screen)
        {
            if (!active || !HasGame(false) || IsObserving())
            {
                return;
            }
            CardGroup hand = aQt.Groups[LocalPlayerIndex].Hand;
            sbyte index = GetHoveredIndex(hand);
            PointerCard = index >= 0 ? hand.Cards[index] : null;
            if (session.State == GameState.Passing)
            {
                aQm.AutoUndoPass();
            }
            else if (session.State == GameState.Playing)
            {
                aQo.TryHoverPlay(false);
            }
        }
        public void A(in Vector2 screen) => OnPointer(screen);

        public void OnClick(sbyte button, bool down)
        {
            if (!active || !HasGame(false))
            {
                return;
            }
            if (session.State == GameState.Passing)
            {
                aQm.HandleCardClick(button, down, false);
            }
            else if (session.State == GameState.Playing || session.State == GameState.Finished)
            {
                if (down && aQo.TryEndPassing(button))
                {
                    return;
                }
                aQo.HandleInput(button, down, false);
            }
        }
        public void A(sbyte button, bool down) => OnClick(button, down);

        /// <summary>
        /// Left and Right move the hover along the player's hand (while passing, a move of the pointer
        /// over the table puts it back under the pointer); Enter or Space plays or passes the hovered
        /// card, takes the cards received after passing, and continues after a hand.
        /// </summary>
        public bool OnKey(InputKey key)
        {
            if (!active || !HasGame(false) || IsObserving())
            {
                return false;
            }
            CardGroup hand = aQt.Groups[LocalPlayerIndex].Hand;
            PassingVars passing = session.PassingVars;
            if ((key == InputKey.Left || key == InputKey.Right) && hand.Info.NumCards > 0 && CanInteract(false))
            {
                int next = passing.HoverCard < 0 ? 0 : passing.HoverCard + (key == InputKey.Right ? 1 : -1);
                aQm.ClearHoverCard();
                passing.HoverCard = (sbyte)((next % hand.Info.NumCards + hand.Info.NumCards) % hand.Info.NumCards);
                passing.SaveHoverCardPos = hand.Cards[passing.HoverCard].Position;
                hand.Cards[passing.HoverCard].SetPosition(passing.SaveHoverCardPos.X, passing.SaveHoverCardPos.Y + 3f, passing.SaveHoverCardPos.Z, true, false);
                return true;
            }
            if (key == InputKey.Enter || key == InputKey.Space)
            {
                if (session.State == GameState.Passing)
                {
                    return aQm.HandleCardClick(0, true, true);
                }
                if (aQo.TryEndPassing(0))
                {
                    return true;
                }
                return aQo.HandleInput(0, true, true);
            }
            return false;
        }
        public bool A(InputKey key) => OnKey(key);

        #endregion

        #region HUD

        /// <summary>
        /// Keeps the hand's result panel shown (toggle) and shows the setting on the button.
        /// </summary>
        public void TogglePinnedResults(CardGame.TextBox button, bool toggle)
        {
            RoundHud hud = table.GetCardPassing();
            if (toggle)
            {
                hud?.ToggleHighlight();
            }
            ShowOption(button, hud != null && hud.IsHighlighted());
        }
        public void A(CardGame.TextBox button, bool toggle) => TogglePinnedResults(button, toggle);

        /// <summary>
        /// Hides the HUD while the table plays (toggle) and shows the setting on the button.
        /// </summary>
        public void ToggleAutoHide(CardGame.TextBox button, bool toggle)
        {
            RoundContext.did data = table.GetRoundData(false);
            if (data == null)
            {
                return;
            }
            if (toggle)
            {
                data.btx.bTm = !data.btx.bTm;
            }
            ShowOption(button, data.btx.bTm);
        }
        public void a(CardGame.TextBox button, bool toggle) => ToggleAutoHide(button, toggle);

        /// <summary>
        /// Shows the game time in the HUD (toggle) and shows the setting on the button.
        /// </summary>
        public void ToggleTimer(CardGame.TextBox button, bool toggle)
        {
            RoundContext.did data = table.GetRoundData(false);
            if (data == null)
            {
                return;
            }
            if (toggle)
            {
                data.btx.bTL = !data.btx.bTL;
            }
            ShowOption(button, data.btx.bTL);
        }
        public void B(CardGame.TextBox button, bool toggle) => ToggleTimer(button, toggle);

        private static void ShowOption(CardGame.TextBox button, bool on)
        {
            float level = on ? 1f : 0.5f;
            button?.SetColor(level, level, level, 1f);
        }

        /// <summary>
        /// A table command. Resume takes a loaded game on at the given hand.
        /// </summary>
        public void Execute(Command command, int? value)
        {
            if (!HasGame(false))
            {
                return;
            }
            switch (command)
            {
                case Command.ShowScores:
                    RoundHud hud = table.GetCardPassing();
                    if (hud != null && hud.IsSweeping())
                    {
                        hud.EndSweep();
                    }
                    else
                    {
                        hud?.Layout();
                        hud?.StartSweep();
                    }
                    break;
                case Command.Hint:
                    aQo.ShowHint();
                    break;
                case Command.AutoPlay:
                    aQo.PlayForPlayer();
                    break;
                case Command.SortHand:
                    if (session.State == GameState.Playing && !table.GetDeck().IsLaneActive(LocalPlayerIndex))
                    {
                        aQm.SortPlayerHand(LocalPlayerIndex);
                        aQm.ApplySortedHand(LocalPlayerIndex);
                        ArrangeAll();
                    }
                    break;
                case Command.UndoPass:
                    PassingPlayerVars player = session.PassingVars.Players[LocalPlayerIndex];
                    if (session.State == GameState.Passing && player.UndoLastPassedCard == 0 && player.NumCardsPassed > 0)
                    {
                        player.UndoLastPassedCard = 1;
                    }
                    break;
                case Command.Restart:
                    Prepare(true, null, true, false);
                    Enter(mode);
                    break;
                case Command.Resume:
                    ReplayCursor log = host.GetObserver();
                    CardRules.GameState vars = NewState();
                    if (log != null && value.HasValue && log.SeekTo(ref vars, value.Value) && host.LoadState(vars))
                    {
                        PumpMessages();
                    }
                    break;
            }
        }
        public void A(Command command, int? value) => Execute(command, value);

        #endregion

        #region Saved games

        public string GetSaveDirectory()
        {
            return table.GetGame().a(StringTable.GetString50(), false);
        }

        public string GetSavePath(string key)
        {
            if (CardUtil.A(key))
            {
                return null;
            }
            return PathHelper.Combine(GetSaveDirectory(), key, false, false);
        }

        /// <summary>
        /// The file of the profile's game in progress.
        /// </summary>
        private string GetCurrentSavePath()
        {
            SaveSlot slot = table.GetSaveSlot();
            if (slot == null || CardUtil.A(slot.GetFileName()))
            {
                return null;
            }
            return GetSavePath(slot.GetFileName() + StringTable.SaveFileExtension());
        }

        public bool HasSavedGame(string path, bool log)
        {
            path = path ?? GetCurrentSavePath();
            return CardUtil.a(path) && ResourceBinder.FileExists(path, log);
        }
        public bool a(string path, bool log) => HasSavedGame(path, log);

        /// <summary>
        /// Saves the game in progress with its replay; the replay's header holds the game as the
        /// host has it, so the save plays on (closing: the table's session ends, as
        /// TableController.ResetSession saves; ConfirmSelection saves with false).
        /// </summary>
        public bool SaveGame(bool closing, string path)
        {
            path = path ?? GetCurrentSavePath();
            if (host == null || session.GameOver || mode == Mode.Online || CardUtil.A(path))
            {
                return false;
            }
            HeartsSavedGame save = new HeartsSavedGame();
            ReplayCursor.SavedState replay = host.GetObserver()?.Snapshot();
            if (replay != null)
            {
                replay.Protect();
                // A game loaded from the list (played in Mode.Playing) keeps the type its header had, so the list still shows it.
                replay.Layout.Header = new Tableau.SaveHeader { gameMode = replay.Layout.Header?.gameMode ?? (sbyte)mode, SavedAt = Bu.UtcNow(), State = host.GetStateRef() };
                replay.Layout.Header.State.CopyFrom(in host.GetStateRef());
                GameController.SwapStateBytes(ref replay.Layout.Header.State, true);
                save.Version = replay.Version;
                save.Layout = replay.Layout;
                save.Labels = replay.Labels;
                save.Bookmarks = replay.Bookmarks;
            }
            save.Options = aQO.GetRules(false);
            save.Mode = (sbyte)mode;
            save.LocalSeat = LocalPlayerIndex;
            bool saved = table.GetGame().PrimaryView().a(path, save);
            // The bookmarks are shared with the replay in progress, so they are put back.
            replay?.Unprotect();
            return saved;
        }
        public bool A(bool closing, string path) => SaveGame(closing, path);

        /// <summary>
        /// Plays on the saved game in the file.
        /// </summary>
        private bool LoadGame(string path)
        {
            if (!HasSavedGame(path, false))
            {
                return false;
            }
            HeartsSavedGame save = table.GetGame().PrimaryView().B<HeartsSavedGame>(path);
            if (save?.Layout?.Header == null || save.Layout.Header.State.PlayerCount == 0)
            {
                return false;
            }
            CardRules.GameState vars = SavedGameState(save.Layout.Header);
            aQO.SetRules(save.Options);
            ReplayCursor.SavedState replay = new ReplayCursor.SavedState { Version = save.Version, Layout = save.Layout, Labels = save.Labels, Options = save.Options, Bookmarks = save.Bookmarks };
            return StartLoadedGame(vars, replay, save.LocalSeat, (Mode)save.Mode);
        }

        private bool StartLoadedGame(CardRules.GameState vars, ReplayCursor.SavedState replay, sbyte seat, Mode loadedMode)
        {
            DropGame();
            host = NewHost();
            if (replay?.Layout != null)
            {
                replay.Unprotect();
                host.GetObserver()?.Restore(replay);
            }
            LocalPlayerIndex = seat;
            mode = loadedMode;
            session.State = GameState.Loading;
            if (!vars.Validate(true) || !host.LoadState(vars))
            {
                DropGame();
                return false;
            }
            active = true;
            PumpMessages();
            return true;
        }

        /// <summary>
        /// A saved game (its replay) to play on from the seat; Begin starts it.
        /// </summary>
        public bool LoadState(ReplayCursor.SavedState state, sbyte seat)
        {
            if (state?.Layout == null)
            {
                return false;
            }
            DropGame();
            host = NewHost();
            ReplayCursor log = host.GetObserver();
            state.Unprotect();
            CardRules.GameState vars = NewState();
            // The replay's last step shows the table, but only the saved host state can be played on.
            bool held = state.Layout.Header?.State.PlayerCount > 0;
            if (log == null || !log.Restore(state) || !(held || log.FastForward(ref vars)))
            {
                DropGame();
                return false;
            }
            if (held)
            {
                vars = SavedGameState(state.Layout.Header);
                aQO.SetRules(state.Options);
            }
            pendingLoad = vars;
            pendingSeat = seat;
            return true;
        }

        private static CardRules.GameState SavedGameState(Tableau.SaveHeader header)
        {
            CardRules.GameState vars = header.State;
            vars.CopyFrom(in header.State);
            GameController.SwapStateBytes(ref vars, false);
            // The table's pass bookkeeping starts over, so the passes made go back to the hands (as GameController.CompleteSkip does mid-pass).
            if (vars.Trump == CardRules.CardRank.Rank2)
            {
                GameController.ReturnPlayedCards(ref vars);
            }
            return vars;
        }

        private CardRules.GameState? pendingLoad;
        private sbyte pendingSeat;

        public void Begin()
        {
            if (!pendingLoad.HasValue)
            {
                return;
            }
            CardRules.GameState vars = pendingLoad.Value;
            pendingLoad = null;
            LocalPlayerIndex = pendingSeat;
            mode = Mode.Playing;
            session.State = GameState.Loading;
            active = true;
            if (!host.LoadState(vars))
            {
                DropGame();
                return;
            }
            PumpMessages();
        }

        #endregion

        #region Helpers

        private double Now() => table.GetGame().TotalSeconds;

        private static CardRules.GameState NewState()
        {
            CardRules.GameState state = default(CardRules.GameState);
            state.Reset();
            return state;
        }

        private static T[] NewArray<T>() where T : new()
        {
            T[] items = new T[MaxSeats];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new T();
            }
            return items;
        }

        #endregion
    }
}
