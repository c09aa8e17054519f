using CardGame;

namespace App.Layouts2
{
    /// <summary>
    /// The base of the menu screens: a page bound to its session and host whose panels are made by the
    /// screen host that owns it, so building asks nothing of the page itself.
    /// </summary>
    public abstract class cV : PageBase
    {
        protected cV(PageRequest request, HostContext host) : base(request, host)
        {
        }

        public override bool TryBuildPage(PageRequest request)
        {
            if (request == null)
                return false;
            aJR = request;
            return true;
        }
    }
}
