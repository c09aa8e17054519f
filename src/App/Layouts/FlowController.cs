using System;
using System.Linq;
using App.Chat;
using App.Display;
using App.Layouts2;
using CardGame;
using CardGame2;
using Dialogs;
using Engine;
using Layouts;

namespace App.Layouts
{
    /// <summary>
    /// The table's page host. It makes the menu pages (ScreenHost: menu, load, help, options) and the
    /// in-game bar (GameHudScreen), shows the page the table or a page asks for, and drives the shown
    /// page from the host's loop: the update (TableController.TryFinishTrick), the notifications
    /// around drawing (RefreshPresentation), pointer and key input (HandleInput) and the characters
    /// typed into the window.
    /// It also makes the table's dialogs (its menu, the online game, the rules, the dice, the pages
    /// after a round and a game), starts games (Transition) and plays the music.
    /// </summary>
    public class FlowController : HostContext
    {
        /// <summary>The table's menu between games (TableController.GetFlowState, shown after a profile loads).</summary>
        public static readonly ActionArgs bsr = new ActionArgs(nameof(bsr));
        /// <summary>The table in play: the in-game bar (GameHudScreen).</summary>
        public static readonly ActionArgs bsR = new ActionArgs(nameof(bsR));
        /// <summary>The pages after a game (bsS, asked for when a game ends: RoundController) and after a round (bss); InputController.CompleteRound reads them.</summary>
        public static readonly ActionArgs bsS = new ActionArgs(nameof(bsS));
        public static readonly ActionArgs bss = new ActionArgs(nameof(bss));
        public static readonly ActionArgs bsT = new ActionArgs(nameof(bsT));
        /// <summary>Opened by the game's main menu dialog (Dialogs.MainMenuScreen) and GameScreen.</summary>
        public static readonly ActionArgs bsU = new ActionArgs(nameof(bsU));
        /// <summary>The pause and resume requests (InputController.RequestPause/RequestResume).</summary>
        public static readonly ActionArgs bsX = new ActionArgs(nameof(bsX));
        public static readonly ActionArgs bsY = new ActionArgs(nameof(bsY));
        /// <summary>The lobby (TableController.ShowLobby) and the page GameScreen leaves to.</summary>
        public static readonly ActionArgs bsZ = new ActionArgs(nameof(bsZ));
        public static readonly ActionArgs bsz = new ActionArgs(nameof(bsz));
        /// <summary>The page on which the idle tracker gets no input first (TableController.HandleInput).</summary>
        public static readonly ActionArgs bTA = new ActionArgs(nameof(bTA));
        /// <summary>The setup step PresetDialog continues from.</summary>
        public static readonly ActionArgs Setup = new ActionArgs(nameof(Setup));
        /// <summary>A page opened over the saved-games list that keeps its rows (GameListPanel.ResetState).</summary>
        public static readonly ActionArgs KeepState = new ActionArgs(nameof(KeepState));

        private readonly TableController table;
        private readonly ScreenHost screens;
        private readonly GameHudScreen hud;
        private readonly Dialogs.MainMenuScreen tableMenu;
        private readonly GameScreen onlineGame;
        private readonly PresetDialog rules;
        private readonly EC dice;
        private readonly de gameOver;
        private readonly de roundOver;
        private readonly Transition transition;
        private readonly TableOptions options;
        private readonly EndRequest endRequest = new EndRequest();
        private readonly PopupMenus menus = new PopupMenus();
        private readonly OnlinePages online;
        private readonly SavePages saves;
        private readonly HistoryPages history;
        private readonly StatsPages stats;

