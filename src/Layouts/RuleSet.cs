using System;
using Engine;
using Microsoft.Xna.Framework;

namespace Layouts
{
    /// <summary>
    /// The host's view settings (DeviceProfile.YO): the window size in pixels, the canvas the game
    /// lays out on (at least 640x480 units, stretched along the longer side of the window), the
    /// UI scale, the debug-bounds flag and the timing and window flags the host applies.
    /// </summary>
    public class RuleSet
    {
        public delegate void cxa(RuleSet settings);

        /// <summary>Shows the outlines of laid-out panels.</summary>
        public bool aCx;
        /// <summary>The size of UI elements relative to their canvas-unit sizes.</summary>
        public float aCN = 1f;
        public bool VSync = true;
        public bool FixedTimeStep = true;
        public bool Resizable;
        /// <summary>The window fills the screen (the host keeps it up to date).</summary>
        public bool aCl;
        public bool IsFullScreen { get => aCl; set => aCl = value; }
        int pixelWidth = 960;
        int pixelHeight = 720;
        event cxa ViewChanged;
        /// <summary>Raised when a flag the host applies to the window changes.</summary>
        internal event Action Changed;

        public bool ShowLayoutBounds { get => aCx; set => aCx = value; }
        public bool DebugBounds { get => aCx; set => aCx = value; }
        public bool DebugMode { get => aCx; set => aCx = value; }
        public bool canManualMove { get => aCx; set => aCx = value; }
        public bool DragEnabled { get => aCx; set => aCx = value; }
        public bool focusExclusive { get => aCx; set => aCx = value; }

        /// <summary>The back buffer in pixels.</summary>
        public IDimension GetPixelSize() => new IDimension(0, 0, pixelWidth, pixelHeight);
        public IDimension A() => GetPixelSize();
        /// <summary>Pixels per canvas unit.</summary>
        public float GetScale() => Math.Min(pixelWidth / DeviceProfile.CanvasWidth, pixelHeight / DeviceProfile.CanvasHeight);
        /// <summary>The canvas size in canvas units.</summary>
        public Size GetScreenSize() => new Size(pixelWidth / GetScale(), pixelHeight / GetScale());
        public Size a() => GetScreenSize();
        /// <summary>The canvas area in canvas units.</summary>
        public Dimension GetScreenArea()
        {
            Size s = GetScreenSize();
            return new Dimension(0f, 0f, s.W, s.H);
        }
        public Dimension C() => GetScreenArea();
        public Vector2 GetCentre()
        {
            Size s = GetScreenSize();
            return new Vector2(s.W / 2f, s.H / 2f);
        }
        public Vector2 B() => GetCentre();

        internal void SetPixelSize(int width, int height)
        {
            if (width <= 0 || height <= 0 || (width == pixelWidth && height == pixelHeight))
                return;
            pixelWidth = width;
            pixelHeight = height;
            NotifyViewChanged();
        }
        /// <summary>Tells the view handlers to lay out again.</summary>
        public void NotifyViewChanged() => ViewChanged?.Invoke(this);

        public void AddViewChangedHandler(cxa handler) => ViewChanged += handler;
        public void A(cxa handler) => AddViewChangedHandler(handler);
        public void RemoveViewChangedHandler(cxa handler) => ViewChanged -= handler;
        public void a(cxa handler) => RemoveViewChangedHandler(handler);

        public void SetTiming(bool vsync, bool fixedTimeStep)
        {
            VSync = vsync;
            FixedTimeStep = fixedTimeStep;
            Changed?.Invoke();
        }
        public void A(bool vsync, bool fixedTimeStep) => SetTiming(vsync, fixedTimeStep);
        public void SetResizable(bool resizable)
        {
            Resizable = resizable;
            Changed?.Invoke();
        }
        public void A(bool resizable) => SetResizable(resizable);
    }
}
