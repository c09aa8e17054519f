namespace CardsCore
{
    public partial class Card
    {
        /// <summary>
        /// The short name of a card: the rank's number from Two to Ten, else the first letter of
        /// the rank's name, then the first letter of the suit's name (Ten of Hearts is 10H).
        /// </summary>
        public static string Name(Cards.Suit suit, Cards.Rank rank)
        {
            string rankText = (rank >= Cards.Rank.Two && rank <= Cards.Rank.Ten) ? ((int)rank).ToString() : rank.ToString().Substring(0, 1);
            return rankText + suit.ToString()[0];
        }
        public static string C(Cards.Suit suit, Cards.Rank rank) => Name(suit, rank);
    }
}
