using System;
using App.Display;
using Engine;
using Microsoft.Xna.Framework;

namespace Layouts
{
    /// <summary>
    /// A scroll over an area, on either axis: a value kept between a minimum and a maximum, moved
    /// by dragging the pointer in the area (the area's size stands for extent units), by a steady
    /// velocity, and, when springBack is set, eased back to its start over springSeconds after
    /// the drag ends.
    /// </summary>
    public class EffectPlayer
    {
        struct Axis
        {
            public bool On, SpringBack;
            public float Value, Start, Min, Max, Extent, Velocity, Released;
        }

        readonly DeviceProfile device;
        readonly Axis[] axes = new Axis[2];
        Dimension area;
        bool running, input, dragging;
        Vector2 last;
        float springSeconds, sinceRelease;

        public EffectPlayer(DeviceProfile device)
        {
            this.device = device;
        }

        /// <summary>Starts the scroll; per axis: on, the start value, minimum, maximum, extent, velocity (units a second) and springBack.</summary>
        public void Start(in Dimension area, bool input,
            bool xOn, float xStart, float xMin, float xMax, float xExtent, float xVelocity, bool xSpringBack,
            bool yOn, float yStart, float yMin, float yMax, float yExtent, float yVelocity, bool ySpringBack, float springSeconds)
        {
            this.area = area;
            this.input = input;
            this.springSeconds = springSeconds;
            axes[0] = new Axis { On = xOn, Value = xStart, Start = xStart, Min = xMin, Max = xMax, Extent = xExtent, Velocity = xVelocity, SpringBack = xSpringBack };
            axes[1] = new Axis { On = yOn, Value = yStart, Start = yStart, Min = yMin, Max = yMax, Extent = yExtent, Velocity = yVelocity, SpringBack = ySpringBack };
            running = true;
            dragging = false;
        }
        public void A(in Dimension area, bool input, bool xOn, float xStart, float xMin, float xMax, float xExtent, float xVelocity, bool xSpringBack,
            bool yOn, float yStart, float yMin, float yMax, float yExtent, float yVelocity, bool ySpringBack, float springSeconds)
            => Start(in area, input, xOn, xStart, xMin, xMax, xExtent, xVelocity, xSpringBack, yOn, yStart, yMin, yMax, yExtent, yVelocity, ySpringBack, springSeconds);

        public bool IsRunning() => running;
        public bool A() => IsRunning();
        public void Stop() => running = dragging = false;
        public void d() => Stop();
        /// <summary>The vertical value.</summary>
        public float GetValue() => axes[1].Value;
        public float C() => GetValue();

        /// <summary>Moves the values on by one frame.</summary>
        public void Update()
        {
            if (!running || dragging)
                return;
            sinceRelease += device.Yv;
            for (int i = 0; i < axes.Length; i++)
            {
                ref Axis a = ref axes[i];
                if (!a.On)
                    continue;
                a.Value += a.Velocity * device.Yv;
                if (a.SpringBack)
                    a.Value = springSeconds > 0f && sinceRelease < springSeconds ? MathHelper.Lerp(a.Released, a.Start, sinceRelease / springSeconds) : a.Start;
                a.Value = Math.Clamp(a.Value, Math.Min(a.Min, a.Max), Math.Max(a.Min, a.Max));
            }
        }
        public void F() => Update();

        /// <summary>Drags with the pointer pressed in the area; true when the event was used.</summary>
        public bool HandleInput(in az.InputEvent e)
        {
            if (!running || !input)
                return false;
            Vector2 at = device.ToCanvas(in e.BZv);
            switch (e.BZV)
            {
                case az.A.PointerDown:
                    if (e.BZW != 0 || at.X < area.X || at.Y < area.Y || at.X > area.X + area.W || at.Y > area.Y + area.H)
                        return false;
                    dragging = true;
                    last = at;
                    return true;
                case az.A.PointerMove:
                case az.A.TouchMove:
                    if (!dragging)
                        return false;
                    Drag(0, last.X - at.X, area.W);
                    Drag(1, last.Y - at.Y, area.H);
                    last = at;
                    return true;
                case az.A.PointerUp:
                    if (!dragging)
                        return false;
                    dragging = false;
                    sinceRelease = 0f;
                    axes[0].Released = axes[0].Value;
                    axes[1].Released = axes[1].Value;
                    return true;
            }
            return false;
        }
        public bool A(in az.InputEvent e) => HandleInput(in e);

        void Drag(int i, float delta, float size)
        {
            ref Axis a = ref axes[i];
            if (a.On && size > 0f)
                a.Value = Math.Clamp(a.Value + delta / size * a.Extent, Math.Min(a.Min, a.Max), Math.Max(a.Min, a.Max));
        }
    }
}
