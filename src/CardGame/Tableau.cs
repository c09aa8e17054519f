using System.Collections.Generic;
using App.Packing;
using CardsCore;
using HeartsGame = CardGame2.CardRules;

namespace CardGame
{
    /// <summary>
    /// The record of a match for replay: one GameState per hand dealt, in order, plus the table
    /// size, the number of tricks a hand holds and whether the match has ended. The owning cursor
    /// (settings) gives the trace level; it is not serialized and is set again when a stored
    /// record is copied into a cursor.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class Tableau
    {
        [ProtoBuf.ProtoMember(1)]
        public List<GameState> Games = new List<GameState>();
        [ProtoBuf.ProtoMember(2)]
        public sbyte PlayerCount;
        [ProtoBuf.ProtoMember(3)]
        public int numRounds;
        [ProtoBuf.ProtoMember(4)]
        public bool HasEnding;
        /// <summary>The game type and time of the save (HeartsRules.SaveGame stamps it).</summary>
        [ProtoBuf.ProtoMember(5)]
        public SaveHeader Header;
        /// <summary>The seats of the match: name, user id, kind, and score.</summary>
        [ProtoBuf.ProtoMember(6)]
        public PlayerSeat[] Players;
        /// <summary>The players' scores are the match's final ones (else the last hand's values give them).</summary>
        [ProtoBuf.ProtoMember(7)]
        public bool HasFinalScores;
        internal ReplayCursor settings;

        /// <summary>What the saved-games list shows of a save besides its seats.</summary>
        [ProtoBuf.ProtoContract]
        public class SaveHeader
        {
            [ProtoBuf.ProtoMember(1)]
            public sbyte gameMode;
            [ProtoBuf.ProtoMember(2)]
            public global::Layouts.Bu SavedAt;
            /// <summary>The game in progress as its host had it when saved: the list's load plays on from it.</summary>
            [ProtoBuf.ProtoMember(3)]
            public HeartsGame.GameState State;
        }

        /// <summary>The hands of the match, oldest first (Games).</summary>
        public List<GameState> States => Games;
        public List<GameState> aMD => Games;

        /// <summary>A save's record is complete when it has its header and a seat for each player.</summary>
        internal bool IsComplete() => Header != null && Players != null && PlayerCount > 0 && Players.Length == PlayerCount;

        internal ReplayCursor Rules => settings;
        internal sbyte numPlayers => PlayerCount;

        public Tableau()
        {
        }

        public Tableau(ReplayCursor owner)
        {
            settings = owner;
        }

        /// <summary>
        /// A deep copy bound to owner: every hand is rebuilt for the new record. With validate
        /// the copy is checked and a bad one logged.
        /// </summary>
        public Tableau(Tableau source, ReplayCursor owner, bool validate)
        {
            settings = owner;
            PlayerCount = source.PlayerCount;
            numRounds = source.numRounds;
            HasEnding = source.HasEnding;
            Header = source.Header;
            Players = source.Players == null ? null : System.Array.ConvertAll(source.Players, seat => new PlayerSeat(seat));
            HasFinalScores = source.HasFinalScores;
            if (source.Games != null)
            {
                foreach (GameState game in source.Games)
                {
                    Games.Add(new GameState(game, this));
                }
            }
            if (validate)
            {
                Validate(true, null, true);
            }
        }

        /// <summary>
        /// Needs a hand list; checkState also checks every hand. A failure is logged (with label
        /// when given) when log is set. A record read from a file (no owner cursor yet) passes too.
        /// </summary>
        internal bool Validate(bool checkState, string label, bool log)
        {
            bool valid = Games != null;
            for (int i = 0; valid && checkState && i < Games.Count; i++)
            {
                valid = Games[i] != null && Games[i].Validate(true);
            }
            if (!valid && log)
            {
                Logger.InvalidState(label);
            }
            return valid;
        }

        internal void Reset()
        {
            Games.Clear();
            PlayerCount = 0;
            numRounds = 0;
            HasEnding = false;
        }

        /// <summary>
        /// A new match: the table size and the tricks a hand holds come from vars.
        /// </summary>
        internal void Load(in HeartsGame.GameState vars)
        {
            PlayerCount = vars.SeatCount;
            numRounds = vars.Dealer;
            Players = new PlayerSeat[PlayerCount];
            for (int i = 0; i < PlayerCount; i++)
            {
                Players[i] = new PlayerSeat(in vars.Players[i]);
            }
            HasFinalScores = false;
        }

        /// <summary>
        /// A new hand, with the pass direction of vars; its deal is recorded by its own Load.
        /// </summary>
        internal void Start(in HeartsGame.GameState vars)
        {
            GameState game = new GameState(this);
            game.Variant = vars.Bids.Leader;
            Games.Add(game);
        }

        /// <summary>
        /// Stores the limits of the hand just scored on the current hand.
        /// </summary>
        internal void SetLimits(in HeartsGame.GameState vars, sbyte? lowerBound, sbyte? upperBound, short[] values)
        {
            CurrentGame(true)?.SetLimits(in vars, lowerBound, upperBound, values);
        }

        /// <summary>
        /// The match has ended: the replay gets its End step.
        /// </summary>
        internal void LoadRoot(in HeartsGame.GameState vars)
        {
            HasEnding = true;
            for (int i = 0; Players != null && i < Players.Length && i < vars.SeatCount; i++)
            {
                Players[i].Score = vars.Players[i].Weight;
            }
            HasFinalScores = Players != null;
        }

        internal GameState CurrentGame(bool log)
        {
            if (Games == null || Games.Count == 0)
            {
                if (log)
                {
                    Logger.Empty(null);
                }
                return null;
            }
            return Games[Games.Count - 1];
        }

        internal GameState GameAt(in ReplayCursor.StepPosition step)
        {
            if (step.GroupIndex < 0 || step.GroupIndex >= Games.Count)
            {
                return null;
            }
            return Games[step.GroupIndex];
        }

        /// <summary>
        /// The number of replay steps, as ReplayCursor lays them out: per hand one Initial step,
        /// three passing steps unless the hand is a Suit5 (no-pass) one, one step per card of each
        /// trick, and the Extra and Tail steps once the last trick is full; the cards of an
        /// unfinished trick give one step more than they number. A last hand not yet in play (no
        /// TargetGroups) has no steps, and an ended match has one End step more.
        /// </summary>
        internal int StepTotal()
        {
            int total = 0;
            for (int g = 0; g < Games.Count; g++)
            {
                GameState game = Games[g];
                if (g == Games.Count - 1 && game.TargetGroups == null)
                {
                    break;
                }
                total += (game.Variant == HeartsGame.CardSuit.Suit5) ? 1 : 4;
                int rows = ListUtil.Count(game.Moves, false);
                for (int r = 0; r < rows; r++)
                {
                    int cards = game.Moves[r].CountCards();
                    if (r < rows - 1)
                    {
                        total += PlayerCount;
                    }
                    else if (cards >= PlayerCount)
                    {
                        total += PlayerCount + 2;
                    }
                    else
                    {
                        total += cards + 1;
                    }
                }
            }
            if (total > 0 && HasEnding)
            {
                total++;
            }
            return total;
        }

        /// <summary>
        /// Rebuilds the table at step into vars (already Reset): each seat's hand, its card in the
        /// trick (ThirdSet) and the cards it has taken (FourthSet), with the leader, the seat to
        /// play and the trick number in Current. Before play the hands are the dealt ones, from the
        /// third passing step the passed ones. From Tail on, the step's trick lies with its winner.
        /// </summary>
        internal bool Apply(ref HeartsGame.GameState vars, in ReplayCursor.StepPosition step)
        {
            GameState game = GameAt(in step);
            if (game?.BaseGroups == null)
            {
                Logger.NullReference(null);
                return false;
            }
            vars.PlayerCount = 1;
            vars.SeatCount = PlayerCount;
            vars.Trick = game.Phase;
            vars.Dealer = (sbyte)numRounds;
            vars.Round = (sbyte)step.GroupIndex;
            vars.Bids.Leader = game.Variant;
            vars.IsFinished = step.Kind == ReplayCursor.StepKind.End;
            bool passed = step.Kind >= ReplayCursor.StepKind.ThirdPhase && game.TargetGroups != null;
            for (sbyte i = 0; i < PlayerCount; i++)
            {
                if (game.CardValues != null && i < game.CardValues.Length)
                {
                    vars.Players[i].Rank = (ushort)game.CardValues[i];
                }
                vars.Hands[i].FirstSet.Group = new CardBasicGroup(passed ? game.TargetGroups[i] : game.BaseGroups[i], null, null);
            }
            if (!passed || step.Kind < ReplayCursor.StepKind.FourthPhase)
            {
                return true;
            }
            for (int r = 0; r <= step.RunIndex && r < game.Moves.Count; r++)
            {
                CardRow row = game.Moves[r];
                bool current = r == step.RunIndex;
                int shown = current ? System.Math.Min(step.CardIndex, row.CountCards()) : row.CountCards();
                bool taken = !current || step.Kind >= ReplayCursor.StepKind.Tail;
                for (sbyte k = 0; k < shown; k++)
                {
                    sbyte seat = row.RotateIndex(k);
                    CardBasic card = row.GetCardByOffset(k).Value;
                    vars.Hands[seat].FirstSet.Group.Remove(card, true);
                    if (taken && row.SelectedIndex >= 0)
                    {
                        vars.Hands[row.SelectedIndex].FourthSet.Group.Add(in card, false);
                    }
                    else if (!taken)
                    {
                        vars.Hands[seat].ThirdSet.Group.Add(in card, false);
                    }
                }
                if (current)
                {
                    // A trick not yet led is led by the winner of the trick before.
                    sbyte leader = (row.StartIndex < 0 && r > 0) ? game.Moves[r - 1].SelectedIndex : row.StartIndex;
                    vars.Current.Lead = leader;
                    vars.Current.Dealer = (leader < 0) ? leader : (sbyte)((leader + shown) % PlayerCount);
                    vars.Current.Trump = (sbyte)r;
                }
            }
            return true;
        }

        internal void Protect()
        {
            foreach (GameState game in Games)
            {
                game.Pack();
            }
        }

        internal void Unprotect()
        {
            foreach (GameState game in Games)
            {
                game.Unpack();
            }
        }
    }

    /// <summary>
    /// A seat of a recorded match as the saved-games list shows it: the player's name, user id,
    /// kind (a local player is First) and score.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class PlayerSeat
    {
        [ProtoBuf.ProtoMember(1)]
        public string Name;
        [ProtoBuf.ProtoMember(2)]
        public ushort UserId;
        [ProtoBuf.ProtoMember(3)]
        public HeartsGame.GroupKind Kind;
        [ProtoBuf.ProtoMember(4)]
        public short Score;

        public PlayerSeat()
        {
        }

        public PlayerSeat(in HeartsGame.PlayerState player)
        {
            Name = player.GetName();
            UserId = player.Rank;
            Kind = player.Kind;
            Score = player.Weight;
        }

        public PlayerSeat(PlayerSeat source)
        {
            Name = source?.Name;
            UserId = source?.UserId ?? 0;
            Kind = source?.Kind ?? HeartsGame.GroupKind.None;
            Score = source?.Score ?? 0;
        }
    }
}
