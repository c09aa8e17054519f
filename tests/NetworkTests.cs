using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using App.Chat;
using CardGame;
using CardGame2;
using Xunit;

// Two copies of the program's table in one process, a host and a joiner, on 127.0.0.1.
[Collection("Headless")]
public class NetworkTests
{
    class Copy
    {
        public readonly TableController Table;
        public readonly HeartsRules Rules;
        public readonly Board Board;
        public bool Autopilot = true;
        // The player's cards are played as on the screen: the arrow keys move the hover over the
        // hand to a card that may be played, a click plays it (RoundController.HandleInput). The
        // player thinks longer than the host waits (GameController's 15 s), so the host asks the
        // seat again for its card (RoundController.HandleCardPlayed) before each click.
        public bool Clicks;
        double clickAt;
        double nextKey;

        // The table as the program makes it, a profile, the online session (board and HUD) the
        // table opens, and the match screen's board handlers.
        public Copy(string name, ushort port)
        {
            Table = Headless.StartTable();
            Headless.OpenProfile(Table, name);
            Rules = Table.GetHeartsRules();
            Table.GetRoundData(true).bty.PortNum = port;
            // The computer player, as BeginGame makes it (the headless profile skips BeginGame).
            typeof(TableController).GetField("aiController", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Table,
                new AiController(Table.GetGame(), null, new App.Chat.d.cai { auO = true }, Table.GetGame().a(StringResources.StringTable.Bdq(), false), Table.GetSaveSlot().GetFileName(), () => ref Rules.d(), () => Table, log => Rules.A(log), null, null, null, null, null, null));
            Table.InitializeGame();
            Table.GetGameInterface().OpenSession(Serializer2.GameType.Casual, name, true);
            Board = Table.GetHud().GetBoard();
            Table.ApplyCommand(Board);
        }

        public ref CardGame2.CardRules.GameState State => ref Rules.d();

        // One frame: the board's messages, the flow's transition, the card moves, the rules; the
        // player passes the card under the cursor, lets the computer play, goes on after a hand.
        public void Frame()
        {
            Table.GetGame().TotalSeconds += 0.05;
            Table.GetGame().FrameSeconds = 0.05f;
            Board.Update();
            Table.GetFlow().c().Update();
            Table.GetDeck().Update();
            Rules.Update();
            if (!Autopilot || !Rules.A(false)) return;
            var vars = Rules.b();
            sbyte me = Rules.aQU;
            if (vars.State == HeartsRules.GameState.Passing)
            {
                var pv = vars.PassingVars.Players[me];
                if (vars.PassingVars.State == CardPassingController.PassingPhase.Passing && pv.NumCardsPassed < 3 && pv.UndoLastPassedCard == 0 && pv.NumCardsPassed == Rules.aQt.Groups[me].PassPile.Count()
                    && !Table.GetDeck().HasActiveLane() && Table.GetGame().TotalSeconds >= nextKey)
                {
                    Rules.A(Layouts.InputKey.Right);
                    Rules.A(Layouts.InputKey.Enter);
                    nextKey = Table.GetGame().TotalSeconds + 0.5;
                }
            }
            else if (vars.State == HeartsRules.GameState.Playing)
            {
                var pv = vars.PlayingVars;
                if (!Clicks) Rules.A(HeartsRules.Command.AutoPlay, null);
                else if (pv.State == RoundController.GameState.Playing && pv.RoundState == RoundController.RoundState.HoverReady && pv.LocalCurPlayer == me && !Table.GetDeck().IsLaneActive(me)
                    && Table.GetGame().TotalSeconds >= (clickAt = clickAt > 0 ? clickAt : Table.GetGame().TotalSeconds + 16))
                {
                    clickAt = 0;
                    int legal = 0;
                    while (!Rules.aQo.CanPlayCard(legal, false)) legal++;
                    for (int key = 0; key < 13 && vars.PassingVars.HoverCard != legal; key++) Rules.A(Layouts.InputKey.Right);
                    Assert.Equal(legal, vars.PassingVars.HoverCard);
                    Rules.A((sbyte)0, true);
                }
                if (vars.PlayingVars.EndRoundState == RoundController.EndState.Won || vars.PlayingVars.EndRoundState == RoundController.EndState.Lost) Rules.A(Layouts.InputKey.Enter);
            }
        }

        public string Scores()
        {
            var parts = new List<string>();
            for (int p = 0; p < State.SeatCount; p++) parts.Add(State.Players[p].GetName() + "=" + State.Players[p].Weight);
            return string.Join(" ", parts);
        }
    }

