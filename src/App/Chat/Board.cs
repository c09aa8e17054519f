using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using App.Layouts;
using App.Packing;
using CardGame;
using Engine;
using ProtoBuf;
using StringResources;
using TextBox = CardGame.TextBox;

namespace App.Chat
{
    /// <summary>
    /// The online match between copies of the program: the host's copy listens on the port of the
    /// options and keeps the seats; every other copy joins it over TCP and talks only to the host,
    /// which relays. A message is a frame: its length (4 bytes), the seat it is from, its code
    /// (1 to 25 the game's messages, CardGroupCodes.GroupKind; 100 to 199 the board's own, cis)
    /// and its body. Frames are read on a thread per connection and handled in p(), on the game's
    /// thread. The game's messages go to the registered command handler (PendingAction), the
    /// seats, chat and start of the match are handled here and reported to the screen's handlers
    /// (GameScreen).
    /// </summary>
    public class Board
    {
        #region Nested types

        /// <summary>
        /// The kinds of message the command handler is given.
        /// </summary>
        public enum chh : byte
        {
            Command = 0,
            BeA = Command
        }

        /// <summary>
        /// The board's message codes.
        /// </summary>
        public enum cis : byte
        {
            Hello = 100,
            Welcome = 101,
            Seats = 102,
            Refused = 103,
            Chat = 105,
            Ready = 110,
            Meta = 115,
            Start = 120,
            Leave = 149,
            State = 155,
            Settings = 160
        }

        /// <summary>
        /// Why a player leaves the match.
        /// </summary>
        public enum cju : sbyte
        {
            Quit = 0,
            Lost = 1,
            Closed = 2,
            Refused = 3,
            BGz = Quit
        }

        /// <summary>
        /// The kind of a line of the chat.
        /// </summary>
        public enum ckc : sbyte
        {
            Chat = 0,
            Notice = 1,
            Bgi = Notice
        }

        /// <summary>
        /// A message for the command handler: the seat it is from, its code and its body.
        /// </summary>
        public class chi
        {
            public sbyte Bea;
            public byte BeB;
            public byte[] Beb;
        }

        /// <summary>
        /// The player in a seat: name and codes (rating and its change).
        /// </summary>
        public class ciy
        {
            public string BfS;
            public Serializer2.Notice BfV;

            public ciy()
            {
            }

            public ciy(ciy other)
            {
                BfS = other?.BfS;
                BfV = other?.BfV == null ? null : new Serializer2.Notice { Bdx = other.BfV.Bdx, BdY = other.BfV.BdY };
            }

            /// <summary>
            /// Where a name is wanted, the player stands for their name.
            /// </summary>
            public static implicit operator string(ciy info) => info?.BfS;
        }

        /// <summary>
        /// The state of a seat: the player's meta data (BuildMeta), ready, played by the computer.
        /// </summary>
        public class cjn
        {
            public byte[] BGd;
            public bool Ready;
            public bool Computer;

            public cjn()
            {
            }

            public cjn(cjn other)
            {
                BGd = other?.BGd;
                Ready = other?.Ready ?? false;
                Computer = other?.Computer ?? false;
            }
        }

        /// <summary>
        /// The host's table options, sent to every player who joins.
        /// </summary>
        public struct chr
        {
            public sbyte BFC;
            public sbyte BFc;
            public sbyte BFd;
            public sbyte BFE;
            public sbyte BFe;
        }

        /// <summary>
        /// The screen controls the board works with: the chat line, the divider above it, the
        /// button that opens it.
        /// </summary>
        public class BoundControls
        {
            public TextBox Bem;
            public TextBox BeN;
            public TextBox Ben;
        }

        /// <summary>
        /// The lines of the chat and where they are shown (player lists, avatars or both).
        /// </summary>
        public class ChatView
        {
            public const int MaxLines = 50;

            public struct Line
            {
                public sbyte Seat;
                public string Text;
                public ckc Kind;
                public ColourRGB? Colour;
            }

            public readonly List<Line> Lines = new List<Line>();
            public bool InLists = true;
            public bool AtAvatars = true;
            public sbyte Seat = -1;
            public float? Top;

            public void Add(sbyte seat, string text, ckc kind, ColourRGB? colour)
            {
                Lines.Add(new Line { Seat = seat, Text = text, Kind = kind, Colour = colour });
                if (Lines.Count > MaxLines)
                {
                    Lines.RemoveAt(0);
                }
            }

            public void Place(bool lists, bool avatars, sbyte seat)
            {
                InLists = lists;
                AtAvatars = avatars;
                Seat = seat;
            }
            public void A(bool animate, sbyte seat) => Place(true, false, seat);
            public void a(bool animate, sbyte seat) => Place(false, true, seat);
            public void A(bool animate) => Place(true, true, Seat);

            /// <summary>
            /// The top of the chat on the table (below the clock); null for the default.
            /// </summary>
            public void SetTop(float? top) => Top = top;
            public void A(float? top) => SetTop(top);
        }

        /// <summary>
        /// The last lines of the chat on a panel of the screen, above the footer.
        /// </summary>
        public class chc
        {
            public delegate void chd(ref Dimension bounds);

            private const int Rows = 4;
            private const float RowHeight = 20f;
            private readonly ChatView view;
            private readonly TextBox[] rows = new TextBox[Rows];
            private readonly float scale;
            private readonly float alpha;
            private readonly chd getBounds;
            private bool visible;

            public chc(ChatView view, Panel panel, bool visible, float scale, float alpha, bool unused, chd getBounds, string style)
            {
                this.view = view;
                this.visible = visible;
                this.scale = scale;
                this.alpha = alpha;
                this.getBounds = getBounds;
                for (int i = 0; i < Rows && panel != null; i++)
                {
                    rows[i] = panel.Controls().CreateTextBox(nameof(chc) + i, TextBox.Slot.Slot1, style, string.Empty, 0f, 0f, 0f, RowHeight * scale);
                }
                Refresh();
            }

