/*
 * Holds one round of play: one card per seat, stored in the order played starting from the leading
 * seat, plus the seat that wins the round. The owning GameState supplies Config.PlayerCount, which
 * sets both the row's capacity and the valid seat range. Many methods first call CheckCapacity,
 * and on any failure they log and return a neutral value. AddCard fills the row and SelectIndex or
 * SelectHighest sets the winner. GetCardAt, RotateIndex and ToString convert between play position
 * and seat by wrapping from StartIndex.
 */
using App.Chat;
using App.Packing;
using StringResources;

namespace CardGame
{
    [ProtoBuf.ProtoContractAttribute]
    public class CardRow
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public CardsCore.CardBasicGroup Cards;
        [ProtoBuf.ProtoMemberAttribute(2)]
        public sbyte StartIndex;
        [ProtoBuf.ProtoMemberAttribute(3)]
        public sbyte SelectedIndex;
        /// <summary>
        /// Not a ProtoMember, so a deserialized or parameterless-built row has no owner. Such a row
        /// fails the owner checks in CheckCapacity, GetCardAt and ToString.
        /// </summary>
        private GameState owner;

        public CardRow(GameState game)
        {
            // On failure the row is left with Cards null and both indices at 0, not -1.
            if (game?.Config?.Rules == null)
            {
                Logger.BadArgument(null);
                return;
            }
            owner = game;
            StartIndex = -1;
            SelectedIndex = -1;

            // Capacity equals the player count, one card per seat.
            Cards = new CardsCore.CardBasicGroup(owner.Config.PlayerCount, null, false);
        }

        public CardRow(CardRow source, GameState game)
        {
            if (source == null)
            {
                Logger.BadArgument(null);
                return;
            }
            if ((game == null) || (game.Config == null))
            {
                Logger.NullReference(null);
                return;
            }
            owner = game;
            StartIndex = source.StartIndex;
            SelectedIndex = source.SelectedIndex;
            Cards = new CardsCore.CardBasicGroup(source.Cards, null, null);
        }

        /// <summary>
        /// Leaves every field at its default: Cards null, both indices 0 and no owner.
        /// </summary>
        public CardRow()
        {
        }

        /// <summary>
        /// Fails when Cards is missing or has zero capacity, when checkOwner is set and there is no
        /// owner, or when checkCount is set and capacity is null or exceeded. Callers pass
        /// owner?.Config?.PlayerCount, so a missing Config shows up here as a null capacity.
        /// Example: 5 cards against capacity 4 fails, while 4 against 4 passes.
        /// </summary>
        internal bool CheckCapacity(sbyte? capacity, bool checkCount = true, bool checkOwner = true)
        {
            if ((Cards == null) || (Cards.MaxCards == 0))
            {
                Logger.NullReference(null);
                return false;
            }
            if (checkOwner && (owner == null))
            {
                Logger.Error(StringTable.MissingOwner());
                return false;
            }
            if (checkCount && (!capacity.HasValue || (Cards.NumCards > capacity)))
            {
                Logger.Error(string.Format(StringTable.RowOverfullFormat(), Cards.NumCards, capacity));
                return false;
            }
            return true;
        }

        /// <summary>
        /// With resetStart false the leader survives while the cards and the winner are cleared.
        /// </summary>
        internal void ResetIndices(bool resetStart = true)
        {
            if (resetStart)
            {
                StartIndex = -1;
            }
            SelectedIndex = -1;
            Cards?.Clear(true);
            // CheckCapacity rejects a zero-capacity group, so such a group is resized to the
            // player count when one is known.
            if ((Cards != null) && (Cards.MaxCards == 0) && (owner?.Config?.PlayerCount > 0))
            {
                Cards.Resize(owner.Config.PlayerCount);
            }
        }

