// Stand-in for the game's online lobby/login server, which is not part of this program and is not
// rebuilt: a plain server on this machine that accepts a login (App.Chat.PlayerPanel) and sends
// every logged-in player the list of the players it knows, again whenever the list changes. It
// listens on loopback (or the address of Board.AddressOverride).
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace App.Chat
{
    public class LobbyStandIn
    {
        private readonly Dictionary<Board.Link, l> players = new Dictionary<Board.Link, l>();
        private TcpListener listener;
        private ushort nextId = 1;

        public int Port => (listener?.LocalEndpoint as System.Net.IPEndPoint)?.Port ?? 0;

        /// <summary>
        /// Listens on the port (0: any free one, see Port); false when it is taken.
        /// </summary>
        public bool Start(ushort port)
        {
            try
            {
                listener = new TcpListener(Board.Resolve(null), port);
                listener.Start();
            }
            catch (SocketException)
            {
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
                        new Board.Link(listening.AcceptTcpClient(), OnFrame);
                    }
                }
                catch (SocketException)
                {
                    // Stopped.
                }
            });
            accept.IsBackground = true;
            accept.Start();
            return true;
        }

        public void Stop()
        {
            listener?.Stop();
            lock (players)
            {
                foreach (Board.Link link in players.Keys)
                {
                    link.Close();
                }
                players.Clear();
            }
        }

        private void OnFrame(Board.Link link, sbyte seat, byte code, byte[] body)
        {
            lock (players)
            {
                l sent = code == 0 ? null : Serializer2.Deserialize<l>(body);
                switch ((l.ceb)code)
                {
                    case l.ceb.Login:
                        if (sent == null)
                        {
                            return;
                        }
                        sent.UserId = sent.UserId != 0 ? sent.UserId : nextId++;
                        sent.Address = link.Remote?.Address.ToString();
                        players[link] = sent;
                        link.Send(-1, (byte)l.ceb.Welcome, Serializer2.ToBytes(sent));
                        break;
                    case l.ceb.Status:
                        if (sent == null || !players.TryGetValue(link, out l known))
                        {
                            return;
                        }
                        known.Hosting = sent.Hosting;
                        known.Port = sent.Port;
                        break;
                    default:
                        if (!players.Remove(link))
                        {
                            return;
                        }
                        link.Close();
                        break;
                }
                byte[] list = Serializer2.ToBytes(new LobbyList { Players = new List<l>(players.Values) });
                foreach (Board.Link client in players.Keys)
                {
                    client.Send(-1, (byte)l.ceb.Players, list);
                }
            }
        }
    }
}
