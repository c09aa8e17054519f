namespace CardGame
{
    /// <summary>
    /// The base of every page: it holds the session (aJR) and the host context (aJr) and has the six
    /// slots the host calls on it.
    /// </summary>
    public abstract class PageBase
    {
        public PageRequest aJR;
        public HostContext aJr;

        protected PageBase(PageRequest request, HostContext host)
        {
            aJR = request;
            aJr = host;
        }

        protected PageBase(HostContext host)
        {
            aJr = host;
            aJR = host?.GetSession();
        }

        public PageRequest CurrentGame { get => aJR; set => aJR = value; }
        public PageRequest Session { get => aJR; set => aJR = value; }
        public PageRequest Owner { get => aJR; set => aJR = value; }
        public PageRequest app { get => aJR; set => aJR = value; }
        public PageRequest BoundEngine { get => aJR; set => aJR = value; }
        public PageRequest Scene { get => aJR; set => aJR = value; }
        public PageRequest PopupHost { get => aJR; set => aJR = value; }

        /// <summary>Binds the page to a host context.</summary>
        public void Attach(HostContext host)
        {
            aJr = host;
        }
        public void A(HostContext host) => Attach(host);
        /// <summary>Hands the page data (Dialogs.MainMenuScreen: `((PageBase)page).A((object)data)`).</summary>
        public void A(object data) => OnDataChanged(data);
        public void BindContext(HostContext host) => Attach(host);
        public void SetHost(HostContext host) => Attach(host);
        public void Bind(HostContext host) => Attach(host);
        public void AttachHost(HostContext host) => Attach(host);

        /// <summary>Data handed to the page by the host or another page.</summary>
        public virtual void OnDataChanged(object data) { }
        /// <summary>Called every frame while the page is shown.</summary>
        public virtual void OnUpdate() { }
        /// <summary>An input event for the page.</summary>
        public virtual void OnEvent(InputEvent input) { }
        /// <summary>A control of the page changed; true when the page handled it.</summary>
        public virtual bool OnControlEvent(TextBox control, TextBox.EditRecord record) { return false; }
        /// <summary>Builds the page's panel and controls for the request; false on failure.</summary>
        public virtual bool TryBuildPage(PageRequest request) { return false; }
        /// <summary>Clears the control fields (also when another page replaces this one).</summary>
        public virtual void ClearControls() { }
    }
}
