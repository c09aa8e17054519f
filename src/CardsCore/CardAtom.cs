using System.Collections.Generic;
using System.Linq;
using App.Packing;

namespace CardsCore
{
    /// <summary>
    /// One card as the AI and the self-play see it: a reference type, compared by suit and rank.
    /// </summary>
    public class CardAtom
    {
        public Cards.Suit Suit;
        public Cards.Rank Rank;

        public CardAtom(Cards.Suit suit, Cards.Rank rank)
        {
            Suit = suit;
            Rank = rank;
        }

        /// <summary>
        /// A null source is reported and gives an unset card.
        /// </summary>
        public CardAtom(CardAtom source)
        {
            if (source == null)
            {
                Logger.ReportNull(null);
                Suit = Cards.Suit.Unset;
                Rank = Cards.Rank.Unset;
                return;
            }
            Suit = source.Suit;
            Rank = source.Rank;
        }

        public bool IsValid()
        {
            return Suit >= Cards.Suit.Hearts && Suit <= Cards.Suit.Clubs && Rank >= Cards.Rank.AceLow && Rank <= Cards.Rank.AceHigh;
        }
        public bool A() => IsValid();

        public bool Matches(Cards.Suit suit, Cards.Rank rank)
        {
            return Suit == suit && Rank == rank;
        }
        public bool a(Cards.Suit suit, Cards.Rank rank) => Matches(suit, rank);

        public bool Matches(CardAtom other)
        {
            return other != null && Matches(other.Suit, other.Rank);
        }
        public bool a(CardAtom other) => Matches(other);

        public override string ToString()
        {
            return Card.Name(Suit, Rank);
        }
    }

    /// <summary>
    /// A named, growable list of AI cards. Cards are found and removed by suit and rank, so a copy
    /// of a card stands for the card itself.
    /// </summary>
    public class CardAtomGroup
    {
        public string Name;
        public List<CardAtom> Cards = new List<CardAtom>();

        public int NumCards => Cards.Count;

