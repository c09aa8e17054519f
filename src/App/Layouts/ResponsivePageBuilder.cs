/*
 * Builds a card-game page for one of five device layouts, creating a root page, one panel and nine
 * controls, and keeps references to them in public fields. TryBuildPage hands the request to
 * CreateRootView, which picks a page factory, creates the root page and dispatches on request.b()
 * to a Build*Page method. That method creates the panel from layout-specific options, applies
 * styling shared by all five layouts and calls the matching Populate*Controls method to create the
 * controls. ApplyLayout reruns a Populate*Controls method on an existing panel without creating a
 * panel. Every build or populate call overwrites the same fields, so they always describe the most
 * recent run, and Screen, copied from the bound context, decides one extra panel setting. A layout
 * value matching none of the five named ones falls back to the desktop variant in both
 * dispatchers.
 */
using Logger=global::App.Packing.Logger;
namespace App.Layouts
{
    /// <summary>
    /// Page builder whose public fields Root, Page and the nine controls are filled as a side
    /// effect of building, so callers reach controls through the fields rather than through return
    /// values. Each build or populate call replaces these references, so after a rebuild the fields
    /// no longer point at controls of an earlier panel.
    /// </summary>
    public class ResponsivePageBuilder : global::CardGame.PageBase
    {
        /// <summary>
        /// Both constructors follow the same order: reset state, bind the host context if one is
        /// given, then copy Screen from aJR. The Build*Page methods read Screen.YO.aCx only while
        /// Screen is set.
        /// </summary>
        public ResponsivePageBuilder(global::CardGame.PageRequest request, global::CardGame.HostContext context) : base(request, context)
        {
            // Screen is cleared here and not by ClearControls, which leaves Screen alone, so both
            // steps are needed for every builder field to start null.
            this.Screen = null;
            {
                // ClearControls nulls Root, Page and all nine control fields before any binding,
                // so no control reference exists until a build method runs.
                ClearControls();
            }
            // With a null context the binding is skipped and Screen can only come from aJR, if aJR
            // already holds a value at this point.
            if (context!= null)
            {
                BindContext(context);
            }
            if (aJR!= null)
            {
                // When BindContext ran, it already made this same copy from aJR.aHW. In the
                // null-context path this is the only place Screen can be set.
                this.Screen = aJR.aHW;
            }
        }
        /// <summary>
        /// Variant without a PageRequest: the request-less base constructor runs, and a request
        /// must later reach TryBuildPage or CreateRootView before anything is built.
        /// </summary>
        public ResponsivePageBuilder(global::CardGame.HostContext context) : base(context)
        {
            this.Screen = null;
            {
                ClearControls();
            }
            // Same null handling as the request-taking constructor: without a context, Screen
            // depends only on an aJR value that already exists.
            if (context!= null)
            {
                BindContext(context);
            }
            if (aJR!= null)
            {
                this.Screen = aJR.aHW;
            }
        }
        /// <summary>
        /// Device profile read by every Build*Page method through Screen.YO.aCx. While it is null
        /// the extra panel setting is skipped.
        /// </summary>
        public global::Layouts.DeviceProfile Screen;
        /// <summary>
        /// Binds a host context in a fixed order: validation, then the base binding, then caching
        /// context.C() in aJR and its aHW in Screen. Both constructors and Navigate go through this
        /// method, so it is the only place in this class where aJR is assigned.
        /// </summary>
        public void BindContext(global::CardGame.HostContext context)
        {
            // The && short-circuits, so context.C() is not evaluated when context is null; the
            // condition is true only when context and context.C() are both non-null.
            Logger.B(context != null && context.C() != null, global::StringResources.StringTable.GetString17());
            // The base binding runs before aJR and Screen change, so base code that runs during
            // this call still sees the values from the previous binding.
            base.BindContext(context);
            // context.C() is called again here rather than reused from the check, so aJR holds the
            // result of this second call.
            aJR = context.C();
            // Rebinding to another context replaces the profile that the Build*Page methods read.
            // If aHW is null, Screen becomes null and those methods skip the Screen-gated panel
            // setting.
            this.Screen = aJR.aHW;
        }
        /// <summary>
        /// Rebinds to the given context and then hands args and this builder to context.A,
        /// returning its result unchanged. Because of the rebind, Screen and aJR reflect this
        /// context while context.A runs.
        /// </summary>
        public bool Navigate(global::CardGame.HostContext context, global::Layouts.ActionArgs args)
        {
            // This check tests only context. The stricter check on context.C() happens inside
            // BindContext on the next line.
            Logger.B(context!= null, global::StringResources.StringTable.GetString17());
            BindContext(context);
            // The explicit upcast makes the call resolve against the context.A overload that takes
            // a PageBase.
            return context.A(args, (global::CardGame.PageBase)this);
        }
        /// <summary>
        /// Does nothing with the value, including null, so data changes trigger no rebuild or
        /// control update from this class.
        /// </summary>
        public override void OnDataChanged(object value)
        {
        }
        /// <summary>
        /// Empty override: an update tick changes no builder field and no control.
        /// </summary>
        public override void OnUpdate()
        {
        }
        /// <summary>
        /// Empty override: input events are ignored here whatever inputEvent holds, including null.
        /// </summary>
        public override void OnEvent(global::CardGame.InputEvent inputEvent)
        {
        }
        /// <summary>
        /// Neither argument is read, so any text box and edit record, including null ones, give the
        /// same result.
        /// </summary>
        public override bool OnControlEvent(
            global::CardGame.TextBox textBox,
            global::CardGame.TextBox.EditRecord record)
        {
            // Returns false for every control event.
            return false;
        }
        /// <summary>
        /// Boolean wrapper over CreateRootView that reports whether a root page was created. The
        /// created page is reachable afterwards through Root, not through the return value.
        /// </summary>
        public override bool TryBuildPage(global::CardGame.PageRequest request)
        {
            // The null check must come before request.N(), since calling N on a null request would
            // throw a NullReferenceException.
            if (request == null)
            {
                // Logs GetString313 and returns false, the same message CreateRootView logs for a
                // null request.
                Logger.h(global::StringResources.StringTable.GetString313());
                return false;
            }
            // request.N() is passed as the factory. If it returns null, CreateRootView falls back
            // to calling request.N() again, gets null again, logs BwO and returns null, so this
            // method returns false.
            if (CreateRootView(request, request.N())==null)
            {
                return false;
            }
            // True means only that a root page exists. The panel may still have failed, which
            // shows as a null Page field.
            return true;
        }
        /// <summary>
        /// Root page from the last CreateRootView. It is assigned only on success and is null after
        /// ClearControls or any failed CreateRootView.
        /// </summary>
        public global::CardGame.Page Root;
        /// <summary>
        /// Panel from the most recent Build*Page call. It is cleared at the start of each such call
        /// and stays null when panel creation fails.
        /// </summary>
        public global::CardGame.Panel Page;
        /// <summary>
        /// TitleLabel and the eight fields below are set by whichever Populate*Controls ran last.
        /// Each is nulled at the start of every populate call and stays null when its creation
        /// returned null.
        /// </summary>
        public global::CardGame.TextBox TitleLabel;
        /// <summary>
        /// PrimaryButton is the only control typed ShapeControl and the only one created through
        /// Bm().C, which takes three strings, no Slot value and four numbers.
        /// </summary>
        public global::App.Layouts.ShapeControl PrimaryButton;
        public global::CardGame.TextBox SecondaryButton;
        public global::CardGame.TextBox TertiaryButton;
        public global::CardGame.TextBox QuaternaryButton;
        public global::CardGame.TextBox HelpButton;
        public global::CardGame.TextBox ExitButton;
        /// <summary>
        /// In all five layouts StatusLabel gets 0.7 as the fourth value of B, where the other
        /// controls except TitleLabel get 0.8, and (0.75, 0.9) for b, where the others get (1, 1).
        /// </summary>
        public global::CardGame.TextBox StatusLabel;
        public global::CardGame.TextBox FooterLabel;
        /// <summary>
        /// Chooses a factory, creates the root page, passes request.b() to it and runs the
        /// Build*Page method matching that layout. The Build*Page result is not checked, so a
        /// non-null root is returned even when panel creation failed. Callers must inspect Page to
        /// learn whether a panel exists.
        /// </summary>
        public global::CardGame.Page CreateRootView(global::CardGame.PageRequest request, global::CardGame.PageFactory factory)
        {
            // Root is cleared first so every early return leaves it null instead of pointing at
            // the page from a previous build.
            this.Root = null;
            // The null check comes before request.N() or request.b() could be reached on a null
            // request.
            if (request == null)
            {
                Logger.h(global::StringResources.StringTable.GetString313());
                return null;
            }
            global::CardGame.PageFactory pageFactory;
            // An explicit factory takes priority. For example, CreateRootView(req, null) uses
            // req.N(), while CreateRootView(req, f) never calls req.N().
            if (factory != null)
            {
                pageFactory = factory;
            }
            else
            {
                pageFactory = request.N();
                if (pageFactory == null)
                {
                    // Both factory sources are null, so nothing is created and Root stays null.
                    Logger.h(global::StringResources.StringTable.BwO());
                    return null;
                }
            }
            // The root page comes from the chosen factory using the bHz key. A null result is
            // handled in the else branch below by logging bhA and returning null.
            global::CardGame.Page root = pageFactory.A(global::StringResources.StringTable.bHz());
            if (root!= null)
            {
                // built records whether any layout branch ran, so unmatched layouts can be sent to
                // the desktop fallback.
                var built = false;
                // The root receives request.b() before any Build*Page runs. Each Build*Page then
                // passes its own layout constant to page.A again.
                root.A(request.b());
                // Five separate ifs, each calling request.b() anew, instead of an else-if chain.
                // Only built, not the shape of the chain, decides whether the fallback below runs.
                if ((global::Layouts.DeviceProfile.Layout.Desktop) == request.b())
                {
                    this.BuildDesktopPage(root);
                    built = true;
                }
                if (global::Layouts.DeviceProfile.Layout.PhonePortrait == request.b())
                {
                    this.BuildPhonePortraitPage(root);
                    built = true;
                }
                if (global::Layouts.DeviceProfile.Layout.PhoneLandscape == request.b())
                {
                    this.BuildPhoneLandscapePage(root);
                    built = true;
                }
                if (global::Layouts.DeviceProfile.Layout.TabletPortrait == request.b())
                {
                    this.BuildTabletPortraitPage(root);
                    built = true;
                }
                if (global::Layouts.DeviceProfile.Layout.TabletLandscape == request.b())
                {
                    this.BuildTabletLandscapePage(root);
                    built = true;
                }
                // Fallback for a value matching none of the five layouts. For example, an unlisted
                // enum value leaves built false, so BuildDesktopPage runs and that page receives
                // the Desktop constant.
                if (!built)
                {
                    this.BuildDesktopPage(root);
                    built = true;
                }
            }
            else
            {
                Logger.h(global::StringResources.StringTable.bhA());
                return null;
            }
            // Root is published only after a build branch has run, and it is set even if that
            // branch returned a null panel.
            this.Root = root;
            return root;
        }
        /// <summary>
        /// Repopulates an existing panel for the given layout without creating a panel or changing
        /// Root or Page, using the same five-way dispatch and desktop fallback as CreateRootView.
        /// The Populate*Controls result is discarded, so for any non-null panel this returns true
        /// even when some controls failed to be created.
        /// </summary>
        public bool ApplyLayout(
            global::Layouts.DeviceProfile.Layout layout,
            global::CardGame.Panel panel)
        {
            // A null panel returns before any Populate*Controls runs, so the control fields keep
            // the controls from the previous run rather than being nulled.
            if (panel == null)
            {
                // This path logs through Logger.L with null, while the other failure paths in this
                // class use Logger.h with a message string.
                Logger.L(null);
                return false;
            }
            // Example: TabletPortrait with a non-null panel runs PopulateTabletPortraitControls,
            // sets applied to true and returns true, whatever that populate call returned.
            var applied = false;
            if (global::Layouts.DeviceProfile.Layout.Desktop == layout)
            {
                this.PopulateDesktopControls(panel);
                applied = true;
            }
            if (global::Layouts.DeviceProfile.Layout.PhonePortrait == layout)
            {
                this.PopulatePhonePortraitControls(panel);
                applied = true;
            }
            if (global::Layouts.DeviceProfile.Layout.PhoneLandscape == layout)
            {
                this.PopulatePhoneLandscapeControls(panel);
                applied = true;
            }
            if (global::Layouts.DeviceProfile.Layout.TabletPortrait == layout)
            {
                this.PopulateTabletPortraitControls(panel);
                applied = true;
            }
            if (global::Layouts.DeviceProfile.Layout.TabletLandscape == layout)
            {
                this.PopulateTabletLandscapeControls(panel);
                applied = true;
            }
            // A layout matching none of the five falls back to the desktop controls, mirroring the
            // fallback in CreateRootView.
            if (!applied)
            {
                this.PopulateDesktopControls(panel);
                applied = true;
            }
            // Every non-null panel reaches this line with applied set to true.
            return applied;
        }
        /// <summary>
        /// Creates the Desktop panel and its controls; the four other Build*Page methods follow the
        /// same steps with different options and populate methods. It returns null only when panel
        /// creation fails. A populate failure is only logged, and the panel is still returned,
        /// possibly with some controls missing.
        /// </summary>
        public global::CardGame.Panel BuildDesktopPage(global::CardGame.Page page)
        {
            // Page is cleared first so a failed panel creation leaves it null rather than pointing
            // at an earlier panel.
            this.Page = null;
            // Desktop options give bPf 0 and bPg 510, a sum of 510, while the other four layouts
            // use pairs that sum to 480 (50+430, 55+425, 35+445, 40+440). bPh and bPi are false
            // only here. bPK Mq, bPJ bha, bPO bhB and a null bPo are shared with both tablet
            // layouts.
            var options = new global::CardGame.Panel.PanelOptions()
            {
                bPe = global::CardGame.Panel.PanelKind.boy,
                bPF = (float)(0.0),
                bPf = (float)(0.0),
                bPG = (float)(640),
                bPg = (float)(510),
                bPH = global::CardGame.Panel.PanelAlignment.boX,
                bPh = false,
                bPI = false,
                bPi = false,
                bPj = global::StringResources.StringTable.Lv(),
                bPm = global::StringResources.StringTable.Lv(),
                bPn = null,
                bPK = global::StringResources.StringTable.Mq(),
                bPk = global::StringResources.StringTable.GetString334(),
                bPJ = global::StringResources.StringTable.bha(),
                bPM = global::StringResources.StringTable.wG(),
                bPN = null,
                bPO = global::StringResources.StringTable.bhB(),
                bPo = null,
                bPP = null
            };
            // The page receives the Desktop constant even when this method is reached through the
            // fallback for an unmatched layout.
            page.A(global::Layouts.DeviceProfile.Layout.Desktop);
            // The panel is created on the given page from the Bwp key and the options above. The
            // result is stored in Page directly, so the null check below tests the field.
            this.Page = page.A(global::StringResources.StringTable.Bwp(), options);
            if (this.Page==null)
            {
                Logger.h(global::StringResources.StringTable.BwQ());
                return null;
            }
            // These four styling calls and their values are identical in all five Build*Page
            // methods. Changing one method's values does not change the others.
            this.Page.A((float)(1.0), (float)(1.0), (float)(1.0), (float)(0.8));
            this.Page.A((float)(1.0), (float)(1.0));
            this.Page.A(global::App.Display.Font.Palette.ByH);
            this.Page.B((float)(0.0), (float)(0.0));
            // A populate failure is logged with Bwq but does not stop the build. The Screen-gated
            // setting and the final hand-off still run.
            if (!(PopulateDesktopControls(this.Page)))
            {
                Logger.h(global::StringResources.StringTable.Bwq());
            }
            // The null test on Screen comes first, so Screen.YO is never read while Screen is
            // null.
            if (Screen != null && Screen.YO.aCx)
            {
                this.Page.A(true, false);
            }
            // The builder is passed to the panel last, after the controls exist, and this happens
            // even when population failed.
            this.Page.A((global::CardGame.PageBase)this);
            return Page;
        }
        /// <summary>
        /// Creates the nine desktop controls on the panel in a fixed order, styling each one that
        /// comes back non-null. A failed creation only clears succeeded, so the remaining controls
        /// are still attempted. It returns true only when all nine were created, and otherwise logs
        /// BwW and returns false.
        /// </summary>
        public bool PopulateDesktopControls(global::CardGame.Panel panel)
        {
            // All nine fields are cleared before the panel check, so after a null panel or a
            // failed creation no field still refers to a control from an earlier layout.
            this.TitleLabel = null;
            this.PrimaryButton = null;
            this.SecondaryButton = null;
            this.TertiaryButton = null;
            this.QuaternaryButton = null;
            this.HelpButton = null;
            this.ExitButton = null;
            this.StatusLabel = null;
            this.FooterLabel = null;
            // A null panel returns false with every control field already null.
            if (panel==null)
            {
                Logger.h(global::StringResources.StringTable.aCh());
                return false;
            }
            // succeeded only ever moves from true to false, recording whether any of the nine
            // creations failed.
            bool succeeded = true;
            // Each control is created through a fresh panel.Bm() call. TitleLabel uses the BXN
            // key, Slot1, BGj and GetString17 in every layout, and only its four numbers differ:
            // (170, 20, 300, 90) here, (190, 30, 300, 90) elsewhere.
            TitleLabel = panel.Bm().A(
                    global::StringResources.StringTable.BXN(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.BGj(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(170), (float)(20), (float)(300), (float)(90));
            if (TitleLabel!=null)
            {
                // In every layout each control's styling starts with a(GetString334). TitleLabel
                // alone gets 1 as the fourth B value.
                TitleLabel.a(global::StringResources.StringTable.GetString334());
                TitleLabel.B((float)(1), (float)(1), (float)(1), (float)(1));
                TitleLabel.b((float)(1), (float)(1));
                TitleLabel.A(global::App.Display.Font.Palette.ByH);
            }
            else
            {
                succeeded = false;
            }
            // Desktop passes bha as the third string where the other four layouts pass bhh.
            PrimaryButton = panel.Bm().C(
                    global::StringResources.StringTable.bhb(),
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bha(),
                    (float)(120), (float)(162.5), (float)(400), (float)(185));
            if (PrimaryButton!=null)
            {
                PrimaryButton.a(global::StringResources.StringTable.GetString334());
                PrimaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                PrimaryButton.b((float)(1), (float)(1));
                ((global::CardGame.TextBox)PrimaryButton).A(global::App.Display.Font.Palette.Byg);
                // Only the desktop layout calls C on PrimaryButton, with bhB, the same string as
                // this layout's bPO option. The phone layouts call at() here instead.
                PrimaryButton.C(global::StringResources.StringTable.bhB());
            }
            else
            {
                succeeded = false;
            }
            // In every layout SecondaryButton and QuaternaryButton use Slot2, Mq, the Byh palette
            // and a C call with their own string, while TertiaryButton and HelpButton use Slot3,
            // Lv, GetString17, Byg and no C call.
            SecondaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhC(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhc(),
                    (float)(150), (float)(210), (float)(120), (float)(30));
            if (SecondaryButton!=null)
            {
                SecondaryButton.a(global::StringResources.StringTable.GetString334());
                SecondaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                SecondaryButton.b((float)(1), (float)(1));
                SecondaryButton.A(global::App.Display.Font.Palette.Byh);
                SecondaryButton.C(global::StringResources.StringTable.bhD());
            }
            else
            {
                succeeded = false;
            }
            // TertiaryButton has the same second number as SecondaryButton (210), as do HelpButton
            // and QuaternaryButton (250). Desktop calls E(true) on none of these.
            TertiaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhd(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(275), (float)(210), (float)(215), (float)(30));
            if (TertiaryButton!=null)
            {
                TertiaryButton.a(global::StringResources.StringTable.GetString334());
                TertiaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                TertiaryButton.b((float)(1), (float)(1));
                TertiaryButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            QuaternaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhE(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhe(),
                    (float)(150), (float)(250), (float)(120), (float)(30));
            // As with the other controls, a null result only marks the run as failed; the fields
            // already set stay set.
            if (QuaternaryButton!=null)
            {
                QuaternaryButton.a(global::StringResources.StringTable.GetString334());
                QuaternaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                QuaternaryButton.b((float)(1), (float)(1));
                QuaternaryButton.A(global::App.Display.Font.Palette.Byh);
                QuaternaryButton.C(global::StringResources.StringTable.bhF());
            }
            else
            {
                succeeded = false;
            }
            HelpButton = panel.Bm().A(
                    global::StringResources.StringTable.bhf(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(275), (float)(250), (float)(160), (float)(30));
            if (HelpButton!=null)
            {
                HelpButton.a(global::StringResources.StringTable.GetString334());
                HelpButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                HelpButton.b((float)(1), (float)(1));
                HelpButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            // In every layout ExitButton uses the DX key, Slot1, BXh, the ByH palette and a final
            // C(BXI) call.
            ExitButton = panel.Bm().A(
                    global::StringResources.StringTable.DX(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.BXh(),
                    (float)(270), (float)(305), (float)(100), (float)(30));
            if (ExitButton!=null)
            {
                ExitButton.a(global::StringResources.StringTable.GetString334());
                ExitButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                ExitButton.b((float)(1), (float)(1));
                ExitButton.A(global::App.Display.Font.Palette.ByH);
                ExitButton.C(global::StringResources.StringTable.BXI());
            }
            else
            {
                succeeded = false;
            }
            // StatusLabel gets C(bhH) only in this layout and in PhonePortrait. The three other
            // layouts leave that call out.
            StatusLabel = panel.Bm().A(
                    global::StringResources.StringTable.bhG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.bhg(),
                    (float)(445), (float)(255), (float)(45), (float)(22));
            if (StatusLabel!=null)
            {
                StatusLabel.a(global::StringResources.StringTable.GetString334());
                StatusLabel.B((float)(1), (float)(1), (float)(1), (float)(0.7));
                StatusLabel.b((float)(0.75), (float)(0.9));
                StatusLabel.A(global::App.Display.Font.Palette.ByH);
                StatusLabel.C(global::StringResources.StringTable.bhH());
            }
            else
            {
                succeeded = false;
            }
            // FooterLabel uses wG and GetString278 and ends with C(azT) in every layout. Desktop
            // is the only layout that does not add at() after it.
            FooterLabel = panel.Bm().A(
                    global::StringResources.StringTable.wG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString278(),
                    (float)(430), (float)(305), (float)(60), (float)(30));
            if (FooterLabel!=null)
            {
                FooterLabel.a(global::StringResources.StringTable.GetString334());
                FooterLabel.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                FooterLabel.b((float)(1), (float)(1));
                FooterLabel.A(global::App.Display.Font.Palette.ByH);
                FooterLabel.C(global::StringResources.StringTable.azT());
            }
            else
            {
                succeeded = false;
            }
            // A single log entry (BwW) covers any number of failed controls. The fields show which
            // creations failed, because those stay null.
            if (!(succeeded))
            {
                Logger.h(global::StringResources.StringTable.BwW());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same sequence as BuildDesktopPage with PhonePortrait options and
        /// PopulatePhonePortraitControls. It also returns null only on panel-creation failure.
        /// </summary>
        public global::CardGame.Panel BuildPhonePortraitPage(global::CardGame.Page page)
        {
            // Cleared first so a failed creation leaves Page null.
            this.Page = null;
            // PhonePortrait options: bPf 50 and bPg 430 (sum 480), bPh and bPi true, bPK Lv, bPJ
            // BXh and bPO BXI, the same pair ExitButton uses. bPo is Bwv, a value shared only with
            // PhoneLandscape.
            var options = new global::CardGame.Panel.PanelOptions()
            {
                bPe = global::CardGame.Panel.PanelKind.boy,
                bPF = (float)(0),
                bPf = (float)(50),
                bPG = (float)(640),
                bPg = (float)(430),
                bPH = global::CardGame.Panel.PanelAlignment.boX,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = global::StringResources.StringTable.Lv(),
                bPm = global::StringResources.StringTable.Lv(),
                bPn = null,
                bPK = global::StringResources.StringTable.Lv(),
                bPk = global::StringResources.StringTable.GetString334(),
                bPJ = global::StringResources.StringTable.BXh(),
                bPM = global::StringResources.StringTable.wG(),
                bPN = null,
                bPO = global::StringResources.StringTable.BXI(),
                bPo = global::StringResources.StringTable.Bwv(),
                bPP = null
            };
            // The page receives the PhonePortrait constant here, after CreateRootView already
            // passed it request.b().
            page.A(global::Layouts.DeviceProfile.Layout.PhonePortrait);
            this.Page = page.A(global::StringResources.StringTable.Bwp(), options);
            if (this.Page == null)
            {
                Logger.h(global::StringResources.StringTable.BwQ());
                return null;
            }
            this.Page.A((float)(1.0), (float)(1.0), (float)(1.0), (float)(0.8));
            this.Page.A((float)(1.0), (float)(1.0));
            this.Page.A(global::App.Display.Font.Palette.ByH);
            this.Page.B((float)(0.0), (float)(0.0));
            // As in every Build*Page method, a populate failure is only logged and the panel is
            // still returned.
            if (!(PopulatePhonePortraitControls(this.Page)))
            {
                Logger.h(global::StringResources.StringTable.Bwq());
            }
            // Same Screen gate as the other layouts: skipped whenever Screen is null.
            if (Screen != null && Screen.YO.aCx)
            {
                this.Page.A(true, false);
            }
            this.Page.A((global::CardGame.PageBase)this);
            return Page;
        }
        /// <summary>
        /// PhonePortrait controls: E(true) is called first on SecondaryButton, TertiaryButton,
        /// QuaternaryButton, HelpButton, ExitButton and StatusLabel. PrimaryButton gets at()
        /// instead of C, and FooterLabel ends with at(). Failure handling and the return value
        /// match PopulateDesktopControls.
        /// </summary>
        public bool PopulatePhonePortraitControls(global::CardGame.Panel panel)
        {
            // The nine fields are cleared before the panel check, exactly as in the other populate
            // methods.
            this.TitleLabel = null;
            this.PrimaryButton = null;
            this.SecondaryButton = null;
            this.TertiaryButton = null;
            this.QuaternaryButton = null;
            this.HelpButton = null;
            this.ExitButton = null;
            this.StatusLabel = null;
            this.FooterLabel = null;
            if (panel == null)
            {
                Logger.h(global::StringResources.StringTable.aCh());
                return false;
            }
            // succeeded starts true and is cleared by any null creation below.
            bool succeeded = true;
            TitleLabel = panel.Bm().A(
                    global::StringResources.StringTable.BXN(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.BGj(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(190), (float)(30), (float)(300), (float)(90));
            if (TitleLabel != null)
            {
                TitleLabel.a(global::StringResources.StringTable.GetString334());
                TitleLabel.B((float)(1), (float)(1), (float)(1), (float)(1));
                TitleLabel.b((float)(1), (float)(1));
                TitleLabel.A(global::App.Display.Font.Palette.ByH);
            }
            else
            {
                succeeded = false;
            }
            // PrimaryButton uses bhh here, as in all non-desktop layouts.
            PrimaryButton = panel.Bm().C(
                    global::StringResources.StringTable.bhb(),
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhh(),
                    (float)(30), (float)(335), (float)(125), (float)(65));
            if (PrimaryButton != null)
            {
                PrimaryButton.a(global::StringResources.StringTable.GetString334());
                PrimaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                PrimaryButton.b((float)(1), (float)(1));
                ((global::CardGame.TextBox)PrimaryButton).A(global::App.Display.Font.Palette.Byg);
                // at() replaces the C(bhB) call that only the desktop PrimaryButton gets.
                PrimaryButton.at();
            }
            else
            {
                succeeded = false;
            }
            SecondaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhC(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhc(),
                    (float)(20), (float)(20), (float)(300), (float)(45));
            if (SecondaryButton != null)
            {
                // E(true) is the first call on the control, before a(GetString334). Of the four
                // other layouts, only the tablet layouts call it too, on a smaller set of
                // controls.
                SecondaryButton.E(true);
                SecondaryButton.a(global::StringResources.StringTable.GetString334());
                SecondaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                SecondaryButton.b((float)(1), (float)(1));
                SecondaryButton.A(global::App.Display.Font.Palette.Byh);
                SecondaryButton.C(global::StringResources.StringTable.bhD());
            }
            else
            {
                succeeded = false;
            }
            TertiaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhd(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(320), (float)(20), (float)(305), (float)(45));
            if (TertiaryButton != null)
            {
                TertiaryButton.E(true);
                TertiaryButton.a(global::StringResources.StringTable.GetString334());
                TertiaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                TertiaryButton.b((float)(1), (float)(1));
                TertiaryButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            QuaternaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhE(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhe(),
                    (float)(20), (float)(80), (float)(300), (float)(45));
            if (QuaternaryButton != null)
            {
                QuaternaryButton.E(true);
                QuaternaryButton.a(global::StringResources.StringTable.GetString334());
                QuaternaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                QuaternaryButton.b((float)(1), (float)(1));
                QuaternaryButton.A(global::App.Display.Font.Palette.Byh);
                QuaternaryButton.C(global::StringResources.StringTable.bhF());
            }
            else
            {
                succeeded = false;
            }
            HelpButton = panel.Bm().A(
                    global::StringResources.StringTable.bhf(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(320), (float)(80), (float)(305), (float)(45));
            if (HelpButton != null)
            {
                HelpButton.E(true);
                HelpButton.a(global::StringResources.StringTable.GetString334());
                HelpButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                HelpButton.b((float)(1), (float)(1));
                HelpButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            // ExitButton gets E(true) here as well, unlike Desktop and PhoneLandscape.
            ExitButton = panel.Bm().A(
                    global::StringResources.StringTable.DX(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.BXh(),
                    (float)(220), (float)(375), (float)(200), (float)(45));
            if (ExitButton != null)
            {
                ExitButton.E(true);
                ExitButton.a(global::StringResources.StringTable.GetString334());
                ExitButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                ExitButton.b((float)(1), (float)(1));
                ExitButton.A(global::App.Display.Font.Palette.ByH);
                ExitButton.C(global::StringResources.StringTable.BXI());
            }
            else
            {
                succeeded = false;
            }
            StatusLabel = panel.Bm().A(
                    global::StringResources.StringTable.bhG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.bhg(),
                    (float)(520), (float)(130), (float)(105), (float)(45));
            if (StatusLabel != null)
            {
                // PhonePortrait is the only layout that calls E(true) on StatusLabel. It also
                // keeps C(bhH), which only Desktop shares.
                StatusLabel.E(true);
                StatusLabel.a(global::StringResources.StringTable.GetString334());
                StatusLabel.B((float)(1), (float)(1), (float)(1), (float)(0.7));
                StatusLabel.b((float)(0.75), (float)(0.9));
                StatusLabel.A(global::App.Display.Font.Palette.ByH);
                StatusLabel.C(global::StringResources.StringTable.bhH());
            }
            else
            {
                succeeded = false;
            }
            FooterLabel = panel.Bm().A(
                    global::StringResources.StringTable.wG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString278(),
                    (float)(535), (float)(375), (float)(60), (float)(20));
            // FooterLabel gets no E(true), unlike most controls in this layout, and at() is its
            // last call.
            if (FooterLabel != null)
            {

                FooterLabel.a(global::StringResources.StringTable.GetString334());
                FooterLabel.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                FooterLabel.b((float)(1), (float)(1));
                FooterLabel.A(global::App.Display.Font.Palette.ByH);
                FooterLabel.C(global::StringResources.StringTable.azT());
                FooterLabel.at();
            }
            else
            {
                succeeded = false;
            }
            // Returns false after logging BwW when any of the nine creations returned null.
            if (!(succeeded))
            {
                Logger.h(global::StringResources.StringTable.BwW());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same sequence as the other Build*Page methods with PhoneLandscape options and
        /// PopulatePhoneLandscapeControls.
        /// </summary>
        public global::CardGame.Panel BuildPhoneLandscapePage(global::CardGame.Page page)
        {
            this.Page = null;
            // Options match PhonePortrait except bPf 55 and bPg 425 (sum still 480), and bPJ bhI
            // instead of BXh.
            var options = new global::CardGame.Panel.PanelOptions()
            {
                bPe = global::CardGame.Panel.PanelKind.boy,
                bPF = (float)(0),
                bPf = (float)(55),
                bPG = (float)(640),
                bPg = (float)(425),
                bPH = global::CardGame.Panel.PanelAlignment.boX,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = global::StringResources.StringTable.Lv(),
                bPm = global::StringResources.StringTable.Lv(),
                bPn = null,
                bPK = global::StringResources.StringTable.Lv(),
                bPk = global::StringResources.StringTable.GetString334(),
                bPJ = global::StringResources.StringTable.bhI(),
                bPM = global::StringResources.StringTable.wG(),
                bPN = null,
                bPO = global::StringResources.StringTable.BXI(),
                bPo = global::StringResources.StringTable.Bwv(),
                bPP = null
            };
            // The page receives the PhoneLandscape constant before the panel is created.
            page.A(global::Layouts.DeviceProfile.Layout.PhoneLandscape);
            this.Page = page.A(global::StringResources.StringTable.Bwp(), options);
            if (this.Page == null)
            {
                Logger.h(global::StringResources.StringTable.BwQ());
                return null;
            }
            this.Page.A((float)(1.0), (float)(1.0), (float)(1.0), (float)(0.8));
            this.Page.A((float)(1.0), (float)(1.0));
            this.Page.A(global::App.Display.Font.Palette.ByH);
            this.Page.B((float)(0.0), (float)(0.0));
            // A populate failure is logged with Bwq and the panel is still returned.
            if (!(PopulatePhoneLandscapeControls(this.Page)))
            {
                Logger.h(global::StringResources.StringTable.Bwq());
            }
            if (Screen != null && Screen.YO.aCx)
            {
                this.Page.A(true, false);
            }
            this.Page.A((global::CardGame.PageBase)this);
            return Page;
        }
        /// <summary>
        /// PhoneLandscape controls: no control gets E(true), unlike PhonePortrait and both tablet
        /// layouts. PrimaryButton and FooterLabel get at(), and StatusLabel gets no C(bhH).
        /// </summary>
        public bool PopulatePhoneLandscapeControls(global::CardGame.Panel panel)
        {
            // All nine fields are reset before the panel check.
            this.TitleLabel = null;
            this.PrimaryButton = null;
            this.SecondaryButton = null;
            this.TertiaryButton = null;
            this.QuaternaryButton = null;
            this.HelpButton = null;
            this.ExitButton = null;
            this.StatusLabel = null;
            this.FooterLabel = null;
            if (panel == null)
            {
                Logger.h(global::StringResources.StringTable.aCh());
                return false;
            }
            bool succeeded = true;
            // TitleLabel numbers (190, 30, 300, 90) are the same as in PhonePortrait and both
            // tablet layouts.
            TitleLabel = panel.Bm().A(
                    global::StringResources.StringTable.BXN(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.BGj(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(190), (float)(30), (float)(300), (float)(90));
            if (TitleLabel != null)
            {
                TitleLabel.a(global::StringResources.StringTable.GetString334());
                TitleLabel.B((float)(1), (float)(1), (float)(1), (float)(1));
                TitleLabel.b((float)(1), (float)(1));
                TitleLabel.A(global::App.Display.Font.Palette.ByH);
            }
            else
            {
                succeeded = false;
            }
            // PrimaryButton is created through Bm().C with bhh and ends with at(), as in
            // PhonePortrait.
            PrimaryButton = panel.Bm().C(
                    global::StringResources.StringTable.bhb(),
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhh(),
                    (float)(15), (float)(15), (float)(120), (float)(75));
            if (PrimaryButton != null)
            {
                PrimaryButton.a(global::StringResources.StringTable.GetString334());
                PrimaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                PrimaryButton.b((float)(1), (float)(1));
                ((global::CardGame.TextBox)PrimaryButton).A(global::App.Display.Font.Palette.Byg);
                PrimaryButton.at();
            }
            else
            {
                succeeded = false;
            }
            SecondaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhC(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhc(),
                    (float)(15), (float)(45), (float)(215), (float)(65));
            if (SecondaryButton != null)
            {
                SecondaryButton.a(global::StringResources.StringTable.GetString334());
                SecondaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                SecondaryButton.b((float)(1), (float)(1));
                SecondaryButton.A(global::App.Display.Font.Palette.Byh);
                SecondaryButton.C(global::StringResources.StringTable.bhD());
            }
            else
            {
                succeeded = false;
            }
            TertiaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhd(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(240), (float)(45), (float)(370), (float)(65));
            if (TertiaryButton != null)
            {
                TertiaryButton.a(global::StringResources.StringTable.GetString334());
                TertiaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                TertiaryButton.b((float)(1), (float)(1));
                TertiaryButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            QuaternaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhE(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhe(),
                    (float)(15), (float)(120), (float)(215), (float)(65));
            if (QuaternaryButton != null)
            {
                QuaternaryButton.a(global::StringResources.StringTable.GetString334());
                QuaternaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                QuaternaryButton.b((float)(1), (float)(1));
                QuaternaryButton.A(global::App.Display.Font.Palette.Byh);
                QuaternaryButton.C(global::StringResources.StringTable.bhF());
            }
            else
            {
                succeeded = false;
            }
            HelpButton = panel.Bm().A(
                    global::StringResources.StringTable.bhf(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(240), (float)(120), (float)(270), (float)(65));
            if (HelpButton != null)
            {
                HelpButton.a(global::StringResources.StringTable.GetString334());
                HelpButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                HelpButton.b((float)(1), (float)(1));
                HelpButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            // ExitButton keeps C(BXI) in this layout but gets no E(true).
            ExitButton = panel.Bm().A(
                    global::StringResources.StringTable.DX(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.BXh(),
                    (float)(262.5), (float)(255), (float)(115), (float)(65));
            if (ExitButton != null)
            {
                ExitButton.a(global::StringResources.StringTable.GetString334());
                ExitButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                ExitButton.b((float)(1), (float)(1));
                ExitButton.A(global::App.Display.Font.Palette.ByH);
                ExitButton.C(global::StringResources.StringTable.BXI());
            }
            else
            {
                succeeded = false;
            }
            StatusLabel = panel.Bm().A(
                    global::StringResources.StringTable.bhG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.bhg(),
                    (float)(525), (float)(120), (float)(80), (float)(65));
            // This StatusLabel block ends after the palette call, so StatusLabel gets no C(bhH)
            // here.
            if (StatusLabel != null)
            {
                StatusLabel.a(global::StringResources.StringTable.GetString334());
                StatusLabel.B((float)(1), (float)(1), (float)(1), (float)(0.7));
                StatusLabel.b((float)(0.75), (float)(0.9));
                StatusLabel.A(global::App.Display.Font.Palette.ByH);
            }
            else
            {
                succeeded = false;
            }
            // FooterLabel numbers (435, 380, 60, 20) are repeated in both tablet layouts.
            // PhonePortrait uses (535, 375, 60, 20).
            FooterLabel = panel.Bm().A(
                    global::StringResources.StringTable.wG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString278(),
                    (float)(435), (float)(380), (float)(60), (float)(20));
            if (FooterLabel != null)
            {

                FooterLabel.a(global::StringResources.StringTable.GetString334());
                FooterLabel.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                FooterLabel.b((float)(1), (float)(1));
                FooterLabel.A(global::App.Display.Font.Palette.ByH);
                FooterLabel.C(global::StringResources.StringTable.azT());
                FooterLabel.at();
            }
            else
            {
                succeeded = false;
            }
            // Same aggregated failure check and BwW log as the other populate methods.
            if (!(succeeded))
            {
                Logger.h(global::StringResources.StringTable.BwW());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same sequence as the other Build*Page methods with TabletPortrait options and
        /// PopulateTabletPortraitControls.
        /// </summary>
        public global::CardGame.Panel BuildTabletPortraitPage(global::CardGame.Page page)
        {
            this.Page = null;
            // TabletPortrait options use the phone flags (bPh and bPi true) with the desktop
            // strings (bPK Mq, bPJ bha, bPO bhB, null bPo), and bPf 35 with bPg 445 (sum 480).
            var options = new global::CardGame.Panel.PanelOptions()
            {
                bPe = global::CardGame.Panel.PanelKind.boy,
                bPF = (float)(0),
                bPf = (float)(35),
                bPG = (float)(640),
                bPg = (float)(445),
                bPH = global::CardGame.Panel.PanelAlignment.boX,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = global::StringResources.StringTable.Lv(),
                bPm = global::StringResources.StringTable.Lv(),
                bPn = null,
                bPK = global::StringResources.StringTable.Mq(),
                bPk = global::StringResources.StringTable.GetString334(),
                bPJ = global::StringResources.StringTable.bha(),
                bPM = global::StringResources.StringTable.wG(),
                bPN = null,
                bPO = global::StringResources.StringTable.bhB(),
                bPo = null,
                bPP = null
            };
            // The page receives the TabletPortrait constant before the panel is created.
            page.A(global::Layouts.DeviceProfile.Layout.TabletPortrait);
            this.Page = page.A(global::StringResources.StringTable.Bwp(), options);
            if (this.Page == null)
            {
                Logger.h(global::StringResources.StringTable.BwQ());
                return null;
            }
            this.Page.A((float)(1.0), (float)(1.0), (float)(1.0), (float)(0.8));
            this.Page.A((float)(1.0), (float)(1.0));
            this.Page.A(global::App.Display.Font.Palette.ByH);
            this.Page.B((float)(0.0), (float)(0.0));
            // A populate failure is logged and does not stop the build.
            if (!(PopulateTabletPortraitControls(this.Page)))
            {
                Logger.h(global::StringResources.StringTable.Bwq());
            }
            if (Screen != null && Screen.YO.aCx)
            {
                this.Page.A(true, false);
            }
            this.Page.A((global::CardGame.PageBase)this);
            return Page;
        }
        /// <summary>
        /// TabletPortrait controls: E(true) on SecondaryButton, TertiaryButton, QuaternaryButton,
        /// HelpButton and ExitButton, but not on StatusLabel or FooterLabel. PrimaryButton gets
        /// neither C nor at(), and FooterLabel ends with at().
        /// </summary>
        public bool PopulateTabletPortraitControls(global::CardGame.Panel panel)
        {
            // Fields are cleared before the panel check, as in every populate method.
            this.TitleLabel = null;
            this.PrimaryButton = null;
            this.SecondaryButton = null;
            this.TertiaryButton = null;
            this.QuaternaryButton = null;
            this.HelpButton = null;
            this.ExitButton = null;
            this.StatusLabel = null;
            this.FooterLabel = null;
            if (panel == null)
            {
                Logger.h(global::StringResources.StringTable.aCh());
                return false;
            }
            bool succeeded = true;
            TitleLabel = panel.Bm().A(
                    global::StringResources.StringTable.BXN(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.BGj(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(190), (float)(30), (float)(300), (float)(90));
            if (TitleLabel != null)
            {
                TitleLabel.a(global::StringResources.StringTable.GetString334());
                TitleLabel.B((float)(1), (float)(1), (float)(1), (float)(1));
                TitleLabel.b((float)(1), (float)(1));
                TitleLabel.A(global::App.Display.Font.Palette.ByH);
            }
            else
            {
                succeeded = false;
            }
            // PrimaryButton uses bhh and, unlike the desktop and phone layouts, gets no call after
            // its palette.
            PrimaryButton = panel.Bm().C(
                    global::StringResources.StringTable.bhb(),
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhh(),
                    (float)(70), (float)(135), (float)(500), (float)(175));
            if (PrimaryButton != null)
            {
                PrimaryButton.a(global::StringResources.StringTable.GetString334());
                PrimaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                PrimaryButton.b((float)(1), (float)(1));
                ((global::CardGame.TextBox)PrimaryButton).A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            SecondaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhC(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhc(),
                    (float)(90), (float)(175), (float)(205), (float)(30));
            if (SecondaryButton != null)
            {
                // E(true) comes first, before the a(GetString334) styling call, matching the call
                // order used in PhonePortrait.
                SecondaryButton.E(true);
                SecondaryButton.a(global::StringResources.StringTable.GetString334());
                SecondaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                SecondaryButton.b((float)(1), (float)(1));
                SecondaryButton.A(global::App.Display.Font.Palette.Byh);
                SecondaryButton.C(global::StringResources.StringTable.bhD());
            }
            else
            {
                succeeded = false;
            }
            TertiaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhd(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(295), (float)(175), (float)(245), (float)(30));
            if (TertiaryButton != null)
            {
                TertiaryButton.E(true);
                TertiaryButton.a(global::StringResources.StringTable.GetString334());
                TertiaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                TertiaryButton.b((float)(1), (float)(1));
                TertiaryButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            QuaternaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhE(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhe(),
                    (float)(175), (float)(215), (float)(120), (float)(30));
            if (QuaternaryButton != null)
            {
                QuaternaryButton.E(true);
                QuaternaryButton.a(global::StringResources.StringTable.GetString334());
                QuaternaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                QuaternaryButton.b((float)(1), (float)(1));
                QuaternaryButton.A(global::App.Display.Font.Palette.Byh);
                QuaternaryButton.C(global::StringResources.StringTable.bhF());
            }
            else
            {
                succeeded = false;
            }
            HelpButton = panel.Bm().A(
                    global::StringResources.StringTable.bhf(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(295), (float)(215), (float)(160), (float)(30));
            if (HelpButton != null)
            {
                HelpButton.E(true);
                HelpButton.a(global::StringResources.StringTable.GetString334());
                HelpButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                HelpButton.b((float)(1), (float)(1));
                HelpButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            ExitButton = panel.Bm().A(
                    global::StringResources.StringTable.DX(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.BXh(),
                    (float)(255), (float)(267.5), (float)(130), (float)(30));
            if (ExitButton != null)
            {
                // ExitButton gets E(true) in both tablet layouts and in PhonePortrait, but not in
                // Desktop or PhoneLandscape.
                ExitButton.E(true);
                ExitButton.a(global::StringResources.StringTable.GetString334());
                ExitButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                ExitButton.b((float)(1), (float)(1));
                ExitButton.A(global::App.Display.Font.Palette.ByH);
                ExitButton.C(global::StringResources.StringTable.BXI());
            }
            else
            {
                succeeded = false;
            }
            StatusLabel = panel.Bm().A(
                    global::StringResources.StringTable.bhG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.bhg(),
                    (float)(465), (float)(217.5), (float)(75), (float)(25));
            // StatusLabel gets neither E(true) nor C(bhH) in this layout.
            if (StatusLabel != null)
            {
                StatusLabel.a(global::StringResources.StringTable.GetString334());
                StatusLabel.B((float)(1), (float)(1), (float)(1), (float)(0.7));
                StatusLabel.b((float)(0.75), (float)(0.9));
                StatusLabel.A(global::App.Display.Font.Palette.ByH);
            }
            else
            {
                succeeded = false;
            }
            FooterLabel = panel.Bm().A(
                    global::StringResources.StringTable.wG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString278(),
                    (float)(435), (float)(380), (float)(60), (float)(20));
            if (FooterLabel != null)
            {

                FooterLabel.a(global::StringResources.StringTable.GetString334());
                FooterLabel.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                FooterLabel.b((float)(1), (float)(1));
                FooterLabel.A(global::App.Display.Font.Palette.ByH);
                FooterLabel.C(global::StringResources.StringTable.azT());
                // at() is the last call on FooterLabel, as in all non-desktop layouts.
                FooterLabel.at();
            }
            else
            {
                succeeded = false;
            }
            // Returns false after one BwW log when any control failed.
            if (!(succeeded))
            {
                Logger.h(global::StringResources.StringTable.BwW());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same sequence as the other Build*Page methods with TabletLandscape options and
        /// PopulateTabletLandscapeControls.
        /// </summary>
        public global::CardGame.Panel BuildTabletLandscapePage(global::CardGame.Page page)
        {
            this.Page = null;
            // Options match TabletPortrait except bPf 40 and bPg 440, again summing to 480.
            var options = new global::CardGame.Panel.PanelOptions()
            {
                bPe = global::CardGame.Panel.PanelKind.boy,
                bPF = (float)(0),
                bPf = (float)(40),
                bPG = (float)(640),
                bPg = (float)(440),
                bPH = global::CardGame.Panel.PanelAlignment.boX,
                bPh = true,
                bPI = false,
                bPi = true,
                bPj = global::StringResources.StringTable.Lv(),
                bPm = global::StringResources.StringTable.Lv(),
                bPn = null,
                bPK = global::StringResources.StringTable.Mq(),
                bPk = global::StringResources.StringTable.GetString334(),
                bPJ = global::StringResources.StringTable.bha(),
                bPM = global::StringResources.StringTable.wG(),
                bPN = null,
                bPO = global::StringResources.StringTable.bhB(),
                bPo = null,
                bPP = null
            };
            // The page receives the TabletLandscape constant before the panel is created.
            page.A(global::Layouts.DeviceProfile.Layout.TabletLandscape);
            this.Page = page.A(global::StringResources.StringTable.Bwp(), options);
            if (this.Page == null)
            {
                Logger.h(global::StringResources.StringTable.BwQ());
                return null;
            }
            this.Page.A((float)(1.0), (float)(1.0), (float)(1.0), (float)(0.8));
            this.Page.A((float)(1.0), (float)(1.0));
            this.Page.A(global::App.Display.Font.Palette.ByH);
            this.Page.B((float)(0.0), (float)(0.0));
            // A populate failure is logged and the panel is still returned.
            if (!(PopulateTabletLandscapeControls(this.Page)))
            {
                Logger.h(global::StringResources.StringTable.Bwq());
            }
            if (Screen != null && Screen.YO.aCx)
            {
                this.Page.A(true, false);
            }
            this.Page.A((global::CardGame.PageBase)this);
            return Page;
        }
        /// <summary>
        /// TabletLandscape controls: the same E(true) set as TabletPortrait. StatusLabel gets
        /// d(true) first, the only d call in any layout, and gets no C(bhH).
        /// </summary>
        public bool PopulateTabletLandscapeControls(global::CardGame.Panel panel)
        {
            // All nine fields are reset before the panel check.
            this.TitleLabel = null;
            this.PrimaryButton = null;
            this.SecondaryButton = null;
            this.TertiaryButton = null;
            this.QuaternaryButton = null;
            this.HelpButton = null;
            this.ExitButton = null;
            this.StatusLabel = null;
            this.FooterLabel = null;
            if (panel == null)
            {
                Logger.h(global::StringResources.StringTable.aCh());
                return false;
            }
            bool succeeded = true;
            TitleLabel = panel.Bm().A(
                    global::StringResources.StringTable.BXN(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.BGj(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(190), (float)(30), (float)(300), (float)(90));
            if (TitleLabel != null)
            {
                TitleLabel.a(global::StringResources.StringTable.GetString334());
                TitleLabel.B((float)(1), (float)(1), (float)(1), (float)(1));
                TitleLabel.b((float)(1), (float)(1));
                TitleLabel.A(global::App.Display.Font.Palette.ByH);
            }
            else
            {
                succeeded = false;
            }
            // PrimaryButton uses bhh and gets no call after its palette, as in TabletPortrait.
            PrimaryButton = panel.Bm().C(
                    global::StringResources.StringTable.bhb(),
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhh(),
                    (float)(97.5), (float)(120), (float)(445), (float)(200));
            if (PrimaryButton != null)
            {
                PrimaryButton.a(global::StringResources.StringTable.GetString334());
                PrimaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                PrimaryButton.b((float)(1), (float)(1));
                ((global::CardGame.TextBox)PrimaryButton).A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            SecondaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhC(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhc(),
                    (float)(100), (float)(170), (float)(180), (float)(35));
            if (SecondaryButton != null)
            {
                // E(true) is the first call, before a(GetString334), on the five controls from
                // SecondaryButton to ExitButton.
                SecondaryButton.E(true);
                SecondaryButton.a(global::StringResources.StringTable.GetString334());
                SecondaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                SecondaryButton.b((float)(1), (float)(1));
                SecondaryButton.A(global::App.Display.Font.Palette.Byh);
                SecondaryButton.C(global::StringResources.StringTable.bhD());
            }
            else
            {
                succeeded = false;
            }
            TertiaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhd(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(285), (float)(170), (float)(240), (float)(35));
            if (TertiaryButton != null)
            {
                TertiaryButton.E(true);
                TertiaryButton.a(global::StringResources.StringTable.GetString334());
                TertiaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                TertiaryButton.b((float)(1), (float)(1));
                TertiaryButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            QuaternaryButton = panel.Bm().A(
                    global::StringResources.StringTable.bhE(),
                    global::CardGame.TextBox.Slot.Slot2,
                    global::StringResources.StringTable.Mq(),
                    global::StringResources.StringTable.bhe(),
                    (float)(160), (float)(215), (float)(120), (float)(35));
            if (QuaternaryButton != null)
            {
                QuaternaryButton.E(true);
                QuaternaryButton.a(global::StringResources.StringTable.GetString334());
                QuaternaryButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                QuaternaryButton.b((float)(1), (float)(1));
                QuaternaryButton.A(global::App.Display.Font.Palette.Byh);
                QuaternaryButton.C(global::StringResources.StringTable.bhF());
            }
            else
            {
                succeeded = false;
            }
            HelpButton = panel.Bm().A(
                    global::StringResources.StringTable.bhf(),
                    global::CardGame.TextBox.Slot.Slot3,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString17(),
                    (float)(285), (float)(215), (float)(165), (float)(35));
            if (HelpButton != null)
            {
                HelpButton.E(true);
                HelpButton.a(global::StringResources.StringTable.GetString334());
                HelpButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                HelpButton.b((float)(1), (float)(1));
                HelpButton.A(global::App.Display.Font.Palette.Byg);
            }
            else
            {
                succeeded = false;
            }
            ExitButton = panel.Bm().A(
                    global::StringResources.StringTable.DX(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.BXh(),
                    (float)(270), (float)(270), (float)(100), (float)(35));
            if (ExitButton != null)
            {
                ExitButton.E(true);
                ExitButton.a(global::StringResources.StringTable.GetString334());
                ExitButton.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                ExitButton.b((float)(1), (float)(1));
                ExitButton.A(global::App.Display.Font.Palette.ByH);
                ExitButton.C(global::StringResources.StringTable.BXI());
            }
            else
            {
                succeeded = false;
            }
            StatusLabel = panel.Bm().A(
                    global::StringResources.StringTable.bhG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.bhg(),
                    (float)(460), (float)(219), (float)(60), (float)(30));
            if (StatusLabel != null)
            {
                // d(true) comes first, in the place where other layouts call E(true) or nothing.
                StatusLabel.d(true);
                StatusLabel.a(global::StringResources.StringTable.GetString334());
                StatusLabel.B((float)(1), (float)(1), (float)(1), (float)(0.7));
                StatusLabel.b((float)(0.75), (float)(0.9));
                StatusLabel.A(global::App.Display.Font.Palette.ByH);
            }
            else
            {
                succeeded = false;
            }
            FooterLabel = panel.Bm().A(
                    global::StringResources.StringTable.wG(),
                    global::CardGame.TextBox.Slot.Slot1,
                    global::StringResources.StringTable.Lv(),
                    global::StringResources.StringTable.GetString278(),
                    (float)(435), (float)(380), (float)(60), (float)(20));
            if (FooterLabel != null)
            {
                FooterLabel.a(global::StringResources.StringTable.GetString334());
                FooterLabel.B((float)(1), (float)(1), (float)(1), (float)(0.8));
                FooterLabel.b((float)(1), (float)(1));
                FooterLabel.A(global::App.Display.Font.Palette.ByH);
                FooterLabel.C(global::StringResources.StringTable.azT());
                // at() ends the FooterLabel styling, matching the other non-desktop layouts.
                FooterLabel.at();
            }
            else
            {
                succeeded = false;
            }
            // The same aggregated failure check and BwW log as the other populate methods.
            if (!(succeeded))
            {
                Logger.h(global::StringResources.StringTable.BwW());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Nulls Root, Page and the nine control fields but leaves Screen and aJR untouched. The
        /// constructors clear Screen themselves before calling this method, and a later BindContext
        /// or build call refills the cleared fields.
        /// </summary>
        public override void ClearControls()
        {
            this.Root = null;
            this.Page = null;
            this.TitleLabel = null;
            this.PrimaryButton = null;
            this.SecondaryButton = null;
            this.TertiaryButton = null;
            this.QuaternaryButton = null;
            this.HelpButton = null;
            this.ExitButton = null;
            this.StatusLabel = null;
            this.FooterLabel = null;
        }
    }
}