        /// <summary>
        /// Appends the card at the end of play order. The seat only becomes the leader when the row
        /// is empty, so cards must arrive in seat order going round from the leader for GetCardAt
        /// to map them right.
        /// </summary>
        internal void AddCard(sbyte seat, CardsCore.CardBasic card, sbyte slot)
        {
            if (!CheckCapacity(owner?.Config?.PlayerCount))
            {
                return;
            }
            sbyte playerCount = owner.Config.PlayerCount;
            if ((seat < 0) || (seat >= playerCount))
            {
                Logger.BadArgument(null);
                return;
            }
            // CheckCapacity only rejects more than PlayerCount cards, so an exactly full row is
            // caught here.
            if (Cards.NumCards >= playerCount)
            {
                Logger.Error(StringTable.RowFull());
                return;
            }
            if (Cards.NumCards == 0)
            {
                StartIndex = seat;
            }
            Cards.Add(in card, false);
        }

        /// <summary>
        /// Records seat as the winner. With setStart, the seat also becomes the leader of an empty
        /// row and the full-row requirement is waived. Without setStart, the row must hold one card
        /// per player. A leader must exist, and a winner already set is never overwritten.
        /// </summary>
        internal void SelectIndex(sbyte seat, bool setStart)
        {
            if (!CheckCapacity(owner?.Config?.PlayerCount))
            {
                return;
            }
            sbyte playerCount = owner.Config.PlayerCount;
            if ((seat < 0) || (seat >= playerCount))
            {
                Logger.BadArgument(null);
                return;
            }
            if (setStart && (Cards.NumCards == 0))
            {
                StartIndex = seat;
            }
            if (StartIndex < 0)
            {
                Logger.Error(StringTable.LeaderUnset());
                return;
            }
            if (SelectedIndex >= 0)
            {
                Logger.Error(StringTable.WinnerAlreadySet());
                return;
            }
            if ((Cards.NumCards != playerCount) && !setStart)
            {
                Logger.Error(StringTable.RowNotFull());
                return;
            }
            SelectedIndex = seat;
        }

        /// <summary>
        /// Needs a full row with a leader. It walks play positions from StartIndex, wrapping at
        /// PlayerCount, until the seat matches. Example: with 4 players and leader 2, positions 0
        /// to 3 belong to seats 2, 3, 0 and 1, so seat 1 returns Cards[3].
        /// </summary>
        public CardsCore.CardBasic? GetCardAt(sbyte seat)
        {
            if ((owner?.Config == null) || (Cards == null))
            {
                Logger.NullReference(null);
                return null;
            }
            if (Cards.NumCards == 0)
            {
                Logger.Error(StringTable.RowEmpty()); // empty trick
                return null;
            }
            sbyte playerCount = owner.Config.PlayerCount;
            if ((seat < 0) || (seat >= playerCount))
            {
                Logger.Error(string.Format(StringTable.BadIndexFormat(), seat, playerCount)); // bad index, size trick
                return null;
            }
            if (StartIndex < 0)
            {
                Logger.Error(StringTable.NoAssignedLeader());  // no assigned leader
                return null;
            }
            if (Cards.NumCards != playerCount)
            {
                Logger.Error(string.Format(StringTable.RowIncompleteFormat(), Cards.NumCards, playerCount)); // not full 
                return null;
            }
            int current = StartIndex;
            for (sbyte i = 0; i < playerCount; i++)
            {
                if (current == seat)
                {
                    return Cards[i];
                }
                current++;
                if (current >= playerCount)
                {
                    current = 0;
                }
            }
            Logger.Unexpected(null); // shouldn't have reached here
            return null;
        }

        internal int CountCards()
        {
            if (Cards == null)
            {
                Logger.NullReference(null);
                return 0;
            }
            return Cards.NumCards;
        }

        /// <summary>
        /// offset is a play position, not a seat; RotateIndex converts one to the other.
        /// </summary>
        internal CardsCore.CardBasic? GetCardByOffset(sbyte offset)
        {
            if (Cards == null)
            {
                Logger.NullReference(null);
                return null;
            }
            return Cards.GetOrNull(offset);
        }

        /// <summary>
        /// Skips the count check, so it needs only Cards with capacity and an owner; otherwise it
        /// returns 0.
        /// </summary>
        internal int CountValidCards()
        {
            if (!CheckCapacity(null, false))
            {
                return 0;
            }
            return Cards.NumCards;
        }

