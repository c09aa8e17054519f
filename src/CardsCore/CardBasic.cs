using System;
using System.Text;
using App.Packing;
using ProtoBuf;

namespace CardsCore
{
    /// <summary>
    /// One card as the saved and sent game state holds it: a value type of suit and rank. The
    /// default value (rank Unset) is an empty slot.
    /// </summary>
    [ProtoContract]
    public struct CardBasic
    {
        [ProtoMember(1)]
        public Cards.Suit Suit;
        [ProtoMember(2)]
        public Cards.Rank Rank;

        /// <summary>
        /// The face of a drawn card; a null card gives an empty slot (reported).
        /// </summary>
        public CardBasic(CardBasic card)
        {
            Suit = card.Suit;
            Rank = card.Rank;
        }

        public CardBasic(Card card)
        {
            Suit = Cards.Suit.Unset;
            Rank = Cards.Rank.Unset;
            CopyFrom(card);
        }

        /// <summary>
        /// Takes the face of a drawn card; false (reported) for a null card.
        /// </summary>
        public bool CopyFrom(Card card)
        {
            if (card == null)
            {
                Logger.ReportNull(null);
                return false;
            }
            Suit = card.Suit;
            Rank = card.Rank;
            return true;
        }
        public bool A(Card card) => CopyFrom(card);

        public bool IsValid()
        {
            return Suit >= Cards.Suit.Hearts && Suit <= Cards.Suit.Clubs && Rank >= Cards.Rank.AceLow && Rank <= Cards.Rank.AceHigh;
        }
        public bool a() => IsValid();

        /// <summary>
        /// Checks the suit and/or the rank; with log, a failed check is logged.
        /// </summary>
        public bool IsValid(bool checkSuit, bool checkRank, bool log)
        {
            bool valid = (!checkSuit || (Suit >= Cards.Suit.Hearts && Suit <= Cards.Suit.Clubs)) && (!checkRank || (Rank >= Cards.Rank.AceLow && Rank <= Cards.Rank.AceHigh));
            if (!valid && log)
            {
                Logger.Error(ToString());
            }
            return valid;
        }
        public bool A(bool checkSuit, bool checkRank, bool log) => IsValid(checkSuit, checkRank, log);

        /// <summary>
        /// True for an empty slot (rank Unset).
        /// </summary>
        public bool IsEmpty()
        {
            return Rank == Cards.Rank.Unset;
        }
        public bool B() => IsEmpty();

        public bool IsSuit(Cards.Suit suit)
        {
            return Suit == suit;
        }

        public bool Matches(Cards.Suit suit, Cards.Rank rank)
        {
            return Suit == suit && Rank == rank;
        }
        public bool a(Cards.Suit suit, Cards.Rank rank) => Matches(suit, rank);

        public bool SameAs(in CardBasic other)
        {
            return Suit == other.Suit && Rank == other.Rank;
        }
        public bool a(in CardBasic other) => SameAs(other);

        /// <summary>
        /// SameAs; with log, a difference is logged.
        /// </summary>
        public bool IsSameAs(in CardBasic other, bool log)
        {
            bool same = SameAs(other);
            if (!same && log)
            {
                Logger.Error(ToString() + ' ' + other);
            }
            return same;
        }

        public void Assign(in CardBasic other)
        {
            Suit = other.Suit;
            Rank = other.Rank;
        }
        public void A(in CardBasic other) => Assign(other);

        /// <summary>
        /// Makes the card an empty slot.
        /// </summary>
        public void Clear()
        {
            Suit = Cards.Suit.Unset;
            Rank = Cards.Rank.Unset;
        }
        public void A() => Clear();

        public override string ToString()
        {
            return Card.Name(Suit, Rank);
        }
    }

    /// <summary>
    /// A fixed number of card slots, of which the first NumCards hold cards. The slot array (so the
    /// capacity), the count and the name are what protobuf stores.
    /// </summary>
    [ProtoContract]
    public class CardBasicGroup
    {
        [ProtoMember(1)]
        private CardBasic[] slots;
        [ProtoMember(2)]
        private int count;
        [ProtoMember(3)]
        public string Name;
        /// <summary>
        /// A growable group makes room when it is full instead of refusing the card.
        /// </summary>
        private bool growable;

        public int NumCards => count;
        public int MaxCards => slots == null ? 0 : slots.Length;

        /// <summary>
        /// The held cards (slots 0 to NumCards - 1), without copying them.
        /// </summary>
        public ArraySegment<CardBasic> AllCards => slots == null ? new ArraySegment<CardBasic>(Array.Empty<CardBasic>()) : new ArraySegment<CardBasic>(slots, 0, count);

