using App.Layouts;
using Layouts;

namespace App.Layouts2
{
    /// <summary>Where the menus go: play (the table's menu), and the online sign-in and back from it.</summary>
    public static class NavigationRequest
    {
        /// <summary>Play: the table's menu.</summary>
        public static readonly ActionArgs UX = FlowController.bsr;
        /// <summary>The online sign-in (a profile with an account).</summary>
        public static readonly ActionArgs uA = AppState.cC;
        /// <summary>Back from the online pages to the table's menu.</summary>
        public static readonly ActionArgs ua = FlowController.bsr;
    }

    /// <summary>The menus' say over the music: stopped, going on, or starting over (FlowController plays it).</summary>
    public static class MusicController
    {
        private static bool stopped;
        private static bool restart;

        /// <summary>The music starts over from its beginning.</summary>
        public static void Restart()
        {
            stopped = false;
            restart = true;
        }
        public static void C() => Restart();

        /// <summary>The music goes on.</summary>
        public static void Resume() => stopped = false;
        public static void b() => Resume();

        /// <summary>No music.</summary>
        public static void Stop() => stopped = true;
        public static void c() => Stop();

        public static bool IsStopped() => stopped;

        /// <summary>Whether the music is to start over (asked once: the request is then dropped).</summary>
        public static bool TakeRestart()
        {
            bool value = restart;
            restart = false;
            return value;
        }
    }

    /// <summary>The pages the table's keys ask for: the decks (aP.tN) and the backgrounds (G.bB).</summary>
    public static class aP
    {
        /// <summary>The deck of cards chosen for the table.</summary>
        public static readonly ActionArgs tN = new ActionArgs(nameof(tN));
    }

    public static class G
    {
        /// <summary>The table backgrounds.</summary>
        public static readonly ActionArgs bB = new ActionArgs(nameof(bB));
    }
}
