/*
 * Builds a page whose single panel holds sixteen text boxes, laid out in one of five arrangements:
 * desktop, phone portrait, phone landscape, tablet portrait and tablet landscape. TryBuildPage or
 * CreatePage gets the page from a page factory and hands it to the matching Create...Panel method.
 * That method makes and styles the panel, then calls the matching Populate... method, which
 * creates the text boxes into the public fields. ApplyLayout reruns only a Populate... method on a
 * panel that already exists. Host comes from aJR once a host context is attached, and its YO.aCx
 * flag decides whether each panel gets the extra Panel.A(true, ...) call.
 */
namespace App.Layouts
{
    using System;
    using App.Display;
    using App.Packing;
    using CardGame;
    using global::Layouts;
    using StringResources;

    /// <summary>
    /// Keeps its page, panel and text boxes in public fields so callers can read them after a
    /// build. Every build, populate or clear overwrites these fields, so they reflect only the most
    /// recent one.
    /// </summary>
    public class ResponsivePage : PageBase
    {
        /// <summary>
        /// Device profile copied from aJR.aHW. It stays null until a context is attached or aJR
        /// already holds a value. While it is null, the Create...Panel methods skip their
        /// Panel.A(true, ...) call.
        /// </summary>
        public DeviceProfile Host;

        /// <summary>
        /// Page made by the last CreatePage call. CreatePage and ClearControls both set it to null,
        /// so it is null after any failed build.
        /// </summary>
        public Page Page;

        /// <summary>
        /// Panel made by the last Create...Panel call, or null when the page could not create it.
        /// ApplyLayout reads its own argument and leaves this field alone.
        /// </summary>
        public Panel Panel;
        /// <summary>
        /// These text box fields are filled by whichever Populate... method ran last. Each is null
        /// if its own creation failed or if no populate has run since the last clear.
        /// </summary>
        public CardGame.TextBox Heading;
        public CardGame.TextBox Caption;
        public CardGame.TextBox Note;
        public CardGame.TextBox Body;
        public CardGame.TextBox Footer;
        public CardGame.TextBox Badge;
        public CardGame.TextBox Hint;
        public CardGame.TextBox Tag;
        public CardGame.TextBox Detail;
        public CardGame.TextBox Summary;
        public CardGame.TextBox Action;
        public CardGame.TextBox Banner;
        public CardGame.TextBox Footnote;
        public CardGame.TextBox Icon;
        public CardGame.TextBox Logo;
        public CardGame.TextBox Legal;

        /// <summary>
        /// Clears all control fields, attaches f when it is given, then copies aJR.aHW into Host.
        /// The request e goes only to the base constructor and no page is built here, so
        /// TryBuildPage or CreatePage must still be called.
        /// </summary>
        public ResponsivePage(PageRequest e, HostContext f) : base(e, f)
        {
            // Reset before the attach, so a null f leaves Host null unless aJR already holds a
            // value.
            Host = null;
            ClearControls();
            if (f != null)
            {
                Attach(f);
            }
            // Covers the case where f was null but aJR is already set. When Attach did run, this
            // repeats the assignment it made.
            if (aJR != null)
            {
                Host = aJR.aHW;
            }
        }

        /// <summary>
        /// Same sequence as the request-taking constructor, with the context only.
        /// </summary>
        public ResponsivePage(HostContext e) : base(e)
        {
            Host = null;
            ClearControls();
            if (e != null)
            {
                Attach(e);
            }
            if (aJR != null)
            {
                Host = aJR.aHW;
            }
        }

        /// <summary>
        /// Declared with new rather than override, so it hides PageBase.Attach. A call made through
        /// a PageBase-typed reference runs only the base version and skips these lines, leaving aJR
        /// and Host as they were. Call it on a ResponsivePage reference whenever Host must follow
        /// the context.
        /// </summary>
        public new void Attach(HostContext e)
        {
            // Checks through Logger.B that e and e.C() are both non-null. The lines after it
            // dereference both, so they depend on that holding.
            Logger.B(e != null && e.C() != null, StringTable.GetString17());
            // The base attach runs first, before aJR and Host are replaced from e.C().
            base.Attach(e);
            aJR = e.C();
            // Read from the aJR just assigned, so Host matches the context attached last.
            Host = aJR.aHW;
        }

        /// <summary>
        /// Attaches e, then returns whatever e.A reports for the options f and this page. The check
        /// here tests only e, while Attach also checks e.C().
        /// </summary>
        public bool AttachWithOptions(HostContext e, ActionArgs f)
        {
            Logger.B(e != null, StringTable.GetString17());
            Attach(e);
            return e.A(f, this);
        }
        /// <summary>
        /// Data changes get no reaction on this page.
        /// </summary>
        public override void OnDataChanged(object e)
        {
        }

        /// <summary>
        /// The per-update hook is empty, so nothing on this page is refreshed each update.
        /// </summary>
        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Input events are ignored at this level.
        /// </summary>
        public override void OnEvent(InputEvent e)
        {
        }

        /// <summary>
        /// Returns false for every text box and edit record, so no control event is reported as
        /// taken by this page.
        /// </summary>
        public override bool OnControlEvent(CardGame.TextBox e, TextBox.EditRecord f)
        {
            return false;
        }