            public void SetVisible(bool show)
            {
                visible = show;
                Refresh();
            }
            public void A(bool show) => SetVisible(show);

            /// <summary>
            /// Shows the last lines, the newest just above the footer.
            /// </summary>
            public void Refresh()
            {
                Dimension area = default(Dimension);
                getBounds?.Invoke(ref area);
                int first = Math.Max(0, view.Lines.Count - Rows);
                for (int i = 0; i < Rows; i++)
                {
                    TextBox row = rows[i];
                    if (row == null)
                    {
                        continue;
                    }
                    int line = first + i;
                    if (!visible || !view.InLists || line >= view.Lines.Count)
                    {
                        row.Hide();
                        continue;
                    }
                    row.SetText(view.Lines[line].Text);
                    row.SetTextColour(view.Lines[line].Colour);
                    row.SetAlpha(alpha);
                    row.SetBounds(new Dimension(area.X, area.Y - (Rows - i) * RowHeight * scale, area.W, RowHeight * scale));
                    row.Show();
                }
            }
            public void a() => Refresh();
        }

        public delegate bool ciq(bool remote, chh type, chi input);
        public delegate string cir(byte code);
        public delegate void cht(Board board);
        public delegate void chu(Board board);
        public delegate void chv(Board board);
        public delegate void chw(Board board);
        public delegate void chx(Board board, sbyte seat, HoverInfo list);
        public delegate string chy(Board board, sbyte seat, HoverInfo list, int row, int column);
        public delegate byte[] chz(Board board);
        public delegate bool cia(Board board);
        public delegate void cib(Board board);
        public delegate bool cic(Board board, out string name, out ushort id);
        public delegate void cid(Board board, bool mine);
        public delegate bool cie(Board board, bool fill);
        public delegate void cif(Board board, sbyte seat);
        public delegate bool cig(Board board, sbyte seat, cju reason, bool expectOwn, bool confirm, bool probe);
        public delegate void cih(Board board, cju reason, string message);
        public delegate void cii(Board board, sbyte seat, string text);
        public delegate void cij(Board board);
        public delegate void cik(Board board, bool force);
        public delegate byte[] cil(Board board, bool build, byte[] data);
        public delegate void ckf(bool left);

        [ProtoContract]
        internal class Hello
        {
            [ProtoMember(1)] public string Name;
            [ProtoMember(2)] public ushort UserId;
            [ProtoMember(3)] public ushort Code1;
            [ProtoMember(4)] public ushort Code2;
        }

        [ProtoContract]
        internal class Welcome
        {
            [ProtoMember(1)] public sbyte Seat;
            [ProtoMember(2)] public sbyte HostSeat;
            [ProtoMember(3)] public sbyte SeatCount;
            [ProtoMember(4)] public byte GameType;
            [ProtoMember(5)] public byte[] Options;
        }

        [ProtoContract]
        internal class SeatEntry
        {
            [ProtoMember(1)] public sbyte Seat;
            [ProtoMember(2)] public string Name;
            [ProtoMember(3)] public ushort UserId;
            [ProtoMember(4)] public ushort Code1;
            [ProtoMember(5)] public ushort Code2;
            [ProtoMember(6)] public bool Present;
            [ProtoMember(7)] public bool Ready;
            [ProtoMember(8)] public bool Computer;
            [ProtoMember(9)] public byte[] Meta;
        }

        [ProtoContract]
        internal class SeatList
        {
            [ProtoMember(1)] public List<SeatEntry> Seats = new List<SeatEntry>();
            [ProtoMember(2)] public bool Started;
        }

        [ProtoContract]
        internal class ChatLine
        {
            [ProtoMember(1)] public string Text;
            [ProtoMember(2)] public bool Notice;
        }

        private class Seat
        {
            public Serializer2.PlayerId Id;
            public ciy Info;
            public cjn State = new cjn();
            public bool Present;
            public Link Link;
            public Presenter Avatar;
        }

        /// <summary>
        /// One TCP connection: frames are read on its own thread and handed to onFrame; a closed
        /// connection is handed over once as a frame of code 0.
        /// </summary>
        public class Link
        {
            public delegate void FrameHandler(Link link, sbyte seat, byte code, byte[] body);

            private readonly TcpClient client;
            private readonly NetworkStream stream;
            private readonly object writeLock = new object();
            private int closed;
            public sbyte Seat = -1;

            public Link(TcpClient client, FrameHandler onFrame)
            {
                this.client = client;
                client.NoDelay = true;
                stream = client.GetStream();
                Thread reader = new Thread(() =>
                {
                    try
                    {
                        while (ReadFrame(stream, out sbyte seat, out byte code, out byte[] body))
                        {
                            onFrame(this, seat, code, body);
                        }
                    }
                    catch (Exception)
                    {
                        // The connection was closed or broke: reported below.
                    }
                    Close();
                    onFrame(this, Seat, 0, null);
                });
                reader.IsBackground = true;
                reader.Start();
            }

            public IPEndPoint Remote => client.Client?.RemoteEndPoint as IPEndPoint;

            public bool Send(sbyte seat, byte code, byte[] body)
            {
                try
                {
                    lock (writeLock)
                    {
                        WriteFrame(stream, seat, code, body);
                    }
                    return true;
                }
                catch (Exception)
                {
                    Close();
                    return false;
                }
            }

            public bool IsClosed => closed != 0;

            public void Close()
            {
                if (Interlocked.Exchange(ref closed, 1) == 0)
                {
                    client.Close();
                }
            }
        }

        private struct Incoming
        {
            public Link From;
            public sbyte Seat;
            public byte Code;
            public byte[] Body;
        }

