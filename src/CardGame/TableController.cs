using System;
using System.Collections.Generic;
using App.Chat;
using App.Display;
using App.Layouts;
using App.Layouts2;
using App.Packing;
using CardGame2;
using CardsCore;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;
using StringResources;

namespace CardGame
{
    public class TableController
    {
        internal readonly MainScreen Game;
        internal readonly Logger2 Reporter;
        private readonly string gameName;
        private readonly int gameId;
        private readonly MainMenuScreen menuScreen;
        private readonly RuleSet ruleSet;
        private readonly PageRequest view;
        private readonly FlowController flow;
        private SaveSlot saveSlot;
        private RoundContext roundContext;
        private Presenter presenter;
        private GameInterfaceModel gameInterface;
        private IdleTracker idleTracker;
        private readonly StatsScreen statsScreen;
        private AiController aiController;
        private SaveManager saveManager;
        private readonly InputController interactions;
        private readonly ActionSequencer sequencer;
        private readonly Cards cards;
        private readonly DealController dealController;
        private readonly CardPresenter cardPresenter;
        private readonly HeartsRules heartsRules;
        private readonly BoardLayout boardLayout;
        private readonly RoundHud roundHud;
        private readonly MatchHistory matchHistory;
        private readonly AudioController audio;
        private readonly OverlayController overlay;
        private readonly ZoomController zoom;
        private readonly GameTimer timer;
        private readonly InputController input;
        private sbyte dealStep;
        private sbyte lightingPreset;
        private double lastActionTime;
        private double nextActionTime;
        internal bool resetRequested;
        private bool advisorShown;
        private ReplayRecorder recorder;
        public TableState CurrentState;
        public ActionCooldown PrimaryCooldown;
        public ActionCooldown SecondaryCooldown;
        public ActionCooldown TertiaryCooldown;
        public ActionCooldown PassCooldown;
        public float ZoomPercent;
        public LayoutValues Layout;
        public LayoutRects LayoutRectsField;
        private static bool protoModelCompiled;
        private int lightingWarnCount;
        private Vector2 pointerScreen;
        private Vector2 pointerWorld;
        private const sbyte MinSeats = 2;
        private const sbyte MaxSeats = 4;
        public ToggleSet RoundSettings;
        private sbyte pendingTurnEnd;
        private CardGroup previewGroup;
        public MainScreen GetGame() { return Game; }
        public MainScreen A() => GetGame();
        public MainScreen GetMainScreen() => GetGame();
        public DeviceProfile GetDeviceProfile() => GetGame();
        public MainMenuScreen GetMenuScreen() { return menuScreen; }
        public MainMenuScreen a() => GetMenuScreen();
        public MainMenuScreen GetMainMenu() => GetMenuScreen();
        public MainMenuScreen MainMenu => GetMenuScreen();
        public SoundInfo GetSettings(bool az = true) { if (menuScreen?.Module == null) { if (az) { Logger.L(null); } return null; } return menuScreen.Module; }
        public ref SoundInfo.ResolutionSettings GetResolutionSettings() { Reporter.B(menuScreen != null && menuScreen.Module != null, StringTable.GetString17()); return ref menuScreen.Module.Tn; }
        public ref SoundInfo.ResolutionSettings B() => ref GetResolutionSettings();
        public SaveSlot GetSaveSlot() { return saveSlot; }
        public SaveSlot b() => GetSaveSlot();
        public bool HasActiveSave() { if (saveSlot == null || !saveSlot.IsActive) { return false; } return true; }
        public bool C() => HasActiveSave();
        public RoundContext GetRoundContext() { if (roundContext == null) { Logger.L(null); } return roundContext; }
        public RoundContext.did GetRoundData(bool az = true) { RoundContext.did bb = roundContext?.A(); if (bb == null & az) { Logger.L(null); } return bb; }
        public RoundContext.UserExtraData GetUserExtraData() { return this.GetRoundContext()?.A(false); }
        public bool IsStarting() { if (CurrentState == TableState.Starting) { return true; } return false; }
        public string GetGameName() { return gameName; }
        public string E() => GetGameName();
        public string GetGameTitle() { if (CardUtil.A(gameName, StringTable.EQ())) { return StringTable.GetString17(); } return gameName + StringTable.XK(); }
        public string e() => GetGameTitle();
        public int GetGameId() { return gameId; }
        public PageRequest GetView() { if (view == null) { Logger.L(null); } return view; }
        public PageRequest f() => GetView();
        public FlowController GetFlow() { if (flow == null) { Logger.L(null); } return flow; }
        public FlowController G() => GetFlow();
        public FlowController GetHost() => GetFlow();
        public LayoutValues GetLayout() { return Layout; }
        public LayoutValues g() => GetLayout();
        public LayoutRects GetLayoutRects() { return LayoutRectsField; }
        public LayoutRects H() => GetLayoutRects();
        public StatsScreen GetStatsScreen() { if (statsScreen == null) { Logger.L(null); } return statsScreen; }
        public StatsScreen h() => GetStatsScreen();
        public SaveManager GetTricks() { return saveManager; }
        public AiController GetAiPlayer() { if (aiController == null) { Logger.L(null); } return aiController; }
        public AiController GetController() => GetAiPlayer();
        /// <summary>The page of the table in play (the competition setup goes there when it is done).</summary>
        public static readonly ActionArgs PlayScreenId = FlowController.bsR;
        public bool IsReady() { return true; }
        public bool IsConfigured() => HasActiveSave();
        public InputController GetInteractions() { return interactions; }
        public ActionSequencer GetSequencer() { return sequencer; }
        public Cards GetDeck() { return cards; }
        public DealController GetShuffler() { return dealController; }
        public CardPresenter GetPresenter() { return cardPresenter; }
        public HeartsRules GetHeartsRules() { return heartsRules; }
        public BoardLayout GetAnnouncer() { return boardLayout; }
        public RoundHud GetCardPassing() { return roundHud; }
        public MatchHistory GetScorekeeper() { return matchHistory; }
        public AudioController GetPersistence() { return audio; }
        public ReplayRecorder GetRecorder() { return recorder; }
        public OverlayController GetOverlay() { return overlay; }
        public ZoomController GetZoom() { return zoom; }
        public TableState GetState() { return CurrentState; }
        public GameTimer GetDialogs() { return timer; }
        public InputController GetInput() { return input; }
        public RecordSet.SampleBuffer GetUiPreferences() { return this.GetRoundData(true).btu; }
        public ref RecordSet.ByteBlock GetUiSettingsRef() { return ref this.GetRoundData(true).btU; }

        public override string ToString()
        {
            return gameName + StringTable.Bdk();
        }

        private bool firstGame = true;

        public TableController(MainScreen az, MainMenuScreen ba, string bb, int bc)
        {
            Reporter = new Logger2(bb ?? StringTable.EQ(), new Logger2.LogFormatter(az.GetStartupSettings), StringTable.BdL());
            Game = az; ruleSet = az.t(); menuScreen = ba;
            Reporter.B(Game != null, StringTable.Bdl());
            Reporter.B(menuScreen != null, StringTable.BdM());
            Reporter.B(ruleSet != null, StringTable.Bdm());
            if (bb != null) { gameName = bb; }
            else { gameName = StringTable.EQ(); }
            gameId = bc;
            RoundSettings = new ToggleSet(true);
            view = new PageRequest(Game);
            overlay = new OverlayController(Game, null);
            zoom = new ZoomController(Game, null);
            statsScreen = new StatsScreen(this);
            flow = new FlowController(Game, menuScreen, this, view);
            PrimaryCooldown = new ActionCooldown(Game, null, false);
            SecondaryCooldown = new ActionCooldown(Game, null, false);
            TertiaryCooldown = new ActionCooldown(Game, null, false);
            PassCooldown = new ActionCooldown(Game, null, false);
            Layout = new LayoutValues();
            LayoutRectsField = new LayoutRects();
            cards = new Cards(Game);
            dealController = new DealController(Game, menuScreen, cards, false);
            cardPresenter = new CardPresenter(Game, menuScreen, cards, dealController, () => true);
            heartsRules = new HeartsRules(this);
            boardLayout = new BoardLayout(this);
            roundHud = new RoundHud(this);
            interactions = new InputController(this);
            sequencer = new ActionSequencer(this);
            matchHistory = new MatchHistory(this);
            audio = new AudioController(this);
            timer = new GameTimer(this);
            input = new InputController(this);
            recorder = new ReplayRecorder(Game);
            CurrentState = TableState.None;
            ZoomPercent = 100f;
            cards.A(new Cards.DlcActionCheck(HandleDlcAction));
            flow.j().C();
        }

        public GameListPanel GetLoadedSaves() { return GetFlow().l().a(false); }
        public dJ GetHistory() { return GetFlow().n().a(false); }
        public dU GetPlayerStats() { return GetFlow().N().a(); }
        public di GetGameLog() { return GetFlow().n().A(false); }
        public StatsPage GetPlayerList() { return GetFlow().l().C(false); }
        public du GetStatistics() { return GetFlow().N().A(); }

