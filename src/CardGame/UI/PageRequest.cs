using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Layouts;

namespace CardGame
{
    /// <summary>
    /// The UI session of one device: the device profile, the layout pages are built for, the page
    /// factory, the skin registries SkinBuilder fills (ahI, ahi, ahF) and the popup prompt.
    /// </summary>
    public class PageRequest
    {
        /// <summary>Abstract input actions (keys, pad buttons) handed to controls.</summary>
        public enum InputAction
        {
            None,
            Confirm,
            Back,
            Menu,
            Options,
            NavLeft,
            NavRight,
            NavStart,
            NavEnd,
            MoveLeft,
            MoveRight,
            MoveStart,
            MoveEnd,
        }

        /// <summary>What changed in a control.</summary>
        public enum ChangeKind
        {
            Text,
            Value,
            Focus,
        }

        /// <summary>The answer to a popup prompt.</summary>
        public enum PopupResult
        {
            None = 0,
            Confirmed = 1,
            Declined = 2,
            bLF = Confirmed,
            bLG = Declined,
        }

        public delegate void PopupCallback(PopupResult result);

        /// <summary>Size and spacing values of one layout slot (SkinBuilder.ConfigureParticles fills them).</summary>
        public struct LayoutMetrics
        {
            public float bLn;
            public Vector2 bLo;
            public Vector2 bLU;
            public float bLQ, bLq, bLu, bLV, bLv, bLw, bLX, bLx, bLY, bLy, bLZ, bLz, blA, bla, blB, blb;
            public float blD, bld, blE, ble, blF, blf, blG, blg, bLR, bLr, blT, blt, blU, blu;
        }

        /// <summary>The five layout-metrics slots and their switches (ahF).</summary>
        public class MetricsTable
        {
            public bool bMb;
            public int bMC;
            public readonly LayoutMetrics[] bMO = new LayoutMetrics[5];
            public int blX;
            public bool blx;
        }

        /// <summary>
        /// Text shadows and glows (ahi): named sets, each mapping a style key to the scale and colour
        /// of the shadow drawn under text of that style.
        /// </summary>
        public class ShadowSet
        {
            public struct Shadow
            {
                public float ScaleX;
                public float ScaleY;
                public Engine.ColourRGBA Colour;
            }

            public readonly List<string> Names = new List<string>();
            public readonly List<Dictionary<string, Shadow>> Sets = new List<Dictionary<string, Shadow>>();

            /// <summary>Removes every set.</summary>
            public void Clear()
            {
                Names.Clear();
                Sets.Clear();
            }
            public void a() => Clear();

            /// <summary>Adds an empty set; returns its index.</summary>
            public int AddSet(string name)
            {
                Names.Add(name);
                Sets.Add(new Dictionary<string, Shadow>());
                return Sets.Count - 1;
            }
            public int A(string name) => AddSet(name);

            /// <summary>Sets the shadow of a style in one set, or in every set when set is -1. False for a set that does not exist.</summary>
            public bool SetShadow(int set, string key, float scaleX, float scaleY, Engine.ColourRGBA colour)
            {
                if (key == null || set < -1 || set >= Sets.Count)
                    return false;
                Shadow shadow = new Shadow { ScaleX = scaleX, ScaleY = scaleY, Colour = colour };
                for (int i = 0; i < Sets.Count; i++)
                    if (set == -1 || set == i)
                        Sets[i][key] = shadow;
                return true;
            }
            public bool A(int set, string key, float scaleX, float scaleY, Engine.ColourRGBA colour) => SetShadow(set, key, scaleX, scaleY, colour);
        }

        /// <summary>The device profile.</summary>
        public DeviceProfile aHW;
        public DeviceProfile Device { get => aHW; set => aHW = value; }
        public DeviceProfile Profile { get => aHW; set => aHW = value; }
        public DeviceProfile Session { get => aHW; set => aHW = value; }
        public DeviceProfile appSettings { get => aHW; set => aHW = value; }
        public DeviceProfile MenuStyle { get => aHW; set => aHW = value; }

        /// <summary>Skin elements: textures, regions, edges, insets and state tints.</summary>
        public HudRenderer ahI = new HudRenderer();
        /// <summary>Text shadows and glows.</summary>
        public ShadowSet ahi = new ShadowSet();
        /// <summary>Layout metrics.</summary>
        public MetricsTable ahF = new MetricsTable();

        private DeviceProfile.Layout layout;
        private readonly PageFactory factory;

        public PageRequest(DeviceProfile device, DeviceProfile.Layout layout)
        {
            aHW = device;
            this.layout = layout;
            factory = new PageFactory(this);
        }

        /// <summary>The factory that makes this session's pages.</summary>
        public PageFactory GetFactory() => factory;
        public PageFactory N() => GetFactory();
        public PageFactory GetPageFactory() => GetFactory();
        public PageFactory getLayout() => GetFactory();

        /// <summary>The device layout pages are built for.</summary>
        public DeviceProfile.Layout GetLayout() => layout;
        public DeviceProfile.Layout b() => GetLayout();
        public DeviceProfile.Layout size() => GetLayout();

        /// <summary>Changes the layout later pages are built for.</summary>
        public void SetLayout(DeviceProfile.Layout value) => layout = value;
    }
}
