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
    }

    public static class CardCounter
    {
        public static int Count(CardBasicGroup group, bool log) => CardGroupUtil.Count(group, log);
    }

    public static class s
    {
        public static sbyte a(CardBasicGroup group, bool log) => (sbyte)CardGroupUtil.Count(group, log);
        public static int A(CardBasicGroup group, bool log) => CardGroupUtil.Count(group, log);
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