        /// <summary>
        /// Builds the page with the request's own factory, e.N(). Returns true only when CreatePage
        /// returns a page. Panel or text box failures inside that call are logged but do not change
        /// the result.
        /// </summary>
        public override bool TryBuildPage(PageRequest e)
        {
            // A null request is logged with GetString313 before e.N() could be called on it.
            if (e == null)
            {
                Logger.h(StringTable.GetString313());
                return false;
            }
            // When e.N() gives null here, CreatePage calls e.N() again as its fallback. If that
            // also gives null, it logs BwO and returns null, so this method returns false.
            if (CreatePage(e, e.N()) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Makes a page from factory f, or from e.N() when f is null, sets its layout to e.b() and
        /// builds the panel for that layout. Page is nulled first and assigned only at the end, so
        /// it stays null on every early return. The Create...Panel result is not checked, so the
        /// page is stored and returned even when its panel could not be made.
        /// </summary>
        public Page CreatePage(PageRequest e, PageFactory f)
        {
            // Cleared first so a failed call never leaves the previous page in Page.
            Page = null;
            if (e == null)
            {
                Logger.h(StringTable.GetString313());
                return null;
            }
            // g is the factory actually used. An explicit f takes precedence over the request's
            // own.
            PageFactory g;
            if (f != null)
            {
                g = f;
            }
            else
            {
                // Fallback to the request's factory. A null one is logged with BwO and no page is
                // attempted.
                g = e.N();
                if (g == null)
                {
                    Logger.h(StringTable.BwO());
                    return null;
                }
            }

            // The page is requested under the bke() string, the same string each Create...Panel
            // method puts into its options as bPJ.
            Page h = g.A(StringTable.bke());
            if (h != null)
            {
                bool i = false;
                // The page gets the request's layout before any panel exists. The chosen builder
                // then sets the layout again with its own value. The two differ only when the
                // default branch below picks desktop for a layout value with no branch of its own.
                h.A(e.b());
                // Each of the five known layouts goes to its own builder, and i records that one
                // has run. Example: with e.b() == PhoneLandscape, CreatePhoneLandscapePanel runs
                // and sets i, and the default branch below is skipped.
                if (e.b() == DeviceProfile.Layout.Desktop)
                {
                    CreateDesktopPanel(h);
                    i = true;
                }
                if (e.b() == DeviceProfile.Layout.PhonePortrait)
                {
                    CreatePhonePortraitPanel(h);
                    i = true;
                }
                if (e.b() == DeviceProfile.Layout.PhoneLandscape)
                {
                    CreatePhoneLandscapePanel(h);
                    i = true;
                }
                if (e.b() == DeviceProfile.Layout.TabletPortrait)
                {
                    CreateTabletPortraitPanel(h);
                    i = true;
                }
                if (e.b() == DeviceProfile.Layout.TabletLandscape)
                {
                    CreateTabletLandscapePanel(h);
                    i = true;
                }
                if (!i && e.b() == DeviceProfile.Layout.TabletPortrait)
                {
                    CreatePhonePortraitPanel(h);
                    i = true;
                }
                if (!i && e.b() == DeviceProfile.Layout.TabletLandscape)
                {
                    CreatePhoneLandscapePanel(h);
                    i = true;
                }
                // Any layout value other than the five above falls through to the desktop builder,
                // which then sets the page's layout to Desktop.
                if (!i)
                {
                    CreateDesktopPanel(h);
                    i = true;
                }
            }
            else
            {
                // A null page from the factory is logged with bkF. The method returns null and
                // Page stays null.
                Logger.h(StringTable.bkF());
                return null;
            }
            // Assigned only after a builder has run, so Panel and the text box fields are set
            // before Page is.
            Page = h;
            return h;
        }

        /// <summary>
        /// Fills an existing panel f with the text boxes for layout e, using the same
        /// layout-to-method mapping as CreatePage, including the desktop default for unmatched
        /// values. Unlike the Create...Panel methods, it creates no panel, sets no page layout and
        /// applies no panel styling.
        /// </summary>
        public bool ApplyLayout(DeviceProfile.Layout e, Panel f)
        {
            // A null panel is reported through Logger.L with a null argument. This is the only
            // path that returns false.
            if (f == null)
            {
                Logger.L(null);
                return false;
            }
            // g is set on every path below and the Populate... results are discarded. Any non-null
            // f therefore returns true, even when some text boxes failed, so look at the fields
            // for nulls.
            bool g = false;
            if (e == DeviceProfile.Layout.Desktop)
            {
                PopulateDesktop(f);
                g = true;
            }
            if (e == DeviceProfile.Layout.PhonePortrait)
            {
                PopulatePhonePortrait(f);
                g = true;
            }
            if (e == DeviceProfile.Layout.PhoneLandscape)
            {
                PopulatePhoneLandscape(f);
                g = true;
            }
            if (e == DeviceProfile.Layout.TabletPortrait)
            {
                PopulateTabletPortrait(f);
                g = true;
            }
            if (e == DeviceProfile.Layout.TabletLandscape)
            {
                PopulateTabletLandscape(f);
                g = true;
            }
            if (!g && e == DeviceProfile.Layout.TabletPortrait)
            {
                PopulatePhonePortrait(f);
                g = true;
            }
            if (!g && e == DeviceProfile.Layout.TabletLandscape)
            {
                PopulatePhoneLandscape(f);
                g = true;
            }
            // Unmatched layout values fill the panel with the desktop text boxes.
            if (!g)
            {
                PopulateDesktop(f);
                g = true;
            }
            return g;
        }
        /// <summary>
        /// Creates the desktop panel on page e, styles it, fills it through PopulateDesktop and
        /// registers this page with it. Panel is nulled first, so a null result from the page
        /// leaves Panel null. A failed populate is only logged, and the panel is still returned.
        /// </summary>
        public Panel CreateDesktopPanel(Page e)
        {
            Panel = null;
            // The five builders use options of the same shape. bPG is 640 in each, and bPf plus
            // bPg comes to 480 in each: here 30 + 450. The desktop and both tablet builders set
            // bPK to Mq(); the phone builders set it to Lv().
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0f,
                bPf = 30f,
                bPG = 640f,
                bPg = 450f,
                bPH = Panel.PanelAlignment.boX,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = StringTable.Lv(),
                bPm = StringTable.Lv(),
                bPn = null,
                bPK = StringTable.Mq(),
                bPk = StringTable.GetString334(),
                bPJ = StringTable.bke(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = null,
                bPo = null,
                bPP = null
            };
            // Sets the page's layout to Desktop before the panel is created from it, including
            // when CreatePage arrived here through its default branch.
            e.A(DeviceProfile.Layout.Desktop);
            // All five builders create their panel under the Bwp() string, each with its own
            // options.
            Panel = e.A(StringTable.Bwp(), f);
            if (Panel == null)
            {
                Logger.h(StringTable.BwQ());
                return null;
            }
            // Desktop passes 0, 0, 0 as the first three values here. Every other builder passes 1,
            // 1, 1, all with the same 0.8 fourth value.
            Panel.A(0f, 0f, 0f, 0.8f);
            // This call and the next two are identical in all five builders; only the four-value
            // call above differs.
            Panel.A(1f, 1f);
            Panel.A(Font.Palette.ByH);
            Panel.B(0f, 0f);
            // Population needs the panel created above, since every text box is made through
            // Panel.Bm(). A false result is logged with Bwq and otherwise ignored.
            if (!PopulateDesktop(Panel))
            {
                Logger.h(StringTable.Bwq());
            }
            // Skipped while Host is null; the constructors and Attach set it through aJR.
            // Desktop passes (true, true) where the other arrangements pass (true, false).
            if (Host != null && Host.YO.aCx)
            {
                Panel.A(true, true);
            }

            // Registration is the last step, after population and the host flag. The cast to
            // PageBase decides which overload of Panel.A receives this page.
            Panel.A((PageBase)this);
            return Panel;
        }
        /// <summary>
        /// Creates the sixteen desktop text boxes on panel e through e.Bm().A. Each call takes a
        /// name string, a slot, two more strings and four numbers, and each box that was made is
        /// then styled. A failed creation marks the result false but does not stop the rest, so a
        /// false result can still leave most fields set.
        /// </summary>
        public bool PopulateDesktop(Panel e)
        {
            // Every field is nulled before the null check. A null panel then leaves all sixteen
            // null rather than still holding boxes from an earlier build.
            Heading = null;
            Caption = null;
            Note = null;
            Body = null;
            Footer = null;
            Badge = null;
            Hint = null;
            Tag = null;
            Detail = null;
            Summary = null;
            Action = null;
            Banner = null;
            Footnote = null;
            Icon = null;
            Logo = null;
            Legal = null;
            if (e == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            // Starts true; each box that comes back null turns it false. It is only read after the
            // last box.
            bool f = true;
            // Heading takes ayW() as its third argument here. The other four arrangements give it
            // BGf().
            Heading = e.Bm().A(StringTable.baa(), TextBox.Slot.Slot2, StringTable.ayW(), StringTable.GetString17(), 170f, 30f, 300f, 390f);
            if (Heading != null)
            {
                // Each box that was created gets the same call sequence: a(GetString334()), B with
                // four values, b with two values, then A(Font.Palette.ByH). Only the values vary
                // from box to box.
                Heading.a(StringTable.GetString334());
                Heading.B(0f, 0f, 0f, 0.8f);
                Heading.b(1f, 1f);
                Heading.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Caption = e.Bm().A(StringTable.Bgf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aAy(), 195f, 35f, 253f, 37f);
            if (Caption != null)
            {
                Caption.a(StringTable.GetString334());
                Caption.B(0f, 0f, 0f, 0.8f);
                // Caption and Badge are the only boxes given 1.3 in the two-value b call, in all
                // five arrangements. The other boxes take 1 or 0.9.
                Caption.b(1.3f, 1.3f);
                Caption.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Note = e.Bm().A(StringTable.aDH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aDH(), 250f, 65f, 145f, 23f);
            if (Note != null)
            {
                Note.a(StringTable.GetString334());
                // Throughout this class, a box whose B call ends in 0.74 takes 0.9 in the
                // two-value b call, and one ending in 0.8 takes 1 or 1.3.
                Note.B(0f, 0f, 0f, 0.74f);
                Note.b(0.9f, 0.9f);
                Note.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            // On desktop, Body, Hint and Banner take Lv() as third argument and GetString17() as
            // fourth. The other arrangements give these three BGj() in place of Lv().
            Body = e.Bm().A(StringTable.bkf(), TextBox.Slot.Slot2, StringTable.Lv(), StringTable.GetString17(), 180f, 100f, 280f, 65f);
            if (Body != null)
            {
                Body.a(StringTable.GetString334());
                Body.B(0f, 0f, 0f, 0.8f);
                Body.b(1f, 1f);
                Body.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Footer = e.Bm().A(StringTable.bkG(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkg(), 210f, 105f, 218f, 24f);
            if (Footer != null)
            {
                Footer.a(StringTable.GetString334());
                Footer.B(0f, 0f, 0f, 0.74f);
                Footer.b(0.9f, 0.9f);
                Footer.A(Font.Palette.ByH);
                // Footer gets a second, four-value b call after A(Font.Palette.ByH). Its first
                // three values are 0 on desktop, while the other arrangements use 1, 1, 1.
                Footer.b(0f, 0f, 0f, 0.52f);
            }
            else
            {
                f = false;
            }
            Badge = e.Bm().A(StringTable.bkH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aOC(), 210f, 130f, 218f, 25f);
            if (Badge != null)
            {
                Badge.a(StringTable.GetString334());
                Badge.B(0f, 0f, 0f, 0.8f);
                Badge.b(1.3f, 1.3f);
                Badge.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Hint = e.Bm().A(StringTable.bkh(), TextBox.Slot.Slot2, StringTable.Lv(), StringTable.GetString17(), 180f, 180f, 280f, 105f);
            if (Hint != null)
            {
                Hint.a(StringTable.GetString334());
                Hint.B(0f, 0f, 0f, 0.8f);
                Hint.b(1f, 1f);
                Hint.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Tag = e.Bm().A(StringTable.bkI(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bki(), 210f, 185f, 218f, 24f);
            if (Tag != null)
            {
                Tag.a(StringTable.GetString334());
                Tag.B(0f, 0f, 0f, 0.74f);
                Tag.b(0.9f, 0.9f);
                Tag.A(Font.Palette.ByH);
                // Tag, Summary and Footnote get the same extra desktop values as Footer: 0, 0, 0,
                // 0.52.
                Tag.b(0f, 0f, 0f, 0.52f);

            }
            else
            {
                f = false;
            }
            Detail = e.Bm().A(StringTable.bkJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkj(), 210f, 205f, 218f, 22f);
            if (Detail != null)
            {
                Detail.a(StringTable.GetString334());
                Detail.B(0f, 0f, 0f, 0.8f);
                Detail.b(1f, 1f);
                Detail.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Summary = e.Bm().A(StringTable.bFR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkK(), 210f, 235f, 218f, 24f);
            if (Summary != null)
            {
                Summary.a(StringTable.GetString334());
                Summary.B(0f, 0f, 0f, 0.74f);
                Summary.b(0.9f, 0.9f);
                Summary.A(Font.Palette.ByH);
                Summary.b(0f, 0f, 0f, 0.52f);
            }
            else
            {
                f = false;
            }
            Action = e.Bm().A(StringTable.bFr(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkk(), 210f, 255f, 218f, 22f);
            if (Action != null)
            {
                Action.a(StringTable.GetString334());
                Action.B(0f, 0f, 0f, 0.8f);
                Action.b(1f, 1f);
                Action.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Banner = e.Bm().A(StringTable.bkL(), TextBox.Slot.Slot2, StringTable.Lv(), StringTable.GetString17(), 180f, 300f, 280f, 60f);
            if (Banner != null)
            {
                Banner.a(StringTable.GetString334());
                Banner.B(0f, 0f, 0f, 0.8f);
                Banner.b(1f, 1f);
                Banner.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Footnote = e.Bm().A(StringTable.aDv(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkl(), 255f, 305f, 130f, 24f);
            if (Footnote != null)
            {
                Footnote.a(StringTable.GetString334());
                Footnote.B(0f, 0f, 0f, 0.74f);
                Footnote.b(0.9f, 0.9f);
                Footnote.A(Font.Palette.ByH);
                Footnote.b(0f, 0f, 0f, 0.52f);
            }
            else
            {
                f = false;
            }
            Icon = e.Bm().A(StringTable.aDW(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkM(), 255f, 330f, 130f, 20f);
            if (Icon != null)
            {
                // Icon gets the only desktop E(true) call, made before the rest of its styling.
                // Phone portrait has no E(true) at all. Phone landscape and both tablets give it
                // to Logo, and tablet portrait also gives it to Caption.
                Icon.E(true);
                Icon.a(StringTable.GetString334());
                Icon.B(0f, 0f, 0f, 0.8f);
                Icon.b(1f, 1f);
                Icon.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            // Logo is the only box created in Slot1, with Lv() and BYH() as its two strings. This
            // holds in all five arrangements.
            Logo = e.Bm().A(StringTable.bkm(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BYH(), 415f, 320f, 35f, 25f);
            if (Logo != null)
            {
                Logo.a(StringTable.GetString334());
                Logo.B(0f, 0f, 0f, 0.74f);
                Logo.b(0.9f, 0.9f);
                Logo.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Legal = e.Bm().A(StringTable.bkN(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkn(), 235f, 390f, 172f, 25f);
            if (Legal != null)
            {
                Legal.a(StringTable.GetString334());
                Legal.B(0f, 0f, 0f, 0.74f);
                Legal.b(0.9f, 0.9f);
                Legal.A(Font.Palette.ByH);
                // Legal's extra b call ends in 0.786665 here, in both phone arrangements and in
                // tablet portrait. Tablet landscape uses 0.6952392 instead.
                Legal.b(1f, 1f, 1f, 0.786665f);
            }
            else
            {
                f = false;
            }
            // A null box in any position makes the method log BwW once and return false. The boxes
            // made before and after it stay in their fields.
            if (!f)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Phone portrait counterpart of CreateDesktopPanel. It follows the same steps with bPf 50
        /// and bPg 430, Lv() for bPK, and 1, 1, 1 in the first panel styling call.
        /// </summary>
        public Panel CreatePhonePortraitPanel(Page e)
        {
            Panel = null;
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0f,
                bPf = 50f,
                bPG = 640f,
                bPg = 430f,
                bPH = Panel.PanelAlignment.boX,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = StringTable.Lv(),
                bPm = StringTable.Lv(),
                bPn = null,
                bPK = StringTable.Lv(),
                bPk = StringTable.GetString334(),
                bPJ = StringTable.bke(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = null,
                bPo = null,
                bPP = null
            };
            // Sets the page's layout to PhonePortrait before the panel is requested.
            e.A(DeviceProfile.Layout.PhonePortrait);
            Panel = e.A(StringTable.Bwp(), f);
            if (Panel == null)
            {
                Logger.h(StringTable.BwQ());
                return null;
            }
            Panel.A(1f, 1f, 1f, 0.8f);
            Panel.A(1f, 1f);
            Panel.A(Font.Palette.ByH);
            Panel.B(0f, 0f);
            // A failed population is logged with Bwq, and the panel is still registered and
            // returned.
            if (!PopulatePhonePortrait(Panel))
            {
                Logger.h(StringTable.Bwq());
            }
            // Skipped while Host is null, like the desktop version. The second argument here is
            // false.
            if (Host != null && Host.YO.aCx)
            {
                Panel.A(true, false);
            }
            // The cast chooses the PageBase overload when registering this page, as in the desktop
            // builder.
            Panel.A((PageBase)this);
            return Panel;
        }
        /// <summary>
        /// Creates the phone portrait text boxes in the same order, and with the same names and
        /// strings, as the desktop version. The differences are the third argument of Heading,
        /// Body, Hint and Banner and the four numbers of each box. Six boxes also receive at()
        /// after their styling.
        /// </summary>
        public bool PopulatePhonePortrait(Panel e)
        {
            Heading = null;
            Caption = null;
            Note = null;
            Body = null;
            Footer = null;
            Badge = null;
            Hint = null;
            Tag = null;
            Detail = null;
            Summary = null;
            Action = null;
            Banner = null;
            Footnote = null;
            Icon = null;
            Logo = null;
            Legal = null;
            if (e == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            bool f = true;
            Heading = e.Bm().A(StringTable.baa(), TextBox.Slot.Slot2, StringTable.BGf(), StringTable.GetString17(), 15f, 10f, 95f, 30f);
            if (Heading != null)
            {
                Heading.a(StringTable.GetString334());
                Heading.B(0f, 0f, 0f, 0.8f);
                Heading.b(1f, 1f);
                Heading.A(Font.Palette.ByH);
                // Heading, Hint, Tag, Detail, Summary and Action get at() here and in phone
                // landscape. Neither desktop nor the tablet arrangements call it.
                Heading.at();
            }
            else
            {
                f = false;
            }
            // Caption's third number is 610 here, against 253 on desktop; it is the largest of the
            // five Captions.
            Caption = e.Bm().A(StringTable.Bgf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aAy(), 15f, 20f, 610f, 35f);
            if (Caption != null)
            {
                Caption.a(StringTable.GetString334());
                Caption.B(0f, 0f, 0f, 0.8f);
                Caption.b(1.3f, 1.3f);
                Caption.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Note = e.Bm().A(StringTable.aDH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aDH(), 130f, 75f, 380f, 25f);
            if (Note != null)
            {
                Note.a(StringTable.GetString334());
                Note.B(0f, 0f, 0f, 0.74f);
                Note.b(0.9f, 0.9f);
                Note.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Body = e.Bm().A(StringTable.bkf(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 30f, 125f, 580f, 70f);
            if (Body != null)
            {
                Body.a(StringTable.GetString334());
                Body.B(0f, 0f, 0f, 0.8f);
                Body.b(1f, 1f);
                Body.A(Font.Palette.ByH);

            }
            else
            {
                f = false;
            }
            // Footer's extra b call here uses 1, 1, 1, 0.4975366, the same values as in phone
            // landscape.
            Footer = e.Bm().A(StringTable.bkG(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkg(), 80f, 125f, 480f, 35f);
            if (Footer != null)
            {
                Footer.a(StringTable.GetString334());
                Footer.B(0f, 0f, 0f, 0.74f);
                Footer.b(0.9f, 0.9f);
                Footer.A(Font.Palette.ByH);
                Footer.b(1f, 1f, 1f, 0.4975366f);
            }
            else
            {
                f = false;
            }
            Badge = e.Bm().A(StringTable.bkH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aOC(), 80f, 160f, 480f, 30f);
            if (Badge != null)
            {
                Badge.a(StringTable.GetString334());
                Badge.B(0f, 0f, 0f, 0.8f);
                Badge.b(1.3f, 1.3f);
                Badge.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            // Hint shares its first number, 20, with Tag, Detail, Summary and Action. These are
            // the other boxes that get at() in this arrangement, apart from Heading.
            Hint = e.Bm().A(StringTable.bkh(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 20f, 35f, 70f, 109f);
            if (Hint != null)
            {
                Hint.a(StringTable.GetString334());
                Hint.B(0f, 0f, 0f, 0.8f);
                Hint.b(1f, 1f);
                Hint.A(Font.Palette.ByH);
                Hint.at();
            }
            else
            {
                f = false;
            }
            Tag = e.Bm().A(StringTable.bkI(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bki(), 20f, 45f, 65f, 24f);
            if (Tag != null)
            {
                Tag.a(StringTable.GetString334());
                Tag.B(0f, 0f, 0f, 0.74f);
                Tag.b(0.9f, 0.9f);
                Tag.A(Font.Palette.ByH);
                // Tag and Summary end their extra b call with 0.495 in both phone arrangements and
                // in tablet landscape. Tablet portrait uses 0.5127735.
                Tag.b(1f, 1f, 1f, 0.495f);
                Tag.at();
            }
            else
            {
                f = false;
            }
            Detail = e.Bm().A(StringTable.bkJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkj(), 20f, 65f, 65f, 22f);
            if (Detail != null)
            {
                Detail.a(StringTable.GetString334());
                Detail.B(0f, 0f, 0f, 0.8f);
                Detail.b(1f, 1f);
                Detail.A(Font.Palette.ByH);
                Detail.at();
            }
            else
            {
                f = false;
            }
            Summary = e.Bm().A(StringTable.bFR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkK(), 20f, 90f, 65f, 24f);
            if (Summary != null)
            {
                Summary.a(StringTable.GetString334());
                Summary.B(0f, 0f, 0f, 0.74f);
                Summary.b(0.9f, 0.9f);
                Summary.A(Font.Palette.ByH);
                Summary.b(1f, 1f, 1f, 0.495f);
                Summary.at();
            }
            else
            {
                f = false;
            }
            Action = e.Bm().A(StringTable.bFr(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkk(), 20f, 105f, 65f, 22f);
            if (Action != null)
            {
                Action.a(StringTable.GetString334());
                Action.B(0f, 0f, 0f, 0.8f);
                Action.b(1f, 1f);
                Action.A(Font.Palette.ByH);
                Action.at();
            }
            else
            {
                f = false;
            }
            Banner = e.Bm().A(StringTable.bkL(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 30f, 225f, 580f, 70f);
            if (Banner != null)
            {
                Banner.a(StringTable.GetString334());
                Banner.B(0f, 0f, 0f, 0.8f);
                Banner.b(1f, 1f);
                Banner.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Footnote = e.Bm().A(StringTable.aDv(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkl(), 150f, 230f, 340f, 25f);
            if (Footnote != null)
            {
                Footnote.a(StringTable.GetString334());
                Footnote.B(0f, 0f, 0f, 0.74f);
                Footnote.b(0.9f, 0.9f);
                Footnote.A(Font.Palette.ByH);
                // Footnote's extra b call ends in 0.5127759 in both phone arrangements.
                Footnote.b(1f, 1f, 1f, 0.5127759f);
            }
            else
            {
                f = false;
            }
            Icon = e.Bm().A(StringTable.aDW(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkM(), 150f, 260f, 340f, 30f);
            if (Icon != null)
            {
                Icon.a(StringTable.GetString334());
                Icon.B(0f, 0f, 0f, 0.8f);
                Icon.b(1f, 1f);
                Icon.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            // Here Logo takes a B call ending in 0.8 and b(1, 1), and gets no E(true). Desktop and
            // phone landscape give it 0.74 and 0.9 instead.
            Logo = e.Bm().A(StringTable.bkm(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BYH(), 495f, 240f, 105f, 40f);
            if (Logo != null)
            {
                Logo.a(StringTable.GetString334());
                Logo.B(0f, 0f, 0f, 0.8f);
                Logo.b(1f, 1f);
                Logo.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Legal = e.Bm().A(StringTable.bkN(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkn(), 70f, 400f, 500f, 25f);
            if (Legal != null)
            {
                Legal.a(StringTable.GetString334());
                Legal.B(0f, 0f, 0f, 0.74f);
                Legal.b(0.9f, 0.9f);
                Legal.A(Font.Palette.ByH);
                Legal.b(1f, 1f, 1f, 0.786665f);
            }
            else
            {
                f = false;
            }
            // The shared BwW message does not name the box that failed. The null field among the
            // sixteen shows which one.
            if (!f)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Phone landscape builder, following the same steps as the phone portrait one. Its bPf of
        /// 55 is the largest of the five and its bPg of 425 the smallest, still summing to 480.
        /// </summary>
        public Panel CreatePhoneLandscapePanel(Page e)
        {
            Panel = null;
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0f,
                bPf = 55f,
                bPG = 640f,
                bPg = 425f,
                bPH = Panel.PanelAlignment.boX,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = StringTable.Lv(),
                bPm = StringTable.Lv(),
                bPn = null,
                bPK = StringTable.Lv(),
                bPk = StringTable.GetString334(),
                bPJ = StringTable.bke(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = null,
                bPo = null,
                bPP = null
            };
            // Sets the page's layout to PhoneLandscape before the panel is requested.
            e.A(DeviceProfile.Layout.PhoneLandscape);
            Panel = e.A(StringTable.Bwp(), f);
            if (Panel == null)
            {
                Logger.h(StringTable.BwQ());
                return null;
            }
            Panel.A(1f, 1f, 1f, 0.8f);
            Panel.A(1f, 1f);
            Panel.A(Font.Palette.ByH);
            Panel.B(0f, 0f);
            // A failed PopulatePhoneLandscape is only logged, and Panel keeps the new panel.
            if (!PopulatePhoneLandscape(Panel))
            {
                Logger.h(StringTable.Bwq());
            }
            // Skipped while Host is null; the second argument is false as in the other non-desktop
            // arrangements.
            if (Host != null && Host.YO.aCx)
            {
                Panel.A(true, false);
            }

            // This page is registered with the panel even when the population step failed.
            Panel.A((PageBase)this);
            return Panel;
        }

        /// <summary>
        /// Phone landscape text boxes follow the phone portrait sequence, including the at() calls
        /// on the same six boxes. Here Logo also takes E(true) and the 0.74 and 0.9 styling.
        /// </summary>
        public bool PopulatePhoneLandscape(Panel e)
        {
            Heading = null;
            Caption = null;
            Note = null;
            Body = null;
            Footer = null;
            Badge = null;
            Hint = null;
            Tag = null;
            Detail = null;
            Summary = null;
            Action = null;
            Banner = null;
            Footnote = null;
            Icon = null;
            Logo = null;
            Legal = null;
            if (e == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            bool f = true;
            // Heading keeps BGf() as its third argument, as in phone portrait and both tablets.
            Heading = e.Bm().A(StringTable.baa(), TextBox.Slot.Slot2, StringTable.BGf(), StringTable.GetString17(), 10f, 10f, 125f, 365f);
            if (Heading != null)
            {
                Heading.a(StringTable.GetString334());
                Heading.B(0f, 0f, 0f, 0.8f);
                Heading.b(1f, 1f);
                Heading.A(Font.Palette.ByH);
                Heading.at();
            }
            else
            {
                f = false;
            }
            Caption = e.Bm().A(StringTable.Bgf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aAy(), 140f, 10f, 360f, 37f);
            if (Caption != null)
            {
                Caption.a(StringTable.GetString334());
                Caption.B(0f, 0f, 0f, 0.8f);
                Caption.b(1.3f, 1.3f);
                Caption.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            // Note uses aDH() as both its first and fourth argument, as in every arrangement.
            Note = e.Bm().A(StringTable.aDH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aDH(), 197.5f, 65f, 245f, 23f);
            if (Note != null)
            {
                Note.a(StringTable.GetString334());
                Note.B(0f, 0f, 0f, 0.74f);
                Note.b(0.9f, 0.9f);
                Note.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Body = e.Bm().A(StringTable.bkf(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 130f, 105f, 380f, 95f);
            if (Body != null)
            {
                Body.a(StringTable.GetString334());
                Body.B(0f, 0f, 0f, 0.8f);
                Body.b(1f, 1f);
                Body.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Footer = e.Bm().A(StringTable.bkG(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkg(), 160f, 115f, 320f, 24f);
            if (Footer != null)
            {
                Footer.a(StringTable.GetString334());
                Footer.B(0f, 0f, 0f, 0.74f);
                Footer.b(0.9f, 0.9f);
                Footer.A(Font.Palette.ByH);
                Footer.b(1f, 1f, 1f, 0.4975366f);
            }
            else
            {
                f = false;
            }
            Badge = e.Bm().A(StringTable.bkH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aOC(), 160f, 155f, 320f, 30f);
            if (Badge != null)
            {
                Badge.a(StringTable.GetString334());
                Badge.B(0f, 0f, 0f, 0.8f);
                Badge.b(1.3f, 1.3f);
                Badge.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            // Hint's third number is 50 here, against 70 in phone portrait. Tag, Detail, Summary
            // and Action likewise drop from 65 to 45.
            Hint = e.Bm().A(StringTable.bkh(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 50f, 175f, 50f, 109f);
            if (Hint != null)
            {
                Hint.a(StringTable.GetString334());
                Hint.B(0f, 0f, 0f, 0.8f);
                Hint.b(1f, 1f);
                Hint.A(Font.Palette.ByH);
                Hint.at();
            }
            else
            {
                f = false;
            }
            Tag = e.Bm().A(StringTable.bkI(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bki(), 50f, 185f, 45f, 24f);
            if (Tag != null)
            {
                Tag.a(StringTable.GetString334());
                Tag.B(0f, 0f, 0f, 0.74f);
                Tag.b(0.9f, 0.9f);
                Tag.A(Font.Palette.ByH);
                Tag.b(1f, 1f, 1f, 0.495f);
                Tag.at();
            }
            else
            {
                f = false;
            }
            Detail = e.Bm().A(StringTable.bkJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkj(), 50f, 205f, 45f, 22f);
            if (Detail != null)
            {
                Detail.a(StringTable.GetString334());
                Detail.B(0f, 0f, 0f, 0.8f);
                Detail.b(1f, 1f);
                Detail.A(Font.Palette.ByH);
                Detail.at();
            }
            else
            {
                f = false;
            }
            Summary = e.Bm().A(StringTable.bFR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkK(), 50f, 230f, 45f, 24f);
            if (Summary != null)
            {
                Summary.a(StringTable.GetString334());
                Summary.B(0f, 0f, 0f, 0.74f);
                Summary.b(0.9f, 0.9f);
                Summary.A(Font.Palette.ByH);
                Summary.b(1f, 1f, 1f, 0.495f);
                Summary.at();
            }
            else
            {
                f = false;
            }
            Action = e.Bm().A(StringTable.bFr(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkk(), 50f, 245f, 45f, 22f);
            if (Action != null)
            {
                Action.a(StringTable.GetString334());
                Action.B(0f, 0f, 0f, 0.8f);
                Action.b(1f, 1f);
                Action.A(Font.Palette.ByH);
                Action.at();
            }
            else
            {
                f = false;
            }
            Banner = e.Bm().A(StringTable.bkL(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 130f, 220f, 380f, 80f);
            if (Banner != null)
            {
                Banner.a(StringTable.GetString334());
                Banner.B(0f, 0f, 0f, 0.8f);
                Banner.b(1f, 1f);
                Banner.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Footnote = e.Bm().A(StringTable.aDv(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkl(), 205f, 230f, 230f, 24f);
            if (Footnote != null)
            {
                Footnote.a(StringTable.GetString334());
                Footnote.B(0f, 0f, 0f, 0.74f);
                Footnote.b(0.9f, 0.9f);
                Footnote.A(Font.Palette.ByH);
                Footnote.b(1f, 1f, 1f, 0.5127759f);
            }
            else
            {
                f = false;
            }
            Icon = e.Bm().A(StringTable.aDW(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkM(), 205f, 265f, 230f, 25f);
            if (Icon != null)
            {
                Icon.a(StringTable.GetString334());
                Icon.B(0f, 0f, 0f, 0.8f);
                Icon.b(1f, 1f);
                Icon.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            // Logo gets E(true) before its other calls, as in both tablet arrangements, and is
            // styled with 0.74 and 0.9 as on desktop.
            Logo = e.Bm().A(StringTable.bkm(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BYH(), 440f, 235f, 65f, 50f);
            if (Logo != null)
            {
                Logo.E(true);
                Logo.a(StringTable.GetString334());
                Logo.B(0f, 0f, 0f, 0.74f);
                Logo.b(0.9f, 0.9f);
                Logo.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            // Legal's fourth number is 35 here, against 25 on desktop and in phone portrait and 20
            // in both tablets.
            Legal = e.Bm().A(StringTable.bkN(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkn(), 170f, 380f, 300f, 35f);
            if (Legal != null)
            {
                Legal.a(StringTable.GetString334());
                Legal.B(0f, 0f, 0f, 0.74f);
                Legal.b(0.9f, 0.9f);
                Legal.A(Font.Palette.ByH);
                Legal.b(1f, 1f, 1f, 0.786665f);
            }
            else
            {
                f = false;
            }
            if (!f)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Tablet portrait builder. Its bPf is 35, its bPg 445, and bPK is Mq() as in the desktop
        /// options. Its first panel styling call uses 1, 1, 1 as in the phone builders.
        /// </summary>
        public Panel CreateTabletPortraitPanel(Page e)
        {
            Panel = null;
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0f,
                bPf = 35f,
                bPG = 640f,
                bPg = 445f,
                bPH = Panel.PanelAlignment.boX,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = StringTable.Lv(),
                bPm = StringTable.Lv(),
                bPn = null,
                bPK = StringTable.Mq(),
                bPk = StringTable.GetString334(),
                bPJ = StringTable.bke(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = null,
                bPo = null,
                bPP = null
            };
            // When reached from CreatePage, this repeats the value already set there from the
            // request.
            e.A(DeviceProfile.Layout.TabletPortrait);
            Panel = e.A(StringTable.Bwp(), f);
            if (Panel == null)
            {
                Logger.h(StringTable.BwQ());
                return null;
            }
            Panel.A(1f, 1f, 1f, 0.8f);
            Panel.A(1f, 1f);
            Panel.A(Font.Palette.ByH);
            Panel.B(0f, 0f);
            // As in the other builders, the populate step needs the panel just created, and its
            // failure is only logged.
            if (!PopulateTabletPortrait(Panel))
            {
                Logger.h(StringTable.Bwq());
            }
            // Skipped while Host is null; the second argument is false.
            if (Host != null && Host.YO.aCx)
            {
                Panel.A(true, false);
            }

            // Registration happens whether or not the host flag call above ran.
            Panel.A((PageBase)this);
            return Panel;
        }
        /// <summary>
        /// Tablet portrait text boxes make no at() calls and give E(true) to Caption and Logo. Note
        /// gets an extra four-value b call here, alongside Footer, Tag, Summary, Footnote and
        /// Legal.
        /// </summary>
        public bool PopulateTabletPortrait(Panel e)
        {
            Heading = null;
            Caption = null;
            Note = null;
            Body = null;
            Footer = null;
            Badge = null;
            Hint = null;
            Tag = null;
            Detail = null;
            Summary = null;
            Action = null;
            Banner = null;
            Footnote = null;
            Icon = null;
            Logo = null;
            Legal = null;
            if (e == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            bool f = true;
            // Heading's numbers end in 500 and 415. Its third number, 500, is the largest Heading
            // value of the five arrangements.
            Heading = e.Bm().A(StringTable.baa(), TextBox.Slot.Slot2, StringTable.BGf(), StringTable.GetString17(), 70f, 15f, 500f, 415f);
            if (Heading != null)
            {
                Heading.a(StringTable.GetString334());
                Heading.B(0f, 0f, 0f, 0.8f);
                Heading.b(1f, 1f);
                Heading.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Caption = e.Bm().A(StringTable.Bgf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aAy(), 160f, 20f, 320f, 30f);
            if (Caption != null)
            {
                // Caption gets E(true) only in this arrangement, called before its other styling.
                Caption.E(true);
                Caption.a(StringTable.GetString334());
                Caption.B(0f, 0f, 0f, 0.8f);
                Caption.b(1.3f, 1.3f);
                Caption.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Note = e.Bm().A(StringTable.aDH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aDH(), 247.5f, 55f, 145f, 23f);
            if (Note != null)
            {
                Note.a(StringTable.GetString334());
                Note.B(0f, 0f, 0f, 0.74f);
                Note.b(0.9f, 0.9f);
                Note.A(Font.Palette.ByH);
                // Only the tablet arrangements give Note an extra b call, ending in 0.8171436 here
                // and 0.8019043 in tablet landscape.
                Note.b(1f, 1f, 1f, 0.8171436f);
            }
            else
            {
                f = false;
            }
            Body = e.Bm().A(StringTable.bkf(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 120f, 85f, 400f, 71f);
            if (Body != null)
            {
                Body.a(StringTable.GetString334());
                Body.B(0f, 0f, 0f, 0.8f);
                Body.b(1f, 1f);
                Body.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Footer = e.Bm().A(StringTable.bkG(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkg(), 130f, 95f, 380f, 24f);
            if (Footer != null)
            {
                Footer.a(StringTable.GetString334());
                Footer.B(0f, 0f, 0f, 0.74f);
                Footer.b(0.9f, 0.9f);
                Footer.A(Font.Palette.ByH);
                // Footer, Tag and Summary all end their extra b call in 0.5127735 in this
                // arrangement.
                Footer.b(1f, 1f, 1f, 0.5127735f);
            }
            else
            {
                f = false;
            }
            Badge = e.Bm().A(StringTable.bkH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aOC(), 130f, 120f, 380f, 25f);
            if (Badge != null)
            {
                Badge.a(StringTable.GetString334());
                Badge.B(0f, 0f, 0f, 0.8f);
                Badge.b(1.3f, 1.3f);
                Badge.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Hint = e.Bm().A(StringTable.bkh(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 120f, 165f, 400f, 95f);
            if (Hint != null)
            {
                Hint.a(StringTable.GetString334());
                Hint.B(0f, 0f, 0f, 0.8f);
                Hint.b(1f, 1f);
                Hint.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Tag = e.Bm().A(StringTable.bkI(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bki(), 130f, 170f, 380f, 24f);
            if (Tag != null)
            {
                Tag.a(StringTable.GetString334());
                Tag.B(0f, 0f, 0f, 0.74f);
                Tag.b(0.9f, 0.9f);
                Tag.A(Font.Palette.ByH);
                Tag.b(1f, 1f, 1f, 0.5127735f);
            }
            else
            {
                f = false;
            }
            Detail = e.Bm().A(StringTable.bkJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkj(), 130f, 190f, 380f, 22f);
            if (Detail != null)
            {
                Detail.a(StringTable.GetString334());
                Detail.B(0f, 0f, 0f, 0.8f);
                Detail.b(1f, 1f);
                Detail.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Summary = e.Bm().A(StringTable.bFR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkK(), 130f, 215f, 380f, 24f);
            if (Summary != null)
            {
                Summary.a(StringTable.GetString334());
                Summary.B(0f, 0f, 0f, 0.74f);
                Summary.b(0.9f, 0.9f);
                Summary.A(Font.Palette.ByH);
                Summary.b(1f, 1f, 1f, 0.5127735f);
            }
            else
            {
                f = false;
            }
            Action = e.Bm().A(StringTable.bFr(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkk(), 130f, 230f, 380f, 22f);
            if (Action != null)
            {
                Action.a(StringTable.GetString334());
                Action.B(0f, 0f, 0f, 0.8f);
                Action.b(1f, 1f);
                Action.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Banner = e.Bm().A(StringTable.bkL(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 120f, 270f, 400f, 60f);
            if (Banner != null)
            {
                Banner.a(StringTable.GetString334());
                Banner.B(0f, 0f, 0f, 0.8f);
                Banner.b(1f, 1f);
                Banner.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Footnote = e.Bm().A(StringTable.aDv(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkl(), 205f, 275f, 230f, 22f);
            if (Footnote != null)
            {
                Footnote.a(StringTable.GetString334());
                Footnote.B(0f, 0f, 0f, 0.74f);
                Footnote.b(0.9f, 0.9f);
                Footnote.A(Font.Palette.ByH);
                // Footnote ends in 0.4975366 here and in tablet landscape, the value both phone
                // arrangements use for Footer.
                Footnote.b(1f, 1f, 1f, 0.4975366f);
            }
            else
            {
                f = false;
            }
            Icon = e.Bm().A(StringTable.aDW(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkM(), 205f, 300f, 230f, 22f);
            if (Icon != null)
            {
                Icon.a(StringTable.GetString334());
                Icon.B(0f, 0f, 0f, 0.8f);
                Icon.b(1f, 1f);
                Icon.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Logo = e.Bm().A(StringTable.bkm(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BYH(), 440f, 285f, 70f, 30f);
            if (Logo != null)
            {
                // Logo gets E(true) first, as in phone landscape and tablet landscape.
                Logo.E(true);
                Logo.a(StringTable.GetString334());
                Logo.B(0f, 0f, 0f, 0.8f);
                Logo.b(1f, 1f);
                Logo.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Legal = e.Bm().A(StringTable.bkN(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkn(), 170f, 400f, 300f, 20f);
            if (Legal != null)
            {
                Legal.a(StringTable.GetString334());
                Legal.B(0f, 0f, 0f, 0.74f);
                Legal.b(0.9f, 0.9f);
                Legal.A(Font.Palette.ByH);
                Legal.b(1f, 1f, 1f, 0.786665f);
            }
            else
            {
                f = false;
            }
            if (!f)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Tablet landscape builder, following the same steps as the other non-desktop builders. It
        /// uses bPf 40, bPg 440 and Mq() for bPK.
        /// </summary>
        public Panel CreateTabletLandscapePanel(Page e)
        {
            Panel = null;
            Panel.PanelOptions f = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0f,
                bPf = 40f,
                bPG = 640f,
                bPg = 440f,
                bPH = Panel.PanelAlignment.boX,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = StringTable.Lv(),
                bPm = StringTable.Lv(),
                bPn = null,
                bPK = StringTable.Mq(),
                bPk = StringTable.GetString334(),
                bPJ = StringTable.bke(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = null,
                bPo = null,
                bPP = null
            };
            // Sets the page's layout to TabletLandscape before the panel is made.
            e.A(DeviceProfile.Layout.TabletLandscape);
            Panel = e.A(StringTable.Bwp(), f);
            if (Panel == null)
            {
                Logger.h(StringTable.BwQ());
                return null;
            }
            Panel.A(1f, 1f, 1f, 0.8f);
            Panel.A(1f, 1f);
            Panel.A(Font.Palette.ByH);
            Panel.B(0f, 0f);
            // A false result is logged with Bwq, and the panel stays in Panel.
            if (!PopulateTabletLandscape(Panel))
            {
                Logger.h(StringTable.Bwq());
            }
            // Skipped while Host is null; the second argument is false.
            if (Host != null && Host.YO.aCx)
            {
                Panel.A(true, false);
            }

            // Registration is the last step here, as in every builder, so the page is registered
            // with a panel that has already been populated.
            Panel.A((PageBase)this);
            return Panel;
        }

        /// <summary>
        /// Tablet landscape text boxes give E(true) to Logo only and make no at() calls. Several
        /// numbers fall on halves, such as 122.5 and 7.5. Tag and Summary use 0.495 as in the phone
        /// arrangements.
        /// </summary>
        public bool PopulateTabletLandscape(Panel e)
        {
            Heading = null;
            Caption = null;
            Note = null;
            Body = null;
            Footer = null;
            Badge = null;
            Hint = null;
            Tag = null;
            Detail = null;
            Summary = null;
            Action = null;
            Banner = null;
            Footnote = null;
            Icon = null;
            Logo = null;
            Legal = null;
            if (e == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            bool f = true;
            // Heading's numbers are 122.5, 7.5, 395, 425. Its fourth number, 425, is the largest
            // Heading value of the five arrangements.
            Heading = e.Bm().A(StringTable.baa(), TextBox.Slot.Slot2, StringTable.BGf(), StringTable.GetString17(), 122.5f, 7.5f, 395f, 425f);
            if (Heading != null)
            {
                Heading.a(StringTable.GetString334());
                Heading.B(0f, 0f, 0f, 0.8f);
                Heading.b(1f, 1f);
                Heading.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Caption = e.Bm().A(StringTable.Bgf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aAy(), 145f, 12.5f, 350f, 37f);
            if (Caption != null)
            {
                Caption.a(StringTable.GetString334());
                Caption.B(0f, 0f, 0f, 0.8f);
                Caption.b(1.3f, 1.3f);
                Caption.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Note = e.Bm().A(StringTable.aDH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aDH(), 200f, 47.5f, 240f, 23f);
            if (Note != null)
            {
                Note.a(StringTable.GetString334());
                Note.B(0f, 0f, 0f, 0.74f);
                Note.b(0.9f, 0.9f);
                Note.A(Font.Palette.ByH);
                Note.b(1f, 1f, 1f, 0.8019043f);
            }
            else
            {
                f = false;
            }
            Body = e.Bm().A(StringTable.bkf(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 150f, 82.5f, 340f, 71f);
            if (Body != null)
            {
                Body.a(StringTable.GetString334());
                Body.B(0f, 0f, 0f, 0.8f);
                Body.b(1f, 1f);
                Body.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Footer = e.Bm().A(StringTable.bkG(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkg(), 162.5f, 92.5f, 315f, 24f);
            if (Footer != null)
            {
                Footer.a(StringTable.GetString334());
                Footer.B(0f, 0f, 0f, 0.74f);
                Footer.b(0.9f, 0.9f);
                Footer.A(Font.Palette.ByH);
                Footer.b(1f, 1f, 1f, 0.4975366f);
            }
            else
            {
                f = false;
            }
            Badge = e.Bm().A(StringTable.bkH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.aOC(), 162.5f, 117.5f, 315f, 25f);
            if (Badge != null)
            {
                Badge.a(StringTable.GetString334());
                Badge.B(0f, 0f, 0f, 0.8f);
                Badge.b(1.3f, 1.3f);
                Badge.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Hint = e.Bm().A(StringTable.bkh(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 150f, 162.5f, 340f, 100f);
            if (Hint != null)
            {
                Hint.a(StringTable.GetString334());
                Hint.B(0f, 0f, 0f, 0.8f);
                Hint.b(1f, 1f);
                Hint.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Tag = e.Bm().A(StringTable.bkI(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bki(), 162.5f, 172.5f, 315f, 24f);
            if (Tag != null)
            {
                Tag.a(StringTable.GetString334());
                Tag.B(0f, 0f, 0f, 0.74f);
                Tag.b(0.9f, 0.9f);
                Tag.A(Font.Palette.ByH);
                Tag.b(1f, 1f, 1f, 0.495f);
            }
            else
            {
                f = false;
            }
            Detail = e.Bm().A(StringTable.bkJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkj(), 162.5f, 192.5f, 315f, 22f);
            if (Detail != null)
            {
                Detail.a(StringTable.GetString334());
                Detail.B(0f, 0f, 0f, 0.8f);
                Detail.b(1f, 1f);
                Detail.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Summary = e.Bm().A(StringTable.bFR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkK(), 162.5f, 217.5f, 315f, 24f);
            if (Summary != null)
            {
                Summary.a(StringTable.GetString334());
                Summary.B(0f, 0f, 0f, 0.74f);
                Summary.b(0.9f, 0.9f);
                Summary.A(Font.Palette.ByH);
                Summary.b(1f, 1f, 1f, 0.495f);
            }
            else
            {
                f = false;
            }
            Action = e.Bm().A(StringTable.bFr(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkk(), 162.5f, 232.5f, 315f, 22f);
            if (Action != null)
            {
                Action.a(StringTable.GetString334());
                Action.B(0f, 0f, 0f, 0.8f);
                Action.b(1f, 1f);
                Action.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Banner = e.Bm().A(StringTable.bkL(), TextBox.Slot.Slot2, StringTable.BGj(), StringTable.GetString17(), 150f, 272.5f, 340f, 71f);
            if (Banner != null)
            {
                Banner.a(StringTable.GetString334());
                Banner.B(0f, 0f, 0f, 0.8f);
                Banner.b(1f, 1f);
                Banner.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Footnote = e.Bm().A(StringTable.aDv(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkl(), 210f, 282.5f, 220f, 24f);
            if (Footnote != null)
            {
                Footnote.a(StringTable.GetString334());
                Footnote.B(0f, 0f, 0f, 0.74f);
                Footnote.b(0.9f, 0.9f);
                Footnote.A(Font.Palette.ByH);
                Footnote.b(1f, 1f, 1f, 0.4975366f);
            }
            else
            {
                f = false;
            }
            Icon = e.Bm().A(StringTable.aDW(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkM(), 210f, 307.5f, 220f, 25f);
            if (Icon != null)
            {
                Icon.a(StringTable.GetString334());
                Icon.B(0f, 0f, 0f, 0.8f);
                Icon.b(1f, 1f);
                Icon.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            Logo = e.Bm().A(StringTable.bkm(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BYH(), 435f, 292.5f, 50f, 35f);
            if (Logo != null)
            {
                Logo.E(true);
                Logo.a(StringTable.GetString334());
                Logo.B(0f, 0f, 0f, 0.8f);
                Logo.b(1f, 1f);
                Logo.A(Font.Palette.ByH);
            }
            else
            {
                f = false;
            }
            // Legal's first two numbers, 187.5 and 407.5, are the only half values it takes in any
            // arrangement.
            Legal = e.Bm().A(StringTable.bkN(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.bkn(), 187.5f, 407.5f, 265f, 20f);
            if (Legal != null)
            {
                Legal.a(StringTable.GetString334());
                Legal.B(0f, 0f, 0f, 0.74f);
                Legal.b(0.9f, 0.9f);
                Legal.A(Font.Palette.ByH);
                Legal.b(1f, 1f, 1f, 0.6952392f);
            }
            else
            {
                f = false;
            }
            // As in the other populate methods, the result is false if any one of the sixteen
            // boxes is null.
            if (!f)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Nulls Page, Panel and all sixteen text box fields. Unlike the Populate... methods, it
        /// also drops Page and Panel. It does not touch Host or aJR. Both constructors call it
        /// before attaching.
        /// </summary>
        public override void ClearControls()
        {
            Page = null;
            Panel = null;
            Heading = null;
            Caption = null;
            Note = null;
            Body = null;
            Footer = null;
            Badge = null;
            Hint = null;
            Tag = null;
            Detail = null;
            Summary = null;
            Action = null;
            Banner = null;
            Footnote = null;
            Icon = null;
            Logo = null;
            Legal = null;
        }
    }
}
