using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace App.Display
{
    /// <summary>
    /// The table's part of the renderer: the lighting and clip planes of its 3D drawing (kept here
    /// for the card view to read), the mouse cursor, and drawing into a part of the window.
    /// </summary>
    public partial class aZ
    {
        /// <summary>The lighting of the table's 3D drawing: on or off, ambient level, one light and its kind.</summary>
        public bool LightingOn;
        public float AmbientLevel = 1f;
        public ColourRGB LightColour = Colour.White;
        public ColourRGB LightSpecular = Colour.Black;
        /// <summary>The direction of the directional light, or the position of the point light.</summary>
        public Vector3 LightVector;
        public bool PointLight;
        public int PointLightIndex;
        public float PointRange, PointIntensity = 1f;
        public Vector3 PointAttenuation = new Vector3(1f, 0f, 0f);
        /// <summary>The near and far clip planes of the table's camera, and whether it has perspective.</summary>
        public float NearPlane = 0.1f, FarPlane = 200f;
        public bool Perspective = true;

        private Viewport? fullViewport;

        /// <summary>Clears the window's colour and depth before the table is drawn.</summary>
        public void ClearFrame() => device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1f, 0);
        public void G() => ClearFrame();

        /// <summary>The light goes back to plain full ambient light.</summary>
        public void ResetLights()
        {
            AmbientLevel = 1f;
            LightColour = Colour.White;
            LightSpecular = Colour.Black;
            LightVector = Vector3.Zero;
            PointLight = false;
        }
        public void J() => ResetLights();

        public void SetLighting(bool on) => LightingOn = on;
        public void B(bool on) => SetLighting(on);

        public void SetAmbient(float level) => AmbientLevel = level;
        public void A(float level) => SetAmbient(level);

        /// <summary>The light shines from one direction (set by SetLightVector).</summary>
        public void UseDirectionalLight() => PointLight = false;
        public void X() => UseDirectionalLight();
        /// <summary>The light shines from a point (set by SetPointLight).</summary>
        public void UsePointLight() => PointLight = true;
        public void x() => UsePointLight();

        public void SetLightColour(in ColourRGB colour) => LightColour = colour;
        public void B(in ColourRGB colour) => SetLightColour(in colour);

        public void SetLightVector(in Vector3 vector) => LightVector = vector;
        public void A(in Vector3 vector) => SetLightVector(in vector);
        public void a(float x, float y, float z) => SetLightVector(new Vector3(x, y, z));

        /// <summary>The point light: its colours, position, reach, strength and attenuation (constant, linear, quadratic).</summary>
        public void SetPointLight(int index, ColourRGB diffuse, ColourRGB specular, Vector3 position, float range, float intensity, float constant, float linear, float quadratic)
        {
            PointLightIndex = index;
            LightColour = diffuse;
            LightSpecular = specular;
            LightVector = position;
            PointRange = range;
            PointIntensity = intensity;
            PointAttenuation = new Vector3(constant, linear, quadratic);
        }
        public void A(int index, ColourRGB diffuse, ColourRGB specular, Vector3 position, float range, float intensity, float constant, float linear, float quadratic)
            => SetPointLight(index, diffuse, specular, position, range, intensity, constant, linear, quadratic);

        public void SetClipPlanes(float near, float far, bool perspective)
        {
            NearPlane = near;
            FarPlane = far;
            Perspective = perspective;
        }
        public void A(float near, float far, bool perspective) => SetClipPlanes(near, far, perspective);

        /// <summary>Whether the graphics device can draw (it is not lost or gone).</summary>
        public bool IsDeviceReady() => !device.IsDisposed && device.GraphicsDeviceStatus == GraphicsDeviceStatus.Normal;
        public bool R() => IsDeviceReady();

        public bool W() => Suspend();
        public void u() => Resume();
        public void e(bool clearDepth) => BeginCanvas(clearDepth);

        /// <summary>The mouse cursor shown over the window (the table uses only the arrow).</summary>
        public void SetCursor(at cursor) => Microsoft.Xna.Framework.Input.Mouse.SetCursor(Microsoft.Xna.Framework.Input.MouseCursor.Arrow);
        public void A(at cursor) => SetCursor(cursor);

        /// <summary>A canvas-unit area as a viewport in window pixels.</summary>
        public IDimension ToViewport(int x, int y, int width, int height)
        {
            Rectangle pixels = ToPixels(new Dimension(x, y, width, height));
            return new IDimension(pixels.X, pixels.Y, pixels.Width, pixels.Height);
        }
        public IDimension d(int x, int y, int width, int height) => ToViewport(x, y, width, height);

        /// <summary>What follows is drawn into area (window pixels) until RestoreViewport.</summary>
        public void SetViewport(IDimension area)
        {
            bool wasActive = Suspend();
            fullViewport ??= device.Viewport;
            device.Viewport = new Viewport(area.X, area.Y, area.W, area.H);
            if (wasActive)
                Resume();
        }
        public void A(IDimension area) => SetViewport(area);
        public void B(in Dimension area)
        {
            Rectangle pixels = ToPixels(in area);
            SetViewport(new IDimension(pixels.X, pixels.Y, pixels.Width, pixels.Height));
        }

        /// <summary>Drawing goes to the whole window again.</summary>
        public void RestoreViewport()
        {
            if (!fullViewport.HasValue)
                return;
            bool wasActive = Suspend();
            device.Viewport = fullViewport.Value;
            fullViewport = null;
            if (wasActive)
                Resume();
        }
        public void aS() => RestoreViewport();
    }

    /// <summary>The mouse cursors shown over the table.</summary>
    public enum at
    {
        Arrow,
        VG = Arrow,
    }
}