        public ref CardBasic this[int index] => ref slots[index];

        /// <summary>
        /// For protobuf: no slots until the stored ones are read.
        /// </summary>
        public CardBasicGroup()
        {
        }

        public CardBasicGroup(int capacity, string name = null, bool growable = false)
        {
            slots = new CardBasic[capacity];
            Name = name;
            this.growable = growable;
        }

        /// <summary>
        /// Copies the slots; name and growable default to the source's. A null source is reported
        /// and gives an empty group without slots.
        /// </summary>
        public CardBasicGroup(CardBasicGroup source, string name = null, bool? growable = null)
        {
            if (source == null)
            {
                Logger.ReportNull(null);
                Name = name;
                this.growable = growable ?? false;
                return;
            }
            slots = source.slots == null ? null : (CardBasic[])source.slots.Clone();
            count = source.count;
            Name = name ?? source.Name;
            this.growable = growable ?? source.growable;
        }

        /// <summary>
        /// The first count cards of an array (all when null) in a group of the given capacity
        /// (count when null).
        /// </summary>
        public CardBasicGroup(CardBasic[] cards, int? count, int? capacity, string name, bool growable)
        {
            int n = count ?? (cards == null ? 0 : cards.Length);
            slots = new CardBasic[capacity ?? n];
            Name = name;
            this.growable = growable;
            for (int i = 0; i < n; i++)
            {
                Add(cards[i], false);
            }
        }

        /// <summary>
        /// True when the group has its slots and a count that fits them.
        /// </summary>
        public bool IsValid()
        {
            return slots != null && count >= 0 && count <= slots.Length;
        }
        public bool A() => IsValid();

        public CardBasic Get(int index)
        {
            return slots[index];
        }

        /// <summary>
        /// Null when the index is not one of the held cards.
        /// </summary>
        public CardBasic? GetOrNull(int index)
        {
            if (index < 0 || index >= count)
            {
                return null;
            }
            return slots[index];
        }

        /// <summary>
        /// The first card: the lead of a trick row, the lowest card of a sorted hand.
        /// </summary>
        public CardBasic StdPick()
        {
            return Get(0);
        }

        public int IndexOf(in CardBasic card)
        {
            for (int i = 0; i < count; i++)
            {
                if (slots[i].SameAs(card))
                {
                    return i;
                }
            }
            return -1;
        }

        public bool Contains(in CardBasic card) => IndexOf(card) >= 0;
        public bool A(CardBasic card) => Contains(card);
        public bool A(Card card) => Contains(new CardBasic(card));

        /// <summary>
        /// Adds the face of a drawn card (not unique).
        /// </summary>
        public bool AddCard(Card card) => Add(new CardBasic(card), false);

        /// <summary>
        /// With unique set, a card the group already holds is refused. A full group refuses the
        /// card (logged) unless it is growable.
        /// </summary>
        public bool Add(in CardBasic card, bool unique)
        {
            if (unique && Contains(card))
            {
                Logger.Error(Name + ' ' + card);
                return false;
            }
            if (count >= MaxCards)
            {
                if (!growable)
                {
                    Logger.Error(Name + ' ' + MaxCards);
                    return false;
                }
                Resize(Math.Max(1, MaxCards * 2));
            }
            slots[count++] = card;
            return true;
        }
        public bool A(in CardBasic card, bool unique) => Add(card, unique);

        /// <summary>
        /// Adds the cards of another group (not unique); false when one did not fit.
        /// </summary>
        public bool AddRange(CardBasicGroup other)
        {
            bool added = true;
            for (int i = 0; i < other.count; i++)
            {
                added &= Add(other.slots[i], false);
            }
            return added;
        }
        public bool A(CardBasicGroup other) => AddRange(other);

        /// <summary>
        /// Takes the card out and closes the gap; false (logged when asked) when it is not held.
        /// </summary>
        public bool Remove(CardBasic card, bool log)
        {
            return RemoveAt(IndexOf(card), log);
        }
        public bool A(CardBasic card, bool log) => Remove(card, log);

        public bool RemoveAt(int index, bool log)
        {
            if (index < 0 || index >= count)
            {
                if (log)
                {
                    Logger.Error(Name + ' ' + index);
                }
                return false;
            }
            Array.Copy(slots, index + 1, slots, index, count - index - 1);
            slots[--count] = default(CardBasic);
            return true;
        }

        public bool RemoveLast(bool log) => RemoveAt(count - 1, log);
        public bool a(bool log) => RemoveLast(log);