        internal void ResetTable()
        {
            GetLoadedSaves().A(true);
            cards.A(new Cards.IndexFlagsChanged(OnTimeoutTick));
            boardLayout.ApplyLayout(DeviceProfile.Layout.Unset);
            this.SetState(TableState.None);
        }

        public void SetState(TableState az)
        {
            if (CurrentState == az) { return; }
            CurrentState = az;
        }

        internal bool StartGame()
        {
            view.ahQ = true; view.ahq = true; view.a(true);
            SkinBuilder.LoadSkin(view, AudioAssets.ContentRootPath, StringTable.BdN());
            view.ahi.a(); view.ahi.A(StringTable.GetString334());
            SkinBuilder.ApplyShadows(view, 0);
            ApplySkin(); statsScreen.GetStatsTable().A(AudioController.GetSession());
            return true;
        }

        private void ApplySkin()
        {
            SkinBuilder.ConfigureParticles(view);
            if (AppEnvironment.e())
            {
                view.ahF.bMO[0].blA *= 1.5f;
                view.ahF.bMO[0].bLZ *= 1.5f;
            }
            view.ahF.blX = 0; view.ahF.blx = false;
            App.Display.aO.A(Game, view);
        }

        public void ShowMessage(string az) { view.C(az); }

        public void ShowTitledMessage(string az, string ba) { view.b(az, ba); }

        internal bool ResumeGame()
        {
            InitializeGame(); ResetView(); this.SetState(TableState.Menu); ((HostContext)flow).d(); flow.L().ActivateCurrentKind();
            return true;
        }

        internal void RefreshTable()
        {
            if (AppEnvironment.u()) { ResetView(); return; }
            Relayout();
        }

        private void ResetView()
        {
            if (Game.Yo != null)
            {
                Game.Yo.G(); Game.Yo.J();
                Game.Yo.B(false);
            }
            this.SetLightingPreset((sbyte)0); this.ClearOverlay(false); ReloadLayoutValues();
            boardLayout.ApplyLayoutSize(0f, 0f, DeviceProfile.Layout.Unset); heartsRules.p();
            zoom.g(); sequencer.A();
            if (((HostContext)flow)?.j() ?? false) { ((HostContext)flow).g(); }
            GetGameInterface()?.d();
            switch (CurrentState)
            {
                case TableState.Starting: overlay.A(10); this.ClearOverlay(false); break;
                case TableState.Playing: break;
            }
            heartsRules.F();
            roundHud.Layout();
            this.GetSettings(true).f();
        }

        private void CompileSaveModel()
        {
            if (protoModelCompiled) { return; }
            if (heartsRules?.a((string)null, false) != true) { protoModelCompiled = true; return; }
            Logger.czg az = new Logger.czg(null, null, false);
            az.A(StringTable.Bdo(), null);
            ProtoBuf.Meta.RuntimeTypeModel.Default.Add(typeof(HeartsRules.HeartsSavedGame), true);
            for (int bb = 0; bb < 4; bb++)
            {
                ProtoBuf.Meta.RuntimeTypeModel.Default.CompileInPlace();
            }
            az.a(null, null);
            protoModelCompiled = true;
        }

        public void ApplyLighting(bool az = false)
        {
            if (CurrentState == TableState.Starting && !az)
            {
                this.SetCursor(false);
                return;
            }
            if (!this.HasActiveSave()) { return; }
            Engine.ColourRGB ba;
            Microsoft.Xna.Framework.Vector3 bb;
            if (AppEnvironment.V())
            {
                Game.Yo.A(0.3f);
                Game.Yo.X();
                aZ be = Game.Yo;
                ba = Engine.Colour.White;
                be.B(in ba);
                aZ bf = Game.Yo;
                bb = new Microsoft.Xna.Framework.Vector3(50f, 50f, 100f);
                bf.A(in bb);
            }
            else
            {
                SceneLighting.Options bc = this.GetRoundData(true).btW;
                if (bc.System == 0)
                {
                    Game.Yo.A(bc.DirectionalAmbientLevel);
                    Game.Yo.X();
                    Game.Yo.B(in bc.MainColour);
                    Game.Yo.a(100f, -100f, 150f);
                }
                else
                {
                    if (lightingWarnCount < 5) { Reporter.U(null); lightingWarnCount++; }
                    Vector3 bd;
                    bd.X = 0f; bd.Y = 0f;
                    Game.Yo.x();
                    Game.Yo.A(0, bc.MainColour, Engine.Colour.Black, new Microsoft.Xna.Framework.Vector3(bd.X, bd.Y, bc.PointHeight), 400f, bc.PointIntensity, 1f, 0f, 0f);
                }
            }
            this.SetCursor(false);
        }

        internal MainMenuScreen.Options GetCurrentOptions()
        {
            if (saveSlot == null || !saveSlot.IsActive) { return null; }
            if (roundContext == null) { return null; }
            return roundContext.A().btV;
        }

        internal bool HandleDlcAction(Cards.DecksPackDlcAction az)
        {
            switch (az)
            {
                case Cards.DecksPackDlcAction.IsAvailable: return true;
                case Cards.DecksPackDlcAction.IsActivated: return this.GetMenuScreen().Screen.a(false, false)?.aun ?? false;
                case Cards.DecksPackDlcAction.HasJustBeenPurchased:
                    this.GetMenuScreen().Screen.a(true, true).aun = true;
                    if (!this.GetMenuScreen().Screen.a()) { return false; }
                    if (view.e(false)) { view.B(Localization.B(StringTable.BdP(), StringTable.Bdp(), false)); }
                    return true;
                default: Logger.M(null); return false;
            }
        }

        internal bool BeginGame(SaveSlot az, bool ba, bool bb)
        {
            if (bb)
            {
                if (audio.IsPlaying()) { audio.Stop(true); }
                return false;
            }
            saveSlot = az;
            if (firstGame) { saveSlot.runCounter++; firstGame = false; }
            RoundSettings = new ToggleSet(true);
            roundContext = new RoundContext(this, az);
            roundContext.A(ba, bb);
            OverlayController.A(overlay.sj, 10);
            OverlayController.A(overlay.sj, 11);
            if (this.GetRoundData(true).bty.ListsChatTextsAlpha_100 == 0 && this.GetRoundData(true).bty.ListsChatTextsSize_100 == 0) { this.GetRoundData(true).bty.SetDefaultChatTextSizes(); }
            ProfileManager.ValidateSlots(ref this.GetRoundData(true).btu);
            if (this.GetRoundData(true).btx.bTS != 15) { this.GetRoundData(true).btx.bTS = 0; }
            this.GetRoundData(true).btx.bTS = 15;
            if (saveSlot.gameVersion < 2.6f)
            {
                Reporter.g(StringTable.BdQ() + saveSlot.gameVersion.ToString() + StringTable.eR()); GetOverlay().B(); GetOverlay().sj.Current = 1;
            }
            aiController = new AiController((DeviceProfile)Game, this.GetGame().PrimaryView(), new App.Chat.d.cai(){auO = true}, Game.a(StringTable.Bdq(), false), saveSlot.GetFileName(), new AiController.cam(heartsRules.d), new AiController.can(heartsRules.A), new AiController.cap(heartsRules.A), new AiController.caq(heartsRules.A), new AiController.cas(heartsRules.A), new AiController.cat(heartsRules.A), new AiController.cau(heartsRules.B), new AiController.cav(heartsRules.A), new AiController.caw(ProvideSaveManager));
            if (!aiController.d()) { aiController.A(); }
            saveManager = new SaveManager(Game, Game.PrimaryView(), Game.a(StringTable.GetString50(), false), az.GetFileName());
            saveManager.Load();
            if (audio.IsPlaying()) { audio.Stop(true); }
            audio.Play();
            if (recorder != null) { recorder.A(); if (!recorder.a()) { recorder = null; } }
            presenter = saveSlot.GetStore()?.J();
            if (!RunLoadSteps()) { return false; }
            statsScreen.BuildStats(); heartsRules.e(); this.SetState(TableState.Starting); sequencer.A();
            if (AppEnvironment.V()) { flow.h().C(); this.SetCameraView(Game.ar(), true); }
            RefreshCardFilter(); flow.h().b();
            flow.I().A((TextBox.EditRecord)null, true); audio.UpdateVolumes(); audio.UpdateMusic(false);
            view.A(FlowController.bsr, (object)null);
            if (this.GetResolutionSettings().JustRegistered == 1) { this.GetResolutionSettings().JustRegistered = 2; }
            if (this.GetRoundData(true).bty.AutoLogin)
            {
                bool bc = true;
                string bd = null;
                if (IdleTracker.s())
                {
                    PlayerOptions br = GetPlayerOptions();
                    bool bt;
                    if (br == null) { bt = true; }
                    else { System.Nullable<bool> be; bool bf; System.Nullable<PlayerOptions.ctn> bg = br.A(true, ref bd, false); System.Nullable<bool> bs; if (!bg.HasValue) { System.Nullable<bool> bh; bh = default(System.Nullable<bool>); bs = bh; } else { bs = new System.Nullable<bool>(bg.GetValueOrDefault().B()); } be = bs; bf = true; bt = !(be.GetValueOrDefault() == bf & be.HasValue); }
                    if (bt) { bc = false; }
                }
                if (CardUtil.a(bd)) { flow.m().A().A(bd); }
                if (bc)
                {
                    if (GetPlayerPanel() == null)
                    {
                        if (GetGameInterface() != null)
                        {
                            if (GetGameInterface().A((Serializer2.GameType)(byte)2, StringTable.GetString17(), false)) { GetPlayerPanel().K(); }
                        }
                        else
                        {
                            Reporter.i(StringTable.BdR());
                        }
                    }
                    else
                    {
                        GetPlayerPanel().K();
                    }
                }
            }
            if (!this.GetRoundData(true).btx.bTx && ((HostContext)GetFlow()).h() == FlowController.bsr && view.e(false))
            {
                this.GetRoundData(true).btx.bTx = true;
                view.B((string)null, StringTable.Bdr(), new PageRequest.PopupCallback(this.OnResetPromptResult));
            }
            if (view.e(false) && ((HostContext)flow).h() == FlowController.bsr && App.Display.ad.A())
            {
                if ((this.GetSettings(true).TO?.BmB ?? false) && !advisorShown)
                {
                    OpenAdvisor(); advisorShown = true;
                }
            }
            return true;
        }

