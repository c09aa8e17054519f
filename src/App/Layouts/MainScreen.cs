/*
 * Builds the main menu screen, localization and a card table controller, then forwards the host's
 * lifecycle calls (start, save, suspend, resume, focus, update, render, input, cleanup) to that
 * controller. The constructor must run setupContents before initContent, because initContent uses
 * the menu that setupContents creates. The controller is created only in TryStart, so overrides
 * that run earlier find it null and either log or skip. PhaseStep and PhaseDeadline are shared
 * between the constructor and TryUpdate to drive an optional timed startup sequence.
 */
using App.Chat;
using App.Display;
using App.Layouts2;
using App.Packing;
using CardGame;
using CardGame2;
using Engine;
using Layouts;
using StringResources;
using System;

namespace App.Layouts {
    public class MainScreen : DeviceProfile {
        /// <summary>
        /// Computed once per type from AppEnvironment.adZ plus a string table entry, and passed as
        /// the first argument to Localization.A in checkStateImportance.
        /// </summary>
        static readonly string configPath = AppEnvironment.adZ + StringTable.bkA();
        #region Fields
        /// <summary>
        /// Null means no timed startup sequence runs. The constructor sets it to 0 when
        /// stateStartupFix is true, and updateStartupState advances it; initContent also reads
        /// whether it has a value.
        /// </summary>
        internal Nullable<int> PhaseStep;
        /// <summary>
        /// Target time for the current step of the startup sequence; step 0 sets it before steps 1
        /// to 3 compare against it.
        /// </summary>
        internal Nullable<DateTime> PhaseDeadline;
        readonly DateTime createdAt = DateTime.Now;
        ViewHandle primaryView;
        ViewHandle secondaryView;
        MainMenuScreen smMain;
        /// <summary>
        /// Stays null until TryStart's initializeInstance and is reset to null in Cleanup, which is
        /// why most overrides check it first.
        /// </summary>
        TableController instance;
        #endregion
        #region Properties
        public ViewHandle PrimaryView() { return primaryView; }
        public ViewHandle SecondaryView() { return secondaryView; }
        #endregion

        public MainScreen(String[] processArguments, Boolean isMainInstance, DeviceProfile.ScreenMode? instanceMutex, String mutexTimeIdent, String mutexNotice, Boolean otherMutex, DeviceProfile.ScreenMode? otherInstanceMutex, String otherMutexTimeIdent, Boolean stateStartupFix)
            : base(isMainInstance, instanceMutex, mutexTimeIdent, mutexNotice, otherMutex, otherInstanceMutex, otherMutexTimeIdent) {
            Logger.A(yc, StringTable.bKv(), true, true, StringTable.bKW(), true, false, true, false);
            if (stateStartupFix) { 
                Logger.f(StringTable.bKw());
                PhaseStep = 0;
            }
            // The returned bool is not read here, so construction continues whether or not the
            // localization checks pass.
            checkStateImportance();
            this.primaryView = new ViewHandle(StringTable.bKX(), true);
            this.secondaryView = new ViewHandle(StringTable.bKx(), false);
            setupContents();
            initContent();
            runDisplayTests();
            base.A(DeviceProfile.ScreenEvent.BZz);
            YO.A(true, true);
            YO.A(true);
        }

        protected internal override DeviceProfile.StartupSettings GetStartupSettings() { return smMain.Module.D(); }