        public FlowController(MainScreen game, App.Display.MainMenuScreen menu, TableController table, PageRequest view) : base(view)
        {
            view.Host = this;
            this.table = table;
            screens = new ScreenHost(game, menu, this, view, null, true);
            screens.InitializeScreens(true);
            new PlayerNamePage(view, this, screens);
            hud = new GameHudScreen(table, this, bsR);
            tableMenu = new Dialogs.MainMenuScreen(table, this, bsr);
            onlineGame = new GameScreen(table, this);
            Register(bsZ, onlineGame);
            new ConnectionScreen(table, this, bsz); // the online menu: leaving an online game (GameScreen.RequestExit) asks for bsz
            new LobbyPage(view, this, table); // the lobby: ConnectionScreen.ContinueOnline asks for AppState.cc (logged in) or cC, GameInterfaceModel once logged in
            LoginOptionsPanel login = new LoginOptionsPanel(this, menu, new PortState(AppState.cD), () => table.GetPlayerPanel(), () => table.GetRoundData(false)?.bty);
            Register(AppState.cb, login); // the online menu's login button when signed in (NavigationRequest.uA)
            Register(PortState.To, login); // the options pages at their online section (cD): InputController.RequestSkip, OnlinePages.Open
            new SessionController(this, null, () => table.GetPendingSnapshot(), ended => Close()).Validate(); // the avatar editor (SessionController.DefaultKey): nothing in src asks for its key yet
            rules = new PresetDialog(table, this);
            Register(Setup, rules);
            dice = new EC(view, this);
            gameOver = new de(view, this, table, bsS);
            roundOver = new de(view, this, table, bss);
            transition = new Transition(table, this);
            options = new TableOptions(table);
            online = new OnlinePages(this);
            saves = new SavePages(table, this);
            new ItemBrowser(table, this, aP.tN); // the decks pack: the table's deck key (InputController.SelectDeck) asks for aP.tN
            history = new HistoryPages(view, this, table);
            stats = new StatsPages(view, this, table);
            game.TextInput += OnTextInput;
        }

        /// <summary>The menu pages (menu, load, help, options) and their canvas.</summary>
        public ScreenHost GetScreens() => screens;
        public ScreenHost L() => GetScreens();

        /// <summary>The in-game bar, registered under bsR.</summary>
        public GameHudScreen GetHud() => hud;
        public new GameHudScreen C() => GetHud();

        /// <summary>The online game (the lobby's table), registered under bsZ.</summary>
        public GameScreen GetOnlineGame() => onlineGame;
        public new GameScreen j() => GetOnlineGame();

        /// <summary>The rules dialog, registered under Setup.</summary>
        public PresetDialog GetRules() => rules;
        public new PresetDialog f() => GetRules();

        /// <summary>The dice of the table's menu and the online game.</summary>
        public EC GetDice() => dice;
        public new EC G() => GetDice();

        /// <summary>The page after a game (bsS) and the page after a round (bss).</summary>
        public de GetGameOver() => gameOver;
        public de D() => GetGameOver();
        public de GetRoundOver() => roundOver;
        public new de d() => GetRoundOver();

        /// <summary>Starts the table's games.</summary>
        public Transition GetTransition() => transition;
        public Transition c() => GetTransition();
        public Transition GetNavigator() => GetTransition();

        /// <summary>The settings of the profile loaded.</summary>
        public CardGame2.RoundContext GetProfile() => table.GetRoundContext();

        public TableOptions GetOptions() => options;
        public TableOptions I() => GetOptions();

        /// <summary>Set when the player quits a series of games; the end of the round then starts the table over.</summary>
        public EndRequest GetEndRequest() => endRequest;
        public new EndRequest H() => GetEndRequest();

        public PopupMenus GetMenus() => menus;
        public PopupMenus E() => GetMenus();

        public OnlinePages GetOnlinePages() => online;
        public OnlinePages m() => GetOnlinePages();

        public SavePages GetSavePages() => saves;
        public SavePages l() => GetSavePages();

        public HistoryPages GetHistoryPages() => history;
        public HistoryPages n() => GetHistoryPages();

        public StatsPages GetStatsPages() => stats;
        public StatsPages N() => GetStatsPages();

        /// <summary>The table's views (the player's choice is shown when a game begins).</summary>
        public OverlayController GetViews() => table.GetOverlay();
        public new OverlayController h() => GetViews();

        /// <summary>
        /// Hands a notification (before the view is drawn, after it, after the overlays) to the
        /// shown page (GameScreen's OnEvent warns when it has no board: it only runs while shown).
        /// </summary>
        public void Notify(InputEvent message) => CurrentPage?.OnEvent(message);
        public void A(InputEvent message) => Notify(message);

        public bool A(in az.InputEvent e) => HandleInput(in e);

        /// <summary>Shows the page under the key; a page that isn't registered leaves the shown one.</summary>
        public bool A(ActionArgs key, bool? data) => Open(key, data);

        /// <summary>After the content is loaded: the shown page is built again with it.</summary>
        public void R() => Rebuild();
        /// <summary>Before the content is unloaded: the shown page is closed and the music stops.</summary>
        public void r()
        {
            Close();
            StopMusic();
        }

