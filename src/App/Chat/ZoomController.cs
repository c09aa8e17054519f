using System.Collections.Generic;
using Layouts;

namespace App.Chat
{
    /// <summary>
    /// The table backgrounds: the sets to choose from (a list on touch devices, numbered sets on
    /// the desktop), the player's choice (kept in the table settings) and the background drawn.
    /// Without background art the table is cleared to its colour (view mode 0).
    /// </summary>
    public class ZoomController
    {
        public class SetsOptions
        {
            public bool Setup;
            public int CurSetDesktop;
            public sbyte WhichDesktop;
            public sbyte WhichMobile;
            public int CurSetPhone;
            public int CurSetTablet;
            public bool UsingCustomPhoto;
        }

        /// <summary>
        /// How the background is drawn: aVl 0 plain, 1 the texture BV; aVN the pointer shown
        /// over it.
        /// </summary>
        public class ViewState
        {
            public int aVl;
            public App.Display.at aVN;
        }

        public const int DesktopSets = 12;

        private readonly DeviceProfile device;
        public SetsOptions ax = new SetsOptions();
        public List<string> aX = new List<string>();
        public int aw = DesktopSets;
        public ViewState aV = new ViewState();
        public ActionCooldown BV;
        private int quality;

        public ZoomController(DeviceProfile device, SetsOptions options)
        {
            this.device = device;
            if (options != null)
            {
                ax = options;
            }
        }

        public void SelectListed(short index)
        {
            if (index >= 0 && index < aX.Count)
            {
                ax.CurSetPhone = index;
                Reload();
            }
        }
        public void A(short index) => SelectListed(index);

        public void SelectSet(short index)
        {
            if (index >= 0 && index < aw)
            {
                ax.CurSetDesktop = index;
                Reload();
            }
        }
        public void a(short index) => SelectSet(index);

        public void SetQuality(int value)
        {
            quality = value;
            Reload();
        }
        public void A(int value) => SetQuality(value);

        /// <summary>
        /// Draws the chosen background from now on: its texture when it is loaded, else plain.
        /// </summary>
        public void Reload()
        {
            aV.aVl = BV != null && BV.IsReady() ? 1 : 0;
        }
        public void g() => Reload();
        public void G() => Reload();
        public void a() => Reload();

        public void Release()
        {
            BV?.Release();
            BV = null;
            aV.aVl = 0;
        }
        public void I() => Release();
    }
}
