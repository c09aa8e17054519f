/*
 * Builds one screen of seventeen text controls on a single panel, in one of five arrangements:
 * desktop, phone portrait, phone landscape, tablet portrait or tablet landscape. A host is
 * attached first, through a constructor, Attach or Show, which also copies the scene's device
 * profile into DeviceInfo. BuildPage or TryBuildPage then picks a page factory, creates the page
 * and passes it to the canvas builder for the request's layout; that builder creates the panel and
 * calls the matching controls builder. ApplyLayout reruns only a controls builder, on a panel the
 * caller supplies. Every builder nulls the shared fields it fills before filling them, so after
 * any build they describe only the latest arrangement.
 */
using App.Display;
using App.Packing;
using CardGame;
using Layouts;
using StringResources;

namespace App.Layouts2
{
    /// <summary>
    /// Holds the device profile, the page and panel it builds, and one reference per created text
    /// control. The data, update, input and control-edit hooks it overrides have no effect, so
    /// after a build none of these fields changes unless a builder or ClearControls runs again.
    /// </summary>
    public class ScreenLayout : PageBase
    {

        /// <summary>
        /// Device profile copied from the scene during construction or Attach. The canvas builders
        /// read its Settings.DebugBounds to decide whether to draw panel bounds; while it is null
        /// that step is skipped instead of dereferencing it.
        /// </summary>
        public DeviceProfile DeviceInfo = null;
        /// <summary>
        /// Page last returned by BuildPage. It is set to null at the start of every BuildPage call
        /// and assigned only after the page and its canvas were both created, so a failed build
        /// leaves it null rather than pointing at an earlier page.
        /// </summary>
        public Page RootPage;
        /// <summary>
        /// Panel created by the most recent canvas builder; all seventeen text controls are created
        /// on it. Each canvas builder nulls it first and leaves it null when CreatePanel fails, and
        /// BuildPage uses exactly that null to detect a failed canvas.
        /// </summary>
        public Panel Canvas;
        /// <summary>
        /// The seventeen TextBox fields from here down are filled by whichever controls builder ran
        /// last. Each builder sets all of them to null before creating anything, so a field is
        /// non-null only if its control was created on the current panel; a control that failed to
        /// create stays null while the others may still be set.
        /// </summary>
        public TextBox TitleControl;
        public TextBox HeaderControl;
        public TextBox SubtitleControl;
        public TextBox SubtitleHeader;
        public TextBox DetailControl;
        public TextBox DetailHeader;
        public TextBox ValueControl;
        public TextBox ValueHeader;
        public TextBox FooterControl;
        public TextBox FooterHeader;
        public TextBox NoteControl;
        public TextBox NoteHeader;
        public TextBox StatusControl;
        public TextBox SubmitControl;
        public TextBox CancelControl;
        public TextBox ConfirmControl;
        public TextBox CloseControl;

        /// <summary>
        /// Passes the request and host to PageBase, then resets this class's own state. In C# the
        /// base constructor runs before this body, so any of these fields assigned during base
        /// construction are cleared again by ClearControls; the page itself is not built until
        /// BuildPage or TryBuildPage is called.
        /// </summary>
        public ScreenLayout(PageRequest e, HostContext f) : base(e, f)
        {
            // ClearControls comes before Attach so that the reset cannot wipe anything Attach
            // sets; it touches neither Scene nor DeviceInfo in any case.
            this.ClearControls();
            // A null host is allowed here: Attach, which asserts that the host exists, is simply
            // skipped, and the object stays detached until Attach or Show is called later.
            if (f != null)
                this.Attach(f);
            // Covers the path where Attach was skipped but Scene was already set by the time this
            // body runs; after Attach ran, it repeats the assignment Attach just made. With
            // neither, DeviceInfo stays null and the canvas builders never draw debug bounds.
            if (Scene != null)
                this.DeviceInfo = Scene.Profile;
        }

        /// <summary>
        /// Same sequence as the constructor above, for callers that have no page request yet; only
        /// the host is passed to the base class.
        /// </summary>
        public ScreenLayout(HostContext e) : base(e)
        {
            this.ClearControls();
            if (e != null)
                this.Attach(e);
            if (Scene != null)
                this.DeviceInfo = Scene.Profile;
        }

        /// <summary>
        /// Binds this layout to a host and caches both the host's scene and that scene's device
        /// profile. It is called by both constructors and by Show, so a host can be attached more
        /// than once; each call overwrites Scene and DeviceInfo with the values of the newest host.
        /// </summary>
        public void Attach(HostContext e)
        {
            // The asserted precondition is that the host and its scene both exist, since the lines
            // below call GetScene and read the scene's Profile.
            Logger.Assert(e != null && e.GetScene() != null, StringTable.GetString17());
            // The base class attaches first; only then are Scene and DeviceInfo taken from the
            // host, so both reflect the host passed in even if the base attach set Scene
            // differently.
            base.Attach(e);
            this.Scene = e.GetScene();
            this.DeviceInfo = this.Scene.Profile;
        }

        /// <summary>
        /// Attaches to the given host and asks that host to display this layout with the supplied
        /// arguments. The result is whatever the host's Show returns; nothing here checks that a
        /// page has been built beforehand.
        /// </summary>
        public bool Show(HostContext e, ActionArgs f)
        {
            Logger.Assert(e != null, StringTable.GetString17());
            // Attaching again, even after a constructor already did, makes Scene and DeviceInfo
            // match the host that is about to display the layout.
            this.Attach(e);
            // This object is passed to the host as the thing to show, together with the caller's
            // arguments, unchanged.
            return e.Show(f, this);
        }

        /// <summary>
        /// Ignores the data object entirely; no control is refreshed from it.
        /// </summary>
        public override void OnDataChanged(object e)
        {
        }

        /// <summary>
        /// Per-update hook with no body, so nothing in this class changes from frame to frame once
        /// the controls are built.
        /// </summary>
        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Input events are accepted and dropped without any effect on the controls.
        /// </summary>
        public override void OnEvent(InputEvent e)
        {
        }

        /// <summary>
        /// Returns false for every control and edit record without inspecting either, so the caller
        /// gets the same answer whichever of the seventeen controls produced the edit.
        /// </summary>
        public override bool OnControlEvent(TextBox e, TextBox.EditRecord f)
        {
            return false;
        }

