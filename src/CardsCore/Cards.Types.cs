namespace CardsCore
{
    /// <summary>
    /// The card value types shared by every part of Cards. They sit in their own part so that the
    /// game rules and the AI compile without the drawing half.
    /// </summary>
    public partial class Cards
    {
        /// <summary>
        /// The suit numbers index per-suit arrays (0 to 3); Unset is outside that range.
        /// </summary>
        public enum Suit : sbyte
        {
            Unset = -1,
            Hearts = 0,
            Spades = 1,
            Diamonds = 2,
            Clubs = 3
        }

        /// <summary>
        /// The number of a rank is its face value, the ace counting 14 (AceHigh, also named Ace) or
        /// 1 (AceLow). Unset is below every rank, so it loses every comparison.
        /// </summary>
        public enum Rank : sbyte
        {
            Unset = 0,
            AceLow = 1,
            Two = 2,
            Three = 3,
            Four = 4,
            Five = 5,
            Six = 6,
            Seven = 7,
            Eight = 8,
            Nine = 9,
            Ten = 10,
            Jack = 11,
            Queen = 12,
            King = 13,
            AceHigh = 14,
            Ace = AceHigh
        }

        /// <summary>
        /// How a deck is shuffled; stored as a number in the saved game.
        /// </summary>
        public enum ShuffleMethod : sbyte
        {
            Random = 0
        }
    }
}