        #region State-Startup-Tests
        /// <summary>
        /// Returns false at the first failing Localization check, which skips Localization.B and
        /// the count check. When the count from Localization.g() is below 1, it only logs and still
        /// returns true.
        /// </summary>
        bool checkStateImportance() {
            if ( !Localization.A(MainScreen.configPath, null, false) ) return false;
            if ( !Localization.A() ) return false;
            if ( !Localization.a() ) return false;
            Localization.B();
            if ( Localization.g() < 1 ) { Logger.h( StringTable.bKY() ); };
            return true;
        }
        void setupContents() {
            // Only the Unset kind resolves to an asset alias; every other kind, listed or not,
            // yields null.
            smMain = new MainMenuScreen(this, StringTable.GetString257(), 3.22f, new MainMenuScreen.LabelResolver(kind => {
                switch (kind) {
                    default: return null;
                    case MainMenuScreen.MenuItemKind.Unset: return AudioAssets.ResolvedAssetAlias;
                    case MainMenuScreen.MenuItemKind.Load: return null;
                    case MainMenuScreen.MenuItemKind.Save: return null;
                    case MainMenuScreen.MenuItemKind.Options2: return null;
                    case MainMenuScreen.MenuItemKind.Quit: return null;
                }
            }));
            // The handlers passed here run later from the menu: removeProfileFiles on selection
            // change, ImportSettings as the profile factory, and beginGame when a slot is saved,
            // which needs the controller to exist.
            smMain.Configure(2.84f, 2, PrimaryView(), SecondaryView(), null, typeof(RoundContext.UserExtraData), new UserFileManager.SelectionChangedHandler(removeProfileFiles), new UserFileManager.ProfileFactory(SettingsImporter.ImportSettings), StringTable.Btw(), null, new UserFileManager.SlotSavedHandler(beginGame), null, new MainMenuScreen.ModuleSettings {
                ButtonState = MainMenuScreen.ButtonState.Selected
                , IsVisible = true
                , ContentBounds = new Dimension(0f, 0f, 10f, 10f)
                , AlphaOverride = null
                , IsLocked = false
                , IsDirty = true
                , IsCached = true
                , TextState = MainMenuScreen.ButtonState.Normal
                , IsFocused = true
                , IsHidden = true
                , IsSelectable = false
                , Anchor = AppEnvironment.u() ? MainMenuScreen.AnchorPosition.BoZ : MainMenuScreen.AnchorPosition.BoW
            });
            // Runs after Configure and overwrites ContentBounds on smMain.UserSettings with values
            // computed from the window.
            positionDisplaySettings();
            // Maps input to the asset alias only when CardUtil.A matches defaultValue against a
            // string table entry; any other value is logged and mapped to null.
            smMain.Register(new Measure.InputMapper((msgData, defaultValue) => {
                if (CardUtil.A(defaultValue, StringTable.buq())) return AudioAssets.ResolvedAssetAlias;
                Logger.h(StringTable.aKv() + defaultValue + StringTable.GetString32());
                return null;
            }));
            smMain.ShowOverlay(false);
            // Needs smMain.Screen, so it must follow construction of smMain.
            SaveManager.Initialize(this, PrimaryView(), smMain.Screen);
        }
        void positionDisplaySettings() {
            Size av = WindowMetrics.A(this);
            float aw = WindowMetrics.a(this);
            // Centers the content horizontally on x = 320. For example, a width of 200 gives x =
            // 320 - 100 = 220; y comes from WindowMetrics.a.
            smMain.UserSettings.ContentBounds = new Dimension(320f - av.W / 2f, aw, av.W, av.H);
        }
        void initContent() {
            SoundInfo.RenderOptions options = default(SoundInfo.RenderOptions);
            options.BQD = App.Display.ad.coy.BMN;
            options.BQd = App.Display.ad.coz.BMV;
            options.BQE = 3.22f;
            options.BQe = 3f;
            options.BQF = StringTable.BFC();
            options.BQi = true;
            options.BQj = true;
            smMain.Attach(in options, PrimaryView(), null);
            smMain.Module.b();
            // Applies the module's stored language when CardUtil.a accepts it, after
            // checkStateImportance has already called Localization.B().
            if ( CardUtil.a(smMain.Module.Tn.LanguageName) ) { Localization.B(smMain.Module.Tn.LanguageName); }
            o();
            base.a(true);
            Presenter.N();
            // Runs only when no timed startup sequence was requested.
            if (!PhaseStep.HasValue) { smMain.Module.A(false); }
        }
        void runDisplayTests() {
        }
        #endregion