        /// <summary>
        /// Needs a full row and a leader in range. Starting from the leader's card at position 0, a
        /// later card takes the lead only if it has the same suit and a higher rank, so cards of
        /// other suits never win.
        /// </summary>
        internal bool SelectHighest()
        {
            if (!CheckCapacity(owner?.Config?.PlayerCount))
            {
                return false;
            }
            sbyte playerCount = owner.Config.PlayerCount;
            if (Cards.NumCards != playerCount)
            {
                Logger.Error(StringTable.CannotScoreRow() + ToString());
                return false;
            }
            if ((StartIndex < 0) || (StartIndex >= playerCount))
            {
                Logger.Error(StringTable.BadLeader());
                return false;
            }
            CardsCore.CardBasic best = Cards.Get(0); // leader starts
            sbyte bestOffset = 0;
            for (sbyte i = 1; i < playerCount; i++)
            {
                if ((Cards[i].Suit == best.Suit) &&
                    (Cards[i].Rank > best.Rank))
                {
                    bestOffset = i;
                    // Only the rank is carried forward, so the suit compared against stays the
                    // leader's. Example: 4 players, leader seat 3, ranks 5, 9, 12 (other suit), 7
                    // in play order. Offset 1 wins and RotateIndex gives seat (3+1)%4 = 0.
                    best.Rank = Cards[i].Rank;
                }
            }
            sbyte winner = RotateIndex(bestOffset);
            // A winner already recorded, for example by SelectIndex, is checked rather than
            // replaced; a disagreement returns false.
            if (SelectedIndex >= 0)
            {
                if (winner != SelectedIndex)
                {
                    Logger.Error(string.Format(StringTable.WinnerMismatchFormat(), SelectedIndex, winner));
                    return false;
                }
                return true;
            }
            SelectedIndex = winner;
            return true;
        }

        /// <summary>
        /// Computes (StartIndex + offset) % PlayerCount. Example: leader 2 of 4 players with offset
        /// 3 gives seat 1. Errors are logged and return 0.
        /// </summary>
        internal sbyte RotateIndex(sbyte offset)
        {
            if (!CheckCapacity(owner?.Config?.PlayerCount))
            {
                return 0;
            }
            if ((offset < 0) || (offset >= (owner?.Config?.PlayerCount)))
            {
                Logger.Error(StringTable.BadIndex() + offset.ToString());
                return 0;
            }
            if (StartIndex < 0)
            {
                Logger.Error(StringTable.NoAssignedLeader());
                return 0;
            }
            return (sbyte)((StartIndex + offset) % owner.Config.PlayerCount);
        }

        /// <summary>
        /// Writes the leader, then each card in play order while tracking its seat from StartIndex
        /// with wraparound, so the winner's card gets WinnerMark.
        /// </summary>
        public override string ToString()
        {
            if (Cards == null)
            {
                return StringTable.NoCards();
            }
            if (owner?.Config == null)
            {
                return StringTable.NoOwner();
            }
            if (CardGroupUtil.IsEmpty(Cards, true))
            {
                return StringTable.EmptyRow();
            }
            System.Text.StringBuilder text = new System.Text.StringBuilder(Cards.NumCards * 4);
            text.Append(string.Format(StringTable.LeaderFormat(), StartIndex));
            sbyte seat = StartIndex;
            for (int i = 0; i < Cards.NumCards; i++)
            {
                text.Append(Cards.AllCards[i]);
                if (seat == SelectedIndex)
                {
                    text.Append(StringTable.WinnerMark());
                }
                else
                {
                    text.Append(StringTable.GetString200());
                }
                // A further GetString200 goes between cards but not after the last one.
                if (i < Cards.NumCards - 1)
                {
                    text.Append(StringTable.GetString200());
                }
                seat++;
                if (seat >= owner.Config.PlayerCount)
                {
                    seat = 0;
                }
            }
            return text.ToString();
        }
    }
}
