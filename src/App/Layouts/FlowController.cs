using System.Linq;
using App.Chat;
using App.Display;
using App.Layouts2;
using CardGame;
using Dialogs;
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
        /// <summary>The result pages shown after a round (InputController.CompleteRound).</summary>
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
            hud = new GameHudScreen(table, this, bsR);
            tableMenu = new Dialogs.MainMenuScreen(table, this, bsr);
            onlineGame = new GameScreen(table, this);
            Register(bsZ, onlineGame);
            rules = new PresetDialog(table, this);
            Register(Setup, rules);
            dice = new EC(view, this);
            gameOver = new de(view, this, table, bsS);
            roundOver = new de(view, this, table, bss);
            transition = new Transition(table, this);
            options = new TableOptions(table);
            online = new OnlinePages(this);
            saves = new SavePages(table, this);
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
        public EC G() => GetDice();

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
        /// Hands a notification (before the view is drawn, after it, after the overlays) to every
        /// page; pages that act only while shown check the shown key themselves.
        /// </summary>
        public void Notify(InputEvent message)
        {
            foreach (PageBase page in Pages.Values.Distinct().ToArray())
                page.OnEvent(message);
        }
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
}
