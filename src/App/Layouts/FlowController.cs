using System.Linq;
using App.Chat;
using App.Display;
using App.Layouts2;
using CardGame;
using Layouts;

namespace App.Layouts
{
    /// <summary>
    /// The table's page host. It makes the menu pages (ScreenHost: menu, load, help, options) and the
    /// in-game bar (GameHudScreen), shows the page the table or a page asks for, and drives the shown
    /// page from the host's loop: the update (TableController.TryFinishTrick), the notifications
    /// around drawing (RefreshPresentation), pointer and key input (HandleInput) and the characters
    /// typed into the window.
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

        private readonly ScreenHost screens;
        private readonly GameHudScreen hud;

        public FlowController(MainScreen game, MainMenuScreen menu, TableController table, PageRequest view) : base(view)
        {
            view.Host = this;
            screens = new ScreenHost(game, menu, this, view, null, true);
            screens.InitializeScreens(true);
            hud = new GameHudScreen(table, this, bsR);
            game.TextInput += OnTextInput;
        }

        /// <summary>The menu pages (menu, load, help, options) and their canvas.</summary>
        public ScreenHost GetScreens() => screens;
        public ScreenHost L() => GetScreens();

        /// <summary>The in-game bar, registered under bsR.</summary>
        public GameHudScreen GetHud() => hud;
        public new GameHudScreen C() => GetHud();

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

        /// <summary>After the content is loaded: the shown page is built again with it.</summary>
        public void R() => Rebuild();
        /// <summary>Before the content is unloaded: the shown page is closed.</summary>
        public void r() => Close();

        /// <summary>A character typed into the window goes to the focused control; control characters come as keys.</summary>
        private void OnTextInput(char character)
        {
            if (!char.IsControl(character))
                TypeChar(character);
        }
    }
}