        public void OpenAdvisor()
        {
            if (!App.Display.ad.A()) { Logger.M(null); return; }
            if (this.GetSettings(true).TO == null || !this.GetSettings(true).TO.BmB) { return; }
            App.Display.ad.A((DeviceProfile)Game, view, this.GetSettings(true).TO);
        }

        public void RefreshCardFilter()
        {
            if (this.GetRoundData(true).btx.bTh) { cards.SetSlotChangedHandler(new Cards.SlotRequested(audio.StopCue)); return; }
            cards.SetSlotChangedHandler((Cards.SlotRequested)null);
        }

        public void SetInteractive(bool az = true, bool ba = true)
        {
            if (interactions == null) { Reporter.i(StringTable.BdS()); return; }
            interactions.CompleteRound(az, ba);
        }

        public void AdvanceTurn()
        {
            if (this.GetState() == TableState.Starting) { ((HostContext)flow).f(); return; }
            this.SetState(TableState.Playing); ((HostContext)flow).A(FlowController.bsR, (object)null);
        }

        public bool TryFinishTrick()
        {
            if (gameInterface?.E() ?? false) { return true; }
            statsScreen.GetStatsTable().G(); if (!((HostContext)flow).J()) { return false; }
            sequencer.a(false);
            switch (CurrentState)
            {
                case TableState.Starting: menuScreen.UpdateFade(); break;
                case TableState.Playing: heartsRules.ah(); roundHud.Tick(); ExpireActionTime(); break;
                default: menuScreen.UpdateFade(); break;
            }
            return true;
        }

        public void RecordActionTime() { lastActionTime = Game.yl; }

        public void OnTimeoutTick(int az, bool ba, bool bb) { RecordActionTime(); }

        private void ExpireActionTime() { if (lastActionTime != 0d && Game.yl > lastActionTime + 1.5) { lastActionTime = 0d; } }

        public void ClearOverlay(bool az = false)
        {
            if (az) { overlay.A(-1); } else { overlay.c(); }
            this.ApplyLighting(false);
        }

        public void MarkNextAction() { nextActionTime = Game.yl + 1d; }

        public void SetCursor(bool az = false)
        {
            if (!az && CurrentState == TableState.Playing)
            {
                if (AppEnvironment.u() && zoom.aV.aVl == 0) { Game.Yo.A(zoom.aV.aVN); return; }
                Game.Yo.A(App.Display.at.VG); return;
            }
            Game.Yo.A(App.Display.at.VG);
        }

        internal void OnIdle() { }
        internal void OnMessageHook(string az) { }

        internal void HandleSortToggle(bool az)
        {
            if (AppEnvironment.V() || AppEnvironment.d()) { if (!this.HasActiveSave()) { return; } HandleTurnEnd(!az); if (!az) { if (Game.Yo?.R() ?? false) { ConfirmSelection(); } } }
        }

        internal void SetCameraView(DeviceProfile.cuy az, bool ba)
        {
            if (this.HasActiveSave())
            {
                if (this.GetRoundData(true).btx.bTt == RoundContext.dhz.bTG) { if (az == DeviceProfile.cuy.Bzj || az == DeviceProfile.cuy.BzK) { if (Game.at()) { az = Game.ar(); } else { az = DeviceProfile.cuy.Bzi; } } }
                else if (this.GetRoundData(true).btx.bTt == RoundContext.dhz.bTg) { if ((int)az == 0 || az == DeviceProfile.cuy.BzJ) { if (Game.aU()) { az = Game.ar(); } else { az = DeviceProfile.cuy.Bzj; } } }
            }
            if (!ba && az == Game.ar()) { return; }
            if (view.aN()) { view.aS(); }
            ((DeviceProfile)Game).A(az);
            if (((HostContext)flow).j()) { ((HostContext)flow).H(); }
            else { view.R(); }
            Relayout();
        }

        private void Relayout()
        {
            ResetView(); ApplySkin(); this.HasActiveSave(); GetPlayerPanel()?.i(); if (GetFlow().H().i()) { heartsRules.aj(); }
        }

        internal void ApplyTrickVisibility(bool az)
        {
            if (AppEnvironment.V() || AppEnvironment.d()) { Logger.p(null); }
            GetGameInterface()?.a(az);
        }

        public void ConfirmSelection()
        {
            if (!this.HasActiveSave()) { return; }
            if (CurrentState == TableState.Playing && !IsPassingPhase()) { heartsRules.A(false, (string)null); }
            this.SaveGame(true);
        }

        public void SaveGame(bool az = true)
        {
            if (saveSlot == null) { if (az) { Reporter.E(StringTable.GetString19()); } return; }
            if (!saveSlot.IsActive) { if (az) { Reporter.E(StringTable.GetString43()); } return; }
            this.GetUserExtraData().A(); statsScreen.ShowTableAsync();
            if (roundContext != null) { roundContext.c(); }
            menuScreen.Screen.A(saveSlot, true, false); menuScreen.Module.f(); menuScreen.Module.a(true);
        }

        public void CloseGame()
        {
            if (saveSlot == null) { Reporter.E(StringTable.GetString19()); return; }
            if (!saveSlot.IsActive) { Reporter.E(StringTable.GetString43()); return; }
            saveManager = null; CleanupOnExit(); this.SaveGame(true);
            ReleaseLayout(); matchHistory.ResetState(); audio.Stop(false);
            saveSlot = null; presenter = null; this.SetState(TableState.Menu);
        }

        public Font GetChatPanel() { return Game.YN; }
        public GameInterfaceModel GetGameInterface() { return gameInterface; }
        public IdleTracker GetHud() { return idleTracker; }
        public PlayerPanel GetPlayerPanel() { return idleTracker?.g(); }
        public void SetHeartsPhase(HeartsRules.Mode az) { Reporter.B(heartsRules != null, StringTable.GetString17()); heartsRules.A(az); }
        public HeartsRules.Mode GetHeartsPhase() { Reporter.B(heartsRules != null, StringTable.GetString17()); return heartsRules.c(); }
        public bool IsPhaseActive() { Reporter.B(heartsRules != null, StringTable.GetString17()); return heartsRules.D(); }
        public bool IsPassingPhase() { if (GetHeartsPhase() == HeartsRules.Mode.Online) { return true; } return false; }
        public bool IsPlayingPhase() { if (GetHeartsPhase() == HeartsRules.Mode.Playing) { return true; } return false; }
        public bool IsScoringPhase() { if (GetHeartsPhase() == HeartsRules.Mode.Tournament) { return true; } return false; }
        public bool CanInteract() { if (IsPlayingPhase()) { return true; } if (App.Chat.E.A(((HostContext)flow).h())) { return true; } return false; }
        public void FinishHeartsRound() { Reporter.B(heartsRules != null, StringTable.GetString17()); heartsRules.M(); GetGameInterface()?.H(); }
        public bool CanPassCards() { if (!((HostContext)flow).j()) { Reporter.N(null); return false; } if (CurrentState != TableState.Playing) { return false; } if (((HostContext)flow).h() != FlowController.bsR) { return false; } return true; }
        public ActionArgs GetFlowState() { return FlowController.bsr; }
        public ActionManager GetCardArrangement() { Reporter.B(heartsRules != null, StringTable.Bds()); Reporter.B(heartsRules.aQp != null, StringTable.BdT()); return heartsRules.aQp; }
        public PlayerOptions GetPlayerOptions() { return this.GetSaveSlot()?.GetStore(); }
        public Presenter GetPendingSnapshot(bool az = false) { if (presenter == null) { Logger.L(null); return null; } return presenter; }
        internal void ResetSession() { idleTracker?.a(IsLocalTurn()); flow.j().j(); idleTracker?.Q(); GetGameInterface()?.h(); if (CurrentState == TableState.Playing && !IsPassingPhase()) { heartsRules.A(true, (string)null); } CloseGame(); saveSlot = null; presenter = null; ((HostContext)flow).k(); if (view.p()) { view.P(); } matchHistory.ClearGames(); if (heartsRules != null) { heartsRules.O(); } audio.Stop(true); }

