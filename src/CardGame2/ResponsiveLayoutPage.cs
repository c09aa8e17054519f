/*
 * Builds one page of 33 slot fields on a single main panel, in one of five arrangements chosen by
 * comparing a value from the page request against the DeviceProfile.Layout members Desktop,
 * PhonePortrait, PhoneLandscape, TabletPortrait and TabletLandscape; any other value gets the
 * Desktop arrangement. Construction clears every control field and, when a HostContext is given,
 * binds it, taking DisplayContext from the bound aJR. TryBuildPage calls BuildPage, which gets the
 * Page from a PageFactory and hands it to one Create*Panel method. That method creates MainPanel
 * from a fixed options block and then calls its Build*Elements partner to fill the Slot fields.
 * ApplyLayout reruns only the element step, into a panel the caller supplies. The Slot fields,
 * MainPanel and CurrentPage are shared state that each step overwrites, so they describe only the
 * most recent build.
 */
using Layouts;
using CardGame;
using App.Display;
using App.Packing;
using StringResources;

namespace CardGame2
{
    /// <summary>
    /// Derives from PageBase and overrides ClearControls, TryBuildPage and four event hooks. The
    /// hooks do nothing, so all of the class's work is building controls. The Build*Elements
    /// methods report only success or failure, so callers read what was built through the public
    /// fields.
    /// </summary>
    public class ResponsiveLayoutPage : PageBase
    {
        /// <summary>
        /// Set from aJR.aHW by the constructors and by BindHost, and stays null when neither path
        /// assigns it. Every Create*Panel method reads DisplayContext.YO.aCx only after a null
        /// check, so a null here skips that one step and does not stop the build.
        /// </summary>
        public DeviceProfile DisplayContext;
        /// <summary>
        /// Holds the Page from the last successful BuildPage. BuildPage clears it on entry, so
        /// after any failed call it is null. ClearControls clears it too.
        /// </summary>
        public Page CurrentPage;
        /// <summary>
        /// The panel created by the most recent Create*Panel call, or null when that creation
        /// failed. ApplyLayout never reads or writes it; it builds into whatever panel it is given.
        /// </summary>
        public Panel MainPanel;
        /// <summary>
        /// Slot01 to Slot33 are written by the five Build*Elements methods, by ClearControls and,
        /// for Slot25, by the Box setter. Each builder nulls all of them before creating any, then
        /// assigns each one from parent.Bm().A(...). A slot whose creation failed is therefore null
        /// while the others may be set, so code that reads a slot must check it for null after any
        /// build.
        /// </summary>
        public TextBox Slot01;
        public TextBox Slot02;
        public TextBox Slot03;
        public TextBox Slot04;
        public TextBox Slot05;
        public TextBox Slot06;
        public TextBox Slot07;
        public TextBox Slot08;
        public TextBox Slot09;
        public TextBox Slot10;
        public TextBox Slot11;
        public TextBox Slot12;
        public TextBox Slot13;
        public TextBox Slot14;
        public TextBox Slot15;
        public TextBox Slot16;
        public TextBox Slot17;
        public TextBox Slot18;
        public TextBox Slot19;
        public TextBox Slot20;
        public TextBox Slot21;
        public TextBox Slot22;
        public TextBox Slot23;
        public TextBox Slot24;
        public TextBox Slot25;
        /// <summary>The connection-sounds choice (LoginOptionsPanel calls Slot25 Box).</summary>
        public TextBox Box { get => Slot25; set => Slot25 = value; }
        /// <summary>
        /// In every builder Slot26 and Slot30 take StringTable.BzG() as the fourth argument of
        /// their creation call. Each is created just before one of the two differently typed slots,
        /// Slot27 and Slot31.
        /// </summary>
        public TextBox Slot26;
        /// <summary>
        /// Declared as App.Layouts.TextBox, unlike its neighbours. The builders create it through a
        /// parent.Bm().A overload that takes no TextBox.Slot argument, and they cast it to TextBox
        /// for its Font.Palette call.
        /// </summary>
        public App.Layouts.TextBox Slot27;
        public TextBox Slot28;
        public TextBox Slot29;
        public TextBox Slot30;
        /// <summary>
        /// Every builder handles this slot exactly as it handles Slot27, with the same overload,
        /// the same calls and the same cast. Only the key and the numeric arguments differ.
        /// </summary>
        public App.Layouts.TextBox Slot31;
        public TextBox Slot32;
        /// <summary>
        /// Slot15, Slot23 and Slot33 form a set. Each builder creates them from StringTable.BGX()
        /// with GetString17() and makes no E call on them. They are passed 0.8 where most slots get
        /// 0.7, and (1, 1) where most get (0.9, 0.9).
        /// </summary>
        public TextBox Slot33;

        /// <summary>
        /// DisplayContext is nulled before ClearControls runs. BindHost runs only for a non-null
        /// container. The aJR check afterwards repeats the DisplayContext assignment that BindHost
        /// already makes.
        /// </summary>
        public ResponsiveLayoutPage(PageRequest parentControl, HostContext controlContainer) : base(parentControl, controlContainer)
        {
            this.DisplayContext = null;
            // Runs this class's override, which also nulls CurrentPage and MainPanel, so a new
            // object starts with no control references before any container is bound.
            this.ClearControls();
            if (controlContainer != null)
            {
                // Skipped for a null container. BindHost would otherwise dereference it, because
                // it has no null checks of its own after Logger.B.
                this.BindHost(controlContainer);
            }
            // aJR is read here as well as inside BindHost. When controlContainer was null and
            // BindHost was skipped, this is the only place DisplayContext can get a value, taken
            // from whatever aJR holds at this point.
            if (aJR != null)
            {
                this.DisplayContext = this.aJR.aHW;
            }
        }

        /// <summary>
        /// Runs the same sequence as the other constructor. Only the base constructor call differs:
        /// it takes no PageRequest.
        /// </summary>
        public ResponsiveLayoutPage(HostContext controlContainer) : base(controlContainer)
        {
            this.DisplayContext = null;
            this.ClearControls();
            if (controlContainer != null)
            {
                this.BindHost(controlContainer);
            }
            if (aJR != null)
            {
                this.DisplayContext = this.aJR.aHW;
            }
            
        }

        /// <summary>
        /// The order of steps matters. base.A receives the container first, then aJR is taken from
        /// controlContainer.C(), and then DisplayContext is taken from aJR.aHW, replacing any value
        /// the constructors set. The lines after Logger.B dereference controlContainer and the
        /// result of C() without their own null checks, so callers must pass a container whose C()
        /// is non-null.
        /// </summary>
        public void BindHost(HostContext controlContainer)
        {
            // The condition joins both requirements with &&, so for a null container it is false
            // without C() being called on it.
            Logger.B(controlContainer != null && controlContainer.C() != null, StringTable.GetString17());
            base.A(controlContainer);
            // C() is called a second time here. The condition above used one call's result, and
            // this assignment uses another.
            this.aJR = controlContainer.C();
            this.DisplayContext = aJR.aHW;
        }


        /// <summary>
        /// Binds first, then hands actionArgs and this page to controlContainer.A and returns that
        /// call's result unchanged. The true/false answer therefore comes from the container, not
        /// from this class. Because BindHost runs first, aJR and DisplayContext are already updated
        /// by the time controlContainer.A receives this page.
        /// </summary>
        public bool BindWithContext(HostContext controlContainer, ActionArgs actionArgs)
        {
            // Checks only the container. The requirement that C() is non-null is checked inside
            // BindHost.
            Logger.B(controlContainer != null, StringTable.GetString17());
            this.BindHost(controlContainer);
            // Reached even when the condition above was false, since this method has no return
            // between the check and this call.
            return controlContainer.A(actionArgs, this);
        }


        /// <summary>
        /// Ignores value1. Nothing in this class rebuilds or updates a slot when data changes.
        /// </summary>
        public override void OnDataChanged(object value1)
        {
            return;
        }


        /// <summary>
        /// Does nothing. The class has no per-update state of its own to advance.
        /// </summary>
        public override void OnUpdate()
        {
            return;
        }


        /// <summary>
        /// Ignores inputEvent entirely.
        /// </summary>
        public override void OnEvent(InputEvent inputEvent)
        {
            return;
        }


        /// <summary>
        /// Returns false for every sender and edit record without looking at either, whichever slot
        /// raised the event.
        /// </summary>
        public override bool OnControlEvent(TextBox controlSender, TextBox.EditRecord controlListener)
        {
            return false;
        }