        /// <summary>
        /// Builds with the request's own page factory and turns BuildPage's page-or-null result
        /// into a bool. On success the built page is still reachable afterwards through RootPage.
        /// </summary>
        public override bool TryBuildPage(PageRequest e)
        {
            // A null request is rejected before GetPageFactory is called on it, which would
            // otherwise throw a NullReferenceException.
            if (e == null)
            {
                Logger.Error(StringTable.GetString313());
                return false;
            }
            // Passing the request's factory explicitly means BuildPage uses it directly when it
            // exists; when it is null, BuildPage asks the request again and logs an error if that
            // also yields null.
            if ((this.BuildPage(e, e.GetPageFactory())) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates a page from a factory, gives it the request's layout and builds the matching
        /// canvas and controls on it. On success the page is returned and stored in RootPage. Any
        /// failure returns null with RootPage null, and a failed canvas also clears every control
        /// field. Failures of single controls do not make it fail, because a canvas builder still
        /// returns its panel when only some controls were created.
        /// </summary>
        public Page BuildPage(PageRequest e, PageFactory f)
        {
            // Cleared before any check, so every early return below leaves RootPage null and never
            // a page from a previous call.
            this.RootPage = null;
            if (e == null)
            {
                // A null request is logged and rejected before either factory source is consulted.
                Logger.Error(StringTable.GetString313());
                return null;
            }
            PageFactory g;
            {
                // An explicit factory wins over the request's own; only when none is passed is the
                // request asked, and no factory from either source is logged as an error.
                if (f != null)
                    g = f;
                else
                {
                    g = e.GetPageFactory();
                    if (g == null)
                    {
                        Logger.Error(StringTable.GetString7776());
                        return null;
                    }
                }
            }

            // The page is created under a fixed string-table name; a null result is handled by the
            // else branch further down, which logs and returns null.
            Page h = g.CreatePage(StringTable.GetString9265());
            if (h != null)
            {
                bool i = false;
                // The page first takes the request's layout as is. Each canvas builder calls
                // SetLayout again with its own value, so for the five handled layouts the value
                // ends unchanged, while any other value is overwritten with Desktop by the
                // fallback builder below.
                h.SetLayout(e.GetLayout());
                // The checks below are separate ifs rather than else-ifs and each re-reads
                // GetLayout; while it keeps returning the same value, only one can match, so one
                // builder runs and i records that it did. For example, a PhoneLandscape request
                // fails the Desktop and PhonePortrait tests, runs BuildPhoneLandscapeCanvas and
                // sets i, so the final fallback is skipped.
                if (e.GetLayout() == DeviceProfile.Layout.Desktop)
                {
                    this.BuildDesktopCanvas(h);
                    i = true;
                }
                if (e.GetLayout() == DeviceProfile.Layout.PhonePortrait)
                {
                    this.BuildPhonePortraitCanvas(h);
                    i = true;
                }
                if (e.GetLayout() == DeviceProfile.Layout.PhoneLandscape)
                {
                    this.BuildPhoneLandscapeCanvas(h);
                    i = true;
                }
                if (e.GetLayout() == DeviceProfile.Layout.TabletPortrait)
                {
                    this.BuildTabletPortraitCanvas(h);
                    i = true;
                }
                if (e.GetLayout() == DeviceProfile.Layout.TabletLandscape)
                {
                    this.BuildTabletLandscapeCanvas(h);
                    i = true;
                }
                if (!i && e.GetLayout() == DeviceProfile.Layout.TabletPortrait)
                {
                    this.BuildPhonePortraitCanvas(h);
                    i = true;
                }
                if (!i && e.GetLayout() == DeviceProfile.Layout.TabletLandscape)
                {
                    this.BuildPhoneLandscapeCanvas(h);
                    i = true;
                }
                // Any layout value other than the five handled ones gets the desktop arrangement.
                if (!i)
                {
                    this.BuildDesktopCanvas(h);
                    i = true;
                }
                // Each canvas builder leaves Canvas null when the page could not create it.
                if (this.Canvas == null)
                {
                    // Resets RootPage, Canvas and every control field. A failed canvas returns
                    // before any controls builder runs, so this mainly drops control references
                    // left over from an earlier build.
                    this.ClearControls();
                    return null;
                }
            }
            else
            {
                // No page could be created; the method returns without touching Canvas or the
                // control fields, which keep whatever an earlier build left in them.
                Logger.Error(StringTable.GetString9266());
                return null;
            }
            // Reached only when a page exists and Canvas is non-null, whether or not every control
            // was created.
            this.RootPage = h;
            return h;
        }

        /// <summary>
        /// Rebuilds only the seventeen controls, for the given layout, on a panel the caller
        /// supplies. No page or canvas is created, and Canvas, RootPage and the page's layout are
        /// left as they are. The layout is matched with the same sequence as BuildPage, including
        /// the desktop fallback for other values.
        /// </summary>
        public bool ApplyLayout(DeviceProfile.Layout e, Panel f)
        {
            if (f == null)
            {
                // A null panel produces a warning with no message and a false result; the control
                // fields keep their previous values because no builder ran.
                Logger.Warn(null);
                return false;
            }
            // g records whether a builder was chosen. Past the null check it always ends true,
            // because the final branch picks Desktop whenever nothing else matched, and the
            // controls builders' own results are not used; which controls failed shows only in the
            // error log and in which fields are null.
            bool g = false;
            if (e == DeviceProfile.Layout.Desktop)
            {
                this.BuildDesktopControls(f);
                g = true;
            }
            if (e == DeviceProfile.Layout.PhonePortrait)
            {
                this.BuildPhonePortraitControls(f);
                g = true;
            }
            if (e == DeviceProfile.Layout.PhoneLandscape)
            {
                this.BuildPhoneLandscapeControls(f);
                g = true;
            }
            if (e == DeviceProfile.Layout.TabletPortrait)
            {
                this.BuildTabletPortraitControls(f);
                g = true;
            }
            if (e == DeviceProfile.Layout.TabletLandscape)
            {
                this.BuildTabletLandscapeControls(f);
                g = true;
            }
            if (!g && e == DeviceProfile.Layout.TabletPortrait)
            {
                this.BuildPhonePortraitControls(f);
                g = true;
            }
            if (!g && e == DeviceProfile.Layout.TabletLandscape)
            {
                this.BuildPhoneLandscapeControls(f);
                g = true;
            }
            if (!g)
            {
                this.BuildDesktopControls(f);
                g = true;
            }
            return g;
        }

        /// <summary>
        /// Creates the 640 by 480 desktop panel on the page, styles it, fills it with the desktop
        /// controls and makes this layout its owner. The page must not be null, since SetLayout is
        /// called on it without a check; BuildPage passes only a page it has already tested.
        /// Returns Canvas, or null when CreatePanel fails.
        /// </summary>
        public Panel BuildDesktopCanvas(Page e)
        {
            // Cleared first so that a failed CreatePanel leaves Canvas null, which is what
            // BuildPage tests after this returns.
            this.Canvas = null;
            // Desktop is the only arrangement whose panel neither scrolls nor clips its children.
            // It starts at Y 0 and is 480 high, while the other four start at Y 35 to 55 with
            // heights chosen so that Y plus height is again 480.
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Standard,
                X = 0.0f,
                Y = 0.0f,
                Width = 640f,
                Height = 480f,
                Alignment = Panel.PanelAlignment.TopLeft,
                Scrollable = false,
                Movable = false,
                ClipChildren = false,
                BackgroundName = StringTable.GetString1187(),
                BorderName = StringTable.GetString1187(),
                IconName = null,
                TitleName = StringTable.GetString1281(),
                FontName = StringTable.GetString334(),
                TitleFontName = StringTable.GetString9164(),
                TextFontName = StringTable.GetString2352(),
                HeaderName = null,
                FooterName = null,
                CursorName = null,
                Tag = null
            };
            // The page layout is set before the panel is created and is not undone if CreatePanel
            // fails, so the page stays marked Desktop on that failure path too.
            e.SetLayout(DeviceProfile.Layout.Desktop);
            // The panel name comes from GetString7779 and is the same in all five canvas builders,
            // so each build asks the page for a panel under the same name.
            this.Canvas = e.CreatePanel(StringTable.GetString7779(), f);
            if (this.Canvas == null)
            {
                Logger.Error(StringTable.GetString7780());
                return null;
            }
            // The panel styling that follows (colour values 0, 0, 0 and 0.8, unit scale, centred
            // alignment, zero offset) is identical in all five canvas builders; only the
            // PanelOptions and the ShowBounds flags differ between them.
            this.Canvas.SetColor(0.0f, 0f, 0f, 0.8f);
            this.Canvas.SetScale(1, 1);
            this.Canvas.SetAlignment(Font.Palette.Center);
            this.Canvas.SetOffset(0f, 0f);
            // A controls failure is logged but does not stop the build: the panel is still
            // returned, so BuildPage treats the page as built even when some control fields are
            // null.
            if (!this.BuildDesktopControls(this.Canvas))
            {
                Logger.Error(StringTable.GetString7781());
            }
            // Bounds are drawn only when a device profile exists and its DebugBounds setting is
            // on. This builder passes true for both flags; the other four pass false as the
            // second.
            if (this.DeviceInfo != null && this.DeviceInfo.Settings.DebugBounds)
                this.Canvas.ShowBounds(true, true);
            // Ownership is set last, after the controls exist, and only on the path where the
            // panel was created.
            this.Canvas.SetOwner(this);
            return this.Canvas;
        }

        /// <summary>
        /// Creates the seventeen desktop controls on panel e, each from a string-table name, a
        /// slot, two more string-table entries and four numbers, then sets font, colour, scale and
        /// alignment. A control whose Create returns null is skipped and the next one is still
        /// attempted. Returns true only when all seventeen were created.
        /// </summary>
        public bool BuildDesktopControls(Panel e)
        {
            // All control fields are nulled first, even when e turns out to be null below, so no
            // reference from a previous panel survives a rebuild.
            this.TitleControl = null;
            this.HeaderControl = null;
            this.SubtitleControl = null;
            this.SubtitleHeader = null;
            this.DetailControl = null;
            this.DetailHeader = null;
            this.ValueControl = null;
            this.ValueHeader = null;
            this.FooterControl = null;
            this.FooterHeader = null;
            this.NoteControl = null;
            this.NoteHeader = null;
            this.StatusControl = null;
            this.SubmitControl = null;
            this.CancelControl = null;
            this.ConfirmControl = null;
            this.CloseControl = null;
            // With no panel nothing can be created; every field is already null at this point and
            // false is returned after the error is logged.
            if (e == null)
            {
                Logger.Error(StringTable.GetString2927());
                return false;
            }
            // f starts true and is cleared by any control whose Create returns null; nothing sets
            // it back to true, so one failure makes the whole call return false.
            bool f = true;
            // Two numbers are written as sums: 20 + 81 gives 101 and 27 + 150.5 gives 177.5, so
            // Create receives 101, 151.25, 438 and 177.5. The title gets no UpdateLayout call,
            // like ten of the seventeen desktop controls.
            this.TitleControl = e.Controls().Create(StringTable.GetString7796(), TextBox.Slot.Slot2, StringTable.GetString6043(), StringTable.GetString17(), 20 + 81f, 151.25f, 438f, 27 + 150.5f);
            if (this.TitleControl != null)
            {
                // Every control in all five builders is given the same font, GetString334, which
                // is also the FontName in every PanelOptions.
                this.TitleControl.SetFont(StringTable.GetString334());
                this.TitleControl.SetColor(0f, 0f, 0f, 0.8f);
                this.TitleControl.SetScale(1, 1);
                this.TitleControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.HeaderControl = e.Controls().Create(StringTable.GetString9267(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9268(), 15f, 20f, 60f, 27f);
            if (this.HeaderControl != null)
            {
                // In the desktop arrangement three controls are made interactive: this one,
                // SubtitleControl and SubmitControl. Both phone arrangements mark only
                // SubmitControl and the tablet arrangements mark none, so changing which controls
                // take input means editing each builder separately.
                this.HeaderControl.SetInteractive(true);
                this.HeaderControl.SetFont(StringTable.GetString334());
                this.HeaderControl.SetColor(0f, 0f, 0f, 0.8f);
                this.HeaderControl.SetScale(1, 1);
                this.HeaderControl.SetAlignment(Font.Palette.Right);
                // Where UpdateLayout is called, it always follows font, colour, scale and
                // alignment, so it runs with the control's final styling.
                this.HeaderControl.UpdateLayout();
            }
            else
                f = false;
            this.SubtitleControl = e.Controls().Create(StringTable.GetString9269(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 70f, 20f, 60f, 27f);
            if (this.SubtitleControl != null)
            {
                this.SubtitleControl.SetInteractive(true);
                this.SubtitleControl.SetFont(StringTable.GetString334());
                this.SubtitleControl.SetColor(0f, 0f, 0f, 0.8f);
                this.SubtitleControl.SetScale(1, 1);
                this.SubtitleControl.SetAlignment(Font.Palette.Center);
                this.SubtitleControl.UpdateLayout();
            }
            else
                f = false;
            // The fourth argument here, GetString9271, is the same entry DetailControl uses as its
            // name; DetailHeader and ValueControl share GetString9273 the same way in every
            // builder, so changing one of those entries affects two controls.
            this.SubtitleHeader = e.Controls().Create(StringTable.GetString9270(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9271(), 116.95f, 381.5f, 90f, 27f);
            if (this.SubtitleHeader != null)
            {
                this.SubtitleHeader.SetFont(StringTable.GetString334());
                this.SubtitleHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.SubtitleHeader.SetScale(1, 1);
                this.SubtitleHeader.SetAlignment(Font.Palette.Right);
                this.SubtitleHeader.UpdateLayout();
            }
            else
                f = false;
            this.DetailControl = e.Controls().Create(StringTable.GetString9271(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 210f, 381.5f, 315f, 27f);
            if (this.DetailControl != null)
            {
                this.DetailControl.SetFont(StringTable.GetString334());
                this.DetailControl.SetColor(0f, 0f, 0f, 0.8f);
                this.DetailControl.SetScale(1, 1);
                this.DetailControl.SetAlignment(Font.Palette.Center);
                this.DetailControl.UpdateLayout();
            }
            else
                f = false;
            // Every desktop control created with GetString1281 as its third argument is
            // right-aligned; phone portrait switches all of those except CancelControl to left
            // alignment.
            this.DetailHeader = e.Controls().Create(StringTable.GetString9272(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9273(), 115f, 165f, 95f, 27f);
            if (this.DetailHeader != null)
            {
                this.DetailHeader.SetFont(StringTable.GetString334());
                this.DetailHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.DetailHeader.SetScale(1, 1);
                this.DetailHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            // Controls created with Slot9 and GetString1187 are centred in every builder, unlike
            // the GetString1281 controls beside them.
            this.ValueControl = e.Controls().Create(StringTable.GetString9273(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 215f, 165f, 305f, 27f);
            if (this.ValueControl != null)
            {
                this.ValueControl.SetFont(StringTable.GetString334());
                this.ValueControl.SetColor(0f, 0f, 0f, 0.8f);
                this.ValueControl.SetScale(1, 1);
                this.ValueControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.ValueHeader = e.Controls().Create(StringTable.GetString9274(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9275(), 115f, 205f, 95f, 27f);
            if (this.ValueHeader != null)
            {
                this.ValueHeader.SetFont(StringTable.GetString334());
                this.ValueHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.ValueHeader.SetScale(1, 1);
                this.ValueHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.FooterControl = e.Controls().Create(StringTable.GetString9276(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 215f, 205f, 270f, 27f);
            if (this.FooterControl != null)
            {
                this.FooterControl.SetFont(StringTable.GetString334());
                this.FooterControl.SetColor(0f, 0f, 0f, 0.8f);
                this.FooterControl.SetScale(1, 1);
                this.FooterControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // FooterHeader and StatusControl are built the same way, with Slot1, GetString1830 and
            // 25 as the third number, at 205 and 245 respectively in the second position.
            this.FooterHeader = e.Controls().Create(StringTable.GetString9277(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 495f, 205f, 25f, 27f);
            if (this.FooterHeader != null)
            {
                this.FooterHeader.SetFont(StringTable.GetString334());
                this.FooterHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.FooterHeader.SetScale(1, 1);
                this.FooterHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.NoteControl = e.Controls().Create(StringTable.GetString9278(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9279(), 115f, 245f, 95f, 27f);
            if (this.NoteControl != null)
            {
                this.NoteControl.SetFont(StringTable.GetString334());
                this.NoteControl.SetColor(0f, 0f, 0f, 0.8f);
                this.NoteControl.SetScale(1, 1);
                this.NoteControl.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.NoteHeader = e.Controls().Create(StringTable.GetString9280(), TextBox.Slot.Slot7, StringTable.GetString1187(), StringTable.GetString7804(), 215f, 245f, 270f, 27f);
            if (this.NoteHeader != null)
            {
                this.NoteHeader.SetFont(StringTable.GetString334());
                this.NoteHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.NoteHeader.SetScale(1, 1);
                this.NoteHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.StatusControl = e.Controls().Create(StringTable.GetString9281(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 495f, 245f, 25f, 27f);
            if (this.StatusControl != null)
            {
                this.StatusControl.SetFont(StringTable.GetString334());
                this.StatusControl.SetColor(0f, 0f, 0f, 0.8f);
                this.StatusControl.SetScale(1, 1);
                this.StatusControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // SubmitControl is the only control whose name and fourth argument are the same entry,
            // GetString7821, and that holds in all five builders.
            this.SubmitControl = e.Controls().Create(StringTable.GetString7821(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString7821(), 460f, 285f, 60f, 30f);
            if (this.SubmitControl != null)
            {
                this.SubmitControl.SetInteractive(true);
                this.SubmitControl.SetFont(StringTable.GetString334());
                this.SubmitControl.SetColor(0f, 0f, 0f, 0.8f);
                this.SubmitControl.SetScale(1, 1);
                this.SubmitControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // CancelControl is the one Slot1 control created with GetString1281, and it keeps
            // right alignment in every arrangement.
            this.CancelControl = e.Controls().Create(StringTable.GetString9282(), TextBox.Slot.Slot1, StringTable.GetString1281(), StringTable.GetString8327(), 330f, 285f, 50f, 30f);
            if (this.CancelControl != null)
            {
                this.CancelControl.SetFont(StringTable.GetString334());
                this.CancelControl.SetColor(0f, 0f, 0f, 0.8f);
                this.CancelControl.SetScale(1, 1);
                this.CancelControl.SetAlignment(Font.Palette.Right);
                this.CancelControl.UpdateLayout();
            }
            else
                f = false;
            this.ConfirmControl = e.Controls().Create(StringTable.GetString8315(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 265f, 285f, 50f, 30f);
            if (this.ConfirmControl != null)
            {
                this.ConfirmControl.SetFont(StringTable.GetString334());
                this.ConfirmControl.SetColor(0f, 0f, 0f, 0.8f);
                this.ConfirmControl.SetScale(1, 1);
                this.ConfirmControl.SetAlignment(Font.Palette.Center);
                this.ConfirmControl.UpdateLayout();
            }
            else
                f = false;
            this.CloseControl = e.Controls().Create(StringTable.GetString8316(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 200f, 285f, 50f, 30f);
            if (this.CloseControl != null)
            {
                this.CloseControl.SetFont(StringTable.GetString334());
                this.CloseControl.SetColor(0f, 0f, 0f, 0.8f);
                this.CloseControl.SetScale(1, 1);
                this.CloseControl.SetAlignment(Font.Palette.Center);
                this.CloseControl.UpdateLayout();
            }
            else
                f = false;
            // A single error is logged however many controls failed. Fields of the controls that
            // were created stay set, so callers should null-check each field rather than infer
            // from the false result that all are null.
            if (!f)
            {
                Logger.Error(StringTable.GetString7792());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same steps as BuildDesktopCanvas, but this panel starts at Y 50 and is 50 + 380 = 430
        /// high, so 50 + 430 ends at the same 480 as the desktop panel; it also scrolls and clips
        /// its children.
        /// </summary>
        public Panel BuildPhonePortraitCanvas(Page e)
        {
            this.Canvas = null;
            // Both phone canvases pass GetString1187 as TitleName, where the desktop and both
            // tablet canvases pass GetString1281.
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Standard,
                X = 0.0f,
                Y = 50f,
                Width = 640f,
                Height = 50 + 380f,
                Alignment = Panel.PanelAlignment.TopLeft,
                Scrollable = true,
                Movable = false,
                ClipChildren = true,
                BackgroundName = StringTable.GetString1187(),
                BorderName = StringTable.GetString1187(),
                IconName = null,
                TitleName = StringTable.GetString1187(),
                FontName = StringTable.GetString334(),
                TitleFontName = StringTable.GetString9164(),
                TextFontName = StringTable.GetString2352(),
                HeaderName = null,
                FooterName = null,
                CursorName = null,
                Tag = null
            };
            // Marks the page PhonePortrait; when called from BuildPage this equals the layout
            // already set there.
            e.SetLayout(DeviceProfile.Layout.PhonePortrait);
            this.Canvas = e.CreatePanel(StringTable.GetString7779(), f);
            if (this.Canvas == null)
            {
                Logger.Error(StringTable.GetString7780());
                return null;
            }
            this.Canvas.SetColor(0.0f, 0f, 0f, 0.8f);
            this.Canvas.SetScale(1, 1);
            this.Canvas.SetAlignment(Font.Palette.Center);
            this.Canvas.SetOffset(0f, 0f);
            if (!this.BuildPhonePortraitControls(this.Canvas))
            {
                Logger.Error(StringTable.GetString7781());
            }
            // The second ShowBounds flag is false here, unlike the desktop builder.
            if (this.DeviceInfo != null && this.DeviceInfo.Settings.DebugBounds)
                this.Canvas.ShowBounds(true, false);
            this.Canvas.SetOwner(this);
            return this.Canvas;
        }

        /// <summary>
        /// Same creation and failure rules as BuildDesktopControls, with different numbers and
        /// styling: most controls take 15 and 610 as their first and third numbers, and every
        /// GetString1281 control except CancelControl is left-aligned instead of right-aligned.
        /// </summary>
        public bool BuildPhonePortraitControls(Panel e)
        {
            this.TitleControl = null;
            this.HeaderControl = null;
            this.SubtitleControl = null;
            this.SubtitleHeader = null;
            this.DetailControl = null;
            this.DetailHeader = null;
            this.ValueControl = null;
            this.ValueHeader = null;
            this.FooterControl = null;
            this.FooterHeader = null;
            this.NoteControl = null;
            this.NoteHeader = null;
            this.StatusControl = null;
            this.SubmitControl = null;
            this.CancelControl = null;
            this.ConfirmControl = null;
            this.CloseControl = null;
            if (e == null)
            {
                Logger.Error(StringTable.GetString2927());
                return false;
            }
            var f = true;
            this.TitleControl = e.Controls().Create(StringTable.GetString7796(), TextBox.Slot.Slot2, StringTable.GetString6043(), StringTable.GetString17(), 20f, 370f, 105f, 45f);
            if (this.TitleControl != null)
            {
                // Only the title is word-wrapped in this arrangement. Phone landscape wraps seven
                // other controls but not the title, and each tablet builder wraps eleven controls,
                // again not the title.
                this.TitleControl.SetWordWrap(true);
                this.TitleControl.SetFont(StringTable.GetString334());
                this.TitleControl.SetColor(0f, 0f, 0f, 0.8f);
                this.TitleControl.SetScale(1, 1);
                this.TitleControl.SetAlignment(Font.Palette.Center);
                this.TitleControl.UpdateLayout();
            }
            else
                f = false;
            this.HeaderControl = e.Controls().Create(StringTable.GetString9267(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9268(), 15f, 5f, 610f, 20f);
            if (this.HeaderControl != null)
            {
                this.HeaderControl.SetFont(StringTable.GetString334());
                this.HeaderControl.SetColor(0f, 0f, 0f, 0.8f);
                this.HeaderControl.SetScale(1, 1);
                this.HeaderControl.SetAlignment(Font.Palette.Left);
            }
            else
                f = false;
            // 15 + 0 and 15 + 30 evaluate to 15 and 45, so Create receives 15, 30, 610 and 45;
            // DetailControl and ValueControl below are given the same 15 and 45.
            this.SubtitleControl = e.Controls().Create(StringTable.GetString9269(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 15 + 0f, 30f, 610f, 15 + 30f);
            if (this.SubtitleControl != null)
            {
                this.SubtitleControl.SetFont(StringTable.GetString334());
                this.SubtitleControl.SetColor(0f, 0f, 0f, 0.8f);
                this.SubtitleControl.SetScale(1, 1);
                this.SubtitleControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.SubtitleHeader = e.Controls().Create(StringTable.GetString9270(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9271(), 15 + 0f, 85f, 610f, 20f);
            if (this.SubtitleHeader != null)
            {
                this.SubtitleHeader.SetFont(StringTable.GetString334());
                this.SubtitleHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.SubtitleHeader.SetScale(1, 1);
                this.SubtitleHeader.SetAlignment(Font.Palette.Left);
            }
            else
                f = false;
            this.DetailControl = e.Controls().Create(StringTable.GetString9271(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 15 + 0f, 110f, 610f, 15 + 30f);
            if (this.DetailControl != null)
            {
                this.DetailControl.SetFont(StringTable.GetString334());
                this.DetailControl.SetColor(0f, 0f, 0f, 0.8f);
                this.DetailControl.SetScale(1, 1);
                this.DetailControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.DetailHeader = e.Controls().Create(StringTable.GetString9272(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9273(), 15 + 0f, 165f, 610f, 20f);
            if (this.DetailHeader != null)
            {
                this.DetailHeader.SetFont(StringTable.GetString334());
                this.DetailHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.DetailHeader.SetScale(1, 1);
                this.DetailHeader.SetAlignment(Font.Palette.Left);
            }
            else
                f = false;
            this.ValueControl = e.Controls().Create(StringTable.GetString9273(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 15 + 0f, 190f, 610f, 15 + 30f);
            if (this.ValueControl != null)
            {
                this.ValueControl.SetFont(StringTable.GetString334());
                this.ValueControl.SetColor(0f, 0f, 0f, 0.8f);
                this.ValueControl.SetScale(1, 1);
                this.ValueControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.ValueHeader = e.Controls().Create(StringTable.GetString9274(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9275(), 15 + 0f, 245f, 610f, 20f);
            if (this.ValueHeader != null)
            {
                this.ValueHeader.SetFont(StringTable.GetString334());
                this.ValueHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.ValueHeader.SetScale(1, 1);
                this.ValueHeader.SetAlignment(Font.Palette.Left);
            }
            else
                f = false;
            // FooterControl and NoteHeader take 480 as the third number instead of 610, and the
            // Slot1 controls next to them (FooterHeader and StatusControl) start at 505 with 120,
            // so 15 + 480 = 495 stays below 505.
            this.FooterControl = e.Controls().Create(StringTable.GetString9276(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 15 + 0f, 270f, 480f, 40f);
            if (this.FooterControl != null)
            {
                this.FooterControl.SetFont(StringTable.GetString334());
                this.FooterControl.SetColor(0f, 0f, 0f, 0.8f);
                this.FooterControl.SetScale(1, 1);
                this.FooterControl.SetAlignment(Font.Palette.Left);
            }
            else
                f = false;
            this.FooterHeader = e.Controls().Create(StringTable.GetString9277(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 505f, 270f, 120f, 40f);
            if (this.FooterHeader != null)
            {
                this.FooterHeader.SetFont(StringTable.GetString334());
                this.FooterHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.FooterHeader.SetScale(1, 1);
                this.FooterHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.NoteControl = e.Controls().Create(StringTable.GetString9278(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9279(), 15f, 320f, 610f, 20f);
            if (this.NoteControl != null)
            {
                this.NoteControl.SetFont(StringTable.GetString334());
                this.NoteControl.SetColor(0f, 0f, 0f, 0.8f);
                this.NoteControl.SetScale(1, 1);
                this.NoteControl.SetAlignment(Font.Palette.Left);
            }
            else
                f = false;
            this.NoteHeader = e.Controls().Create(StringTable.GetString9280(), TextBox.Slot.Slot7, StringTable.GetString1187(), StringTable.GetString7804(), 15f, 345f, 480f, 40f);
            if (this.NoteHeader != null)
            {
                this.NoteHeader.SetFont(StringTable.GetString334());
                this.NoteHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.NoteHeader.SetScale(1, 1);
                this.NoteHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.StatusControl = e.Controls().Create(StringTable.GetString9281(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 505f, 345f, 120f, 40f);
            if (this.StatusControl != null)
            {
                this.StatusControl.SetFont(StringTable.GetString334());
                this.StatusControl.SetColor(0f, 0f, 0f, 0.8f);
                this.StatusControl.SetScale(1, 1);
                this.StatusControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // 430 - 50 + 5 evaluates left to right to 385, the second number SubmitControl
            // receives; CloseControl below uses 430 - 50, which is 380.
            this.SubmitControl = e.Controls().Create(StringTable.GetString7821(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString7821(), 40f, 430 - 50 + 5f, 60f, 30f);
            if (this.SubmitControl != null)
            {
                // SubmitControl is the only interactive control here, and unlike in the desktop
                // builder it also gets UpdateLayout.
                this.SubmitControl.SetInteractive(true);
                this.SubmitControl.SetFont(StringTable.GetString334());
                this.SubmitControl.SetColor(0f, 0f, 0f, 0.8f);
                this.SubmitControl.SetScale(1, 1);
                this.SubmitControl.SetAlignment(Font.Palette.Center);
                this.SubmitControl.UpdateLayout();
            }
            else
                f = false;
            this.CancelControl = e.Controls().Create(StringTable.GetString9282(), TextBox.Slot.Slot1, StringTable.GetString1281(), StringTable.GetString8327(), 135f, 390f, 100f, 25f);
            if (this.CancelControl != null)
            {
                this.CancelControl.SetFont(StringTable.GetString334());
                this.CancelControl.SetColor(0f, 0f, 0f, 0.8f);
                this.CancelControl.SetScale(1, 1);
                this.CancelControl.SetAlignment(Font.Palette.Right);
                this.CancelControl.UpdateLayout();
            }
            else
                f = false;
            this.ConfirmControl = e.Controls().Create(StringTable.GetString8315(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 250f, 390f, 240f, 25f);
            if (this.ConfirmControl != null)
            {
                this.ConfirmControl.SetFont(StringTable.GetString334());
                this.ConfirmControl.SetColor(0f, 0f, 0f, 0.8f);
                this.ConfirmControl.SetScale(1, 1);
                this.ConfirmControl.SetAlignment(Font.Palette.Center);
                this.ConfirmControl.UpdateLayout();
            }
            else
                f = false;
            this.CloseControl = e.Controls().Create(StringTable.GetString8316(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 435f, 430 - 50f, 50f, 25f);
            if (this.CloseControl != null)
            {
                this.CloseControl.SetFont(StringTable.GetString334());
                this.CloseControl.SetColor(0f, 0f, 0f, 0.8f);
                this.CloseControl.SetScale(1, 1);
                this.CloseControl.SetAlignment(Font.Palette.Center);
                this.CloseControl.UpdateLayout();
            }
            else
                f = false;
            // As in the desktop builder, one logged error covers every failed control, and the
            // ones created remain in their fields.
            if (!f)
            {
                Logger.Error(StringTable.GetString7792());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Panel at Y 55 with height 480 - 55 = 425, so it also ends at 480; it scrolls and clips
        /// like the phone portrait panel and uses the same TitleName.
        /// </summary>
        public Panel BuildPhoneLandscapeCanvas(Page e)
        {
            this.Canvas = null;
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Standard,
                X = 0f,
                Y = 55f,
                Width = 640f,
                Height = 480 - 55f,
                Alignment = Panel.PanelAlignment.TopLeft,
                Scrollable = true,
                Movable = false,
                ClipChildren = true,
                BackgroundName = StringTable.GetString1187(),
                BorderName = StringTable.GetString1187(),
                IconName = null,
                TitleName = StringTable.GetString1187(),
                FontName = StringTable.GetString334(),
                TitleFontName = StringTable.GetString9164(),
                TextFontName = StringTable.GetString2352(),
                HeaderName = null,
                FooterName = null,
                CursorName = null,
                Tag = null
            };
            // Marks the page PhoneLandscape before the panel exists, so the page keeps that layout
            // even if CreatePanel fails.
            e.SetLayout(DeviceProfile.Layout.PhoneLandscape);
            this.Canvas = e.CreatePanel(StringTable.GetString7779(), f);
            if (this.Canvas == null)
            {
                Logger.Error(StringTable.GetString7780());
                return null;
            }
            this.Canvas.SetColor(0.0f, 0f, 0f, 0.8f);
            this.Canvas.SetScale(1, 1);
            this.Canvas.SetAlignment(Font.Palette.Center);
            this.Canvas.SetOffset(0f, 0f);
            if (!this.BuildPhoneLandscapeControls(this.Canvas))
            {
                Logger.Error(StringTable.GetString7781());
            }
            if (this.DeviceInfo != null && this.DeviceInfo.Settings.DebugBounds)
                this.Canvas.ShowBounds(true, false);
            this.Canvas.SetOwner(this);
            return this.Canvas;
        }

        /// <summary>
        /// Same rules as the other controls builders. Most controls come in pairs sharing the
        /// second number, one starting at 5 with 250 and the other at 260 with 370: SubtitleHeader
        /// and DetailControl both at 80, DetailHeader and ValueControl at 145, and so on in steps
        /// of 65.
        /// </summary>
        public bool BuildPhoneLandscapeControls(Panel e)
        {
            this.TitleControl = null;
            this.HeaderControl = null;
            this.SubtitleControl = null;
            this.SubtitleHeader = null;
            this.DetailControl = null;
            this.DetailHeader = null;
            this.ValueControl = null;
            this.ValueHeader = null;
            this.FooterControl = null;
            this.FooterHeader = null;
            this.NoteControl = null;
            this.NoteHeader = null;
            this.StatusControl = null;
            this.SubmitControl = null;
            this.CancelControl = null;
            this.ConfirmControl = null;
            this.CloseControl = null;
            if (e == null)
            {
                Logger.Error(StringTable.GetString2927());
                return false;
            }
            var f = true;
            // The title is not word-wrapped here, the reverse of phone portrait, where it is the
            // only wrapped control.
            this.TitleControl = e.Controls().Create(StringTable.GetString7796(), TextBox.Slot.Slot2, StringTable.GetString6043(), StringTable.GetString17(), 20f, 370f, 45f, 30f);
            if (this.TitleControl != null)
            {
                this.TitleControl.SetFont(StringTable.GetString334());
                this.TitleControl.SetColor(0f, 0f, 0f, 0.8f);
                this.TitleControl.SetScale(1, 1);
                this.TitleControl.SetAlignment(Font.Palette.Center);
                this.TitleControl.UpdateLayout();
            }
            else
                f = false;
            // SetWordWrap is called for seven controls in this builder: HeaderControl,
            // SubtitleControl, SubtitleHeader, DetailControl, DetailHeader, ValueControl and
            // FooterHeader. The remaining ten, the title included, get no SetWordWrap call.
            this.HeaderControl = e.Controls().Create(StringTable.GetString9267(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9268(), 5f, 15f, 250f, 50f);
            if (this.HeaderControl != null)
            {
                this.HeaderControl.SetWordWrap(true);
                this.HeaderControl.SetFont(StringTable.GetString334());
                this.HeaderControl.SetColor(0f, 0f, 0f, 0.8f);
                this.HeaderControl.SetScale(1, 1);
                this.HeaderControl.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.SubtitleControl = e.Controls().Create(StringTable.GetString9269(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 260f, 15f, 370f, 50f);
            if (this.SubtitleControl != null)
            {
                this.SubtitleControl.SetWordWrap(true);
                this.SubtitleControl.SetFont(StringTable.GetString334());
                this.SubtitleControl.SetColor(0f, 0f, 0f, 0.8f);
                this.SubtitleControl.SetScale(1, 1);
                this.SubtitleControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.SubtitleHeader = e.Controls().Create(StringTable.GetString9270(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9271(), 5f, 80f, 250f, 50f);
            if (this.SubtitleHeader != null)
            {
                this.SubtitleHeader.SetWordWrap(true);
                this.SubtitleHeader.SetFont(StringTable.GetString334());
                this.SubtitleHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.SubtitleHeader.SetScale(1, 1);
                this.SubtitleHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.DetailControl = e.Controls().Create(StringTable.GetString9271(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 260f, 80f, 370f, 50f);
            if (this.DetailControl != null)
            {
                this.DetailControl.SetWordWrap(true);
                this.DetailControl.SetFont(StringTable.GetString334());
                this.DetailControl.SetColor(0f, 0f, 0f, 0.8f);
                this.DetailControl.SetScale(1, 1);
                this.DetailControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.DetailHeader = e.Controls().Create(StringTable.GetString9272(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9273(), 5f, 145f, 250f, 50f);
            if (this.DetailHeader != null)
            {
                this.DetailHeader.SetWordWrap(true);
                this.DetailHeader.SetFont(StringTable.GetString334());
                this.DetailHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.DetailHeader.SetScale(1, 1);
                this.DetailHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.ValueControl = e.Controls().Create(StringTable.GetString9273(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 260f, 145f, 370f, 50f);
            if (this.ValueControl != null)
            {
                this.ValueControl.SetWordWrap(true);
                this.ValueControl.SetFont(StringTable.GetString334());
                this.ValueControl.SetColor(0f, 0f, 0f, 0.8f);
                this.ValueControl.SetScale(1, 1);
                this.ValueControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.ValueHeader = e.Controls().Create(StringTable.GetString9274(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9275(), 5f, 210f, 250f, 50f);
            if (this.ValueHeader != null)
            {
                this.ValueHeader.SetFont(StringTable.GetString334());
                this.ValueHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.ValueHeader.SetScale(1, 1);
                this.ValueHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.FooterControl = e.Controls().Create(StringTable.GetString9276(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 260f, 210f, 370f, 50f);
            if (this.FooterControl != null)
            {
                this.FooterControl.SetFont(StringTable.GetString334());
                this.FooterControl.SetColor(0f, 0f, 0f, 0.8f);
                this.FooterControl.SetScale(1, 1);
                this.FooterControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // FooterHeader is placed at 550, 365, away from the 210 shared by ValueHeader and
            // FooterControl, while StatusControl stays beside NoteHeader at 275.
            this.FooterHeader = e.Controls().Create(StringTable.GetString9277(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 550f, 365f, 80f, 50f);
            if (this.FooterHeader != null)
            {
                this.FooterHeader.SetWordWrap(true);
                this.FooterHeader.SetFont(StringTable.GetString334());
                this.FooterHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.FooterHeader.SetScale(1, 1);
                this.FooterHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.NoteControl = e.Controls().Create(StringTable.GetString9278(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9279(), 5f, 275f, 250f, 50f);
            if (this.NoteControl != null)
            {
                this.NoteControl.SetFont(StringTable.GetString334());
                this.NoteControl.SetColor(0f, 0f, 0f, 0.8f);
                this.NoteControl.SetScale(1, 1);
                this.NoteControl.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.NoteHeader = e.Controls().Create(StringTable.GetString9280(), TextBox.Slot.Slot7, StringTable.GetString1187(), StringTable.GetString7804(), 260f, 275f, 290f, 50f);
            if (this.NoteHeader != null)
            {
                this.NoteHeader.SetFont(StringTable.GetString334());
                this.NoteHeader.SetColor(0f, 0f, 0f, 0.8f);
                this.NoteHeader.SetScale(1, 1);
                this.NoteHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.StatusControl = e.Controls().Create(StringTable.GetString9281(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 560f, 275f, 70f, 50f);
            if (this.StatusControl != null)
            {
                this.StatusControl.SetFont(StringTable.GetString334());
                this.StatusControl.SetColor(0f, 0f, 0f, 0.8f);
                this.StatusControl.SetScale(1, 1);
                this.StatusControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // SubmitControl is the only interactive control in this arrangement and, as in phone
            // portrait, also gets UpdateLayout.
            this.SubmitControl = e.Controls().Create(StringTable.GetString7821(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString7821(), 280f, 360f, 60f, 30f);
            if (this.SubmitControl != null)
            {
                this.SubmitControl.SetInteractive(true);
                this.SubmitControl.SetFont(StringTable.GetString334());
                this.SubmitControl.SetColor(0f, 0f, 0f, 0.8f);
                this.SubmitControl.SetScale(1, 1);
                this.SubmitControl.SetAlignment(Font.Palette.Center);
                this.SubmitControl.UpdateLayout();
            }
            else
                f = false;
            // CancelControl, ConfirmControl and CloseControl share 370 and 25 as their second and
            // fourth numbers, the same second number the title uses.
            this.CancelControl = e.Controls().Create(StringTable.GetString9282(), TextBox.Slot.Slot1, StringTable.GetString1281(), StringTable.GetString8327(), 75f, 370f, 155.12f, 25f);
            if (this.CancelControl != null)
            {
                this.CancelControl.SetFont(StringTable.GetString334());
                this.CancelControl.SetColor(0f, 0f, 0f, 0.8f);
                this.CancelControl.SetScale(1, 1);
                this.CancelControl.SetAlignment(Font.Palette.Right);
                this.CancelControl.UpdateLayout();
            }
            else
                f = false;
            this.ConfirmControl = e.Controls().Create(StringTable.GetString8315(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 240f, 370f, 240f, 25f);
            if (this.ConfirmControl != null)
            {
                this.ConfirmControl.SetFont(StringTable.GetString334());
                this.ConfirmControl.SetColor(0f, 0f, 0f, 0.8f);
                this.ConfirmControl.SetScale(1, 1);
                this.ConfirmControl.SetAlignment(Font.Palette.Center);
                this.ConfirmControl.UpdateLayout();
            }
            else
                f = false;
            this.CloseControl = e.Controls().Create(StringTable.GetString8316(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 490f, 370f, 50f, 25f);
            if (this.CloseControl != null)
            {
                this.CloseControl.SetFont(StringTable.GetString334());
                this.CloseControl.SetColor(0f, 0f, 0f, 0.8f);
                this.CloseControl.SetScale(1, 1);
                this.CloseControl.SetAlignment(Font.Palette.Center);
                this.CloseControl.UpdateLayout();
            }
            else
                f = false;
            if (!f)
            {
                Logger.Error(StringTable.GetString7792());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Panel at Y 35 and 445 high, so 35 + 445 ends at 480 as well; it scrolls and clips, and
        /// uses GetString1281 as TitleName like the desktop panel.
        /// </summary>
        public Panel BuildTabletPortraitCanvas(Page e)
        {
            this.Canvas = null;
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Standard,
                X = 0f,
                Y = 35f,
                Width = 640f,
                Height = 445f,
                Alignment = Panel.PanelAlignment.TopLeft,
                Scrollable = true,
                Movable = false,
                ClipChildren = true,
                BackgroundName = StringTable.GetString1187(),
                BorderName = StringTable.GetString1187(),
                IconName = null,
                TitleName = StringTable.GetString1281(),
                FontName = StringTable.GetString334(),
                TitleFontName = StringTable.GetString9164(),
                TextFontName = StringTable.GetString2352(),
                HeaderName = null,
                FooterName = null,
                CursorName = null,
                Tag = null
            };
            e.SetLayout(DeviceProfile.Layout.TabletPortrait);
            this.Canvas = e.CreatePanel(StringTable.GetString7779(), f);
            if (this.Canvas == null)
            {
                Logger.Error(StringTable.GetString7780());
                return null;
            }
            this.Canvas.SetColor(0.0f, 0f, 0f, 0.8f);
            this.Canvas.SetScale(1, 1);
            this.Canvas.SetAlignment(Font.Palette.Center);
            this.Canvas.SetOffset(0f, 0f);
            if (!this.BuildTabletPortraitControls(this.Canvas))
            {
                Logger.Error(StringTable.GetString7781());
            }
            // Same bounds rule as the phone builders: drawn only with a profile whose DebugBounds
            // is on, and with false as the second flag.
            if (this.DeviceInfo != null && this.DeviceInfo.Settings.DebugBounds)
                this.Canvas.ShowBounds(true, false);
            this.Canvas.SetOwner(this);
            return this.Canvas;
        }

        /// <summary>
        /// Same creation and failure rules as the other controls builders, but every control is
        /// styled with 0.74 as the last colour value and 0.9 scale on both axes, instead of 0.8 and
        /// 1. No control here is made interactive and none calls UpdateLayout.
        /// </summary>
        public bool BuildTabletPortraitControls(Panel e)
        {
            this.TitleControl = null;
            this.HeaderControl = null;
            this.SubtitleControl = null;
            this.SubtitleHeader = null;
            this.DetailControl = null;
            this.DetailHeader = null;
            this.ValueControl = null;
            this.ValueHeader = null;
            this.FooterControl = null;
            this.FooterHeader = null;
            this.NoteControl = null;
            this.NoteHeader = null;
            this.StatusControl = null;
            this.SubmitControl = null;
            this.CancelControl = null;
            this.ConfirmControl = null;
            this.CloseControl = null;
            if (e == null)
            {
                Logger.Error(StringTable.GetString2927());
                return false;
            }
            var f = true;
            // The title receives 20, 5, 600 and 325, far larger third and fourth numbers than any
            // other control in this builder, and it is created before all the others on the panel.
            this.TitleControl = e.Controls().Create(StringTable.GetString7796(), TextBox.Slot.Slot2, StringTable.GetString6043(), StringTable.GetString17(), 20f, 5f, 600f, 325f);
            if (this.TitleControl != null)
            {
                this.TitleControl.SetFont(StringTable.GetString334());
                // Only the controls are dimmed and scaled down; the canvas this builder is called
                // with keeps 0.8 and unit scale from BuildTabletPortraitCanvas.
                this.TitleControl.SetColor(0f, 0f, 0f, 0.74f);
                this.TitleControl.SetScale(0.9f, 0.9f);
                this.TitleControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // 5f + 25f evaluates to 30, the fourth number passed to every control here except the
            // title.
            this.HeaderControl = e.Controls().Create(StringTable.GetString9267(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9268(), 30f, 15f, 200f, 5f + 25f);
            if (this.HeaderControl != null)
            {
                this.HeaderControl.SetWordWrap(true);
                this.HeaderControl.SetFont(StringTable.GetString334());
                this.HeaderControl.SetColor(0f, 0f, 0f, 0.74f);
                this.HeaderControl.SetScale(0.9f, 0.9f);
                this.HeaderControl.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            // The second number 15.01 differs from HeaderControl's 15 by a hundredth;
            // ConfirmControl below likewise takes 240.01 beside CancelControl's 240.
            this.SubtitleControl = e.Controls().Create(StringTable.GetString9269(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 230f, 15.01f, 375f, 5f + 25f);
            if (this.SubtitleControl != null)
            {
                this.SubtitleControl.SetWordWrap(true);
                this.SubtitleControl.SetFont(StringTable.GetString334());
                this.SubtitleControl.SetColor(0f, 0f, 0f, 0.74f);
                this.SubtitleControl.SetScale(0.9f, 0.9f);
                this.SubtitleControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // 55f + 5f gives 60, the same second number DetailControl receives as a literal.
            this.SubtitleHeader = e.Controls().Create(StringTable.GetString9270(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9271(), 30f, 55f + 5f, 140f, 5f + 25f);
            if (this.SubtitleHeader != null)
            {
                this.SubtitleHeader.SetWordWrap(true);
                this.SubtitleHeader.SetFont(StringTable.GetString334());
                this.SubtitleHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.SubtitleHeader.SetScale(0.9f, 0.9f);
                this.SubtitleHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.DetailControl = e.Controls().Create(StringTable.GetString9271(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 170f, 60f, 435f, 5f + 25f);
            if (this.DetailControl != null)
            {
                this.DetailControl.SetWordWrap(true);
                this.DetailControl.SetFont(StringTable.GetString334());
                this.DetailControl.SetColor(0f, 0f, 0f, 0.74f);
                this.DetailControl.SetScale(0.9f, 0.9f);
                this.DetailControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.DetailHeader = e.Controls().Create(StringTable.GetString9272(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9273(), 30f, 105f, 140f, 5f + 25f);
            if (this.DetailHeader != null)
            {
                this.DetailHeader.SetWordWrap(true);
                this.DetailHeader.SetFont(StringTable.GetString334());
                this.DetailHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.DetailHeader.SetScale(0.9f, 0.9f);
                this.DetailHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.ValueControl = e.Controls().Create(StringTable.GetString9273(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 170f, 105f, 435f, 5f + 25f);
            if (this.ValueControl != null)
            {
                this.ValueControl.SetWordWrap(true);
                this.ValueControl.SetFont(StringTable.GetString334());
                this.ValueControl.SetColor(0f, 0f, 0f, 0.74f);
                this.ValueControl.SetScale(0.9f, 0.9f);
                this.ValueControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.ValueHeader = e.Controls().Create(StringTable.GetString9274(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9275(), 30f, 150f, 140f, 5f + 25f);
            if (this.ValueHeader != null)
            {
                this.ValueHeader.SetFont(StringTable.GetString334());
                this.ValueHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.ValueHeader.SetScale(0.9f, 0.9f);
                this.ValueHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.FooterControl = e.Controls().Create(StringTable.GetString9276(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 170f, 150f, 370f, 5f + 25f);
            if (this.FooterControl != null)
            {
                this.FooterControl.SetFont(StringTable.GetString334());
                this.FooterControl.SetColor(0f, 0f, 0f, 0.74f);
                this.FooterControl.SetScale(0.9f, 0.9f);
                this.FooterControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.FooterHeader = e.Controls().Create(StringTable.GetString9277(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 555f, 150f, 50f, 5f + 25f);
            if (this.FooterHeader != null)
            {
                this.FooterHeader.SetWordWrap(true);
                this.FooterHeader.SetFont(StringTable.GetString334());
                this.FooterHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.FooterHeader.SetScale(0.9f, 0.9f);
                this.FooterHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.NoteControl = e.Controls().Create(StringTable.GetString9278(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9279(), 30f, 195f, 140f, 5f + 25f);
            if (this.NoteControl != null)
            {
                this.NoteControl.SetFont(StringTable.GetString334());
                this.NoteControl.SetColor(0f, 0f, 0f, 0.74f);
                this.NoteControl.SetScale(0.9f, 0.9f);
                this.NoteControl.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.NoteHeader = e.Controls().Create(StringTable.GetString9280(), TextBox.Slot.Slot7, StringTable.GetString1187(), StringTable.GetString7804(), 170f, 195f, 370f, 5f + 25f);
            if (this.NoteHeader != null)
            {
                this.NoteHeader.SetFont(StringTable.GetString334());
                this.NoteHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.NoteHeader.SetScale(0.9f, 0.9f);
                this.NoteHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.StatusControl = e.Controls().Create(StringTable.GetString9281(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 555f, 195f, 50f, 5f + 25f);
            if (this.StatusControl != null)
            {
                this.StatusControl.SetFont(StringTable.GetString334());
                this.StatusControl.SetColor(0f, 0f, 0f, 0.74f);
                this.StatusControl.SetScale(0.9f, 0.9f);
                this.StatusControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // 255f + 30f gives 285, so SubmitControl's second number follows the 240 used by
            // CancelControl, ConfirmControl (240.01) and CloseControl, whose 255f - 15f also
            // evaluates to 240.
            this.SubmitControl = e.Controls().Create(StringTable.GetString7821(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString7821(), 520f, 255f + 30f, 85f, 30f);
            if (this.SubmitControl != null)
            {
                this.SubmitControl.SetWordWrap(true);
                this.SubmitControl.SetFont(StringTable.GetString334());
                this.SubmitControl.SetColor(0f, 0f, 0f, 0.74f);
                this.SubmitControl.SetScale(0.9f, 0.9f);
                this.SubmitControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.CancelControl = e.Controls().Create(StringTable.GetString9282(), TextBox.Slot.Slot1, StringTable.GetString1281(), StringTable.GetString8327(), 30f, 240f, 140f, 5f + 25f);
            if (this.CancelControl != null)
            {
                // In both tablet builders CancelControl, ConfirmControl, CloseControl and
                // SubmitControl are all word-wrapped, which neither phone builder does.
                this.CancelControl.SetWordWrap(true);
                this.CancelControl.SetFont(StringTable.GetString334());
                this.CancelControl.SetColor(0f, 0f, 0f, 0.74f);
                this.CancelControl.SetScale(0.9f, 0.9f);
                this.CancelControl.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.ConfirmControl = e.Controls().Create(StringTable.GetString8315(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 170f, 240.01f, 370f, 5f + 25f);
            if (this.ConfirmControl != null)
            {
                this.ConfirmControl.SetWordWrap(true);
                this.ConfirmControl.SetFont(StringTable.GetString334());
                this.ConfirmControl.SetColor(0f, 0f, 0f, 0.74f);
                this.ConfirmControl.SetScale(0.9f, 0.9f);
                this.ConfirmControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.CloseControl = e.Controls().Create(StringTable.GetString8316(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 555f, 255f - 15f, 50f, 5f + 25f);
            if (this.CloseControl != null)
            {
                this.CloseControl.SetWordWrap(true);
                this.CloseControl.SetFont(StringTable.GetString334());
                this.CloseControl.SetColor(0f, 0f, 0f, 0.74f);
                this.CloseControl.SetScale(0.9f, 0.9f);
                this.CloseControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            if (!f)
            {
                Logger.Error(StringTable.GetString7792());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Panel at Y 40 and 480 - 40 = 440 high, so it ends at 480; apart from Y, height and the
        /// layout value it matches the tablet portrait canvas, TitleName included.
        /// </summary>
        public Panel BuildTabletLandscapeCanvas(Page e)
        {
            this.Canvas = null;
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Standard,
                X = 0f,
                Y = 40f,
                Width = 640f,
                Height = 480f - 40f,
                Alignment = Panel.PanelAlignment.TopLeft,
                Scrollable = true,
                Movable = false,
                ClipChildren = true,
                BackgroundName = StringTable.GetString1187(),
                BorderName = StringTable.GetString1187(),
                IconName = null,
                TitleName = StringTable.GetString1281(),
                FontName = StringTable.GetString334(),
                TitleFontName = StringTable.GetString9164(),
                TextFontName = StringTable.GetString2352(),
                HeaderName = null,
                FooterName = null,
                CursorName = null,
                Tag = null
            };
            e.SetLayout(DeviceProfile.Layout.TabletLandscape);
            this.Canvas = e.CreatePanel(StringTable.GetString7779(), f);
            if (this.Canvas == null)
            {
                Logger.Error(StringTable.GetString7780());
                return null;
            }
            this.Canvas.SetColor(0.0f, 0f, 0f, 0.8f);
            this.Canvas.SetScale(1, 1);
            this.Canvas.SetAlignment(Font.Palette.Center);
            this.Canvas.SetOffset(0f, 0f);
            if (!this.BuildTabletLandscapeControls(this.Canvas))
            {
                Logger.Error(StringTable.GetString7781());
            }
            if (this.DeviceInfo != null && this.DeviceInfo.Settings.DebugBounds)
                this.Canvas.ShowBounds(true, false);
            this.Canvas.SetOwner(this);
            return this.Canvas;
        }

        /// <summary>
        /// Uses the same reduced colour and scale as tablet portrait, again with no interactive
        /// control and no UpdateLayout call. Every control except the title takes 35 as its fourth
        /// number, and the second numbers step by 45: 20, 65, 110, 155, 200 and 245.
        /// </summary>
        public bool BuildTabletLandscapeControls(Panel e)
        {
            this.TitleControl = null;
            this.HeaderControl = null;
            this.SubtitleControl = null;
            this.SubtitleHeader = null;
            this.DetailControl = null;
            this.DetailHeader = null;
            this.ValueControl = null;
            this.ValueHeader = null;
            this.FooterControl = null;
            this.FooterHeader = null;
            this.NoteControl = null;
            this.NoteHeader = null;
            this.StatusControl = null;
            this.SubmitControl = null;
            this.CancelControl = null;
            this.ConfirmControl = null;
            this.CloseControl = null;
            if (e == null)
            {
                Logger.Error(StringTable.GetString2927());
                return false;
            }
            var f = true;
            // The title spans 15, 5, 610 and 290, covering the first and third numbers of every
            // other control in this builder.
            this.TitleControl = e.Controls().Create(StringTable.GetString7796(), TextBox.Slot.Slot2, StringTable.GetString6043(), StringTable.GetString17(), 15f, 5f, 610f, 290f);
            if (this.TitleControl != null)
            {
                this.TitleControl.SetFont(StringTable.GetString334());
                this.TitleControl.SetColor(0f, 0f, 0f, 0.74f);
                this.TitleControl.SetScale(0.9f, 0.9f);
                this.TitleControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.HeaderControl = e.Controls().Create(StringTable.GetString9267(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9268(), 25f, 20f, 170f, 35f);
            if (this.HeaderControl != null)
            {
                this.HeaderControl.SetWordWrap(true);
                this.HeaderControl.SetFont(StringTable.GetString334());
                this.HeaderControl.SetColor(0f, 0f, 0f, 0.74f);
                this.HeaderControl.SetScale(0.9f, 0.9f);
                this.HeaderControl.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.SubtitleControl = e.Controls().Create(StringTable.GetString9269(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 200f, 20f, 415f, 35f);
            if (this.SubtitleControl != null)
            {
                this.SubtitleControl.SetWordWrap(true);
                this.SubtitleControl.SetFont(StringTable.GetString334());
                this.SubtitleControl.SetColor(0f, 0f, 0f, 0.74f);
                this.SubtitleControl.SetScale(0.9f, 0.9f);
                this.SubtitleControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.SubtitleHeader = e.Controls().Create(StringTable.GetString9270(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9271(), 25f, 65f, 170f, 35f);
            if (this.SubtitleHeader != null)
            {
                this.SubtitleHeader.SetWordWrap(true);
                this.SubtitleHeader.SetFont(StringTable.GetString334());
                this.SubtitleHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.SubtitleHeader.SetScale(0.9f, 0.9f);
                this.SubtitleHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.DetailControl = e.Controls().Create(StringTable.GetString9271(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 200f, 65f, 415f, 35f);
            if (this.DetailControl != null)
            {
                this.DetailControl.SetWordWrap(true);
                this.DetailControl.SetFont(StringTable.GetString334());
                this.DetailControl.SetColor(0f, 0f, 0f, 0.74f);
                this.DetailControl.SetScale(0.9f, 0.9f);
                this.DetailControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // 45f + 40f + 25f gives 110 for both DetailHeader and ValueControl, 45 above the 65 of
            // the pair before and 45 below the 155 of the pair after.
            this.DetailHeader = e.Controls().Create(StringTable.GetString9272(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9273(), 25f, 45f + 40f + 25f, 170f, 35f);
            if (this.DetailHeader != null)
            {
                this.DetailHeader.SetWordWrap(true);
                this.DetailHeader.SetFont(StringTable.GetString334());
                this.DetailHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.DetailHeader.SetScale(0.9f, 0.9f);
                this.DetailHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.ValueControl = e.Controls().Create(StringTable.GetString9273(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 200f, 45f + 40f + 25f, 415f, 35f);
            if (this.ValueControl != null)
            {
                this.ValueControl.SetWordWrap(true);
                this.ValueControl.SetFont(StringTable.GetString334());
                this.ValueControl.SetColor(0f, 0f, 0f, 0.74f);
                this.ValueControl.SetScale(0.9f, 0.9f);
                this.ValueControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.ValueHeader = e.Controls().Create(StringTable.GetString9274(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9275(), 25f, 155f, 170f, 35f);
            if (this.ValueHeader != null)
            {
                this.ValueHeader.SetFont(StringTable.GetString334());
                this.ValueHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.ValueHeader.SetScale(0.9f, 0.9f);
                this.ValueHeader.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.FooterControl = e.Controls().Create(StringTable.GetString9276(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 200f, 155f, 365f, 35f);
            if (this.FooterControl != null)
            {
                this.FooterControl.SetFont(StringTable.GetString334());
                this.FooterControl.SetColor(0f, 0f, 0f, 0.74f);
                this.FooterControl.SetScale(0.9f, 0.9f);
                this.FooterControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.FooterHeader = e.Controls().Create(StringTable.GetString9277(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 575f, 155f, 40f, 35f);
            if (this.FooterHeader != null)
            {
                this.FooterHeader.SetWordWrap(true);
                this.FooterHeader.SetFont(StringTable.GetString334());
                this.FooterHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.FooterHeader.SetScale(0.9f, 0.9f);
                this.FooterHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.NoteControl = e.Controls().Create(StringTable.GetString9278(), TextBox.Slot.Slot2, StringTable.GetString1281(), StringTable.GetString9279(), 25f, 200f, 170f, 35f);
            if (this.NoteControl != null)
            {
                this.NoteControl.SetFont(StringTable.GetString334());
                this.NoteControl.SetColor(0f, 0f, 0f, 0.74f);
                this.NoteControl.SetScale(0.9f, 0.9f);
                this.NoteControl.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.NoteHeader = e.Controls().Create(StringTable.GetString9280(), TextBox.Slot.Slot7, StringTable.GetString1187(), StringTable.GetString7804(), 200f, 200f, 365f, 35f);
            if (this.NoteHeader != null)
            {
                this.NoteHeader.SetFont(StringTable.GetString334());
                this.NoteHeader.SetColor(0f, 0f, 0f, 0.74f);
                this.NoteHeader.SetScale(0.9f, 0.9f);
                this.NoteHeader.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.StatusControl = e.Controls().Create(StringTable.GetString9281(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 575f, 200f, 40f, 35f);
            if (this.StatusControl != null)
            {
                this.StatusControl.SetFont(StringTable.GetString334());
                this.StatusControl.SetColor(0f, 0f, 0f, 0.74f);
                this.StatusControl.SetScale(0.9f, 0.9f);
                this.StatusControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // SubmitControl and CancelControl share 245 with ConfirmControl and CloseControl, the
            // last step of that 45 sequence.
            this.SubmitControl = e.Controls().Create(StringTable.GetString7821(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString7821(), 25f, 245f, 70f, 35f);
            if (this.SubmitControl != null)
            {
                this.SubmitControl.SetWordWrap(true);
                this.SubmitControl.SetFont(StringTable.GetString334());
                this.SubmitControl.SetColor(0f, 0f, 0f, 0.74f);
                this.SubmitControl.SetScale(0.9f, 0.9f);
                this.SubmitControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.CancelControl = e.Controls().Create(StringTable.GetString9282(), TextBox.Slot.Slot1, StringTable.GetString1281(), StringTable.GetString8327(), 115f, 245f, 80f, 35f);
            if (this.CancelControl != null)
            {
                this.CancelControl.SetWordWrap(true);
                this.CancelControl.SetFont(StringTable.GetString334());
                this.CancelControl.SetColor(0f, 0f, 0f, 0.74f);
                this.CancelControl.SetScale(0.9f, 0.9f);
                this.CancelControl.SetAlignment(Font.Palette.Right);
            }
            else
                f = false;
            this.ConfirmControl = e.Controls().Create(StringTable.GetString8315(), TextBox.Slot.Slot9, StringTable.GetString1187(), StringTable.GetString200(), 200f, 245f, 365f, 35f);
            if (this.ConfirmControl != null)
            {
                this.ConfirmControl.SetWordWrap(true);
                this.ConfirmControl.SetFont(StringTable.GetString334());
                this.ConfirmControl.SetColor(0f, 0f, 0f, 0.74f);
                this.ConfirmControl.SetScale(0.9f, 0.9f);
                this.ConfirmControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            this.CloseControl = e.Controls().Create(StringTable.GetString8316(), TextBox.Slot.Slot1, StringTable.GetString1187(), StringTable.GetString1830(), 575f, 245f, 40f, 35f);
            if (this.CloseControl != null)
            {
                this.CloseControl.SetWordWrap(true);
                this.CloseControl.SetFont(StringTable.GetString334());
                this.CloseControl.SetColor(0f, 0f, 0f, 0.74f);
                this.CloseControl.SetScale(0.9f, 0.9f);
                this.CloseControl.SetAlignment(Font.Palette.Center);
            }
            else
                f = false;
            // As in the other builders, a single error stands for any number of failed controls
            // and the created ones stay in their fields.
            if (!f)
            {
                Logger.Error(StringTable.GetString7792());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets every reference this class keeps to built objects: RootPage, Canvas and all
        /// seventeen control fields. Only the references are dropped; nothing here removes the
        /// panel or controls from a page. DeviceInfo and Scene are kept, so a cleared layout stays
        /// attached to its host and can be built again. Called first by both constructors and by
        /// BuildPage when no canvas was created.
        /// </summary>
        public override void ClearControls()
        {
            // Unlike the controls builders, this also clears RootPage and Canvas, so after it runs
            // no field points at anything from a previous build.
            this.RootPage = null;
            this.Canvas = null;
            this.TitleControl = null;
            this.HeaderControl = null;
            this.SubtitleControl = null;
            this.SubtitleHeader = null;
            this.DetailControl = null;
            this.DetailHeader = null;
            this.ValueControl = null;
            this.ValueHeader = null;
            this.FooterControl = null;
            this.FooterHeader = null;
            this.NoteControl = null;
            this.NoteHeader = null;
            this.StatusControl = null;
            this.SubmitControl = null;
            this.CancelControl = null;
            this.ConfirmControl = null;
            this.CloseControl = null;
        }
    }
}