        /// <summary>
        /// Empties the group; wipe also blanks the slots.
        /// </summary>
        public void Clear(bool wipe)
        {
            if (wipe && slots != null)
            {
                Array.Clear(slots, 0, slots.Length);
            }
            count = 0;
        }
        public void B(bool wipe) => Clear(wipe);

        /// <summary>
        /// Changes the capacity, dropping the cards that no longer fit.
        /// </summary>
        public void Resize(int capacity)
        {
            Array.Resize(ref slots, capacity);
            count = Math.Min(count, capacity);
        }

        /// <summary>
        /// Orders the held cards by suit, then rank; descending reverses both.
        /// </summary>
        public void Sort(bool descending)
        {
            Array.Sort(slots, 0, count, System.Collections.Generic.Comparer<CardBasic>.Create((x, y) =>
            {
                int order = x.Suit != y.Suit ? x.Suit.CompareTo(y.Suit) : x.Rank.CompareTo(y.Rank);
                return descending ? -order : order;
            }));
        }

        /// <summary>
        /// A new group: with subtract, first without the cards of second (strict logs a card of
        /// second that first lacks); otherwise the cards of first followed by those of second. Null
        /// when either group is null.
        /// </summary>
        public static CardBasicGroup Merge(CardBasicGroup first, CardBasicGroup second, bool subtract, bool strict)
        {
            if (first == null || second == null)
            {
                Logger.ReportNull(null);
                return null;
            }
            CardBasicGroup output = new CardBasicGroup(first.count + (subtract ? 0 : second.count), first.Name, false);
            for (int i = 0; i < first.count; i++)
            {
                if (!subtract || !second.Contains(first.slots[i]))
                {
                    output.Add(first.slots[i], false);
                }
            }
            for (int i = 0; i < second.count; i++)
            {
                if (!subtract)
                {
                    output.Add(second.slots[i], false);
                }
                else if (strict && !first.Contains(second.slots[i]))
                {
                    Logger.Error(first.Name + ' ' + second.slots[i]);
                }
            }
            return output;
        }

        /// <summary>
        /// True when both groups hold the same cards: in the same order, or in any order with
        /// anyOrder. Two null groups match when bothNullEqual is set; compareCapacity also demands
        /// the same capacity. With log, a difference is logged under label.
        /// </summary>
        public static bool AreEqual(CardBasicGroup first, CardBasicGroup second, bool anyOrder, bool log, bool compareCapacity, bool bothNullEqual, string label)
        {
            bool equal;
            if (first == null || second == null)
            {
                equal = first == null && second == null && bothNullEqual;
            }
            else
            {
                equal = first.count == second.count && (!compareCapacity || first.MaxCards == second.MaxCards);
                for (int i = 0; equal && i < first.count; i++)
                {
                    equal = anyOrder ? second.Contains(first.slots[i]) : first.slots[i].SameAs(second.slots[i]);
                }
            }
            if (!equal && log)
            {
                Logger.Error(label + ' ' + first + ' ' + second);
            }
            return equal;
        }
        public static bool A(CardBasicGroup first, CardBasicGroup second, bool anyOrder, bool log, bool compareCapacity, bool bothNullEqual, string label) => AreEqual(first, second, anyOrder, log, compareCapacity, bothNullEqual, label);

        /// <summary>
        /// True when the group exists and holds exactly count valid, different cards.
        /// </summary>
        public static bool IsComplete(CardBasicGroup group, int count)
        {
            if (group == null || group.count != count)
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                if (!group.slots[i].IsValid() || group.IndexOf(group.slots[i]) != i)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>True when the group exists and holds at most max valid, different cards (a pass is told card by card: GroupState.IsValidFor).</summary>
        public static bool HoldsAtMost(CardBasicGroup group, int max) => group != null && group.count <= max && IsComplete(group, group.count);
        public static bool A(CardBasicGroup group, int max) => HoldsAtMost(group, max);

        /// <summary>
        /// The held cards separated by spaces.
        /// </summary>
        public string Describe()
        {
            return string.Join(" ", AllCards);
        }
        public string E() => Describe();

        /// <summary>
        /// The held cards with no separator.
        /// </summary>
        public string Encode()
        {
            return string.Concat(AllCards);
        }

        /// <summary>
        /// The held cards, in suit and rank order when sorted is set; the group is not changed.
        /// </summary>
        public string ToDisplayString(bool sorted)
        {
            if (!sorted)
            {
                return Describe();
            }
            CardBasicGroup copy = new CardBasicGroup(this);
            copy.Sort(false);
            return copy.Describe();
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder(Name);
            text.Append(' ').Append(count).Append('/').Append(MaxCards).Append(' ').Append(Describe());
            return text.ToString();
        }
    }
}