        public CardAtomGroup(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Copies every card. A null source is reported and gives an empty group.
        /// </summary>
        public CardAtomGroup(CardAtomGroup source, string name = null)
        {
            if (source == null)
            {
                Logger.ReportNull(null);
                Name = name;
                return;
            }
            Name = name ?? source.Name;
            foreach (CardAtom card in source.Cards)
            {
                Cards.Add(new CardAtom(card));
            }
        }

        public bool IsEmpty() => Cards.Count == 0;
        public bool A() => IsEmpty();
        public bool HasCards() => Cards.Count > 0;
        public bool a() => HasCards();

        /// <summary>
        /// With unique set, a card the group already holds is refused. A null card is refused too.
        /// </summary>
        public bool Add(CardAtom card, bool unique)
        {
            if (card == null)
            {
                Logger.ReportNull(null);
                return false;
            }
            if (unique && Contains(card))
            {
                Logger.Error(Name + ' ' + card);
                return false;
            }
            Cards.Add(card);
            return true;
        }
        public bool A(CardAtom card, bool unique) => Add(card, unique);
        public bool A(CardsCore.Cards.Suit suit, CardsCore.Cards.Rank rank, bool unique) => Add(new CardAtom(suit, rank), unique);

        public int IndexOf(CardsCore.Cards.Suit suit, CardsCore.Cards.Rank rank)
        {
            return Cards.FindIndex(card => card.Matches(suit, rank));
        }

        public bool Contains(CardsCore.Cards.Suit suit, CardsCore.Cards.Rank rank) => IndexOf(suit, rank) >= 0;
        public bool A(CardsCore.Cards.Suit suit, CardsCore.Cards.Rank rank) => Contains(suit, rank);
        public bool Contains(CardAtom card) => card != null && Contains(card.Suit, card.Rank);
        public bool A(CardAtom card) => Contains(card);

        /// <summary>
        /// Removes the card of that suit and rank; false when the group does not hold it.
        /// </summary>
        public bool Remove(CardsCore.Cards.Suit suit, CardsCore.Cards.Rank rank)
        {
            int index = IndexOf(suit, rank);
            if (index < 0)
            {
                return false;
            }
            Cards.RemoveAt(index);
            return true;
        }
        public bool a(CardsCore.Cards.Suit suit, CardsCore.Cards.Rank rank) => Remove(suit, rank);
        public bool B(CardsCore.Cards.Suit suit, CardsCore.Cards.Rank rank) => Remove(suit, rank);
        public bool Remove(CardAtom card) => card != null && Remove(card.Suit, card.Rank);
        public bool a(CardAtom card) => Remove(card);

        /// <summary>
        /// Null when the index is outside the group.
        /// </summary>
        public CardAtom CardAt(int index)
        {
            if (index < 0 || index >= Cards.Count)
            {
                return null;
            }
            return Cards[index];
        }
        public CardAtom A(int index) => CardAt(index);
        public CardAtom a(int index) => CardAt(index);

        /// <summary>
        /// Takes the card at index out of the group; null (logged when asked) when there is none.
        /// </summary>
        public CardAtom RemoveAt(int index, bool log)
        {
            CardAtom card = CardAt(index);
            if (card == null)
            {
                if (log)
                {
                    Logger.Error(Name + ' ' + index);
                }
                return null;
            }
            Cards.RemoveAt(index);
            return card;
        }
        public CardAtom TakeFirst(bool log) => RemoveAt(0, log);
        public CardAtom DrawTop(bool log) => RemoveAt(Cards.Count - 1, log);

        public void Clear() => Cards.Clear();
        public void C() => Clear();

        /// <summary>
        /// Fills the group with count cards of a standard deck, suit by suit from Hearts and Two to
        /// Ace within each suit (52 gives the whole deck). With clear set the group is emptied first.
        /// </summary>
        public void Fill(int count, bool clear)
        {
            if (clear)
            {
                Cards.Clear();
            }
            for (int i = 0; i < count; i++)
            {
                Cards.Add(new CardAtom((CardsCore.Cards.Suit)(i / 13 % 4), (CardsCore.Cards.Rank)(i % 13 + (int)CardsCore.Cards.Rank.Two)));
            }
        }

        /// <summary>
        /// Puts the cards in a random order (Fisher-Yates); with seeded set the order comes from
        /// seed, so the same seed always gives the same deal.
        /// </summary>
        public void Shuffle(bool seeded, int seed, bool log)
        {
            System.Random random = seeded ? new System.Random(seed) : System.Random.Shared;
            for (int i = Cards.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                CardAtom swap = Cards[i];
                Cards[i] = Cards[j];
                Cards[j] = swap;
            }
            if (log)
            {
                Log(Name);
            }
        }
        public void c() => Shuffle(false, 0, false);

        /// <summary>
        /// Orders by suit, then by rank within a suit; descending reverses both.
        /// </summary>
        public void Sort(bool descending)
        {
            Cards.Sort((x, y) =>
            {
                int order = x.Suit != y.Suit ? x.Suit.CompareTo(y.Suit) : x.Rank.CompareTo(y.Rank);
                return descending ? -order : order;
            });
        }
        public void B(bool descending) => Sort(descending);

        /// <summary>
        /// Orders by rank alone and keeps the present order among equal ranks, so after Sort the
        /// ties stay in suit order.
        /// </summary>
        public void SortByRank(bool descending)
        {
            Cards = (descending ? Cards.OrderByDescending(card => card.Rank) : Cards.OrderBy(card => card.Rank)).ToList();
        }
        public void b(bool descending) => SortByRank(descending);

        public CardAtom GetLowestCard()
        {
            CardAtom lowest = null;
            foreach (CardAtom card in Cards)
            {
                if (lowest == null || card.Rank < lowest.Rank)
                {
                    lowest = card;
                }
            }
            return lowest;
        }
        public CardAtom b() => GetLowestCard();

        public CardAtom GetHighestCard()
        {
            CardAtom highest = null;
            foreach (CardAtom card in Cards)
            {
                if (highest == null || card.Rank > highest.Rank)
                {
                    highest = card;
                }
            }
            return highest;
        }
        public CardAtom B() => GetHighestCard();

        public CardAtom GetRandomCard()
        {
            if (Cards.Count == 0)
            {
                return null;
            }
            return Cards[System.Random.Shared.Next(Cards.Count)];
        }

        /// <summary>
        /// The highest card of the suit, or null when the group holds none of it.
        /// </summary>
        public CardAtom HighestOfSuit(CardsCore.Cards.Suit suit)
        {
            CardAtom highest = null;
            foreach (CardAtom card in Cards)
            {
                if (card.Suit == suit && (highest == null || card.Rank > highest.Rank))
                {
                    highest = card;
                }
            }
            return highest;
        }
        public CardAtom A(CardsCore.Cards.Suit suit) => HighestOfSuit(suit);

        /// <summary>
        /// The cards of one suit, in the group's order, as a new group.
        /// </summary>
        public CardAtomGroup OfSuit(CardsCore.Cards.Suit suit, string name)
        {
            CardAtomGroup output = new CardAtomGroup(name);
            output.Cards.AddRange(Cards.FindAll(card => card.Suit == suit));
            return output;
        }

        /// <summary>
        /// The cards ranked above (or below) rank, as a new group.
        /// </summary>
        public CardAtomGroup Above(CardsCore.Cards.Rank rank, string name)
        {
            CardAtomGroup output = new CardAtomGroup(name);
            output.Cards.AddRange(Cards.FindAll(card => card.Rank > rank));
            return output;
        }
        public CardAtomGroup Below(CardsCore.Cards.Rank rank, string name)
        {
            CardAtomGroup output = new CardAtomGroup(name);
            output.Cards.AddRange(Cards.FindAll(card => card.Rank < rank));
            return output;
        }

        /// <summary>
        /// The cards of the card's suit ranked above it.
        /// </summary>
        public CardAtomGroup Above(CardAtom card, string name)
        {
            CardAtomGroup output = new CardAtomGroup(name);
            output.Cards.AddRange(Cards.FindAll(other => other.Suit == card.Suit && other.Rank > card.Rank));
            return output;
        }

        public string Describe()
        {
            return string.Join(" ", Cards);
        }
        public string e() => Describe();

        /// <summary>
        /// Writes the group, headed by label and its name, to the debug log.
        /// </summary>
        public void Log(string label)
        {
            Logger.Debug(label + Name + ' ' + Describe());
        }
        public void A(string label) => Log(label);
        public void B(string label) => Log(label);

        public override string ToString()
        {
            return Name + ' ' + Describe();
        }
    }
}
