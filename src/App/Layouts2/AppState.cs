using App.Chat;
using Layouts;

namespace App.Layouts2
{
    /// <summary>
    /// The keys of the online pages, and the providers the login options page (LoginOptionsPanel)
    /// is made with.
    /// </summary>
    public static class AppState
    {
        /// <summary>The player panel (the online connection) the login options act on; null when there is none.</summary>
        public delegate PlayerPanel ccs();
        /// <summary>The profile's online options (the table settings' bty) the login options edit.</summary>
        public delegate IdleTracker.Options cct();

        /// <summary>The login options page shown on its own (LoginOptionsPanel's key).</summary>
        public static readonly ActionArgs cb = new ActionArgs(nameof(cb));
        /// <summary>The online lobby, LobbyPage (ConnectionScreen goes there once the player panel is connected; the online session once logged in).</summary>
        public static readonly ActionArgs cc = new ActionArgs(nameof(cc));
        /// <summary>The online sign-in page (ConnectionScreen goes there while the player panel is not connected): the lobby page, listing no one until logged in.</summary>
        public static readonly ActionArgs cC = new ActionArgs(nameof(cC));
        /// <summary>The online section of the options pages (PortState), where the login options show as a section.</summary>
        public static readonly ActionArgs cD = new ActionArgs(nameof(cD));
    }
}
