using System.Collections.Generic;
using App.Display;
using Layouts;
using Microsoft.Xna.Framework;

namespace CardGame
{
    /// <summary>
    /// Keeps the pages of a session under their ActionArgs keys and switches between them: the page
    /// shown is built for the session when it is opened and clears its controls when another one
    /// replaces it. It draws the shown page's panels and hands them the host's input.
    /// </summary>
    public class HostContext
    {
        protected PageRequest session;
        public readonly Dictionary<ActionArgs, PageBase> Pages = new Dictionary<ActionArgs, PageBase>();
        private ActionArgs? current;
        private object shownData;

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
        /// Shows the page under the key: the page shown until now clears its controls, the new one
        /// is built for the session and handed the data; a page the session asked for before is not
        /// shown after it (PageRequest.ForgetRequestedPage). False when no page is under the key or
        /// it fails to build.
        /// </summary>
        public bool Open(ActionArgs key, object data)
        {
            if (!Pages.TryGetValue(key, out PageBase page))
                return false;
            session?.ForgetRequestedPage();
            PageBase old = CurrentPage;
            current = key;
            shownData = data;
            if (old != null && old != page)
                old.ClearControls();
            if (!page.TryBuildPage(session))
                return false;
            page.OnDataChanged(data);
            return true;
        }
        public bool A(ActionArgs key, object data) => Open(key, data);

        /// <summary>The key of the page shown, or null.</summary>
        public ActionArgs? CurrentKey => current;
        public ActionArgs? h() => CurrentKey;

        /// <summary>Whether a page is shown.</summary>
        public bool IsShowing() => CurrentPage != null;
        public bool j() => IsShowing();

        /// <summary>The device the session is shown on.</summary>
        public DeviceProfile GetDeviceProfile() => session?.aHW;

        /// <summary>The page shown, or null.</summary>
        public PageBase CurrentPage => current.HasValue && Pages.TryGetValue(current.Value, out PageBase page) ? page : null;

        /// <summary>The shown page's panels, then the popup prompt's (which alone takes input while open).</summary>
        private List<Panel> ShownPanels()
        {
            PageBase page = CurrentPage;
            List<Panel> panels = page == null || session == null ? new List<Panel>() : session.GetFactory().GetPanels(page);
            if (session?.Popup != null)
                panels.Add(session.Popup);
            return panels;
        }

        private TextBox FocusedControl()
        {
            foreach (Panel panel in ShownPanels())
                if (panel.Focused != null)
                    return panel.Focused;
            return null;
        }

        /// <summary>One frame: the shown page's OnUpdate.</summary>
        public virtual void Update() => CurrentPage?.OnUpdate();

        /// <summary>Draws the shown page's panels through the session's skin (inside the renderer's batch); the popup is drawn apart (PageRequest.DrawPopup).</summary>
        public void Draw()
        {
            foreach (Panel panel in ShownPanels())
                if (panel != session.Popup)
                    panel.Draw(session.ahI);
        }

        /// <summary>The control of the shown page (or popup) the pointer is over, or null.</summary>
        public TextBox GetHoveredControl()
        {
            foreach (Panel panel in ShownPanels())
                foreach (TextBox control in panel.Items)
                    if (control.IsVisible && control.Paint.IsHovered)
                        return control;
            return null;
        }

        /// <summary>Whether the host plays music (FlowController does).</summary>
        public virtual bool IsMusicPlaying() => false;
        public bool K() => IsMusicPlaying();

        /// <summary>
        /// Hands an input event of the host to the shown page: a pointer press goes to the topmost
        /// panel under it (and there to the control under it), pointer moves mark the control under
        /// the pointer, keys go to the control with the focus. True when something used the event.
        /// </summary>
        public bool HandleInput(in az.InputEvent e)
        {
            List<Panel> panels = ShownPanels();
            if (session?.Popup != null)
            {
                panels = new List<Panel> { session.Popup };
                if (e.BZV == az.A.KeyDown && (e.BZX == InputKey.Enter || e.BZX == InputKey.Escape))
                {
                    session.Answer(e.BZX == InputKey.Enter ? PageRequest.PopupResult.First : PageRequest.PopupResult.None);
                    return true;
                }
            }
            DeviceProfile device = session?.aHW;
            Vector2 point = device != null ? device.ToCanvas(e.BZv) : e.BZv;
            switch (e.BZV)
            {
                case az.A.PointerDown:
                    if (e.BZW != 0)
                        return false;
                    for (int i = panels.Count - 1; i >= 0; i--)
                        if (panels[i].PressAt(point.X, point.Y))
                            return true;
                    foreach (Panel panel in panels)
                        panel.SetFocus(null);
                    return false;
                case az.A.PointerMove:
                case az.A.TouchMove:
                    foreach (Panel panel in panels)
                        panel.HoverAt(point.X, point.Y);
                    return false;
                case az.A.KeyDown:
                    Keyboard.Update(Microsoft.Xna.Framework.Input.Keyboard.GetState());
                    return FocusedControl()?.PressKey(e.BZX) ?? false;
                default:
                    return false;
            }
        }

        /// <summary>A typed character (the window's text input) for the control with the focus.</summary>
        public bool TypeChar(char character) => FocusedControl()?.TypeChar(character) ?? false;

        /// <summary>An input action (pad button or key binding) for the control with the focus.</summary>
        public bool HandleAction(PageRequest.InputAction action, bool pressed) => FocusedControl()?.HandleAction(new BoardView.KeyEvent(action, pressed)) ?? false;

        /// <summary>Whether the page under the key is the one shown.</summary>
        public bool IsShown(ActionArgs key) => current == key;
        public bool b(ActionArgs key) => IsShown(key);

        /// <summary>Shows the page under the key with no data.</summary>
        public bool A(ActionArgs key) => Open(key, null);

        /// <summary>The key of the page shown (PresetDialog's name for CurrentKey).</summary>
        public ActionArgs? GetFlow() => CurrentKey;

        /// <summary>One frame: the page the session asked for is shown, then the shown page's frame (Update); false when no page is shown.</summary>
        public bool J()
        {
            session?.ShowRequestedPage();
            Update();
            return IsShowing();
        }

        /// <summary>Hands the shown page its data again, so it brings its values up to date.</summary>
        public void Refresh() => CurrentPage?.OnDataChanged(shownData);
        public void f() => Refresh();

        /// <summary>Builds the shown page again (after a change of layout, orientation or content); false when none is shown.</summary>
        public bool Rebuild() => current.HasValue && Open(current.Value, shownData);
        public bool g() => Rebuild();
        public bool G() => Rebuild();
        public bool H() => Rebuild();

        /// <summary>Closes the shown page: it clears its controls and no page is shown.</summary>
        public void Close()
        {
            PageBase page = CurrentPage;
            current = null;
            shownData = null;
            page?.ClearControls();
        }
        public void d() => Close();
        public void k() => Close();

        /// <summary>A page's back button: here the page closes (FlowController opens the page to go back to).</summary>
        public virtual void Back() => Close();
    }
}
