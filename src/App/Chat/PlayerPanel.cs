using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using App.Layouts;
using App.Packing;
using ProtoBuf;
using TextBox = CardGame.TextBox;

namespace App.Chat
{
    /// <summary>
    /// A player of the online lobby: user id, name, and where the match they host listens.
    /// </summary>
    [ProtoContract]
    public class l
    {
        /// <summary>
        /// The lobby's message codes.
        /// </summary>
        public enum ceb : byte
        {
            Login = 200,
            Welcome = 201,
            Players = 202,
            Status = 203,
            Logout = 204
        }

        [ProtoMember(1)] public ushort UserId;
        [ProtoMember(2)] public string Name;
        [ProtoMember(3)] public string Address;
        [ProtoMember(4)] public ushort Port;
        [ProtoMember(5)] public bool Hosting;
    }

    /// <summary>
    /// The players the lobby knows.
    /// </summary>
    [ProtoContract]
    public class LobbyList
    {
        [ProtoMember(1)] public List<l> Players = new List<l>();
    }

    /// <summary>
    /// The online lobby on this copy: logs in to the lobby server named in the options (address,
    /// or address:port) and keeps the list of players it sends; shows them in the list bound to
    /// it. The port of the options is the one a hosted match listens on.
    /// </summary>
    public class PlayerPanel
    {
        public const ushort DefaultServerPort = 24680;

        private readonly IdleTracker.OptionsCallback options;
        private readonly ConcurrentQueue<(byte Code, byte[] Body, Board.Link From)> inbox = new ConcurrentQueue<(byte, byte[], Board.Link)>();
        private readonly List<l> players = new List<l>();
        private readonly l me;
        private Board.Link server;
        private bool loggedIn;
        private bool resume;
        private bool changed;
        private HoverInfo view;
        private TextBox countLabel;

        public PlayerPanel(IdleTracker.OptionsCallback options, string name, ushort userId)
        {
            this.options = options;
            me = new l { Name = name, UserId = userId, Port = options?.Invoke()?.PortNum ?? 0 };
        }

        /// <summary>
        /// The local player as the lobby knows it (the user id comes with the login).
        /// </summary>
        public l GetSelf() => me;
        public l b() => GetSelf();

        public IReadOnlyList<l> GetPlayers() => players;

        /// <summary>
        /// Connected and logged in.
        /// </summary>
        public bool IsOnline() => server != null && !server.IsClosed && loggedIn;
        public bool H() => IsOnline();

        /// <summary>
        /// The port a hosted match listens on (sent with the next login).
        /// </summary>
        public void SetPort(ushort port) => me.Port = port;
        public void A(ushort port) => SetPort(port);

        /// <summary>
        /// The lobby server: the address of the options (address or address:port), else this
        /// machine; the port after a colon, else the default.
        /// </summary>
        public static void ParseServer(string setting, out string address, out ushort port)
        {
            address = setting;
            port = DefaultServerPort;
            int colon = setting?.LastIndexOf(':') ?? -1;
            if (colon >= 0 && ushort.TryParse(setting.Substring(colon + 1), out ushort given))
            {
                address = setting.Substring(0, colon);
                port = given;
            }
        }

        /// <summary>
        /// Logs in. On this machine, with no lobby server answering, the stand-in is started here.
        /// </summary>
        public bool Login()
        {
            if (server != null && !server.IsClosed)
            {
                return true;
            }
            ParseServer(options?.Invoke()?.ServerIPHolder?.Value, out string address, out ushort port);
            System.Net.IPAddress ip = Board.Resolve(address);
            TcpClient client = Connect(ip, port);
            if (client == null && System.Net.IPAddress.IsLoopback(ip) && new LobbyStandIn().Start(port))
            {
                client = Connect(ip, port);
            }
            if (client == null)
            {
                return false;
            }
            loggedIn = false;
            server = new Board.Link(client, (link, seat, code, body) => inbox.Enqueue((code, body, link)));
            return Send(l.ceb.Login, me);
        }
        public void K() => Login();

        private static TcpClient Connect(System.Net.IPAddress ip, ushort port)
        {
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ip, port);
                return client;
            }
            catch (SocketException)
            {
                client.Dispose();
                return null;
            }
        }

        private bool Send(l.ceb code, object body)
        {
            return server != null && server.Send(-1, (byte)code, Serializer2.ToBytes(body));
        }

        /// <summary>
        /// Tells the lobby whether this copy hosts a match (others may then join it).
        /// </summary>
        public void SetHosting(bool hosting)
        {
            me.Hosting = hosting;
            if (IsOnline())
            {
                Send(l.ceb.Status, me);
            }
        }

        /// <summary>
        /// Logs out; g() logs in again when this ended a session.
        /// </summary>
        public void Logout()
        {
            resume = IsOnline();
            if (server != null)
            {
                Send(l.ceb.Logout, null);
                server.Close();
                server = null;
            }
            loggedIn = false;
            players.Clear();
            Refresh();
        }
        public void I() => Logout();

        public void Resume()
        {
            if (resume)
            {
                resume = false;
                Login();
            }
        }
        public void g() => Resume();

        /// <summary>
        /// Handles what the lobby sent (once a frame).
        /// </summary>
        public void Update()
        {
            while (inbox.TryDequeue(out var message))
            {
                if (message.From != server)
                {
                    continue;
                }
                switch ((l.ceb)message.Code)
                {
                    case l.ceb.Welcome:
                        l self = Serializer2.Deserialize<l>(message.Body);
                        if (self != null)
                        {
                            me.UserId = self.UserId;
                            loggedIn = true;
                        }
                        break;
                    case l.ceb.Players:
                        LobbyList list = Serializer2.Deserialize<LobbyList>(message.Body);
                        players.Clear();
                        players.AddRange(list?.Players ?? new List<l>());
                        changed = true;
                        break;
                    case 0:
                        server = null;
                        loggedIn = false;
                        players.Clear();
                        changed = true;
                        break;
                }
            }
        }
        public void L() => Update();

        /// <summary>
        /// Before the online overlay is drawn: the list shows the players the lobby sent last.
        /// </summary>
        public void Draw()
        {
            if (changed)
            {
                Refresh();
            }
        }

        /// <summary>
        /// The list and the count label that show the players.
        /// </summary>
        public void Bind(HoverInfo list, TextBox count)
        {
            view = list;
            countLabel = count;
            Refresh();
        }

        public TextBox GetView() => view;
        public TextBox GetCountLabel() => countLabel;
        public TextBox C() => GetCountLabel();

        /// <summary>
        /// Shows the players (the options' port is taken up again).
        /// </summary>
        public void Refresh()
        {
            changed = false;
            me.Port = options?.Invoke()?.PortNum ?? me.Port;
            countLabel?.SetText(players.Count.ToString());
            if (view == null)
            {
                return;
            }
            view.ClearRows();
            view.SetColumnCount(1);
            foreach (l player in players)
            {
                view.AddRow(new string[] { player.Name ?? string.Empty }, false);
            }
        }
        public void i() => Refresh();

        public void SetAlpha(float alpha)
        {
            view?.SetAlpha(alpha);
            countLabel?.SetAlpha(alpha);
        }
        public void A(float alpha) => SetAlpha(alpha);

        public void Hide()
        {
            view?.Hide();
            countLabel?.Hide();
        }
        public void f() => Hide();
    }
}