        #endregion

        /// <summary>
        /// Button widths and gaps by screen layout (DeviceProfile.Layout 0 to 4).
        /// </summary>
        public static readonly float[] Hy = new float[] { 48f, 56f, 56f, 64f, 64f };
        public static readonly float[] HZ = new float[] { 6f, 8f, 8f, 10f, 10f };

        /// <summary>
        /// The setting that points every address at one machine: when set (HEARTS_NET_ADDRESS in
        /// the environment, or by a test), every connection goes to this address instead.
        /// </summary>
        public static string AddressOverride = Environment.GetEnvironmentVariable("HEARTS_NET_ADDRESS");

        public const int MaxSeats = 4;

        private readonly IdleTracker.OptionsCallback options;
        private readonly ConcurrentQueue<Incoming> inbox = new ConcurrentQueue<Incoming>();
        private readonly List<Link> links = new List<Link>();
        private readonly Seat[] seats = new Seat[MaxSeats];
        private readonly ChatView chat = new ChatView();
        private readonly BoundControls controls = new BoundControls();
        private TcpListener listener;
        private Link hostLink;
        private bool isHost;
        private bool started;
        private bool controlsBound;
        private bool metaSent;
        private sbyte localSeat = -1;
        private sbyte hostSeat = -1;
        private sbyte seatCount = MaxSeats;
        private Serializer2.GameType gameType;
        private chr tableOptions;
        private Serializer2.X lastLeave;
        private HoverInfo listView;
        private chc responses;

        private ciq onCommand;
        private cir codeName;
        private cht onMatchSetup;
        private chu onInitControls;
        private chv onRefresh;
        private chw onClearList;
        private chx onConfigureList;
        private chy onCellText;
        private chz onBuildMeta;
        private cia onPrepareMatch;
        private cib onExit;
        private cic onFindLowest;
        private cid onShowResults;
        private cie onFillSeat;
        private cif onJoined;
        private cig onSeatRequest;
        private cih onDisconnect;
        private cii onChat;
        private cik onVisibility;
        private cil onState;

        public Board(IdleTracker.OptionsCallback options)
        {
            this.options = options;
        }

        #region Frames and addresses

