/*
 * Builds one screen page as a root panel holding fourteen controls, laid out for one of five
 * device layouts: desktop, phone portrait, phone landscape, tablet portrait and tablet landscape.
 * The constructors clear every view field and, when a host is given, attach it so the app's
 * settings land in layoutInfo. TryBuildPage hands a request to BuildPage, which gets a factory,
 * creates the page and dispatches on the request's layout to one Create...Layout method; that
 * method makes the root panel, calls the matching Build...Controls to add and style the controls,
 * and sets this page as owner. ApplyLayout reruns only a Build...Controls step on a panel the
 * caller supplies. All builders write into the same public control fields, so the build that ran
 * last decides what those fields reference, and attaching before building is what lets the
 * canManualMove setting make the panel draggable.
 */
using System;
using App.Display;
using App.Layouts;
using App.Packing;
using CardGame;
using Layouts;
using StringResources;
using TextBox = CardGame.TextBox;

namespace App.Layouts2
{
    /// <summary>
    /// Keeps one set of control references at a time. Each Build...Controls call nulls them and
    /// then refills them, so after a rebuild the fields point at the new panel's controls, and any
    /// control whose Add call returned null stays null.
    /// </summary>
    public class LayoutScreen : PageBase
    {
        /// <summary>
        /// Holds app.appSettings once an app is known. The Create...Layout methods read
        /// Settings.canManualMove from it; when it is null the panel is simply not made draggable.
        /// </summary>
        public DeviceProfile layoutInfo = null;
        /// <summary>
        /// Set by BuildPage only after a page has been created and laid out. It is nulled at the
        /// start of each BuildPage call, so a failed build leaves it null rather than pointing at
        /// the previous page.
        /// </summary>
        public Page currentView = null;
        /// <summary>
        /// Root panel of the current layout. It is nulled at the start of each Create...Layout call
        /// and stays null if CreatePanel fails.
        /// </summary>
        public Panel layoutRoot = null;
        /// <summary>
        /// The fourteen control fields from here down to footerBar are reset together and then
        /// refilled, in the same order, by whichever of the five Build...Controls methods ran last.
        /// </summary>
        public ShapeControl headerPanel = null;
        public ShapeControl footerPanel = null;
        public HoverInfo listView = null;
        public TextBox titleLabel = null;
        public TextBox subtitleLabel = null;
        public TextBox dateLabel = null;
        public ImageItem mapView = null;
        public TextBox badgeLabel = null;
        public TextBox dividerBar = null;
        public TextBox searchBox = null;
        public TextBox backButton = null;
        public TextBox menuButton = null;
        public TextBox iconButton = null;
        public ShapeControl footerBar = null;

        /// <summary>
        /// Nulls layoutInfo and every view and control field first, then attaches the host if one
        /// is given, so settings are read only after the fields are in a known empty state.
        /// </summary>
        public LayoutScreen(PageRequest request, HostContext host)
        :base(request, host)
        {
            layoutInfo = null;
            ClearControls();

            if(host != null)
            {
                // Attach uses host without a null check, which is why the call is guarded here.
                Attach(host);
            }

            // When host is null, Attach is skipped, so layoutInfo is filled here only if the
            // inherited app reference is already set; otherwise it stays null until Attach is
            // called later.
            if(app != null)
            {
                layoutInfo = app.appSettings;
            }
        }

        /// <summary>
        /// Follows the same sequence as the request-taking constructor but passes no request to the
        /// base.
        /// </summary>
        public LayoutScreen(HostContext host)
        :base(host)
        {
            layoutInfo = null;
            ClearControls();

            if(host != null)
            {
                Attach(host);
            }

            if(app != null)
            {
                layoutInfo = app.appSettings;
            }
        }

        /// <summary>
        /// The assert states the precondition that host and host.RetrieveClass() are both non-null.
        /// The lines after it use both with no further check, so callers must supply a host that
        /// can return its class.
        /// </summary>
        public void Attach(HostContext host)
        {
            Logger.Assert((host != null && host.RetrieveClass() != null), StringTable.GetString17());
            // Base attachment runs before app is read. layoutInfo is then refreshed from the newly
            // retrieved app, so a later Create...Layout call sees this host's settings.
            base.Attach(host);
            app = host.RetrieveClass();
            layoutInfo = app.appSettings;
        }

        /// <summary>
        /// Attaches first so that app and layoutInfo are set, then registers this page with the
        /// host under args. The return value is the host's Register result and says nothing about
        /// the attachment itself.
        /// </summary>
        public bool AttachWithHandler(HostContext host, ActionArgs args)
        {
            Logger.Assert(host != null, StringTable.GetString17());
            Attach(host);
            return host.Register(args, (PageBase)this);
        }

        public override void OnDataChanged(Object sender)
        {
        }

        public override void OnUpdate()
        {
        }

        public override void OnEvent(InputEvent inputEvent)
        {
        }

        public override bool OnControlEvent(TextBox textBox, TextBox.EditRecord record)
        {
            return false;
        }

