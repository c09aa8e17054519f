using System.Collections.Generic;
using Layouts;

namespace CardGame
{
    /// <summary>
    /// One screenful of panels, made by a PageFactory. The page records the device layout it was
    /// built for; its panels are drawn in creation order.
    /// </summary>
    public class Page
    {
        public readonly string Name;
        public readonly PageFactory Factory;
        public DeviceProfile.Layout Layout;
        public readonly List<Panel> Panels = new List<Panel>();

        public delegate void dbv();

        /// <summary>Runs when the page is closed because its panels are all gone (PageFactory.CloseEmptyPages).</summary>
        public dbv OnClosed;
        public void SetClosedHandler(dbv handler) => OnClosed = handler;
        public void A(dbv handler) => SetClosedHandler(handler);
        public string aHP => Name;

        public Page(PageFactory factory, string name)
        {
            Factory = factory;
            Name = name;
        }

        /// <summary>Records the device layout the page's panels are arranged for.</summary>
        public void SetLayout(DeviceProfile.Layout layout) => Layout = layout;
        public void A(DeviceProfile.Layout layout) => SetLayout(layout);
        public void setLayout(DeviceProfile.Layout layout) => SetLayout(layout);

        /// <summary>Adds a panel made from the options; a panel of the same name is replaced.</summary>
        public Panel CreatePanel(string name, in Panel.PanelOptions options)
        {
            Panel panel = new Panel(this, name, options);
            Panels.RemoveAll(p => p.Name == name);
            Panels.Add(panel);
            return panel;
        }
        public Panel A(string name, in Panel.PanelOptions options) => CreatePanel(name, options);
        public Panel AddPanel(string name, in Panel.PanelOptions options) => CreatePanel(name, options);
        public Panel createClient(string name, in Panel.PanelOptions options) => CreatePanel(name, options);
    }

    /// <summary>Makes the pages of one session (PageRequest) and keeps them by name.</summary>
    public class PageFactory
    {
        public readonly PageRequest Session;
        public readonly Dictionary<string, Page> Pages = new Dictionary<string, Page>();

        public PageFactory(PageRequest session)
        {
            Session = session;
        }

        /// <summary>The page of that name, made empty the first time it is asked for.</summary>
        public Page CreatePage(string name)
        {
            if (name == null)
                return null;
            if (!Pages.TryGetValue(name, out Page page))
                Pages[name] = page = new Page(this, name);
            return page;
        }
        public Page A(string name) => CreatePage(name);

        /// <summary>The panels, of every page, whose events go to the page object.</summary>
        public List<Panel> GetPanels(PageBase owner)
        {
            List<Panel> panels = new List<Panel>();
            foreach (Page page in Pages.Values)
                foreach (Panel panel in page.Panels)
                    if (panel.Owner == owner)
                        panels.Add(panel);
            return panels;
        }
        /// <summary>Takes the page of that name away (its closed handler does not run).</summary>
        public bool RemovePage(string name) => name != null && Pages.Remove(name);
        public bool a(string name) => RemovePage(name);

        /// <summary>Closes the pages left without panels: each goes, then its closed handler runs.</summary>
        public void CloseEmptyPages()
        {
            foreach (Page page in new List<Page>(Pages.Values))
                if (page.Panels.Count == 0 && Pages.Remove(page.Name))
                    page.OnClosed?.Invoke();
        }
        public void E() => CloseEmptyPages();
        public Page Create(string name) => CreatePage(name);
        public Page findComponent(string name) => CreatePage(name);
    }
}
