using CardGame;

namespace App.Layouts2
{
    /// <summary>
    /// A page with no panel of its own: it only handles the events, data and control changes the host
    /// hands it. bXg is the control it watches.
    /// </summary>
    public abstract class HandlerBase : PageBase
    {
        /// <summary>The control whose activation the handler acts on.</summary>
        public CardGame.TextBox bXg;

        protected HandlerBase(HostContext host) : base(host)
        {
        }

        /// <summary>Nothing to build: a handler has no panel.</summary>
        public override bool TryBuildPage(PageRequest request) => true;

        public override void ClearControls() => bXg = null;
    }
}
