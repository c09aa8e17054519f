using System;
using System.Collections.Generic;
using App.Packing;
using Microsoft.Xna.Framework;

namespace CardsCore
{
    /// <summary>
    /// A group of drawn cards (a hand, a pile, the deck): a place and angle on the table, a layout
    /// (Align and spacing) and up to MaxCards card slots, of which the first NumCards hold cards.
    /// Slots past the count keep their card objects, so a move can address the slot a card will
    /// land in.
    /// </summary>
    public class CardGroup
    {
        public enum AlignType
        {
            /// <summary>Cards stay where they are.</summary>
            None,
            HorzFromCenter,
            HorzFanBottom,
            HorzFanTop,
            HorzSpreadFan1,
            HorzSpreadFan2,
            /// <summary>One pile, each card a card depth above the one before.</summary>
            Stacked
        }

        public class GroupInfo
        {
            public Vector3 Pos;
            /// <summary>Radians about Z.</summary>
            public float Angle;
            public AlignType Align = AlignType.HorzFromCenter;
            public int NumCards;
            public int MaxCards = 52;
            /// <summary>Slots the layout spreads over while it holds fewer cards (Reserve); cleared once cards fill them.</summary>
            public int Slots;
            /// <summary>Step between neighbouring cards on X and Y.</summary>
            public float SpreadX = 1.2f;
            public float SpreadY;
            /// <summary>Fans: degrees each card turns from its neighbour, and the drop of the ends.</summary>
            public float FanTurn = 1.2f;
            public float FanDrop;
            /// <summary>Cards leaving the group turn over the other way.</summary>
            public bool RotateReverse;
            public bool Visible = true;
        }

        public Cards Owner;
        public string Name;
        public readonly GroupInfo Info = new GroupInfo();
        /// <summary>The slots (index 0 at the bottom).</summary>
        public readonly List<Card> Cards = new List<Card>();

        public GroupInfo iB => Info;
        public List<Card> Iz => Cards;

        public CardGroup(Cards owner, string name)
        {
            Owner = owner;
            Name = name;
        }

        /// <summary>
        /// Sets the group up: numCards blank cards of deckNum, face up or down, at (x, y, z) turned
        /// by angle degrees, laid out by align with the spacing given (arrange lays them out now).
        /// </summary>
        public void Init(Cards owner, string name, int maxCards, int numCards, bool visible, bool faceUp, float x, float y, float z, bool arrange, AlignType align, int slots,
            float spreadX, float spreadY, float fanTurn, float fanDrop, bool rotateReverse, int angle, int deckNum)
        {
            Owner = owner;
            Name = name;
            Clear();
            Info.MaxCards = maxCards;
            Info.Visible = visible;
            Info.Pos = new Vector3(x, y, z);
            Info.Angle = MathHelper.ToRadians(angle);
            Info.Align = align;
            Info.Slots = slots;
            Info.SpreadX = spreadX;
            Info.SpreadY = spreadY;
            Info.FanTurn = fanTurn;
            Info.FanDrop = fanDrop;
            Info.RotateReverse = rotateReverse;
            for (int i = 0; i < numCards; i++)
            {
                AddNew(faceUp, CardsCore.Cards.Suit.Unset, CardsCore.Cards.Rank.Unset, (sbyte)deckNum, false);
            }
            if (arrange)
            {
                Arrange(0, false, 0f, 0f, 0f, 0f, false);
            }
        }
        public void A(Cards owner, string name, int maxCards, int numCards, bool visible, bool faceUp, float x, float y, float z, bool arrange, AlignType align, int slots,
            float spreadX, float spreadY, float fanTurn, float fanDrop, bool rotateReverse, int angle, int deckNum) =>
            Init(owner, name, maxCards, numCards, visible, faceUp, x, y, z, arrange, align, slots, spreadX, spreadY, fanTurn, fanDrop, rotateReverse, angle, deckNum);

        public int CardCount() => Info.NumCards;
        public int f() => CardCount();
        public int Count() => CardCount();
        public bool IsEmpty() => Info.NumCards == 0;
        public int MaxCards() => Info.MaxCards;
        public int R() => MaxCards();

        /// <summary>
        /// The card in slot index; pastCount allows the slots up to MaxCards. Null (logged) outside.
        /// </summary>
        public Card GetCard(int index, bool pastCount = false)
        {
            if (index < 0 || index >= (pastCount ? Info.MaxCards : Info.NumCards))
            {
                Logger.Error(Name + ' ' + index + '/' + Info.NumCards);
                return null;
            }
            while (Cards.Count <= index)
            {
                Cards.Add(new Card(Owner) { Group = this });
            }
            return Cards[index];
        }
        public Card A(int index) => GetCard(index);
        public Card A(int index, bool pastCount) => GetCard(index, pastCount);
        public Card B(short index) => GetCard(index);
        public Card CardAt(int index) => GetCard(index);

