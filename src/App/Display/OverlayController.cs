using Layouts;

namespace App.Display
{
    /// <summary>
    /// The views of the table: the one the player chose (kept in the table settings) and the one
    /// shown now. Views 10 and 11 are the table's own (start and end of a game), never a player's
    /// choice.
    /// </summary>
    public class OverlayController
    {
        public class CameraOptions
        {
            public short Current;
        }

        public const int ViewCount = 12;

        private readonly DeviceProfile device;
        public CameraOptions sj = new CameraOptions();
        public short Active;

        public OverlayController(DeviceProfile device, CameraOptions options)
        {
            this.device = device;
            if (options != null)
            {
                sj = options;
            }
        }

        /// <summary>
        /// A player's choice of a table view is dropped back to the first view.
        /// </summary>
        public static void ExcludeView(CameraOptions options, int view)
        {
            if (options != null && options.Current == view)
            {
                options.Current = 0;
            }
        }
        public static void A(CameraOptions options, int view) => ExcludeView(options, view);

        /// <summary>
        /// Shows a view (-1 the player's), then runs done.
        /// </summary>
        public void Show(int view, System.Action done)
        {
            Active = (short)(view < 0 || view >= ViewCount ? sj.Current : view);
            done?.Invoke();
        }
        public void A(int view) => Show(view, null);
        public void A(int view, System.Action done) => Show(view, done);

        /// <summary>
        /// Back to the player's view at once.
        /// </summary>
        public void ShowPlayerView()
        {
            Active = sj.Current;
        }
        public void c() => ShowPlayerView();
        public void b() => ShowPlayerView();

        public void ResetOptions()
        {
            sj.Current = 0;
            Active = 0;
        }
        public void B() => ResetOptions();
        public void C() => ResetOptions();
    }
}
