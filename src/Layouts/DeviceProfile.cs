using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Display;
using App.Packing;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Layouts
{
    /// <summary>
    /// The host: owns MonoGame's Game, its window, clock, input and drawing, and calls the
    /// subclass's hooks at the matching points of the game loop. The Game is created by Run, so
    /// a profile can be built (and its layout and settings read) without a window; GraphicsDevice
    /// and the renderer Yo exist only while Run is going.
    /// </summary>
    public class DeviceProfile : IDisposable
    {
        /// <summary>The screen arrangement; Unset asks for the current one.</summary>
        public enum Layout : sbyte
        {
            Unset = -1,
            Desktop = 0,
            PhonePortrait = 1,
            PhoneLandscape = 2,
            TabletPortrait = 3,
            TabletLandscape = 4,
            None = Desktop,
            Default = Desktop,
        }
        public enum ScreenMode { Windowed, Fullscreen, Borderless }
        /// <summary>The kinds of input the host passes to HandleInput.</summary>
        [Flags]
        public enum ScreenEvent { None = 0, Pointer = 1, Keys = 2, Touch = 4, All = Pointer | Keys | Touch, BZz = All }
        /// <summary>The display orientation, with MonoGame's DisplayOrientation values.</summary>
        public enum cuy
        {
            Default = 0,
            LandscapeLeft = 1,
            LandscapeRight = 2,
            Portrait = 4,
            PortraitDown = 8,
            Bzj = LandscapeLeft,
            BzK = LandscapeRight,
            Bzi = Portrait,
            BzJ = PortraitDown,
        }
        public delegate void UpdateHandler();
        /// <summary>The back request: what leaving the current screen does.</summary>
        public delegate void cuo();

        /// <summary>
        /// The window the host opens: Mode on the graphics adapter whose description is DisplayName
        /// (null: the default one), and, with AllowToggle, Alt+Enter switching to ToggleMode on
        /// ToggleDisplayName's.
        /// </summary>
        public class StartupSettings
        {
            public bool AllowResizing;
            public ScreenMode? Mode;
            public string DisplayName;
            public string Title;
            public bool AllowToggle;
            public ScreenMode? ToggleMode;
            public string ToggleDisplayName;
        }

        /// <summary>The process exit code asked for by SettingsDialog; null: 0.</summary>
        public static int? ExitCode;

        /// <summary>Virtual canvas the game lays out on; the window shows at least this much.</summary>
        public const float CanvasWidth = 640f;
        public const float CanvasHeight = 480f;

        readonly StartupSettings startup;
        readonly List<UpdateHandler> updateHandlers = new List<UpdateHandler>();
        HostGame game;
        ScreenEvent events;
        cuy orientation;
        bool toggled;
        bool mouseVisible = true;
        KeyboardState keys, lastKeys;
        MouseState mouse, lastMouse;
        string screenshotPath;
        bool screenshotPng;

        /// <summary>The view settings: canvas and pixel sizes, scale, debug flags.</summary>
        public RuleSet YO = new RuleSet();
        /// <summary>The renderer (null until the graphics device exists).</summary>
        public aZ Yo;
        /// <summary>The default text font.</summary>
        public Font YN = new Font();
        public cuo Yh;
        /// <summary>The message dialog on show, drawn over everything.</summary>
        public SettingsDialog Yt;
        /// <summary>The toast on show (ShowToast), drawn over the frame.</summary>
        public BG Toast;
        /// <summary>Seconds of game time since Run started.</summary>
        public double TotalSeconds;
        /// <summary>Seconds the current frame advances the game.</summary>
        public float FrameSeconds;
        /// <summary>Characters typed into the window (MonoGame's Window.TextInput), for text boxes.</summary>
        public event Action<char> TextInput;

        public DeviceProfile(bool allowResizing, ScreenMode? mode, string displayName, string title, bool allowToggle, ScreenMode? toggleMode, string toggleDisplayName)
        {
            startup = new StartupSettings { AllowResizing = allowResizing, Mode = mode, DisplayName = displayName, Title = title, AllowToggle = allowToggle, ToggleMode = toggleMode, ToggleDisplayName = toggleDisplayName };
            YO.Changed += ApplySettings;
        }

        public double yl => TotalSeconds;
        public double ElapsedSeconds => TotalSeconds;
        public float Yv => FrameSeconds;
        /// <summary>The frame's seconds as the factor that speeds given per second are scaled by (the card view's moves).</summary>
        public float SpeedFactor => FrameSeconds;
        public RuleSet Settings => YO;
        public RuleSet Options => YO;
        public RuleSet DevModeLayout => YO;
        public RuleSet t() => YO;
        /// <summary>The MonoGame Game (null outside Run).</summary>
        protected Game yc => game;
        public GraphicsDevice GraphicsDevice => game?.GraphicsDevice;
        /// <summary>Whether the window has the focus.</summary>
        public bool IsActive => game?.IsActive ?? false;

        #region Hooks
        /// <summary>After the graphics device is made; false ends the game.</summary>
        protected virtual bool TryStart() => true;
        /// <summary>Loads the content; false is logged.</summary>
        protected virtual bool CanSave() => true;
        /// <summary>Once before the first update; false is logged.</summary>
        protected virtual bool IsSessionValid() => true;
        /// <summary>Unloads the content.</summary>
        protected virtual void Suspend() { }
        /// <summary>One update; false is logged.</summary>
        protected virtual bool TryUpdate() => true;
        /// <summary>Draws one frame inside the renderer's batch.</summary>
        protected virtual void Render() { }
        /// <summary>One input event; true when it was used.</summary>
        protected virtual bool HandleInput(in az.InputEvent e) => false;
        protected virtual void Activate() { }
        protected virtual void Deactivate() { }
        /// <summary>The window size changed.</summary>
        protected virtual void Relayout() { }
        /// <summary>The window went to or left full screen.</summary>
        protected virtual void SetPaused(bool fullscreen) { }
        /// <summary>The graphics device was reset.</summary>
        protected virtual void Resume() { }
        /// <summary>The game is exiting.</summary>
        protected virtual void Cleanup() { }
        protected internal virtual StartupSettings GetStartupSettings() => startup;
        public StartupSettings A() => GetStartupSettings();
        #endregion

        #region Running
        public void Run()
        {
            game = new HostGame(this);
            game.Run();
        }
        public void Exit() => game?.Exit();

        public void Dispose()
        {
            Yo?.Dispose();
            Yo = null;
            game?.Dispose();
            game = null;
        }

        /// <summary>Ends what outlives a profile: the loaded sounds and the music player.</summary>
        public static void Shutdown()
        {
            SoundBank.ReleaseAll();
        }

        /// <summary>Sets which kinds of input reach HandleInput.</summary>
        public void EnableEvents(ScreenEvent kinds) => events = kinds;
        public void A(ScreenEvent kinds) => EnableEvents(kinds);

        public void AddUpdateHandler(UpdateHandler handler) => updateHandlers.Add(handler);

        /// <summary>Switches the game to the language with this code.</summary>
        public void A(string language) => Localization.Select(language);
        /// <summary>Has the screens lay out again, as after a window resize.</summary>
        public void LayOutAgain()
        {
            YO.NotifyViewChanged();
            Relayout();
        }
        public void X() => LayOutAgain();

        /// <summary>Shows text over the game for seconds (replacing any toast on show).</summary>
        public void ShowToast(string text, double seconds, BG.cwb position, float scale) => Toast = new BG(text, seconds, position, scale, TotalSeconds);
        public void A(string text, double seconds, BG.cwb position, float scale) => ShowToast(text, seconds, position, scale);
        public void A(string text, BG.cwb position, float scale) => ShowToast(text, 2.0, position, scale);

        /// <summary>Draws and shows a frame at once, for progress shown during a long update.</summary>
        public void PresentNow()
        {
            if (game?.GraphicsDevice == null)
                return;
            DrawFrame();
            game.GraphicsDevice.Present();
        }
        public void y() => PresentNow();

        /// <summary>Saves the next drawn frame as PNG (or JPEG) under the data folder.</summary>
        public void SaveScreenshot(string fileName, bool png)
        {
            screenshotPath = Path.Combine(AppEnvironment.DataRoot, fileName);
            screenshotPng = png;
        }
        public void C(string fileName, bool png) => SaveScreenshot(fileName, png);

        /// <summary>Applies the view settings and the screen mode to the window, when there is one.</summary>
        public void ApplySettings()
        {
            if (game == null)
                return;
            GraphicsDeviceManager g = game.Graphics;
            ScreenMode mode = (toggled ? startup.ToggleMode ?? ScreenMode.Fullscreen : startup.Mode) ?? ScreenMode.Windowed;
            g.IsFullScreen = mode != ScreenMode.Windowed;
            YO.aCl = g.IsFullScreen;
            g.HardwareModeSwitch = mode == ScreenMode.Fullscreen;
            g.SynchronizeWithVerticalRetrace = YO.VSync;
            g.SupportedOrientations = (DisplayOrientation)orientation;
            game.IsFixedTimeStep = YO.FixedTimeStep;
            game.IsMouseVisible = mouseVisible;
            game.Window.AllowUserResizing = startup.AllowResizing || YO.Resizable;
            g.ApplyChanges();
        }
        public void o() => ApplySettings();

        public void SetMouseVisible(bool visible)
        {
            mouseVisible = visible;
            if (game != null)
                game.IsMouseVisible = visible;
        }
        public void a(bool visible) => SetMouseVisible(visible);
        #endregion

        #region Screen
        /// <summary>The given layout, or for Unset the one of this device and orientation.</summary>
        public Layout GetLayout(Layout layout = Layout.Unset)
        {
            if (layout != Layout.Unset)
                return layout;
            if (AppEnvironment.X())
                return IsPortrait() ? Layout.PhonePortrait : Layout.PhoneLandscape;
            if (AppEnvironment.w())
                return IsPortrait() ? Layout.TabletPortrait : Layout.TabletLandscape;
            return Layout.Desktop;
        }
        public Layout A(Layout layout) => GetLayout(layout);

        /// <summary>Whether the layout (Unset: the current one) is a phone's.</summary>
        public bool IsLayout(Layout layout = Layout.Unset)
        {
            Layout l = GetLayout(layout);
            return l == Layout.PhonePortrait || l == Layout.PhoneLandscape;
        }
        public bool F(Layout layout) => IsLayout(layout);
        /// <summary>Whether the layout (Unset: the current one) is a tablet's.</summary>
        public bool MatchesLayout(Layout layout = Layout.Unset)
        {
            Layout l = GetLayout(layout);
            return l == Layout.TabletPortrait || l == Layout.TabletLandscape;
        }

        /// <summary>The orientation asked for, or without one the window's shape.</summary>
        public cuy GetOrientation()
        {
            if (orientation != cuy.Default)
                return orientation;
            IDimension p = YO.GetPixelSize();
            return p.W >= p.H ? cuy.LandscapeLeft : cuy.Portrait;
        }
        public cuy ar() => GetOrientation();
        public void SetOrientation(cuy value)
        {
            orientation = value;
            ApplySettings();
        }
        public void A(cuy value) => SetOrientation(value);
        public bool IsPortrait() => (GetOrientation() & (cuy.Portrait | cuy.PortraitDown)) != 0;
        public bool at() => IsPortrait();
        public bool IsLandscape() => (GetOrientation() & (cuy.LandscapeLeft | cuy.LandscapeRight)) != 0;
        public bool aU() => IsLandscape();

        /// <summary>The canvas area in canvas units.</summary>
        public Dimension GetScreenArea() => YO.GetScreenArea();
        public Dimension M() => GetScreenArea();
        /// <summary>The back buffer in pixels.</summary>
        public IDimension k() => YO.GetPixelSize();

        /// <summary>A window position in pixels as canvas units.</summary>
        public Vector2 ToCanvas(in Vector2 pixels) => pixels / YO.GetScale();
        public Vector2 B(in Vector2 pixels) => ToCanvas(in pixels);
        /// <summary>A window position in pixels as view coordinates: -1 to 1, y up.</summary>
        public Vector2 ToView(in Vector2 pixels)
        {
            IDimension p = YO.GetPixelSize();
            return new Vector2(pixels.X / p.W * 2f - 1f, 1f - pixels.Y / p.H * 2f);
        }
        public Vector2 A(in Vector2 pixels) => ToView(in pixels);
        #endregion

        #region Files
        /// <summary>A folder under the data folder, made first when create is set.</summary>
        public string GetDataFolder(string folder, bool create)
        {
            string path = PathHelper.a(AppEnvironment.DataRoot, folder, true, false);
            if (create)
                ResourceBinder.e(path, true);
            return path;
        }
        public string a(string folder, bool create) => GetDataFolder(folder, create);
        public string GetDataPath(string folder, string fileName, bool create) => PathHelper.a(GetDataFolder(folder, create), fileName, true, false);
        public string A(string folder, string fileName, bool create) => GetDataPath(folder, fileName, create);
        #endregion

        #region Input
        public bool IsKeyPressed(InputKey key) => keys.IsKeyDown((Keys)key);
        /// <summary>Shift is held.</summary>
        public bool IsAuxPressed() => keys.IsKeyDown(Keys.LeftShift) || keys.IsKeyDown(Keys.RightShift);
        public bool aG() => IsAuxPressed();
        /// <summary>Control is held.</summary>
        public bool IsGrounded() => keys.IsKeyDown(Keys.LeftControl) || keys.IsKeyDown(Keys.RightControl);
        public bool aI() => IsGrounded();

        static readonly InputKey[] AllKeys = Enum.GetValues<InputKey>().Distinct().ToArray();

        void ReadInput()
        {
            lastKeys = keys;
            lastMouse = mouse;
            keys = Keyboard.GetState();
            mouse = Mouse.GetState();
            if (startup.AllowToggle && Pressed(Keys.Enter) && (keys.IsKeyDown(Keys.LeftAlt) || keys.IsKeyDown(Keys.RightAlt)))
            {
                toggled = !toggled;
                ApplySettings();
                SetPaused(game.Graphics.IsFullScreen);
                return;
            }
            if (Yt != null)
            {
                if (keys.GetPressedKeyCount() > lastKeys.GetPressedKeyCount() || (mouse.LeftButton == ButtonState.Pressed && lastMouse.LeftButton == ButtonState.Released))
                    Yt.Close();
                return;
            }
            if ((events & ScreenEvent.Keys) != 0)
            {
                foreach (InputKey k in AllKeys)
                {
                    if (Pressed((Keys)k))
                        Send(new az.InputEvent { BZV = az.A.KeyDown, BZX = k });
                    else if (keys.IsKeyUp((Keys)k) && lastKeys.IsKeyDown((Keys)k))
                        Send(new az.InputEvent { BZV = az.A.KeyUp, BZX = k });
                }
            }
            if ((events & ScreenEvent.Pointer) != 0)
            {
                Vector2 pos = new Vector2(mouse.X, mouse.Y);
                if (mouse.X != lastMouse.X || mouse.Y != lastMouse.Y)
                    Send(new az.InputEvent { BZV = az.A.PointerMove, BZv = pos });
                SendButton(mouse.LeftButton, lastMouse.LeftButton, 0, pos);
                SendButton(mouse.RightButton, lastMouse.RightButton, 1, pos);
                SendButton(mouse.MiddleButton, lastMouse.MiddleButton, 2, pos);
            }
            if ((events & ScreenEvent.Touch) != 0)
            {
                foreach (TouchLocation t in TouchPanel.GetState())
                {
                    az.A kind = t.State == TouchLocationState.Pressed ? az.A.PointerDown : t.State == TouchLocationState.Released ? az.A.PointerUp : az.A.TouchMove;
                    Send(new az.InputEvent { BZV = kind, BZv = t.Position, BZW = 0, BZw = t.State != TouchLocationState.Released });
                }
            }
        }
        bool Pressed(Keys k) => keys.IsKeyDown(k) && lastKeys.IsKeyUp(k);
        void SendButton(ButtonState now, ButtonState before, sbyte button, Vector2 pos)
        {
            if (now != before)
                Send(new az.InputEvent { BZV = now == ButtonState.Pressed ? az.A.PointerDown : az.A.PointerUp, BZv = pos, BZW = button, BZw = now == ButtonState.Pressed });
        }
        void Send(az.InputEvent e) => HandleInput(in e);
        #endregion

        #region Loop
        void OnStart()
        {
            Yo = new aZ(game.GraphicsDevice, YO);
            YO.SetPixelSize(game.GraphicsDevice.PresentationParameters.BackBufferWidth, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            game.GraphicsDevice.DeviceReset += (s, e) => Resume();
            if (!TryStart())
            {
                Logger.Error(GetType().Name + " did not start");
                game.Exit();
            }
        }

        void OnUpdate(GameTime time)
        {
            TotalSeconds = time.TotalGameTime.TotalSeconds;
            FrameSeconds = (float)time.ElapsedGameTime.TotalSeconds;
            ReadInput();
            foreach (UpdateHandler handler in updateHandlers.ToArray())
                handler();
            if (!TryUpdate())
                Logger.Debug(GetType().Name + " update failed");
        }

        void DrawFrame()
        {
            game.GraphicsDevice.Clear(Color.Black);
            Yo.Begin();
            Render();
            if (Toast != null && Toast.IsOver(TotalSeconds))
                Toast = null;
            Toast?.Draw(this);
            Yo.End();
            if (screenshotPath == null)
                return;
            IDimension p = YO.GetPixelSize();
            Color[] pixels = new Color[p.W * p.H];
            game.GraphicsDevice.GetBackBufferData(pixels);
            Directory.CreateDirectory(Path.GetDirectoryName(screenshotPath));
            using (Texture2D shot = new Texture2D(game.GraphicsDevice, p.W, p.H))
            using (FileStream file = File.Create(screenshotPath))
            {
                shot.SetData(pixels);
                if (screenshotPng)
                    shot.SaveAsPng(file, p.W, p.H);
                else
                    shot.SaveAsJpeg(file, p.W, p.H);
            }
            screenshotPath = null;
        }

        void OnResize()
        {
            YO.SetPixelSize(game.Window.ClientBounds.Width, game.Window.ClientBounds.Height);
            Relayout();
        }

        /// <summary>The MonoGame Game the profile runs: each step calls the profile.</summary>
        sealed class HostGame : Game
        {
            readonly DeviceProfile owner;
            public readonly GraphicsDeviceManager Graphics;

            public HostGame(DeviceProfile owner)
            {
                this.owner = owner;
                Graphics = new GraphicsDeviceManager(this);
                IDimension size = owner.YO.GetPixelSize();
                Graphics.PreferredBackBufferWidth = size.W;
                Graphics.PreferredBackBufferHeight = size.H;
                Graphics.PreparingDeviceSettings += (s, e) =>
                {
                    string name = owner.toggled ? owner.startup.ToggleDisplayName : owner.startup.DisplayName;
                    foreach (GraphicsAdapter adapter in GraphicsAdapter.Adapters)
                        if (name != null && adapter.Description == name)
                            e.GraphicsDeviceInformation.Adapter = adapter;
                };
                Window.Title = owner.startup.Title ?? string.Empty;
                Window.ClientSizeChanged += (s, e) => owner.OnResize();
                Window.TextInput += (s, e) => owner.TextInput?.Invoke(e.Character);
                Content.RootDirectory = AppEnvironment.ContentRoot;
            }

            protected override void Initialize()
            {
                owner.ApplySettings();
                owner.OnStart();
                base.Initialize();
            }
            protected override void LoadContent()
            {
                if (!owner.CanSave())
                    Logger.Error(owner.GetType().Name + " content did not load");
            }
            protected override void BeginRun()
            {
                if (!owner.IsSessionValid())
                    Logger.Error(owner.GetType().Name + " session did not begin");
            }
            protected override void UnloadContent() => owner.Suspend();
            protected override void Update(GameTime gameTime)
            {
                owner.OnUpdate(gameTime);
                base.Update(gameTime);
            }
            protected override void Draw(GameTime gameTime)
            {
                owner.DrawFrame();
                base.Draw(gameTime);
            }
            protected override void OnActivated(object sender, EventArgs args)
            {
                base.OnActivated(sender, args);
                owner.Activate();
            }
            protected override void OnDeactivated(object sender, EventArgs args)
            {
                base.OnDeactivated(sender, args);
                owner.Deactivate();
            }
            protected override void OnExiting(object sender, ExitingEventArgs args)
            {
                owner.Cleanup();
                base.OnExiting(sender, args);
            }
        }
        #endregion
    }
}
