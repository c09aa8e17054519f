// Stand-in for the platform store (in-app billing) that sells the decks pack: the store is outside
// this program and is not rebuilt. It answers that the pack is not paid for; only a test's own call
// to SetPaid changes that answer.
namespace CardsCore
{
    public static class DecksPackStore
    {
        private static bool paid;

        /// <summary>
        /// True once the store has taken payment for the decks pack.
        /// </summary>
        public static bool IsPaid() => paid;

        /// <summary>
        /// For tests only: what the store answers from now on.
        /// </summary>
        public static void SetPaid(bool value) => paid = value;
    }
}