        /// <summary>
        /// Turns BuildPage's Page result into a bool: true only when a page was produced. It passes
        /// controlParent.N() as the table, so BuildPage falls back to calling controlParent.N()
        /// again only when this first call returned null.
        /// </summary>
        public override bool TryBuildPage(PageRequest controlParent)
        {
            // Checked here as well as in BuildPage, because controlParent.N() below is called on
            // controlParent before BuildPage runs.
            if (controlParent == null)
            {
                Logger.h(StringTable.GetString313());
                return false;
            }
            // A non-null result means only that the page was found. A failure to create MainPanel
            // or some slots does not change it, because BuildPage does not test what the
            // Create*Panel methods return.
            if (this.BuildPage(controlParent, controlParent.N()) == null)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Resolves a PageFactory, looks up the page under StringTable.BZk(), passes it
        /// controlParent.b(), and then compares controlParent.b() against the layout members to
        /// pick one Create*Panel method. On success it stores the page in CurrentPage and returns
        /// it. It returns null, leaving CurrentPage null, when the request or the factory is null
        /// or the lookup fails. The Create*Panel result is not inspected, so a page is returned
        /// even if MainPanel ended up null.
        /// </summary>
        public Page BuildPage(PageRequest controlParent, PageFactory databaseUIElementTable)
        {
            // Cleared first so that every early return below leaves CurrentPage null, instead of
            // still holding the page from a previous build.
            this.CurrentPage = null;
            if (controlParent == null)
            {
                Logger.h(StringTable.GetString313());
                return null;
            }
            PageFactory table;
            // A table passed in takes priority. controlParent.N() is used only when none is given,
            // and if it also yields null the build ends after StringTable.BwO() is handed to
            // Logger.h.
            if (databaseUIElementTable != null)
            {
                table = databaseUIElementTable;
            }
            else
            {
                table = controlParent.N();
                if (table == null)
                {
                    Logger.h(StringTable.BwO());
                    return null;
                }
            }
            // The page is always looked up under the same StringTable.BZk() key, whichever layout
            // is chosen afterwards.
            Page layoutUIElement = table.A(StringTable.BZk());
            if (layoutUIElement != null)
            {
                bool done = false;
                // controlParent.b() is called again for this call and for every comparison below,
                // rather than once into a local. Each Create*Panel method also calls
                // layoutUIElement.A with its own fixed layout member.
                layoutUIElement.A(controlParent.b());
                // The checks are separate ifs, not else-ifs; each one that matches runs its
                // Create*Panel method and sets done. Example: for PhoneLandscape the Desktop and
                // PhonePortrait checks fail, the third check runs CreatePhoneLandscapePanel and
                // sets done, and the final fallback is then skipped.
                if (controlParent.b() == DeviceProfile.Layout.Desktop)
                {
                    this.CreateDesktopPanel(layoutUIElement);
                    done = true;
                }
                if (controlParent.b() == DeviceProfile.Layout.PhonePortrait)
                {
                    this.CreatePhonePortraitPanel(layoutUIElement);
                    done = true;
                }
                if (controlParent.b() == DeviceProfile.Layout.PhoneLandscape)
                {
                    this.CreatePhoneLandscapePanel(layoutUIElement);
                    done = true;
                }
                if (controlParent.b() == DeviceProfile.Layout.TabletPortrait)
                {
                    this.CreateTabletPortraitPanel(layoutUIElement);
                    done = true;
                }
                if (controlParent.b() == DeviceProfile.Layout.TabletLandscape)
                {
                    this.CreateTabletLandscapePanel(layoutUIElement);
                    done = true;
                }
                if (!done && controlParent.b() == DeviceProfile.Layout.TabletPortrait)
                {
                    this.CreatePhonePortraitPanel(layoutUIElement);
                    done = true;
                }
                if (!done && controlParent.b() == DeviceProfile.Layout.TabletLandscape)
                {
                    this.CreatePhoneLandscapePanel(layoutUIElement);
                    done = true;
                }
                // Any value that matched none of the checks above ends here and gets the Desktop
                // arrangement.
                if (!done)
                {
                    this.CreateDesktopPanel(layoutUIElement);
                    done = true;
                }
            }
            else
            {
                // A failed lookup is the only failure after the factory is resolved that makes
                // BuildPage return null. It hands StringTable.BZL() to Logger.h.
                Logger.h(StringTable.BZL());
                return null;
            }
            // Reached only when the lookup succeeded. The page is recorded and returned whether or
            // not the chosen Create*Panel method managed to create MainPanel.
            this.CurrentPage = layoutUIElement;
            return layoutUIElement;
        }


        /// <summary>
        /// Rebuilds the 33 slots into uiInterface using the builder for the given layout. It
        /// creates no panel, leaves MainPanel and CurrentPage alone, and makes none of the
        /// MainPanel.A or MainPanel.B calls that the Create*Panel methods make. It returns false
        /// only for a null panel. Otherwise done ends as true, so a false from the Build*Elements
        /// method, meaning some slot failed, is not passed back.
        /// </summary>
        public bool ApplyLayout(DeviceProfile.Layout layout, Panel uiInterface)
        {
            if (uiInterface == null)
            {
                // This path hands null to Logger.L, while the other failure paths in this class
                // hand a StringTable value to Logger.h.
                Logger.L(null);
                return false;
            }
            bool done = false;
            // Uses the same dispatch as BuildPage, but on the layout argument, so the caller picks
            // the arrangement directly. Example: TabletLandscape skips the first four checks, runs
            // BuildTabletLandscapeElements and sets done.
            if (layout == DeviceProfile.Layout.Desktop)
            {
                this.BuildDesktopElements(uiInterface);
                done = true;
            }
            if (layout == DeviceProfile.Layout.PhonePortrait)
            {
                this.BuildPhonePortraitElements(uiInterface);
                done = true;
            }
            if (layout == DeviceProfile.Layout.PhoneLandscape)
            {
                this.BuildPhoneLandscapeElements(uiInterface);
                done = true;
            }
            if (layout == DeviceProfile.Layout.TabletPortrait)
            {
                this.BuildTabletPortraitElements(uiInterface);
                done = true;
            }
            if (layout == DeviceProfile.Layout.TabletLandscape)
            {
                this.BuildTabletLandscapeElements(uiInterface);
                done = true;
            }
            if (!done && layout == DeviceProfile.Layout.TabletPortrait)
            {
                this.BuildPhonePortraitElements(uiInterface);
                done = true;
            }
            if (!done && layout == DeviceProfile.Layout.TabletLandscape)
            {
                this.BuildPhoneLandscapeElements(uiInterface);
                done = true;
            }
            // Values outside the five members fall back to the desktop elements, the same default
            // that BuildPage uses.
            if (!done)
            {
                this.BuildDesktopElements(uiInterface);
                done = true;
            }
            // Always true here, because the fallback above sets done whenever no earlier check
            // did.
            return done;
        }


        /// <summary>
        /// Creates MainPanel on the page under StringTable.Bwp() with the desktop options, applies
        /// fixed panel settings, fills it through BuildDesktopElements, and finally passes this
        /// page to MainPanel.A. If the panel cannot be created it returns null and MainPanel stays
        /// null. If the element build fails, StringTable.Bwq() is handed to Logger.h and the panel
        /// is still returned, so some slots may be null.
        /// </summary>
        public Panel CreateDesktopPanel(Page layoutUIElement)
        {
            this.MainPanel = null;
            // All five Create*Panel methods build this options block with the same fields and
            // StringTable values. They differ only in bPf and bPg, and in bPH for phone landscape.
            // Here bPf is 30 and bPg is 450. In every variant the two add up to 480 (50+430,
            // 55+425, 35+445, 40+440), while bPG stays 640.
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0.0f,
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
                bPJ = StringTable.dR(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = StringTable.dr(),
                bPo = StringTable.Bwv(),
                bPP = null
            };
            // Passes the Desktop member even though BuildPage already passed controlParent.b(), so
            // a direct call to this method without BuildPage still applies the Desktop value.
            layoutUIElement.A(DeviceProfile.Layout.Desktop);
            // All five variants create the panel under the same StringTable.Bwp() key.
            this.MainPanel = layoutUIElement.A(StringTable.Bwp(), options);
            if (this.MainPanel == null)
            {
                // Returns before any slot is touched, so the Slot fields still hold whatever the
                // previous build left in them.
                Logger.h(StringTable.BwQ());
                return null;
            }
            // MainPanel.A gets (1, 1, 1, 0.8), the same four values the builders pass to B for
            // Slot15, Slot23 and Slot33.
            this.MainPanel.A(1f, 1f, 1f, 0.8f);
            this.MainPanel.A(1f, 1f);
            this.MainPanel.A(Font.Palette.ByH);
            // This is the only panel setting that differs by layout. Its second argument is 0 here
            // and in both tablet variants, 555 for phone portrait and 460 for phone landscape.
            this.MainPanel.B(0.0f, 0.0f);

            // Runs after the panel settings above, so the slots are created on a panel that
            // already has them. A false result does not abort: the panel is still finished and
            // returned below.
            if (this.BuildDesktopElements(this.MainPanel) == false)
            {
                Logger.h(StringTable.Bwq());
            }
           
            // Only the desktop variant passes (true, true) here; the other four pass (true,
            // false). A null DisplayContext skips the call.
            if (this.DisplayContext != null && this.DisplayContext.YO.aCx)
            {
                this.MainPanel.A(true, true);
            }
            // In every variant this call comes last, after the slots exist.
            this.MainPanel.A(this);
            return this.MainPanel;
        }

        /// <summary>
        /// Creates all 33 slots on parent in the desktop arrangement. Each slot comes from
        /// parent.Bm().A with a StringTable key, a TextBox.Slot kind (left out for Slot27 and
        /// Slot31), two StringTable values and four numbers. A series of setup calls follows when
        /// the result is non-null. A null result clears success, but the remaining slots are still
        /// attempted. The method returns false if any slot failed, and keeps the slots that were
        /// created.
        /// </summary>
        public bool BuildDesktopElements(Panel parent)
        {
            // Cleared before the parent check, so a null parent leaves no slot from an earlier
            // build behind.
            this.Slot01 = null;
            this.Slot02 = null;
            this.Slot03 = null;
            this.Slot04 = null;
            this.Slot05 = null;
            this.Slot06 = null;
            this.Slot07 = null;
            this.Slot08 = null;
            this.Slot09 = null;
            this.Slot10 = null;
            this.Slot11 = null;
            this.Slot12 = null;
            this.Slot13 = null;
            this.Slot14 = null;
            this.Slot15 = null;
            this.Slot16 = null;
            this.Slot17 = null;
            this.Slot18 = null;
            this.Slot19 = null;
            this.Slot20 = null;
            this.Slot21 = null;
            this.Slot22 = null;
            this.Slot23 = null;
            this.Slot24 = null;
            this.Slot25 = null;
            this.Slot26 = null;
            this.Slot27 = null;
            this.Slot28 = null;
            this.Slot29 = null;
            this.Slot30 = null;
            this.Slot31 = null;
            this.Slot32 = null;
            this.Slot33 = null;

            // Both callers check the panel for null first, so this path is reached only when the
            // method is called directly with null. It returns false with every slot null.
            if (parent == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            bool success = true;
            // Slot01 takes StringTable.BGf(). Like the separator set, it gets no E call here. Its
            // b(1.1, 1.2) is the only pair above 1 in this method, and its first and third numbers
            // (90, 460) equal those of Slot15, Slot23 and Slot33.
            this.Slot01 = parent.Bm().A(StringTable.BwY(), TextBox.Slot.Slot2, StringTable.BGf(), StringTable.GetString17(), 90f, 10f, 460f, 375f);
            if (this.Slot01 != null)
            {
                this.Slot01.a(StringTable.GetString334());
                this.Slot01.B(1f, 1f, 1f, 0.7f);
                this.Slot01.b(1.1f, 1.2f);
                this.Slot01.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // In this method Slot02, Slot04, Slot10, Slot13, Slot16, Slot18, Slot21, Slot24 and
            // Slot28 share a pattern: kind Slot2, StringTable.Mq(), palette Byh, and a closing C
            // call with their own key. Slot07, Slot26 and Slot30 follow the same pattern without
            // the C call.
            this.Slot02 = parent.Bm().A(StringTable.BZl(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZM(), 100f, 15f, 250f, 20f);
            if (this.Slot02 != null)
            {
                this.Slot02.E(true);
                this.Slot02.a(StringTable.GetString334());
                this.Slot02.B(1f, 1f, 1f, 0.7f);
                this.Slot02.b(0.9f, 0.9f);
                this.Slot02.A(Font.Palette.Byh);
                this.Slot02.C(StringTable.BZm());
            }
            else
            {
                success = false;
            }
            // In every builder Slot03, Slot08, Slot11, Slot17, Slot19, Slot22, Slot25 and Slot29
            // are the Slot9 kind with StringTable.Lv() and GetString200(). Slot05 is the single
            // Slot3-kind slot and uses the same two strings.
            this.Slot03 = parent.Bm().A(StringTable.BZN(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 350f, 15f, 120f, 20f);
            if (this.Slot03 != null)
            {
                this.Slot03.E(true);
                this.Slot03.a(StringTable.GetString334());
                this.Slot03.B(1f, 1f, 1f, 0.7f);
                this.Slot03.b(0.9f, 0.9f);
                this.Slot03.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // The second number, 50, is shared with Slot05 and Slot06. Slots here come in groups
            // that share that value: 15 (02, 03, 32), 50 (04 to 06), 80 (07 to 09), 110 (10 to 12)
            // and 140 (13, 14).
            this.Slot04 = parent.Bm().A(StringTable.BYZ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZn(), 100f, 50f, 250f, 20f);
            if (this.Slot04 != null)
            {
                this.Slot04.E(true);
                this.Slot04.a(StringTable.GetString334());
                this.Slot04.B(1f, 1f, 1f, 0.7f);
                this.Slot04.b(0.9f, 0.9f);
                this.Slot04.A(Font.Palette.Byh);
                this.Slot04.C(StringTable.BZO());
            }
            else
            {
                success = false;
            }
            this.Slot05 = parent.Bm().A(StringTable.BYy(), TextBox.Slot.Slot3, StringTable.Lv(), StringTable.GetString200(), 350f, 50f, 120f, 20f);
            if (this.Slot05 != null)
            {
                this.Slot05.E(true);
                this.Slot05.a(StringTable.GetString334());
                this.Slot05.B(1f, 1f, 1f, 0.7f);
                this.Slot05.b(0.9f, 0.9f);
                this.Slot05.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Slot06, Slot09, Slot12, Slot20 and Slot32 are the Slot1-kind slots, created with
            // StringTable.rF(). In this method they all take 480 as the first number and 25 as the
            // third.
            this.Slot06 = parent.Bm().A(StringTable.BZo(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 480f, 50f, 25f, 20f);
            if (this.Slot06 != null)
            {
                this.Slot06.E(true);
                this.Slot06.a(StringTable.GetString334());
                this.Slot06.B(1f, 1f, 1f, 0.7f);
                this.Slot06.b(0.9f, 0.9f);
                this.Slot06.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot07 = parent.Bm().A(StringTable.BZP(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZp(), 100f, 80f, 250f, 20f);
            if (this.Slot07 != null)
            {
                this.Slot07.E(true);
                this.Slot07.a(StringTable.GetString334());
                this.Slot07.B(1f, 1f, 1f, 0.7f);
                this.Slot07.b(0.9f, 0.9f);
                this.Slot07.A(Font.Palette.Byh);
            }
            else
            {
                success = false;
            }
            this.Slot08 = parent.Bm().A(StringTable.BZQ(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 350f, 80f, 120f, 20f);
            if (this.Slot08 != null)
            {
                this.Slot08.E(true);
                this.Slot08.a(StringTable.GetString334());
                this.Slot08.B(1f, 1f, 1f, 0.7f);
                this.Slot08.b(0.9f, 0.9f);
                this.Slot08.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot09 = parent.Bm().A(StringTable.BZq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 480f, 80f, 25f, 20f);
            if (this.Slot09 != null)
            {
                this.Slot09.E(true);
                this.Slot09.a(StringTable.GetString334());
                this.Slot09.B(1f, 1f, 1f, 0.7f);
                this.Slot09.b(0.9f, 0.9f);
                this.Slot09.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot10 = parent.Bm().A(StringTable.BZR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZr(), 100f, 110f, 250f, 20f);
            if (this.Slot10 != null)
            {
                this.Slot10.E(true);
                this.Slot10.a(StringTable.GetString334());
                this.Slot10.B(1f, 1f, 1f, 0.7f);
                this.Slot10.b(0.9f, 0.9f);
                this.Slot10.A(Font.Palette.Byh);
                this.Slot10.C(StringTable.BZS());
            }
            else
            {
                success = false;
            }
            this.Slot11 = parent.Bm().A(StringTable.BZs(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 350f, 110f, 120f, 20f);
            if (this.Slot11 != null)
            {
                this.Slot11.E(true);
                this.Slot11.a(StringTable.GetString334());
                this.Slot11.B(1f, 1f, 1f, 0.7f);
                this.Slot11.b(0.9f, 0.9f);
                this.Slot11.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot12 = parent.Bm().A(StringTable.BZT(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 480f, 110f, 25f, 20f);
            if (this.Slot12 != null)
            {
                this.Slot12.E(true);
                this.Slot12.a(StringTable.GetString334());
                this.Slot12.B(1f, 1f, 1f, 0.7f);
                this.Slot12.b(0.9f, 0.9f);
                this.Slot12.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Slot13 and Slot14 are the only slots that get a second b call, with four arguments.
            // Here both receive (1, 1, 1, 0.61); the other builders pass 0.618 for the first three
            // values. Slot13 also starts at 140, where the neighbouring label slots use 100.
            this.Slot13 = parent.Bm().A(StringTable.BZt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZU(), 140f, 140f, 230f, 20f);
            if (this.Slot13 != null)
            {
                this.Slot13.E(true);
                this.Slot13.a(StringTable.GetString334());
                this.Slot13.B(1f, 1f, 1f, 0.7f);
                this.Slot13.b(0.9f, 0.9f);
                this.Slot13.A(Font.Palette.Byh);
                this.Slot13.C(StringTable.BZu());
                this.Slot13.b(1f, 1f, 1f, 0.61f);
            }
            else
            {
                success = false;
            }
            // Has no C call and uses palette Byg, the only Byg slot in this method.
            this.Slot14 = parent.Bm().A(StringTable.BZV(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZv(), 375f, 140f, 100f, 20f);
            if (this.Slot14 != null)
            {
                this.Slot14.E(true);
                this.Slot14.a(StringTable.GetString334());
                this.Slot14.B(1f, 1f, 1f, 0.7f);
                this.Slot14.b(0.9f, 0.9f);
                this.Slot14.A(Font.Palette.Byg);
                this.Slot14.b(1f, 1f, 1f, 0.61f);
            }
            else
            {
                success = false;
            }
            // Although numbered 15, its second number (42) places it between the groups at 15 and
            // 50. Slot23 (167) and Slot33 (262) do the same further down, so slot numbers do not
            // follow the order of those values.
            this.Slot15 = parent.Bm().A(StringTable.BZW(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 90f, 42f, 460f, 2f);
            if (this.Slot15 != null)
            {
                this.Slot15.a(StringTable.GetString334());
                this.Slot15.B(1f, 1f, 1f, 0.8f);
                this.Slot15.b(1f, 1f);
                this.Slot15.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // From here on, label slots of kind Slot2 with Mq() use 105 as the first number
            // instead of 100. Their Slot9 partners keep 350 up to Slot22.
            this.Slot16 = parent.Bm().A(StringTable.BZw(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZX(), 105f, 175f, 245f, 20f);
            if (this.Slot16 != null)
            {
                this.Slot16.E(true);
                this.Slot16.a(StringTable.GetString334());
                this.Slot16.B(1f, 1f, 1f, 0.7f);
                this.Slot16.b(0.9f, 0.9f);
                this.Slot16.A(Font.Palette.Byh);
                this.Slot16.C(StringTable.BZx());
            }
            else
            {
                success = false;
            }
            // Slot17 has no Slot1-kind partner at 175. Slot19 at 205 is followed by Slot20 at the
            // same second number.
            this.Slot17 = parent.Bm().A(StringTable.BZY(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 350f, 175f, 120f, 20f);
            if (this.Slot17 != null)
            {
                this.Slot17.E(true);
                this.Slot17.a(StringTable.GetString334());
                this.Slot17.B(1f, 1f, 1f, 0.7f);
                this.Slot17.b(0.9f, 0.9f);
                this.Slot17.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot18 = parent.Bm().A(StringTable.BZy(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZZ(), 105f, 205f, 245f, 20f);
            if (this.Slot18 != null)
            {
                this.Slot18.E(true);
                this.Slot18.a(StringTable.GetString334());
                this.Slot18.B(1f, 1f, 1f, 0.7f);
                this.Slot18.b(0.9f, 0.9f);
                this.Slot18.A(Font.Palette.Byh);
                this.Slot18.C(StringTable.BZz());
            }
            else
            {
                success = false;
            }
            this.Slot19 = parent.Bm().A(StringTable.BzA(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 350f, 205f, 120f, 20f);
            if (this.Slot19 != null)
            {
                this.Slot19.E(true);
                this.Slot19.a(StringTable.GetString334());
                this.Slot19.B(1f, 1f, 1f, 0.7f);
                this.Slot19.b(0.9f, 0.9f);
                this.Slot19.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot20 = parent.Bm().A(StringTable.Bza(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 480f, 205f, 25f, 20f);
            if (this.Slot20 != null)
            {
                this.Slot20.E(true);
                this.Slot20.a(StringTable.GetString334());
                this.Slot20.B(1f, 1f, 1f, 0.7f);
                this.Slot20.b(0.9f, 0.9f);
                this.Slot20.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot21 = parent.Bm().A(StringTable.BzB(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzb(), 105f, 235f, 245f, 20f);
            if (this.Slot21 != null)
            {
                this.Slot21.E(true);
                this.Slot21.a(StringTable.GetString334());
                this.Slot21.B(1f, 1f, 1f, 0.7f);
                this.Slot21.b(0.9f, 0.9f);
                this.Slot21.A(Font.Palette.Byh);
                this.Slot21.C(StringTable.BzC());
            }
            else
            {
                success = false;
            }
            this.Slot22 = parent.Bm().A(StringTable.Bzc(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 350f, 235f, 120f, 20f);
            if (this.Slot22 != null)
            {
                this.Slot22.E(true);
                this.Slot22.a(StringTable.GetString334());
                this.Slot22.B(1f, 1f, 1f, 0.7f);
                this.Slot22.b(0.9f, 0.9f);
                this.Slot22.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot23 = parent.Bm().A(StringTable.BzD(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 90f, 167f, 460f, 2f);
            if (this.Slot23 != null)
            {
                this.Slot23.a(StringTable.GetString334());
                this.Slot23.B(1f, 1f, 1f, 0.8f);
                this.Slot23.b(1f, 1f);
                this.Slot23.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Slots 24 to 31 form four pairs, at second numbers 275, 300, 330 and 355. Each pair
            // is a label slot (24, 26, 28, 30) followed by its partner (25, 27, 29, 31), using
            // 105/185 and 290/210 as first and third numbers.
            this.Slot24 = parent.Bm().A(StringTable.Bzd(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzE(), 105f, 275f, 185f, 20f);
            if (this.Slot24 != null)
            {
                this.Slot24.E(true);
                this.Slot24.a(StringTable.GetString334());
                this.Slot24.B(1f, 1f, 1f, 0.7f);
                this.Slot24.b(0.9f, 0.9f);
                this.Slot24.A(Font.Palette.Byh);
                this.Slot24.C(StringTable.Bze());
            }
            else
            {
                success = false;
            }
            // After a desktop build, Box returns whatever this assignment produces. Each later
            // build replaces it.
            this.Slot25 = parent.Bm().A(StringTable.BzF(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 290f, 275f, 210f, 20f);
            if (this.Slot25 != null)
            {
                this.Slot25.E(true);
                this.Slot25.a(StringTable.GetString334());
                this.Slot25.B(1f, 1f, 1f, 0.7f);
                this.Slot25.b(0.9f, 0.9f);
                this.Slot25.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot26 = parent.Bm().A(StringTable.Bzf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 105f, 300f, 185f, 20f);
            if (this.Slot26 != null)
            {
                this.Slot26.E(true);
                this.Slot26.a(StringTable.GetString334());
                this.Slot26.B(1f, 1f, 1f, 0.7f);
                this.Slot26.b(0.9f, 0.9f);
                this.Slot26.A(Font.Palette.Byh);
            }
            else
            {
                success = false;
            }
            // Uses the overload without a TextBox.Slot argument and, in this builder,
            // GetString200() as its second string. Phone portrait passes StringTable.BzL()
            // instead, and both tablet builders pass StringTable.Bzl().
            this.Slot27 = parent.Bm().A(StringTable.Bzg(), StringTable.Lv(), StringTable.GetString200(), 290f, 300f, 210f, 20f);
            if (this.Slot27 != null)
            {
                this.Slot27.E(true);
                this.Slot27.a(StringTable.GetString334());
                this.Slot27.B(1f, 1f, 1f, 0.7f);
                // The palette call below goes through a cast to TextBox, not through the
                // App.Layouts.TextBox field directly, so the cast has to succeed for the slot's
                // runtime type.
                this.Slot27.b(0.9f, 0.9f);
                ((TextBox)this.Slot27).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot28 = parent.Bm().A(StringTable.BzH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzh(), 105f, 330f, 185f, 20f);
            if (this.Slot28 != null)
            {
                this.Slot28.E(true);
                this.Slot28.a(StringTable.GetString334());
                this.Slot28.B(1f, 1f, 1f, 0.7f);
                this.Slot28.b(0.9f, 0.9f);
                this.Slot28.A(Font.Palette.Byh);
                this.Slot28.C(StringTable.BzI());
            }
            else
            {
                success = false;
            }
            this.Slot29 = parent.Bm().A(StringTable.Bzi(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 290f, 330f, 210f, 20f);
            if (this.Slot29 != null)
            {
                this.Slot29.E(true);
                this.Slot29.a(StringTable.GetString334());
                this.Slot29.B(1f, 1f, 1f, 0.7f);
                this.Slot29.b(0.9f, 0.9f);
                this.Slot29.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Takes StringTable.BzG() as its fourth argument, the same value Slot26 takes in every
            // builder.
            this.Slot30 = parent.Bm().A(StringTable.BzJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 105f, 355f, 185f, 20f);
            if (this.Slot30 != null)
            {
                this.Slot30.E(true);
                this.Slot30.a(StringTable.GetString334());
                this.Slot30.B(1f, 1f, 1f, 0.7f);
                this.Slot30.b(0.9f, 0.9f);
                this.Slot30.A(Font.Palette.Byh);
            }
            else
            {
                success = false;
            }
            this.Slot31 = parent.Bm().A(StringTable.Bzj(), StringTable.Lv(), StringTable.GetString200(), 290f, 355f, 210f, 20f);
            if (this.Slot31 != null)
            {
                this.Slot31.E(true);
                this.Slot31.a(StringTable.GetString334());
                this.Slot31.B(1f, 1f, 1f, 0.7f);
                this.Slot31.b(0.9f, 0.9f);
                ((TextBox)this.Slot31).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Created near the end but given 15 as its second number, so it joins the first group
            // with Slot02 and Slot03.
            this.Slot32 = parent.Bm().A(StringTable.BzK(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 480f, 15f, 25f, 20f);
            if (this.Slot32 != null)
            {
                this.Slot32.E(true);
                this.Slot32.a(StringTable.GetString334());
                this.Slot32.B(1f, 1f, 1f, 0.7f);
                this.Slot32.b(0.9f, 0.9f);
                this.Slot32.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // The last separator-style slot. Its 262 falls between the groups at 235 and 275.
            this.Slot33 = parent.Bm().A(StringTable.Bzk(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 90f, 262f, 460f, 2f);
            if (this.Slot33 != null)
            {
                this.Slot33.a(StringTable.GetString334());
                this.Slot33.B(1f, 1f, 1f, 0.8f);
                this.Slot33.b(1f, 1f);
                this.Slot33.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // success records only that some slot failed, not which one. Checking which Slot
            // fields are null shows the failures.
            if (success == false)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Follows the same steps as CreateDesktopPanel, with bPf 50, bPg 430, and PhonePortrait
        /// passed to layoutUIElement.A.
        /// </summary>
        public Panel CreatePhonePortraitPanel(Page layoutUIElement)
        {
            this.MainPanel = null;
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0.0f,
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
                bPK = StringTable.Mq(),
                bPk = StringTable.GetString334(),
                bPJ = StringTable.dR(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = StringTable.dr(),
                bPo = StringTable.Bwv(),
                bPP = null
            };
            layoutUIElement.A(DeviceProfile.Layout.PhonePortrait);
            this.MainPanel = layoutUIElement.A(StringTable.Bwp(), options);
            if (this.MainPanel == null)
            {
                Logger.h(StringTable.BwQ());
                return null;
            }
            this.MainPanel.A(1f, 1f, 1f, 0.8f);
            this.MainPanel.A(1f, 1f);
            this.MainPanel.A(Font.Palette.ByH);
            // 555 here, compared with 0 for desktop and both tablets and 460 for phone landscape.
            this.MainPanel.B(0.0f, 555f);

            if (this.BuildPhonePortraitElements(this.MainPanel) == false)
            {
                Logger.h(StringTable.Bwq());
            }

            if (this.DisplayContext != null && this.DisplayContext.YO.aCx)
            {
                // Passes false as the second argument, where the desktop variant passes true.
                this.MainPanel.A(true, false);
            }
            this.MainPanel.A(this);
            return this.MainPanel;
        }

        /// <summary>
        /// Creates the same 33 slots as the desktop builder, with the same keys, kinds and strings
        /// except for Slot27 and Slot31. The numbers and setup calls differ: most label slots of
        /// kind Slot2 with Mq() use palette Byg, only some slots get E(true), Slot06, Slot12,
        /// Slot20 and Slot32 also get d(true), and Slot01, Slot26 and Slot30 end with at(). Failure
        /// handling and the result work as in the desktop builder.
        /// </summary>
        public bool BuildPhonePortraitElements(Panel parent)
        {
            this.Slot01 = null;
            this.Slot02 = null;
            this.Slot03 = null;
            this.Slot04 = null;
            this.Slot05 = null;
            this.Slot06 = null;
            this.Slot07 = null;
            this.Slot08 = null;
            this.Slot09 = null;
            this.Slot10 = null;
            this.Slot11 = null;
            this.Slot12 = null;
            this.Slot13 = null;
            this.Slot14 = null;
            this.Slot15 = null;
            this.Slot16 = null;
            this.Slot17 = null;
            this.Slot18 = null;
            this.Slot19 = null;
            this.Slot20 = null;
            this.Slot21 = null;
            this.Slot22 = null;
            this.Slot23 = null;
            this.Slot24 = null;
            this.Slot25 = null;
            this.Slot26 = null;
            this.Slot27 = null;
            this.Slot28 = null;
            this.Slot29 = null;
            this.Slot30 = null;
            this.Slot31 = null;
            this.Slot32 = null;
            this.Slot33 = null;
            if (parent == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            bool success = true;
            // Unlike the desktop builder, this one gives Slot01 E(true) and a closing at(). Its
            // numbers (20, 530, 90, 45) no longer match the separators' 15 and 590.
            this.Slot01 = parent.Bm().A(StringTable.BwY(), TextBox.Slot.Slot2, StringTable.BGf(), StringTable.GetString17(), 20f, 530f, 90f, 45f);
            if (this.Slot01 != null)
            {
                this.Slot01.E(true);
                this.Slot01.a(StringTable.GetString334());
                this.Slot01.B(1f, 1f, 1f, 0.7f);
                this.Slot01.b(1.1f, 1.2f);
                this.Slot01.A(Font.Palette.ByH);
                this.Slot01.at();
            }
            else
            {
                success = false;
            }
            // No E call here, where the desktop builder made one. Slot02 and Slot04 take 530 as
            // the third number; the later label slots use 505.
            this.Slot02 = parent.Bm().A(StringTable.BZl(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZM(), 15f, 10f, 530f, 20f);
            if (this.Slot02 != null)
            {
                this.Slot02.a(StringTable.GetString334());
                this.Slot02.B(1f, 1f, 1f, 0.7f);
                this.Slot02.b(0.9f, 0.9f);
                this.Slot02.A(Font.Palette.Byg);
                this.Slot02.C(StringTable.BZm());
            }
            else
            {
                success = false;
            }
            // Every Slot9-kind slot here uses 115 and 355 as first and third numbers, with a
            // second number 25 above that of the label slot before it. Example: Slot02 at 10 is
            // followed by Slot03 at 35.
            this.Slot03 = parent.Bm().A(StringTable.BZN(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 115f, 35f, 355f, 45f);
            if (this.Slot03 != null)
            {
                this.Slot03.E(true);
                this.Slot03.a(StringTable.GetString334());
                this.Slot03.B(1f, 1f, 1f, 0.7f);
                this.Slot03.b(0.9f, 0.9f);
                this.Slot03.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot04 = parent.Bm().A(StringTable.BYZ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZn(), 15f, 115f, 530f, 20f);
            if (this.Slot04 != null)
            {
                this.Slot04.a(StringTable.GetString334());
                this.Slot04.B(1f, 1f, 1f, 0.7f);
                this.Slot04.b(0.9f, 0.9f);
                this.Slot04.A(Font.Palette.Byg);
                this.Slot04.C(StringTable.BZO());
            }
            else
            {
                success = false;
            }
            this.Slot05 = parent.Bm().A(StringTable.BYy(), TextBox.Slot.Slot3, StringTable.Lv(), StringTable.GetString200(), 115f, 140f, 355f, 45f);
            if (this.Slot05 != null)
            {
                this.Slot05.E(true);
                this.Slot05.a(StringTable.GetString334());
                this.Slot05.B(1f, 1f, 1f, 0.7f);
                this.Slot05.b(0.9f, 0.9f);
                this.Slot05.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // All four slots that get d(true) here (06, 12, 20, 32) also get E(true). Slot09, the
            // other Slot1-kind slot, gets neither.
            this.Slot06 = parent.Bm().A(StringTable.BZo(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 490f, 140f, 60f, 45f);
            if (this.Slot06 != null)
            {
                this.Slot06.d(true);
                this.Slot06.E(true);
                this.Slot06.a(StringTable.GetString334());
                this.Slot06.B(1f, 1f, 1f, 0.7f);
                this.Slot06.b(0.9f, 0.9f);
                this.Slot06.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot07 = parent.Bm().A(StringTable.BZP(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZp(), 15f, 195f, 505f, 20f);
            if (this.Slot07 != null)
            {
                this.Slot07.a(StringTable.GetString334());
                this.Slot07.B(1f, 1f, 1f, 0.7f);
                this.Slot07.b(0.9f, 0.9f);
                this.Slot07.A(Font.Palette.Byg);
            }
            else
            {
                success = false;
            }
            this.Slot08 = parent.Bm().A(StringTable.BZQ(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 115f, 220f, 355f, 45f);
            if (this.Slot08 != null)
            {
                this.Slot08.a(StringTable.GetString334());
                this.Slot08.B(1f, 1f, 1f, 0.7f);
                this.Slot08.b(0.9f, 0.9f);
                this.Slot08.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot09 = parent.Bm().A(StringTable.BZq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 490f, 220f, 60f, 45f);
            if (this.Slot09 != null)
            {
                this.Slot09.a(StringTable.GetString334());
                this.Slot09.B(1f, 1f, 1f, 0.7f);
                this.Slot09.b(0.9f, 0.9f);
                this.Slot09.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot10 = parent.Bm().A(StringTable.BZR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZr(), 15f, 275f, 505f, 20f);
            if (this.Slot10 != null)
            {
                this.Slot10.a(StringTable.GetString334());
                this.Slot10.B(1f, 1f, 1f, 0.7f);
                this.Slot10.b(0.9f, 0.9f);
                this.Slot10.A(Font.Palette.Byg);
                this.Slot10.C(StringTable.BZS());
            }
            else
            {
                success = false;
            }
            this.Slot11 = parent.Bm().A(StringTable.BZs(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 115f, 300f, 355f, 45f);
            if (this.Slot11 != null)
            {
                this.Slot11.E(true);
                this.Slot11.a(StringTable.GetString334());
                this.Slot11.B(1f, 1f, 1f, 0.7f);
                this.Slot11.b(0.9f, 0.9f);
                this.Slot11.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot12 = parent.Bm().A(StringTable.BZT(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 490f, 300f, 60f, 45f);
            if (this.Slot12 != null)
            {
                this.Slot12.d(true);
                this.Slot12.E(true);
                this.Slot12.a(StringTable.GetString334());
                this.Slot12.B(1f, 1f, 1f, 0.7f);
                this.Slot12.b(0.9f, 0.9f);
                this.Slot12.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // The second b call passes (0.618, 0.618, 0.618, 1). Slot14 below passes 0.9085718 as
            // its last value instead.
            this.Slot13 = parent.Bm().A(StringTable.BZt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZU(), 15f, 360f, 505f, 20f);
            if (this.Slot13 != null)
            {
                this.Slot13.a(StringTable.GetString334());
                this.Slot13.B(1f, 1f, 1f, 0.7f);
                this.Slot13.b(0.9f, 0.9f);
                this.Slot13.A(Font.Palette.Byg);
                this.Slot13.C(StringTable.BZu());
                this.Slot13.b(0.618f, 0.618f, 0.618f, 1f);
            }
            else
            {
                success = false;
            }
            // Although it is kind Slot2 with StringTable.Mq(), Slot14 takes the 115 and 355
            // numbers of the Slot9-kind slots, and palette ByH.
            this.Slot14 = parent.Bm().A(StringTable.BZV(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZv(), 115f, 370f, 355f, 45f);
            if (this.Slot14 != null)
            {
                this.Slot14.E(true);
                this.Slot14.a(StringTable.GetString334());
                this.Slot14.B(1f, 1f, 1f, 0.7f);
                this.Slot14.b(0.9f, 0.9f);
                this.Slot14.A(Font.Palette.ByH);
                this.Slot14.b(0.618f, 0.618f, 0.618f, 0.9085718f);
            }
            else
            {
                success = false;
            }
            // The separators here share 15 and 590 as first and third numbers. Their second
            // numbers, 95, 420 and 695, again fall between those of the other slots.
            this.Slot15 = parent.Bm().A(StringTable.BZW(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 15f, 95f, 590f, 2f);
            if (this.Slot15 != null)
            {
                this.Slot15.a(StringTable.GetString334());
                this.Slot15.B(1f, 1f, 1f, 0.8f);
                this.Slot15.b(1f, 1f);
                this.Slot15.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot16 = parent.Bm().A(StringTable.BZw(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZX(), 15f, 445f, 505f, 20f);
            if (this.Slot16 != null)
            {
                this.Slot16.a(StringTable.GetString334());
                this.Slot16.B(1f, 1f, 1f, 0.7f);
                this.Slot16.b(0.9f, 0.9f);
                this.Slot16.A(Font.Palette.Byg);
                this.Slot16.C(StringTable.BZx());
            }
            else
            {
                success = false;
            }
            this.Slot17 = parent.Bm().A(StringTable.BZY(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 115f, 470f, 355f, 45f);
            if (this.Slot17 != null)
            {
                this.Slot17.E(true);
                this.Slot17.a(StringTable.GetString334());
                this.Slot17.B(1f, 1f, 1f, 0.7f);
                this.Slot17.b(0.9f, 0.9f);
                this.Slot17.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot18 = parent.Bm().A(StringTable.BZy(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZZ(), 15f, 525f, 505f, 20f);
            if (this.Slot18 != null)
            {
                this.Slot18.a(StringTable.GetString334());
                this.Slot18.B(1f, 1f, 1f, 0.7f);
                this.Slot18.b(0.9f, 0.9f);
                this.Slot18.A(Font.Palette.Byg);
                this.Slot18.C(StringTable.BZz());
            }
            else
            {
                success = false;
            }
            this.Slot19 = parent.Bm().A(StringTable.BzA(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 115f, 550f, 355f, 45f);
            if (this.Slot19 != null)
            {
                this.Slot19.E(true);
                this.Slot19.a(StringTable.GetString334());
                this.Slot19.B(1f, 1f, 1f, 0.7f);
                this.Slot19.b(0.9f, 0.9f);
                this.Slot19.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot20 = parent.Bm().A(StringTable.Bza(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 490f, 550f, 60f, 45f);
            if (this.Slot20 != null)
            {
                this.Slot20.d(true);
                this.Slot20.E(true);
                this.Slot20.a(StringTable.GetString334());
                this.Slot20.B(1f, 1f, 1f, 0.7f);
                this.Slot20.b(0.9f, 0.9f);
                this.Slot20.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot21 = parent.Bm().A(StringTable.BzB(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzb(), 15f, 605f, 505f, 20f);
            if (this.Slot21 != null)
            {
                this.Slot21.a(StringTable.GetString334());
                this.Slot21.B(1f, 1f, 1f, 0.7f);
                this.Slot21.b(0.9f, 0.9f);
                this.Slot21.A(Font.Palette.Byg);
                this.Slot21.C(StringTable.BzC());
            }
            else
            {
                success = false;
            }
            this.Slot22 = parent.Bm().A(StringTable.Bzc(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 115f, 630f, 355f, 45f);
            if (this.Slot22 != null)
            {
                this.Slot22.E(true);
                this.Slot22.a(StringTable.GetString334());
                this.Slot22.B(1f, 1f, 1f, 0.7f);
                this.Slot22.b(0.9f, 0.9f);
                this.Slot22.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot23 = parent.Bm().A(StringTable.BzD(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 15f, 420f, 590f, 2f);
            if (this.Slot23 != null)
            {
                this.Slot23.a(StringTable.GetString334());
                this.Slot23.B(1f, 1f, 1f, 0.8f);
                this.Slot23.b(1f, 1f);
                this.Slot23.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot24 = parent.Bm().A(StringTable.Bzd(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzE(), 15f, 720f, 505f, 20f);
            if (this.Slot24 != null)
            {
                this.Slot24.a(StringTable.GetString334());
                this.Slot24.B(1f, 1f, 1f, 0.7f);
                this.Slot24.b(0.9f, 0.9f);
                this.Slot24.A(Font.Palette.Byg);
                this.Slot24.C(StringTable.Bze());
            }
            else
            {
                success = false;
            }
            this.Slot25 = parent.Bm().A(StringTable.BzF(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 115f, 745f, 355f, 45f);
            if (this.Slot25 != null)
            {
                this.Slot25.E(true);
                this.Slot25.a(StringTable.GetString334());
                this.Slot25.B(1f, 1f, 1f, 0.7f);
                this.Slot25.b(0.9f, 0.9f);
                this.Slot25.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Slot26 and Slot30 both end with at(), as Slot01 does. Slot26 also gets E(true);
            // Slot30 does not.
            this.Slot26 = parent.Bm().A(StringTable.Bzf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 15f, 795f, 95f, 45f);
            if (this.Slot26 != null)
            {
                this.Slot26.E(true);
                this.Slot26.a(StringTable.GetString334());
                this.Slot26.B(1f, 1f, 1f, 0.7f);
                this.Slot26.b(0.9f, 0.9f);
                this.Slot26.A(Font.Palette.Byh);
                this.Slot26.at();
            }
            else
            {
                success = false;
            }
            // StringTable.BzL() takes the place of the GetString200() that the desktop builder
            // passes for this slot and for Slot31.
            this.Slot27 = parent.Bm().A(StringTable.Bzg(), StringTable.Lv(), StringTable.BzL(), 115f, 795f, 355f, 45f);
            if (this.Slot27 != null)
            {
                this.Slot27.E(true);
                this.Slot27.a(StringTable.GetString334());
                this.Slot27.B(1f, 1f, 1f, 0.7f);
                this.Slot27.b(0.9f, 0.9f);
                ((TextBox)this.Slot27).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot28 = parent.Bm().A(StringTable.BzH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzh(), 15f, 850f, 505f, 20f);
            if (this.Slot28 != null)
            {
                this.Slot28.a(StringTable.GetString334());
                this.Slot28.B(1f, 1f, 1f, 0.7f);
                this.Slot28.b(0.9f, 0.9f);
                this.Slot28.A(Font.Palette.Byg);
                this.Slot28.C(StringTable.BzI());
            }
            else
            {
                success = false;
            }
            this.Slot29 = parent.Bm().A(StringTable.Bzi(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 115f, 875f, 355f, 45f);
            if (this.Slot29 != null)
            {
                this.Slot29.E(true);
                this.Slot29.a(StringTable.GetString334());
                this.Slot29.B(1f, 1f, 1f, 0.7f);
                this.Slot29.b(0.9f, 0.9f);
                this.Slot29.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // The numbers 10, 935, 90, 55 differ in every position from Slot26's 15, 795, 95, 45.
            this.Slot30 = parent.Bm().A(StringTable.BzJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 10f, 935f, 90f, 55f);
            if (this.Slot30 != null)
            {
                this.Slot30.a(StringTable.GetString334());
                this.Slot30.B(1f, 1f, 1f, 0.7f);
                this.Slot30.b(0.9f, 0.9f);
                this.Slot30.A(Font.Palette.Byh);
                this.Slot30.at();
            }
            else
            {
                success = false;
            }
            this.Slot31 = parent.Bm().A(StringTable.Bzj(), StringTable.Lv(), StringTable.BzL(), 115f, 925f, 355f, 45f);
            if (this.Slot31 != null)
            {
                this.Slot31.E(true);
                this.Slot31.a(StringTable.GetString334());
                this.Slot31.B(1f, 1f, 1f, 0.7f);
                this.Slot31.b(0.9f, 0.9f);
                ((TextBox)this.Slot31).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Given 35 as its second number, the same as Slot03, so it sits in that group despite
            // being created last among the Slot1-kind slots.
            this.Slot32 = parent.Bm().A(StringTable.BzK(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 490f, 35f, 60f, 45f);
            if (this.Slot32 != null)
            {
                this.Slot32.d(true);
                this.Slot32.E(true);
                this.Slot32.a(StringTable.GetString334());
                this.Slot32.B(1f, 1f, 1f, 0.7f);
                this.Slot32.b(0.9f, 0.9f);
                this.Slot32.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot33 = parent.Bm().A(StringTable.Bzk(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 15f, 695f, 590f, 2f);
            if (this.Slot33 != null)
            {
                this.Slot33.a(StringTable.GetString334());
                this.Slot33.B(1f, 1f, 1f, 0.8f);
                this.Slot33.b(1f, 1f);
                this.Slot33.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Ends as the other builders do: any null slot makes the result false after
            // StringTable.BwW() is handed to Logger.h.
            if (success == false)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Differs from the other four Create*Panel methods in bPH, which is
        /// Panel.PanelAlignment.boY here and boX in the rest. bPf is 55 and bPg is 425.
        /// </summary>
        public Panel CreatePhoneLandscapePanel(Page layoutUIElement)
        {
            this.MainPanel = null;
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0.0f,
                bPf = 55f,
                bPG = 640f,
                bPg = 425f,
                bPH = Panel.PanelAlignment.boY,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = StringTable.Lv(),
                bPm = StringTable.Lv(),
                bPn = null,
                bPK = StringTable.Mq(),
                bPk = StringTable.GetString334(),
                bPJ = StringTable.dR(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = StringTable.dr(),
                bPo = StringTable.Bwv(),
                bPP = null
            };
            layoutUIElement.A(DeviceProfile.Layout.PhoneLandscape);
            this.MainPanel = layoutUIElement.A(StringTable.Bwp(), options);
            if (this.MainPanel == null)
            {
                Logger.h(StringTable.BwQ());
                return null;
            }
            this.MainPanel.A(1f, 1f, 1f, 0.8f);
            this.MainPanel.A(1f, 1f);
            this.MainPanel.A(Font.Palette.ByH);
            // 460 for this layout.
            this.MainPanel.B(0.0f, 460f);

            if (this.BuildPhoneLandscapeElements(this.MainPanel) == false)
            {
                Logger.h(StringTable.Bwq());
            }

            if (this.DisplayContext != null && this.DisplayContext.YO.aCx)
            {
                this.MainPanel.A(true, false);
            }
            this.MainPanel.A(this);
            return this.MainPanel;
        }

        /// <summary>
        /// Uses the same slots, keys and strings as the desktop builder, including GetString200()
        /// for Slot27 and Slot31. Only Slot13, Slot14, Slot26, Slot27, Slot30 and Slot31 get
        /// E(true). Only Slot01 ends with at(), and no slot gets d(true).
        /// </summary>
        public bool BuildPhoneLandscapeElements(Panel parent)
        {
            this.Slot01 = null;
            this.Slot02 = null;
            this.Slot03 = null;
            this.Slot04 = null;
            this.Slot05 = null;
            this.Slot06 = null;
            this.Slot07 = null;
            this.Slot08 = null;
            this.Slot09 = null;
            this.Slot10 = null;
            this.Slot11 = null;
            this.Slot12 = null;
            this.Slot13 = null;
            this.Slot14 = null;
            this.Slot15 = null;
            this.Slot16 = null;
            this.Slot17 = null;
            this.Slot18 = null;
            this.Slot19 = null;
            this.Slot20 = null;
            this.Slot21 = null;
            this.Slot22 = null;
            this.Slot23 = null;
            this.Slot24 = null;
            this.Slot25 = null;
            this.Slot26 = null;
            this.Slot27 = null;
            this.Slot28 = null;
            this.Slot29 = null;
            this.Slot30 = null;
            this.Slot31 = null;
            this.Slot32 = null;
            this.Slot33 = null;
            if (parent == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            bool success = true;
            // Slot01's numbers (10, 230, 50, 30) share none with the separators, which use 5 and
            // 615.
            this.Slot01 = parent.Bm().A(StringTable.BwY(), TextBox.Slot.Slot2, StringTable.BGf(), StringTable.GetString17(), 10f, 230f, 50f, 30f);
            if (this.Slot01 != null)
            {
                this.Slot01.a(StringTable.GetString334());
                this.Slot01.B(1f, 1f, 1f, 0.7f);
                this.Slot01.b(1.1f, 1.2f);
                this.Slot01.A(Font.Palette.ByH);
                this.Slot01.at();
            }
            else
            {
                success = false;
            }
            // Most slots here take 55 as their fourth number, where the desktop builder uses 20.
            // Slot13, Slot14, Slot26, Slot27, Slot30 and Slot31 use 50, Slot01 uses 30 and the
            // separators use 5.
            this.Slot02 = parent.Bm().A(StringTable.BZl(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZM(), 15f, 15f, 345f, 55f);
            if (this.Slot02 != null)
            {
                this.Slot02.a(StringTable.GetString334());
                this.Slot02.B(1f, 1f, 1f, 0.7f);
                this.Slot02.b(0.9f, 0.9f);
                this.Slot02.A(Font.Palette.Byh);
                this.Slot02.C(StringTable.BZm());
            }
            else
            {
                success = false;
            }
            // Up to Slot22, Slot9-kind slots here use 370 and 180 and share their second number
            // with the label slot before them, for example 15 with Slot02. Slot25 and Slot29 use
            // 320 and 280.
            this.Slot03 = parent.Bm().A(StringTable.BZN(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 370f, 15f, 180f, 55f);
            if (this.Slot03 != null)
            {
                this.Slot03.a(StringTable.GetString334());
                this.Slot03.B(1f, 1f, 1f, 0.7f);
                this.Slot03.b(0.9f, 0.9f);
                this.Slot03.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot04 = parent.Bm().A(StringTable.BYZ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZn(), 15f, 105f, 345f, 55f);
            if (this.Slot04 != null)
            {
                this.Slot04.a(StringTable.GetString334());
                this.Slot04.B(1f, 1f, 1f, 0.7f);
                this.Slot04.b(0.9f, 0.9f);
                this.Slot04.A(Font.Palette.Byh);
                this.Slot04.C(StringTable.BZO());
            }
            else
            {
                success = false;
            }
            this.Slot05 = parent.Bm().A(StringTable.BYy(), TextBox.Slot.Slot3, StringTable.Lv(), StringTable.GetString200(), 370f, 105f, 180f, 55f);
            if (this.Slot05 != null)
            {
                this.Slot05.a(StringTable.GetString334());
                this.Slot05.B(1f, 1f, 1f, 0.7f);
                this.Slot05.b(0.9f, 0.9f);
                this.Slot05.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot06 = parent.Bm().A(StringTable.BZo(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 560f, 105f, 45f, 55f);
            if (this.Slot06 != null)
            {
                this.Slot06.a(StringTable.GetString334());
                this.Slot06.B(1f, 1f, 1f, 0.7f);
                this.Slot06.b(0.9f, 0.9f);
                this.Slot06.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot07 = parent.Bm().A(StringTable.BZP(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZp(), 15f, 165f, 345f, 55f);
            if (this.Slot07 != null)
            {
                this.Slot07.a(StringTable.GetString334());
                this.Slot07.B(1f, 1f, 1f, 0.7f);
                this.Slot07.b(0.9f, 0.9f);
                this.Slot07.A(Font.Palette.Byh);
            }
            else
            {
                success = false;
            }
            this.Slot08 = parent.Bm().A(StringTable.BZQ(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 370f, 165f, 180f, 55f);
            if (this.Slot08 != null)
            {
                this.Slot08.a(StringTable.GetString334());
                this.Slot08.B(1f, 1f, 1f, 0.7f);
                this.Slot08.b(0.9f, 0.9f);
                this.Slot08.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot09 = parent.Bm().A(StringTable.BZq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 560f, 165f, 45f, 55f);
            if (this.Slot09 != null)
            {
                this.Slot09.a(StringTable.GetString334());
                this.Slot09.B(1f, 1f, 1f, 0.7f);
                this.Slot09.b(0.9f, 0.9f);
                this.Slot09.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Takes 120 and 240 as first and third numbers, where Slot02, Slot04 and Slot07 take
            // 15 and 345.
            this.Slot10 = parent.Bm().A(StringTable.BZR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZr(), 120f, 225f, 240f, 55f);
            if (this.Slot10 != null)
            {
                this.Slot10.a(StringTable.GetString334());
                this.Slot10.B(1f, 1f, 1f, 0.7f);
                this.Slot10.b(0.9f, 0.9f);
                this.Slot10.A(Font.Palette.Byh);
                this.Slot10.C(StringTable.BZS());
            }
            else
            {
                success = false;
            }
            this.Slot11 = parent.Bm().A(StringTable.BZs(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 370f, 225f, 180f, 55f);
            if (this.Slot11 != null)
            {
                this.Slot11.a(StringTable.GetString334());
                this.Slot11.B(1f, 1f, 1f, 0.7f);
                this.Slot11.b(0.9f, 0.9f);
                this.Slot11.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot12 = parent.Bm().A(StringTable.BZT(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 560f, 225f, 45f, 55f);
            if (this.Slot12 != null)
            {
                this.Slot12.a(StringTable.GetString334());
                this.Slot12.B(1f, 1f, 1f, 0.7f);
                this.Slot12.b(0.9f, 0.9f);
                this.Slot12.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // The second b call ends with 0.7866675 here, and with 0.8780932 for Slot14. This is
            // the only builder in which neither value is 1 or 0.61.
            this.Slot13 = parent.Bm().A(StringTable.BZt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZU(), 40f, 285f, 355f, 50f);
            if (this.Slot13 != null)
            {
                this.Slot13.E(true);
                this.Slot13.a(StringTable.GetString334());
                this.Slot13.B(1f, 1f, 1f, 0.7f);
                this.Slot13.b(0.9f, 0.9f);
                this.Slot13.A(Font.Palette.Byh);
                this.Slot13.C(StringTable.BZu());
                this.Slot13.b(0.618f, 0.618f, 0.618f, 0.7866675f);
            }
            else
            {
                success = false;
            }
            this.Slot14 = parent.Bm().A(StringTable.BZV(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZv(), 395f, 285f, 195f, 50f);
            if (this.Slot14 != null)
            {
                this.Slot14.E(true);
                this.Slot14.a(StringTable.GetString334());
                this.Slot14.B(1f, 1f, 1f, 0.7f);
                this.Slot14.b(0.9f, 0.9f);
                this.Slot14.A(Font.Palette.Byg);
                this.Slot14.b(0.618f, 0.618f, 0.618f, 0.8780932f);
            }
            else
            {
                success = false;
            }
            // The separators here use 5 as both first and last number and 615 as the third, with
            // second numbers 85, 340 and 550.
            this.Slot15 = parent.Bm().A(StringTable.BZW(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 5f, 85f, 615f, 5f);
            if (this.Slot15 != null)
            {
                this.Slot15.a(StringTable.GetString334());
                this.Slot15.B(1f, 1f, 1f, 0.8f);
                this.Slot15.b(1f, 1f);
                this.Slot15.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot16 = parent.Bm().A(StringTable.BZw(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZX(), 60f, 360f, 300f, 55f);
            if (this.Slot16 != null)
            {
                this.Slot16.a(StringTable.GetString334());
                this.Slot16.B(1f, 1f, 1f, 0.7f);
                this.Slot16.b(0.9f, 0.9f);
                this.Slot16.A(Font.Palette.Byh);
                this.Slot16.C(StringTable.BZx());
            }
            else
            {
                success = false;
            }
            this.Slot17 = parent.Bm().A(StringTable.BZY(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 370f, 360f, 180f, 55f);
            if (this.Slot17 != null)
            {
                this.Slot17.a(StringTable.GetString334());
                this.Slot17.B(1f, 1f, 1f, 0.7f);
                this.Slot17.b(0.9f, 0.9f);
                this.Slot17.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot18 = parent.Bm().A(StringTable.BZy(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZZ(), 60f, 420f, 300f, 55f);
            if (this.Slot18 != null)
            {
                this.Slot18.a(StringTable.GetString334());
                this.Slot18.B(1f, 1f, 1f, 0.7f);
                this.Slot18.b(0.9f, 0.9f);
                this.Slot18.A(Font.Palette.Byh);
                this.Slot18.C(StringTable.BZz());
            }
            else
            {
                success = false;
            }
            this.Slot19 = parent.Bm().A(StringTable.BzA(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 370f, 420f, 180f, 55f);
            if (this.Slot19 != null)
            {
                this.Slot19.a(StringTable.GetString334());
                this.Slot19.B(1f, 1f, 1f, 0.7f);
                this.Slot19.b(0.9f, 0.9f);
                this.Slot19.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot20 = parent.Bm().A(StringTable.Bza(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 560f, 420f, 45f, 55f);
            if (this.Slot20 != null)
            {
                this.Slot20.a(StringTable.GetString334());
                this.Slot20.B(1f, 1f, 1f, 0.7f);
                this.Slot20.b(0.9f, 0.9f);
                this.Slot20.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot21 = parent.Bm().A(StringTable.BzB(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzb(), 60f, 480f, 300f, 55f);
            if (this.Slot21 != null)
            {
                this.Slot21.a(StringTable.GetString334());
                this.Slot21.B(1f, 1f, 1f, 0.7f);
                this.Slot21.b(0.9f, 0.9f);
                this.Slot21.A(Font.Palette.Byh);
                this.Slot21.C(StringTable.BzC());
            }
            else
            {
                success = false;
            }
            this.Slot22 = parent.Bm().A(StringTable.Bzc(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 370f, 480f, 180f, 55f);
            if (this.Slot22 != null)
            {
                this.Slot22.a(StringTable.GetString334());
                this.Slot22.B(1f, 1f, 1f, 0.7f);
                this.Slot22.b(0.9f, 0.9f);
                this.Slot22.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot23 = parent.Bm().A(StringTable.BzD(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 5f, 340f, 615f, 5f);
            if (this.Slot23 != null)
            {
                this.Slot23.a(StringTable.GetString334());
                this.Slot23.B(1f, 1f, 1f, 0.8f);
                this.Slot23.b(1f, 1f);
                this.Slot23.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // From Slot24 on, label slots use 110 and 200 and their partners 320 and 280 as first
            // and third numbers. The second numbers step by 60: 570, 630, 690, 750.
            this.Slot24 = parent.Bm().A(StringTable.Bzd(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzE(), 110f, 570f, 200f, 55f);
            if (this.Slot24 != null)
            {
                this.Slot24.a(StringTable.GetString334());
                this.Slot24.B(1f, 1f, 1f, 0.7f);
                this.Slot24.b(0.9f, 0.9f);
                this.Slot24.A(Font.Palette.Byh);
                this.Slot24.C(StringTable.Bze());
            }
            else
            {
                success = false;
            }
            this.Slot25 = parent.Bm().A(StringTable.BzF(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 320f, 570f, 280f, 55f);
            if (this.Slot25 != null)
            {
                this.Slot25.a(StringTable.GetString334());
                this.Slot25.B(1f, 1f, 1f, 0.7f);
                this.Slot25.b(0.9f, 0.9f);
                this.Slot25.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Gets E(true) here, as Slot30 does. Together with Slot13, Slot14, Slot27 and Slot31,
            // these are the only E calls in this builder.
            this.Slot26 = parent.Bm().A(StringTable.Bzf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 110f, 630f, 200f, 50f);
            if (this.Slot26 != null)
            {
                this.Slot26.E(true);
                this.Slot26.a(StringTable.GetString334());
                this.Slot26.B(1f, 1f, 1f, 0.7f);
                this.Slot26.b(0.9f, 0.9f);
                this.Slot26.A(Font.Palette.Byh);
            }
            else
            {
                success = false;
            }
            this.Slot27 = parent.Bm().A(StringTable.Bzg(), StringTable.Lv(), StringTable.GetString200(), 320f, 630f, 280f, 50f);
            if (this.Slot27 != null)
            {
                this.Slot27.E(true);
                this.Slot27.a(StringTable.GetString334());
                this.Slot27.B(1f, 1f, 1f, 0.7f);
                this.Slot27.b(0.9f, 0.9f);
                ((TextBox)this.Slot27).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot28 = parent.Bm().A(StringTable.BzH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzh(), 110f, 690f, 200f, 55f);
            if (this.Slot28 != null)
            {
                this.Slot28.a(StringTable.GetString334());
                this.Slot28.B(1f, 1f, 1f, 0.7f);
                this.Slot28.b(0.9f, 0.9f);
                this.Slot28.A(Font.Palette.Byh);
                this.Slot28.C(StringTable.BzI());
            }
            else
            {
                success = false;
            }
            this.Slot29 = parent.Bm().A(StringTable.Bzi(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 320f, 690f, 280f, 55f);
            if (this.Slot29 != null)
            {
                this.Slot29.a(StringTable.GetString334());
                this.Slot29.B(1f, 1f, 1f, 0.7f);
                this.Slot29.b(0.9f, 0.9f);
                this.Slot29.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot30 = parent.Bm().A(StringTable.BzJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 110f, 750f, 200f, 50f);
            if (this.Slot30 != null)
            {
                this.Slot30.E(true);
                this.Slot30.a(StringTable.GetString334());
                this.Slot30.B(1f, 1f, 1f, 0.7f);
                this.Slot30.b(0.9f, 0.9f);
                this.Slot30.A(Font.Palette.Byh);
            }
            else
            {
                success = false;
            }
            this.Slot31 = parent.Bm().A(StringTable.Bzj(), StringTable.Lv(), StringTable.GetString200(), 320f, 750f, 280f, 50f);
            if (this.Slot31 != null)
            {
                this.Slot31.E(true);
                this.Slot31.a(StringTable.GetString334());
                this.Slot31.B(1f, 1f, 1f, 0.7f);
                this.Slot31.b(0.9f, 0.9f);
                ((TextBox)this.Slot31).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Shares 15 as the second number with Slot02 and Slot03, and 560 and 45 with the other
            // Slot1-kind slots in this builder.
            this.Slot32 = parent.Bm().A(StringTable.BzK(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 560f, 15f, 45f, 55f);
            if (this.Slot32 != null)
            {
                this.Slot32.a(StringTable.GetString334());
                this.Slot32.B(1f, 1f, 1f, 0.7f);
                this.Slot32.b(0.9f, 0.9f);
                this.Slot32.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot33 = parent.Bm().A(StringTable.Bzk(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 5f, 550f, 615f, 5f);
            if (this.Slot33 != null)
            {
                this.Slot33.a(StringTable.GetString334());
                this.Slot33.B(1f, 1f, 1f, 0.8f);
                this.Slot33.b(1f, 1f);
                this.Slot33.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Same end check as the other builders.
            if (success == false)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }


        /// <summary>
        /// bPf is 35 and bPg 445. MainPanel.B gets (0, 0) as on desktop, but the aCx branch passes
        /// (true, false).
        /// </summary>
        public Panel CreateTabletPortraitPanel(Page layoutUIElement)
        {
            this.MainPanel = null;
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0.0f,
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
                bPJ = StringTable.dR(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = StringTable.dr(),
                bPo = StringTable.Bwv(),
                bPP = null
            };
            layoutUIElement.A(DeviceProfile.Layout.TabletPortrait);
            this.MainPanel = layoutUIElement.A(StringTable.Bwp(), options);
            if (this.MainPanel == null)
            {
                Logger.h(StringTable.BwQ());
                return null;
            }
            this.MainPanel.A(1f, 1f, 1f, 0.8f);
            this.MainPanel.A(1f, 1f);
            this.MainPanel.A(Font.Palette.ByH);
            this.MainPanel.B(0.0f, 0.0f);

            if (this.BuildTabletPortraitElements(this.MainPanel) == false)
            {
                Logger.h(StringTable.Bwq());
            }

            if (this.DisplayContext != null && this.DisplayContext.YO.aCx)
            {
                this.MainPanel.A(true, false);
            }
            this.MainPanel.A(this);
            return this.MainPanel;
        }

        /// <summary>
        /// Makes no E or d calls at all. Only Slot26 and Slot30 end with at(). Slot27 and Slot31
        /// take StringTable.Bzl(), with a lowercase l, which is a different member from phone
        /// portrait's BzL.
        /// </summary>
        public bool BuildTabletPortraitElements(Panel parent)
        {
            this.Slot01 = null;
            this.Slot02 = null;
            this.Slot03 = null;
            this.Slot04 = null;
            this.Slot05 = null;
            this.Slot06 = null;
            this.Slot07 = null;
            this.Slot08 = null;
            this.Slot09 = null;
            this.Slot10 = null;
            this.Slot11 = null;
            this.Slot12 = null;
            this.Slot13 = null;
            this.Slot14 = null;
            this.Slot15 = null;
            this.Slot16 = null;
            this.Slot17 = null;
            this.Slot18 = null;
            this.Slot19 = null;
            this.Slot20 = null;
            this.Slot21 = null;
            this.Slot22 = null;
            this.Slot23 = null;
            this.Slot24 = null;
            this.Slot25 = null;
            this.Slot26 = null;
            this.Slot27 = null;
            this.Slot28 = null;
            this.Slot29 = null;
            this.Slot30 = null;
            this.Slot31 = null;
            this.Slot32 = null;
            this.Slot33 = null;
            if (parent == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            bool success = true;
            // The first and third numbers, 10 and 620, match the separators Slot15, Slot23 and
            // Slot33 in this builder, as 90 and 460 do on desktop.
            this.Slot01 = parent.Bm().A(StringTable.BwY(), TextBox.Slot.Slot2, StringTable.BGf(), StringTable.GetString17(), 10f, 5f, 620f, 370f);
            if (this.Slot01 != null)
            {
                this.Slot01.a(StringTable.GetString334());
                this.Slot01.B(1f, 1f, 1f, 0.7f);
                this.Slot01.b(1.1f, 1.2f);
                this.Slot01.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Every slot except Slot01 (370) and the separators (2) takes 25 as its fourth number.
            this.Slot02 = parent.Bm().A(StringTable.BZl(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZM(), 15f, 15f, 350f, 25f);
            if (this.Slot02 != null)
            {
                this.Slot02.a(StringTable.GetString334());
                this.Slot02.B(1f, 1f, 1f, 0.7f);
                this.Slot02.b(0.9f, 0.9f);
                this.Slot02.A(Font.Palette.Byh);
                this.Slot02.C(StringTable.BZm());
            }
            else
            {
                success = false;
            }
            this.Slot03 = parent.Bm().A(StringTable.BZN(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 370f, 15f, 195f, 25f);
            if (this.Slot03 != null)
            {
                this.Slot03.a(StringTable.GetString334());
                this.Slot03.B(1f, 1f, 1f, 0.7f);
                this.Slot03.b(0.9f, 0.9f);
                this.Slot03.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot04 = parent.Bm().A(StringTable.BYZ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZn(), 15f, 60f, 350f, 25f);
            if (this.Slot04 != null)
            {
                this.Slot04.a(StringTable.GetString334());
                this.Slot04.B(1f, 1f, 1f, 0.7f);
                this.Slot04.b(0.9f, 0.9f);
                this.Slot04.A(Font.Palette.Byh);
                this.Slot04.C(StringTable.BZO());
            }
            else
            {
                success = false;
            }
            this.Slot05 = parent.Bm().A(StringTable.BYy(), TextBox.Slot.Slot3, StringTable.Lv(), StringTable.GetString200(), 370f, 60f, 195f, 25f);
            if (this.Slot05 != null)
            {
                this.Slot05.a(StringTable.GetString334());
                this.Slot05.B(1f, 1f, 1f, 0.7f);
                this.Slot05.b(0.9f, 0.9f);
                this.Slot05.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot06 = parent.Bm().A(StringTable.BZo(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 575f, 60f, 45f, 25f);
            if (this.Slot06 != null)
            {
                this.Slot06.a(StringTable.GetString334());
                this.Slot06.B(1f, 1f, 1f, 0.7f);
                this.Slot06.b(0.9f, 0.9f);
                this.Slot06.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot07 = parent.Bm().A(StringTable.BZP(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZp(), 15f, 90f, 350f, 25f);
            if (this.Slot07 != null)
            {
                this.Slot07.a(StringTable.GetString334());
                this.Slot07.B(1f, 1f, 1f, 0.7f);
                this.Slot07.b(0.9f, 0.9f);
                this.Slot07.A(Font.Palette.Byh);
            }
            else
            {
                success = false;
            }
            this.Slot08 = parent.Bm().A(StringTable.BZQ(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 370f, 90f, 195f, 25f);
            if (this.Slot08 != null)
            {
                this.Slot08.a(StringTable.GetString334());
                this.Slot08.B(1f, 1f, 1f, 0.7f);
                this.Slot08.b(0.9f, 0.9f);
                this.Slot08.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot09 = parent.Bm().A(StringTable.BZq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 575f, 90f, 45f, 25f);
            if (this.Slot09 != null)
            {
                this.Slot09.a(StringTable.GetString334());
                this.Slot09.B(1f, 1f, 1f, 0.7f);
                this.Slot09.b(0.9f, 0.9f);
                this.Slot09.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot10 = parent.Bm().A(StringTable.BZR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZr(), 15f, 120f, 350f, 25f);
            if (this.Slot10 != null)
            {
                this.Slot10.a(StringTable.GetString334());
                this.Slot10.B(1f, 1f, 1f, 0.7f);
                this.Slot10.b(0.9f, 0.9f);
                this.Slot10.A(Font.Palette.Byh);
                this.Slot10.C(StringTable.BZS());
            }
            else
            {
                success = false;
            }
            this.Slot11 = parent.Bm().A(StringTable.BZs(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 370f, 120f, 195f, 25f);
            if (this.Slot11 != null)
            {
                this.Slot11.a(StringTable.GetString334());
                this.Slot11.B(1f, 1f, 1f, 0.7f);
                this.Slot11.b(0.9f, 0.9f);
                this.Slot11.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot12 = parent.Bm().A(StringTable.BZT(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 575f, 120f, 45f, 25f);
            if (this.Slot12 != null)
            {
                this.Slot12.a(StringTable.GetString334());
                this.Slot12.B(1f, 1f, 1f, 0.7f);
                this.Slot12.b(0.9f, 0.9f);
                this.Slot12.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // The second b call passes (0.618, 0.618, 0.618, 1) for both Slot13 and Slot14 in this
            // builder.
            this.Slot13 = parent.Bm().A(StringTable.BZt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZU(), 45f, 155f, 365f, 25f);
            if (this.Slot13 != null)
            {
                this.Slot13.a(StringTable.GetString334());
                this.Slot13.B(1f, 1f, 1f, 0.7f);
                this.Slot13.b(0.9f, 0.9f);
                this.Slot13.A(Font.Palette.Byh);
                this.Slot13.C(StringTable.BZu());
                this.Slot13.b(0.618f, 0.618f, 0.618f, 1f);
            }
            else
            {
                success = false;
            }
            this.Slot14 = parent.Bm().A(StringTable.BZV(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZv(), 415f, 155f, 190f, 25f);
            if (this.Slot14 != null)
            {
                this.Slot14.a(StringTable.GetString334());
                this.Slot14.B(1f, 1f, 1f, 0.7f);
                this.Slot14.b(0.9f, 0.9f);
                this.Slot14.A(Font.Palette.Byg);
                this.Slot14.b(0.618f, 0.618f, 0.618f, 1f);
            }
            else
            {
                success = false;
            }
            this.Slot15 = parent.Bm().A(StringTable.BZW(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 10f, 50f, 620f, 2f);
            if (this.Slot15 != null)
            {
                this.Slot15.a(StringTable.GetString334());
                this.Slot15.B(1f, 1f, 1f, 0.8f);
                this.Slot15.b(1f, 1f);
                this.Slot15.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot16 = parent.Bm().A(StringTable.BZw(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZX(), 30f, 200f, 310f, 25f);
            if (this.Slot16 != null)
            {
                this.Slot16.a(StringTable.GetString334());
                this.Slot16.B(1f, 1f, 1f, 0.7f);
                this.Slot16.b(0.9f, 0.9f);
                this.Slot16.A(Font.Palette.Byh);
                this.Slot16.C(StringTable.BZx());
            }
            else
            {
                success = false;
            }
            this.Slot17 = parent.Bm().A(StringTable.BZY(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 345f, 200f, 195f, 25f);
            if (this.Slot17 != null)
            {
                this.Slot17.a(StringTable.GetString334());
                this.Slot17.B(1f, 1f, 1f, 0.7f);
                this.Slot17.b(0.9f, 0.9f);
                this.Slot17.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot18 = parent.Bm().A(StringTable.BZy(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZZ(), 30f, 230f, 310f, 25f);
            if (this.Slot18 != null)
            {
                this.Slot18.a(StringTable.GetString334());
                this.Slot18.B(1f, 1f, 1f, 0.7f);
                this.Slot18.b(0.9f, 0.9f);
                this.Slot18.A(Font.Palette.Byh);
                this.Slot18.C(StringTable.BZz());
            }
            else
            {
                success = false;
            }
            this.Slot19 = parent.Bm().A(StringTable.BzA(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 345f, 230f, 195f, 25f);
            if (this.Slot19 != null)
            {
                this.Slot19.a(StringTable.GetString334());
                this.Slot19.B(1f, 1f, 1f, 0.7f);
                this.Slot19.b(0.9f, 0.9f);
                this.Slot19.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot20 = parent.Bm().A(StringTable.Bza(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 550f, 230f, 45f, 25f);
            if (this.Slot20 != null)
            {
                this.Slot20.a(StringTable.GetString334());
                this.Slot20.B(1f, 1f, 1f, 0.7f);
                this.Slot20.b(0.9f, 0.9f);
                this.Slot20.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot21 = parent.Bm().A(StringTable.BzB(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzb(), 30f, 260f, 310f, 25f);
            if (this.Slot21 != null)
            {
                this.Slot21.a(StringTable.GetString334());
                this.Slot21.B(1f, 1f, 1f, 0.7f);
                this.Slot21.b(0.9f, 0.9f);
                this.Slot21.A(Font.Palette.Byh);
                this.Slot21.C(StringTable.BzC());
            }
            else
            {
                success = false;
            }
            this.Slot22 = parent.Bm().A(StringTable.Bzc(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 345f, 260f, 195f, 25f);
            if (this.Slot22 != null)
            {
                this.Slot22.a(StringTable.GetString334());
                this.Slot22.B(1f, 1f, 1f, 0.7f);
                this.Slot22.b(0.9f, 0.9f);
                this.Slot22.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot23 = parent.Bm().A(StringTable.BzD(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 10f, 185f, 620f, 2f);
            if (this.Slot23 != null)
            {
                this.Slot23.a(StringTable.GetString334());
                this.Slot23.B(1f, 1f, 1f, 0.8f);
                this.Slot23.b(1f, 1f);
                this.Slot23.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Slot24 and Slot26 share their first two numbers (20, 310), and Slot28 and Slot30
            // share theirs (20, 340). Slot26 and Slot30 take 85 as the third number, against 165
            // for Slot24 and Slot28.
            this.Slot24 = parent.Bm().A(StringTable.Bzd(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzE(), 20f, 310f, 165f, 25f);
            if (this.Slot24 != null)
            {
                this.Slot24.a(StringTable.GetString334());
                this.Slot24.B(1f, 1f, 1f, 0.7f);
                this.Slot24.b(0.9f, 0.9f);
                this.Slot24.A(Font.Palette.Byh);
                this.Slot24.C(StringTable.Bze());
            }
            else
            {
                success = false;
            }
            // The first number, 185, equals Slot24's 20 plus its 165. Slot29 uses the same 185 at
            // 340.
            this.Slot25 = parent.Bm().A(StringTable.BzF(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 185f, 310f, 240f, 25f);
            if (this.Slot25 != null)
            {
                this.Slot25.a(StringTable.GetString334());
                this.Slot25.B(1f, 1f, 1f, 0.7f);
                this.Slot25.b(0.9f, 0.9f);
                this.Slot25.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot26 = parent.Bm().A(StringTable.Bzf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 20f, 310f, 85f, 25f);
            if (this.Slot26 != null)
            {
                this.Slot26.a(StringTable.GetString334());
                this.Slot26.B(1f, 1f, 1f, 0.7f);
                this.Slot26.b(0.9f, 0.9f);
                this.Slot26.A(Font.Palette.Byh);
                this.Slot26.at();
            }
            else
            {
                success = false;
            }
            // Takes StringTable.Bzl() as its third argument, as Slot31 does here and both slots do
            // in the tablet landscape builder.
            this.Slot27 = parent.Bm().A(StringTable.Bzg(), StringTable.Lv(), StringTable.Bzl(), 435f, 310f, 185f, 25f);
            if (this.Slot27 != null)
            {
                this.Slot27.a(StringTable.GetString334());
                this.Slot27.B(1f, 1f, 1f, 0.7f);
                this.Slot27.b(0.9f, 0.9f);
                ((TextBox)this.Slot27).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot28 = parent.Bm().A(StringTable.BzH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzh(), 20f, 340f, 165f, 25f);
            if (this.Slot28 != null)
            {
                this.Slot28.a(StringTable.GetString334());
                this.Slot28.B(1f, 1f, 1f, 0.7f);
                this.Slot28.b(0.9f, 0.9f);
                this.Slot28.A(Font.Palette.Byh);
                this.Slot28.C(StringTable.BzI());
            }
            else
            {
                success = false;
            }
            this.Slot29 = parent.Bm().A(StringTable.Bzi(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 185f, 340f, 240f, 25f);
            if (this.Slot29 != null)
            {
                this.Slot29.a(StringTable.GetString334());
                this.Slot29.B(1f, 1f, 1f, 0.7f);
                this.Slot29.b(0.9f, 0.9f);
                this.Slot29.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot30 = parent.Bm().A(StringTable.BzJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 20f, 340f, 85f, 25f);
            if (this.Slot30 != null)
            {
                this.Slot30.a(StringTable.GetString334());
                this.Slot30.B(1f, 1f, 1f, 0.7f);
                this.Slot30.b(0.9f, 0.9f);
                this.Slot30.A(Font.Palette.Byh);
                this.Slot30.at();
            }
            else
            {
                success = false;
            }
            this.Slot31 = parent.Bm().A(StringTable.Bzj(), StringTable.Lv(), StringTable.Bzl(), 435f, 340f, 185f, 25f);
            if (this.Slot31 != null)
            {
                this.Slot31.a(StringTable.GetString334());
                this.Slot31.B(1f, 1f, 1f, 0.7f);
                this.Slot31.b(0.9f, 0.9f);
                ((TextBox)this.Slot31).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot32 = parent.Bm().A(StringTable.BzK(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 575f, 15f, 45f, 25f);
            if (this.Slot32 != null)
            {
                this.Slot32.a(StringTable.GetString334());
                this.Slot32.B(1f, 1f, 1f, 0.7f);
                this.Slot32.b(0.9f, 0.9f);
                this.Slot32.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Its second number, 295, falls between the group at 260 and the group at 310.
            this.Slot33 = parent.Bm().A(StringTable.Bzk(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 10f, 295f, 620f, 2f);
            if (this.Slot33 != null)
            {
                this.Slot33.a(StringTable.GetString334());
                this.Slot33.B(1f, 1f, 1f, 0.8f);
                this.Slot33.b(1f, 1f);
                this.Slot33.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }

            // Same end check as the other builders.
            if (success == false)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }


        /// <summary>
        /// bPf is 40 and bPg 440. Apart from those values it matches the tablet portrait variant,
        /// including (0, 0) for MainPanel.B and (true, false) in the aCx branch.
        /// </summary>
        public Panel CreateTabletLandscapePanel(Page layoutUIElement)
        {
            this.MainPanel = null;
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                bPe = Panel.PanelKind.boy,
                bPF = 0.0f,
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
                bPJ = StringTable.dR(),
                bPM = StringTable.wG(),
                bPN = null,
                bPO = StringTable.dr(),
                bPo = StringTable.Bwv(),
                bPP = null
            };
            layoutUIElement.A(DeviceProfile.Layout.TabletLandscape);
            this.MainPanel = layoutUIElement.A(StringTable.Bwp(), options);
            if (this.MainPanel == null)
            {
                Logger.h(StringTable.BwQ());
                return null;
            }
            this.MainPanel.A(1f, 1f, 1f, 0.8f);
            this.MainPanel.A(1f, 1f);
            this.MainPanel.A(Font.Palette.ByH);
            this.MainPanel.B(0.0f, 0.0f);
            if (this.BuildTabletLandscapeElements(this.MainPanel) == false)
            {
                Logger.h(StringTable.Bwq());
            }

            if (this.DisplayContext != null && this.DisplayContext.YO.aCx)
            {
                this.MainPanel.A(true, false);
            }
            this.MainPanel.A(this);
            return this.MainPanel;
        }

        /// <summary>
        /// Like the tablet portrait builder, this one makes no E or d calls and ends only Slot26
        /// and Slot30 with at(). Slot13 and Slot14 get b(0.7, 0.6), where every other non-separator
        /// slot except Slot01 gets (0.9, 0.9).
        /// </summary>
        public bool BuildTabletLandscapeElements(Panel parent)
        {
            this.Slot01 = null;
            this.Slot02 = null;
            this.Slot03 = null;
            this.Slot04 = null;
            this.Slot05 = null;
            this.Slot06 = null;
            this.Slot07 = null;
            this.Slot08 = null;
            this.Slot09 = null;
            this.Slot10 = null;
            this.Slot11 = null;
            this.Slot12 = null;
            this.Slot13 = null;
            this.Slot14 = null;
            this.Slot15 = null;
            this.Slot16 = null;
            this.Slot17 = null;
            this.Slot18 = null;
            this.Slot19 = null;
            this.Slot20 = null;
            this.Slot21 = null;
            this.Slot22 = null;
            this.Slot23 = null;
            this.Slot24 = null;
            this.Slot25 = null;
            this.Slot26 = null;
            this.Slot27 = null;
            this.Slot28 = null;
            this.Slot29 = null;
            this.Slot30 = null;
            this.Slot31 = null;
            this.Slot32 = null;
            this.Slot33 = null;
            if (parent == null)
            {
                Logger.h(StringTable.aCh());
                return false;
            }
            bool success = true;
            // Uses 50 and 540, while the separators use 55 and 530, so Slot01 does not share their
            // numbers as it does in the desktop and tablet portrait builders.
            this.Slot01 = parent.Bm().A(StringTable.BwY(), TextBox.Slot.Slot2, StringTable.BGf(), StringTable.GetString17(), 50f, 5f, 540f, 375f);
            if (this.Slot01 != null)
            {
                this.Slot01.a(StringTable.GetString334());
                this.Slot01.B(1f, 1f, 1f, 0.7f);
                this.Slot01.b(1.1f, 1.2f);
                this.Slot01.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Label slots 02 to 12 use 55 and 270, their Slot9 partners 330 and 195, and the
            // Slot1-kind slots 535 and 30. The second number steps 15, 63, 93, 123: a gap of 48
            // and then steps of 30.
            this.Slot02 = parent.Bm().A(StringTable.BZl(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZM(), 55f, 15f, 270f, 28f);
            if (this.Slot02 != null)
            {
                this.Slot02.a(StringTable.GetString334());
                this.Slot02.B(1f, 1f, 1f, 0.7f);
                this.Slot02.b(0.9f, 0.9f);
                this.Slot02.A(Font.Palette.Byh);
                this.Slot02.C(StringTable.BZm());
            }
            else
            {
                success = false;
            }
            this.Slot03 = parent.Bm().A(StringTable.BZN(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 330f, 15f, 195f, 28f);
            if (this.Slot03 != null)
            {
                this.Slot03.a(StringTable.GetString334());
                this.Slot03.B(1f, 1f, 1f, 0.7f);
                this.Slot03.b(0.9f, 0.9f);
                this.Slot03.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot04 = parent.Bm().A(StringTable.BYZ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZn(), 55f, 63f, 270f, 28f);
            if (this.Slot04 != null)
            {
                this.Slot04.a(StringTable.GetString334());
                this.Slot04.B(1f, 1f, 1f, 0.7f);
                this.Slot04.b(0.9f, 0.9f);
                this.Slot04.A(Font.Palette.Byh);
                this.Slot04.C(StringTable.BZO());
            }
            else
            {
                success = false;
            }
            this.Slot05 = parent.Bm().A(StringTable.BYy(), TextBox.Slot.Slot3, StringTable.Lv(), StringTable.GetString200(), 330f, 63f, 195f, 28f);
            if (this.Slot05 != null)
            {
                this.Slot05.a(StringTable.GetString334());
                this.Slot05.B(1f, 1f, 1f, 0.7f);
                this.Slot05.b(0.9f, 0.9f);
                this.Slot05.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot06 = parent.Bm().A(StringTable.BZo(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 535f, 63f, 30f, 28f);
            if (this.Slot06 != null)
            {
                this.Slot06.a(StringTable.GetString334());
                this.Slot06.B(1f, 1f, 1f, 0.7f);
                this.Slot06.b(0.9f, 0.9f);
                this.Slot06.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot07 = parent.Bm().A(StringTable.BZP(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZp(), 55f, 93f, 270f, 28f);
            if (this.Slot07 != null)
            {
                this.Slot07.a(StringTable.GetString334());
                this.Slot07.B(1f, 1f, 1f, 0.7f);
                this.Slot07.b(0.9f, 0.9f);
                this.Slot07.A(Font.Palette.Byh);
            }
            else
            {
                success = false;
            }
            this.Slot08 = parent.Bm().A(StringTable.BZQ(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 330f, 93f, 195f, 28f);
            if (this.Slot08 != null)
            {
                this.Slot08.a(StringTable.GetString334());
                this.Slot08.B(1f, 1f, 1f, 0.7f);
                this.Slot08.b(0.9f, 0.9f);
                this.Slot08.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot09 = parent.Bm().A(StringTable.BZq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 535f, 93f, 30f, 28f);
            if (this.Slot09 != null)
            {
                this.Slot09.a(StringTable.GetString334());
                this.Slot09.B(1f, 1f, 1f, 0.7f);
                this.Slot09.b(0.9f, 0.9f);
                this.Slot09.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot10 = parent.Bm().A(StringTable.BZR(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZr(), 55f, 123f, 270f, 28f);
            if (this.Slot10 != null)
            {
                this.Slot10.a(StringTable.GetString334());
                this.Slot10.B(1f, 1f, 1f, 0.7f);
                this.Slot10.b(0.9f, 0.9f);
                this.Slot10.A(Font.Palette.Byh);
                this.Slot10.C(StringTable.BZS());
            }
            else
            {
                success = false;
            }
            this.Slot11 = parent.Bm().A(StringTable.BZs(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 330f, 123f, 195f, 28f);
            if (this.Slot11 != null)
            {
                this.Slot11.a(StringTable.GetString334());
                this.Slot11.B(1f, 1f, 1f, 0.7f);
                this.Slot11.b(0.9f, 0.9f);
                this.Slot11.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot12 = parent.Bm().A(StringTable.BZT(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 535f, 123f, 30f, 28f);
            if (this.Slot12 != null)
            {
                this.Slot12.a(StringTable.GetString334());
                this.Slot12.B(1f, 1f, 1f, 0.7f);
                this.Slot12.b(0.9f, 0.9f);
                this.Slot12.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Slot13 and Slot14 take 30 as the fourth number, where the surrounding slots take 28.
            this.Slot13 = parent.Bm().A(StringTable.BZt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZU(), 40f, 158f, 365f, 30f);
            if (this.Slot13 != null)
            {
                this.Slot13.a(StringTable.GetString334());
                this.Slot13.B(1f, 1f, 1f, 0.7f);
                this.Slot13.b(0.7f, 0.6f);
                this.Slot13.A(Font.Palette.Byh);
                this.Slot13.C(StringTable.BZu());
                this.Slot13.b(0.618f, 0.618f, 0.618f, 1f);
            }
            else
            {
                success = false;
            }
            this.Slot14 = parent.Bm().A(StringTable.BZV(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZv(), 410f, 158f, 135f, 30f);
            if (this.Slot14 != null)
            {
                this.Slot14.a(StringTable.GetString334());
                this.Slot14.B(1f, 1f, 1f, 0.7f);
                this.Slot14.b(0.7f, 0.6f);
                this.Slot14.A(Font.Palette.Byg);
                this.Slot14.b(0.618f, 0.618f, 0.618f, 1f);
            }
            else
            {
                success = false;
            }
            // The separators here take 5 as their last number, as in phone landscape, rather than
            // 2.
            this.Slot15 = parent.Bm().A(StringTable.BZW(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 55f, 53f, 530f, 2f);
            if (this.Slot15 != null)
            {
                this.Slot15.a(StringTable.GetString334());
                this.Slot15.B(1f, 1f, 1f, 0.8f);
                this.Slot15.b(1f, 1f);
                this.Slot15.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot16 = parent.Bm().A(StringTable.BZw(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZX(), 60f, 201f, 265f, 28f);
            if (this.Slot16 != null)
            {
                this.Slot16.a(StringTable.GetString334());
                this.Slot16.B(1f, 1f, 1f, 0.7f);
                this.Slot16.b(0.9f, 0.9f);
                this.Slot16.A(Font.Palette.Byh);
                this.Slot16.C(StringTable.BZx());
            }
            else
            {
                success = false;
            }
            this.Slot17 = parent.Bm().A(StringTable.BZY(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 330f, 201f, 195f, 28f);
            if (this.Slot17 != null)
            {
                this.Slot17.a(StringTable.GetString334());
                this.Slot17.B(1f, 1f, 1f, 0.7f);
                this.Slot17.b(0.9f, 0.9f);
                this.Slot17.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot18 = parent.Bm().A(StringTable.BZy(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BZZ(), 60f, 231f, 265f, 28f);
            if (this.Slot18 != null)
            {
                this.Slot18.a(StringTable.GetString334());
                this.Slot18.B(1f, 1f, 1f, 0.7f);
                this.Slot18.b(0.9f, 0.9f);
                this.Slot18.A(Font.Palette.Byh);
                this.Slot18.C(StringTable.BZz());
            }
            else
            {
                success = false;
            }
            this.Slot19 = parent.Bm().A(StringTable.BzA(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 330f, 231f, 195f, 28f);
            if (this.Slot19 != null)
            {
                this.Slot19.a(StringTable.GetString334());
                this.Slot19.B(1f, 1f, 1f, 0.7f);
                this.Slot19.b(0.9f, 0.9f);
                this.Slot19.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot20 = parent.Bm().A(StringTable.Bza(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 535f, 231f, 30f, 28f);
            if (this.Slot20 != null)
            {
                this.Slot20.a(StringTable.GetString334());
                this.Slot20.B(1f, 1f, 1f, 0.7f);
                this.Slot20.b(0.9f, 0.9f);
                this.Slot20.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot21 = parent.Bm().A(StringTable.BzB(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzb(), 60f, 261f, 265f, 28f);
            if (this.Slot21 != null)
            {
                this.Slot21.a(StringTable.GetString334());
                this.Slot21.B(1f, 1f, 1f, 0.7f);
                this.Slot21.b(0.9f, 0.9f);
                this.Slot21.A(Font.Palette.Byh);
                this.Slot21.C(StringTable.BzC());
            }
            else
            {
                success = false;
            }
            this.Slot22 = parent.Bm().A(StringTable.Bzc(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 330f, 261f, 195f, 28f);
            if (this.Slot22 != null)
            {
                this.Slot22.a(StringTable.GetString334());
                this.Slot22.B(1f, 1f, 1f, 0.7f);
                this.Slot22.b(0.9f, 0.9f);
                this.Slot22.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot23 = parent.Bm().A(StringTable.BzD(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 55f, 186f, 530f, 5f);
            if (this.Slot23 != null)
            {
                this.Slot23.a(StringTable.GetString334());
                this.Slot23.B(1f, 1f, 1f, 0.8f);
                this.Slot23.b(1f, 1f);
                this.Slot23.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot24 = parent.Bm().A(StringTable.Bzd(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzE(), 55f, 314f, 160f, 28f);
            if (this.Slot24 != null)
            {
                this.Slot24.a(StringTable.GetString334());
                this.Slot24.B(1f, 1f, 1f, 0.7f);
                this.Slot24.b(0.9f, 0.9f);
                this.Slot24.A(Font.Palette.Byh);
                this.Slot24.C(StringTable.Bze());
            }
            else
            {
                success = false;
            }
            this.Slot25 = parent.Bm().A(StringTable.BzF(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 220f, 314f, 155f, 28f);
            if (this.Slot25 != null)
            {
                this.Slot25.a(StringTable.GetString334());
                this.Slot25.B(1f, 1f, 1f, 0.7f);
                this.Slot25.b(0.9f, 0.9f);
                this.Slot25.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Its numbers 20, 333, 20, 30 differ from Slot30's 15, 350, 30, 30. Both end with at()
            // after the palette call.
            this.Slot26 = parent.Bm().A(StringTable.Bzf(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 20f, 333f, 20f, 30f);
            if (this.Slot26 != null)
            {
                this.Slot26.a(StringTable.GetString334());
                this.Slot26.B(1f, 1f, 1f, 0.7f);
                this.Slot26.b(0.9f, 0.9f);
                this.Slot26.A(Font.Palette.Byh);
                this.Slot26.at();
            }
            else
            {
                success = false;
            }
            // Takes StringTable.Bzl() as its third argument, as in tablet portrait.
            this.Slot27 = parent.Bm().A(StringTable.Bzg(), StringTable.Lv(), StringTable.Bzl(), 380f, 314f, 200f, 28f);
            if (this.Slot27 != null)
            {
                this.Slot27.a(StringTable.GetString334());
                this.Slot27.B(1f, 1f, 1f, 0.7f);
                this.Slot27.b(0.9f, 0.9f);
                ((TextBox)this.Slot27).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot28 = parent.Bm().A(StringTable.BzH(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.Bzh(), 55f, 344f, 160f, 28f);
            if (this.Slot28 != null)
            {
                this.Slot28.a(StringTable.GetString334());
                this.Slot28.B(1f, 1f, 1f, 0.7f);
                this.Slot28.b(0.9f, 0.9f);
                this.Slot28.A(Font.Palette.Byh);
                this.Slot28.C(StringTable.BzI());
            }
            else
            {
                success = false;
            }
            this.Slot29 = parent.Bm().A(StringTable.Bzi(), TextBox.Slot.Slot9, StringTable.Lv(), StringTable.GetString200(), 220f, 344f, 155f, 28f);
            if (this.Slot29 != null)
            {
                this.Slot29.a(StringTable.GetString334());
                this.Slot29.B(1f, 1f, 1f, 0.7f);
                this.Slot29.b(0.9f, 0.9f);
                this.Slot29.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot30 = parent.Bm().A(StringTable.BzJ(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzG(), 15f, 350f, 30f, 30f);
            if (this.Slot30 != null)
            {
                this.Slot30.a(StringTable.GetString334());
                this.Slot30.B(1f, 1f, 1f, 0.7f);
                this.Slot30.b(0.9f, 0.9f);
                this.Slot30.A(Font.Palette.Byh);
                this.Slot30.at();
            }
            else
            {
                success = false;
            }
            this.Slot31 = parent.Bm().A(StringTable.Bzj(), StringTable.Lv(), StringTable.Bzl(), 380f, 344f, 200f, 28f);
            if (this.Slot31 != null)
            {
                this.Slot31.a(StringTable.GetString334());
                this.Slot31.B(1f, 1f, 1f, 0.7f);
                this.Slot31.b(0.9f, 0.9f);
                ((TextBox)this.Slot31).A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot32 = parent.Bm().A(StringTable.BzK(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 535f, 15f, 30f, 28f);
            if (this.Slot32 != null)
            {
                this.Slot32.a(StringTable.GetString334());
                this.Slot32.B(1f, 1f, 1f, 0.7f);
                this.Slot32.b(0.9f, 0.9f);
                this.Slot32.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            this.Slot33 = parent.Bm().A(StringTable.Bzk(), TextBox.Slot.Slot2, StringTable.BGX(), StringTable.GetString17(), 55f, 299f, 530f, 5f);
            if (this.Slot33 != null)
            {
                this.Slot33.a(StringTable.GetString334());
                this.Slot33.B(1f, 1f, 1f, 0.8f);
                this.Slot33.b(1f, 1f);
                this.Slot33.A(Font.Palette.ByH);
            }
            else
            {
                success = false;
            }
            // Same end check as the other builders.
            if (success == false)
            {
                Logger.h(StringTable.BwW());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Nulls the page, the panel and all 33 slot fields, but leaves DisplayContext and aJR
        /// untouched, so a host binding survives a clear. It only drops this object's references
        /// and makes no call on the controls themselves. The constructors run it before binding.
        /// </summary>
        public override void ClearControls()
        {
            // CurrentPage and MainPanel are cleared here, whereas the Build*Elements methods reset
            // only the slots.
            this.CurrentPage = null;
            this.MainPanel = null;
            this.Slot01 = null;
            this.Slot02 = null;
            this.Slot03 = null;
            this.Slot04 = null;
            this.Slot05 = null;
            this.Slot06 = null;
            this.Slot07 = null;
            this.Slot08 = null;
            this.Slot09 = null;
            this.Slot10 = null;
            this.Slot11 = null;
            this.Slot12 = null;
            this.Slot13 = null;
            this.Slot14 = null;
            this.Slot15 = null;
            this.Slot16 = null;
            this.Slot17 = null;
            this.Slot18 = null;
            this.Slot19 = null;
            this.Slot20 = null;
            this.Slot21 = null;
            this.Slot22 = null;
            this.Slot23 = null;
            this.Slot24 = null;
            this.Slot25 = null;
            this.Slot26 = null;
            this.Slot27 = null;
            this.Slot28 = null;
            this.Slot29 = null;
            this.Slot30 = null;
            this.Slot31 = null;
            this.Slot32 = null;
            this.Slot33 = null;
        }
    }
}