        #region Setup-Initialization
        /// <summary>
        /// Creates the controller and resets its table before checkInitializations starts the game;
        /// returning false stops startup.
        /// </summary>
        protected override Boolean TryStart() {
            if (!testStartContents()) return false;
            initializeInstance();
            instance.ResetTable();
            if (!checkInitializations()) return false;
            return true;
        }
        void initializeInstance() {
            String msgQueueCall = StringTable.EQ();
            int sessionNotice = 0;
            this.instance = new TableController(this, smMain, msgQueueCall, sessionNotice);
        }
        bool testStartContents() {
            return true;
        }
        /// <summary>
        /// Audio is initialized before the null check. The method returns false if the controller
        /// is missing or StartGame fails.
        /// </summary>
        bool checkInitializations() {
            Boolean obstructive = true;
            AudioController.Initialize(this);
            if (instance == null) { Logger.h(StringTable.eB()); return false; }
            if (!instance.StartGame()) { obstructive = false; };
            return obstructive;
        }

        /// <summary>
        /// With skip true, nothing is removed. Otherwise it passes seven per-profile paths to
        /// ResourceBinder.g; a null Screen is logged instead.
        /// </summary>
        void removeProfileFiles(String profileName, bool skip) {
            if (skip) return;
            UserFileManager files = smMain?.Screen;
            if (files == null) { Logger.R(null); return; }
            ResourceBinder.g( files.GetFilePath(profileName, PlayerOptions.uR, false, false), true);
            ResourceBinder.g( files.GetFilePath(profileName, PlayerOptions.uS, false, false), true);
            ResourceBinder.g( files.GetFilePath(profileName, StatsScreen.StatsFileName, false, false), true);
            ResourceBinder.g( files.GetFilePath(profileName, MatchHistory.DefaultPath, false, false), true);
            ResourceBinder.g( files.GetFilePath(profileName, MatchHistory.DefaultPath + StringTable.Bfm(), false, false), true);
            ResourceBinder.g( files.GetFilePath(profileName, MatchHistory.CurrentExtension, false, false), true);
            ResourceBinder.g( files.GetFilePath(profileName, StringTable.bKy(), false, false), true);
        }
        #endregion

        #region Setup-Contents
        /// <summary>
        /// Both steps run even when the first fails, and the result is false if either one fails.
        /// </summary>
        protected override bool CanSave() {
            Boolean obstructive = true;
            if (!asynchronousLoadContents()) { obstructive = false; }
            // The Logger.B check precedes the dereference, but TryCommitPlay is called whatever
            // that check finds.
            Logger.B(instance != null, StringTable.GetString17()); if (!instance.TryCommitPlay()) { obstructive = false; }
            return obstructive;
        }
        bool asynchronousLoadContents() {
            smMain.TryLoad(); smMain.Overlay.a();
            ScreenRegistry.A(this);
            return true;
        }
        /// <summary>
        /// Shuts down the table before unloading the menu and overlay content.
        /// </summary>
        protected override void Suspend() { 
            if (instance != null) { instance.ShutdownTable(); } 
            asynchronousClearContents(); 
        }
        void asynchronousClearContents() {
            smMain.Unload(); 
            ScreenRegistry.A();
            smMain.Overlay.B();
        }
        protected override Boolean IsSessionValid() {
            bool obstructive = true;
            Logger.B(instance != null, StringTable.GetString17());
            if (!instance.ResumeGame()) { obstructive = false; }
            return obstructive;
        }
        protected override void Resume() { if (instance != null) { instance.RefreshTable(); } }
        protected override void Activate() { changeFocusState(true); }
        protected override void Deactivate() { changeFocusState(false); }
        void changeFocusState(bool activateFocus) {
            if (instance == null) { Logger.h(StringTable.eB()); return; }
            instance.HandleSortToggle(activateFocus);
        }
        /// <summary>
        /// Does nothing unless AppEnvironment.V() holds; otherwise it recomputes the bounds and
        /// then updates the camera.
        /// </summary>
        protected override void Relayout() { if (!AppEnvironment.V()) return; positionDisplaySettings(); instance?.SetCameraView(ar(), true); }
        /// <summary>
        /// Dereferences the controller directly, so it expects TryStart to have created it.
        /// </summary>
        protected override void SetPaused(bool fullscreen) {
            instance.ApplyTrickVisibility(fullscreen);
        }
        #endregion