        /// <summary>
        /// Back from a page: the login options write the profile's settings they changed (the next load of the
        /// profile reads them), and from them opened in play (PortState.To, InputController.RequestSkip) the game goes
        /// on; from them on their own (AppState.cb) to the online menu whose login button opens them (bsz); from another
        /// page to the table's page (TableController.GetFlowState), and from that one to the menu's
        /// (ScreenHost.GetDefaultScreenKind), as TableController.ResumeGame does.
        /// </summary>
        public override void Back()
        {
            if (CurrentKey == PortState.To || CurrentKey == AppState.cb)
                options.Apply(null, true);
            if (CurrentKey == PortState.To)
                transition.Restart(false);
            else
                Open(CurrentKey == AppState.cb ? bsz : CurrentKey != table.GetFlowState() ? table.GetFlowState() : screens.GetDefaultScreenKind(), null);
        }

        /// <summary>One frame: the shown page, a game start that is due, and the music.</summary>
        public override void Update()
        {
            base.Update();
            transition.Update();
            UpdateMusic();
        }

        /// <summary>A character typed into the window goes to the focused control; control characters come as keys.</summary>
        private void OnTextInput(char character)
        {
            if (!char.IsControl(character))
                TypeChar(character);
        }

        #region Music

        private Microsoft.Xna.Framework.Audio.SoundEffectInstance music;
        private ActionArgs gameMusicKey;
        private float trackVolume = 1f, menuMusicVolume = 1f, gameMusicVolume = 1f;
        private bool playWhenInactive;

        /// <summary>
        /// Plays the named track of the bank in a loop at volume, scaled by the game music volume
        /// while the page under gameKey is shown and by the menu music volume otherwise. The fade and
        /// the track's length are not needed by a looped sound.
        /// </summary>
        public void PlayMusic(SoundBank bank, string name, float volume, float fadeSeconds, float length, ActionArgs gameKey)
        {
            StopMusic();
            Microsoft.Xna.Framework.Audio.SoundEffect track = bank?.Get(name);
            if (track == null)
                return;
            music = track.CreateInstance();
            music.IsLooped = true;
            trackVolume = volume;
            gameMusicKey = gameKey;
            UpdateMusic();
        }
        public void A(SoundBank bank, string name, float volume, float fadeSeconds, float length, ActionArgs gameKey) => PlayMusic(bank, name, volume, fadeSeconds, length, gameKey);

        public void SetMenuMusicVolume(float volume, bool immediate)
        {
            menuMusicVolume = volume;
            if (immediate)
                UpdateMusic();
        }
        public void A(float volume, bool immediate) => SetMenuMusicVolume(volume, immediate);

        public void SetGameMusicVolume(float volume, bool immediate)
        {
            gameMusicVolume = volume;
            if (immediate)
                UpdateMusic();
        }
        public void a(float volume, bool immediate) => SetGameMusicVolume(volume, immediate);

        /// <summary>Whether the music goes on while the window does not have the focus.</summary>
        public void SetPlayWhenInactive(bool play) => playWhenInactive = play;
        public void B(bool play) => SetPlayWhenInactive(play);

        public override bool IsMusicPlaying() => music != null;

        public void StopMusic()
        {
            music?.Stop();
            music?.Dispose();
            music = null;
        }

        /// <summary>The music's volume follows the page shown; it pauses while stopped (MusicController) or while the window is in the background.</summary>
        private void UpdateMusic()
        {
            if (music == null)
                return;
            if (MusicController.TakeRestart())
                music.Stop();
            bool inGame = CurrentKey == gameMusicKey;
            music.Volume = System.Math.Clamp(trackVolume * (inGame ? gameMusicVolume : menuMusicVolume), 0f, 1f);
            bool play = !MusicController.IsStopped() && (playWhenInactive || GetDeviceProfile()?.IsActive != false) && music.Volume > 0f;
            if (play && music.State != Microsoft.Xna.Framework.Audio.SoundState.Playing)
                music.Play();
            else if (!play && music.State == Microsoft.Xna.Framework.Audio.SoundState.Playing)
                music.Pause();
        }

        #endregion
    }

    /// <summary>
    /// Starts a game at the table: Start readies the rules for a mode (a new game or the saved one),
    /// Run has the game begin on the next frame (the table plays in that mode and the in-game bar is
    /// shown), then the starter's callback runs; Complete ends the start.
    /// </summary>
    public class Transition
    {
        private readonly TableController table;
        private readonly FlowController flow;
        private HeartsRules.Mode mode;
        private Action done;
        private bool due;