        internal bool TryCommitPlay()
        {
            if (!view.k()) { return false; }
            GetGameInterface()?.c();
            if (!PrimaryCooldown.A(AudioAssets.ResolvedAssetPath2, true, ActionCooldown.SoundPriority.bCT)) { Logger.h(StringTable.Bdt()); return false; }
            if (!PassCooldown.A(StringTable.BdU(), true, ActionCooldown.SoundPriority.bCT))
            {
                return false;
            }
            if (!heartsRules.Z()) { return false; }
            if (CurrentState == TableState.Menu || view.J() == FlowController.bsr) { flow.L().GetMenu().E(); }
            flow.L().GetMenu().E(); App.Display.ae.A((DeviceProfile)Game, AudioController.GetSession()); flow.R(); statsScreen.HideTable();
            recorder?.b(); if (!RunLoadSteps()) { return false; } audio.Play(); return true;
        }

        private bool RunLoadSteps()
        {
            if (!this.HasActiveSave()) { return true; }
            TextBox az = GetProgressBox();
            if (az != null && az.T() != null) { az.N(); Game.y(); }
            int ba = 0; sbyte bb = 1;
            do
            {
                bb = this.RunLoadStep(ba, true);
                if (((HostContext)flow).j() && az != null)
                {
                    int bc = (int)System.Math.Round((double)((ba + 1) * 100f / 9f));
                    az.A(string.Format(StringTable.Bdu(), (object)saveSlot.GetResolvedName(true), (object)bc));
                    Game.y();
                }
                ba++;
            } while (bb > 0);
            if (bb < 0)
            {
                SettingsDialog.A((DeviceProfile)Game, SettingsDialog.MessageKind.Error, StringTable.BdV(), StringTable.Bdv(), (SettingsDialog.cwa)null); return false;
            }
            FinishLoad(); return true;
        }

        private TextBox GetProgressBox()
        {
            if (flow == null || !((HostContext)flow).j()) { return null; }
            if (view.J() == ScreenHost.MainKind) { return flow.L().GetMenu().BNq; }
            if (view.J() == ScreenHost.LoadKind) { return flow.L().GetLoadScreen().BNe; }
            if (view.J() == ScreenHost.HelpKind) { return flow.L().GetHelpScreen().BNK; }
            return null;
        }

        private void FinishLoad()
        {
            this.SetLightingPreset((sbyte)-1); overlay.A(-1); this.ClearOverlay(false); GetGameLog().L(); ResetView();
        }

        private sbyte RunLoadStep(int az, bool ba)
        {
            if (az == 0) { dealStep = 0; if (!AppEnvironment.V()) { dealStep = dealController.A(true, 0, true); if (dealStep < 0) { dealStep = 1; } } }
            else if (az == 1)
            {
                if (dealStep != 0)
                {
                    if (dealController.A(false, 0, true) < 0) { Logger.h(StringTable.BdW()); return -1; }
                    dealStep = 0;
                }
            }
            else if (az >= 2 && az <= 3) { if (!boardLayout.HandleAction(az - 2)) { Logger.h(string.Format(StringTable.Bdw(), az - 2)); return -1; } }
            else if (az == 4) { GetPlayerOptions()?.L(); }
            else if (az == 5) { matchHistory.ImportLegacyFile(); }
            else if (az == 6) { matchHistory.TrySetGameType((MatchHistory.GameType)(-1)); }
            else if (az == 7) { CompileSaveModel(); }
            else { return 0; }
            return 1;
        }

        private void SetLightingPreset(sbyte az)
        {
            if (Game.Yo == null) { return; }
            if (az < 0) { az = lightingPreset; }
            Game.Yo.A(0.1f, 200f, true); lightingPreset = az; if (this.HasActiveSave()) { overlay.A(-1); }
        }

        internal void ShutdownTable() { audio.StopAll(); ReleaseLayout(); recorder?.C(); statsScreen.ClearTable(); App.Display.ae.a(); flow.r(); flow.L().GetMenu().f(); PrimaryCooldown.E(); TertiaryCooldown.E(); PassCooldown.E(); view.l(); zoom.I(); heartsRules.aa(); GetGameInterface()?.D(); }
        private void ReleaseLayout() { GetPlayerOptions()?.k(); boardLayout.ClearLayout(); }

        internal bool HandleInput(in App.Display.az.InputEvent e)
        {
            if (ruleSet == null) { return false; }
            if (idleTracker != null && ((HostContext)flow).h() != FlowController.bTA && idleTracker.A(e)) { return true; }
            if (flow.A(in e)) { return true; }
            if (view.A(in e)) { return true; }
            if (view.aN() && view.p()) { return true; }
            if (roundHud.HandleEvent(in e)) { return true; }
            bool az = false;
            switch (e.BZV)
            {
                case App.Display.az.A.BZp: this.UpdatePointer(in e.BZv); break;
                case App.Display.az.A.BZQ: az = this.HandleCardInput(e.BZW, e.BZw); break;
                case App.Display.az.A.BZr: az = this.HandleKeyDown(e.BZX); break;
                case App.Display.az.A.BZR: az = this.HandleKeyUp(e.BZX); break;
                case App.Display.az.A.BZS: this.UpdatePointer(in e.BZv); az = this.HandleCardInput(e.BZW, true); break;
                case App.Display.az.A.BZs: this.UpdatePointer(in e.BZv); break;
                case App.Display.az.A.BZT: this.UpdatePointer(in e.BZv); az = this.HandleCardInput(e.BZW, false); break;
            }
            return az;
        }

        private bool HandleCardInput(sbyte az, bool ba)
        {
            if (CurrentState == TableState.Playing && ruleSet != null && Game.yl > nextActionTime)
            {
                heartsRules.A(az, ba);
            }
            return false;
        }

        private void UpdatePointer(in Microsoft.Xna.Framework.Vector2 pos)
        {
            pointerScreen = Game.B(in pos); pointerWorld = Game.A(in pos);
            if (CurrentState == TableState.Playing)
            {
                heartsRules.A(in pointerScreen);
                flow.C().ScalePoint(ref pointerWorld);
                if (((HostContext)flow).h() == FlowController.bsR) { flow.C().OnPointerMove(pointerWorld.X, pointerWorld.Y); }
            }
        }

        private void OnExitPromptResult(PageRequest.PopupResult az)
        {
            if ((int)az == 0) { return; }
            if (az == PageRequest.PopupResult.bLF) { SettingsDialog.A((DeviceProfile)Game, 0, (SettingsDialog.cwa)null); return; }
            if (az == PageRequest.PopupResult.bLG) { Game.Yh?.Invoke(); }
        }

        private void OnQuitPromptResult(PageRequest.PopupResult az) { if ((int)az == 0) { return; } SettingsDialog.A((DeviceProfile)Game, 0, (SettingsDialog.cwa)null); }

        private bool HandleKeyDown(InputKey az)
        {
            if (AppEnvironment.V()) { return false; }
            if (idleTracker?.I() ?? false) { return false; }
            if (az == InputKey.wm && ((HostContext)flow).h() == FlowController.bsr && !view.aN())
            {
                if (!Game.YO.aCl && !AppEnvironment.F())
                {
                    view.aO(); view.a(Localization.B(StringTable.BdX(), 0).ToString(), Localization.B(StringTable.BdX(), 1).ToString(), (string)null);
                    view.C((string)null, Localization.D(StringTable.Bdx()).ToString(), new PageRequest.PopupCallback(this.OnExitPromptResult)); view.ao(); return true;
                }
                view.a(Localization.B(StringTable.BdX(), 0).ToString(), (string)null); view.B((string)null, Localization.D(StringTable.BdY()).ToString(), new PageRequest.PopupCallback(this.OnExitPromptResult));
                return true;
            }
            if (CurrentState == TableState.Playing)
            {
                if (input.HandleCommand(az)) { return true; }
                if (heartsRules.A(az)) { return true; }
            }
            return false;
        }

        private bool HandleKeyUp(InputKey az)
        {
            if (AppEnvironment.V()) { return false; }
            IdleTracker ba = idleTracker;
            bool bb;
            if (ba == null) { bb = false; }
            else { bb = ba.I(); }
            return false;
        }

        internal Vector2 GetPointerWorld() { return pointerWorld; }
        internal Vector2 GetPointerScreen() { return pointerScreen; }