        /// <summary>
        /// Wraps BuildPage as a success flag. It passes request.GetFactory() as the explicit
        /// factory; if that is null, BuildPage falls back to calling GetFactory again, gets null
        /// again and logs the missing-factory error, so the result here is false.
        /// </summary>
        public override bool TryBuildPage(PageRequest request)
        {
            // A null request is rejected before GetFactory could be called on it.
            if (request == null)
            {
                Logger.Error(StringTable.GetString313());
                return false;
            }

            // A null page from BuildPage covers every failure path there. The built page itself is
            // kept in currentView rather than returned from this method.
            if (BuildPage(request, request.GetFactory()) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the created page, or null when the request is null, no factory can be found, or
        /// the factory returns no page. The page is still returned if the chosen Create...Layout
        /// returns null; that failure is only logged inside the layout method.
        /// </summary>
        public Page BuildPage(PageRequest request, PageFactory factory)
        {
            // Cleared before any check so that every early return leaves currentView null.
            currentView = null;
            if(request == null)
            {
                Logger.Error(StringTable.GetString313());
                return null;
            }

            // An explicit factory takes precedence and the request's own factory is the fallback.
            // Example: BuildPage(r, null) uses r.GetFactory(), and if that is also null the method
            // logs an error and returns null.
            PageFactory pageFactory;
            if(factory != null)
            {
                pageFactory = factory;
            }
            else
            {
                // Reached only when the caller passed no factory.
                pageFactory = request.GetFactory();

                if(pageFactory == null)
                {
                    Logger.Error(StringTable.MissingFactoryError());
                    return null;
                }
            }

            // The page name comes from the string table, so every page this method creates is
            // requested under the same name.
            Page page = pageFactory.Create(StringTable.PageName());
            if(page != null)
            {
                bool applied = false;
                // The layout is stamped on the page here, and then again by the Create...Layout
                // method chosen below, which sets the same value it was chosen for.
                page.SetLayout(request.GetLayout());
                // Each of the five known layouts maps to its own builder. These are independent if
                // statements, but at most one of the five can match a single layout value.
                if(request.GetLayout() == DeviceProfile.Layout.Desktop)
                {
                    this.CreateDesktopLayout(page);
                    applied = true;
                }

                if(request.GetLayout() == DeviceProfile.Layout.PhonePortrait)
                {
                    this.CreatePhonePortraitLayout(page);
                    applied = true;
                }

                if(request.GetLayout() == DeviceProfile.Layout.PhoneLandscape)
                {
                    this.CreatePhoneLandscapeLayout(page);
                    applied = true;
                }

                if(request.GetLayout() == DeviceProfile.Layout.TabletPortrait)
                {
                    this.CreateTabletPortraitLayout(page);
                    applied = true;
                }

                if(request.GetLayout() == DeviceProfile.Layout.TabletLandscape)
                {
                    this.CreateTabletLandscapeLayout(page);
                    applied = true;
                }

                if((applied == false) && (request.GetLayout() == DeviceProfile.Layout.TabletPortrait))
                {
                    this.CreatePhonePortraitLayout(page);
                    applied = true;
                }

                if((applied == false) && (request.GetLayout() == DeviceProfile.Layout.TabletLandscape))
                {
                    this.CreatePhoneLandscapeLayout(page);
                    applied = true;
                }

                // Any layout value outside the five handled ones gets the desktop layout. Example:
                // a request whose GetLayout() returns another enum member skips every branch above
                // and lands here.
                if(applied == false)
                {
                    this.CreateDesktopLayout(page);
                    applied = true;
                }
            }
            else
            {
                // The factory returned no page. currentView stays null because of the reset at the
                // top.
                Logger.Error(StringTable.PageCreateError());
                return null;
            }

            // Only a page that passed every check is remembered as the current view.
            currentView = page;
            return page;
        }

        /// <summary>
        /// Rebuilds only the controls inside a panel the caller supplies. It creates no page or
        /// root panel and does not touch layoutRoot or currentView. Dispatch follows the same order
        /// as BuildPage, and unmatched layouts go to the desktop builder.
        /// </summary>
        public bool ApplyLayout(DeviceProfile.Layout layout, Panel panel)
        {
            // A null panel is the only case that returns false.
            if(panel == null)
            {
                Logger.Log(null);
                return false;
            }

            bool applied = false;
            // Calls the Build...Controls methods directly, so the panel's own options, drag
            // setting and owner are left as they were.
            if (layout == DeviceProfile.Layout.Desktop)
            {
                this.BuildDesktopControls(panel);
                applied = true;
            }
            if (layout == DeviceProfile.Layout.PhonePortrait)
            {
                this.BuildPhonePortraitControls(panel);
                applied = true;
            }
            if (layout == DeviceProfile.Layout.PhoneLandscape)
            {
                this.BuildPhoneLandscapeControls(panel);
                applied = true;
            }
            if (layout == DeviceProfile.Layout.TabletPortrait)
            {
                this.BuildTabletPortraitControls(panel);
                applied = true;
            }
            if (layout == DeviceProfile.Layout.TabletLandscape)
            {
                this.BuildTabletLandscapeControls(panel);
                applied = true;
            }

            if ((applied == false) && (layout == DeviceProfile.Layout.TabletPortrait))
            {
                this.BuildPhonePortraitControls(panel);
                applied = true;
            }
            if ((applied == false) && (layout == DeviceProfile.Layout.TabletLandscape))
            {
                this.BuildPhoneLandscapeControls(panel);
                applied = true;
            }

            // Unmatched layout values fall back to the desktop controls, mirroring BuildPage.
            if (applied == false)
            {
                this.BuildDesktopControls(panel);
                applied = true;
            }
            // applied is set to true by whichever builder ran, regardless of that builder's own
            // bool result. A panel whose controls partly failed still returns true here, and the
            // failure shows only in the log.
            return applied;
        }

        /// <summary>
        /// Creates the desktop root panel on the given page, styles it, fills it with controls and
        /// makes this page its owner. page is used without a null check, so it must be non-null.
        /// </summary>
        public Panel CreateDesktopLayout(Page page)
        {
            // Reset first so that a failed CreatePanel leaves layoutRoot null rather than holding
            // the previous layout's panel.
            layoutRoot = null;
            // In its options, desktop differs from the other four layouts by having no close
            // button (ShowCloseButton false, CloseButtonText null). In all five layouts the panel
            // is 640 wide and Y plus Height comes to 480: 30 + 450 here, and 50 + 430, 55 + 425,
            // 35 + 445 and 40 + 440 in the others.
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Standard, X = 0f, Y = 30f, Width = 640f, Height = 450f, Alignment = Panel.PanelAlignment.Center, ShowCloseButton = false, IsModal = false, ShowTitle = true, BackgroundStyle = StringTable.DefaultStyle(), BorderStyle = StringTable.DefaultStyle(), TitleImage = null, TitleStyle = StringTable.AccentStyle(), FontName = StringTable.GetString334(), TitleText = StringTable.PanelTitle(), CaptionText = StringTable.PanelCaption(), CloseButtonText = null, IconImage = null, TooltipText = null, Tag = null };
            // The page's layout is set before the panel is created on it.
            page.SetLayout(DeviceProfile.Layout.Desktop);
            // layoutRoot is assigned straight from CreatePanel. On failure it stays null and the
            // method returns null before any styling.
            layoutRoot = page.CreatePanel(StringTable.PanelName(), in options);
            if(layoutRoot is null)
            {
                Logger.Error(StringTable.PanelCreateError());
                return null;
            }

            // Root styling is the same in all five Create...Layout methods: a black background at
            // 0.8 alpha, unit scale, the default palette and zero offset.
            layoutRoot.SetBackColor(0f, 0f, 0f, 0.8f);
            layoutRoot.SetScale(1f, 1f);
            layoutRoot.SetPalette(Font.Palette.Default);
            layoutRoot.SetOffset(0f, 0f);
            // A failed control build is logged but does not stop the method. The root panel is
            // still returned and owned, holding whatever controls were created.
            if(!this.BuildDesktopControls(layoutRoot))
            {
                Logger.Error(StringTable.ControlsBuildError());
            }

            // layoutInfo is set only from app.appSettings; it is skipped while no host is attached.
            if(layoutInfo!=null&&layoutInfo.Settings.canManualMove)
            {
                // Only the desktop layout passes true as the second argument; the other four
                // layouts pass false.
                layoutRoot.SetDraggable(true, true);
            }

            // Ownership is set last, after the controls and the drag setting, on every path that
            // reaches the end.
            layoutRoot.SetOwner((PageBase)this);
            return layoutRoot;
        }

        /// <summary>
        /// Adds the fourteen controls to the panel in a fixed order and styles each one that was
        /// created. Returns false, after one error log, if the panel is null or any Add call
        /// returned null. A missing control does not stop the later ones from being added.
        /// </summary>
        public bool BuildDesktopControls(Panel panel)
        {
            // All control fields are nulled before the panel check. Even when the panel is null,
            // no field is left pointing at a control from an earlier build.
            headerPanel = null;
            footerPanel = null;
            listView = null;
            titleLabel = null;
            subtitleLabel = null;
            dateLabel = null;
            mapView = null;
            badgeLabel = null;
            dividerBar = null;
            searchBox = null;
            backButton = null;
            menuButton = null;
            iconButton = null;
            footerBar = null;
            if(panel == null)
            {
                Logger.Error(StringTable.NullPanelError());
                return false;
            }

            // ok only ever changes from true to false, so it collects failures across all fourteen
            // Add calls.
            bool ok = true;
            // Desktop geometry: headerPanel spans x 10 to 375 and y 15 to 330 on the left. The
            // right column starts at x 390, leaving a 15-unit gap. Shapes use DefaultStyle on
            // desktop, PhoneShapeStyle on phones and TabletShapeStyle on tablets.
            headerPanel = panel.Controls().AddShape(StringTable.HeaderPanelId(), StringTable.DefaultStyle(), StringTable.HeaderPanelText(), 10f, 15f, 365f, 315f);
            if(!(headerPanel is null))
            {
                headerPanel.SetFont(StringTable.GetString334());
                headerPanel.SetBackColor(0f, 0f, 0f, 0.74f);
                headerPanel.SetScale(0.9f, 0.9f);
                ((TextBox)headerPanel).SetPalette(Font.Palette.Muted);
                // All three shape controls on desktop (headerPanel, footerPanel, footerBar) get
                // the muted palette and white text at 0.75 alpha over their black background.
                headerPanel.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            footerPanel = panel.Controls().AddShape(StringTable.FooterPanelId(), StringTable.DefaultStyle(), StringTable.FooterPanelText(), 390f, 15f, 240f, 200f);
            if(!(footerPanel is null))
            {
                footerPanel.SetFont(StringTable.GetString334());
                footerPanel.SetBackColor(0f, 0f, 0f, 0.74f);
                footerPanel.SetScale(0.9f, 0.9f);
                ((TextBox)footerPanel).SetPalette(Font.Palette.Muted);
                footerPanel.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            // listView covers x 15 to 370 and y 50 to 275, inset within headerPanel. The desktop
            // passes HoverStyle here, while the other four builders pass DefaultStyle.
            listView = panel.Controls().AddHover(StringTable.ListViewId(), StringTable.HoverStyle(), 15f, 50f, 355f, 225f);
            if(!(listView is null))
            {
                listView.SetFont(StringTable.GetString334());
                listView.SetBackColor(0f, 0f, 0f, 0.8f);
                ((TextBox)listView).SetScale(1f, 1f);
                ((TextBox)listView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // The title, subtitle and date row runs left to right at y 295 to 320: x 40 to 160,
            // 170 to 260 and 275 to 320, so it stays inside headerPanel. The slot arguments
            // differ: Slot2 for the title, Slot9 for the subtitle and Slot1 for the date.
            titleLabel = panel.Controls().AddTextBox(StringTable.TitleLabelId(), TextBox.Slot.Slot2, StringTable.AccentStyle(), StringTable.TitleLabelText(), 40f, 295f, 120f, 25f);
            if(!(titleLabel is null))
            {
                titleLabel.SetFont(StringTable.GetString334());
                titleLabel.SetBackColor(0f, 0f, 0f, 0.8f);
                titleLabel.SetScale(1f, 1f);
                titleLabel.SetPalette(Font.Palette.Highlight);
            }
            else
            {
                ok = false;
            }

            subtitleLabel = panel.Controls().AddTextBox(StringTable.SubtitleLabelId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 170f, 295f, 90f, 25f);
            if(!(subtitleLabel is null))
            {
                subtitleLabel.SetFont(StringTable.GetString334());
                subtitleLabel.SetBackColor(0f, 0f, 0f, 0.8f);
                subtitleLabel.SetScale(1f, 1f);
                subtitleLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            dateLabel = panel.Controls().AddTextBox(StringTable.DateLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.DateLabelText(), 275f, 295f, 45f, 25f);
            if(!(dateLabel is null))
            {
                dateLabel.SetFont(StringTable.GetString334());
                dateLabel.SetBackColor(0f, 0f, 0f, 0.8f);
                dateLabel.SetScale(1f, 1f);
                dateLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // mapView (x 395 to 625, y 45 to 210) and badgeLabel (x 565 to 625, y 18 to 36) both
            // fall inside footerPanel's 390 to 630 by 15 to 215. Desktop gives the map HoverStyle,
            // and the other builders give it AccentStyle.
            mapView = panel.Controls().AddImage(StringTable.MapViewId(), StringTable.HoverStyle(), 395f, 45f, 230f, 165f);
            if(!(mapView is null))
            {
                ((TextBox)mapView).SetFont(StringTable.GetString334());
                mapView.SetBackColor(0f, 0f, 0f, 0.74f);
                mapView.SetScale(0.9f, 0.9f);
                ((TextBox)mapView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            badgeLabel = panel.Controls().AddTextBox(StringTable.BadgeLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.BadgeLabelText(), 565f, 18f, 60f, 18f);
            if(!(badgeLabel is null))
            {
                badgeLabel.SetFont(StringTable.GetString334());
                badgeLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                badgeLabel.SetScale(0.9f, 0.9f);
                badgeLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // dividerBar is the only control with a white background (0.82 alpha), here and in the
            // other four builders. On desktop it spans x 120 to 520 at y 355 to 385.
            dividerBar = panel.Controls().AddTextBox(StringTable.DividerBarId(), TextBox.Slot.Slot2, StringTable.DividerStyle(), StringTable.GetString341(), 120f, 355f, 400f, 30f);
            if(!(dividerBar is null))
            {
                dividerBar.SetFont(StringTable.GetString334());
                dividerBar.SetBackColor(1f, 1f, 1f, 0.82f);
                dividerBar.SetScale(0.8f, 0.8f);
                dividerBar.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Bottom row at y 412 to 437: back 10 to 70, icon 75 to 100, search 235 to 435, menu
            // 540 to 630. The menu's right edge leaves 10 units to the 640-wide panel, and 437
            // stays under its 450 height.
            searchBox = panel.Controls().AddTextBox(StringTable.SearchBoxId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SearchBoxText(), 235f, 408f, 200f, 32f);
            if(!(searchBox is null))
            {
                searchBox.SetFont(StringTable.GetString334());
                searchBox.SetBackColor(0f, 0f, 0f, 0.8f);
                searchBox.SetScale(1f, 1f);
                searchBox.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // The back button passes the same string as both its id and its text, in every
            // builder.
            backButton = panel.Controls().AddTextBox(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString276(), 10f, 412f, 60f, 25f);
            if(!(backButton is null))
            {
                backButton.SetFont(StringTable.GetString334());
                backButton.SetBackColor(0f, 0f, 0f, 0.8f);
                backButton.SetScale(1f, 1f);
                backButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // The menu button likewise passes MenuButtonId as both id and text.
            menuButton = panel.Controls().AddTextBox(StringTable.MenuButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.MenuButtonId(), 540f, 412f, 90f, 25f);
            if(!(menuButton is null))
            {
                menuButton.SetFont(StringTable.GetString334());
                menuButton.SetBackColor(0f, 0f, 0f, 0.8f);
                menuButton.SetScale(1f, 1f);
                menuButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            iconButton = panel.Controls().AddTextBox(StringTable.IconButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString17(), 75f, 412f, 25f, 25f);
            if(!(iconButton is null))
            {
                // In every builder the overlay is set before font and colors. The icon button's
                // text is the same string the subtitle uses.
                iconButton.SetOverlay(HudRenderer.StdOverlay.Face);
                iconButton.SetFont(StringTable.GetString334());
                iconButton.SetBackColor(0f, 0f, 0f, 0.8f);
                iconButton.SetScale(1f, 1f);
                iconButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // footerBar fills the right column below footerPanel, at x 390 to 630 and y 220 to
            // 330, which starts 5 units under footerPanel's bottom edge at 215.
            footerBar = panel.Controls().AddShape(StringTable.FooterBarId(), StringTable.DefaultStyle(), StringTable.FooterBarText(), 390f, 220f, 240f, 110f);
            if(!(footerBar is null))
            {
                footerBar.SetFont(StringTable.GetString334());
                footerBar.SetBackColor(0f, 0f, 0f, 0.74f);
                footerBar.SetScale(0.9f, 0.9f);
                ((TextBox)footerBar).SetPalette(Font.Palette.Muted);
                footerBar.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            // One summary error is logged however many controls failed, and the calling
            // Create...Layout logs its own error on top of it.
            if(ok == false)
            {
                Logger.Error(StringTable.ControlFailedError());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Follows the same sequence as CreateDesktopLayout, with phone-portrait options and
        /// builder: a 640 by 430 panel at Y 50, with a close button whose text is the back button's
        /// string.
        /// </summary>
        public Panel CreatePhonePortraitLayout(Page page)
        {
            layoutRoot = null;
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Standard, X = 0f, Y = 50f, Width = 640f, Height = 430f, Alignment = Panel.PanelAlignment.Center, ShowCloseButton = true, IsModal = false, ShowTitle = true, BackgroundStyle = StringTable.DefaultStyle(), BorderStyle = StringTable.DefaultStyle(), TitleImage = null, TitleStyle = StringTable.AccentStyle(), FontName = StringTable.GetString334(), TitleText = StringTable.PanelTitle(), CaptionText = StringTable.PanelCaption(), CloseButtonText = StringTable.GetString276(), IconImage = null, TooltipText = null, Tag = null };
            page.SetLayout(DeviceProfile.Layout.PhonePortrait);
            layoutRoot = page.CreatePanel(StringTable.PanelName(), in options);
            if(layoutRoot is null)
            {
                Logger.Error(StringTable.PanelCreateError());
                return null;
            }

            layoutRoot.SetBackColor(0f, 0f, 0f, 0.8f);
            layoutRoot.SetScale(1f, 1f);
            layoutRoot.SetPalette(Font.Palette.Default);
            layoutRoot.SetOffset(0f, 0f);
            if(!this.BuildPhonePortraitControls(layoutRoot))
            {
                Logger.Error(StringTable.ControlsBuildError());
            }

            // As in the other non-desktop layouts, dragging is enabled with false as the second
            // argument.
            if(layoutInfo!=null&&layoutInfo.Settings.canManualMove)
            {
                layoutRoot.SetDraggable(true, false);
            }

            layoutRoot.SetOwner((PageBase)this);
            return layoutRoot;
        }

        /// <summary>
        /// Adds the same fourteen controls, in the same order and with the same failure handling as
        /// the desktop builder, laid out as a wide top block over two lower columns. Shapes and the
        /// map use 0.8 scale here, and the header uses the default palette rather than muted.
        /// </summary>
        public bool BuildPhonePortraitControls(Panel panel)
        {
            headerPanel = null;
            footerPanel = null;
            listView = null;
            titleLabel = null;
            subtitleLabel = null;
            dateLabel = null;
            mapView = null;
            badgeLabel = null;
            dividerBar = null;
            searchBox = null;
            backButton = null;
            menuButton = null;
            iconButton = null;
            footerBar = null;
            if (panel == null)
            {
                Logger.Error(StringTable.NullPanelError());
                return false;
            }

            bool ok = true;
            // headerPanel spans almost the full width, x 15 to 625 and y 5 to 200. listView (x 20
            // to 615, y 10 to 150) sits inside it, with the title row at y 155 to 195 below the
            // list.
            headerPanel = panel.Controls().AddShape(StringTable.HeaderPanelId(), StringTable.PhoneShapeStyle(), StringTable.GetString200(), 15f, 5f, 610f, 195f);
            if(!(headerPanel is null))
            {
                headerPanel.SetFont(StringTable.GetString334());
                headerPanel.SetBackColor(0f, 0f, 0f, 0.74f);
                headerPanel.SetScale(0.8f, 0.8f);
                ((TextBox)headerPanel).SetPalette(Font.Palette.Default);
                headerPanel.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            // footerBar (x 15 to 245) and footerPanel (x 260 to 630) form the two lower columns,
            // both at y 210 to 340. In this builder footerPanel gets no SetTextColor call, while
            // footerBar does.
            footerPanel = panel.Controls().AddShape(StringTable.FooterPanelId(), StringTable.PhoneShapeStyle(), StringTable.FooterPanelAltText(), 260f, 210f, 370f, 130f);
            if(!(footerPanel is null))
            {
                footerPanel.SetFont(StringTable.GetString334());
                footerPanel.SetBackColor(0f, 0f, 0f, 0.74f);
                footerPanel.SetScale(0.8f, 0.8f);
                ((TextBox)footerPanel).SetPalette(Font.Palette.Muted);
            }
            else
            {
                ok = false;
            }

            listView = panel.Controls().AddHover(StringTable.ListViewId(), StringTable.DefaultStyle(), 20f, 10f, 595f, 140f);
            if(!(listView is null))
            {
                listView.SetFont(StringTable.GetString334());
                listView.SetBackColor(0f, 0f, 0f, 0.74f);
                ((TextBox)listView).SetScale(0.9f, 0.9f);
                ((TextBox)listView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Row of three at y 155, each 40 high: title from x 20, subtitle from 305, date from
            // 490 to 620.
            titleLabel = panel.Controls().AddTextBox(StringTable.TitleLabelId(), TextBox.Slot.Slot2, StringTable.AccentStyle(), StringTable.TitleLabelText(), 20f, 155f, 290f, 40f);
            if(!(titleLabel is null))
            {
                titleLabel.SetFont(StringTable.GetString334());
                titleLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                titleLabel.SetScale(0.9f, 0.9f);
                titleLabel.SetPalette(Font.Palette.Highlight);
            }
            else
            {
                ok = false;
            }

            subtitleLabel = panel.Controls().AddTextBox(StringTable.SubtitleLabelId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 305f, 155f, 170f, 40f);
            if(!(subtitleLabel is null))
            {
                subtitleLabel.SetFont(StringTable.GetString334());
                subtitleLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                subtitleLabel.SetScale(0.9f, 0.9f);
                subtitleLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            dateLabel = panel.Controls().AddTextBox(StringTable.DateLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.DateLabelText(), 490f, 155f, 130f, 40f);
            if(!(dateLabel is null))
            {
                dateLabel.SetFont(StringTable.GetString334());
                dateLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                dateLabel.SetScale(0.9f, 0.9f);
                dateLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // mapView (x 270 to 625, y 240 to 335) and badgeLabel (x 490 to 625, y 210 to 235) sit
            // within footerPanel's area, with the badge along its top edge.
            mapView = panel.Controls().AddImage(StringTable.MapViewId(), StringTable.AccentStyle(), 270f, 240f, 355f, 95f);
            if(!(mapView is null))
            {
                ((TextBox)mapView).SetFont(StringTable.GetString334());
                mapView.SetBackColor(0f, 0f, 0f, 0.74f);
                mapView.SetScale(0.8f, 0.8f);
                ((TextBox)mapView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            badgeLabel = panel.Controls().AddTextBox(StringTable.BadgeLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.BadgeLabelText(), 490f, 210f, 135f, 25f);
            if(!(badgeLabel is null))
            {
                badgeLabel.SetFont(StringTable.GetString334());
                badgeLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                badgeLabel.SetScale(0.9f, 0.9f);
                badgeLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // The divider starts at x 12.5 and is 615 wide, so it ends at 627.5 and leaves equal
            // 12.5 margins on the 640-wide panel.
            dividerBar = panel.Controls().AddTextBox(StringTable.DividerBarId(), TextBox.Slot.Slot2, StringTable.DividerStyle(), StringTable.GetString341(), 12.5f, 350f, 615f, 25f);
            if(!(dividerBar is null))
            {
                dividerBar.SetFont(StringTable.GetString334());
                dividerBar.SetBackColor(1f, 1f, 1f, 0.82f);
                dividerBar.SetScale(0.8f, 0.8f);
                dividerBar.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Here the search box passes SearchBoxId as its text, where the other four builders
            // pass SearchBoxText. It also gets word wrap.
            searchBox = panel.Controls().AddTextBox(StringTable.SearchBoxId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SearchBoxId(), 215f, 380f, 210f, 45f);
            if(!(searchBox is null))
            {
                searchBox.SetWordWrap(true);
                searchBox.SetFont(StringTable.GetString334());
                searchBox.SetBackColor(0f, 0f, 0f, 0.8f);
                searchBox.SetScale(1f, 1f);
                searchBox.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Bottom row at y 380 to 425, 45 high: back 15 to 105, icon 115 to 170, search 215 to
            // 425, menu 470 to 625. That leaves 5 units below it within the panel's 430 height.
            backButton = panel.Controls().AddTextBox(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString276(), 15f, 380f, 90f, 45f);
            if(!(backButton is null))
            {
                backButton.SetFont(StringTable.GetString334());
                backButton.SetBackColor(0f, 0f, 0f, 0.8f);
                backButton.SetScale(1f, 1f);
                backButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            menuButton = panel.Controls().AddTextBox(StringTable.MenuButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.MenuButtonId(), 470f, 380f, 155f, 45f);
            if(!(menuButton is null))
            {
                menuButton.SetFont(StringTable.GetString334());
                menuButton.SetBackColor(0f, 0f, 0f, 0.8f);
                menuButton.SetScale(1f, 1f);
                menuButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            iconButton = panel.Controls().AddTextBox(StringTable.IconButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString17(), 115f, 380f, 55f, 45f);
            if(!(iconButton is null))
            {
                iconButton.SetOverlay(HudRenderer.StdOverlay.Face);
                iconButton.SetFont(StringTable.GetString334());
                iconButton.SetBackColor(0f, 0f, 0f, 0.8f);
                iconButton.SetScale(1f, 1f);
                iconButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            footerBar = panel.Controls().AddShape(StringTable.FooterBarId(), StringTable.DefaultStyle(), StringTable.FooterBarText(), 15f, 210f, 230f, 130f);
            if(!(footerBar is null))
            {
                footerBar.SetFont(StringTable.GetString334());
                footerBar.SetBackColor(0f, 0f, 0f, 0.74f);
                footerBar.SetScale(0.8f, 0.8f);
                ((TextBox)footerBar).SetPalette(Font.Palette.Muted);
                footerBar.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            if(ok == false)
            {
                Logger.Error(StringTable.ControlFailedError());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Phone-landscape variant: a 640 by 425 panel at Y 55. It is otherwise created, styled and
        /// owned as in the phone-portrait method.
        /// </summary>
        public Panel CreatePhoneLandscapeLayout(Page page)
        {
            layoutRoot = null;
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Standard, X = 0f, Y = 55f, Width = 640f, Height = 425f, Alignment = Panel.PanelAlignment.Center, ShowCloseButton = true, IsModal = false, ShowTitle = true, BackgroundStyle = StringTable.DefaultStyle(), BorderStyle = StringTable.DefaultStyle(), TitleImage = null, TitleStyle = StringTable.AccentStyle(), FontName = StringTable.GetString334(), TitleText = StringTable.PanelTitle(), CaptionText = StringTable.PanelCaption(), CloseButtonText = StringTable.GetString276(), IconImage = null, TooltipText = null, Tag = null };
            page.SetLayout(DeviceProfile.Layout.PhoneLandscape);
            layoutRoot = page.CreatePanel(StringTable.PanelName(), in options);
            if(layoutRoot is null)
            {
                Logger.Error(StringTable.PanelCreateError());
                return null;
            }

            layoutRoot.SetBackColor(0f, 0f, 0f, 0.8f);
            layoutRoot.SetScale(1f, 1f);
            layoutRoot.SetPalette(Font.Palette.Default);
            layoutRoot.SetOffset(0f, 0f);
            if(!this.BuildPhoneLandscapeControls(layoutRoot))
            {
                Logger.Error(StringTable.ControlsBuildError());
            }

            if(layoutInfo!=null&&layoutInfo.Settings.canManualMove)
            {
                layoutRoot.SetDraggable(true, false);
            }

            layoutRoot.SetOwner((PageBase)this);
            return layoutRoot;
        }

        /// <summary>
        /// Two-column layout: a tall left block holding the list and the title row, and a right
        /// column with footerPanel stacked over footerBar. Title, subtitle, date and search all get
        /// word wrap in this builder.
        /// </summary>
        public bool BuildPhoneLandscapeControls(Panel panel)
        {
            headerPanel = null;
            footerPanel = null;
            listView = null;
            titleLabel = null;
            subtitleLabel = null;
            dateLabel = null;
            mapView = null;
            badgeLabel = null;
            dividerBar = null;
            searchBox = null;
            backButton = null;
            menuButton = null;
            iconButton = null;
            footerBar = null;
            if (panel == null)
            {
                Logger.Error(StringTable.NullPanelError());
                return false;
            }

            bool ok = true;
            // headerPanel spans x 5 to 345 and y 5 to 325. listView (x 10 to 340, y 10 to 255) and
            // the row below it at y 265 to 315 stay inside it.
            headerPanel = panel.Controls().AddShape(StringTable.HeaderPanelId(), StringTable.PhoneShapeStyle(), StringTable.GetString200(), 5f, 5f, 340f, 320f);
            if(!(headerPanel is null))
            {
                headerPanel.SetFont(StringTable.GetString334());
                headerPanel.SetBackColor(0f, 0f, 0f, 0.74f);
                headerPanel.SetScale(0.8f, 0.8f);
                ((TextBox)headerPanel).SetPalette(Font.Palette.Default);
                headerPanel.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            // In this builder footerPanel's third argument is MapViewId. It spans x 355 to 635 and
            // y 5 to 160, with mapView (x 360 to 630, y 55 to 155) and badgeLabel (x 540 to 635, y
            // 5 to 45) inside it.
            footerPanel = panel.Controls().AddShape(StringTable.FooterPanelId(), StringTable.PhoneShapeStyle(), StringTable.MapViewId(), 355f, 5f, 280f, 155f);
            if(!(footerPanel is null))
            {
                footerPanel.SetFont(StringTable.GetString334());
                footerPanel.SetBackColor(0f, 0f, 0f, 0.74f);
                footerPanel.SetScale(0.8f, 0.8f);
                ((TextBox)footerPanel).SetPalette(Font.Palette.Muted);
            }
            else
            {
                ok = false;
            }

            listView = panel.Controls().AddHover(StringTable.ListViewId(), StringTable.DefaultStyle(), 10f, 10f, 330f, 245f);
            if(!(listView is null))
            {
                listView.SetFont(StringTable.GetString334());
                listView.SetBackColor(0f, 0f, 0f, 0.74f);
                ((TextBox)listView).SetScale(0.9f, 0.9f);
                ((TextBox)listView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Row at y 265, each 50 high: title 10 to 160, subtitle 165 to 260, date 270 to 335,
            // which ends 10 units inside headerPanel's right edge at 345.
            titleLabel = panel.Controls().AddTextBox(StringTable.TitleLabelId(), TextBox.Slot.Slot2, StringTable.AccentStyle(), StringTable.TitleLabelText(), 10f, 265f, 150f, 50f);
            if(!(titleLabel is null))
            {
                titleLabel.SetWordWrap(true);
                titleLabel.SetFont(StringTable.GetString334());
                titleLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                titleLabel.SetScale(0.9f, 0.9f);
                titleLabel.SetPalette(Font.Palette.Highlight);
            }
            else
            {
                ok = false;
            }

            subtitleLabel = panel.Controls().AddTextBox(StringTable.SubtitleLabelId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 165f, 265f, 95f, 50f);
            if(!(subtitleLabel is null))
            {
                subtitleLabel.SetWordWrap(true);
                subtitleLabel.SetFont(StringTable.GetString334());
                subtitleLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                subtitleLabel.SetScale(0.9f, 0.9f);
                subtitleLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            dateLabel = panel.Controls().AddTextBox(StringTable.DateLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.DateLabelText(), 270f, 265f, 65f, 50f);
            if(!(dateLabel is null))
            {
                dateLabel.SetWordWrap(true);
                dateLabel.SetFont(StringTable.GetString334());
                dateLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                dateLabel.SetScale(0.9f, 0.9f);
                dateLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            mapView = panel.Controls().AddImage(StringTable.MapViewId(), StringTable.AccentStyle(), 360f, 55f, 270f, 100f);
            if(!(mapView is null))
            {
                ((TextBox)mapView).SetFont(StringTable.GetString334());
                mapView.SetBackColor(0f, 0f, 0f, 0.74f);
                mapView.SetScale(0.8f, 0.8f);
                ((TextBox)mapView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            badgeLabel = panel.Controls().AddTextBox(StringTable.BadgeLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.BadgeLabelText(), 540f, 5f, 95f, 40f);
            if(!(badgeLabel is null))
            {
                badgeLabel.SetFont(StringTable.GetString334());
                badgeLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                badgeLabel.SetScale(0.9f, 0.9f);
                badgeLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Divider spans x 10 to 630 at y 332 to 361, between the bottom of the columns at 325
            // and the button row at 370.
            dividerBar = panel.Controls().AddTextBox(StringTable.DividerBarId(), TextBox.Slot.Slot2, StringTable.DividerStyle(), StringTable.GetString341(), 10f, 332f, 620f, 29f);
            if(!(dividerBar is null))
            {
                dividerBar.SetFont(StringTable.GetString334());
                dividerBar.SetBackColor(1f, 1f, 1f, 0.82f);
                dividerBar.SetScale(0.8f, 0.8f);
                dividerBar.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            searchBox = panel.Controls().AddTextBox(StringTable.SearchBoxId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SearchBoxText(), 230f, 370f, 180f, 50f);
            if(!(searchBox is null))
            {
                searchBox.SetWordWrap(true);
                searchBox.SetFont(StringTable.GetString334());
                searchBox.SetBackColor(0f, 0f, 0f, 0.8f);
                searchBox.SetScale(1f, 1f);
                searchBox.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Bottom row at y 370 to 420, 50 high: back 10 to 95, icon 105 to 150, search 230 to
            // 410, menu 490 to 630. The panel's height is 425.
            backButton = panel.Controls().AddTextBox(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString276(), 10f, 370f, 85f, 50f);
            if(!(backButton is null))
            {
                backButton.SetFont(StringTable.GetString334());
                backButton.SetBackColor(0f, 0f, 0f, 0.8f);
                backButton.SetScale(1f, 1f);
                backButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            menuButton = panel.Controls().AddTextBox(StringTable.MenuButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.MenuButtonId(), 490f, 370f, 140f, 50f);
            if(!(menuButton is null))
            {
                menuButton.SetFont(StringTable.GetString334());
                menuButton.SetBackColor(0f, 0f, 0f, 0.8f);
                menuButton.SetScale(1f, 1f);
                menuButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            iconButton = panel.Controls().AddTextBox(StringTable.IconButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString17(), 105f, 370f, 45f, 50f);
            if(!(iconButton is null))
            {
                iconButton.SetOverlay(HudRenderer.StdOverlay.Face);
                iconButton.SetFont(StringTable.GetString334());
                iconButton.SetBackColor(0f, 0f, 0f, 0.8f);
                iconButton.SetScale(1f, 1f);
                iconButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // footerBar sits under footerPanel in the right column, at y 170 to 325. Its text
            // alpha is 0.65, which makes it the only shape in any builder not set to 0.75.
            footerBar = panel.Controls().AddShape(StringTable.FooterBarId(), StringTable.DefaultStyle(), StringTable.FooterBarText(), 355f, 170f, 280f, 155f);
            if(!(footerBar is null))
            {
                footerBar.SetFont(StringTable.GetString334());
                footerBar.SetBackColor(0f, 0f, 0f, 0.74f);
                footerBar.SetScale(0.8f, 0.8f);
                ((TextBox)footerBar).SetPalette(Font.Palette.Muted);
                footerBar.SetTextColor(1f, 1f, 1f, 0.65f);
            }
            else
            {
                ok = false;
            }

            if(ok == false)
            {
                Logger.Error(StringTable.ControlFailedError());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tablet-portrait variant: a 640 by 445 panel at Y 35. BuildPage reaches it directly for
        /// the TabletPortrait layout.
        /// </summary>
        public Panel CreateTabletPortraitLayout(Page page)
        {
            layoutRoot = null;
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Standard, X = 0f, Y = 35f, Width = 640f, Height = 445f, Alignment = Panel.PanelAlignment.Center, ShowCloseButton = true, IsModal = false, ShowTitle = true, BackgroundStyle = StringTable.DefaultStyle(), BorderStyle = StringTable.DefaultStyle(), TitleImage = null, TitleStyle = StringTable.AccentStyle(), FontName = StringTable.GetString334(), TitleText = StringTable.PanelTitle(), CaptionText = StringTable.PanelCaption(), CloseButtonText = StringTable.GetString276(), IconImage = null, TooltipText = null, Tag = null };
            page.SetLayout(DeviceProfile.Layout.TabletPortrait);
            layoutRoot = page.CreatePanel(StringTable.PanelName(), in options);
            if(layoutRoot is null)
            {
                Logger.Error(StringTable.PanelCreateError());
                return null;
            }

            layoutRoot.SetBackColor(0f, 0f, 0f, 0.8f);
            layoutRoot.SetScale(1f, 1f);
            layoutRoot.SetPalette(Font.Palette.Default);
            layoutRoot.SetOffset(0f, 0f);
            if(!this.BuildTabletPortraitControls(layoutRoot))
            {
                Logger.Error(StringTable.ControlsBuildError());
            }

            if(layoutInfo!=null&&layoutInfo.Settings.canManualMove)
            {
                layoutRoot.SetDraggable(true, false);
            }

            layoutRoot.SetOwner((PageBase)this);
            return layoutRoot;
        }

        /// <summary>
        /// Uses the phone-portrait arrangement of a full-width top block over two lower columns.
        /// Here the header and the list use unit scale and 0.8 background alpha, and the title row
        /// and the search box get word wrap.
        /// </summary>
        public bool BuildTabletPortraitControls(Panel panel)
        {
            headerPanel = null;
            footerPanel = null;
            listView = null;
            titleLabel = null;
            subtitleLabel = null;
            dateLabel = null;
            mapView = null;
            badgeLabel = null;
            dividerBar = null;
            searchBox = null;
            backButton = null;
            menuButton = null;
            iconButton = null;
            footerBar = null;
            if(panel == null)
            {
                Logger.Error(StringTable.NullPanelError());
                return false;
            }

            bool ok = true;
            // headerPanel covers x 10 to 630 and y 5 to 220. listView starts at x 22.5 and is 595
            // wide, ending at 617.5, which leaves 22.5 on each side of the 640-wide panel.
            headerPanel = panel.Controls().AddShape(StringTable.HeaderPanelId(), StringTable.TabletShapeStyle(), StringTable.GetString200(), 10f, 5f, 620f, 215f);
            if(!(headerPanel is null))
            {
                headerPanel.SetFont(StringTable.GetString334());
                headerPanel.SetBackColor(0f, 0f, 0f, 0.8f);
                headerPanel.SetScale(1f, 1f);
                ((TextBox)headerPanel).SetPalette(Font.Palette.Default);
                headerPanel.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            // Lower columns: footerBar on the left (x 10 to 265) and footerPanel on the right (x
            // 275 to 630), both at y 230 to 375.
            footerPanel = panel.Controls().AddShape(StringTable.FooterPanelId(), StringTable.TabletShapeStyle(), StringTable.FooterPanelAltText(), 275f, 230f, 355f, 145f);
            if(!(footerPanel is null))
            {
                footerPanel.SetFont(StringTable.GetString334());
                footerPanel.SetBackColor(0f, 0f, 0f, 0.74f);
                footerPanel.SetScale(0.8f, 0.8f);
                ((TextBox)footerPanel).SetPalette(Font.Palette.Muted);
                footerPanel.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            listView = panel.Controls().AddHover(StringTable.ListViewId(), StringTable.DefaultStyle(), 22.5f, 10f, 595f, 165f);
            if(!(listView is null))
            {
                listView.SetFont(StringTable.GetString334());
                listView.SetBackColor(0f, 0f, 0f, 0.8f);
                ((TextBox)listView).SetScale(1f, 1f);
                ((TextBox)listView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Row at y 182 to 212: title 115 to 310, subtitle 310 to 455, date 475 to 555, placed
            // between the list's bottom at 175 and headerPanel's bottom at 220.
            titleLabel = panel.Controls().AddTextBox(StringTable.TitleLabelId(), TextBox.Slot.Slot2, StringTable.AccentStyle(), StringTable.TitleLabelText(), 115f, 182f, 195f, 30f);
            if(!(titleLabel is null))
            {
                titleLabel.SetWordWrap(true);
                titleLabel.SetFont(StringTable.GetString334());
                titleLabel.SetBackColor(0f, 0f, 0f, 0.8f);
                titleLabel.SetScale(1f, 1f);
                titleLabel.SetPalette(Font.Palette.Highlight);
            }
            else
            {
                ok = false;
            }

            subtitleLabel = panel.Controls().AddTextBox(StringTable.SubtitleLabelId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 310f, 182f, 145f, 30f);
            if(!(subtitleLabel is null))
            {
                subtitleLabel.SetWordWrap(true);
                subtitleLabel.SetFont(StringTable.GetString334());
                subtitleLabel.SetBackColor(0f, 0f, 0f, 0.8f);
                subtitleLabel.SetScale(1f, 1f);
                subtitleLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            dateLabel = panel.Controls().AddTextBox(StringTable.DateLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.DateLabelText(), 475f, 182f, 80f, 30f);
            if(!(dateLabel is null))
            {
                dateLabel.SetWordWrap(true);
                dateLabel.SetFont(StringTable.GetString334());
                dateLabel.SetBackColor(0f, 0f, 0f, 0.8f);
                dateLabel.SetScale(1f, 1f);
                dateLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // mapView (x 285 to 620, y 260 to 370) and badgeLabel (x 520 to 630, y 232 to 252) lie
            // within footerPanel's area.
            mapView = panel.Controls().AddImage(StringTable.MapViewId(), StringTable.AccentStyle(), 285f, 260f, 335f, 110f);
            if(!(mapView is null))
            {
                ((TextBox)mapView).SetFont(StringTable.GetString334());
                mapView.SetBackColor(0f, 0f, 0f, 0.74f);
                mapView.SetScale(0.8f, 0.8f);
                ((TextBox)mapView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            badgeLabel = panel.Controls().AddTextBox(StringTable.BadgeLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.BadgeLabelText(), 520f, 232f, 110f, 20f);
            if(!(badgeLabel is null))
            {
                badgeLabel.SetFont(StringTable.GetString334());
                badgeLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                badgeLabel.SetScale(0.9f, 0.9f);
                badgeLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Divider at y 381 to 401, between the bottom of the columns at 375 and the button row
            // at 408.
            dividerBar = panel.Controls().AddTextBox(StringTable.DividerBarId(), TextBox.Slot.Slot2, StringTable.DividerStyle(), StringTable.GetString341(), 10f, 381f, 620f, 20f);
            if(!(dividerBar is null))
            {
                dividerBar.SetFont(StringTable.GetString334());
                dividerBar.SetBackColor(1f, 1f, 1f, 0.82f);
                dividerBar.SetScale(0.8f, 0.8f);
                dividerBar.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            searchBox = panel.Controls().AddTextBox(StringTable.SearchBoxId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SearchBoxText(), 220f, 408f, 200f, 30f);
            if(!(searchBox is null))
            {
                searchBox.SetWordWrap(true);
                searchBox.SetFont(StringTable.GetString334());
                searchBox.SetBackColor(0f, 0f, 0f, 0.8f);
                searchBox.SetScale(1f, 1f);
                searchBox.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Bottom row at y 408 to 438, 30 high: back 10 to 95, icon 105 to 150, search 220 to
            // 420, menu 490 to 630. The panel is 445 high.
            backButton = panel.Controls().AddTextBox(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString276(), 10f, 408f, 85f, 30f);
            if(!(backButton is null))
            {
                backButton.SetFont(StringTable.GetString334());
                backButton.SetBackColor(0f, 0f, 0f, 0.8f);
                backButton.SetScale(1f, 1f);
                backButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            menuButton = panel.Controls().AddTextBox(StringTable.MenuButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.MenuButtonId(), 490f, 408f, 140f, 30f);
            if(!(menuButton is null))
            {
                menuButton.SetFont(StringTable.GetString334());
                menuButton.SetBackColor(0f, 0f, 0f, 0.8f);
                menuButton.SetScale(1f, 1f);
                menuButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            iconButton = panel.Controls().AddTextBox(StringTable.IconButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString17(), 105f, 408f, 45f, 30f);
            if(!(iconButton is null))
            {
                iconButton.SetOverlay(HudRenderer.StdOverlay.Face);
                iconButton.SetFont(StringTable.GetString334());
                iconButton.SetBackColor(0f, 0f, 0f, 0.8f);
                iconButton.SetScale(1f, 1f);
                iconButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            footerBar = panel.Controls().AddShape(StringTable.FooterBarId(), StringTable.DefaultStyle(), StringTable.FooterBarText(), 10f, 230f, 255f, 145f);
            if(!(footerBar is null))
            {
                footerBar.SetFont(StringTable.GetString334());
                footerBar.SetBackColor(0f, 0f, 0f, 0.74f);
                footerBar.SetScale(0.8f, 0.8f);
                ((TextBox)footerBar).SetPalette(Font.Palette.Muted);
                footerBar.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            if(ok == false)
            {
                Logger.Error(StringTable.ControlFailedError());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tablet-landscape variant: a 640 by 440 panel at Y 40, otherwise built like the other
        /// non-desktop layouts.
        /// </summary>
        public Panel CreateTabletLandscapeLayout(Page page)
        {
            layoutRoot = null;
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Standard, X = 0f, Y = 40f, Width = 640f, Height = 440f, Alignment = Panel.PanelAlignment.Center, ShowCloseButton = true, IsModal = false, ShowTitle = true, BackgroundStyle = StringTable.DefaultStyle(), BorderStyle = StringTable.DefaultStyle(), TitleImage = null, TitleStyle = StringTable.AccentStyle(), FontName = StringTable.GetString334(), TitleText = StringTable.PanelTitle(), CaptionText = StringTable.PanelCaption(), CloseButtonText = StringTable.GetString276(), IconImage = null, TooltipText = null, Tag = null };
            page.SetLayout(DeviceProfile.Layout.TabletLandscape);
            layoutRoot = page.CreatePanel(StringTable.PanelName(), in options);
            if(layoutRoot is null)
            {
                Logger.Error(StringTable.PanelCreateError());
                return null;
            }

            layoutRoot.SetBackColor(0f, 0f, 0f, 0.8f);
            layoutRoot.SetScale(1f, 1f);
            layoutRoot.SetPalette(Font.Palette.Default);
            layoutRoot.SetOffset(0f, 0f);
            if(!this.BuildTabletLandscapeControls(layoutRoot))
            {
                Logger.Error(StringTable.ControlsBuildError());
            }

            if(layoutInfo!=null&&layoutInfo.Settings.canManualMove)
            {
                layoutRoot.SetDraggable(true, false);
            }

            layoutRoot.SetOwner((PageBase)this);
            return layoutRoot;
        }

        /// <summary>
        /// Two-column layout like phone landscape, with a 10-unit outer margin. The date label is
        /// the only control in any builder set to bold, and the search box gets no word wrap here,
        /// as on desktop.
        /// </summary>
        public bool BuildTabletLandscapeControls(Panel panel)
        {
            headerPanel = null;
            footerPanel = null;
            listView = null;
            titleLabel = null;
            subtitleLabel = null;
            dateLabel = null;
            mapView = null;
            badgeLabel = null;
            dividerBar = null;
            searchBox = null;
            backButton = null;
            menuButton = null;
            iconButton = null;
            footerBar = null;
            if(panel == null)
            {
                Logger.Error(StringTable.NullPanelError());
                return false;
            }

            bool ok = true;
            // headerPanel's third argument is ListViewId here. It spans x 10 to 350 and y 10 to
            // 340, and listView (x 15 to 345, y 45 to 290) and the row at y 300 to 335 fall inside
            // it.
            headerPanel = panel.Controls().AddShape(StringTable.HeaderPanelId(), StringTable.TabletShapeStyle(), StringTable.ListViewId(), 10f, 10f, 340f, 330f);
            if(!(headerPanel is null))
            {
                headerPanel.SetFont(StringTable.GetString334());
                headerPanel.SetBackColor(0f, 0f, 0f, 0.74f);
                headerPanel.SetScale(0.8f, 0.8f);
                ((TextBox)headerPanel).SetPalette(Font.Palette.Default);
                headerPanel.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            // Right column: footerPanel spans x 360 to 630 and y 10 to 180, holding mapView (x 365
            // to 625, y 45 to 180) and badgeLabel (x 555 to 630, y 10 to 35). footerBar below it
            // spans y 190 to 340.
            footerPanel = panel.Controls().AddShape(StringTable.FooterPanelId(), StringTable.TabletShapeStyle(), StringTable.FooterPanelAltText(), 360f, 10f, 270f, 170f);
            if(!(footerPanel is null))
            {
                footerPanel.SetFont(StringTable.GetString334());
                footerPanel.SetBackColor(0f, 0f, 0f, 0.74f);
                footerPanel.SetScale(0.8f, 0.8f);
                ((TextBox)footerPanel).SetPalette(Font.Palette.Muted);
                footerPanel.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            listView = panel.Controls().AddHover(StringTable.ListViewId(), StringTable.DefaultStyle(), 15f, 45f, 330f, 245f);
            if(!(listView is null))
            {
                listView.SetFont(StringTable.GetString334());
                listView.SetBackColor(0f, 0f, 0f, 0.8f);
                ((TextBox)listView).SetScale(1f, 1f);
                ((TextBox)listView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Row at y 300, each 35 high: title 25 to 160, subtitle 160 to 255, date 265 to 345.
            titleLabel = panel.Controls().AddTextBox(StringTable.TitleLabelId(), TextBox.Slot.Slot2, StringTable.AccentStyle(), StringTable.TitleLabelText(), 25f, 300f, 135f, 35f);
            if(!(titleLabel is null))
            {
                titleLabel.SetWordWrap(true);
                titleLabel.SetFont(StringTable.GetString334());
                titleLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                titleLabel.SetScale(0.9f, 0.9f);
                titleLabel.SetPalette(Font.Palette.Highlight);
            }
            else
            {
                ok = false;
            }

            subtitleLabel = panel.Controls().AddTextBox(StringTable.SubtitleLabelId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 160f, 300f, 95f, 35f);
            if(!(subtitleLabel is null))
            {
                subtitleLabel.SetWordWrap(true);
                subtitleLabel.SetFont(StringTable.GetString334());
                subtitleLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                subtitleLabel.SetScale(0.9f, 0.9f);
                subtitleLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            dateLabel = panel.Controls().AddTextBox(StringTable.DateLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.DateLabelText(), 265f, 300f, 80f, 35f);
            if(!(dateLabel is null))
            {
                dateLabel.SetBold(true);
                dateLabel.SetWordWrap(true);
                dateLabel.SetFont(StringTable.GetString334());
                dateLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                dateLabel.SetScale(0.9f, 0.9f);
                dateLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            mapView = panel.Controls().AddImage(StringTable.MapViewId(), StringTable.AccentStyle(), 365f, 45f, 260f, 135f);
            if(!(mapView is null))
            {
                ((TextBox)mapView).SetFont(StringTable.GetString334());
                mapView.SetBackColor(0f, 0f, 0f, 0.74f);
                mapView.SetScale(0.8f, 0.8f);
                ((TextBox)mapView).SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            badgeLabel = panel.Controls().AddTextBox(StringTable.BadgeLabelId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.BadgeLabelText(), 555f, 10f, 75f, 25f);
            if(!(badgeLabel is null))
            {
                badgeLabel.SetFont(StringTable.GetString334());
                badgeLabel.SetBackColor(0f, 0f, 0f, 0.74f);
                badgeLabel.SetScale(0.9f, 0.9f);
                badgeLabel.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Divider at y 350 to 380, 10 units below the bottom of both columns at 340.
            dividerBar = panel.Controls().AddTextBox(StringTable.DividerBarId(), TextBox.Slot.Slot2, StringTable.DividerStyle(), StringTable.GetString341(), 10f, 350f, 620f, 30f);
            if(!(dividerBar is null))
            {
                dividerBar.SetFont(StringTable.GetString334());
                dividerBar.SetBackColor(1f, 1f, 1f, 0.82f);
                dividerBar.SetScale(0.8f, 0.8f);
                dividerBar.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            searchBox = panel.Controls().AddTextBox(StringTable.SearchBoxId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SearchBoxText(), 225f, 390f, 190f, 41f);
            if(!(searchBox is null))
            {
                searchBox.SetFont(StringTable.GetString334());
                searchBox.SetBackColor(0f, 0f, 0f, 0.8f);
                searchBox.SetScale(1f, 1f);
                searchBox.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            // Bottom row at y 390 to 431, 41 high: back 10 to 90, icon 100 to 140, search 225 to
            // 415, menu 500 to 630. The panel is 440 high.
            backButton = panel.Controls().AddTextBox(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString276(), 10f, 390f, 80f, 41f);
            if(!(backButton is null))
            {
                backButton.SetFont(StringTable.GetString334());
                backButton.SetBackColor(0f, 0f, 0f, 0.8f);
                backButton.SetScale(1f, 1f);
                backButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            menuButton = panel.Controls().AddTextBox(StringTable.MenuButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.MenuButtonId(), 500f, 390f, 130f, 41f);
            if(!(menuButton is null))
            {
                menuButton.SetFont(StringTable.GetString334());
                menuButton.SetBackColor(0f, 0f, 0f, 0.8f);
                menuButton.SetScale(1f, 1f);
                menuButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            iconButton = panel.Controls().AddTextBox(StringTable.IconButtonId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.GetString17(), 100f, 390f, 40f, 41f);
            if(!(iconButton is null))
            {
                iconButton.SetOverlay(HudRenderer.StdOverlay.Face);
                iconButton.SetFont(StringTable.GetString334());
                iconButton.SetBackColor(0f, 0f, 0f, 0.8f);
                iconButton.SetScale(1f, 1f);
                iconButton.SetPalette(Font.Palette.Default);
            }
            else
            {
                ok = false;
            }

            footerBar = panel.Controls().AddShape(StringTable.FooterBarId(), StringTable.DefaultStyle(), StringTable.FooterBarText(), 360f, 190f, 270f, 150f);
            if(!(footerBar is null))
            {
                footerBar.SetFont(StringTable.GetString334());
                footerBar.SetBackColor(0f, 0f, 0f, 0.74f);
                footerBar.SetScale(0.8f, 0.8f);
                ((TextBox)footerBar).SetPalette(Font.Palette.Muted);
                footerBar.SetTextColor(1f, 1f, 1f, 0.75f);
            }
            else
            {
                ok = false;
            }

            if(ok == false)
            {
                Logger.Error(StringTable.ControlFailedError());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Nulls currentView, layoutRoot and all fourteen control fields, but leaves layoutInfo
        /// alone, so settings read by Attach survive a later call. Both constructors call it before
        /// attaching a host.
        /// </summary>
        public override void ClearControls()
        {
            currentView = null;
            layoutRoot = null;
            headerPanel = null;
            footerPanel = null;
            listView = null;
            titleLabel = null;
            subtitleLabel = null;
            dateLabel = null;
            mapView = null;
            badgeLabel = null;
            dividerBar = null;
            searchBox = null;
            backButton = null;
            menuButton = null;
            iconButton = null;
            footerBar = null;
        }
    }
}