        public Transition(TableController table, FlowController flow)
        {
            this.table = table;
            this.flow = flow;
        }

        /// <summary>Readies a game in mode, begun on the next frame (the table's menu calls only this): newGame drops the saved one (savePath, or the profile's); done runs once it has begun.</summary>
        public void Start(HeartsRules.Mode mode, bool newGame, string savePath, Action done)
        {
            this.mode = mode;
            this.done = done;
            due = true;
            table.GetHeartsRules().Prepare(newGame, savePath, false, mode == HeartsRules.Mode.Online);
        }
        public void A(HeartsRules.Mode mode, bool newGame, string savePath, Action done) => Start(mode, newGame, savePath, done);

        /// <summary>The game readied begins on the next frame.</summary>
        public void Run() => due = true;
        public void G() => Run();
        public void Continue() => Run();

        /// <summary>Once a frame: a game that is due begins.</summary>
        public void Update()
        {
            if (!due)
                return;
            due = false;
            table.GetInteractions().SetPhase(mode);
            ((HostContext)flow).Open(FlowController.bsR, null);
            done?.Invoke();
        }
        public void f() => Update();

        /// <summary>The start is over: its callback is dropped.</summary>
        public void Complete()
        {
            done = null;
            due = false;
        }
        public void H() => Complete();

        /// <summary>A game readied but not begun doesn't begin.</summary>
        public void Cancel() => due = false;
        public void K() => Cancel();

        /// <summary>The table starts its game over in its mode (newGame: a new one rather than the saved one).</summary>
        public void Restart(bool newGame)
        {
            Start(table.GetHeartsPhase(), newGame, null, null);
            Run();
        }
        public void B(bool newGame) => Restart(newGame);

        /// <summary>Whether the table's game is an online one.</summary>
        public bool IsOnline(bool log) => table.GetHeartsPhase() == HeartsRules.Mode.Online;
        public bool A(bool log) => IsOnline(log);
    }

    /// <summary>The profile's table options the in-game bar and the table read.</summary>
    public class TableOptions
    {
        private readonly TableController table;

        public TableOptions(TableController table)
        {
            this.table = table;
        }

        /// <summary>How opaque the in-game bar is drawn (0 to 1; 1 without a profile).</summary>
        public float GetHudOpacity() => System.Math.Clamp(table.GetRoundData(false)?.btx.bTn ?? 1f, 0f, 1f);
        public float C() => GetHudOpacity();

        /// <summary>Brings the table in line with the profile's options (record: the one changed, null for all); save writes them.</summary>
        public void Apply(CardGame.TextBox.EditRecord record, bool save)
        {
            table.GetStatsScreen().ApplyQuality();
            if (save)
                table.GetRoundContext()?.Save();
        }
        public void A(CardGame.TextBox.EditRecord record, bool save) => Apply(record, save);
    }

    /// <summary>The player asked to leave the series of games; the end of the round starts the table over (InputController.CompleteRound). No line of the program asks for it: the game-over page and the in-game bar leave to the table's menu.</summary>
    public class EndRequest
    {
        private bool requested;

        public bool IsSet() => requested;
        public bool i() => IsSet();
        public void Clear() => requested = false;
        public void J() => Clear();
    }

    /// <summary>The table's pop-up menu (the game interface asks whether it is open).</summary>
    public class PopupMenus
    {
        private readonly EventRouter menu = new EventRouter();

        public EventRouter GetMenu() => menu;
        public EventRouter i() => GetMenu();
        public void Close() => menu.Close();
        public void f() => Close();
    }

    /// <summary>The online pages: the options pages opened at a section, and the account name they show.</summary>
    public class OnlinePages
    {
        private readonly FlowController flow;
        private readonly CardGame.TextBox accountName = new CardGame.TextBox(null, null, CardGame.TextBox.Slot.Slot1, null, null, default(Dimension));

        public OnlinePages(FlowController flow)
        {
            this.flow = flow;
        }

        /// <summary>Opens the options pages (PortState.To) at the section (null: the first one).</summary>
        public bool Open(ActionArgs? section) => ((HostContext)flow).Open(PortState.To, section);
        public bool A(ActionArgs? section) => Open(section);

