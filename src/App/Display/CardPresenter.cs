using System;
using CardsCore;
using Layouts;

namespace App.Display
{
    /// <summary>
    /// The look of the cards: the deck and back chosen, the player's own backs and the print
    /// options (kept in the table settings), handed to the deck loader.
    /// </summary>
    public class CardPresenter
    {
        public class DecksOptions
        {
            public bool LockFourCols;
            public string[] UserCardBacksDesktop = new string[10];
            public string CurDeckNameDesktop;
            public short CurBackDesktop;
            public string PublishName;
            public bool PrintCardsBlurCards;
            public sbyte PrintCardsCardsShape;
            public sbyte PrintCardsImagesSize;

            public DecksOptions()
            {
            }

            /// <summary>
            /// The options for a deck; locked keeps the deck in four columns.
            /// </summary>
            public DecksOptions(Cards cards, bool locked)
            {
                LockFourCols = locked;
            }
        }

        private readonly DeviceProfile device;
        private readonly MainMenuScreen menu;
        private readonly Cards cards;
        private readonly DealController loader;
        private readonly Func<bool> canChange;
        public DecksOptions ty = new DecksOptions();

        public CardPresenter(DeviceProfile device, MainMenuScreen menu, Cards cards, DealController loader, Func<bool> canChange)
        {
            this.device = device;
            this.menu = menu;
            this.cards = cards;
            this.loader = loader;
            this.canChange = canChange;
        }

    }
}
