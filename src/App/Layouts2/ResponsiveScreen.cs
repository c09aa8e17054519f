/*
 * Builds a form-style screen with a separate control layout for desktop, phone portrait, phone
 * landscape, tablet portrait and tablet landscape. BuildPage, or its bool wrapper TryBuildPage,
 * looks up a main frame through a PageFactory and picks a panel builder from the requested
 * DeviceProfile.Layout value. That builder creates a window panel on the frame and then fills it
 * with 35 TextBox controls, whose references are kept in public fields. ApplyLayout runs the
 * controls-only builders on an existing panel, with no new panel and no frame changes. Every
 * builder first nulls the shared fields, so after a build they point only at controls from the
 * layout built last. Layout is read from the host's theme through AttachHost, and it decides
 * whether a newly built panel takes focus.
 */
using App.Display;
using App.Packing;
using CardGame;
using Layouts;
using StringResources;

namespace App.Layouts2 {
    public class ResponsiveScreen : PageBase {
        /// <summary>
        /// Style object copied from BoundEngine.MenuStyle. It is null until a host or engine
        /// supplies one. The only part of it read here is DevModeLayout.focusExclusive, which the
        /// five panel builders check before focusing the new panel. ClearControls does not reset
        /// it, so it survives between builds.
        /// </summary>
        public DeviceProfile Layout;
        /// <summary>
        /// Frame returned by the last BuildPage that found one. BuildPage resets it to null before
        /// doing anything else, and ClearControls nulls it too. It therefore stays null after a
        /// null request, a missing factory or a failed frame lookup, never pointing at an older
        /// page.
        /// </summary>
        public Page CurrentPage;
        /// <summary>
        /// Window panel made by the most recent panel builder (BuildDesktopPanel and its four
        /// siblings). Each builder nulls it before calling createClient, so a failed creation
        /// leaves it null instead of holding the previous layout's panel. ApplyLayout never changes
        /// it, even though it builds controls.
        /// </summary>
        public Panel ActivePanel;
        /// <summary>
        /// Header control, created first in every controls builder. On desktop it is a large 480 by
        /// 345 block drawn white at alpha 0.7 and magnified 1.1 by 1.2. The other layouts make it a
        /// small block and also call activate() on it; phone landscape also switches it to black
        /// and shrinks it.
        /// </summary>
        public TextBox MainFrame;
        /// <summary>
        /// Takes StringTable.FooterText() as both its id and its text, where most controls here get
        /// a separate id. It is the only control given its own text colour through setTextClr. That
        /// colour is white in every layout, with an alpha that differs per layout (about 0.50,
        /// 0.556, 0.431, 0.75 and 0.5).
        /// </summary>
        public TextBox FooterLabel;
        /// <summary>
        /// Title row: a right- or left-justified caption in Slot2 with LabelStyle, followed by a
        /// centred Slot9 field with GetString17 text and then a Slot1 icon showing IconGlyph.
        /// </summary>
        public TextBox TitleCaption;
        public TextBox SubtitleCaption;
        public TextBox StatusIcon;
        /// <summary>
        /// Detail row: built like the title row, except the middle control uses Slot7 with
        /// SelectorText, the same pairing as ValueCaption6.
        /// </summary>
        public TextBox DetailCaption;
        public TextBox DetailSubtitle;
        public TextBox DetailIcon;
        /// <summary>
        /// Block created before the item rows and sized to enclose them. On desktop, for example,
        /// it spans 110 to 362 in the second coordinate, which covers the rows from 120 to 330 plus
        /// their height of 25.
        /// </summary>
        public TextBox ContentPanel;
        /// <summary>
        /// Eight row labels, each LabelStyle in Slot2. Label n, ValueCaption n and ValueIcon n form
        /// row n. The three sit side by side on desktop and tablets; on phones the label sits on
        /// its own line above the caption and icon.
        /// </summary>
        public TextBox ItemLabel1;
        public TextBox ItemLabel2;
        public TextBox ItemLabel3;
        public TextBox ItemLabel4;
        public TextBox ItemLabel5;
        public TextBox ItemLabel6;
        public TextBox ItemLabel7;
        public TextBox ItemLabel8;
        /// <summary>
        /// Value column, one caption and one icon per row. Captions are Slot9 with GetString17
        /// text, with two exceptions: row 6 is Slot7 with SelectorText, and row 7 stays Slot9 but
        /// shows SelectorText. Every icon is Slot1 with IconGlyph.
        /// </summary>
        public TextBox ValueCaption1;
        public TextBox ValueIcon1;
        public TextBox ValueCaption2;
        public TextBox ValueIcon2;
        public TextBox ValueCaption3;
        public TextBox ValueIcon3;
        public TextBox ValueCaption4;
        public TextBox ValueIcon4;
        public TextBox ValueCaption5;
        public TextBox ValueIcon5;
        public TextBox ValueCaption6;
        public TextBox ValueIcon6;
        public TextBox ValueCaption7;
        public TextBox ValueIcon7;
        public TextBox ValueCaption8;
        public TextBox ValueIcon8;
        /// <summary>
        /// Created with StringTable.PrimaryAction() as both id and text, the same value each panel
        /// builder passes as PrimaryAction in its options. Outside desktop it is auto-sized with
        /// setAutoXYWH(true) and activated.
        /// </summary>
        public TextBox WideLabel;
        /// <summary>
        /// Same pattern with StringTable.SecondaryAction(), matching the options' SecondaryAction.
        /// It is activated in every layout except desktop and is never auto-sized.
        /// </summary>
        public TextBox WideCaption;
        /// <summary>
        /// Nulls Layout and every control reference, then binds to the host if one is given.
        /// Clearing first means a null host and a null BoundEngine leave Layout null. In that state
        /// the panel builders never take focus.
        /// </summary>
        public ResponsiveScreen(PageRequest request, HostContext host) : base(request, host) {
            Layout = null;
            ClearControls();
            if (host != null) {
                AttachHost(host);
            }
            // When host is null, AttachHost is skipped, so Layout comes from whatever BoundEngine
            // holds at this point, if anything. With a host, this repeats the assignment
            // AttachHost already made.
            if (BoundEngine != null) {
                Layout = BoundEngine.MenuStyle;
            }
        }
        /// <summary>
        /// Same sequence as the constructor that takes a request, except only the host is passed to
        /// the base class.
        /// </summary>
        public ResponsiveScreen(HostContext host) : base(host) {
            Layout = null;
            ClearControls();
            if (host != null) {
                AttachHost(host);
            }
            if (BoundEngine != null) {
                Layout = BoundEngine.MenuStyle;
            }
        }
        /// <summary>
        /// Lets the base class attach first, then caches the host's theme as BoundEngine and that
        /// theme's MenuStyle as Layout. Panel builds that run later read Layout to decide focus. So
        /// this must run before BuildPage if the focusExclusive setting is to take effect.
        /// </summary>
        public void AttachHost(HostContext host) {
            // Execution continues past this only as far as Logger.Assert allows. With a null
            // theme, the MenuStyle read at the end of the method dereferences null.
            Logger.Assert(host != null && host.getTheme() != null, StringTable.GetString17());
            base.AttachHost(host);
            BoundEngine = host.getTheme();
            Layout = BoundEngine.MenuStyle;
        }
        /// <summary>
        /// Attaches and then asks the host to instantiate this screen with args. The result is
        /// exactly what host.Instantiate returns. AttachHost's changes to BoundEngine and Layout
        /// stay in place even when it returns false.
        /// </summary>
        public bool TryAttachHost(HostContext host, ActionArgs args) {
            Logger.Assert(host != null, StringTable.GetString17());
            AttachHost(host);
            return host.Instantiate(args, this);
        }
        /// <summary>
        /// The data-change, update and raw-input callbacks are empty, so this screen does nothing
        /// in response to them. Its behaviour comes entirely from the build methods.
        /// </summary>
        public override void OnDataChanged(object data) {
        }
        public override void OnUpdate() {
        }
        public override void OnEvent(InputEvent inputEvent) {
        }
        /// <summary>
        /// Returns false for every widget and every edit record, whichever control raised them.
        /// </summary>
        public override bool OnControlEvent(TextBox widget, TextBox.EditRecord record) {
            return false;
        }
        /// <summary>
        /// Bool wrapper around BuildPage that passes the request's own factory. True means a frame
        /// was found and stored in CurrentPage. It is also true when the panel or some of its
        /// controls failed, because BuildPage returns the frame in those cases too.
        /// </summary>
        public override bool TryBuildPage(PageRequest request) {
            // Checked here as well as in BuildPage because request.getLayout() is called below,
            // before BuildPage runs.
            if (request == null) {
                Logger.Error(StringTable.GetString313());
                return false;
            }
            // If getLayout() returns null, BuildPage falls back to calling getLayout() again, gets
            // null again and logs NoFactoryMessage. A missing factory is therefore reported inside
            // BuildPage, not here.
            if (BuildPage(request, request.getLayout()) == null) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resolves the main frame from a factory, sets it to request.size() and builds the
        /// matching panel and controls on it. Returns the frame. Returns null on a null request,
        /// when no factory can be found, or when the frame lookup fails.
        /// </summary>
        public Page BuildPage(PageRequest request, PageFactory factory) {
            // Cleared first so every early return leaves CurrentPage null rather than the
            // previously built page.
            CurrentPage = null;
            if (request == null) {
                Logger.Error(StringTable.GetString313());
                return null;
            }
            PageFactory final;
            // A non-null factory argument always wins. Only when it is null is the request's own
            // factory used, and only that fallback is null-checked.
            if (factory != null) {
                final = factory;
            } else {
                final = request.getLayout();
                if (final == null) {
                    Logger.Error(StringTable.NoFactoryMessage());
                    return null;
                }
            }
            // The frame is found by the MainFrameKey name. Every later step in this method and in
            // the chosen builder works on this single component.
            Page frame = final.findComponent(StringTable.MainFrameKey());
            if (frame != null) {
                bool configured = false;
                // The frame gets the requested layout before any builder runs. Each panel builder
                // then calls setLayout again with its own fixed value. For BuildDesktopPanel that
                // value is Layout.Desktop, whatever size was requested.
                frame.setLayout(request.size());
                // The enum's default (zero) value goes to the desktop builder. The checks are
                // separate ifs, not else-ifs, so every matching check runs its builder. The flag
                // only records whether at least one did.
                if (request.size() == default(DeviceProfile.Layout)) {
                    BuildDesktopPanel(frame);
                    configured = true;
                }
                // Example: a PhonePortrait request sets the frame to PhonePortrait, builds a 640
                // by 430 panel with Y 50, and fills it through BuildPhonePortraitControls. None of
                // the later value checks match, and configured is already true, so the final
                // fallback does not run.
                if (request.size() == DeviceProfile.Layout.PhonePortrait) {
                    BuildPhonePortraitPanel(frame);
                    configured = true;
                }
                if (request.size() == DeviceProfile.Layout.PhoneLandscape) {
                    BuildPhoneLandscapePanel(frame);
                    configured = true;
                }
                if (request.size() == DeviceProfile.Layout.TabletPortrait) {
                    BuildTabletPortraitPanel(frame);
                    configured = true;
                }
                if (request.size() == DeviceProfile.Layout.TabletLandscape) {
                    BuildTabletLandscapePanel(frame);
                    configured = true;
                }
                if (!configured && request.size() == DeviceProfile.Layout.TabletPortrait) {
                    BuildPhonePortraitPanel(frame);
                    configured = true;
                }
                if (!configured && request.size() == DeviceProfile.Layout.TabletLandscape) {
                    BuildPhoneLandscapePanel(frame);
                    configured = true;
                }
                // Any size not listed above gets the desktop panel. The frame, which was set to
                // the requested size before the checks, is then switched to Layout.Desktop inside
                // BuildDesktopPanel.
                if (!configured) {
                    BuildDesktopPanel(frame);
                    configured = true;
                }
            } else {
                // With no frame, nothing is built and CurrentPage stays null from the reset at the
                // start.
                Logger.Error(StringTable.NoFrameMessage());
                return null;
            }
            // The panel builder's return value is ignored. A null panel, meaning createClient
            // failed, still leaves the frame in CurrentPage and as the return value. Callers that
            // need the panel must check ActivePanel.
            CurrentPage = frame;
            return frame;
        }
        /// <summary>
        /// Rebuilds only the 35 controls on an existing root for the given screen value. It creates
        /// no panel, calls setLayout on no frame, sets no focus or watcher, and leaves ActivePanel
        /// and CurrentPage unchanged.
        /// </summary>
        public bool ApplyLayout(DeviceProfile.Layout screen, Panel root) {
            if (root == null) {
                // Logs through NullArgument with a null argument and reports failure. No builder
                // runs, so the control fields keep whatever they held before.
                Logger.NullArgument(null);
                return false;
            }
            bool configured = false;
            // Same dispatch as BuildPage: the zero value and any unlisted value go to the desktop
            // controls, and each listed value goes to its own controls builder.
            if (screen == default(DeviceProfile.Layout)) {
                BuildDesktopControls(root);
                configured = true;
            }
            if (screen == DeviceProfile.Layout.PhonePortrait) {
                BuildPhonePortraitControls(root);
                configured = true;
            }
            if (screen == DeviceProfile.Layout.PhoneLandscape) {
                BuildPhoneLandscapeControls(root);
                configured = true;
            }
            if (screen == DeviceProfile.Layout.TabletPortrait) {
                BuildTabletPortraitControls(root);
                configured = true;
            }
            if (screen == DeviceProfile.Layout.TabletLandscape) {
                BuildTabletLandscapeControls(root);
                configured = true;
            }
            if (!configured && screen == DeviceProfile.Layout.TabletPortrait) {
                BuildPhonePortraitControls(root);
                configured = true;
            }
            if (!configured && screen == DeviceProfile.Layout.TabletLandscape) {
                BuildPhoneLandscapeControls(root);
                configured = true;
            }
            if (!configured) {
                BuildDesktopControls(root);
                configured = true;
            }
            // With a non-null root this is always true, because the final branch sets the flag
            // whenever nothing earlier did. The controls builder's own bool, which reports a
            // missing control, is discarded, so a partial build still returns true here.
            return configured;
        }
        /// <summary>
        /// Creates the desktop window panel on frame and fills it with the desktop controls.
        /// Returns the panel, or null when createClient fails. The frame is switched to Desktop
        /// here, whatever layout the caller gave it.
        /// </summary>
        public Panel BuildDesktopPanel(Page frame) {
            // Nulled before creation so a failure leaves no reference to a panel built for an
            // earlier layout.
            ActivePanel = null;
            // Window options: X 0 and Y 30, 640 by 480, top-left aligned, visible, enabled and
            // focusable. Background, border and frame all use DefaultStyle. The option's
            // PrimaryAction and SecondaryAction are the same strings used as the ids of WideLabel
            // and WideCaption. Across the five builders only Y and Height change: 30/480 here,
            // then 50/430, 55/425, 35/445 and 40/440.
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Window, X = 0f, Y = 30f, Width = 640f, Height = 480f, Alignment = Panel.PanelAlignment.TopLeft, Visible = true, Enabled = true, Focusable = true, Background = StringTable.DefaultStyle(), Border = StringTable.DefaultStyle(), Frame = StringTable.DefaultStyle(), LabelStyle = StringTable.LabelStyle(), FontName = StringTable.GetString334(), Skin = StringTable.PanelSkin(), SecondaryAction = StringTable.SecondaryAction(), PrimaryAction = StringTable.PrimaryAction(), Icon = null, Parent = null, Tag = null };
            frame.setLayout(DeviceProfile.Layout.Desktop);
            // options is passed with in, that is by read-only reference, so createClient cannot
            // reassign the caller's variable.
            ActivePanel = frame.createClient(StringTable.PanelKey(), in options);
            if (ActivePanel == null) {
                Logger.Error(StringTable.PanelCreateFailed());
                return null;
            }
            // Shared panel styling: black at alpha 0.8, scale 1 by 1, centred, then setXY. setXY
            // is (0, 0) here and on both tablets, (0, 400) on phone portrait and (0, 535) on phone
            // landscape.
            ActivePanel.setClr(0f, 0f, 0f, 0.8f);
            ActivePanel.setScale(1f, 1f);
            ActivePanel.setJustify(Font.Palette.Center);
            ActivePanel.setXY(0f, 0f);
            // A partial control build is only logged. The panel is still focused (when Layout
            // allows it), watched and returned, and the control fields hold a mix of controls and
            // nulls.
            if (!BuildDesktopControls(ActivePanel)) {
                Logger.Error(StringTable.ControlsNotBuilt());
            }
            // Focus is taken only when the engine style asks for exclusive focus, and not while
            // Layout is null.
            if (Layout != null && Layout.DevModeLayout.focusExclusive) {
                ActivePanel.setFocused(true, false);
            }
            // The watcher is registered last, once the controls exist. A panel whose creation
            // failed returned earlier and never gets one.
            ActivePanel.setWatcher(this);
            return ActivePanel;
        }
        /// <summary>
        /// Creates the 35 desktop controls through panel.getMenus().createSB and stores each one in
        /// its field. Returns false when panel is null or when any createSB returned null. In the
        /// second case all the other controls are still created.
        /// </summary>
        public bool BuildDesktopControls(Panel panel) {
            // Every field is nulled before anything is created, so a control that fails to build
            // reads as null, not as a control left from a previous layout or panel. The same 35
            // assignments open each of the five controls builders.
            MainFrame = null;
            FooterLabel = null;
            TitleCaption = null;
            SubtitleCaption = null;
            StatusIcon = null;
            DetailCaption = null;
            DetailSubtitle = null;
            DetailIcon = null;
            ContentPanel = null;
            ItemLabel1 = null;
            ItemLabel2 = null;
            ItemLabel3 = null;
            ItemLabel4 = null;
            ItemLabel5 = null;
            ItemLabel6 = null;
            ItemLabel7 = null;
            ItemLabel8 = null;
            ValueCaption1 = null;
            ValueIcon1 = null;
            ValueCaption2 = null;
            ValueIcon2 = null;
            ValueCaption3 = null;
            ValueIcon3 = null;
            ValueCaption4 = null;
            ValueIcon4 = null;
            ValueCaption5 = null;
            ValueIcon5 = null;
            ValueCaption6 = null;
            ValueIcon6 = null;
            ValueCaption7 = null;
            ValueIcon7 = null;
            ValueCaption8 = null;
            ValueIcon8 = null;
            WideLabel = null;
            WideCaption = null;
            // Returning here leaves every control field null.
            if (panel == null) {
                Logger.Error(StringTable.NoPanelMessage());
                return false;
            }
            // Starts true and is only ever cleared. A failed createSB clears it without skipping
            // the creations that follow.
            bool built = true;
            // Each createSB takes an id, a slot, a style, a text and four trailing numbers.
            // Controls in one row share the second number, and the others line them up in columns.
            // The desktop header is the 480 by 345 block at (80, 30) in DesktopFrameStyle,
            // coloured white at alpha 0.7 rather than the black 0.8 most controls use.
            MainFrame = panel.getMenus().createSB(StringTable.MainFrameId(), TextBox.Slot.Slot2, StringTable.DesktopFrameStyle(), StringTable.GetString17(), 80f, 30f, 480f, 345f);
            if (MainFrame != null) {
                // Every control in every layout gets StringTable.GetString334() through setExtra.
                // This is the same value the panel options pass as FontName.
                MainFrame.setExtra(StringTable.GetString334());
                MainFrame.setClr(1f, 1f, 1f, 0.7f);
                MainFrame.setMagnify(1.1f, 1.2f);
                MainFrame.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Desktop footer at (500, 410), 60 by 20. This is the only layout where it also gets
            // setAutoXYWH(true). Its background is opaque white and its text is white at alpha
            // about 0.50.
            FooterLabel = panel.getMenus().createSB(StringTable.FooterText(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.FooterText(), 500f, 410f, 60f, 20f);
            if (FooterLabel != null) {
                FooterLabel.setAutoXYWH(true);
                FooterLabel.setFixtures(true);
                FooterLabel.setExtra(StringTable.GetString334());
                FooterLabel.setClr(1f, 1f, 1f, 1f);
                FooterLabel.setMagnify(1f, 1f);
                FooterLabel.setJustify(Font.Palette.Center);
                FooterLabel.setTextClr(1f, 1f, 1f, 0.5022217f);
            } else {
                built = false;
            }
            // Title row at 40: caption from 110 to 238.08 (right-justified), value from 245 to 515
            // (centred), icon from 525 to 550. The gaps of 6.92 and 10 keep the three from
            // overlapping.
            TitleCaption = panel.getMenus().createSB(StringTable.TitleCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.TitleCaptionText(), 110f, 40f, 128.08f, 25f);
            if (TitleCaption != null) {
                TitleCaption.setExtra(StringTable.GetString334());
                TitleCaption.setClr(0f, 0f, 0f, 0.8f);
                TitleCaption.setMagnify(1f, 1f);
                TitleCaption.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            // Slot9 with GetString17 text, the same slot and text as the value captions of rows 1
            // to 5 and 8.
            SubtitleCaption = panel.getMenus().createSB(StringTable.SubtitleCaptionId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 245f, 40f, 270f, 25f);
            if (SubtitleCaption != null) {
                SubtitleCaption.setExtra(StringTable.GetString334());
                SubtitleCaption.setClr(0f, 0f, 0f, 0.8f);
                SubtitleCaption.setMagnify(1f, 1f);
                SubtitleCaption.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // The title and detail icons, like the eight value icons, are 25 by 25 Slot1 controls
            // showing IconGlyph.
            StatusIcon = panel.getMenus().createSB(StringTable.StatusIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 40f, 25f, 25f);
            if (StatusIcon != null) {
                StatusIcon.setExtra(StringTable.GetString334());
                StatusIcon.setClr(0f, 0f, 0f, 0.8f);
                StatusIcon.setMagnify(1f, 1f);
                StatusIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Detail row: the title row's columns repeated 40 lower, at 80.
            DetailCaption = panel.getMenus().createSB(StringTable.DetailCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.DetailCaptionText(), 110f, 80f, 128.08f, 25f);
            if (DetailCaption != null) {
                DetailCaption.setExtra(StringTable.GetString334());
                DetailCaption.setClr(0f, 0f, 0f, 0.8f);
                DetailCaption.setMagnify(1f, 1f);
                DetailCaption.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            // Slot7 with SelectorText, the same pairing that ValueCaption6 uses.
            DetailSubtitle = panel.getMenus().createSB(StringTable.DetailSubtitleId(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 245f, 80f, 270f, 25f);
            if (DetailSubtitle != null) {
                DetailSubtitle.setExtra(StringTable.GetString334());
                DetailSubtitle.setClr(0f, 0f, 0f, 0.8f);
                DetailSubtitle.setMagnify(1f, 1f);
                DetailSubtitle.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            DetailIcon = panel.getMenus().createSB(StringTable.DetailIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 80f, 25f, 25f);
            if (DetailIcon != null) {
                DetailIcon.setExtra(StringTable.GetString334());
                DetailIcon.setClr(0f, 0f, 0f, 0.8f);
                DetailIcon.setMagnify(1f, 1f);
                DetailIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Left-justified content block from 90 to 550 across and 110 to 362 down. It encloses
            // every label (starting at 95), every value icon (ending at 540) and all rows down to
            // 330 + 25 = 355.
            ContentPanel = panel.getMenus().createSB(StringTable.ContentPanelId(), TextBox.Slot.Slot2, StringTable.DefaultStyle(), StringTable.GetString17(), 90f, 110f, 460f, 252f);
            if (ContentPanel != null) {
                ContentPanel.setExtra(StringTable.GetString334());
                ContentPanel.setClr(0f, 0f, 0f, 0.8f);
                ContentPanel.setMagnify(1f, 1f);
                ContentPanel.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            // Labels form a column at 95, 190 wide, right-justified so their text meets the value
            // column starting at 290. Row n is at 120 + 30 × (n − 1), so row 4 is at 210 and row 8
            // at 330.
            ItemLabel1 = panel.getMenus().createSB(StringTable.ItemLabel1Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel1Text(), 95f, 120f, 190f, 25f);
            if (ItemLabel1 != null) {
                ItemLabel1.setExtra(StringTable.GetString334());
                ItemLabel1.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel1.setMagnify(1f, 1f);
                ItemLabel1.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel2 = panel.getMenus().createSB(StringTable.ItemLabel2Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel2Text(), 95f, 150f, 190f, 25f);
            if (ItemLabel2 != null) {
                ItemLabel2.setExtra(StringTable.GetString334());
                ItemLabel2.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel2.setMagnify(1f, 1f);
                ItemLabel2.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel3 = panel.getMenus().createSB(StringTable.ItemLabel3Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel3Text(), 95f, 180f, 190f, 25f);
            if (ItemLabel3 != null) {
                ItemLabel3.setExtra(StringTable.GetString334());
                ItemLabel3.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel3.setMagnify(1f, 1f);
                ItemLabel3.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel4 = panel.getMenus().createSB(StringTable.ItemLabel4Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel4Text(), 95f, 210f, 190f, 25f);
            if (ItemLabel4 != null) {
                ItemLabel4.setExtra(StringTable.GetString334());
                ItemLabel4.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel4.setMagnify(1f, 1f);
                ItemLabel4.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel5 = panel.getMenus().createSB(StringTable.ItemLabel5Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel5Text(), 95f, 240f, 190f, 25f);
            if (ItemLabel5 != null) {
                ItemLabel5.setExtra(StringTable.GetString334());
                ItemLabel5.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel5.setMagnify(1f, 1f);
                ItemLabel5.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel6 = panel.getMenus().createSB(StringTable.ItemLabel6Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel6Text(), 95f, 270f, 190f, 25f);
            if (ItemLabel6 != null) {
                ItemLabel6.setExtra(StringTable.GetString334());
                ItemLabel6.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel6.setMagnify(1f, 1f);
                ItemLabel6.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel7 = panel.getMenus().createSB(StringTable.ItemLabel7Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel7Text(), 95f, 300f, 190f, 25f);
            if (ItemLabel7 != null) {
                ItemLabel7.setExtra(StringTable.GetString334());
                ItemLabel7.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel7.setMagnify(1f, 1f);
                ItemLabel7.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel8 = panel.getMenus().createSB(StringTable.ItemLabel8Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel8Text(), 95f, 330f, 190f, 25f);
            if (ItemLabel8 != null) {
                ItemLabel8.setExtra(StringTable.GetString334());
                ItemLabel8.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel8.setMagnify(1f, 1f);
                ItemLabel8.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            // Value captions run from 290 to 505 on the same rows as the labels, centred. Each
            // row's icon follows from 515 to 540.
            ValueCaption1 = panel.getMenus().createSB(StringTable.ValueCaption1Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 290f, 120f, 215f, 25f);
            if (ValueCaption1 != null) {
                ValueCaption1.setExtra(StringTable.GetString334());
                ValueCaption1.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption1.setMagnify(1f, 1f);
                ValueCaption1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon1 = panel.getMenus().createSB(StringTable.ValueIcon1Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 515f, 120f, 25f, 25f);
            if (ValueIcon1 != null) {
                ValueIcon1.setExtra(StringTable.GetString334());
                ValueIcon1.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon1.setMagnify(1f, 1f);
                ValueIcon1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption2 = panel.getMenus().createSB(StringTable.ValueCaption2Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 290f, 150f, 215f, 25f);
            if (ValueCaption2 != null) {
                ValueCaption2.setExtra(StringTable.GetString334());
                ValueCaption2.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption2.setMagnify(1f, 1f);
                ValueCaption2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon2 = panel.getMenus().createSB(StringTable.ValueIcon2Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 515f, 150f, 25f, 25f);
            if (ValueIcon2 != null) {
                ValueIcon2.setExtra(StringTable.GetString334());
                ValueIcon2.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon2.setMagnify(1f, 1f);
                ValueIcon2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption3 = panel.getMenus().createSB(StringTable.ValueCaption3Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 290f, 180f, 215f, 25f);
            if (ValueCaption3 != null) {
                ValueCaption3.setExtra(StringTable.GetString334());
                ValueCaption3.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption3.setMagnify(1f, 1f);
                ValueCaption3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon3 = panel.getMenus().createSB(StringTable.ValueIcon3Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 515f, 180f, 25f, 25f);
            if (ValueIcon3 != null) {
                ValueIcon3.setExtra(StringTable.GetString334());
                ValueIcon3.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon3.setMagnify(1f, 1f);
                ValueIcon3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption4 = panel.getMenus().createSB(StringTable.ValueCaption4Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 290f, 210f, 215f, 25f);
            if (ValueCaption4 != null) {
                ValueCaption4.setExtra(StringTable.GetString334());
                ValueCaption4.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption4.setMagnify(1f, 1f);
                ValueCaption4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon4 = panel.getMenus().createSB(StringTable.ValueIcon4Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 515f, 210f, 25f, 25f);
            if (ValueIcon4 != null) {
                ValueIcon4.setExtra(StringTable.GetString334());
                ValueIcon4.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon4.setMagnify(1f, 1f);
                ValueIcon4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption5 = panel.getMenus().createSB(StringTable.ValueCaption5Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 290f, 240f, 215f, 25f);
            if (ValueCaption5 != null) {
                ValueCaption5.setExtra(StringTable.GetString334());
                ValueCaption5.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption5.setMagnify(1f, 1f);
                ValueCaption5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon5 = panel.getMenus().createSB(StringTable.ValueIcon5Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 515f, 240f, 25f, 25f);
            if (ValueIcon5 != null) {
                ValueIcon5.setExtra(StringTable.GetString334());
                ValueIcon5.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon5.setMagnify(1f, 1f);
                ValueIcon5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Row 6's caption is created in Slot7 with SelectorText, instead of the Slot9 and
            // GetString17 used by the neighbouring rows.
            ValueCaption6 = panel.getMenus().createSB(StringTable.ValueCaption6Id(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 290f, 270f, 215f, 25f);
            if (ValueCaption6 != null) {
                ValueCaption6.setExtra(StringTable.GetString334());
                ValueCaption6.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption6.setMagnify(1f, 1f);
                ValueCaption6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon6 = panel.getMenus().createSB(StringTable.ValueIcon6Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 515f, 270f, 25f, 25f);
            if (ValueIcon6 != null) {
                ValueIcon6.setExtra(StringTable.GetString334());
                ValueIcon6.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon6.setMagnify(1f, 1f);
                ValueIcon6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Row 7 keeps Slot9 but shows SelectorText instead of GetString17.
            ValueCaption7 = panel.getMenus().createSB(StringTable.ValueCaption7Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.SelectorText(), 290f, 300f, 215f, 25f);
            if (ValueCaption7 != null) {
                ValueCaption7.setExtra(StringTable.GetString334());
                ValueCaption7.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption7.setMagnify(1f, 1f);
                ValueCaption7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon7 = panel.getMenus().createSB(StringTable.ValueIcon7Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 515f, 300f, 25f, 25f);
            if (ValueIcon7 != null) {
                ValueIcon7.setExtra(StringTable.GetString334());
                ValueIcon7.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon7.setMagnify(1f, 1f);
                ValueIcon7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Row 8 goes back to the Slot9 and GetString17 pairing. Its row, 330 to 355, is the
            // lowest inside the content block.
            ValueCaption8 = panel.getMenus().createSB(StringTable.ValueCaption8Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 290f, 330f, 215f, 25f);
            if (ValueCaption8 != null) {
                ValueCaption8.setExtra(StringTable.GetString334());
                ValueCaption8.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption8.setMagnify(1f, 1f);
                ValueCaption8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon8 = panel.getMenus().createSB(StringTable.ValueIcon8Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 515f, 330f, 25f, 25f);
            if (ValueIcon8 != null) {
                ValueIcon8.setExtra(StringTable.GetString334());
                ValueIcon8.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon8.setMagnify(1f, 1f);
                ValueIcon8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Both action controls sit below the rows at 395, each 100 by 35. Primary spans 190 to
            // 290 and secondary 350 to 450. The 60-wide gap between them is centred on 320, half
            // the 640 panel width.
            WideLabel = panel.getMenus().createSB(StringTable.PrimaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.PrimaryAction(), 190f, 395f, 100f, 35f);
            if (WideLabel != null) {
                WideLabel.setExtra(StringTable.GetString334());
                WideLabel.setClr(0f, 0f, 0f, 0.8f);
                WideLabel.setMagnify(1f, 1f);
                WideLabel.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // On desktop the secondary action is neither activated nor auto-sized, unlike in the
            // other four layouts.
            WideCaption = panel.getMenus().createSB(StringTable.SecondaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SecondaryAction(), 350f, 395f, 100f, 35f);
            if (WideCaption != null) {
                WideCaption.setExtra(StringTable.GetString334());
                WideCaption.setClr(0f, 0f, 0f, 0.8f);
                WideCaption.setMagnify(1f, 1f);
                WideCaption.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // The failure is logged once for the whole set, so the message does not identify the
            // missing control. Check the fields for null to find it.
            if (!built) {
                Logger.Error(StringTable.ControlsIncomplete());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Phone-portrait counterpart of BuildDesktopPanel. The options differ only in Y 50 and
        /// height 430, the frame is switched to PhonePortrait, and the panel is moved to (0, 400)
        /// after creation. The null, failure, focus and watcher rules are the same.
        /// </summary>
        public Panel BuildPhonePortraitPanel(Page frame) {
            ActivePanel = null;
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Window, X = 0f, Y = 50f, Width = 640f, Height = 430f, Alignment = Panel.PanelAlignment.TopLeft, Visible = true, Enabled = true, Focusable = true, Background = StringTable.DefaultStyle(), Border = StringTable.DefaultStyle(), Frame = StringTable.DefaultStyle(), LabelStyle = StringTable.LabelStyle(), FontName = StringTable.GetString334(), Skin = StringTable.PanelSkin(), SecondaryAction = StringTable.SecondaryAction(), PrimaryAction = StringTable.PrimaryAction(), Icon = null, Parent = null, Tag = null };
            frame.setLayout(DeviceProfile.Layout.PhonePortrait);
            ActivePanel = frame.createClient(StringTable.PanelKey(), in options);
            if (ActivePanel == null) {
                Logger.Error(StringTable.PanelCreateFailed());
                return null;
            }
            ActivePanel.setClr(0f, 0f, 0f, 0.8f);
            ActivePanel.setScale(1f, 1f);
            ActivePanel.setJustify(Font.Palette.Center);
            ActivePanel.setXY(0f, 400f);
            // A partial build is logged and the panel is still returned, as on desktop.
            if (!BuildPhonePortraitControls(ActivePanel)) {
                Logger.Error(StringTable.ControlsNotBuilt());
            }
            if (Layout != null && Layout.DevModeLayout.focusExclusive) {
                ActivePanel.setFocused(true, false);
            }
            ActivePanel.setWatcher(this);
            return ActivePanel;
        }
        /// <summary>
        /// Builds the phone-portrait controls in a stacked arrangement: each row's label sits on
        /// its own line, with the value caption and icon on the line below. The reset, null-panel
        /// and failure rules match the desktop builder. Differences from desktop: the header and
        /// both action controls are activated, and every value field and icon gets
        /// setFixtures(true).
        /// </summary>
        public bool BuildPhonePortraitControls(Panel panel) {
            MainFrame = null;
            FooterLabel = null;
            TitleCaption = null;
            SubtitleCaption = null;
            StatusIcon = null;
            DetailCaption = null;
            DetailSubtitle = null;
            DetailIcon = null;
            ContentPanel = null;
            ItemLabel1 = null;
            ItemLabel2 = null;
            ItemLabel3 = null;
            ItemLabel4 = null;
            ItemLabel5 = null;
            ItemLabel6 = null;
            ItemLabel7 = null;
            ItemLabel8 = null;
            ValueCaption1 = null;
            ValueIcon1 = null;
            ValueCaption2 = null;
            ValueIcon2 = null;
            ValueCaption3 = null;
            ValueIcon3 = null;
            ValueCaption4 = null;
            ValueIcon4 = null;
            ValueCaption5 = null;
            ValueIcon5 = null;
            ValueCaption6 = null;
            ValueIcon6 = null;
            ValueCaption7 = null;
            ValueIcon7 = null;
            ValueCaption8 = null;
            ValueIcon8 = null;
            WideLabel = null;
            WideCaption = null;
            if (panel == null) {
                Logger.Error(StringTable.NoPanelMessage());
                return false;
            }
            bool built = true;
            // Header is a 65 by 30 block at (130, 55) in FrameStyle. It keeps the desktop's white
            // 0.7 colour and 1.1 by 1.2 magnification, and it is activated.
            MainFrame = panel.getMenus().createSB(StringTable.MainFrameId(), TextBox.Slot.Slot2, StringTable.FrameStyle(), StringTable.GetString17(), 130f, 55f, 65f, 30f);
            if (MainFrame != null) {
                MainFrame.setExtra(StringTable.GetString334());
                MainFrame.setClr(1f, 1f, 1f, 0.7f);
                MainFrame.setMagnify(1.1f, 1.2f);
                MainFrame.setJustify(Font.Palette.Center);
                MainFrame.activate();
            } else {
                built = false;
            }
            // Footer at (235, 80), 150 by 45, with setFixtures but no setAutoXYWH. It has a black
            // 0.8 background and text at alpha about 0.556.
            FooterLabel = panel.getMenus().createSB(StringTable.FooterText(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.FooterText(), 235f, 80f, 150f, 45f);
            if (FooterLabel != null) {
                FooterLabel.setFixtures(true);
                FooterLabel.setExtra(StringTable.GetString334());
                FooterLabel.setClr(0f, 0f, 0f, 0.8f);
                FooterLabel.setMagnify(1f, 1f);
                FooterLabel.setJustify(Font.Palette.Center);
                FooterLabel.setTextClr(1f, 1f, 1f, 0.5555567f);
            } else {
                built = false;
            }
            // Title caption takes a full-width line from 20 to 515, 20 high, and is
            // left-justified. Its value follows on the next line at 35, and the icon sits at 540
            // to 605 beside the value.
            TitleCaption = panel.getMenus().createSB(StringTable.TitleCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.TitleCaptionText(), 20f, 15f, 495f, 20f);
            if (TitleCaption != null) {
                TitleCaption.setExtra(StringTable.GetString334());
                TitleCaption.setClr(0f, 0f, 0f, 0.8f);
                TitleCaption.setMagnify(1f, 1f);
                TitleCaption.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            // The value line is 505 wide and 45 high, centred, with setFixtures(true), unlike the
            // caption above it.
            SubtitleCaption = panel.getMenus().createSB(StringTable.SubtitleCaptionId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 20f, 35f, 505f, 45f);
            if (SubtitleCaption != null) {
                SubtitleCaption.setFixtures(true);
                SubtitleCaption.setExtra(StringTable.GetString334());
                SubtitleCaption.setClr(0f, 0f, 0f, 0.8f);
                SubtitleCaption.setMagnify(1f, 1f);
                SubtitleCaption.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            StatusIcon = panel.getMenus().createSB(StringTable.StatusIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 540f, 35f, 65f, 45f);
            if (StatusIcon != null) {
                StatusIcon.setFixtures(true);
                StatusIcon.setExtra(StringTable.GetString334());
                StatusIcon.setClr(0f, 0f, 0f, 0.8f);
                StatusIcon.setMagnify(1f, 1f);
                StatusIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Detail row repeats the title pattern 85 lower: caption at 100, value and icon at
            // 120.
            DetailCaption = panel.getMenus().createSB(StringTable.DetailCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.DetailCaptionText(), 20f, 100f, 495f, 20f);
            if (DetailCaption != null) {
                DetailCaption.setExtra(StringTable.GetString334());
                DetailCaption.setClr(0f, 0f, 0f, 0.8f);
                DetailCaption.setMagnify(1f, 1f);
                DetailCaption.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            DetailSubtitle = panel.getMenus().createSB(StringTable.DetailSubtitleId(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 20f, 120f, 505f, 45f);
            if (DetailSubtitle != null) {
                DetailSubtitle.setFixtures(true);
                DetailSubtitle.setExtra(StringTable.GetString334());
                DetailSubtitle.setClr(0f, 0f, 0f, 0.8f);
                DetailSubtitle.setMagnify(1f, 1f);
                DetailSubtitle.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            DetailIcon = panel.getMenus().createSB(StringTable.DetailIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 540f, 120f, 65f, 45f);
            if (DetailIcon != null) {
                DetailIcon.setFixtures(true);
                DetailIcon.setExtra(StringTable.GetString334());
                DetailIcon.setClr(0f, 0f, 0f, 0.8f);
                DetailIcon.setMagnify(1f, 1f);
                DetailIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // ContentStyle block from 10 to 610 across and 180 to 825 down. The last value line
            // ends at 770 + 45 = 815, inside it.
            ContentPanel = panel.getMenus().createSB(StringTable.ContentPanelId(), TextBox.Slot.Slot2, StringTable.ContentStyle(), StringTable.GetString17(), 10f, 180f, 600f, 645f);
            if (ContentPanel != null) {
                ContentPanel.setExtra(StringTable.GetString334());
                ContentPanel.setClr(0f, 0f, 0f, 0.8f);
                ContentPanel.setMagnify(1f, 1f);
                ContentPanel.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            // Label of row n sits at 190 + 80 × (n − 1): 190, 270 and so on up to 750. Its value
            // caption and icon sit 20 lower (210 up to 770), each 45 high, so a row uses 20 + 45 =
            // 65 of its 80 units.
            ItemLabel1 = panel.getMenus().createSB(StringTable.ItemLabel1Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel1Text(), 20f, 190f, 495f, 20f);
            if (ItemLabel1 != null) {
                ItemLabel1.setExtra(StringTable.GetString334());
                ItemLabel1.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel1.setMagnify(1f, 1f);
                ItemLabel1.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel2 = panel.getMenus().createSB(StringTable.ItemLabel2Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel2Text(), 20f, 270f, 495f, 20f);
            if (ItemLabel2 != null) {
                ItemLabel2.setExtra(StringTable.GetString334());
                ItemLabel2.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel2.setMagnify(1f, 1f);
                ItemLabel2.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel3 = panel.getMenus().createSB(StringTable.ItemLabel3Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel3Text(), 20f, 350f, 495f, 20f);
            if (ItemLabel3 != null) {
                ItemLabel3.setExtra(StringTable.GetString334());
                ItemLabel3.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel3.setMagnify(1f, 1f);
                ItemLabel3.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel4 = panel.getMenus().createSB(StringTable.ItemLabel4Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel4Text(), 20f, 430f, 495f, 20f);
            if (ItemLabel4 != null) {
                ItemLabel4.setExtra(StringTable.GetString334());
                ItemLabel4.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel4.setMagnify(1f, 1f);
                ItemLabel4.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel5 = panel.getMenus().createSB(StringTable.ItemLabel5Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel5Text(), 20f, 510f, 495f, 20f);
            if (ItemLabel5 != null) {
                ItemLabel5.setExtra(StringTable.GetString334());
                ItemLabel5.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel5.setMagnify(1f, 1f);
                ItemLabel5.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel6 = panel.getMenus().createSB(StringTable.ItemLabel6Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel6Text(), 20f, 590f, 495f, 20f);
            if (ItemLabel6 != null) {
                ItemLabel6.setExtra(StringTable.GetString334());
                ItemLabel6.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel6.setMagnify(1f, 1f);
                ItemLabel6.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel7 = panel.getMenus().createSB(StringTable.ItemLabel7Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel7Text(), 20f, 670f, 495f, 20f);
            if (ItemLabel7 != null) {
                ItemLabel7.setExtra(StringTable.GetString334());
                ItemLabel7.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel7.setMagnify(1f, 1f);
                ItemLabel7.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel8 = panel.getMenus().createSB(StringTable.ItemLabel8Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel8Text(), 20f, 750f, 495f, 20f);
            if (ItemLabel8 != null) {
                ItemLabel8.setExtra(StringTable.GetString334());
                ItemLabel8.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel8.setMagnify(1f, 1f);
                ItemLabel8.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            // Values are 495 wide like the labels and centred. Icons are 65 by 45 at 530, leaving
            // 15 units between value (ending at 515) and icon.
            ValueCaption1 = panel.getMenus().createSB(StringTable.ValueCaption1Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 20f, 210f, 495f, 45f);
            if (ValueCaption1 != null) {
                ValueCaption1.setFixtures(true);
                ValueCaption1.setExtra(StringTable.GetString334());
                ValueCaption1.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption1.setMagnify(1f, 1f);
                ValueCaption1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon1 = panel.getMenus().createSB(StringTable.ValueIcon1Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 530f, 210f, 65f, 45f);
            if (ValueIcon1 != null) {
                ValueIcon1.setFixtures(true);
                ValueIcon1.setExtra(StringTable.GetString334());
                ValueIcon1.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon1.setMagnify(1f, 1f);
                ValueIcon1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption2 = panel.getMenus().createSB(StringTable.ValueCaption2Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 20f, 290f, 495f, 45f);
            if (ValueCaption2 != null) {
                ValueCaption2.setFixtures(true);
                ValueCaption2.setExtra(StringTable.GetString334());
                ValueCaption2.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption2.setMagnify(1f, 1f);
                ValueCaption2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon2 = panel.getMenus().createSB(StringTable.ValueIcon2Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 530f, 290f, 65f, 45f);
            if (ValueIcon2 != null) {
                ValueIcon2.setFixtures(true);
                ValueIcon2.setExtra(StringTable.GetString334());
                ValueIcon2.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon2.setMagnify(1f, 1f);
                ValueIcon2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption3 = panel.getMenus().createSB(StringTable.ValueCaption3Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 20f, 370f, 495f, 45f);
            if (ValueCaption3 != null) {
                ValueCaption3.setFixtures(true);
                ValueCaption3.setExtra(StringTable.GetString334());
                ValueCaption3.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption3.setMagnify(1f, 1f);
                ValueCaption3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon3 = panel.getMenus().createSB(StringTable.ValueIcon3Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 530f, 370f, 65f, 45f);
            if (ValueIcon3 != null) {
                ValueIcon3.setFixtures(true);
                ValueIcon3.setExtra(StringTable.GetString334());
                ValueIcon3.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon3.setMagnify(1f, 1f);
                ValueIcon3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption4 = panel.getMenus().createSB(StringTable.ValueCaption4Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 20f, 450f, 495f, 45f);
            if (ValueCaption4 != null) {
                ValueCaption4.setFixtures(true);
                ValueCaption4.setExtra(StringTable.GetString334());
                ValueCaption4.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption4.setMagnify(1f, 1f);
                ValueCaption4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon4 = panel.getMenus().createSB(StringTable.ValueIcon4Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 530f, 450f, 65f, 45f);
            if (ValueIcon4 != null) {
                ValueIcon4.setFixtures(true);
                ValueIcon4.setExtra(StringTable.GetString334());
                ValueIcon4.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon4.setMagnify(1f, 1f);
                ValueIcon4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption5 = panel.getMenus().createSB(StringTable.ValueCaption5Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 20f, 530f, 495f, 45f);
            if (ValueCaption5 != null) {
                ValueCaption5.setFixtures(true);
                ValueCaption5.setExtra(StringTable.GetString334());
                ValueCaption5.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption5.setMagnify(1f, 1f);
                ValueCaption5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon5 = panel.getMenus().createSB(StringTable.ValueIcon5Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 530f, 530f, 65f, 45f);
            if (ValueIcon5 != null) {
                ValueIcon5.setFixtures(true);
                ValueIcon5.setExtra(StringTable.GetString334());
                ValueIcon5.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon5.setMagnify(1f, 1f);
                ValueIcon5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Row 6 again uses Slot7 with SelectorText, and row 7 keeps Slot9 with SelectorText,
            // as on desktop.
            ValueCaption6 = panel.getMenus().createSB(StringTable.ValueCaption6Id(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 20f, 610f, 495f, 45f);
            if (ValueCaption6 != null) {
                ValueCaption6.setFixtures(true);
                ValueCaption6.setExtra(StringTable.GetString334());
                ValueCaption6.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption6.setMagnify(1f, 1f);
                ValueCaption6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon6 = panel.getMenus().createSB(StringTable.ValueIcon6Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 530f, 610f, 65f, 45f);
            if (ValueIcon6 != null) {
                ValueIcon6.setFixtures(true);
                ValueIcon6.setExtra(StringTable.GetString334());
                ValueIcon6.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon6.setMagnify(1f, 1f);
                ValueIcon6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption7 = panel.getMenus().createSB(StringTable.ValueCaption7Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.SelectorText(), 20f, 690f, 495f, 45f);
            if (ValueCaption7 != null) {
                ValueCaption7.setFixtures(true);
                ValueCaption7.setExtra(StringTable.GetString334());
                ValueCaption7.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption7.setMagnify(1f, 1f);
                ValueCaption7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon7 = panel.getMenus().createSB(StringTable.ValueIcon7Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 530f, 690f, 65f, 45f);
            if (ValueIcon7 != null) {
                ValueIcon7.setFixtures(true);
                ValueIcon7.setExtra(StringTable.GetString334());
                ValueIcon7.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon7.setMagnify(1f, 1f);
                ValueIcon7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption8 = panel.getMenus().createSB(StringTable.ValueCaption8Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 20f, 770f, 495f, 45f);
            if (ValueCaption8 != null) {
                ValueCaption8.setFixtures(true);
                ValueCaption8.setExtra(StringTable.GetString334());
                ValueCaption8.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption8.setMagnify(1f, 1f);
                ValueCaption8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon8 = panel.getMenus().createSB(StringTable.ValueIcon8Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 530f, 770f, 65f, 45f);
            if (ValueIcon8 != null) {
                ValueIcon8.setFixtures(true);
                ValueIcon8.setExtra(StringTable.GetString334());
                ValueIcon8.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon8.setMagnify(1f, 1f);
                ValueIcon8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Primary action at (520, 390), 150 by 25, auto-sized with setAutoXYWH(true) and
            // activated.
            WideLabel = panel.getMenus().createSB(StringTable.PrimaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.PrimaryAction(), 520f, 390f, 150f, 25f);
            if (WideLabel != null) {
                WideLabel.setAutoXYWH(true);
                WideLabel.setExtra(StringTable.GetString334());
                WideLabel.setClr(0f, 0f, 0f, 0.8f);
                WideLabel.setMagnify(1f, 1f);
                WideLabel.setJustify(Font.Palette.Center);
                WideLabel.activate();
            } else {
                built = false;
            }
            // Secondary action at (290, 360), 100 by 35, activated but not auto-sized. The
            // phone-landscape builder uses the same numbers for it.
            WideCaption = panel.getMenus().createSB(StringTable.SecondaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SecondaryAction(), 290f, 360f, 100f, 35f);
            if (WideCaption != null) {
                WideCaption.setExtra(StringTable.GetString334());
                WideCaption.setClr(0f, 0f, 0f, 0.8f);
                WideCaption.setMagnify(1f, 1f);
                WideCaption.setJustify(Font.Palette.Center);
                WideCaption.activate();
            } else {
                built = false;
            }
            // Same single log and false return as the other controls builders when any control is
            // missing.
            if (!built) {
                Logger.Error(StringTable.ControlsIncomplete());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Phone-landscape panel: Y 55 and height 425 in the options, frame switched to
        /// PhoneLandscape, and the panel moved to (0, 535) after creation. Otherwise it matches the
        /// desktop builder.
        /// </summary>
        public Panel BuildPhoneLandscapePanel(Page frame) {
            ActivePanel = null;
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Window, X = 0f, Y = 55f, Width = 640f, Height = 425f, Alignment = Panel.PanelAlignment.TopLeft, Visible = true, Enabled = true, Focusable = true, Background = StringTable.DefaultStyle(), Border = StringTable.DefaultStyle(), Frame = StringTable.DefaultStyle(), LabelStyle = StringTable.LabelStyle(), FontName = StringTable.GetString334(), Skin = StringTable.PanelSkin(), SecondaryAction = StringTable.SecondaryAction(), PrimaryAction = StringTable.PrimaryAction(), Icon = null, Parent = null, Tag = null };
            frame.setLayout(DeviceProfile.Layout.PhoneLandscape);
            ActivePanel = frame.createClient(StringTable.PanelKey(), in options);
            if (ActivePanel == null) {
                Logger.Error(StringTable.PanelCreateFailed());
                return null;
            }
            ActivePanel.setClr(0f, 0f, 0f, 0.8f);
            ActivePanel.setScale(1f, 1f);
            ActivePanel.setJustify(Font.Palette.Center);
            ActivePanel.setXY(0f, 535f);
            if (!BuildPhoneLandscapeControls(ActivePanel)) {
                Logger.Error(StringTable.ControlsNotBuilt());
            }
            if (Layout != null && Layout.DevModeLayout.focusExclusive) {
                ActivePanel.setFocused(true, false);
            }
            ActivePanel.setWatcher(this);
            return ActivePanel;
        }
        /// <summary>
        /// Phone-landscape controls use the same stacked arrangement as phone portrait, with fields
        /// inset to 60 and 440 wide, and 50-high value lines. Reset, null-panel and failure rules
        /// match the other builders.
        /// </summary>
        public bool BuildPhoneLandscapeControls(Panel panel) {
            MainFrame = null;
            FooterLabel = null;
            TitleCaption = null;
            SubtitleCaption = null;
            StatusIcon = null;
            DetailCaption = null;
            DetailSubtitle = null;
            DetailIcon = null;
            ContentPanel = null;
            ItemLabel1 = null;
            ItemLabel2 = null;
            ItemLabel3 = null;
            ItemLabel4 = null;
            ItemLabel5 = null;
            ItemLabel6 = null;
            ItemLabel7 = null;
            ItemLabel8 = null;
            ValueCaption1 = null;
            ValueIcon1 = null;
            ValueCaption2 = null;
            ValueIcon2 = null;
            ValueCaption3 = null;
            ValueIcon3 = null;
            ValueCaption4 = null;
            ValueIcon4 = null;
            ValueCaption5 = null;
            ValueIcon5 = null;
            ValueCaption6 = null;
            ValueIcon6 = null;
            ValueCaption7 = null;
            ValueIcon7 = null;
            ValueCaption8 = null;
            ValueIcon8 = null;
            WideLabel = null;
            WideCaption = null;
            if (panel == null) {
                Logger.Error(StringTable.NoPanelMessage());
                return false;
            }
            bool built = true;
            // This is the only layout where the header is drawn black (alpha 0.7) and shrunk, with
            // magnify 0.7 by 0.6. It is a 40 by 20 block at (305, 0) in CompactFrameStyle and is
            // activated.
            MainFrame = panel.getMenus().createSB(StringTable.MainFrameId(), TextBox.Slot.Slot2, StringTable.CompactFrameStyle(), StringTable.GetString17(), 305f, 0f, 40f, 20f);
            if (MainFrame != null) {
                MainFrame.setExtra(StringTable.GetString334());
                MainFrame.setClr(0f, 0f, 0f, 0.7f);
                MainFrame.setMagnify(0.7f, 0.6f);
                MainFrame.setJustify(Font.Palette.Center);
                MainFrame.activate();
            } else {
                built = false;
            }
            // Footer at (45, 90), 120 by 50, on a black 0.8 background with text at alpha about
            // 0.431.
            FooterLabel = panel.getMenus().createSB(StringTable.FooterText(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.FooterText(), 45f, 90f, 120f, 50f);
            if (FooterLabel != null) {
                FooterLabel.setFixtures(true);
                FooterLabel.setExtra(StringTable.GetString334());
                FooterLabel.setClr(0f, 0f, 0f, 0.8f);
                FooterLabel.setMagnify(1f, 1f);
                FooterLabel.setJustify(Font.Palette.Center);
                FooterLabel.setTextClr(1f, 1f, 1f, 0.4311108f);
            } else {
                built = false;
            }
            // Title caption from 40 to 280, 30 high, left-justified. Its value line at 45 spans 40
            // to 525, and the icon sits at 540 to 590; both are 50 high.
            TitleCaption = panel.getMenus().createSB(StringTable.TitleCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.TitleCaptionText(), 40f, 15f, 240f, 30f);
            if (TitleCaption != null) {
                TitleCaption.setExtra(StringTable.GetString334());
                TitleCaption.setClr(0f, 0f, 0f, 0.8f);
                TitleCaption.setMagnify(1f, 1f);
                TitleCaption.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            SubtitleCaption = panel.getMenus().createSB(StringTable.SubtitleCaptionId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 40f, 45f, 485f, 50f);
            if (SubtitleCaption != null) {
                SubtitleCaption.setFixtures(true);
                SubtitleCaption.setExtra(StringTable.GetString334());
                SubtitleCaption.setClr(0f, 0f, 0f, 0.8f);
                SubtitleCaption.setMagnify(1f, 1f);
                SubtitleCaption.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            StatusIcon = panel.getMenus().createSB(StringTable.StatusIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 540f, 45f, 50f, 50f);
            if (StatusIcon != null) {
                StatusIcon.setFixtures(true);
                StatusIcon.setExtra(StringTable.GetString334());
                StatusIcon.setClr(0f, 0f, 0f, 0.8f);
                StatusIcon.setMagnify(1f, 1f);
                StatusIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Detail row: caption at 115, then value and icon at 145, with the title row's widths
            // apart from a 245-wide caption.
            DetailCaption = panel.getMenus().createSB(StringTable.DetailCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.DetailCaptionText(), 40f, 115f, 245f, 30f);
            if (DetailCaption != null) {
                DetailCaption.setExtra(StringTable.GetString334());
                DetailCaption.setClr(0f, 0f, 0f, 0.8f);
                DetailCaption.setMagnify(1f, 1f);
                DetailCaption.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            DetailSubtitle = panel.getMenus().createSB(StringTable.DetailSubtitleId(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 40f, 145f, 485f, 50f);
            if (DetailSubtitle != null) {
                DetailSubtitle.setFixtures(true);
                DetailSubtitle.setExtra(StringTable.GetString334());
                DetailSubtitle.setClr(0f, 0f, 0f, 0.8f);
                DetailSubtitle.setMagnify(1f, 1f);
                DetailSubtitle.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            DetailIcon = panel.getMenus().createSB(StringTable.DetailIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 540f, 145f, 50f, 50f);
            if (DetailIcon != null) {
                DetailIcon.setFixtures(true);
                DetailIcon.setExtra(StringTable.GetString334());
                DetailIcon.setClr(0f, 0f, 0f, 0.8f);
                DetailIcon.setMagnify(1f, 1f);
                DetailIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Content block from 40 to 590 across and 210 to 950 down. This is the only layout
            // where it is centre-justified. The last value line ends at 890 + 50 = 940.
            ContentPanel = panel.getMenus().createSB(StringTable.ContentPanelId(), TextBox.Slot.Slot2, StringTable.ContentStyle(), StringTable.GetString17(), 40f, 210f, 550f, 740f);
            if (ContentPanel != null) {
                ContentPanel.setExtra(StringTable.GetString334());
                ContentPanel.setClr(0f, 0f, 0f, 0.8f);
                ContentPanel.setMagnify(1f, 1f);
                ContentPanel.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Labels sit at 60, 440 wide and 30 high, at 225, 315, 405, 495, 585, 675, 770 and
            // 860. The matching values sit below at 255, 345, 435, 525, 615, 710, 800 and 890, so
            // each row's numbers are written out rather than computed.
            ItemLabel1 = panel.getMenus().createSB(StringTable.ItemLabel1Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel1Text(), 60f, 225f, 440f, 30f);
            if (ItemLabel1 != null) {
                ItemLabel1.setExtra(StringTable.GetString334());
                ItemLabel1.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel1.setMagnify(1f, 1f);
                ItemLabel1.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel2 = panel.getMenus().createSB(StringTable.ItemLabel2Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel2Text(), 60f, 315f, 440f, 30f);
            if (ItemLabel2 != null) {
                ItemLabel2.setExtra(StringTable.GetString334());
                ItemLabel2.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel2.setMagnify(1f, 1f);
                ItemLabel2.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel3 = panel.getMenus().createSB(StringTable.ItemLabel3Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel3Text(), 60f, 405f, 440f, 30f);
            if (ItemLabel3 != null) {
                ItemLabel3.setExtra(StringTable.GetString334());
                ItemLabel3.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel3.setMagnify(1f, 1f);
                ItemLabel3.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel4 = panel.getMenus().createSB(StringTable.ItemLabel4Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel4Text(), 60f, 495f, 440f, 30f);
            if (ItemLabel4 != null) {
                ItemLabel4.setExtra(StringTable.GetString334());
                ItemLabel4.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel4.setMagnify(1f, 1f);
                ItemLabel4.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel5 = panel.getMenus().createSB(StringTable.ItemLabel5Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel5Text(), 60f, 585f, 440f, 30f);
            if (ItemLabel5 != null) {
                ItemLabel5.setExtra(StringTable.GetString334());
                ItemLabel5.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel5.setMagnify(1f, 1f);
                ItemLabel5.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel6 = panel.getMenus().createSB(StringTable.ItemLabel6Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel6Text(), 60f, 675f, 440f, 30f);
            if (ItemLabel6 != null) {
                ItemLabel6.setExtra(StringTable.GetString334());
                ItemLabel6.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel6.setMagnify(1f, 1f);
                ItemLabel6.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel7 = panel.getMenus().createSB(StringTable.ItemLabel7Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel7Text(), 60f, 770f, 440f, 30f);
            if (ItemLabel7 != null) {
                ItemLabel7.setExtra(StringTable.GetString334());
                ItemLabel7.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel7.setMagnify(1f, 1f);
                ItemLabel7.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            ItemLabel8 = panel.getMenus().createSB(StringTable.ItemLabel8Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel8Text(), 60f, 860f, 440f, 30f);
            if (ItemLabel8 != null) {
                ItemLabel8.setExtra(StringTable.GetString334());
                ItemLabel8.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel8.setMagnify(1f, 1f);
                ItemLabel8.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            // Values span 60 to 500 and are centred. Icons are 50 by 50 at 525, leaving 25 units
            // between them.
            ValueCaption1 = panel.getMenus().createSB(StringTable.ValueCaption1Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 60f, 255f, 440f, 50f);
            if (ValueCaption1 != null) {
                ValueCaption1.setFixtures(true);
                ValueCaption1.setExtra(StringTable.GetString334());
                ValueCaption1.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption1.setMagnify(1f, 1f);
                ValueCaption1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon1 = panel.getMenus().createSB(StringTable.ValueIcon1Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 255f, 50f, 50f);
            if (ValueIcon1 != null) {
                ValueIcon1.setFixtures(true);
                ValueIcon1.setExtra(StringTable.GetString334());
                ValueIcon1.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon1.setMagnify(1f, 1f);
                ValueIcon1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption2 = panel.getMenus().createSB(StringTable.ValueCaption2Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 60f, 345f, 440f, 50f);
            if (ValueCaption2 != null) {
                ValueCaption2.setFixtures(true);
                ValueCaption2.setExtra(StringTable.GetString334());
                ValueCaption2.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption2.setMagnify(1f, 1f);
                ValueCaption2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon2 = panel.getMenus().createSB(StringTable.ValueIcon2Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 345f, 50f, 50f);
            if (ValueIcon2 != null) {
                ValueIcon2.setFixtures(true);
                ValueIcon2.setExtra(StringTable.GetString334());
                ValueIcon2.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon2.setMagnify(1f, 1f);
                ValueIcon2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption3 = panel.getMenus().createSB(StringTable.ValueCaption3Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 60f, 435f, 440f, 50f);
            if (ValueCaption3 != null) {
                ValueCaption3.setFixtures(true);
                ValueCaption3.setExtra(StringTable.GetString334());
                ValueCaption3.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption3.setMagnify(1f, 1f);
                ValueCaption3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon3 = panel.getMenus().createSB(StringTable.ValueIcon3Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 435f, 50f, 50f);
            if (ValueIcon3 != null) {
                ValueIcon3.setFixtures(true);
                ValueIcon3.setExtra(StringTable.GetString334());
                ValueIcon3.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon3.setMagnify(1f, 1f);
                ValueIcon3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption4 = panel.getMenus().createSB(StringTable.ValueCaption4Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 60f, 525f, 440f, 50f);
            if (ValueCaption4 != null) {
                ValueCaption4.setFixtures(true);
                ValueCaption4.setExtra(StringTable.GetString334());
                ValueCaption4.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption4.setMagnify(1f, 1f);
                ValueCaption4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon4 = panel.getMenus().createSB(StringTable.ValueIcon4Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 525f, 50f, 50f);
            if (ValueIcon4 != null) {
                ValueIcon4.setFixtures(true);
                ValueIcon4.setExtra(StringTable.GetString334());
                ValueIcon4.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon4.setMagnify(1f, 1f);
                ValueIcon4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption5 = panel.getMenus().createSB(StringTable.ValueCaption5Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 60f, 615f, 440f, 50f);
            if (ValueCaption5 != null) {
                ValueCaption5.setFixtures(true);
                ValueCaption5.setExtra(StringTable.GetString334());
                ValueCaption5.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption5.setMagnify(1f, 1f);
                ValueCaption5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon5 = panel.getMenus().createSB(StringTable.ValueIcon5Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 615f, 50f, 50f);
            if (ValueIcon5 != null) {
                ValueIcon5.setFixtures(true);
                ValueIcon5.setExtra(StringTable.GetString334());
                ValueIcon5.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon5.setMagnify(1f, 1f);
                ValueIcon5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Row 6 again uses Slot7 with SelectorText.
            ValueCaption6 = panel.getMenus().createSB(StringTable.ValueCaption6Id(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 60f, 710f, 440f, 50f);
            if (ValueCaption6 != null) {
                ValueCaption6.setFixtures(true);
                ValueCaption6.setExtra(StringTable.GetString334());
                ValueCaption6.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption6.setMagnify(1f, 1f);
                ValueCaption6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon6 = panel.getMenus().createSB(StringTable.ValueIcon6Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 710f, 50f, 50f);
            if (ValueIcon6 != null) {
                ValueIcon6.setFixtures(true);
                ValueIcon6.setExtra(StringTable.GetString334());
                ValueIcon6.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon6.setMagnify(1f, 1f);
                ValueIcon6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption7 = panel.getMenus().createSB(StringTable.ValueCaption7Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.SelectorText(), 60f, 800f, 440f, 50f);
            if (ValueCaption7 != null) {
                ValueCaption7.setFixtures(true);
                ValueCaption7.setExtra(StringTable.GetString334());
                ValueCaption7.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption7.setMagnify(1f, 1f);
                ValueCaption7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon7 = panel.getMenus().createSB(StringTable.ValueIcon7Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 800f, 50f, 50f);
            if (ValueIcon7 != null) {
                ValueIcon7.setFixtures(true);
                ValueIcon7.setExtra(StringTable.GetString334());
                ValueIcon7.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon7.setMagnify(1f, 1f);
                ValueIcon7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption8 = panel.getMenus().createSB(StringTable.ValueCaption8Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 60f, 890f, 440f, 50f);
            if (ValueCaption8 != null) {
                ValueCaption8.setFixtures(true);
                ValueCaption8.setExtra(StringTable.GetString334());
                ValueCaption8.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption8.setMagnify(1f, 1f);
                ValueCaption8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon8 = panel.getMenus().createSB(StringTable.ValueIcon8Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 525f, 890f, 50f, 50f);
            if (ValueIcon8 != null) {
                ValueIcon8.setFixtures(true);
                ValueIcon8.setExtra(StringTable.GetString334());
                ValueIcon8.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon8.setMagnify(1f, 1f);
                ValueIcon8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Primary action at (520, 390), 120 by 25, auto-sized and activated. The secondary
            // that follows uses the same numbers as in phone portrait.
            WideLabel = panel.getMenus().createSB(StringTable.PrimaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.PrimaryAction(), 520f, 390f, 120f, 25f);
            if (WideLabel != null) {
                WideLabel.setAutoXYWH(true);
                WideLabel.setExtra(StringTable.GetString334());
                WideLabel.setClr(0f, 0f, 0f, 0.8f);
                WideLabel.setMagnify(1f, 1f);
                WideLabel.setJustify(Font.Palette.Center);
                WideLabel.activate();
            } else {
                built = false;
            }
            WideCaption = panel.getMenus().createSB(StringTable.SecondaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SecondaryAction(), 290f, 360f, 100f, 35f);
            if (WideCaption != null) {
                WideCaption.setExtra(StringTable.GetString334());
                WideCaption.setClr(0f, 0f, 0f, 0.8f);
                WideCaption.setMagnify(1f, 1f);
                WideCaption.setJustify(Font.Palette.Center);
                WideCaption.activate();
            } else {
                built = false;
            }
            if (!built) {
                Logger.Error(StringTable.ControlsIncomplete());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Tablet-portrait panel: Y 35 and height 445 in the options, frame switched to
        /// TabletPortrait, and the panel placed at (0, 0) after creation.
        /// </summary>
        public Panel BuildTabletPortraitPanel(Page frame) {
            ActivePanel = null;
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Window, X = 0f, Y = 35f, Width = 640f, Height = 445f, Alignment = Panel.PanelAlignment.TopLeft, Visible = true, Enabled = true, Focusable = true, Background = StringTable.DefaultStyle(), Border = StringTable.DefaultStyle(), Frame = StringTable.DefaultStyle(), LabelStyle = StringTable.LabelStyle(), FontName = StringTable.GetString334(), Skin = StringTable.PanelSkin(), SecondaryAction = StringTable.SecondaryAction(), PrimaryAction = StringTable.PrimaryAction(), Icon = null, Parent = null, Tag = null };
            frame.setLayout(DeviceProfile.Layout.TabletPortrait);
            ActivePanel = frame.createClient(StringTable.PanelKey(), in options);
            if (ActivePanel == null) {
                Logger.Error(StringTable.PanelCreateFailed());
                return null;
            }
            ActivePanel.setClr(0f, 0f, 0f, 0.8f);
            ActivePanel.setScale(1f, 1f);
            ActivePanel.setJustify(Font.Palette.Center);
            ActivePanel.setXY(0f, 0f);
            if (!BuildTabletPortraitControls(ActivePanel)) {
                Logger.Error(StringTable.ControlsNotBuilt());
            }
            if (Layout != null && Layout.DevModeLayout.focusExclusive) {
                ActivePanel.setFocused(true, false);
            }
            ActivePanel.setWatcher(this);
            return ActivePanel;
        }
        /// <summary>
        /// Tablet-portrait controls go back to desktop-style rows, with label, value and icon side
        /// by side. Almost every control gets setFixtures(true), including labels and captions. The
        /// exceptions are the header, the content block and the two action controls.
        /// </summary>
        public bool BuildTabletPortraitControls(Panel panel) {
            MainFrame = null;
            FooterLabel = null;
            TitleCaption = null;
            SubtitleCaption = null;
            StatusIcon = null;
            DetailCaption = null;
            DetailSubtitle = null;
            DetailIcon = null;
            ContentPanel = null;
            ItemLabel1 = null;
            ItemLabel2 = null;
            ItemLabel3 = null;
            ItemLabel4 = null;
            ItemLabel5 = null;
            ItemLabel6 = null;
            ItemLabel7 = null;
            ItemLabel8 = null;
            ValueCaption1 = null;
            ValueIcon1 = null;
            ValueCaption2 = null;
            ValueIcon2 = null;
            ValueCaption3 = null;
            ValueIcon3 = null;
            ValueCaption4 = null;
            ValueIcon4 = null;
            ValueCaption5 = null;
            ValueIcon5 = null;
            ValueCaption6 = null;
            ValueIcon6 = null;
            ValueCaption7 = null;
            ValueIcon7 = null;
            ValueCaption8 = null;
            ValueIcon8 = null;
            WideLabel = null;
            WideCaption = null;
            if (panel == null) {
                Logger.Error(StringTable.NoPanelMessage());
                return false;
            }
            bool built = true;
            // Header is a 75 by 25 block at (5, 5) in FrameStyle, white 0.7, magnified 1.1 by 1.2,
            // and activated.
            MainFrame = panel.getMenus().createSB(StringTable.MainFrameId(), TextBox.Slot.Slot2, StringTable.FrameStyle(), StringTable.GetString17(), 5f, 5f, 75f, 25f);
            if (MainFrame != null) {
                MainFrame.setExtra(StringTable.GetString334());
                MainFrame.setClr(1f, 1f, 1f, 0.7f);
                MainFrame.setMagnify(1.1f, 1.2f);
                MainFrame.setJustify(Font.Palette.Center);
                MainFrame.activate();
            } else {
                built = false;
            }
            // Footer at (15, 405), 100 by 30, on an opaque white background with text at alpha
            // 0.75.
            FooterLabel = panel.getMenus().createSB(StringTable.FooterText(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.FooterText(), 15f, 405f, 100f, 30f);
            if (FooterLabel != null) {
                FooterLabel.setFixtures(true);
                FooterLabel.setExtra(StringTable.GetString334());
                FooterLabel.setClr(1f, 1f, 1f, 1f);
                FooterLabel.setMagnify(1f, 1f);
                FooterLabel.setJustify(Font.Palette.Center);
                FooterLabel.setTextClr(1f, 1f, 1f, 0.75f);
            } else {
                built = false;
            }
            // Title row at 10: caption from 15 to 160 (right-justified), value from 160 to 560
            // with no gap to the caption, icon from 570 to 615. All three are 30 high.
            TitleCaption = panel.getMenus().createSB(StringTable.TitleCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.TitleCaptionText(), 15f, 10f, 145f, 30f);
            if (TitleCaption != null) {
                TitleCaption.setFixtures(true);
                TitleCaption.setExtra(StringTable.GetString334());
                TitleCaption.setClr(0f, 0f, 0f, 0.8f);
                TitleCaption.setMagnify(1f, 1f);
                TitleCaption.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            SubtitleCaption = panel.getMenus().createSB(StringTable.SubtitleCaptionId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 160f, 10f, 400f, 30f);
            if (SubtitleCaption != null) {
                SubtitleCaption.setFixtures(true);
                SubtitleCaption.setExtra(StringTable.GetString334());
                SubtitleCaption.setClr(0f, 0f, 0f, 0.8f);
                SubtitleCaption.setMagnify(1f, 1f);
                SubtitleCaption.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            StatusIcon = panel.getMenus().createSB(StringTable.StatusIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 10f, 45f, 30f);
            if (StatusIcon != null) {
                StatusIcon.setFixtures(true);
                StatusIcon.setExtra(StringTable.GetString334());
                StatusIcon.setClr(0f, 0f, 0f, 0.8f);
                StatusIcon.setMagnify(1f, 1f);
                StatusIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Detail row repeats the title columns 50 lower, at 60.
            DetailCaption = panel.getMenus().createSB(StringTable.DetailCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.DetailCaptionText(), 15f, 60f, 145f, 30f);
            if (DetailCaption != null) {
                DetailCaption.setFixtures(true);
                DetailCaption.setExtra(StringTable.GetString334());
                DetailCaption.setClr(0f, 0f, 0f, 0.8f);
                DetailCaption.setMagnify(1f, 1f);
                DetailCaption.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            DetailSubtitle = panel.getMenus().createSB(StringTable.DetailSubtitleId(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 160f, 60f, 400f, 30f);
            if (DetailSubtitle != null) {
                DetailSubtitle.setFixtures(true);
                DetailSubtitle.setExtra(StringTable.GetString334());
                DetailSubtitle.setClr(0f, 0f, 0f, 0.8f);
                DetailSubtitle.setMagnify(1f, 1f);
                DetailSubtitle.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            DetailIcon = panel.getMenus().createSB(StringTable.DetailIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 60f, 45f, 30f);
            if (DetailIcon != null) {
                DetailIcon.setFixtures(true);
                DetailIcon.setExtra(StringTable.GetString334());
                DetailIcon.setClr(0f, 0f, 0f, 0.8f);
                DetailIcon.setMagnify(1f, 1f);
                DetailIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Content block from 10 to 630 across and 100 to 395 down. The last row ends at 355 +
            // 30 = 385, inside it.
            ContentPanel = panel.getMenus().createSB(StringTable.ContentPanelId(), TextBox.Slot.Slot2, StringTable.ContentStyle(), StringTable.GetString17(), 10f, 100f, 620f, 295f);
            if (ContentPanel != null) {
                ContentPanel.setExtra(StringTable.GetString334());
                ContentPanel.setClr(0f, 0f, 0f, 0.8f);
                ContentPanel.setMagnify(1f, 1f);
                ContentPanel.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            // Row n sits at 110 + 35 × (n − 1): 110, 145 and so on up to 355. Labels span 15 to
            // 285, right-justified, and meet the values at 285 with no gap.
            ItemLabel1 = panel.getMenus().createSB(StringTable.ItemLabel1Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel1Text(), 15f, 110f, 270f, 30f);
            if (ItemLabel1 != null) {
                ItemLabel1.setFixtures(true);
                ItemLabel1.setExtra(StringTable.GetString334());
                ItemLabel1.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel1.setMagnify(1f, 1f);
                ItemLabel1.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel2 = panel.getMenus().createSB(StringTable.ItemLabel2Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel2Text(), 15f, 145f, 270f, 30f);
            if (ItemLabel2 != null) {
                ItemLabel2.setFixtures(true);
                ItemLabel2.setExtra(StringTable.GetString334());
                ItemLabel2.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel2.setMagnify(1f, 1f);
                ItemLabel2.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel3 = panel.getMenus().createSB(StringTable.ItemLabel3Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel3Text(), 15f, 180f, 270f, 30f);
            if (ItemLabel3 != null) {
                ItemLabel3.setFixtures(true);
                ItemLabel3.setExtra(StringTable.GetString334());
                ItemLabel3.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel3.setMagnify(1f, 1f);
                ItemLabel3.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel4 = panel.getMenus().createSB(StringTable.ItemLabel4Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel4Text(), 15f, 215f, 270f, 30f);
            if (ItemLabel4 != null) {
                ItemLabel4.setFixtures(true);
                ItemLabel4.setExtra(StringTable.GetString334());
                ItemLabel4.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel4.setMagnify(1f, 1f);
                ItemLabel4.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel5 = panel.getMenus().createSB(StringTable.ItemLabel5Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel5Text(), 15f, 250f, 270f, 30f);
            if (ItemLabel5 != null) {
                ItemLabel5.setFixtures(true);
                ItemLabel5.setExtra(StringTable.GetString334());
                ItemLabel5.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel5.setMagnify(1f, 1f);
                ItemLabel5.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel6 = panel.getMenus().createSB(StringTable.ItemLabel6Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel6Text(), 15f, 285f, 270f, 30f);
            if (ItemLabel6 != null) {
                ItemLabel6.setFixtures(true);
                ItemLabel6.setExtra(StringTable.GetString334());
                ItemLabel6.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel6.setMagnify(1f, 1f);
                ItemLabel6.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel7 = panel.getMenus().createSB(StringTable.ItemLabel7Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel7Text(), 15f, 320f, 270f, 30f);
            if (ItemLabel7 != null) {
                ItemLabel7.setFixtures(true);
                ItemLabel7.setExtra(StringTable.GetString334());
                ItemLabel7.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel7.setMagnify(1f, 1f);
                ItemLabel7.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel8 = panel.getMenus().createSB(StringTable.ItemLabel8Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel8Text(), 15f, 355f, 270f, 30f);
            if (ItemLabel8 != null) {
                ItemLabel8.setFixtures(true);
                ItemLabel8.setExtra(StringTable.GetString334());
                ItemLabel8.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel8.setMagnify(1f, 1f);
                ItemLabel8.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            // Values span 285 to 560 and icons 570 to 615, both 30 high.
            ValueCaption1 = panel.getMenus().createSB(StringTable.ValueCaption1Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 285f, 110f, 275f, 30f);
            if (ValueCaption1 != null) {
                ValueCaption1.setFixtures(true);
                ValueCaption1.setExtra(StringTable.GetString334());
                ValueCaption1.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption1.setMagnify(1f, 1f);
                ValueCaption1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon1 = panel.getMenus().createSB(StringTable.ValueIcon1Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 110f, 45f, 30f);
            if (ValueIcon1 != null) {
                ValueIcon1.setFixtures(true);
                ValueIcon1.setExtra(StringTable.GetString334());
                ValueIcon1.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon1.setMagnify(1f, 1f);
                ValueIcon1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption2 = panel.getMenus().createSB(StringTable.ValueCaption2Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 285f, 145f, 275f, 30f);
            if (ValueCaption2 != null) {
                ValueCaption2.setFixtures(true);
                ValueCaption2.setExtra(StringTable.GetString334());
                ValueCaption2.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption2.setMagnify(1f, 1f);
                ValueCaption2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon2 = panel.getMenus().createSB(StringTable.ValueIcon2Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 145f, 45f, 30f);
            if (ValueIcon2 != null) {
                ValueIcon2.setFixtures(true);
                ValueIcon2.setExtra(StringTable.GetString334());
                ValueIcon2.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon2.setMagnify(1f, 1f);
                ValueIcon2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption3 = panel.getMenus().createSB(StringTable.ValueCaption3Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 285f, 180f, 275f, 30f);
            if (ValueCaption3 != null) {
                ValueCaption3.setFixtures(true);
                ValueCaption3.setExtra(StringTable.GetString334());
                ValueCaption3.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption3.setMagnify(1f, 1f);
                ValueCaption3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon3 = panel.getMenus().createSB(StringTable.ValueIcon3Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 180f, 45f, 30f);
            if (ValueIcon3 != null) {
                ValueIcon3.setFixtures(true);
                ValueIcon3.setExtra(StringTable.GetString334());
                ValueIcon3.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon3.setMagnify(1f, 1f);
                ValueIcon3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption4 = panel.getMenus().createSB(StringTable.ValueCaption4Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 285f, 215f, 275f, 30f);
            if (ValueCaption4 != null) {
                ValueCaption4.setFixtures(true);
                ValueCaption4.setExtra(StringTable.GetString334());
                ValueCaption4.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption4.setMagnify(1f, 1f);
                ValueCaption4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon4 = panel.getMenus().createSB(StringTable.ValueIcon4Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 215f, 45f, 30f);
            if (ValueIcon4 != null) {
                ValueIcon4.setFixtures(true);
                ValueIcon4.setExtra(StringTable.GetString334());
                ValueIcon4.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon4.setMagnify(1f, 1f);
                ValueIcon4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption5 = panel.getMenus().createSB(StringTable.ValueCaption5Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 285f, 250f, 275f, 30f);
            if (ValueCaption5 != null) {
                ValueCaption5.setFixtures(true);
                ValueCaption5.setExtra(StringTable.GetString334());
                ValueCaption5.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption5.setMagnify(1f, 1f);
                ValueCaption5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon5 = panel.getMenus().createSB(StringTable.ValueIcon5Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 250f, 45f, 30f);
            if (ValueIcon5 != null) {
                ValueIcon5.setFixtures(true);
                ValueIcon5.setExtra(StringTable.GetString334());
                ValueIcon5.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon5.setMagnify(1f, 1f);
                ValueIcon5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Row 6 again uses Slot7 with SelectorText, and row 7 uses Slot9 with SelectorText.
            ValueCaption6 = panel.getMenus().createSB(StringTable.ValueCaption6Id(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 285f, 285f, 275f, 30f);
            if (ValueCaption6 != null) {
                ValueCaption6.setFixtures(true);
                ValueCaption6.setExtra(StringTable.GetString334());
                ValueCaption6.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption6.setMagnify(1f, 1f);
                ValueCaption6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon6 = panel.getMenus().createSB(StringTable.ValueIcon6Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 285f, 45f, 30f);
            if (ValueIcon6 != null) {
                ValueIcon6.setFixtures(true);
                ValueIcon6.setExtra(StringTable.GetString334());
                ValueIcon6.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon6.setMagnify(1f, 1f);
                ValueIcon6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption7 = panel.getMenus().createSB(StringTable.ValueCaption7Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.SelectorText(), 285f, 320f, 275f, 30f);
            if (ValueCaption7 != null) {
                ValueCaption7.setFixtures(true);
                ValueCaption7.setExtra(StringTable.GetString334());
                ValueCaption7.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption7.setMagnify(1f, 1f);
                ValueCaption7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon7 = panel.getMenus().createSB(StringTable.ValueIcon7Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 320f, 45f, 30f);
            if (ValueIcon7 != null) {
                ValueIcon7.setFixtures(true);
                ValueIcon7.setExtra(StringTable.GetString334());
                ValueIcon7.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon7.setMagnify(1f, 1f);
                ValueIcon7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption8 = panel.getMenus().createSB(StringTable.ValueCaption8Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 285f, 355f, 275f, 30f);
            if (ValueCaption8 != null) {
                ValueCaption8.setFixtures(true);
                ValueCaption8.setExtra(StringTable.GetString334());
                ValueCaption8.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption8.setMagnify(1f, 1f);
                ValueCaption8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon8 = panel.getMenus().createSB(StringTable.ValueIcon8Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 570f, 355f, 45f, 30f);
            if (ValueIcon8 != null) {
                ValueIcon8.setFixtures(true);
                ValueIcon8.setExtra(StringTable.GetString334());
                ValueIcon8.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon8.setMagnify(1f, 1f);
                ValueIcon8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Primary action at (485, 390), 100 by 25, auto-sized and activated.
            WideLabel = panel.getMenus().createSB(StringTable.PrimaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.PrimaryAction(), 485f, 390f, 100f, 25f);
            if (WideLabel != null) {
                WideLabel.setAutoXYWH(true);
                WideLabel.setExtra(StringTable.GetString334());
                WideLabel.setClr(0f, 0f, 0f, 0.8f);
                WideLabel.setMagnify(1f, 1f);
                WideLabel.setJustify(Font.Palette.Center);
                WideLabel.activate();
            } else {
                built = false;
            }
            // Secondary action at (290, 400), 100 by 35, activated. The footer sits at the left
            // end of the same band, starting at 405.
            WideCaption = panel.getMenus().createSB(StringTable.SecondaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SecondaryAction(), 290f, 400f, 100f, 35f);
            if (WideCaption != null) {
                WideCaption.setExtra(StringTable.GetString334());
                WideCaption.setClr(0f, 0f, 0f, 0.8f);
                WideCaption.setMagnify(1f, 1f);
                WideCaption.setJustify(Font.Palette.Center);
                WideCaption.activate();
            } else {
                built = false;
            }
            if (!built) {
                Logger.Error(StringTable.ControlsIncomplete());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Tablet-landscape panel: Y 40 and height 440 in the options, frame switched to
        /// TabletLandscape, and the panel placed at (0, 0) after creation.
        /// </summary>
        public Panel BuildTabletLandscapePanel(Page frame) {
            ActivePanel = null;
            Panel.PanelOptions options = new Panel.PanelOptions { Kind = Panel.PanelKind.Window, X = 0f, Y = 40f, Width = 640f, Height = 440f, Alignment = Panel.PanelAlignment.TopLeft, Visible = true, Enabled = true, Focusable = true, Background = StringTable.DefaultStyle(), Border = StringTable.DefaultStyle(), Frame = StringTable.DefaultStyle(), LabelStyle = StringTable.LabelStyle(), FontName = StringTable.GetString334(), Skin = StringTable.PanelSkin(), SecondaryAction = StringTable.SecondaryAction(), PrimaryAction = StringTable.PrimaryAction(), Icon = null, Parent = null, Tag = null };
            frame.setLayout(DeviceProfile.Layout.TabletLandscape);
            ActivePanel = frame.createClient(StringTable.PanelKey(), in options);
            if (ActivePanel == null) {
                Logger.Error(StringTable.PanelCreateFailed());
                return null;
            }
            ActivePanel.setClr(0f, 0f, 0f, 0.8f);
            ActivePanel.setScale(1f, 1f);
            ActivePanel.setJustify(Font.Palette.Center);
            ActivePanel.setXY(0f, 0f);
            if (!BuildTabletLandscapeControls(ActivePanel)) {
                Logger.Error(StringTable.ControlsNotBuilt());
            }
            if (Layout != null && Layout.DevModeLayout.focusExclusive) {
                ActivePanel.setFocused(true, false);
            }
            ActivePanel.setWatcher(this);
            return ActivePanel;
        }
        /// <summary>
        /// Tablet-landscape controls follow tablet portrait's side-by-side rows and setFixtures
        /// pattern. Rows are 35 high and 40 apart, and the header moves to the lower left.
        /// </summary>
        public bool BuildTabletLandscapeControls(Panel panel) {
            MainFrame = null;
            FooterLabel = null;
            TitleCaption = null;
            SubtitleCaption = null;
            StatusIcon = null;
            DetailCaption = null;
            DetailSubtitle = null;
            DetailIcon = null;
            ContentPanel = null;
            ItemLabel1 = null;
            ItemLabel2 = null;
            ItemLabel3 = null;
            ItemLabel4 = null;
            ItemLabel5 = null;
            ItemLabel6 = null;
            ItemLabel7 = null;
            ItemLabel8 = null;
            ValueCaption1 = null;
            ValueIcon1 = null;
            ValueCaption2 = null;
            ValueIcon2 = null;
            ValueCaption3 = null;
            ValueIcon3 = null;
            ValueCaption4 = null;
            ValueIcon4 = null;
            ValueCaption5 = null;
            ValueIcon5 = null;
            ValueCaption6 = null;
            ValueIcon6 = null;
            ValueCaption7 = null;
            ValueIcon7 = null;
            ValueCaption8 = null;
            ValueIcon8 = null;
            WideLabel = null;
            WideCaption = null;
            if (panel == null) {
                Logger.Error(StringTable.NoPanelMessage());
                return false;
            }
            bool built = true;
            // Header is a 65 by 40 block at (10, 385) in FrameStyle, white 0.7, magnified, and
            // activated.
            MainFrame = panel.getMenus().createSB(StringTable.MainFrameId(), TextBox.Slot.Slot2, StringTable.FrameStyle(), StringTable.GetString17(), 10f, 385f, 65f, 40f);
            if (MainFrame != null) {
                MainFrame.setExtra(StringTable.GetString334());
                MainFrame.setClr(1f, 1f, 1f, 0.7f);
                MainFrame.setMagnify(1.1f, 1.2f);
                MainFrame.setJustify(Font.Palette.Center);
                MainFrame.activate();
            } else {
                built = false;
            }
            // Footer at (15, 50), 80 by 35, on an opaque white background with text at alpha 0.5.
            FooterLabel = panel.getMenus().createSB(StringTable.FooterText(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.FooterText(), 15f, 50f, 80f, 35f);
            if (FooterLabel != null) {
                FooterLabel.setFixtures(true);
                FooterLabel.setExtra(StringTable.GetString334());
                FooterLabel.setClr(1f, 1f, 1f, 1f);
                FooterLabel.setMagnify(1f, 1f);
                FooterLabel.setJustify(Font.Palette.Center);
                FooterLabel.setTextClr(1f, 1f, 1f, 0.5f);
            } else {
                built = false;
            }
            // Title row at 10: caption from 35 to 170, value from 170 to 555, icon from 565 to
            // 600. All three are 35 high.
            TitleCaption = panel.getMenus().createSB(StringTable.TitleCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.TitleCaptionText(), 35f, 10f, 135f, 35f);
            if (TitleCaption != null) {
                TitleCaption.setFixtures(true);
                TitleCaption.setExtra(StringTable.GetString334());
                TitleCaption.setClr(0f, 0f, 0f, 0.8f);
                TitleCaption.setMagnify(1f, 1f);
                TitleCaption.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            SubtitleCaption = panel.getMenus().createSB(StringTable.SubtitleCaptionId(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 170f, 10f, 385f, 35f);
            if (SubtitleCaption != null) {
                SubtitleCaption.setFixtures(true);
                SubtitleCaption.setExtra(StringTable.GetString334());
                SubtitleCaption.setClr(0f, 0f, 0f, 0.8f);
                SubtitleCaption.setMagnify(1f, 1f);
                SubtitleCaption.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            StatusIcon = panel.getMenus().createSB(StringTable.StatusIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 10f, 35f, 35f);
            if (StatusIcon != null) {
                StatusIcon.setFixtures(true);
                StatusIcon.setExtra(StringTable.GetString334());
                StatusIcon.setClr(0f, 0f, 0f, 0.8f);
                StatusIcon.setMagnify(1f, 1f);
                StatusIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Detail row at 55, with the same columns as the title row.
            DetailCaption = panel.getMenus().createSB(StringTable.DetailCaptionId(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.DetailCaptionText(), 35f, 55f, 135f, 35f);
            if (DetailCaption != null) {
                DetailCaption.setFixtures(true);
                DetailCaption.setExtra(StringTable.GetString334());
                DetailCaption.setClr(0f, 0f, 0f, 0.8f);
                DetailCaption.setMagnify(1f, 1f);
                DetailCaption.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            DetailSubtitle = panel.getMenus().createSB(StringTable.DetailSubtitleId(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 170f, 55f, 385f, 35f);
            if (DetailSubtitle != null) {
                DetailSubtitle.setFixtures(true);
                DetailSubtitle.setExtra(StringTable.GetString334());
                DetailSubtitle.setClr(0f, 0f, 0f, 0.8f);
                DetailSubtitle.setMagnify(1f, 1f);
                DetailSubtitle.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            DetailIcon = panel.getMenus().createSB(StringTable.DetailIconId(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 55f, 35f, 35f);
            if (DetailIcon != null) {
                DetailIcon.setFixtures(true);
                DetailIcon.setExtra(StringTable.GetString334());
                DetailIcon.setClr(0f, 0f, 0f, 0.8f);
                DetailIcon.setMagnify(1f, 1f);
                DetailIcon.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Content block from 30 to 610 across and 100 to 435 down. The last row ends at 390 +
            // 35 = 425.
            ContentPanel = panel.getMenus().createSB(StringTable.ContentPanelId(), TextBox.Slot.Slot2, StringTable.ContentStyle(), StringTable.GetString17(), 30f, 100f, 580f, 335f);
            if (ContentPanel != null) {
                ContentPanel.setExtra(StringTable.GetString334());
                ContentPanel.setClr(0f, 0f, 0f, 0.8f);
                ContentPanel.setMagnify(1f, 1f);
                ContentPanel.setJustify(Font.Palette.Left);
            } else {
                built = false;
            }
            // Row n sits at 110 + 40 × (n − 1): 110 up to 390. Labels span 35 to 300, values 305
            // to 555, and icons 565 to 600.
            ItemLabel1 = panel.getMenus().createSB(StringTable.ItemLabel1Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel1Text(), 35f, 110f, 265f, 35f);
            if (ItemLabel1 != null) {
                ItemLabel1.setFixtures(true);
                ItemLabel1.setExtra(StringTable.GetString334());
                ItemLabel1.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel1.setMagnify(1f, 1f);
                ItemLabel1.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel2 = panel.getMenus().createSB(StringTable.ItemLabel2Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel2Text(), 35f, 150f, 265f, 35f);
            if (ItemLabel2 != null) {
                ItemLabel2.setFixtures(true);
                ItemLabel2.setExtra(StringTable.GetString334());
                ItemLabel2.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel2.setMagnify(1f, 1f);
                ItemLabel2.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel3 = panel.getMenus().createSB(StringTable.ItemLabel3Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel3Text(), 35f, 190f, 265f, 35f);
            if (ItemLabel3 != null) {
                ItemLabel3.setFixtures(true);
                ItemLabel3.setExtra(StringTable.GetString334());
                ItemLabel3.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel3.setMagnify(1f, 1f);
                ItemLabel3.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel4 = panel.getMenus().createSB(StringTable.ItemLabel4Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel4Text(), 35f, 230f, 265f, 35f);
            if (ItemLabel4 != null) {
                ItemLabel4.setFixtures(true);
                ItemLabel4.setExtra(StringTable.GetString334());
                ItemLabel4.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel4.setMagnify(1f, 1f);
                ItemLabel4.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel5 = panel.getMenus().createSB(StringTable.ItemLabel5Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel5Text(), 35f, 270f, 265f, 35f);
            if (ItemLabel5 != null) {
                ItemLabel5.setFixtures(true);
                ItemLabel5.setExtra(StringTable.GetString334());
                ItemLabel5.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel5.setMagnify(1f, 1f);
                ItemLabel5.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel6 = panel.getMenus().createSB(StringTable.ItemLabel6Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel6Text(), 35f, 310f, 265f, 35f);
            if (ItemLabel6 != null) {
                ItemLabel6.setFixtures(true);
                ItemLabel6.setExtra(StringTable.GetString334());
                ItemLabel6.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel6.setMagnify(1f, 1f);
                ItemLabel6.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel7 = panel.getMenus().createSB(StringTable.ItemLabel7Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel7Text(), 35f, 350f, 265f, 35f);
            if (ItemLabel7 != null) {
                ItemLabel7.setFixtures(true);
                ItemLabel7.setExtra(StringTable.GetString334());
                ItemLabel7.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel7.setMagnify(1f, 1f);
                ItemLabel7.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ItemLabel8 = panel.getMenus().createSB(StringTable.ItemLabel8Id(), TextBox.Slot.Slot2, StringTable.LabelStyle(), StringTable.ItemLabel8Text(), 35f, 390f, 265f, 35f);
            if (ItemLabel8 != null) {
                ItemLabel8.setFixtures(true);
                ItemLabel8.setExtra(StringTable.GetString334());
                ItemLabel8.setClr(0f, 0f, 0f, 0.8f);
                ItemLabel8.setMagnify(1f, 1f);
                ItemLabel8.setJustify(Font.Palette.Right);
            } else {
                built = false;
            }
            ValueCaption1 = panel.getMenus().createSB(StringTable.ValueCaption1Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 305f, 110f, 250f, 35f);
            if (ValueCaption1 != null) {
                ValueCaption1.setFixtures(true);
                ValueCaption1.setExtra(StringTable.GetString334());
                ValueCaption1.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption1.setMagnify(1f, 1f);
                ValueCaption1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon1 = panel.getMenus().createSB(StringTable.ValueIcon1Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 110f, 35f, 35f);
            if (ValueIcon1 != null) {
                ValueIcon1.setFixtures(true);
                ValueIcon1.setExtra(StringTable.GetString334());
                ValueIcon1.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon1.setMagnify(1f, 1f);
                ValueIcon1.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption2 = panel.getMenus().createSB(StringTable.ValueCaption2Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 305f, 150f, 250f, 35f);
            if (ValueCaption2 != null) {
                ValueCaption2.setFixtures(true);
                ValueCaption2.setExtra(StringTable.GetString334());
                ValueCaption2.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption2.setMagnify(1f, 1f);
                ValueCaption2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon2 = panel.getMenus().createSB(StringTable.ValueIcon2Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 150f, 35f, 35f);
            if (ValueIcon2 != null) {
                ValueIcon2.setFixtures(true);
                ValueIcon2.setExtra(StringTable.GetString334());
                ValueIcon2.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon2.setMagnify(1f, 1f);
                ValueIcon2.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption3 = panel.getMenus().createSB(StringTable.ValueCaption3Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 305f, 190f, 250f, 35f);
            if (ValueCaption3 != null) {
                ValueCaption3.setFixtures(true);
                ValueCaption3.setExtra(StringTable.GetString334());
                ValueCaption3.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption3.setMagnify(1f, 1f);
                ValueCaption3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon3 = panel.getMenus().createSB(StringTable.ValueIcon3Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 190f, 35f, 35f);
            if (ValueIcon3 != null) {
                ValueIcon3.setFixtures(true);
                ValueIcon3.setExtra(StringTable.GetString334());
                ValueIcon3.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon3.setMagnify(1f, 1f);
                ValueIcon3.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption4 = panel.getMenus().createSB(StringTable.ValueCaption4Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 305f, 230f, 250f, 35f);
            if (ValueCaption4 != null) {
                ValueCaption4.setFixtures(true);
                ValueCaption4.setExtra(StringTable.GetString334());
                ValueCaption4.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption4.setMagnify(1f, 1f);
                ValueCaption4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon4 = panel.getMenus().createSB(StringTable.ValueIcon4Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 230f, 35f, 35f);
            if (ValueIcon4 != null) {
                ValueIcon4.setFixtures(true);
                ValueIcon4.setExtra(StringTable.GetString334());
                ValueIcon4.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon4.setMagnify(1f, 1f);
                ValueIcon4.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption5 = panel.getMenus().createSB(StringTable.ValueCaption5Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 305f, 270f, 250f, 35f);
            if (ValueCaption5 != null) {
                ValueCaption5.setFixtures(true);
                ValueCaption5.setExtra(StringTable.GetString334());
                ValueCaption5.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption5.setMagnify(1f, 1f);
                ValueCaption5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon5 = panel.getMenus().createSB(StringTable.ValueIcon5Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 270f, 35f, 35f);
            if (ValueIcon5 != null) {
                ValueIcon5.setFixtures(true);
                ValueIcon5.setExtra(StringTable.GetString334());
                ValueIcon5.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon5.setMagnify(1f, 1f);
                ValueIcon5.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Row 6 again uses Slot7 with SelectorText.
            ValueCaption6 = panel.getMenus().createSB(StringTable.ValueCaption6Id(), TextBox.Slot.Slot7, StringTable.DefaultStyle(), StringTable.SelectorText(), 305f, 310f, 250f, 35f);
            if (ValueCaption6 != null) {
                ValueCaption6.setFixtures(true);
                ValueCaption6.setExtra(StringTable.GetString334());
                ValueCaption6.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption6.setMagnify(1f, 1f);
                ValueCaption6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon6 = panel.getMenus().createSB(StringTable.ValueIcon6Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 310f, 35f, 35f);
            if (ValueIcon6 != null) {
                ValueIcon6.setFixtures(true);
                ValueIcon6.setExtra(StringTable.GetString334());
                ValueIcon6.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon6.setMagnify(1f, 1f);
                ValueIcon6.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption7 = panel.getMenus().createSB(StringTable.ValueCaption7Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.SelectorText(), 305f, 350f, 250f, 35f);
            if (ValueCaption7 != null) {
                ValueCaption7.setFixtures(true);
                ValueCaption7.setExtra(StringTable.GetString334());
                ValueCaption7.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption7.setMagnify(1f, 1f);
                ValueCaption7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon7 = panel.getMenus().createSB(StringTable.ValueIcon7Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 350f, 35f, 35f);
            if (ValueIcon7 != null) {
                ValueIcon7.setFixtures(true);
                ValueIcon7.setExtra(StringTable.GetString334());
                ValueIcon7.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon7.setMagnify(1f, 1f);
                ValueIcon7.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueCaption8 = panel.getMenus().createSB(StringTable.ValueCaption8Id(), TextBox.Slot.Slot9, StringTable.DefaultStyle(), StringTable.GetString17(), 305f, 390f, 250f, 35f);
            if (ValueCaption8 != null) {
                ValueCaption8.setFixtures(true);
                ValueCaption8.setExtra(StringTable.GetString334());
                ValueCaption8.setClr(0f, 0f, 0f, 0.8f);
                ValueCaption8.setMagnify(1f, 1f);
                ValueCaption8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            ValueIcon8 = panel.getMenus().createSB(StringTable.ValueIcon8Id(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.IconGlyph(), 565f, 390f, 35f, 35f);
            if (ValueIcon8 != null) {
                ValueIcon8.setFixtures(true);
                ValueIcon8.setExtra(StringTable.GetString334());
                ValueIcon8.setClr(0f, 0f, 0f, 0.8f);
                ValueIcon8.setMagnify(1f, 1f);
                ValueIcon8.setJustify(Font.Palette.Center);
            } else {
                built = false;
            }
            // Primary action at (520, 390), 80 by 25, auto-sized and activated.
            WideLabel = panel.getMenus().createSB(StringTable.PrimaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.PrimaryAction(), 520f, 390f, 80f, 25f);
            if (WideLabel != null) {
                WideLabel.setAutoXYWH(true);
                WideLabel.setExtra(StringTable.GetString334());
                WideLabel.setClr(0f, 0f, 0f, 0.8f);
                WideLabel.setMagnify(1f, 1f);
                WideLabel.setJustify(Font.Palette.Center);
                WideLabel.activate();
            } else {
                built = false;
            }
            // Secondary action at (290, 400), 100 by 35, activated. These are the same numbers as
            // in tablet portrait.
            WideCaption = panel.getMenus().createSB(StringTable.SecondaryAction(), TextBox.Slot.Slot1, StringTable.DefaultStyle(), StringTable.SecondaryAction(), 290f, 400f, 100f, 35f);
            if (WideCaption != null) {
                WideCaption.setExtra(StringTable.GetString334());
                WideCaption.setClr(0f, 0f, 0f, 0.8f);
                WideCaption.setMagnify(1f, 1f);
                WideCaption.setJustify(Font.Palette.Center);
                WideCaption.activate();
            } else {
                built = false;
            }
            if (!built) {
                Logger.Error(StringTable.ControlsIncomplete());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Nulls CurrentPage, ActivePanel and all 35 control fields, but leaves Layout and
        /// BoundEngine as they are. It only drops references and calls nothing on the controls or
        /// the panel, so they are not destroyed or detached here. The constructors call it before
        /// attaching the host.
        /// </summary>
        public override void ClearControls() {
            CurrentPage = null;
            ActivePanel = null;
            MainFrame = null;
            FooterLabel = null;
            TitleCaption = null;
            SubtitleCaption = null;
            StatusIcon = null;
            DetailCaption = null;
            DetailSubtitle = null;
            DetailIcon = null;
            ContentPanel = null;
            ItemLabel1 = null;
            ItemLabel2 = null;
            ItemLabel3 = null;
            ItemLabel4 = null;
            ItemLabel5 = null;
            ItemLabel6 = null;
            ItemLabel7 = null;
            ItemLabel8 = null;
            ValueCaption1 = null;
            ValueIcon1 = null;
            ValueCaption2 = null;
            ValueIcon2 = null;
            ValueCaption3 = null;
            ValueIcon3 = null;
            ValueCaption4 = null;
            ValueIcon4 = null;
            ValueCaption5 = null;
            ValueIcon5 = null;
            ValueCaption6 = null;
            ValueIcon6 = null;
            ValueCaption7 = null;
            ValueIcon7 = null;
            ValueCaption8 = null;
            ValueIcon8 = null;
            WideLabel = null;
            WideCaption = null;
        }
    }
}