        /// <summary>The account name the online pages show (the saved sign-in's name is put there).</summary>
        public CardGame.TextBox GetAccountName() => accountName;
        public CardGame.TextBox A() => GetAccountName();
    }

    /// <summary>The saved games list and the players' statistics.</summary>
    public class SavePages
    {
        /// <summary>The keys the two pages are registered under: the saved games are what the table's menu asks for with bsU (Dialogs.MainMenuScreen.OnTextChanged: single games, then bsU; the list's back button sets single games again).</summary>
        public static readonly ActionArgs SavedGames = FlowController.bsU;
        public static readonly ActionArgs Statistics = new ActionArgs(nameof(Statistics));

        private readonly GameListPanel savedGames;
        private readonly StatsPage statistics;

        public SavePages(TableController table, FlowController flow)
        {
            savedGames = new GameListPanel(table, flow, SavedGames);
            statistics = new StatsPage(table, flow, Statistics);
        }

        public GameListPanel GetSavedGames(bool log) => savedGames;
        public GameListPanel a(bool log) => GetSavedGames(log);
        public StatsPage GetStatistics(bool log) => statistics;
        public StatsPage C(bool log) => GetStatistics(log);
    }

    /// <summary>The history pages: the games played and the log of the game in play.</summary>
    public class HistoryPages
    {
        private readonly dJ games;
        private readonly di gameLog;

        public HistoryPages(PageRequest view, FlowController flow, TableController table)
        {
            games = new dJ(view, flow, table);
            gameLog = new di(view, flow, table);
        }

        public dJ GetGames(bool log) => games;
        public dJ a(bool log) => GetGames(log);
        public di GetGameLog(bool log) => gameLog;
        public di A(bool log) => GetGameLog(log);
    }

    /// <summary>The score pages: the players' scores and the statistics of the game in play.</summary>
    public class StatsPages
    {
        private readonly dU scores;
        private readonly du gameStats;

        public StatsPages(PageRequest view, FlowController flow, TableController table)
        {
            scores = new dU(view, flow, table);
            gameStats = new du(view, flow, table);
        }

        public dU GetScores() => scores;
        public dU a() => GetScores();
        public du GetGameStats() => gameStats;
        public du A() => GetGameStats();
    }
}

namespace App.Display
{
    /// <summary>The size of the table's tiles (BoardLayout): 60 canvas units on the 640 by 480 canvas, growing with the canvas.</summary>
    public static class f
    {
        public const float BaseTile = 60f;

        /// <summary>The tile size for the device's canvas (the view and background don't change it); square keeps width and height equal.</summary>
        public static void GetTileSize(DeviceProfile device, OverlayController views, App.Chat.ZoomController backgrounds, DeviceProfile.Layout layout, out float width, out float height, bool square)
        {
            Engine.Size canvas = device.YO.GetScreenSize();
            float scaleX = canvas.W / DeviceProfile.CanvasWidth;
            float scaleY = canvas.H / DeviceProfile.CanvasHeight;
            if (square)
                scaleX = scaleY = System.Math.Min(scaleX, scaleY);
            width = BaseTile * scaleX;
            height = BaseTile * scaleY;
        }
        public static void A(DeviceProfile device, OverlayController views, App.Chat.ZoomController backgrounds, DeviceProfile.Layout layout, out float width, out float height, bool square)
            => GetTileSize(device, views, backgrounds, layout, out width, out height, square);
    }
}

namespace App.Chat
{
    /// <summary>Which pages are the online ones (the table lets the player act on them outside a game).</summary>
    public static class E
    {
        public static bool IsOnlinePage(ActionArgs? key) => key == AppState.cb || key == AppState.cc || key == AppState.cC || key == AppState.cD || key == PortState.To;
        public static bool A(ActionArgs? key) => IsOnlinePage(key);
    }

    /// <summary>The chat's sounds: the bank they play from, on or off, and the profile's online options they follow.</summary>
    public class LayoutOptions
    {
        private readonly DeviceProfile device;
        private readonly IdleTracker.OptionsCallback getOptions;
        private SoundBank sounds;
        private bool on;

        public LayoutOptions(DeviceProfile device, App.Display.MainMenuScreen menu, IdleTracker.OptionsCallback getOptions)
        {
            this.device = device;
            this.getOptions = getOptions;
        }

        public void SetSounds(SoundBank bank, bool on)
        {
            sounds = bank;
            this.on = on;
        }
        public void A(SoundBank bank, bool on) => SetSounds(bank, on);
    }
}
