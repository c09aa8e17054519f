using Layouts;

namespace App.Display
{
    /// <summary>
    /// Sizes the cards for the table layout and loads the deck chosen in the presenter, in load
    /// steps while the table starts.
    /// </summary>
    public class DealController
    {
        /// <summary>
        /// Whether the deck is laid out in four columns.
        /// </summary>
        public delegate bool cso();

        public const float CardWidth = 2.5f;
        public const float CardHeight = 3.5f;
        public const float CardDepth = 0.02f;

        private readonly DeviceProfile device;
        private readonly MainMenuScreen menu;
        private readonly CardsCore.Cards cards;
        private readonly bool preload;
        private cso fourColumns;
        private DeviceProfile.Layout layout;
        private string loadedDeck;

        public DealController(DeviceProfile device, MainMenuScreen menu, CardsCore.Cards cards, bool preload)
        {
            this.device = device;
            this.menu = menu;
            this.cards = cards;
            this.preload = preload;
        }

        /// <summary>
        /// One load step: 1 when more follow, 0 when done, -1 on failure. The first step sizes
        /// the cards.
        /// </summary>
        public sbyte LoadStep(bool first, int step, bool log)
        {
            if (cards == null)
            {
                if (log)
                {
                    App.Packing.Logger.ReportNull(null);
                }
                return -1;
            }
            if (first)
            {
                ApplySize(0f, 0f, layout);
                return 1;
            }
            // The deck's art is drawn blank where it is missing, so nothing more loads here.
            return 0;
        }
        public sbyte A(bool first, int step, bool log) => LoadStep(first, step, log);

        public void ApplyLayout(cso isFourColumns, DeviceProfile.Layout value)
        {
            fourColumns = isFourColumns;
            layout = value;
        }
        public void A(cso isFourColumns, DeviceProfile.Layout value) => ApplyLayout(isFourColumns, value);

        /// <summary>
        /// Card size for the given area (0 for the standard size).
        /// </summary>
        public void ApplySize(float width, float height, DeviceProfile.Layout value)
        {
            layout = value;
            float w = width > 0f ? width : CardWidth;
            float h = height > 0f ? height : CardHeight;
            cards?.SetCardSizes(w, h, CardDepth, w, h, CardDepth);
        }
        public void A(float width, float height, DeviceProfile.Layout value) => ApplySize(width, height, value);

        /// <summary>
        /// Takes the presenter's deck; false when it names no deck.
        /// </summary>
        public bool ApplyPresenter(CardPresenter presenter)
        {
            if (presenter == null)
            {
                return false;
            }
            loadedDeck = presenter.ty.CurDeckNameDesktop;
            return true;
        }
        public bool a(CardPresenter presenter) => ApplyPresenter(presenter);

        public void Release()
        {
            loadedDeck = null;
        }
        public void c() => Release();
    }
}
