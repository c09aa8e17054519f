namespace CardGame {
    using App.Packing;
    using CardsCore;
    using Layouts;
    using static App.Layouts2.ItemBrowser;
    using static StringResources.StringTable;
    using static CardsCore.Cards;

    /// <summary>
    /// Builds and checks the browser entry of the decks pack.
    /// </summary>
    internal static class CardRules {

        /// <summary>
        /// If the supplied table has a deck, this function returns the browser entry
        /// describing it; otherwise, or if the deck can't be described, it returns null.
        /// </summary>
        /// <param name="table">The table to check.</param>
        /// <param name="cardId">The id of the entry.</param>
        /// <param name="totalCards">The number of entries.</param>
        public static BrowserItem DealCard(TableController table, int cardId, out int totalCards) {
            // Only a single entry is available
            totalCards = 1;

            // Check the cardId parameter
            if (cardId < 0 || cardId >= totalCards) {
                // The rejected index is logged after the prefix; with one entry only 0 passes this
                // check.
                Logger.Error(CardIndexErrorPrefix() + cardId);
                return null;
            }

            // There must be a deck
            if (table.GetDeck() == null) {
                // With no deck there is nothing to describe, so no entry is returned.
                Logger.Error(DeckMissingMessage());
                return null;
            }

            // Return the only entry
            BrowserItem item = new BrowserItem {
                Kind = DecksPack, 
                Prefix = 'S', 
                Suffix = 'C',
                Code = DecksPackCode(), 
                ActionCode = DecksPackActionCode()
            };
            // When the description fails the half-built item is discarded and null is returned, so
            // callers never see an entry without a title.
            if (!table.GetDeck().TryGetDescription(out item.Title, out item.Subtitle, out item.Lines)) {
                return null;
            }
            // The action flag follows whether the pack is activated.
            item.HasAction = table.GetDeck().IsDlcActivated();
            return item;
        }

        /// <summary>
        /// True only for a decks-pack entry whose deck reports a just-completed purchase; a null
        /// entry, a missing deck or any other kind gives false.
        /// </summary>
        public static bool CanPlayCard(TableController table, BrowserItem cc) {
            if (cc is null)
            {
                Logger.Warning(null);
                return false;
            }

            if (cc.Kind == DecksPack)
            {
                // A missing deck gives null here, and comparing with true turns that into false.
                return table.GetDeck()?.HasDlcJustPurchased() == true;
            }

            string message = UnknownItemKindPrefix();
            ActionArgs kind = cc.Kind;
            Logger.Error(message + kind.ToString());
            return false;
        }
    }
}