        internal static void WriteFrame(Stream stream, sbyte seat, byte code, byte[] body)
        {
            int length = 2 + (body?.Length ?? 0);
            byte[] frame = new byte[4 + length];
            BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 4), length);
            frame[4] = (byte)seat;
            frame[5] = code;
            body?.CopyTo(frame, 6);
            stream.Write(frame, 0, frame.Length);
        }

        internal static bool ReadFrame(Stream stream, out sbyte seat, out byte code, out byte[] body)
        {
            seat = -1;
            code = 0;
            body = null;
            byte[] head = new byte[4];
            if (!ReadExactly(stream, head))
            {
                return false;
            }
            int length = BitConverter.ToInt32(head, 0);
            if (length < 2)
            {
                return false;
            }
            byte[] frame = new byte[length];
            if (!ReadExactly(stream, frame))
            {
                return false;
            }
            seat = (sbyte)frame[0];
            code = frame[1];
            body = new byte[length - 2];
            Array.Copy(frame, 2, body, 0, body.Length);
            return true;
        }

        private static bool ReadExactly(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>
        /// The address to connect to: the override setting when set, else the address given, else
        /// this machine.
        /// </summary>
        public static IPAddress Resolve(string address)
        {
            string name = string.IsNullOrEmpty(AddressOverride) ? address : AddressOverride;
            if (string.IsNullOrEmpty(name))
            {
                return IPAddress.Loopback;
            }
            if (IPAddress.TryParse(name, out IPAddress parsed))
            {
                return parsed;
            }
            foreach (IPAddress found in Dns.GetHostAddresses(name))
            {
                if (found.AddressFamily == AddressFamily.InterNetwork)
                {
                    return found;
                }
            }
            return IPAddress.Loopback;
        }

        private void Enqueue(Link link, sbyte seat, byte code, byte[] body)
        {
            inbox.Enqueue(new Incoming { From = link, Seat = seat, Code = code, Body = body });
        }

        #endregion

        #region Hosting and joining

        /// <summary>
        /// Opens the match on this copy: it listens on the port, takes seat 0 and keeps the seats.
        /// </summary>
        public bool Host(ushort port, sbyte count, Serializer2.GameType type, string name, ushort userId, Serializer2.Notice codes)
        {
            m();
            try
            {
                listener = new TcpListener(Resolve(null), port);
                listener.Start();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, null);
                listener = null;
                return false;
            }
            TcpListener listening = listener;
            Thread accept = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listening.AcceptTcpClient();
                        // Made and listed under the lock: a Hello handled at once still finds its link for the seat list.
                        lock (links)
                        {
                            links.Add(new Link(client, Enqueue));
                        }
                    }
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            });
            accept.IsBackground = true;
            accept.Start();
            isHost = true;
            seatCount = Math.Min(count, (sbyte)MaxSeats);
            gameType = type;
            hostSeat = 0;
            localSeat = 0;
            seats[0] = NewSeat(name, userId, codes?.Bdx ?? 0, codes?.BdY ?? 0);
            seats[0].State.BGd = onBuildMeta?.Invoke(this);
            onMatchSetup?.Invoke(this);
            return true;
        }

        /// <summary>
        /// Joins the match of the copy listening at address and port; the seat comes with the
        /// host's welcome (D() stays -1 until then).
        /// </summary>
        public bool Join(string address, ushort port, string name, ushort userId, Serializer2.Notice codes)
        {
            m();
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(Resolve(address), port);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, null);
                client.Dispose();
                return false;
            }
            isHost = false;
            hostLink = new Link(client, Enqueue);
            return hostLink.Send(-1, (byte)cis.Hello, Serializer2.ToBytes(new Hello { Name = name, UserId = userId, Code1 = codes?.Bdx ?? 0, Code2 = codes?.BdY ?? 0 }));
        }

        public bool IsConnected() => isHost ? listener != null : hostLink != null && !hostLink.IsClosed;

        /// <summary>
        /// The port the hosted match listens on (0 when not hosting).
        /// </summary>
        public ushort GetPort() => (ushort)((listener?.LocalEndpoint as IPEndPoint)?.Port ?? 0);

        private static Seat NewSeat(string name, ushort userId, ushort code1, ushort code2)
        {
            return new Seat
            {
                Id = new Serializer2.PlayerId { UserId = userId, Name = name },
                Info = new ciy { BfS = name, BfV = new Serializer2.Notice { Bdx = code1, BdY = code2 } },
                Present = true,
                State = new cjn { Ready = true }
            };
        }

        /// <summary>
        /// Ends the match on this copy: connections closed, seats emptied.
        /// </summary>
        public void Close()
        {
            bool wasOpen = listener != null || hostLink != null;
            listener?.Stop();
            listener = null;
            hostLink?.Close();
            hostLink = null;
            lock (links)
            {
                foreach (Link link in links)
                {
                    link.Close();
                }
                links.Clear();
            }
            while (inbox.TryDequeue(out _))
            {
            }
            Array.Clear(seats, 0, seats.Length);
            isHost = false;
            started = false;
            localSeat = -1;
            hostSeat = -1;
            if (wasOpen)
            {
                controlsBound = false;
                onClearList?.Invoke(this);
            }
        }
        public void m() => Close();

        #endregion

        #region Seats

        public bool IsHost() => isHost;
        public bool b() => IsHost();

        public sbyte GetSeatCount() => seatCount;
        public sbyte c() => GetSeatCount();

        public sbyte GetHostSeat() => hostSeat;
        public sbyte C() => GetHostSeat();

        public sbyte GetLocalSeat() => localSeat;
        public sbyte D() => GetLocalSeat();

        public Serializer2.GameType GetGameType() => gameType;
        public Serializer2.GameType E() => GetGameType();

        /// <summary>
        /// The match has started: seats are fixed and leaving costs the game.
        /// </summary>
        public bool IsStarted() => started;
        public bool H() => IsStarted();
        public bool t() => IsStarted();

        /// <summary>
        /// A rated match (it needs the player signed in).
        /// </summary>
        public bool IsRated() => gameType == Serializer2.GameType.Competitive;
        public bool f() => IsRated();

        /// <summary>
        /// The host may start: not started yet and every player seated is ready.
        /// </summary>
        public bool CanStart()
        {
            if (!isHost || started)
            {
                return false;
            }
            for (int s = 0; s < seatCount; s++)
            {
                if (seats[s] != null && seats[s].Present && !seats[s].State.Ready)
                {
                    return false;
                }
            }
            return true;
        }
        public bool g() => CanStart();

        public IdleTracker.Options GetOptions() => options?.Invoke();
        public IdleTracker.Options M() => GetOptions();

        public ChatView GetChat() => chat;
        public ChatView i() => GetChat();

        public BoundControls GetControls() => controls;
        public BoundControls J() => GetControls();

        private Seat GetSeat(sbyte seat) => seat >= 0 && seat < seatCount ? seats[seat] : null;

        public Serializer2.PlayerId GetPlayerId(sbyte seat) => GetSeat(seat)?.Id;
        public Serializer2.PlayerId A(sbyte seat) => GetPlayerId(seat);

        public ciy GetPlayer(sbyte seat, bool warn = false)
        {
            ciy info = GetSeat(seat)?.Info;
            if (info == null && warn)
            {
                Logger.Warn(null);
            }
            return info;
        }
        public ciy a(sbyte seat, bool warn = false) => GetPlayer(seat, warn);

        public cjn GetSeatState(sbyte seat, bool warn = false)
        {
            cjn state = GetSeat(seat)?.State;
            if (state == null && warn)
            {
                Logger.Warn(null);
            }
            return state;
        }
        public cjn D(sbyte seat) => GetSeatState(seat, false);
        public cjn c(sbyte seat, bool warn) => GetSeatState(seat, warn);

        /// <summary>
        /// A player was seated there (still present, or taken over by the computer).
        /// </summary>
        public bool HasPlayer(sbyte seat) => GetSeat(seat)?.Info != null;
        public bool b(sbyte seat) => HasPlayer(seat);

        /// <summary>
        /// The computer plays the seat.
        /// </summary>
        public bool IsComputer(sbyte seat) => GetSeat(seat)?.State.Computer ?? false;
        public bool H(sbyte seat) => IsComputer(seat);

        /// <summary>
        /// The seat is ready: a player seated is (until SetReady says otherwise), the computer's
        /// seats are, and so is an open seat of the host's (the computer takes it at the start).
        /// </summary>
        public bool IsReady(sbyte seat, bool warn)
        {
            Seat found = GetSeat(seat);
            if (found == null && warn)
            {
                Logger.Warn(null);
            }
            return found != null ? found.State.Ready || found.State.Computer : isHost && seat >= 0 && seat < seatCount;
        }
        public bool b(sbyte seat, bool warn) => IsReady(seat, warn);

        /// <summary>
        /// The seat of a player by user id and name; -1 if none.
        /// </summary>
        public sbyte FindSeat(ushort userId, string name, bool warn)
        {
            for (sbyte s = 0; s < seatCount; s++)
            {
                if (seats[s]?.Id != null && seats[s].Id.UserId == userId && seats[s].Id.Name == name)
                {
                    return s;
                }
            }
            if (warn)
            {
                Logger.Warn(null);
            }
            return -1;
        }
        public sbyte A(ushort userId, string name, bool warn) => FindSeat(userId, name, warn);

        public Presenter GetAvatar(sbyte seat) => GetSeat(seat)?.Avatar;
        public Presenter B(sbyte seat) => GetAvatar(seat);

        /// <summary>
        /// The avatar shown for a seat (set by whoever builds the avatars of the players).
        /// </summary>
        public void SetAvatar(sbyte seat, Presenter avatar)
        {
            if (GetSeat(seat) != null)
            {
                seats[seat].Avatar = avatar;
            }
        }

        public void SetTableOptions(in chr settings) => tableOptions = settings;
        public void A(in chr settings) => SetTableOptions(settings);
        public chr GetTableOptions() => tableOptions;

        /// <summary>
        /// The reason this copy left the match, as reported to the online service.
        /// </summary>
        public void ReportLeave(Serializer2.X reason) => lastLeave = reason;
        public void A(Serializer2.X reason) => ReportLeave(reason);
        public Serializer2.X GetLastLeave() => lastLeave;

        private SeatList BuildSeatList()
        {
            SeatList list = new SeatList { Started = started };
            for (sbyte s = 0; s < seatCount; s++)
            {
                Seat seat = seats[s];
                if (seat != null)
                {
                    list.Seats.Add(new SeatEntry { Seat = s, Name = seat.Info?.BfS, UserId = seat.Id?.UserId ?? 0, Code1 = seat.Info?.BfV?.Bdx ?? 0, Code2 = seat.Info?.BfV?.BdY ?? 0, Present = seat.Present, Ready = seat.State.Ready, Computer = seat.State.Computer, Meta = seat.State.BGd });
                }
            }
            return list;
        }

        /// <summary>
        /// The host tells every player the seats, then the match settings (the screen's start shows
        /// once they are made: GameScreen.RefreshControls).
        /// </summary>
        private void SendSeats()
        {
            Broadcast(hostSeat, (byte)cis.Seats, Serializer2.ToBytes(BuildSeatList()), null);
            SendState();
            SeatsChanged();
        }

        private void ApplySeats(SeatList list)
        {
            Presenter[] avatars = new Presenter[MaxSeats];
            for (int s = 0; s < MaxSeats; s++)
            {
                avatars[s] = seats[s]?.Avatar;
                seats[s] = null;
            }
            foreach (SeatEntry entry in list.Seats)
            {
                if (entry.Seat < 0 || entry.Seat >= seatCount)
                {
                    continue;
                }
                Seat seat = NewSeat(entry.Name, entry.UserId, entry.Code1, entry.Code2);
                seat.Present = entry.Present;
                seat.State = new cjn { BGd = entry.Meta, Ready = entry.Ready, Computer = entry.Computer };
                seat.Avatar = avatars[entry.Seat];
                seats[entry.Seat] = seat;
            }
            started = list.Started;
            SeatsChanged();
        }

        private void SeatsChanged()
        {
            RefreshList();
            onRefresh?.Invoke(this);
        }

        /// <summary>
        /// The host: a player left (or the connection broke). Before the start the seat opens
        /// again; in the match the computer takes it over.
        /// </summary>
        private void SeatLeft(sbyte seat, cju reason)
        {
            Seat left = GetSeat(seat);
            if (left == null || !left.Present || seat == localSeat)
            {
                return;
            }
            left.Present = false;
            if (left.Link != null)
            {
                left.Link.Seat = -1;
                left.Link.Close();
                left.Link = null;
            }
            if (started)
            {
                left.State.Computer = true;
                left.State.Ready = true;
            }
            else
            {
                seats[seat] = null;
            }
            if (started)
            {
                onSeatRequest?.Invoke(this, seat, reason, seat == hostSeat, true, false);
                onFillSeat?.Invoke(this, true);
            }
            SendSeats();
        }

        #endregion

        #region Sending

        private void Broadcast(sbyte from, byte code, byte[] body, Link except)
        {
            lock (links)
            {
                foreach (Link link in links)
                {
                    if (link != except && link.Seat >= 0)
                    {
                        link.Send(from, code, body);
                    }
                }
            }
        }

        /// <summary>
        /// A message of the local seat to the host (on the host it is handed over here).
        /// </summary>
        public bool SendToHost(Serializer2.Destination packet)
        {
            if (packet == null || localSeat < 0)
            {
                return false;
            }
            if (isHost)
            {
                return Command(true, localSeat, packet.MessageType, packet.Payload);
            }
            return hostLink != null && hostLink.Send(localSeat, packet.MessageType, packet.Payload);
        }
        public bool A(Serializer2.Destination packet) => SendToHost(packet);

        /// <summary>
        /// The host's message to the player of a seat (the local seat's is handed over here).
        /// </summary>
        public bool SendToSeat(sbyte seat, Serializer2.Destination packet)
        {
            if (!isHost || packet == null)
            {
                return false;
            }
            if (seat == localSeat)
            {
                return Command(false, hostSeat, packet.MessageType, packet.Payload);
            }
            Link link = GetSeat(seat)?.Link;
            return link != null && link.Send(hostSeat, packet.MessageType, packet.Payload);
        }
        public bool A(sbyte seat, Serializer2.Destination packet) => SendToSeat(seat, packet);

        /// <summary>
        /// A line of the chat from a seat (-1: the local one) to everybody.
        /// </summary>
        public bool SendChat(bool notice, sbyte from, sbyte to, string text)
        {
            if (string.IsNullOrEmpty(text) || localSeat < 0)
            {
                return false;
            }
            sbyte seat = from < 0 ? localSeat : from;
            byte[] body = Serializer2.ToBytes(new ChatLine { Text = text, Notice = notice });
            if (isHost)
            {
                Broadcast(seat, (byte)cis.Chat, body, null);
            }
            else if (hostLink == null || !hostLink.Send(seat, (byte)cis.Chat, body))
            {
                return false;
            }
            ShowChat(seat, text, notice);
            return true;
        }
        public bool A(bool notice, sbyte from, sbyte to, string text) => SendChat(notice, from, to, text);

        /// <summary>
        /// Sends the line typed in the chat box.
        /// </summary>
        public void SendTypedLine()
        {
            string text = controls.Bem?.GetText();
            if (SendChat(false, -1, -1, text))
            {
                controls.Bem.SetText(string.Empty);
            }
        }
        public void V() => SendTypedLine();

        private void ShowChat(sbyte seat, string text, bool notice)
        {
            string name = GetSeat(seat)?.Info?.BfS;
            chat.Add(seat, notice || name == null ? text : name + ": " + text, notice ? ckc.Notice : ckc.Chat, null);
            responses?.Refresh();
            onChat?.Invoke(this, seat, text);
        }

        /// <summary>
        /// A line of this copy's own in the chat (not sent).
        /// </summary>
        public void AddNotice(string text, ColourRGB? colour, ckc kind)
        {
            chat.Add(localSeat, text, kind, colour);
            responses?.Refresh();
        }
        public void A(string text, ColourRGB? colour, ckc kind) => AddNotice(text, colour, kind);

        /// <summary>
        /// The local player is ready (or not); with send the others are told.
        /// </summary>
        public void SetReady(bool ready, bool send, cij done)
        {
            Seat seat = GetSeat(localSeat);
            if (seat != null)
            {
                seat.State.Ready = ready;
                if (send && isHost)
                {
                    SendSeats();
                }
                else if (send)
                {
                    hostLink?.Send(localSeat, (byte)cis.Ready, new byte[] { ready ? (byte)1 : (byte)0 });
                }
            }
            done?.Invoke(this);
        }
        public void A(bool ready, bool send, cij done) => SetReady(ready, send, done);

        /// <summary>
        /// The host sends the match settings (the screen's state handler builds them).
        /// </summary>
        public void SendState()
        {
            byte[] state = isHost ? onState?.Invoke(this, true, null) : null;
            if (state != null)
            {
                Broadcast(hostSeat, (byte)cis.State, state, null);
            }
        }
        public void U() => SendState();

        /// <summary>
        /// The host starts the match: open seats go to the computer, the settings and seats are
        /// sent, every copy prepares its match.
        /// </summary>
        public bool StartMatch()
        {
            if (!CanStart())
            {
                return false;
            }
            for (sbyte s = 0; s < seatCount; s++)
            {
                if (seats[s] == null)
                {
                    seats[s] = new Seat { State = new cjn { Computer = true, Ready = true } };
                }
            }
            started = true;
            SendSeats();
            Broadcast(hostSeat, (byte)cis.Start, null, null);
            return onPrepareMatch?.Invoke(this) ?? true;
        }
        public void W() => StartMatch();

        /// <summary>
        /// Leaves the match: the others are told (notify), connections close, the screen's exit
        /// handler runs.
        /// </summary>
        public void Leave(cju reason, bool notify, cij done)
        {
            if (notify)
            {
                byte[] body = new byte[] { (byte)reason };
                if (isHost)
                {
                    Broadcast(hostSeat, (byte)cis.Leave, body, null);
                }
                else
                {
                    hostLink?.Send(localSeat, (byte)cis.Leave, body);
                }
            }
            Close();
            done?.Invoke(this);
            onExit?.Invoke(this);
        }
        public void A(cju reason, bool notify, cij done) => Leave(reason, notify, done);

        /// <summary>
        /// Asks the player whether to leave the match (the table's retry in an online match).
        /// </summary>
        public void AskLeave(PageRequest page, ckf done)
        {
            page?.Ask(null, StringTable.bVQ(), result =>
            {
                bool leave = result == PageRequest.PopupResult.Confirmed;
                if (leave)
                {
                    Leave(cju.Quit, true, null);
                }
                done?.Invoke(leave);
            });
        }
        public void A(PageRequest page, ckf done) => AskLeave(page, done);

        #endregion

        #region Receiving

        /// <summary>
        /// Handles what arrived since the last call (once a frame).
        /// </summary>
        public void Update()
        {
            while (inbox.TryDequeue(out Incoming message))
            {
                Receive(message.From, message.Seat, message.Code, message.Body);
            }
        }
        public void p() => Update();

        private void Receive(Link from, sbyte seat, byte code, byte[] body)
        {
            if (isHost)
            {
                if (code == 0)
                {
                    lock (links)
                    {
                        links.Remove(from);
                    }
                    if (from.Seat >= 0 && GetSeat(from.Seat)?.Link == from)
                    {
                        SeatLeft(from.Seat, cju.Lost);
                    }
                    return;
                }
                if (from.Seat < 0)
                {
                    if (code == (byte)cis.Hello)
                    {
                        SeatPlayer(from, Serializer2.Deserialize<Hello>(body));
                    }
                    return;
                }
                if (GetSeat(from.Seat)?.Link != from)
                {
                    return;
                }
                seat = from.Seat;
            }
            else if (from != hostLink)
            {
                return;
            }
            switch (code)
            {
                case 0:
                    Close();
                    onDisconnect?.Invoke(this, cju.Lost, null);
                    return;
                case (byte)cis.Welcome:
                    Welcome welcome = Serializer2.Deserialize<Welcome>(body);
                    if (welcome != null)
                    {
                        localSeat = welcome.Seat;
                        hostSeat = welcome.HostSeat;
                        seatCount = Math.Min(welcome.SeatCount, (sbyte)MaxSeats);
                        gameType = (Serializer2.GameType)welcome.GameType;
                        byte[] o = welcome.Options ?? new byte[5];
                        tableOptions = new chr { BFC = (sbyte)o[0], BFc = (sbyte)o[1], BFd = (sbyte)o[2], BFE = (sbyte)o[3], BFe = (sbyte)o[4] };
                        metaSent = false;
                        onMatchSetup?.Invoke(this);
                    }
                    return;
                case (byte)cis.Refused:
                    Close();
                    onDisconnect?.Invoke(this, cju.Refused, null);
                    return;
                case (byte)cis.Seats:
                    SeatList list = Serializer2.Deserialize<SeatList>(body);
                    if (list != null && !isHost)
                    {
                        ApplySeats(list);
                        // The player's meta data goes to the host once the seats are known.
                        byte[] meta = metaSent ? null : onBuildMeta?.Invoke(this);
                        metaSent |= meta != null && hostLink != null && hostLink.Send(localSeat, (byte)cis.Meta, meta);
                    }
                    return;
                case (byte)cis.Chat:
                    ChatLine line = Serializer2.Deserialize<ChatLine>(body);
                    if (line != null)
                    {
                        if (isHost)
                        {
                            Broadcast(seat, code, body, from);
                        }
                        ShowChat(seat, line.Text, line.Notice);
                    }
                    return;
                case (byte)cis.Start:
                    if (!isHost)
                    {
                        started = true;
                        onPrepareMatch?.Invoke(this);
                    }
                    return;
            }
            Command(isHost, seat, code, body);
        }

        /// <summary>
        /// The host seats a player who said hello: the first open seat, none once the match runs.
        /// </summary>
        private void SeatPlayer(Link link, Hello hello)
        {
            sbyte free = -1;
            for (sbyte s = 0; s < seatCount && free < 0 && !started; s++)
            {
                if (seats[s] == null)
                {
                    free = s;
                }
            }
            if (hello == null || free < 0)
            {
                link.Send(hostSeat, (byte)cis.Refused, null);
                link.Close();
                return;
            }
            seats[free] = NewSeat(hello.Name, hello.UserId, hello.Code1, hello.Code2);
            seats[free].Link = link;
            link.Seat = free;
            chr o = tableOptions;
            link.Send(hostSeat, (byte)cis.Welcome, Serializer2.ToBytes(new Welcome { Seat = free, HostSeat = hostSeat, SeatCount = seatCount, GameType = (byte)gameType, Options = new byte[] { (byte)o.BFC, (byte)o.BFc, (byte)o.BFd, (byte)o.BFE, (byte)o.BFe } }));
            onJoined?.Invoke(this, free);
            SendSeats();
        }

        /// <summary>
        /// A message for the game (or one the game may look at first): to the command handler
        /// when one is registered, else handled here. remote: it came from a player's seat to the
        /// host.
        /// </summary>
        private bool Command(bool remote, sbyte seat, byte code, byte[] body)
        {
            bool done;
            if (onCommand != null)
            {
                done = onCommand(remote, chh.Command, new chi { Bea = seat, BeB = code, Beb = body });
            }
            else if (code == (byte)cis.Meta)
            {
                done = SetMeta(seat, body);
            }
            else if (code == (byte)cis.State)
            {
                done = ApplyState(body);
            }
            else if (code == (byte)cis.Settings)
            {
                done = ApplySettings(body);
            }
            else
            {
                done = code >= 100 && code <= 199 && HandleControl(remote, seat, (cis)code, body);
            }
            if (!done)
            {
                Logger.Warn(codeName?.Invoke(code) ?? code.ToString());
            }
            return done;
        }

        /// <summary>
        /// The meta data of a seat's player (the host keeps it in the seats).
        /// </summary>
        public bool SetMeta(sbyte seat, byte[] body)
        {
            Seat found = GetSeat(seat);
            if (found == null)
            {
                return false;
            }
            found.State.BGd = body;
            if (isHost)
            {
                SendSeats();
            }
            return true;
        }
        public bool A(sbyte seat, byte[] body) => SetMeta(seat, body);

        /// <summary>
        /// The host's match settings arrived.
        /// </summary>
        public bool ApplyState(byte[] body)
        {
            if (isHost || onState == null)
            {
                return false;
            }
            onState(this, false, body);
            onRefresh?.Invoke(this);
            return true;
        }
        public bool a(byte[] body) => ApplyState(body);

        /// <summary>
        /// A player's settings (P): the host passes them on to the others.
        /// </summary>
        public bool ApplySettings(byte[] body)
        {
            P settings = P.A(body);
            if (settings == null)
            {
                return false;
            }
            if (isHost)
            {
                Broadcast(settings.BGv, (byte)cis.Settings, body, GetSeat(settings.BGv)?.Link);
            }
            return true;
        }
        public bool b(byte[] body) => ApplySettings(body);

        /// <summary>
        /// The board's own messages that pass the command handler: ready and leave.
        /// </summary>
        public bool HandleControl(bool remote, sbyte seat, cis code, byte[] body)
        {
            switch (code)
            {
                case cis.Ready:
                    Seat found = GetSeat(seat);
                    if (!isHost || found == null || body == null || body.Length == 0)
                    {
                        return false;
                    }
                    found.State.Ready = body[0] != 0;
                    SendSeats();
                    return true;
                case cis.Leave:
                    cju reason = body != null && body.Length > 0 ? (cju)body[0] : cju.Quit;
                    if (isHost)
                    {
                        SeatLeft(seat, reason);
                    }
                    else
                    {
                        Close();
                        onDisconnect?.Invoke(this, cju.Closed, null);
                    }
                    return true;
            }
            return false;
        }
        public bool A(bool remote, sbyte seat, cis code, byte[] body) => HandleControl(remote, seat, code, body);

        #endregion

        #region Handlers and the screen

        /// <summary>
        /// The game's command handler and the names of the codes (null, null: none).
        /// </summary>
        public void SetCommandHandler(ciq handler, cir names)
        {
            onCommand = handler;
            codeName = names;
        }
        public void A(ciq handler, cir names) => SetCommandHandler(handler, names);

        public void SetHandlers(cht matchSetup, chu initControls, chv refresh, chw clearList, chx configureList, chy cellText, chz buildMeta, cia prepareMatch, cib exit, cic findLowest, cid showResults, cie fillSeat, cif joined, cig seatRequest, cih disconnect, cii chatLine)
        {
            onMatchSetup = matchSetup;
            onInitControls = initControls;
            onRefresh = refresh;
            onClearList = clearList;
            onConfigureList = configureList;
            onCellText = cellText;
            onBuildMeta = buildMeta;
            onPrepareMatch = prepareMatch;
            onExit = exit;
            onFindLowest = findLowest;
            onShowResults = showResults;
            onFillSeat = fillSeat;
            onJoined = joined;
            onSeatRequest = seatRequest;
            onDisconnect = disconnect;
            onChat = chatLine;
        }
        public void A(cht a, chu b, chv c, chw d, chx e, chy f, chz g, cia h, cib i, cic j, cid k, cie l, cif m, cig n, cih o, cii p) => SetHandlers(a, b, c, d, e, f, g, h, i, j, k, l, m, n, o, p);

        /// <summary>
        /// The screen's state handler (match settings) and how it shows the chat; slot is the
        /// handler's number (the setup screen registers number 1, the only one).
        /// </summary>
        public void SetStateHandlers(sbyte slot, cik visibility, cil state)
        {
            onVisibility = visibility;
            onState = state;
        }
        public void A(sbyte slot, cik visibility, cil state) => SetStateHandlers(slot, visibility, state);

        public void SetPlayerList(HoverInfo list)
        {
            listView = list;
            RefreshList();
        }
        public void A(HoverInfo list) => SetPlayerList(list);

        public void SetResponses(chc overlay)
        {
            responses = overlay;
            onVisibility?.Invoke(this, true);
            responses?.Refresh();
        }
        public void A(chc overlay) => SetResponses(overlay);

        /// <summary>
        /// The screen was (re)built: the controls are bound once, the seats shown.
        /// </summary>
        public void Refresh()
        {
            if (!controlsBound && (isHost || hostLink != null))
            {
                controlsBound = true;
                onInitControls?.Invoke(this);
            }
            onVisibility?.Invoke(this, false);
            RefreshList();
            onRefresh?.Invoke(this);
        }
        public void O() => Refresh();

        /// <summary>
        /// The player list: a header row, then a row a seat (its number, its player).
        /// </summary>
        private void RefreshList()
        {
            HoverInfo list = listView;
            if (list == null)
            {
                return;
            }
            const int Columns = 7;
            list.ClearRows();
            list.SetColumnCount(Columns);
            onConfigureList?.Invoke(this, localSeat, list);
            for (int row = -1; row < seatCount; row++)
            {
                string[] cells = new string[Columns];
                for (int column = 0; column < Columns; column++)
                {
                    cells[column] = column == 0 && row >= 0 ? GetSeat((sbyte)row)?.Info?.BfS ?? string.Empty : onCellText?.Invoke(this, localSeat, list, row, column) ?? string.Empty;
                }
                list.AddRow(cells, false);
            }
        }

        /// <summary>
        /// Page notifications: the chat lines are brought up to date before the page is drawn.
        /// </summary>
        public void OnPageEvent(InputEvent e)
        {
            if (e == InputEvent.BeforeDraw)
            {
                responses?.Refresh();
            }
        }
        public void A(InputEvent e) => OnPageEvent(e);

        /// <summary>
        /// The chat line opens (or, unless keepOpen, closes again) from its button.
        /// </summary>
        public void ToggleChatLine(TextBox button, bool keepOpen)
        {
            TextBox line = controls.Bem;
            if (line == null)
            {
                return;
            }
            if (line.IsShown() && !keepOpen)
            {
                line.Hide();
                return;
            }
            line.Show();
            line.Focus();
        }
        public void A(TextBox button, bool keepOpen) => ToggleChatLine(button, keepOpen);

        /// <summary>
        /// The player list shows or hides from its button.
        /// </summary>
        public void TogglePlayerList(TextBox button)
        {
            if (listView == null)
            {
                return;
            }
            if (listView.IsShown())
            {
                listView.Hide();
            }
            else
            {
                listView.Show();
            }
        }
        public void b(TextBox button) => TogglePlayerList(button);

        /// <summary>
        /// The chat line sits where the given control is.
        /// </summary>
        public void PlaceChatLine(TextBox anchor)
        {
            if (anchor != null && controls.Bem != null)
            {
                controls.Bem.SetBounds(anchor.GetBounds());
            }
        }
        public void C(TextBox anchor) => PlaceChatLine(anchor);

        /// <summary>
        /// While the menu bar is open the chat lines are hidden.
        /// </summary>
        public void OnBarOpened(TextBox bar) => responses?.SetVisible(false);
        public void a(TextBox bar) => OnBarOpened(bar);
        public void OnBarClosed(TextBox bar) => responses?.SetVisible(true);
        public void B(TextBox bar) => OnBarClosed(bar);

        #endregion
    }

    /// <summary>
    /// A player's settings sent during the match (code 160): the seat, the level and the shuffle.
    /// </summary>
    [ProtoContract]
    public class P
    {
        [ProtoMember(1)] public sbyte BGv;
        [ProtoMember(2)] public sbyte BGw;
        [ProtoMember(3)] public sbyte BGW;

        public static P Decode(byte[] body) => Serializer2.Deserialize<P>(body);
        public static P A(byte[] body) => Decode(body);
    }
}
