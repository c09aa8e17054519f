using CardGame;
using Layouts;

namespace App.Display
{
    /// <summary>
    /// The advert shown over the table when a game starts: which kind and where
    /// (SoundInfo.RenderOptions), and whether the player gets it (Request.BmB). No advert service
    /// is part of this build, so none is ever available and the table shows nothing.
    /// </summary>
    public static class ad
    {
        public enum coy { Interstitial, BMN = Interstitial }
        public enum coz { GameStart, BMV = GameStart }

        /// <summary>The advert settings of the running game (SoundInfo.TO).</summary>
        public class Request
        {
            public coy Kind;
            public coz Placement;
            /// <summary>The player is shown adverts.</summary>
            public bool BmB;
        }

        public static bool IsAvailable() => false;
        public static bool A() => IsAvailable();

        /// <summary>Shows the advert of request over view; only called when one is available.</summary>
        public static void Show(DeviceProfile device, PageRequest view, Request request) => App.Packing.Logger.Warn("no advert service");
        public static void A(DeviceProfile device, PageRequest view, Request request) => Show(device, view, request);
    }
}
