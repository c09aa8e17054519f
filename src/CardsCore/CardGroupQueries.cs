using System;
using App.Packing;
using CardsCore;

namespace App.Chat
{
    /// <summary>
    /// Null-safe counts of the saved-state card groups.
    /// </summary>
    public static class CardGroupUtil
    {
        /// <summary>
        /// The number of held cards; a null group counts 0 and is reported when log is set.
        /// </summary>
        public static int Count(CardBasicGroup group, bool log)
        {
            if (group == null)
            {
                if (log)
                {
                    Logger.ReportNull(null);
                }
                return 0;
            }
            return group.NumCards;
        }

        public static bool IsEmpty(CardBasicGroup group, bool log) => Count(group, log) == 0;

        public const int DeckSize = 52;

        /// <summary>
        /// Fills the group with count cards of a standard deck, suit by suit from Hearts and Two to
        /// Ace within each suit (52 gives the whole deck). With clear set the group is emptied first.
        /// </summary>
        public static void Fill(CardBasicGroup deck, int count, bool clear)
        {
            if (clear)
            {
                deck.Clear(true);
            }
            for (int i = 0; i < count; i++)
            {
                deck.Add(new CardBasic { Suit = (Cards.Suit)(i / 13 % 4), Rank = (Cards.Rank)(i % 13 + (int)Cards.Rank.Two) }, false);
            }
        }

        /// <summary>
        /// True when the deck holds valid, different cards: the whole deck, or with players the
        /// most cards that deal evenly among them (51 for three). A failed check is logged with log.
        /// </summary>
        public static bool IsFullDeck(CardBasicGroup deck, bool log, int? players)
        {
            bool full = CardBasicGroup.IsComplete(deck, players == null ? DeckSize : DeckSize - DeckSize % players.Value);
            if (!full && log)
            {
                Logger.Error(deck?.ToString());
            }
            return full;
        }

        /// <summary>
        /// Shuffles the deck when shuffle is set: between minPasses and maxPasses random passes (cuts
        /// would change nothing after a random order); with seeded set the order comes from seed.
        /// Random is the only method there is, so it is the one used.
        /// </summary>
        public static void Shuffle(CardBasicGroup deck, Cards.ShuffleMethod method, out Cards.ShuffleMethod used, bool shuffle, int minPasses, int maxPasses, int cuts, bool seeded, uint seed, bool log)
        {
            used = Cards.ShuffleMethod.Random;
            if (!shuffle)
            {
                return;
            }
            Random random = seeded ? new Random((int)seed) : new Random();
            int n = deck.NumCards;
            for (int pass = random.Next(minPasses, maxPasses + 1); pass > 0; pass--)
            {
                for (int i = n - 1; i > 0; i--)
                {
                    int j = random.Next(i + 1);
                    (deck[i], deck[j]) = (deck[j], deck[i]);
                }
            }
            if (log)
            {
                Logger.Info(deck.Describe());
            }
        }

        /// <summary>
        /// Logs the cards of the group after label, in suit and rank order when sorted is set.
        /// </summary>
        public static void LogCards(CardBasicGroup group, string label, bool sorted)
        {
            Logger.Info(label + ' ' + group?.ToDisplayString(sorted));
        }
    }

    public static class CardCounter
    {
        public static int Count(CardBasicGroup group, bool log) => CardGroupUtil.Count(group, log);
    }

    public static class s
    {
        public static sbyte a(CardBasicGroup group, bool log) => (sbyte)CardGroupUtil.Count(group, log);
        public static int A(CardBasicGroup group, bool log) => CardGroupUtil.Count(group, log);
        public static void A(CardBasicGroup deck, int count, bool clear) => CardGroupUtil.Fill(deck, count, clear);
        public static bool A(CardBasicGroup deck, bool log, int? players) => CardGroupUtil.IsFullDeck(deck, log, players);
        public static void A(CardBasicGroup deck, Cards.ShuffleMethod method, out Cards.ShuffleMethod used, bool shuffle, int minPasses, int maxPasses, int cuts, bool seeded, uint seed, bool log) => CardGroupUtil.Shuffle(deck, method, out used, shuffle, minPasses, maxPasses, cuts, seeded, seed, log);
        public static void A(CardBasicGroup group, string label, bool sorted) => CardGroupUtil.LogCards(group, label, sorted);
    }

    /// <summary>
    /// The AI's queries on a card group, under the names TrickPlayer calls them by.
    /// </summary>
    public static class S
    {
        public static CardAtomGroup A(CardAtomGroup group, Cards.Suit suit, string name) => group.OfSuit(suit, name);
        public static CardAtomGroup A(CardAtomGroup group, Cards.Rank rank, string name) => group.Above(rank, name);
        public static CardAtomGroup a(CardAtomGroup group, Cards.Rank rank, string name) => group.Below(rank, name);
        public static CardAtomGroup A(CardAtomGroup group, CardAtom card, string name) => group.Above(card, name);
        public static Cards.Rank? A(CardAtomGroup group) => group.GetHighestCard()?.Rank;
        public static Cards.Rank? a(CardAtomGroup group) => group.GetLowestCard()?.Rank;
        public static Cards.Rank? A(CardAtomGroup group, Cards.Suit suit) => group.HighestOfSuit(suit)?.Rank;

        /// <summary>
        /// The number of cards; a null group counts 0 and is reported when log is set.
        /// </summary>
        public static int A(CardAtomGroup group, bool log)
        {
            if (group == null)
            {
                if (log)
                {
                    Logger.ReportNull(null);
                }
                return 0;
            }
            return group.NumCards;
        }
    }
}