        public void InitializeGame()
        {
            App.Display.aS.A(true, true, 2, 3, false, true, true, 4, true);
            idleTracker = null; pendingTurnEnd = -1;
            gameInterface = new GameInterfaceModel(Game, menuScreen, flow.l(), flow.m(), view, GetChatPanel(), StringTable.GetString257(), 3.22f, gameName, gameId, FlowController.bsr, StringTable.Bdy(), 3.22f, new EventRouter.dfy(flow.E().i().a), new GameInterfaceModel.cgr(ProvideSaveSlot), new IdleTracker.OptionsCallback(ProvideOptions), new IdleTracker.ccw(ProvideMusicPlayer), new IdleTracker.ccz(this.CheckForUpdate), new IdleTracker.cdb(this.UpdateViewport), new GameInterfaceModel.cgs(UpdateIdleTracker), new GameInterfaceModel.cgt(this.NavigateTo), new GameInterfaceModel.cgu(this.OpenPanel), new GameInterfaceModel.cgv(OnAdvance), new GameInterfaceModel.cgw(CloseViewportPreview), new IdleTracker.cdf(this.ApplyCommand), new IdleTracker.cdg(ShowLobby), new IdleTracker.ccx(IsPassingPhase), new Logger2.LogFormatter(Game.GetStartupSettings));
            ConfigureTable();
        }

        internal void ConfigureTable() { gameInterface?.A(2, 4, RoundSettings.Option19, new IdleTracker.cdj() { axh = RoundSettings.Option08, axI = RoundSettings.Option09, axi = RoundSettings.Option10, axJ = RoundSettings.Option11, axj = RoundSettings.Option12, axK = RoundSettings.Option13, axk = RoundSettings.Option15, axL = RoundSettings.Option14, axl = RoundSettings.Option16, axM = RoundSettings.Option17, axm = RoundSettings.Option18, axN = RoundSettings.Option20 }); App.Chat.g.A((App.Chat.g.cbl)1, 3.22f); }

        public void CheckForUpdate(string az)
        {
            if (AppEnvironment.u() && !AppEnvironment.G() && !AppEnvironment.d() && this.GetSettings(true) != null && this.HasActiveSave())
            {
                this.GetResolutionSettings().LastVersionCheckDate.A(System.DateTime.MinValue);
                if (view == null || !view.p() || view.aN()) { return; }
                string ba = StringTable.BdZ();
                if (CardUtil.a(az)) { ba = ba + StringTable.ty() + az; }
                else { ba += StringTable.Bdz(); }
                view.B(StringTable.BEA(), ba);
            }
        }

        public void UpdateViewport(bool az, SidePanelContent ba, bool bb)
        {
            if (((HostContext)GetFlow()).h() == FlowController.bsR)
            {
                if (!az) { GetFlow().C().RemoveHoverBox(); return; }
                System.Nullable<Dimension> bc = GetFlow().C().GetHoverBounds(); if (!bc.HasValue) { return; }
                SidePanelContent.cgg bd = ba?.A();
                if (bd == null) { return; }
                bd.BaS = bc.Value.X; bd.Bas = bc.Value.COc; bd.BaT = bc.Value.COd; bd.BaR = new Size(bc.Value.W, bc.Value.H);
                Microsoft.Xna.Framework.Vector2 be;
                ColourRGBA bf;
                if (view.A(StringTable.GetString334(), StringTable.aKW(), out be, out bf)) { bd.Bau = be; bd.Bav = bf; }
            }
        }

        private void UpdateIdleTracker(bool az)
        {
            if (az || GetGameInterface() == null) { idleTracker = null; return; }
            idleTracker = GetGameInterface().a();
        }

        public bool IsLocalTurn() { if (GetCardArrangement().HasPending()) { return true; } return false; }
        private void NavigateTo(ActionArgs az) { CloseViewportPreview(); ((HostContext)flow).A(az, (object)null); }
        private void OpenPanel(ActionArgs az) { CloseViewportPreview(); flow.m().A(new System.Nullable<ActionArgs>(az)); }
        private void OnAdvance() { AdvanceTurn(); }
        private void CloseViewportPreview() { if (((HostContext)flow).h() == FlowController.bsR) { this.UpdateViewport(true, null, false); } }
        public void SetAutoPlay(bool az) { GetGameInterface().A(az); }
        public bool IsAutoPlayOn() { return GetGameInterface().A(); }
        public bool ApplyCommand(Board az) { flow.j().A(az); return true; }
        public bool ShowLobby() { ((HostContext)flow).A(FlowController.bsZ, (object)null); return true; }

        public void HandleTurnEnd(bool az)
        {
            if (az)
            {
                pendingTurnEnd = -1;
                if (GetPlayerPanel()?.H() ?? false)
                {
                    if ((view?.i() ?? false) && view.J() == AppState.cc) { view.A(FlowController.bsr, (object)null); }
                    GetPlayerPanel().I(); GetPlayerPanel().L(); GetPlayerPanel().L(); pendingTurnEnd = 1;
                }
                if (!IsPassingPhase())
                {
                    System.Nullable<ActionArgs> ba = ((HostContext)flow)?.h();
                    if (ba != FlowController.bsZ && ba != FlowController.bsz) { gameInterface?.H(); return; }
                }
                SetFlowPaused(true);
                return;
            }
            if (pendingTurnEnd == 1) { GetPlayerPanel()?.g(); }
            else { SetFlowPaused(false); }
            pendingTurnEnd = -1;
        }

        public void SetFlowPaused(bool az) { flow.j().B(az); }

        public void ConfirmStartHand()
        {
            if (!this.HasActiveSave()) { Logger.I(StringTable.BEa()); return; }
            if (!IsPassingPhase()) { return; }
            if (GetHud() == null) { Logger.I(StringTable.BEB()); return; }
            GetHud().A((GetHeartsRules().i() > 0), true, false, new System.Nullable<bool>(GetHeartsRules().J()), new System.Nullable<float>(GetHeartsRules().j()));
        }

        public void CleanupOnExit() { GetGameInterface()?.H(); if (this.GetRoundData(false) != null) { IdleTracker.B(this.GetRoundData(true).bty.ClosePortsOnExit); return; } IdleTracker.B(false); }

        private bool LoadLayoutValues(bool az)
        {
            string ba = GetLayoutFilePath(az);
            if (ba == null) { return false; }
            TableController.PVarsFileData bb = ResourceBinder.E<TableController.PVarsFileData>(ba, true);
            if (bb == null) { return false; }
            if (!ApplyCommonValues(bb.Common, Layout)) { return false; }
            if (AppEnvironment.u()) { if (!ApplyPlatformValues(bb.Desktop, Layout)) { return false; } }
            else if (AppEnvironment.X() && Game.at()) { if (!ApplyPlatformValues(bb.HandHeldP, Layout)) { return false; } }
            else if (AppEnvironment.X() && Game.aU()) { if (!ApplyPlatformValues(bb.HandHeldL, Layout)) { return false; } }
            else if (AppEnvironment.w() && Game.at()) { if (!ApplyPlatformValues(bb.TabletP, Layout)) { return false; } }
            else if (AppEnvironment.w() && Game.aU()) { if (!ApplyPlatformValues(bb.TabletL, Layout)) { return false; } }
            else { Logger.h(StringTable.BEb()); }
            return true;
        }

        private static string GetLayoutFilePath(bool az) { if (az) { Logger.M(null); return AudioAssets.ResolvedAssetPath1; } return AudioAssets.ResolvedAssetPath1; }