        #region Setup-Content-Tests
        /// <summary>
        /// Returns false while Yo is null, and true without updating while YO is null.
        /// </summary>
        protected override Boolean TryUpdate() {
            if (Yo == null) { return false; }
            if (YO == null) { return true; }
            updateStartupState();
            instance?.TryFinishTrick();
            return true;
        }
        /// <summary>
        /// Step 0 sets a 7-second deadline and moves to step 1 in the same update. Steps 1 to 3
        /// each wait for the deadline, then advance; step 4 and above fall to default and end the
        /// sequence. For example, a sequence started at t reaches step 2 at t+7. If Logger.aFN is
        /// false, the deadline is not refreshed, so step 2 fires on the next update.
        /// </summary>
        void updateStartupState() {
            if (!PhaseStep.HasValue) return;
            switch (PhaseStep.Value) {
                default: return;
                case 0:
                    PhaseDeadline = DateTime.Now.AddSeconds(7);
                    PhaseStep = PhaseStep.Value + 1;
                    return;
                case 1:
                    if (DateTime.Now > PhaseDeadline.Value) { if (Logger.aFN) { instance?.f()?.c( StringTable.bKZ() ); PhaseDeadline = DateTime.Now.AddSeconds(5); } PhaseStep = PhaseStep.Value + 1; return; }
                    break;
                case 2:
                    if (DateTime.Now > PhaseDeadline.Value) { C(StringTable.bKz(), true); PhaseDeadline = DateTime.Now.AddSeconds(3); PhaseStep = PhaseStep.Value + 1; return; }
                    break;
                case 3:
                    // The step is raised before the dialog opens, so the dialog opens once. The
                    // value passed is -1 when Logger.aFN is set and 100 otherwise.
                    if (DateTime.Now > PhaseDeadline.Value) { PhaseStep = PhaseStep.Value + 1; SettingsDialog.A(this, Logger.aFN ? -1 : 100, null); }
                    break;
            }
        }

        protected override void Render() {
            if (Yo == null) return;
            instance?.RefreshPresentation();
            if (this.Yt != null) this.Yt.i();
        }
        /// <summary>
        /// Returns false while YO or the controller is null; otherwise it returns the controller's
        /// result.
        /// </summary>
        protected override Boolean HandleInput(in App.Display.az.InputEvent commands) {
            if (YO == null) return false;
            if (this.instance == null) { Logger.h( StringTable.eB()); return false; }
            return this.instance.HandleInput(in commands);
        }
        #endregion

        /// <summary>
        /// Nulling the controller after ResetSession makes the null-checked overrides skip it
        /// afterward.
        /// </summary>
        protected override void Cleanup() {
            if (instance != null) { instance.ResetSession(); instance = null; }
            AudioController.Release();
            Localization.k();
        }

        /// <summary>
        /// Runs as the slot-saved callback passed in setupContents and forwards all three arguments
        /// to the controller.
        /// </summary>
        bool beginGame(SaveSlot slot, bool sendInBackgroundAsWell, bool p) {
            Logger.B(instance != null, StringTable.eB());
            return instance.BeginGame(slot, sendInBackgroundAsWell, p);
        }
    }
}