    static bool Run(Func<bool> until, double seconds, params Copy[] copies)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!until())
        {
            if (DateTime.Now > end) return false;
            foreach (Copy c in copies) c.Frame();
            Thread.Sleep(1);
        }
        return true;
    }

    static ushort FreePort()
    {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        ushort port = (ushort)((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    // The hosting copy listens, the joining copy takes seat 1, both ready up, the host starts and
    // the open seats go to the computer; both tables then hold the host's game.
    static (Copy host, Copy joiner) StartMatch()
    {
        Board.AddressOverride = "127.0.0.1";
        ushort port = FreePort();
        Copy host = new Copy("alice", port), joiner = new Copy("bob", FreePort());
        Assert.True(host.Board.Host(port, 4, Serializer2.GameType.Casual, "alice", 11, null));
        Assert.True(joiner.Board.Join(null, port, "bob", 22, null));
        Assert.True(Run(() => joiner.Board.D() == 1 && joiner.Board.b((sbyte)1) && host.Board.b((sbyte)1), 10, host, joiner), "seat 1 filled in both copies");
        host.Board.A(true, true, null); joiner.Board.A(true, true, null);
        Assert.True(Run(() => host.Board.g(), 10, host, joiner), "both ready");
        host.Board.W();
        Assert.True(Run(() => host.Rules.c() == HeartsRules.Mode.Online && joiner.Rules.c() == HeartsRules.Mode.Online, 10, host, joiner), "both tables online");
        Assert.True(host.Rules.C() != null && joiner.Rules.C() == null);
        Assert.True(Run(() => joiner.Rules.A(false) && joiner.State.SeatCount == 4, 20, host, joiner), "joiner has the host's game");
        Assert.Equal("bob", host.State.Players[1].GetName());
        return (host, joiner);
    }

    [Fact]
    public void HostAndJoinerPlayAHandToTheSameScores()
    {
        var (host, joiner) = StartMatch();
        joiner.Clicks = true;
        try
        {
            Assert.True(Run(() => host.State.Score >= 1 && joiner.State.Score >= 1 && (sbyte)joiner.State.Trump >= 5, 90, host, joiner), "a hand played to its end in both copies");
            Assert.Equal(host.Scores(), joiner.Scores());
            int total = 0;
            for (int p = 0; p < 4; p++) total += host.State.Players[p].Weight;
            Assert.True(total == 26 || total == 78, "the hand's points: " + total);
            Assert.True(Run(() => host.State.Score == 1 && host.Rules.b().State == HeartsRules.GameState.Playing && joiner.Rules.b().State == HeartsRules.GameState.Playing, 60, host, joiner), "both copies play the next hand");
        }
        finally { joiner.Board.Close(); host.Board.Close(); }
    }

    // The joiner (seat 1) sends a play over the board while seat 0 is to play: the host's
    // GameController.ApplyPlay refuses a play whose seat is not the one whose turn it is.
    [Fact]
    public void PlayFromASeatNotOnTurnIsRefusedByTheHost()
    {
        var (host, joiner) = StartMatch();
        try
        {
            Assert.True(Run(() => host.State.Trump == CardGame2.CardRules.CardRank.Rank4, 40, host, joiner), "cards passed, play under way");
            // The host's player holds back until seat 0 is to play a trick seat 1 has not played in.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (true)
            {
                host.Autopilot = false;
                Assert.True(Run(() => host.State.Current.Dealer == 0, 10, host, joiner), "seat 0 to play");
                if (host.State.Hands[1].ThirdSet.A() == 0 && host.State.Hands[1].FirstSet.Group.NumCards > 0) break;
                host.Autopilot = true;
                Assert.True(Run(() => host.State.Current.Dealer != 0, 10, host, joiner) && DateTime.Now < end, "seat 0 played");
            }
            joiner.Autopilot = false;
            int cards = host.State.Hands[1].FirstSet.Group.NumCards;
            var play = new CardGroupCodes.CardEntry { Count = 1, Index = host.State.Current.Trump, Card = new CardsCore.CardBasic(host.Rules.aQt.Groups[1].Hand.GetCard(0)) };
            Assert.True(joiner.Rules.GetChannel(joiner.Rules.aQU).Send(CardGroupCodes.GroupKind.Group11, play));
            // A few frames in real time (the message crosses loopback), short of seat 0's idle time.
            for (int frame = 0; frame < 10; frame++) { host.Frame(); joiner.Frame(); Thread.Sleep(20); }
            Assert.Equal(0, host.State.Current.Dealer);
            Assert.Equal(cards, host.State.Hands[1].FirstSet.Group.NumCards);

            // The same board path carries seat 1's play once it is its turn.
            host.Autopilot = joiner.Autopilot = true;
            Assert.True(Run(() => host.State.Hands[1].FirstSet.Group.NumCards < cards, 20, host, joiner), "seat 1 plays in turn");
        }
        finally { joiner.Board.Close(); host.Board.Close(); }
    }

    // The joiner's connection drops in the middle of the hand: the host's board opens the seat to
    // the computer (GameScreen.OnSeatRequest and TryFillSeat, GameController.CompleteSkip) and the
    // host plays the hand to its end alone.
    [Fact]
    public void ASeatWhosePlayerLeftIsPlayedByTheComputer()
    {
        var (host, joiner) = StartMatch();
        try
        {
            Assert.True(Run(() => host.State.Trump == CardGame2.CardRules.CardRank.Rank4, 40, host, joiner), "cards passed, play under way");
            joiner.Board.Close();
            Assert.True(Run(() => host.Board.H((sbyte)1), 10, host), "seat 1 is the computer's");
            Assert.Equal(CardGame2.CardRules.GroupKind.First, host.State.Players[1].Kind);
            Assert.True(Run(() => host.State.Score >= 1 && (sbyte)host.State.Trump >= 5, 40, host), "the hand played to its end without the joiner");
        }
        finally { joiner.Board.Close(); host.Board.Close(); }
    }
}