        private static bool ApplyCommonValues(TableController.PVarsCommonData az, TableController.LayoutValues ba)
        {
            if (az == null || ba == null) { Logger.K(null); return false; }
            bool bb = true;
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersPassPileAngLeft4, az.players_pass_pile_ang_left_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersPassPileAngLeft3, az.players_pass_pile_ang_left_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersPassPileAngRight4, az.players_pass_pile_ang_right_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersPassPileAngRight3, az.players_pass_pile_ang_right_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersPassPileAngOpp4, az.players_pass_pile_ang_opp_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersWinPileAng4, az.players_win_pile_ang_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersWinPileAng3, az.players_win_pile_ang_3)) { bb = false; }
            if (!bb) { Logger.h(StringTable.BEC()); return false; }
            return true;
        }

        private static bool ApplyPlatformValues(TableController.PVarsPlatformData az, TableController.LayoutValues ba)
        {
            if (az == null || ba == null) { Logger.K(null); return false; }
            bool bb = true;
            if (!CA.A(ref ba.PlayersCardScale4, az.card_scale_4)) { bb = false; }
            if (!CA.A(ref ba.PlayersCardScale3, az.card_scale_3)) { bb = false; }
            if (!CA.A(ref ba.TextRatio, az.text_ratio)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersHandAng4, az.players_hand_ang_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersHandAng3, az.players_hand_ang_3)) { bb = false; }
            if (!CopyPositions(ba.PlayersHandPos4, az.players_hand_pos_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersHandSpreadUp4, az.players_hand_spread_up_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersHandSpreadDown4, az.players_hand_spread_down_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersHandSpreadUpOthers4, az.players_hand_spread_up_others_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersHandPos3, az.players_hand_pos_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersHandSpreadUp3, az.players_hand_spread_up_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersHandSpreadDown3, az.players_hand_spread_down_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersHandSpreadUpOthers3, az.players_hand_spread_up_others_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.LocalPlayerHandHgaps, az.local_player_hand_hgaps)) { bb = false; }
            if (!CopyPositions(ba.PlayersPassPilePosLeft4, az.players_pass_pile_pos_left_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersPassPilePosRight4, az.players_pass_pile_pos_right_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersPassPilePosOpp4, az.players_pass_pile_pos_opp_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersPassPilePosLeft3, az.players_pass_pile_pos_left_3)) { bb = false; }
            if (!CopyPositions(ba.PlayersPassPilePosRight3, az.players_pass_pile_pos_right_3)) { bb = false; }
            if (!CA.A(ref ba.LocalPassingLeftRecPos4, az.local_player_passing_left_rec_pos_4)) { bb = false; }
            if (!CA.A(ref ba.LocalPassingRightRecPos4, az.local_player_passing_right_rec_pos_4)) { bb = false; }
            if (!CA.A(ref ba.LocalPassingOppRecPos4, az.local_player_passing_opp_rec_pos_4)) { bb = false; }
            if (!CA.A(ref ba.LocalPassingLeftRecPos3, az.local_player_passing_left_rec_pos_3)) { bb = false; }
            if (!CA.A(ref ba.LocalPassingRightRecPos3, az.local_player_passing_right_rec_pos_3)) { bb = false; }
            ba.LocalPassingLeftRecAng4 = az.local_player_passing_left_rec_ang_4;
            ba.LocalPassingRightRecAng4 = az.local_player_passing_right_rec_ang_4;
            ba.LocalPassingOppRecAng4 = az.local_player_passing_opp_rec_ang_4;
            ba.LocalPassingLeftRecAng3 = az.local_player_passing_left_rec_ang_3;
            ba.LocalPassingRightRecAng3 = az.local_player_passing_right_rec_ang_3;
            ba.LocalPassRecSpreadMult = az.local_player_pass_rec_spread_mult;
            if (!CopyPositions(ba.PlayersPlayPilePos4, az.players_play_pile_pos_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersPlayPilePos3, az.players_play_pile_pos_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersPlayPileAng4, az.players_play_pile_ang_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersPlayPileAng3, az.players_play_pile_ang_3)) { bb = false; }
            if (!CopyPositions(ba.PlayersPlayPilePosVarAdd4, az.players_play_pile_pos_var_add_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersPlayPilePosVarAdd3, az.players_play_pile_pos_var_add_3)) { bb = false; }
            if (!CopyPositions(ba.PlayersPlayPilePosVarSub4, az.players_play_pile_pos_var_sub_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersPlayPilePosVarSub3, az.players_play_pile_pos_var_sub_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersPlayPileAngVar4, az.players_play_pile_ang_var_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersPlayPileAngVar3, az.players_play_pile_ang_var_3)) { bb = false; }
            if (!CopyPositions(ba.PlayersWinPilePos4, az.players_win_pile_pos_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersWinPilePos3, az.players_win_pile_pos_3)) { bb = false; }
            if (!CopyPositions(ba.PlayersScorePilePos4, az.players_score_pile_pos_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersScorePilePos3, az.players_score_pile_pos_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersScorePileAng4, az.players_score_pile_ang_4)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersScorePileAng3, az.players_score_pile_ang_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersScorePilesSpreads, az.players_score_piles_spreads)) { bb = false; }
            if (!CA.A(ref ba.PlayersNameTextScale, az.players_name_text_scale_pure)) { bb = false; }
            if (!CopyPositions(ba.PlayersNamePos4, az.players_name_pos_4)) { bb = false; }
            if (!CopyPositions(ba.PlayersNamePos3, az.players_name_pos_3)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayersNameTextHeightAdjust, az.players_name_text_height_adjust)) { bb = false; }
            if (!Bz.A(ref ba.PlayersNameStatusBgDim, az.players_name_status_bg_dim)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.PlayerPictureSizes, az.player_picture_sizes)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.StatusTextSizes, az.status_text_sizes)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.StatusBgBoxValues1, az.status_bg_box_values_1)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.StatusBgBoxValues2, az.status_bg_box_values_2)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.MessageBoxValues, az.message_box_values)) { bb = false; }
            if (!Bz.A(ref ba.ScoresSmallBoxDim, az.scores_small_box_dim)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.ScoresSmallBoxTextSizes, az.scores_small_box_text_sizes)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.ScoresSmallBoxValues, az.scores_small_box_values)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.ScoresInGameTextSizes, az.scores_in_game_text_sizes)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.ScoresInGameValues, az.scores_in_game_values)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.ScoresInGamePadding, az.scores_in_game_padding)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.ScoresInGameRenderValues, az.scores_in_game_render_values)) { bb = false; }
            if (!ArrayExtensions.CopyFrom<float>(ba.ButtonsSizes, az.buttons_sizes)) { bb = false; }
            if (!bb) { Logger.h(StringTable.BEC()); return false; }
            return true;
        }

        private static bool CopyPositions(Vector2[] az, float[] ba)
        {
            if (az == null) { Logger.K(null); return false; }
            if (ba == null || ba.Length == 0) { Logger.h(StringTable.BEc()); return false; }
            if (ba.Length == 8)
            {
                if (az.Length != 4) { Logger.h(string.Format(StringTable.BED(), (object)az.Length)); return false; }
                for (int bb = 0; bb < 4; bb++) { CA.A(ref az[bb], ba[bb * 2], ba[bb * 2 + 1]); }
            }
            else if (ba.Length == 6)
            {
                if (az.Length != 3) { Logger.h(string.Format(StringTable.BEd(), (object)az.Length)); return false; }
                for (int bc = 0; bc < 3; bc++) { CA.A(ref az[bc], ba[bc * 2], ba[bc * 2 + 1]); }
            }
            else { Logger.h(string.Format(StringTable.BEE(), (object)ba.Length)); return false; }
            return true;
        }

        private void ReloadLayoutValues()
        {
            Layout = new LayoutValues(); LoadLayoutValues(false); MirrorLayoutValues();
        }

        private void MirrorLayoutValues()
        {
            MirrorIfUnset(ref Layout.PlayersHandPos4[3], Layout.PlayersHandPos4[1], true, false);
            MirrorIfUnset(ref Layout.PlayersHandPos3[2], Layout.PlayersHandPos3[1], true, false);
            if (Layout.PlayersHandSpreadUp3[0] == 0f) { for (int az = 0; az < 4; az++) { Layout.PlayersHandSpreadUp3[az] = Layout.PlayersHandSpreadUp4[az]; } }
            if (Layout.PlayersHandSpreadDown3[0] == 0f) { for (int ba = 0; ba < 4; ba++) { Layout.PlayersHandSpreadDown3[ba] = Layout.PlayersHandSpreadDown4[ba]; } }
            if (Layout.PlayersHandSpreadUpOthers3[0] == 0f) { for (int bb = 0; bb < 4; bb++) { Layout.PlayersHandSpreadUpOthers3[bb] = Layout.PlayersHandSpreadUpOthers4[bb]; } }
            MirrorIfUnset(ref Layout.PlayersPassPilePosRight4[0], Layout.PlayersPassPilePosLeft4[0], true, false);
            if (AppEnvironment.X()) { MirrorIfUnset(ref Layout.PlayersPassPilePosLeft4[3], Layout.PlayersPassPilePosLeft4[1], true, true); MirrorIfUnset(ref Layout.PlayersPassPilePosRight4[3], Layout.PlayersPassPilePosRight4[1], true, true); }
            MirrorIfUnset(ref Layout.PlayersPassPilePosOpp4[3], Layout.PlayersPassPilePosOpp4[1], true, true);
            MirrorIfUnset(ref Layout.LocalPassingRightRecPos4, Layout.LocalPassingLeftRecPos4, true, false);
            MirrorIfUnset(ref Layout.LocalPassingRightRecPos3, Layout.LocalPassingLeftRecPos3, true, false);
            MirrorIfUnset(ref Layout.PlayersPlayPilePos4[3], Layout.PlayersPlayPilePos4[1], true, false);
            MirrorIfUnset(ref Layout.PlayersPlayPilePos3[2], Layout.PlayersPlayPilePos3[1], true, false);
            Layout.PlayersPlayPilePosVarSub4[0].X = Layout.PlayersPlayPilePosVarAdd4[0].X; Layout.PlayersPlayPilePosVarAdd4[2].X = Layout.PlayersPlayPilePosVarAdd4[0].X; Layout.PlayersPlayPilePosVarSub4[2].X = Layout.PlayersPlayPilePosVarSub4[0].X;
            Layout.PlayersPlayPilePosVarSub4[2].Y = Layout.PlayersPlayPilePosVarAdd4[0].Y; Layout.PlayersPlayPilePosVarSub4[1].Y = Layout.PlayersPlayPilePosVarAdd4[1].Y; Layout.PlayersPlayPilePosVarAdd4[3].Y = Layout.PlayersPlayPilePosVarAdd4[1].Y;
            Layout.PlayersPlayPilePosVarSub4[3].Y = Layout.PlayersPlayPilePosVarSub4[1].Y; Layout.PlayersPlayPilePosVarSub4[3].X = Layout.PlayersPlayPilePosVarAdd4[1].X;
            for (int bc = 1; bc < 4; bc++) { Layout.PlayersPlayPileAngVar4[bc] = Layout.PlayersPlayPileAngVar4[0]; }
            MirrorIfUnset(ref Layout.PlayersWinPilePos4[3], Layout.PlayersWinPilePos4[1], true, true);
            MirrorIfUnset(ref Layout.PlayersWinPilePos3[2], Layout.PlayersWinPilePos3[1], true, false);
            MirrorIfUnset(ref Layout.PlayersScorePilePos4[3], Layout.PlayersScorePilePos4[1], true, true);
            MirrorIfUnset(ref Layout.PlayersScorePilePos3[2], Layout.PlayersScorePilePos3[1], true, false);
            MirrorIfUnset(ref Layout.PlayersNamePos4[3], Layout.PlayersNamePos4[1], true, false);
            MirrorIfUnset(ref Layout.PlayersNamePos3[2], Layout.PlayersNamePos3[1], true, false);
            ComputeRectSizes();
        }

        private static void MirrorIfUnset(ref Vector2 az, Vector2 ba, bool bb, bool bc)
        {
            if (az.X != 0d || az.Y != 0d) { return; }
            if (bb) { az.X = -ba.X; }
            else { az.X = ba.X; }
            if (bc) { az.Y = -ba.Y; }
            else { az.Y = ba.Y; }
        }

        public void ComputeRectSizes()
        {
            if (!this.HasActiveSave()) { return; }
            Vector2 az = new Vector2(Layout.PlayerPictureSizes[0], Layout.PlayerPictureSizes[1]);
            Vector2 ba = new Vector2(0f, 0f);
            if (AppEnvironment.V()) { CA.A(ref ba, Layout.PlayerPictureSizes[0] * Layout.PlayerPictureSizes[2], Layout.PlayerPictureSizes[1] * Layout.PlayerPictureSizes[2]); }
            else { CA.A(ref ba, Layout.PlayerPictureSizes[0] * Layout.PlayerPictureSizes[3], Layout.PlayerPictureSizes[1] * Layout.PlayerPictureSizes[3]); }
            if (AppEnvironment.V()) { LayoutRectsField.BoardRectBase.A(-ba.X / 2f, -ba.Y, ba.X, ba.Y); LayoutRectsField.BoardRectBaseMirror.A(-az.X / 2f, -az.Y, az.X, az.Y); }
            else { LayoutRectsField.BoardRectBase.A(-ba.X / 2f, -ba.Y, ba.X, ba.Y); LayoutRectsField.BoardRectBaseMirror.A(-az.X / 2f, -az.Y, az.X, az.Y); }
            LayoutRectsField.BoardRect = Bz.B(in LayoutRectsField.BoardRectBase, 0f, 0.07f, 0f, 0.05f);
            LayoutRectsField.BoardRectMirror = Bz.B(in LayoutRectsField.BoardRectBaseMirror, 0f, 0.07f, 0f, 0.05f);
            LayoutRectsField.HandOffset.X = Layout.StatusTextSizes[0] * Layout.TextRatio.X; LayoutRectsField.HandOffset.Y = Layout.StatusTextSizes[0] * Layout.TextRatio.Y; LayoutRectsField.HandOffsetMirror.X = Layout.StatusTextSizes[1] * Layout.TextRatio.X; LayoutRectsField.HandOffsetMirror.Y = Layout.StatusTextSizes[1] * Layout.TextRatio.Y;
            LayoutRectsField.PileOffset.X = Layout.ButtonsSizes[2] * Layout.TextRatio.X; LayoutRectsField.PileOffset.Y = Layout.ButtonsSizes[2] * Layout.TextRatio.Y;
            LayoutRectsField.SpreadOffsets[0].X = Layout.ScoresSmallBoxTextSizes[0] * Layout.TextRatio.X; LayoutRectsField.SpreadOffsets[0].Y = Layout.ScoresSmallBoxTextSizes[0] * Layout.TextRatio.Y; LayoutRectsField.SpreadOffsets[1].X = Layout.ScoresSmallBoxTextSizes[1] * Layout.TextRatio.X; LayoutRectsField.SpreadOffsets[1].Y = Layout.ScoresSmallBoxTextSizes[1] * Layout.TextRatio.Y;
            LayoutRectsField.SpreadOffsetsMirror[0].X = Layout.ScoresInGameTextSizes[0] * Layout.TextRatio.X; LayoutRectsField.SpreadOffsetsMirror[0].Y = Layout.ScoresInGameTextSizes[0] * Layout.TextRatio.Y; LayoutRectsField.SpreadOffsetsMirror[1].X = Layout.ScoresInGameTextSizes[1] * Layout.TextRatio.X; LayoutRectsField.SpreadOffsetsMirror[1].Y = Layout.ScoresInGameTextSizes[1] * Layout.TextRatio.Y;
            if (heartsRules != null) { heartsRules.S(); }
        }

        public void RefreshPresentation()
        {
            if (Game.Yo == null) { return; }

            switch (CurrentState)
            {
                case TableState.None:
                case TableState.Idle:
                case TableState.Menu:
                    DrawMenu();
                    break;

                case TableState.Starting:
                case TableState.Restarting:
                    DrawMenu();
                    break;

                case TableState.Playing:
                case TableState.Ending:
                    flow.C().ApplyViewport(); RenderTable(false); flow.C().ClearViewport();
                    break;
            }

            flow.A(InputEvent.aJp); view.ac(); flow.A(InputEvent.aJQ);
            view.aD(); idleTracker?.dmq(); if (view.aN()) { view.ad(); }
            flow.A(InputEvent.aJq);
            statsScreen.GetStatsTable().g();
        }

        public enum TableState
        {
            None = -1,
            Idle = 0,
            Menu = 1,
            Starting = 2,
            Playing = 3,
            Ending = 4,
            Restarting = 5,
            bRZ = Starting,
            bRz = Playing,
            brA = Ending,
            bra = Restarting
        }

        private void RenderTable(bool az)
        {
            if (az)
            {
                bool bb = Game.Yo.W();
                sequencer.A(true);
                if (bb) { Game.Yo.u(); }
                return;
            }
            switch (CurrentState)
            {
                case TableState.Playing:
                case TableState.Ending:
                    break;
                default:
                    return;
            }
            if (AppEnvironment.u())
            {
                if (zoom.aV.aVl == 0 || zoom.BV == null || !zoom.BV.G())
                {
                    Game.Yo.G();
                }
                else
                {
                    Game.Yo.e(true);
                    if (!Game.Yo.A(false, false)) { return; }
                    zoom.BV.A(1f, 1f, 1f, 1f);
                    zoom.BV.H(); Game.Yo.p(); Game.Yo.aL();
                }
            }
            sequencer.A(true);
            cards.aM();
            heartsRules.ac();
            cards.am();
            sequencer.B();
            heartsRules.aC();
            roundHud.Draw();
            heartsRules.aD();
            sequencer.a();
        }

        private void DrawMenu() { menuScreen.HandleInput(view); }

        public void RenderPreview(in Dimension area, bool az)
        {
            if (previewGroup == null)
            {
                if (cards == null) { return; }
                previewGroup = new CardGroup(cards, (string)null);
                previewGroup.A(cards, StringTable.BEe(), 52, 0, true, true, 0f, 0f, 0f, true, CardGroup.AlignType.HorzSpreadFan1, 6, 1.2f, 0f, 1.2f, 0f, false, 0, 0);
                previewGroup.A(2f, 1.5f, true);
                previewGroup.A(true, (Cards.Suit)(sbyte)0, (Cards.Rank)14, (sbyte)0, true);
                previewGroup.A(true, (Cards.Suit)1, (Cards.Rank)13, (sbyte)0, true);
                previewGroup.A(true, (Cards.Suit)2, (Cards.Rank)12, (sbyte)0, true);
                previewGroup.A(true, (Cards.Suit)3, (Cards.Rank)11, (sbyte)0, true);
                previewGroup.A(true, (Cards.Suit)0, (Cards.Rank)10, (sbyte)0, true);
                previewGroup.A(false, (Cards.Suit)0, (Cards.Rank)9, (sbyte)0, true);
                foreach (Card bg in previewGroup.Iz)
                {
                    System.Nullable<Vector3> bc;
                    bc = default(System.Nullable<Vector3>);
                    System.Nullable<Vector3> bd;
                    bd = default(System.Nullable<Vector3>);
                    System.Nullable<Vector3> be = new System.Nullable<Vector3>(new Vector3(1f, 1.1f, 1f));
                    bg.A(in bc, in bd, in be);
                }
                previewGroup.b(cards); return;
            }
            previewGroup.A(2f, 1.5f, true);
            GetOverlay()?.A(-1);
            Game.Yo.B(in area);
            sequencer.A(az);
            cards.aM();
            previewGroup.o();
            cards.am();
            sequencer.a();
            Game.Yo.aS();
        }

        private SaveManager ProvideSaveManager(AiController az) { return saveManager; }

        private void OnResetPromptResult(PageRequest.PopupResult az)
        {
            if (az == PageRequest.PopupResult.bLF) { resetRequested = true; GetFlow().c().B(false); GetFlow().E().f(); }
        }

        private SaveSlot ProvideSaveSlot() { return saveSlot; }
        private IdleTracker.Options ProvideOptions() { return this.GetRoundData(true)?.bty; }
        private LayoutOptions ProvideMusicPlayer() { return audio?.musicPlayer; }

        public class LayoutRects
        {
            public Dimension BoardRect;
            public Dimension BoardRectMirror;
            public Dimension BoardRectBase;
            public Dimension BoardRectBaseMirror;
            public Vector2 HandOffset;
            public Vector2 HandOffsetMirror;
            public Vector2 PileOffset;
            public Microsoft.Xna.Framework.Vector3[] PileCorners = new Microsoft.Xna.Framework.Vector3[5];
            public Vector2[] SpreadOffsets = new Vector2[2];
            public Vector2[] SpreadOffsetsMirror = new Vector2[2];
        }

        public class LayoutValues
        {
            public Vector2 PlayersCardScale4;
            public Vector2 PlayersCardScale3;
            public Vector2 TextRatio;
            public Vector2 LocalPassingLeftRecPos4;
            public Vector2 LocalPassingRightRecPos4;
            public Vector2 LocalPassingOppRecPos4;
            public float LocalPassingLeftRecAng4;
            public float LocalPassingRightRecAng4;
            public float LocalPassingOppRecAng4;
            public Vector2 LocalPassingLeftRecPos3;
            public Vector2 LocalPassingRightRecPos3;
            public float LocalPassingLeftRecAng3;
            public float LocalPassingRightRecAng3;
            public float LocalPassRecSpreadMult;
            public Vector2 PlayersNameTextScale;
            public Dimension PlayersNameStatusBgDim;
            public Dimension ScoresSmallBoxDim;
            public Vector2[] PlayersHandPos4 = new Vector2[4];
            public float[] PlayersHandAng4 = new float[4];
            public float[] PlayersHandSpreadUp4 = new float[4];
            public float[] PlayersHandSpreadDown4 = new float[4];
            public float[] PlayersHandSpreadUpOthers4 = new float[4];
            public Vector2[] PlayersHandPos3 = new Microsoft.Xna.Framework.Vector2[3];
            public float[] PlayersHandAng3 = new float[3];
            public float[] PlayersHandSpreadUp3 = new float[4];
            public float[] PlayersHandSpreadDown3 = new float[4];
            public float[] PlayersHandSpreadUpOthers3 = new float[4];
            public float[] LocalPlayerHandHgaps = new float[4];
            public Vector2[] PlayersPassPilePosLeft4 = new Vector2[4];
            public float[] PlayersPassPileAngLeft4 = new float[4];
            public Vector2[] PlayersPassPilePosRight4 = new Microsoft.Xna.Framework.Vector2[4];
            public float[] PlayersPassPileAngRight4 = new float[4];
            public Vector2[] PlayersPassPilePosOpp4 = new Vector2[4];
            public float[] PlayersPassPileAngOpp4 = new float[4];
            public Vector2[] PlayersPassPilePosLeft3 = new Microsoft.Xna.Framework.Vector2[3];
            public float[] PlayersPassPileAngLeft3 = new float[3];
            public Vector2[] PlayersPassPilePosRight3 = new Vector2[3];
            public float[] PlayersPassPileAngRight3 = new float[3];
            public Vector2[] PlayersPlayPilePos4 = new Vector2[4];
            public Vector2[] PlayersPlayPilePos3 = new Microsoft.Xna.Framework.Vector2[3];
            public float[] PlayersPlayPileAng4 = new float[4];
            public float[] PlayersPlayPileAng3 = new float[3];
            public Vector2[] PlayersPlayPilePosVarAdd4 = new Vector2[4];
            public Vector2[] PlayersPlayPilePosVarAdd3 = new Vector2[3];
            public Vector2[] PlayersPlayPilePosVarSub4 = new Vector2[4];
            public Vector2[] PlayersPlayPilePosVarSub3 = new Vector2[3];
            public float[] PlayersPlayPileAngVar4 = new float[4];
            public float[] PlayersPlayPileAngVar3 = new float[3];
            public Vector2[] PlayersWinPilePos4 = new Vector2[4];
            public Vector2[] PlayersWinPilePos3 = new Vector2[3];
            public float[] PlayersWinPileAng4 = new float[4];
            public float[] PlayersWinPileAng3 = new float[3];
            public Vector2[] PlayersScorePilePos4 = new Vector2[4];
            public float[] PlayersScorePileAng4 = new float[4];
            public Vector2[] PlayersScorePilePos3 = new Vector2[3];
            public float[] PlayersScorePileAng3 = new float[3];
            public float[] PlayersScorePilesSpreads = new float[2];
            public Vector2[] PlayersNamePos4 = new Vector2[4];
            public Vector2[] PlayersNamePos3 = new Microsoft.Xna.Framework.Vector2[3];
            public float[] PlayersNameTextHeightAdjust = new float[5];
            public float[] PlayerPictureSizes = new float[4];
            public float[] StatusTextSizes = new float[2];
            public float[] StatusBgBoxValues1 = new float[5];
            public float[] StatusBgBoxValues2 = new float[5];
            public float[] MessageBoxValues = new float[3];
            public float[] ScoresSmallBoxTextSizes = new float[3];
            public float[] ScoresSmallBoxValues = new float[6];
            public float[] ScoresInGameTextSizes = new float[2];
            public float[] ScoresInGameValues = new float[5];
            public float[] ScoresInGamePadding = new float[5];
            public float[] ScoresInGameRenderValues = new float[8];
            public float[] ButtonsSizes = new float[3];
        }

        private class PVarsFileData
        {
            public float Version;
            public PVarsCommonData Common;
            public PVarsPlatformData Desktop;
            public PVarsPlatformData HandHeldP;
            public PVarsPlatformData HandHeldL;
            public PVarsPlatformData TabletP;
            public PVarsPlatformData TabletL;
        }

        private class PVarsCommonData
        {
            public float[] players_pass_pile_ang_left_4,
            players_pass_pile_ang_right_4,
            players_pass_pile_ang_opp_4,
            players_pass_pile_ang_left_3,
            players_pass_pile_ang_right_3,
            players_win_pile_ang_4,
            players_win_pile_ang_3,
            debug_values;
        }

        private class PVarsPlatformData
        {
            public float[] card_scale_4,
            card_scale_3,
            text_ratio,
            players_hand_ang_4,
            players_hand_pos_4,
            players_hand_ang_3,
            players_hand_pos_3,
            players_hand_spread_up_4,
            players_hand_spread_down_4,
            players_hand_spread_up_others_4,
            players_hand_spread_up_3,
            players_hand_spread_down_3,
            players_hand_spread_up_others_3,
            local_player_hand_hgaps,
            players_name_pos_4,
            players_name_pos_3,
            players_pass_pile_pos_left_4,
            players_pass_pile_pos_right_4,
            players_pass_pile_pos_opp_4,
            players_pass_pile_pos_left_3,
            players_pass_pile_pos_right_3;
            public float[] local_player_passing_left_rec_pos_4;
            public float local_player_passing_left_rec_ang_4;
            public float[] local_player_passing_right_rec_pos_4;
            public float local_player_passing_right_rec_ang_4;
            public float[] local_player_passing_opp_rec_pos_4;
            public float local_player_passing_opp_rec_ang_4;
            public float[] local_player_passing_left_rec_pos_3;
            public float local_player_passing_left_rec_ang_3;
            public float[] local_player_passing_right_rec_pos_3;
            public float local_player_passing_right_rec_ang_3;
            public float local_player_pass_rec_spread_mult;
            public float pass_rec_spread_mult;
            public float[] players_play_pile_ang_4,
            players_play_pile_pos_4,
            players_play_pile_ang_3,
            players_play_pile_pos_3,
            players_play_pile_pos_var_add_4,
            players_play_pile_pos_var_add_3,
            players_play_pile_pos_var_sub_4,
            players_play_pile_pos_var_sub_3,
            players_play_pile_ang_var_4,
            players_play_pile_ang_var_3,
            players_win_pile_pos_4,
            players_win_pile_pos_3,
            players_score_pile_ang_4;
            public float[] players_score_pile_pos_4;
            public float[] players_score_pile_ang_3;
            public float[] players_score_pile_pos_3,
            players_score_piles_spreads,
            players_name_text_scale_pure,
            players_name_text_height_adjust,
            players_name_status_bg_dim,
            player_picture_sizes,
            status_text_sizes,
            status_bg_box_values_1,
            status_bg_box_values_2,
            message_box_values,
            scores_small_box_dim,
            scores_small_box_text_sizes,
            scores_small_box_values,
            scores_in_game_text_sizes,
            scores_in_game_values,
            scores_in_game_padding,
            scores_in_game_render_values,
            buttons_sizes;
        }
    }
}