        /// <summary>
        /// The top card; null when the group is empty (logged with log).
        /// </summary>
        public Card Last(bool log)
        {
            if (Info.NumCards == 0)
            {
                if (log)
                {
                    Logger.Error(Name);
                }
                return null;
            }
            return GetCard(Info.NumCards - 1);
        }

        /// <summary>
        /// Puts a copy of card on top (see Card.CopyFrom). Without copyPosition the card takes the
        /// place the layout gave the slot. False (logged) when the group is full.
        /// </summary>
        public bool AddCard(Card card, bool copyPosition, bool clearAnim, bool refresh)
        {
            if (card == null || Info.NumCards >= Info.MaxCards)
            {
                Logger.Error(Name + ' ' + Info.MaxCards);
                return false;
            }
            Card slot = GetCard(Info.NumCards, true);
            Vector3 place = slot.RestPosition;
            slot.CopyFrom(card, false, clearAnim, false);
            if (!copyPosition)
            {
                slot.Position = place;
                slot.RestPosition = place;
            }
            if (refresh)
            {
                slot.UpdateTransform();
            }
            Info.NumCards++;
            if (Info.NumCards >= Info.Slots)
            {
                Info.Slots = 0;
            }
            return true;
        }
        public bool A(Card card, bool copyPosition, bool clearAnim, bool refresh) => AddCard(card, copyPosition, clearAnim, refresh);
        public bool Add(Card card, bool copyPosition, bool clearAnim, bool refresh) => AddCard(card, copyPosition, clearAnim, refresh);

        /// <summary>
        /// Adds a new card of that face on top; arrange lays the group out again.
        /// </summary>
        public bool AddNew(bool faceUp, Cards.Suit suit, Cards.Rank rank, sbyte deckNum, bool arrange)
        {
            bool added = AddCard(new Card(Owner) { FaceUp = faceUp, Suit = suit, Rank = rank, DeckNum = deckNum }, false, true, true);
            if (added && arrange)
            {
                Arrange(0, false, 0f, 0f, 0f, 0f, false);
            }
            return added;
        }
        public bool A(bool faceUp, Cards.Suit suit, Cards.Rank rank, sbyte deckNum, bool arrange) => AddNew(faceUp, suit, rank, deckNum, arrange);

        /// <summary>
        /// Takes the card out of slot index and closes the gap (the slot object moves to the end).
        /// </summary>
        public bool RemoveAt(int index, bool log)
        {
            if (index < 0 || index >= Info.NumCards)
            {
                if (log)
                {
                    Logger.Error(Name + ' ' + index);
                }
                return false;
            }
            Card slot = Cards[index];
            Cards.RemoveAt(index);
            Cards.Add(slot);
            Info.NumCards--;
            return true;
        }
        public bool A(short index, bool log) => RemoveAt(index, log);

        /// <summary>
        /// Removes the first card from start on with that face.
        /// </summary>
        public bool Remove(CardBasic card, int start, bool log)
        {
            for (int i = Math.Max(start, 0); i < Info.NumCards; i++)
            {
                if (Cards[i].Matches(card))
                {
                    return RemoveAt(i, log);
                }
            }
            if (log)
            {
                Logger.Error(Name + ' ' + card);
            }
            return false;
        }

        /// <summary>
        /// Drops the top card, one put on only to lay the group out for its final count: the count
        /// stays reserved (Slots) until cards fill it again.
        /// </summary>
        public void PrepareLayout()
        {
            if (Info.NumCards > 0)
            {
                Info.Slots = Math.Max(Info.Slots, Info.NumCards);
                Info.NumCards--;
            }
        }
        public void U() => PrepareLayout();

        public void Clear()
        {
            Info.NumCards = 0;
            Info.Slots = 0;
        }
        public void t() => Clear();

        /// <summary>
        /// Rebuilds every card's matrix; arrange lays the group out again first.
        /// </summary>
        public void Refresh(bool arrange)
        {
            if (arrange)
            {
                Arrange(0, false, 0f, 0f, 0f, 0f, false);
            }
            for (int i = 0; i < Cards.Count; i++)
            {
                Cards[i].UpdateTransform();
            }
        }

        /// <summary>
        /// Lays the group out for that many slots now (a card about to arrive gets its place).
        /// </summary>
        public void Reserve(int slots)
        {
            Info.Slots = slots;
            Arrange(0, false, 0f, 0f, 0f, 0f, false);
        }
        public void A(short slots) => Reserve(slots);

        /// <summary>
        /// The index of the first card with that face (null when absent, logged with log).
        /// </summary>
        public short? IndexOf(CardBasic card, bool log)
        {
            for (short i = 0; i < Info.NumCards; i++)
            {
                if (Cards[i].Matches(card))
                {
                    return i;
                }
            }
            if (log)
            {
                Logger.Warn(Name + ' ' + card);
            }
            return null;
        }
        public short? A(CardBasic card, bool log) => IndexOf(card, log);

