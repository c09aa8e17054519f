using System.Collections.Generic;
using Layouts;

namespace CardGame
{
    /// <summary>
    /// Keeps the pages of a session under their ActionArgs keys and switches between them: the page
    /// shown is built for the session when it is opened and reset when another one replaces it.
    /// </summary>
    public class HostContext
    {
        protected PageRequest session;
        public readonly Dictionary<ActionArgs, PageBase> Pages = new Dictionary<ActionArgs, PageBase>();
        private ActionArgs? current;

        public HostContext(PageRequest session)
        {
            this.session = session;
        }

        /// <summary>The session (device, layout, page factory) the pages are built for.</summary>
        public PageRequest GetSession() => session;
        public PageRequest C() => GetSession();
        public PageRequest GetGame() => GetSession();
        public PageRequest GetOwner() => GetSession();
        public PageRequest RetrieveClass() => GetSession();
        public PageRequest getTheme() => GetSession();
        public PageRequest GetScene() => GetSession();

        /// <summary>
        /// Puts the page under the key (replacing any page there) and binds it to this host. False
        /// when there is no page.
        /// </summary>
        public bool Register(ActionArgs key, PageBase page)
        {
            if (page == null)
                return false;
            Pages[key] = page;
            page.Attach(this);
            return true;
        }
        public bool A(ActionArgs key, PageBase page) => Register(key, page);
        public bool InitLogin(ActionArgs key, PageBase page) => Register(key, page);
        public bool Attach(ActionArgs key, PageBase page) => Register(key, page);
        public bool Navigate(ActionArgs key, PageBase page) => Register(key, page);
        public bool Instantiate(ActionArgs key, PageBase page) => Register(key, page);
        public bool Dispatch(ActionArgs key, PageBase page) => Register(key, page);
        public bool Show(ActionArgs key, PageBase page) => Register(key, page);

        /// <summary>
        /// Shows the page under the key: the page shown until now is reset, the new one is built for
        /// the session and handed the data. False when no page is under the key or it fails to build.
        /// </summary>
        public bool Open(ActionArgs key, object data)
        {
            if (!Pages.TryGetValue(key, out PageBase page))
                return false;
            if (current.HasValue && Pages.TryGetValue(current.Value, out PageBase old) && old != page)
                old.OnReset();
            current = key;
            if (!page.TryBuildPage(session))
                return false;
            page.OnDataChanged(data);
            return true;
        }
        public bool A(ActionArgs key, object data) => Open(key, data);

        /// <summary>The key of the page shown, or null.</summary>
        public ActionArgs? CurrentKey => current;
        /// <summary>The page shown, or null.</summary>
        public PageBase CurrentPage => current.HasValue && Pages.TryGetValue(current.Value, out PageBase page) ? page : null;
    }
}
