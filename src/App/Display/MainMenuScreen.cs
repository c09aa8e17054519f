/*
 * Builds and runs a main menu screen on top of a DeviceProfile. The constructor stores the device,
 * an optional overlay path and a label resolver; Attach then creates the SoundInfo module, and
 * Configure copies user settings and creates the UserFileManager. GetLabel produces menu labels
 * and prefers the injected resolver, while ResolveLabel maps keywords onto those labels so it can
 * be registered with Measure as an InputMapper. AppEnvironment.V() and SkipStartup decide whether
 * TryLoad lazily builds an ActionCooldown or a Measure. HandleInput drives whichever one exists,
 * UpdateFade eases the measure's value toward the SetTarget value, and Unload tears both down.
 * Static helpers turn the device's layout into fixed panel and button sizes.
 */
using App.Chat;
using App.Packing;
using CardGame;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;
using ProtoBuf;
using StringResources;
using System;

namespace App.Display
{
    public class MainMenuScreen
    {
        /// <summary>
        /// Serialized with protobuf; the ProtoMember numbers 1 to 3 identify fields in stored data,
        /// so existing numbers should keep their meaning when members are added.
        /// </summary>
        [ProtoContract]
        public class Options
        {
            [ProtoMember(1)]
            public MainMenuScreen.DateFormat DateFormat;
            [ProtoMember(2)]
            public ActionArgs OptionsSubScreenId;
            [ProtoMember(3)]
            public AppEnvironment.HybridMode HybridMode;
            /// <summary>
            /// Starts from the defaults chosen for a null version, which gives RestOfWorld.
            /// </summary>
            public Options()
            {
                this.ApplyDateFormat(null);
            }
            public Options(string version)
            {
                this.ApplyDateFormat(version);
            }
            /// <summary>
            /// Resets all three members, not only DateFormat. US is chosen only when version is
            /// non-null and CardUtil.A matches it against StringTable.aKB(); any other version,
            /// including null, gives RestOfWorld. OptionsSubScreenId and HybridMode always go back
            /// to adH and Detect.
            /// </summary>
            public void ApplyDateFormat(string version)
            {
                if (version != null && CardUtil.A(version, StringTable.aKB()))
                {
                    this.DateFormat = MainMenuScreen.DateFormat.US;
                }
                else
                {
                    this.DateFormat = MainMenuScreen.DateFormat.RestOfWorld;
                }
                this.OptionsSubScreenId = ActionArgs.adH;
                this.HybridMode = AppEnvironment.HybridMode.Detect;
            }
            /// <summary>
            /// Defaults are applied first, so a null src still leaves a fully initialised object. A
            /// non-null src then has its members copied over those defaults by
            /// CoreHelpers.CopyMembersFrom.
            /// </summary>
            public void CopyFrom(MainMenuScreen.Options src, string version)
            {
                this.ApplyDateFormat(version);
                if (src != null)
                {
                    CoreHelpers.CopyMembersFrom<MainMenuScreen.Options>(this, src);
                }
            }
        }
        public enum DateFormat
        {
            US,
            RestOfWorld
        }
        public struct LayoutMetrics
        {
            public float PanelWidth;
            public float RowHeight;
            public float Margin;
            public float ButtonWidth;
            public float ButtonHeight;
        }
        public enum MenuItemKind
        {
            Unset,
            Primary,
            PrimaryAlt,
            Secondary,
            SecondaryAlt,
            Tertiary,
            TertiaryAlt,
            Quaternary,
            QuaternaryAlt,
            Back,
            Play,
            Exit,
            Settings,
            Credits,
            Load,
            Save,
            Options2,
            Quit
        }
        public enum AnchorPosition
        {
            Top,
            Bottom,
            Left,
            Right,
            Centre,
            /// <summary>
            /// BoW and BoZ share the values of Bottom (1) and Centre (4), so comparisons treat them
            /// as those members.
            /// </summary>
            BoW = Bottom,
            BoZ = Centre
        }
        public enum ButtonState
        {
            Normal,
            Selected,
            Disabled
        }
        /// <summary>
        /// Passed to the constructor; GetLabel consults it first and falls back to built-in labels
        /// only when it returns null.
        /// </summary>
        public delegate string LabelResolver(MainMenuScreen.MenuItemKind kind);
        public class MenuAssets
        {
            /// <summary>
            /// Built once at type initialisation by appending StringTable entries to
            /// AppEnvironment.adZ; GetLabel returns three of these paths for Play, Exit and Back.
            /// </summary>
            public readonly static string SkinBasePath = AppEnvironment.adZ + StringTable.bAb();
            public readonly static string ButtonBasePath = AppEnvironment.adZ + StringTable.bAC();
            public readonly static string PlayButtonPath = AppEnvironment.adZ + StringTable.bAc();
            public readonly static string ExitButtonPath = AppEnvironment.adZ + StringTable.bAD();
            public const string MenuBgTtxPath = "Content/Common/MenuBg/MenuBg.ttx";
            public const string MenuBgBasePath = "Content/Common/MenuBg/MenuBg_Base.xnb";
            public const string MenuBgEffectPath = "Content/Common/MenuBg/MenuBg_Effect.png";
            public const string MiscImagePath = "Content/Common/Misc/Misc.png";
            public const string MenuBgXnbPath = "Content/Common/MenuBg/MenuBg.xnb";
            public MenuAssets()
            {
            }
        }
        /// <summary>
        /// Several properties are second names over one backing field. BpN and UseWideButtons both
        /// read and write IsDirty, and Bpn, DimBackground, AnimationSpeed and fadeTime all read and
        /// write IsCached, so setting any one of them changes the others.
        /// </summary>
        public class ModuleSettings
        {
            public MainMenuScreen.ButtonState ButtonState;
            public bool IsVisible;
            /// <summary>
            /// Read by TryLoad: when it has a value, that value is applied to the measure and also
            /// becomes the starting and target value for UpdateFade.
            /// </summary>
            public float? AlphaOverride;
            public bool IsEnabled;
            public string Title;
            public Vector2 Offset;
            public ColourRGBA Tint;
            public MainMenuScreen.ButtonState TextState;
            public bool IsFocused;
            public bool IsHidden;
            public bool IsLocked;
            public Dimension Bounds;
            public bool IsAnimating;
            public bool IsSelectable;
            public MainMenuScreen.AnchorPosition Anchor;
            public bool IsPressed;
            public string Subtitle;
            public float FadeSeconds;
            public float SlideSeconds;
            public Dimension ContentBounds;
            /// <summary>
            /// When true, TryLoad and HandleInput take the Measure path even where
            /// AppEnvironment.V() would otherwise select the ActionCooldown path.
            /// </summary>
            public bool SkipStartup;
            public bool IsDirty;
            public bool IsCached;
            public MainMenuScreen.ButtonState Bpc { get => ButtonState; set => ButtonState = value; }
            public bool BpD { get => IsVisible; set => IsVisible = value; }
            public bool BpE { get => IsEnabled; set => IsEnabled = value; }
            public string Bpe { get => Title; set => Title = value; }
            public Vector2 BpF { get => Offset; set => Offset = value; }
            public ColourRGBA Bpf { get => Tint; set => Tint = value; }
            public MainMenuScreen.ButtonState BpG { get => TextState; set => TextState = value; }
            public bool Bpg { get => IsFocused; set => IsFocused = value; }
            public bool Bph { get => IsLocked; set => IsLocked = value; }
            public bool BpJ { get => IsSelectable; set => IsSelectable = value; }
            public float BpL { get => FadeSeconds; set => FadeSeconds = value; }
            public float Bpl { get => SlideSeconds; set => SlideSeconds = value; }
            public Dimension BpM { get => ContentBounds; set => ContentBounds = value; }
            public bool BpN { get => IsDirty; set => IsDirty = value; }
            public bool UseWideButtons { get => IsDirty; set => IsDirty = value; }
            public bool Bpn { get => IsCached; set => IsCached = value; }
            public bool DimBackground { get => IsCached; set => IsCached = value; }
            public bool AnimationSpeed { get => IsCached; set => IsCached = value; }
            public bool fadeTime { get => IsCached; set => IsCached = value; }
            public ModuleSettings()
            {
            }
        }
        public const string KeyText = "YOUR-KEY-TEXT-16";
        private DeviceProfile device;
        private MainMenuScreen.LabelResolver labelResolver;
        /// <summary>
        /// cooldown and measure are created lazily by TryLoad. Each call uses only the one chosen
        /// by the same test that HandleInput applies, and Unload releases both.
        /// </summary>
        private ActionCooldown cooldown;
        private Measure measure;
        /// <summary>
        /// These drive UpdateFade; a null currentVolume or targetVolume is treated as 1 there, and
        /// a null volumeRate means a rate of 1.
        /// </summary>
        private float? currentVolume;
        private float? targetVolume;
        private float? volumeRate;
        public MainMenuScreen.ModuleSettings UserSettings;
        public string ModuleName;
        public float Delay;
        public SoundInfo Module;
        public SoundInfo TD => Module;
        public UserFileManager Screen;
        public SpriteSheet Overlay;
        /// <summary>
        /// Optional fallback for ResolveLabel, set only through Register when it is given a
        /// non-null mapper.
        /// </summary>
        private Measure.InputMapper labelFallback;
        /// <summary>
        /// A non-null backgroundOverlayPath is passed through bY.A and logged with Logger.B before
        /// being kept as ModuleName. cameraBaseRotation is stored in Delay, and titleReplacer
        /// becomes the resolver used by GetLabel. UserSettings is created here so Configure can
        /// copy into the same instance.
        /// </summary>
        public MainMenuScreen(DeviceProfile engine, string backgroundOverlayPath, float cameraBaseRotation, MainMenuScreen.LabelResolver titleReplacer)
        {
            this.UserSettings = new MainMenuScreen.ModuleSettings();
            this.device = engine;
            if (backgroundOverlayPath != null)
            {
                Logger.B(bY.A(backgroundOverlayPath, false, false, false, false), StringTable.aKP());
                this.ModuleName = backgroundOverlayPath;
            }
            else
            {
                this.ModuleName = null;
            }
            this.Delay = cameraBaseRotation;
            this.labelResolver = titleReplacer;
        }
        /// <summary>
        /// Module has to exist before device.Yh is assigned, because the new delegate is bound to
        /// Module.g of that instance; calling Attach again replaces both.
        /// </summary>
        public void Attach(in SoundInfo.RenderOptions moduleInfo, ViewHandle menuModuleManager, bh talkScriptDispatcher)
        {
            this.Module = new SoundInfo(this.device, menuModuleManager, talkScriptDispatcher);
            this.Module.A(in moduleInfo);
            this.device.Yh = new DeviceProfile.cuo(this.Module.g);
        }
        /// <summary>
        /// A null userModule keeps the current UserSettings. Copying into the existing object
        /// rather than replacing it keeps any held reference to UserSettings pointing at the live
        /// settings. The UserFileManager receives this screen and all handlers and replaces any
        /// earlier Screen.
        /// </summary>
        public void Configure(float scale, sbyte slotIndex, ViewHandle primaryView, ViewHandle secondaryView, UserFileManager.ResetHandler resetHandler, Type factoryType, UserFileManager.SelectionChangedHandler selectionChangedHandler, UserFileManager.ProfileFactory profileFactory, string screenTitle, string cameraAreaKey, UserFileManager.SlotSavedHandler slotSavedHandler, UserFileManager.ProfileChangedHandler profileChangedHandler, in MainMenuScreen.ModuleSettings userModule)
        {
            if (userModule != null)
            {
                CoreHelpers.CopyMembersFrom<MainMenuScreen.ModuleSettings>(this.UserSettings, userModule);
            }
            this.Screen = new UserFileManager(this.device, this, scale, slotIndex, primaryView, secondaryView, resetHandler, factoryType, selectionChangedHandler, profileFactory, screenTitle, cameraAreaKey, slotSavedHandler, profileChangedHandler);
        }
        /// <summary>
        /// Each call creates a new SpriteSheet and replaces Overlay; enableNewGamePlusItems is
        /// passed to its A call together with two zero values.
        /// </summary>
        public void ShowOverlay(bool enableNewGamePlusItems = true)
        {
            this.Overlay = new SpriteSheet(this.device, null);
            this.Overlay.A(enableNewGamePlusItems, 0f, 0f);
        }
        /// <summary>
        /// A resolver result wins only when it is non-null, so a resolver can override some kinds
        /// and leave the rest to the switch. When the resolver also gives null, kinds without a
        /// case log the kind and return null; these are Unset, Primary through QuaternaryAlt, and
        /// Settings.
        /// </summary>
        public string GetLabel(MainMenuScreen.MenuItemKind whichTitle)
        {
            if (this.labelResolver != null)
            {
                string text = this.labelResolver(whichTitle);
                if (text != null)
                {
                    return text;
                }
            }
            switch (whichTitle)
            {
                case MainMenuScreen.MenuItemKind.Play:
                    return MainMenuScreen.MenuAssets.PlayButtonPath;
                case MainMenuScreen.MenuItemKind.Exit:
                    return MainMenuScreen.MenuAssets.ExitButtonPath;
                case MainMenuScreen.MenuItemKind.Back:
                    return MainMenuScreen.MenuAssets.ButtonBasePath;
                case MainMenuScreen.MenuItemKind.Credits:
                    return StringTable.aFV();
                case MainMenuScreen.MenuItemKind.Load:
                    return StringTable.aKp();
                case MainMenuScreen.MenuItemKind.Save:
                    return StringTable.aKQ();
                case MainMenuScreen.MenuItemKind.Options2:
                    return StringTable.aKq();
                case MainMenuScreen.MenuItemKind.Quit:
                    return StringTable.aKR();
                default:
                    Logger.h(StringTable.aKr() + whichTitle.ToString());
                    return null;
            }
        }
        /// <summary>
        /// Compares replacementKeyWord with seven StringTable keywords through CardUtil.A in a
        /// fixed order and maps the first match to a label via GetLabel, so resolver overrides
        /// apply here too. A keyword matching none is passed with title to labelFallback; without a
        /// fallback, it is logged and null is returned.
        /// </summary>
        public string ResolveLabel(string title, string replacementKeyWord)
        {
            if (CardUtil.A(replacementKeyWord, StringTable.aKS()))
            {
                return this.GetLabel(MainMenuScreen.MenuItemKind.Play);
            }
            if (CardUtil.A(replacementKeyWord, StringTable.aKs()))
            {
                return this.GetLabel(MainMenuScreen.MenuItemKind.Exit);
            }
            if (CardUtil.A(replacementKeyWord, StringTable.aKT()))
            {
                return this.GetLabel(MainMenuScreen.MenuItemKind.Settings);
            }
            if (CardUtil.A(replacementKeyWord, StringTable.aKt()))
            {
                return this.GetLabel(MainMenuScreen.MenuItemKind.Credits);
            }
            if (CardUtil.A(replacementKeyWord, StringTable.aKU()))
            {
                return this.GetLabel(MainMenuScreen.MenuItemKind.Save);
            }
            if (CardUtil.A(replacementKeyWord, StringTable.aKu()))
            {
                return this.GetLabel(MainMenuScreen.MenuItemKind.Options2);
            }
            if (CardUtil.A(replacementKeyWord, StringTable.aKV()))
            {
                return this.GetLabel(MainMenuScreen.MenuItemKind.Quit);
            }
            if (this.labelFallback != null)
            {
                return this.labelFallback(title, replacementKeyWord);
            }
            Logger.h(StringTable.aKv() + replacementKeyWord + StringTable.GetString32());
            return null;
        }
        /// <summary>
        /// A null argument leaves any earlier fallback in place rather than clearing it.
        /// ResolveLabel is then handed to Measure.A as an InputMapper on every call.
        /// </summary>
        public void Register(Measure.InputMapper appendContextString = null)
        {
            if (appendContextString != null)
            {
                this.labelFallback = appendContextString;
            }
            Measure.A(new Measure.InputMapper(this.ResolveLabel));
        }
        /// <summary>
        /// Always returns true; whether anything was created shows only in cooldown and measure. In
        /// each path an existing object turns the call into a no-op, and a failed attempt leaves
        /// the field null so that the next call tries again.
        /// </summary>
        public bool TryLoad()
        {
            if (AppEnvironment.V() && !this.UserSettings.SkipStartup)
            {
                if (this.cooldown == null)
                {
                    this.cooldown = new ActionCooldown(this.device, null, false);
                    // The cooldown is kept only when its A call with the Save label returns true;
                    // otherwise it is dropped so that a later TryLoad builds a new one.
                    if (this.cooldown.A(this.GetLabel(MainMenuScreen.MenuItemKind.Save), false, ActionCooldown.SoundPriority.bCw))
                    {
                        this.cooldown.g();
                    }
                    else
                    {
                        this.cooldown = null;
                    }
                }
            }
            else if (this.measure == null)
            {
                this.measure = new Measure(this.device);
                bool flag = false;
                // When measure.D() is not positive, A is called with the Load label before the
                // checks below.
                if (this.measure.D() <= 0)
                {
                    this.measure.A(null, this.GetLabel(MainMenuScreen.MenuItemKind.Load), false, true);
                }
                // flag2 records that ResolveLabel was registered only for this setup, so the
                // registration is undone afterwards by passing null to Measure.A.
                bool flag2 = false;
                if (!Measure.A())
                {
                    this.Register(null);
                    flag2 = true;
                }
                // All three checks must pass for the measure to be kept; flag then marks success.
                if (this.measure.d(-1) && this.measure.D() > 0 && this.measure.c() > 0)
                {
                    this.measure.a(this.device.YO.C());
                    if (this.UserSettings != null && this.UserSettings.AlphaOverride.HasValue)
                    {
                        this.measure.A(this.UserSettings.AlphaOverride);
                    }
                    // Both fade values start from AlphaOverride, or null when it is unset, so
                    // UpdateFade has nothing to move until SetTarget changes the target.
                    this.currentVolume = this.UserSettings?.AlphaOverride;
                    this.targetVolume = this.currentVolume;
                    flag = true;
                }
                if (flag2)
                {
                    Measure.A(null);
                }
                // On success, OnViewChanged is added to device.YO so later changes are reapplied.
                // On failure, the measure is released with E(-1) and cleared so the next TryLoad
                // starts over.
                if (flag)
                {
                    this.device.YO.A(new RuleSet.cxa(this.OnViewChanged));
                }
                else
                {
                    this.measure.E(-1);
                    this.measure = null;
                }
            }
            return true;
        }
        /// <summary>
        /// Reapplies device.YO.C() to the measure; the null check covers a call arriving when no
        /// measure exists.
        /// </summary>
        private void OnViewChanged(RuleSet _)
        {
            if (this.measure == null)
            {
                return;
            }
            this.measure.a(this.device.YO.C());
        }
        /// <summary>
        /// Each part runs only when its object exists, so a second Unload does nothing. The handler
        /// is removed using a new delegate over the same instance and method, which C# delegate
        /// equality treats as the one added in TryLoad. This removal is done before the measure is
        /// released.
        /// </summary>
        public void Unload()
        {
            if (this.cooldown != null)
            {
                this.cooldown.E();
                this.cooldown = null;
            }
            if (this.measure != null)
            {
                this.device.YO.a(new RuleSet.cxa(this.OnViewChanged));
                this.measure.E(-1);
                this.measure = null;
            }
        }
        /// <summary>
        /// Only stores the values: UpdateFade moves currentVolume toward targetVolumeFrom, scaling
        /// each step by targetVolumeTo, and a null rate means 1.
        /// </summary>
        public void SetTarget(float? targetVolumeFrom, float? targetVolumeTo = null)
        {
            this.targetVolume = targetVolumeFrom;
            this.volumeRate = targetVolumeTo;
        }
        /// <summary>
        /// Does nothing without a measure. Null current or target counts as 1, so a null current
        /// with a target of 1 is settled in one call by copying the target. Each call moves the
        /// value by rate times device.Yv and clamps it at the target; for example, current 0.2,
        /// target 1.0, rate 2 and Yv 0.1 give 0.4. On reaching the target, the field takes
        /// targetVolume itself, so a null target leaves currentVolume null and the check above
        /// stops further work.
        /// </summary>
        public void UpdateFade()
        {
            if (this.measure != null)
            {
                if (this.currentVolume != this.targetVolume)
                {
                    float num = 1f;
                    float num2 = 1f;
                    if (this.currentVolume.HasValue)
                    {
                        num = this.currentVolume.Value;
                    }
                    if (this.targetVolume.HasValue)
                    {
                        num2 = this.targetVolume.Value;
                    }
                    float num3;
                    if (this.volumeRate.HasValue)
                    {
                        num3 = this.volumeRate.Value;
                    }
                    else
                    {
                        num3 = 1f;
                    }
                    if (num < num2)
                    {
                        num += num3 * this.device.Yv;
                        if (num > num2)
                        {
                            num = num2;
                        }
                    }
                    else
                    {
                        if (num > num2)
                        {
                            num -= num3 * this.device.Yv;
                            if (num < num2)
                            {
                                num = num2;
                            }
                        }
                    }
                    if (num != num2)
                    {
                        this.currentVolume = new float?(num);
                    }
                    else
                    {
                        this.currentVolume = this.targetVolume;
                    }
                    this.measure.A(this.currentVolume);
                }
                // Runs on every call that has a measure, whether or not the value changed.
                this.measure.A(1f, false);
            }
        }
        /// <summary>
        /// Uses the same path test as TryLoad. When the object that path needs is missing,
        /// device.Yo.H() is called instead. Otherwise device.Yo.f(true) is read before the cooldown
        /// or measure runs, and device.Yo.aL() is called afterwards only when that result was true.
        /// The cooldown path also calls Yo.A(false, false) before the cooldown's H and Yo.p() after
        /// it.
        /// </summary>
        public void HandleInput(PageRequest startupLogMessage)
        {
            if (AppEnvironment.V() && !this.UserSettings.SkipStartup)
            {
                if (this.cooldown == null)
                {
                    this.device.Yo.H();
                    return;
                }
                bool flag = this.device.Yo.f(true);
                this.device.Yo.A(false, false);
                this.cooldown.H();
                this.device.Yo.p();
                if (flag)
                {
                    this.device.Yo.aL();
                    return;
                }
            }
            else
            {
                if (this.measure == null)
                {
                    this.device.Yo.H();
                    return;
                }
                bool flag2 = this.device.Yo.f(true);
                this.measure.e();
                if (flag2)
                {
                    this.device.Yo.aL();
                }
            }
        }
        /// <summary>
        /// Maps the device's layout to fixed sizes as panel/row/margin with button width x height:
        /// Unset gives 200/32/10 with 80x25, TabletPortrait 300/25/10 with 140x22, and
        /// TabletLandscape 240/33/12 with 100x28. Any other layout is logged through Logger.T and
        /// gets the Unset values, except for a button width of 90.
        /// </summary>
        public static MainMenuScreen.LayoutMetrics GetLayout(DeviceProfile engine)
        {
            DeviceProfile.Layout layout = engine.A(DeviceProfile.Layout.Unset);
            if (layout == DeviceProfile.Layout.Unset)
            {
                return new MainMenuScreen.LayoutMetrics
                {
                    PanelWidth = 200f,
                    RowHeight = 32f,
                    Margin = 10f,
                    ButtonWidth = 80f,
                    ButtonHeight = 25f
                };
            }
            if (layout == DeviceProfile.Layout.TabletPortrait)
            {
                return new MainMenuScreen.LayoutMetrics
                {
                    PanelWidth = 300f,
                    RowHeight = 25f,
                    Margin = 10f,
                    ButtonWidth = 140f,
                    ButtonHeight = 22f
                };
            }
            if (layout == DeviceProfile.Layout.TabletLandscape)
            {
                return new MainMenuScreen.LayoutMetrics
                {
                    PanelWidth = 240f,
                    RowHeight = 33f,
                    Margin = 12f,
                    ButtonWidth = 100f,
                    ButtonHeight = 28f
                };
            }
            Logger.T(null);
            return new MainMenuScreen.LayoutMetrics
            {
                PanelWidth = 200f,
                RowHeight = 32f,
                Margin = 10f,
                ButtonWidth = 90f,
                ButtonHeight = 25f
            };
        }
        /// <summary>
        /// Exposes only the button size from GetLayout, with bQu taken from ButtonWidth and bQV
        /// from ButtonHeight.
        /// </summary>
        public static LayoutBuilder.ElementOptions GetLayoutRegion(DeviceProfile engine)
        {
            MainMenuScreen.LayoutMetrics e = MainMenuScreen.GetLayout(engine);
            return new LayoutBuilder.ElementOptions
            {
                bQu = new float?(e.ButtonWidth),
                bQV = new float?(e.ButtonHeight)
            };
        }
        /// <summary>
        /// A null font is logged and skipped. Otherwise the font is sized to the layout's button,
        /// optionally adjusted by Cs, given two StringTable values, and finished with aU and N. The
        /// stroke step uses null-conditional calls, so it stops quietly if T or F returns null.
        /// </summary>
        public static void ApplyLayout(DeviceProfile engine, TextBox font, bool adjustForWideScreen, bool addStroke)
        {
            if (font == null)
            {
                Logger.K(null);
                return;
            }
            MainMenuScreen.LayoutMetrics e = MainMenuScreen.GetLayout(engine);
            font.E(e.ButtonWidth, e.ButtonHeight);
            if (adjustForWideScreen)
            {
                font.Cs();
            }
            font.a(StringTable.GetString334());
            font.D(StringTable.aKW());
            font.aU();
            font.N();
            if (addStroke)
            {
                font.T()?.F()?.at();
            }
        }
    }
}