        public bool Contains(Cards.Suit suit, Cards.Rank rank)
        {
            for (int i = 0; i < Info.NumCards; i++)
            {
                if (Cards[i].Matches(suit, rank))
                {
                    return true;
                }
            }
            return false;
        }
        public bool A(Cards.Suit suit, Cards.Rank rank) => Contains(suit, rank);
        public bool Contains(CardBasic card) => Contains(card.Suit, card.Rank);
        public bool A(CardBasic card) => Contains(card);

        public bool HasSuit(Cards.Suit suit)
        {
            for (int i = 0; i < Info.NumCards; i++)
            {
                if (Cards[i].Suit == suit)
                {
                    return true;
                }
            }
            return false;
        }
        public bool A(Cards.Suit suit) => HasSuit(suit);

        /// <summary>
        /// True when the group holds exactly these cards in this order.
        /// </summary>
        public bool SameCards(CardBasicGroup cards)
        {
            if (cards == null || cards.NumCards != Info.NumCards)
            {
                return false;
            }
            for (int i = 0; i < Info.NumCards; i++)
            {
                if (!Cards[i].Matches(cards[i]))
                {
                    return false;
                }
            }
            return true;
        }
        public bool A(CardBasicGroup cards) => SameCards(cards);

        public void MoveTo(Vector3 pos, float angle)
        {
            Info.Pos = pos;
            Info.Angle = angle;
        }

        /// <summary>
        /// Puts the group at (x, y); arrange lays it out again.
        /// </summary>
        public void SetPlace(float x, float y, bool arrange)
        {
            Info.Pos.X = x;
            Info.Pos.Y = y;
            if (arrange)
            {
                Arrange(0, false, 0f, 0f, 0f, 0f, false);
            }
        }
        public void A(float x, float y, bool arrange) => SetPlace(x, y, arrange);

        /// <summary>
        /// Gives the group to a card view (its size and art) and lays it out.
        /// </summary>
        public void Attach(Cards owner)
        {
            Owner = owner;
            foreach (Card card in Cards)
            {
                card.Owner = owner;
            }
            Arrange(0, false, 0f, 0f, 0f, 0f, false);
        }
        public void b(Cards owner) => Attach(owner);

        public Matrix GetWorldMatrix() => Matrix.CreateRotationZ(Info.Angle) * Matrix.CreateTranslation(Info.Pos);

        /// <summary>
        /// Places the cards in the group's frame by Align: count slots (0 or less: the cards held,
        /// or the reserved slots when more). applyOffsets uses left/top as the step between cards
        /// and right/bottom as the fan's turn and drop instead of the group's own; reverse lays the
        /// cards out from the other end. Each card sits a card depth above the one before.
        /// </summary>
        public void Arrange(int count, bool applyOffsets, float left, float top, float right, float bottom, bool reverse)
        {
            if (Info.Align == AlignType.None)
            {
                return;
            }
            int n = Math.Min(count > 0 ? count : Math.Max(Info.NumCards, Info.Slots), Info.MaxCards);
            float stepX = applyOffsets ? left : Info.SpreadX;
            float stepY = applyOffsets ? top : Info.SpreadY;
            float turn = MathHelper.ToRadians(applyOffsets ? right : Info.FanTurn);
            float drop = applyOffsets ? bottom : Info.FanDrop;
            float depth = Owner == null ? 0.02f : Owner.CardScale.Z;
            for (int i = 0; i < n; i++)
            {
                Card card = GetCard(i, true);
                float k = (reverse ? n - 1 - i : i) - (n - 1) / 2f;
                Vector3 pos = new Vector3(k * stepX, k * stepY, i * depth);
                float angle = 0f;
                switch (Info.Align)
                {
                    case AlignType.Stacked:
                        pos = new Vector3(0f, 0f, i * depth);
                        break;
                    case AlignType.HorzFanTop:
                        pos.Y += k * k * drop;
                        angle = k * turn;
                        break;
                    case AlignType.HorzFanBottom:
                    case AlignType.HorzSpreadFan1:
                    case AlignType.HorzSpreadFan2:
                        pos.Y -= k * k * drop;
                        angle = -k * turn;
                        break;
                }
                card.Position = pos;
                card.RestPosition = pos;
                card.Rotation = new Vector3(0f, 0f, angle);
                card.UpdateTransform();
            }
        }
        public void A(int count, bool applyOffsets, float left, float top, float right, float bottom, bool reverse) => Arrange(count, applyOffsets, left, top, right, bottom, reverse);
        public void Select(int count, bool applyOffsets, float left, float top, float right, float bottom, bool reverse) => Arrange(count, applyOffsets, left, top, right, bottom, reverse);

        /// <summary>
        /// Draws the group's cards through its card view (nothing when hidden or without one).
        /// </summary>
        public void Draw()
        {
            if (Info.Visible && Owner != null)
            {
                Owner.DrawGroup(this);
            }
        }
        public void o() => Draw();
    }
}
