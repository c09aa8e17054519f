/*
 * Builds one screen page: a single dialog panel holding sixteen text boxes and one shape, placed
 * differently for desktop and for phone and tablet in portrait and landscape. TryBuildPage passes
 * the request to BuildRoot. BuildRoot picks a page factory, creates the root page and calls one
 * Create*Scene method based on the request's layout. Each Create*Scene fills panel options,
 * creates and styles the panel, then calls its matching Build*Elements method, which refills every
 * control field. ApplyLayout reruns a Build*Elements method on a panel the caller already holds,
 * without creating a page or a panel.
 */
using App.Packing;
using CardGame;
using Layouts;
using StringResources;
using Palette = App.Display.Font.Palette;
namespace App.Layouts
{
    /// <summary>
    /// The public fields hold the controls from the most recent build and are shared by all five
    /// layout builders. Each builder resets them before adding its own, so only one layout's
    /// controls are referenced at a time.
    /// </summary>
    public class LayoutScreen : PageBase
    {
        /// <summary>
        /// Profile of the bound game. It is null when no game was bound, and then each Create*Scene
        /// skips the layout-bounds overlay instead of reading its options.
        /// </summary>
        public DeviceProfile Device = null;
        /// <summary>
        /// Root page from the last BuildRoot call. BuildRoot resets it at its start and assigns it
        /// only after the page exists, so any failed build leaves it null.
        /// </summary>
        public Page RootPanel = null;
        /// <summary>
        /// Dialog panel made by the last Create*Scene call. Each Create*Scene resets it to null
        /// first, so a failed CreatePanel leaves it null rather than pointing at an earlier
        /// layout's panel.
        /// </summary>
        public Panel Scene = null;
        /// <summary>
        /// The only shape control; every other element field is a text box. It is reset with them
        /// at the start of each Build*Elements call, so it is null whenever the latest AddShape
        /// returned null.
        /// </summary>
        public ShapeControl HeaderBox = null;
        /// <summary>
        /// Row controls come in sets: ButtonOne, LabelOne and BadgeOne share row one in every
        /// layout, and rows two and three follow the same pattern. Rows four and five have no badge
        /// of their own; BadgeThree sits between rows three and four in all five layouts.
        /// </summary>
        public CardGame.TextBox ButtonOne = null;
        public CardGame.TextBox LabelOne = null;
        public CardGame.TextBox BadgeOne = null;
        public CardGame.TextBox ButtonTwo = null;
        public CardGame.TextBox LabelTwo = null;
        public CardGame.TextBox BadgeTwo = null;
        public CardGame.TextBox ButtonThree = null;
        public CardGame.TextBox LabelThree = null;
        public CardGame.TextBox ButtonFour = null;
        public CardGame.TextBox LabelFour = null;
        public CardGame.TextBox BadgeThree = null;
        public CardGame.TextBox ButtonFive = null;
        public CardGame.TextBox LabelFive = null;
        /// <summary>
        /// FooterLabel uses the same string, FooterLabelName(), as both its control name and its
        /// displayed text in every layout.
        /// </summary>
        public CardGame.TextBox FooterLabel = null;
        public CardGame.TextBox FooterButton = null;
        /// <summary>
        /// BackgroundImage is added as a text box with its own font, BackgroundImageFont(). It is
        /// the only element drawn at alpha 1; the others use 0.8 or 0.7.
        /// </summary>
        public CardGame.TextBox BackgroundImage = null;

        /// <summary>
        /// Device is cleared before anything else so it is null unless a game is bound. Each
        /// Create*Scene method reads Device.Options only while it is set.
        /// </summary>
        public LayoutScreen(PageRequest request, HostContext context) : base(request, context)
        {
            Device = null;
            // ClearControls runs before binding so RootPanel, Scene and every element field start
            // null. Nothing is built until TryBuildPage or BuildRoot is called.
            ClearControls();
            // This calls the class's own BindContext, which asserts that the context also has a
            // game and then sets CurrentGame and Device.
            if (context != null)
                BindContext(context);

            // When the context is null, binding is skipped, and this check is the only place
            // Device can be filled, from CurrentGame if it is already set. After a successful bind
            // it repeats the assignment BindContext made.
            if (CurrentGame != null)
                Device = CurrentGame.Profile;
        }

        /// <summary>
        /// Same sequence as the request-taking constructor, but the base is built from the context
        /// alone, without a PageRequest.
        /// </summary>
        public LayoutScreen(HostContext context) : base(context)
        {
            Device = null;
            ClearControls();
            if (context != null)
                BindContext(context);

            if (CurrentGame != null)
                Device = CurrentGame.Profile;
        }

        /// <summary>
        /// Binds the base first, then reads the game from the context into CurrentGame and its
        /// Profile into Device. Device is therefore always taken from the same game CurrentGame now
        /// holds.
        /// </summary>
        public void BindContext(HostContext context)
        {
            // Checks both the context and its game because the lines below call GetGame() and read
            // Profile from the result.
            Logger.Assert(context != null && context.GetGame() != null, StringTable.GetString17());
            base.BindContext(context);
            // CurrentGame is assigned from the context right after base binding, so it matches the
            // context's game regardless of what it held before.
            CurrentGame = context.GetGame();
            // Device is set here, before any scene is built; the Create*Scene methods consult
            // Device.Options for the bounds overlay.
            Device = CurrentGame.Profile;
        }

        /// <summary>
        /// Binds this screen to the context and then attaches it with args. It returns whatever
        /// Attach reports.
        /// </summary>
        public bool BindAndAttach(HostContext context, ActionArgs args)
        {
            // This assert checks only the context; BindContext below asserts again and also checks
            // the game.
            Logger.Assert(context != null, StringTable.GetString17());
            BindContext(context);
            // Attach runs after binding, so the context sees this screen with CurrentGame and
            // Device already set.
            return context.Attach(args, this);
        }

        /// <summary>
        /// Data changes cause no work on this screen; controls change only when a layout is
        /// rebuilt.
        /// </summary>
        public override void OnDataChanged(object data)
        {
        }

        /// <summary>
        /// No per-update work: the controls are static once a Build*Elements call has placed them.
        /// </summary>
        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Input events are ignored here; control commands are set on individual elements by the
        /// builders.
        /// </summary>
        public override void OnEvent(InputEvent input)
        {
        }

        /// <summary>
        /// Returns false for every control and edit record, so this screen consumes no control
        /// event.
        /// </summary>
        public override bool OnControlEvent(CardGame.TextBox element, TextBox.EditRecord record)
        {
            return false;
        }

        /// <summary>
        /// Builds through BuildRoot with the request's own factory and turns BuildRoot's
        /// page-or-null result into true or false. The built page is kept in RootPanel, not
        /// returned.
        /// </summary>
        public override bool TryBuildPage(PageRequest request)
        {
            // A null request is rejected here, before request.GetFactory() would be called on it.
            if (request == null)
            {
                Logger.Error(StringTable.GetString313());
                return false;
            }

            // If the request's factory is null, BuildRoot falls back to request.GetFactory(), gets
            // null again, logs the no-factory error and returns null, so this method returns
            // false.
            if (BuildRoot(request, request.GetFactory()) == null)
                return false;

            return true;
        }

        /// <summary>
        /// Creates the root page and builds the scene for the request's layout into it. A non-null
        /// factory argument wins; a null one falls back to the request's factory. Returns the page
        /// and stores it in RootPanel, or logs an error and returns null when the request, the
        /// factory or the created page is missing.
        /// </summary>
        public Page BuildRoot(PageRequest request, PageFactory factory)
        {
            // Cleared first so every early return leaves RootPanel null rather than holding the
            // previous page.
            RootPanel = null;
            if (request == null)
            {
                Logger.Error(StringTable.GetString313());
                return null;
            }

            // Example: BuildRoot(request, null) with a request whose factory is set uses that
            // factory. BuildRoot(request, f) uses f even if the request carries a different one.
            PageFactory selectedFactory;
            if (factory != null)
            {
                selectedFactory = factory;
            }
            else
            {
                selectedFactory = request.GetFactory();
                if (selectedFactory == null)
                {
                    Logger.Error(StringTable.NoFactoryText());
                    return null;
                }
            }

            // The page is created under RootPageName(); the scene panel inside it is created later
            // under SceneName().
            Page page = selectedFactory.CreatePage(StringTable.RootPageName());
            if (page != null)
            {
                bool built = false;
                // The page takes the request's layout here. Each Create*Scene sets the page layout
                // again: CreateDesktopScene sets Desktop, and the others set the same value this
                // branch matched.
                page.SetLayout(request.GetLayout());
                // Each layout value is tested by its own if. For example, TabletLandscape fails
                // the first four tests, calls CreateTabletLandscapeScene and sets built.
                if (request.GetLayout() == DeviceProfile.Layout.Default)
                {
                    // The Create*Scene result is not checked. The page is stored and returned even
                    // when its scene could not be created, and Scene is then null.
                    CreateDesktopScene(page);
                    built = true;
                }

                if (request.GetLayout() == DeviceProfile.Layout.PhonePortrait)
                {
                    CreatePhonePortraitScene(page);
                    built = true;
                }

                if (request.GetLayout() == DeviceProfile.Layout.PhoneLandscape)
                {
                    CreatePhoneLandscapeScene(page);
                    built = true;
                }

                if (request.GetLayout() == DeviceProfile.Layout.TabletPortrait)
                {
                    CreateTabletPortraitScene(page);
                    built = true;
                }

                if (request.GetLayout() == DeviceProfile.Layout.TabletLandscape)
                {
                    CreateTabletLandscapeScene(page);
                    built = true;
                }

                // Any layout value not tested above falls back to the desktop scene, so every
                // created page gets one scene-building attempt.
                if (!built)
                {
                    CreateDesktopScene(page);
                    built = true;
                }
            }
            else
            {
                // Reached when the factory returns no page; RootPanel stays null from the reset at
                // the top.
                Logger.Error(StringTable.RootPageFailedText());
                return null;
            }

            // Only reached with a non-null page; it is stored whatever the scene outcome.
            RootPanel = page;
            return page;
        }

        /// <summary>
        /// Rebuilds the controls for a layout inside an existing panel. It does not create a page
        /// or panel, and it does not change the panel's options, layout, handler or bounds overlay.
        /// The dispatch mirrors BuildRoot and has the same desktop fallback.
        /// </summary>
        public bool ApplyLayout(DeviceProfile.Layout layout, Panel panel)
        {
            // A null panel is the only case that returns false; the warning is logged with a null
            // message.
            if (panel == null)
            {
                Logger.Warn(null);
                return false;
            }

            // built is set whenever a builder runs, not from the builder's result. A builder that
            // failed to add some elements still leaves this method returning true, with the failed
            // fields null.
            bool built = false;
            if (layout == DeviceProfile.Layout.Default)
            {
                BuildDesktopElements(panel);
                built = true;
            }

            if (layout == DeviceProfile.Layout.PhonePortrait)
            {
                BuildPhonePortraitElements(panel);
                built = true;
            }

            if (layout == DeviceProfile.Layout.PhoneLandscape)
            {
                BuildPhoneLandscapeElements(panel);
                built = true;
            }

            if (layout == DeviceProfile.Layout.TabletPortrait)
            {
                BuildTabletPortraitElements(panel);
                built = true;
            }

            if (layout == DeviceProfile.Layout.TabletLandscape)
            {
                BuildTabletLandscapeElements(panel);
                built = true;
            }

            // Unmatched layout values get the desktop element positions, matching BuildRoot's
            // fallback.
            if (!built)
            {
                BuildDesktopElements(panel);
                built = true;
            }

            // Always true here, since every path above sets built.
            return built;
        }

        /// <summary>
        /// Creates the desktop dialog panel on the page and fills it. The options describe a fixed
        /// 640 by 480 pixel panel that neither fits to the screen nor keeps its aspect. After
        /// creation the panel is styled, populated and optionally outlined, and this screen is set
        /// as its handler.
        /// </summary>
        public Panel CreateDesktopScene(Page page)
        {
            // Cleared first so a failed CreatePanel leaves Scene null.
            Scene = null;
            // Left 0 to Right 640 and Top 0 to Bottom 480, with Alignment set to Pixels, give the
            // full 640 by 480 area. Desktop shares its header settings (HeaderText, ButtonFont,
            // HeaderCommand) with the tablet scenes. The close control is named after the footer
            // button in every layout.
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Dialog,
                Top = 0,
                Bottom = 480,
                FitToScreen = false,
                KeepAspect = false,
                FontName = StringTable.LabelFont(),
                StyleName = StringTable.GetString334(),
                TextFontName = StringTable.LabelFont(),
                Title = null,
                BackgroundName = StringTable.SceneBackground(),
                Left = 0,
                Right = 640,
                Alignment = Panel.PanelAlignment.Pixels,
                Scrollable = false,
                HeaderName = StringTable.HeaderText(),
                HeaderFontName = StringTable.ButtonFont(),
                CloseName = StringTable.FooterButtonName(),
                CloseText = null,
                HeaderCommand = StringTable.HeaderCommand(),
                Data = null
            };

            // Sets Layout.Desktop on the page, replacing the layout value BuildRoot copied from
            // the request.
            page.SetLayout(DeviceProfile.Layout.Desktop);
            Scene = page.CreatePanel(StringTable.SceneName(), options);
            if (Scene == null)
            {
                Logger.Error(StringTable.SceneFailedText());
                return null;
            }

            // Panel-level style: white at alpha 0.8, unit scale, Normal palette, placed at the
            // origin. All five scenes use these same values.
            Scene.SetColor(1, 1, 1, 0.8f);
            Scene.SetScale(1, 1);
            Scene.SetPalette(Palette.Normal);
            Scene.SetPosition(0, 0);
            // A partial element build is logged but does not abort. The scene is still returned
            // and still gets its handler, and the failed elements stay null.
            if (BuildDesktopElements(Scene) == false)
            {
                Logger.Error(StringTable.SceneElementsFailedText());
            }

            // Device is null when no game was bound, so the overlay check stops before reading
            // Options. Desktop passes true for both ShowBounds flags; every other layout passes
            // false for the second.
            if (Device != null && Device.Options.ShowLayoutBounds)
            {
                Scene.ShowBounds(true, true);
            }

            // The handler is set last, after the elements exist. The early null return above skips
            // it.
            Scene.SetHandler(this);
            return Scene;
        }

        /// <summary>
        /// Adds all seventeen desktop elements to the panel and assigns each to its field. Returns
        /// true only when every add succeeded.
        /// </summary>
        public bool BuildDesktopElements(Panel panel)
        {
            // Every element field is reset before the null check. After a null panel, or an add
            // that fails, the matching fields are null rather than holding controls from another
            // layout or panel.
            HeaderBox = null;
            ButtonOne = null;
            LabelOne = null;
            BadgeOne = null;
            ButtonTwo = null;
            LabelTwo = null;
            BadgeTwo = null;
            ButtonThree = null;
            LabelThree = null;
            ButtonFour = null;
            LabelFour = null;
            BadgeThree = null;
            ButtonFive = null;
            LabelFive = null;
            FooterLabel = null;
            FooterButton = null;
            BackgroundImage = null;
            // With a null panel, all fields stay null and nothing is added.
            if (panel == null)
            {
                Logger.Error(StringTable.NoSceneText());
                return false;
            }

            // complete only ever goes from true to false. A failed add does not stop the later
            // adds, so one missing element still leaves the rest built.
            bool complete = true;
            // The four numbers line up as left, top, width and height: ButtonOne at 145 with width
            // 115 ends at 260, and LabelOne starts at 265. The header box is centred, (640 - 370)
            // / 2 = 135, and spans y 145 to 435, enclosing the rows and the footer.
            HeaderBox = panel.GetElements().AddShape(StringTable.HeaderBoxName(), StringTable.LabelFont(), StringTable.HeaderText(), 135, 145, 370, 290);
            if (HeaderBox != null)
            {
                HeaderBox.SetStyle(StringTable.GetString334());
                HeaderBox.SetColor(1, 1, 1, 0.8f);
                HeaderBox.SetScale(1, 1);
                HeaderBox.SetPalette(Palette.Field);
                // Only the desktop header box uses HeaderText, LabelFont and HeaderCommand. The
                // other layouts give it HeaderBoxText, ButtonFont and HeaderBoxCommand.
                HeaderBox.SetCommand(StringTable.HeaderCommand());
            }
            else
            {
                complete = false;
            }

            // Row one: a button in Slot2 with the button font and Label palette, a value label in
            // Slot3 with the Field palette, and a badge in Slot1 with the Normal palette. Each
            // later row repeats this pattern.
            ButtonOne = panel.GetElements().AddText(StringTable.ButtonOneName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonOneText(), 145, 185, 115, 30);
            if (ButtonOne != null)
            {
                ButtonOne.SetStyle(StringTable.GetString334());
                ButtonOne.SetColor(1, 1, 1, 0.8f);
                ButtonOne.SetScale(1, 1);
                ButtonOne.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            // LabelOne to LabelFour start with GetString17() as text, the same string passed to
            // the binding asserts. LabelFive gets its own text instead.
            LabelOne = panel.GetElements().AddText(StringTable.LabelOneName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 265, 185, 145, 30);
            if (LabelOne != null)
            {
                LabelOne.SetStyle(StringTable.GetString334());
                LabelOne.SetColor(1, 1, 1, 0.8f);
                LabelOne.SetScale(1, 1);
                LabelOne.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // The badge's x of 420 is 10 units past the label's right edge, 265 + 145 = 410. Its y
            // of 190 is 5 units below the row at 185.
            BadgeOne = panel.GetElements().AddText(StringTable.BadgeOneName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 420, 190, 60, 25);
            if (BadgeOne != null)
            {
                // Only the desktop badges are outlined. All three use alpha 0.7, a 0.75 by 0.9
                // scale and BadgeCommand.
                BadgeOne.SetOutlined(true);
                BadgeOne.SetStyle(StringTable.GetString334());
                BadgeOne.SetColor(1, 1, 1, 0.7f);
                BadgeOne.SetScale(0.75f, 0.9f);
                BadgeOne.SetPalette(Palette.Normal);
                BadgeOne.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            // Rows sit at y 185, 225, 265, 300 and 340, so the steps are 40, 40, 35 and 40.
            ButtonTwo = panel.GetElements().AddText(StringTable.ButtonTwoName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonTwoText(), 145, 225, 115, 30);
            if (ButtonTwo != null)
            {
                ButtonTwo.SetStyle(StringTable.GetString334());
                ButtonTwo.SetColor(1, 1, 1, 0.8f);
                ButtonTwo.SetScale(1, 1);
                ButtonTwo.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelTwo = panel.GetElements().AddText(StringTable.LabelTwoName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 265, 225, 145, 30);
            if (LabelTwo != null)
            {
                LabelTwo.SetStyle(StringTable.GetString334());
                LabelTwo.SetColor(1, 1, 1, 0.8f);
                LabelTwo.SetScale(1, 1);
                LabelTwo.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            BadgeTwo = panel.GetElements().AddText(StringTable.BadgeTwoName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 420, 230, 60, 25);
            if (BadgeTwo != null)
            {
                BadgeTwo.SetOutlined(true);
                BadgeTwo.SetStyle(StringTable.GetString334());
                BadgeTwo.SetColor(1, 1, 1, 0.7f);
                BadgeTwo.SetScale(0.75f, 0.9f);
                BadgeTwo.SetPalette(Palette.Normal);
                BadgeTwo.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            // ButtonThree and ButtonFour are the only row buttons given a command. ButtonOne,
            // ButtonTwo and ButtonFive get none in any layout.
            ButtonThree = panel.GetElements().AddText(StringTable.ButtonThreeName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonThreeText(), 145, 265, 115, 30);
            if (ButtonThree != null)
            {
                ButtonThree.SetStyle(StringTable.GetString334());
                ButtonThree.SetColor(1, 1, 1, 0.8f);
                ButtonThree.SetScale(1, 1);
                ButtonThree.SetPalette(Palette.Label);
                ButtonThree.SetCommand(StringTable.ButtonThreeCommand());
            }
            else
            {
                complete = false;
            }

            LabelThree = panel.GetElements().AddText(StringTable.LabelThreeName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 265, 265, 145, 30);
            if (LabelThree != null)
            {
                LabelThree.SetStyle(StringTable.GetString334());
                LabelThree.SetColor(1, 1, 1, 0.8f);
                LabelThree.SetScale(1, 1);
                LabelThree.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            ButtonFour = panel.GetElements().AddText(StringTable.ButtonFourName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFourText(), 145, 300, 115, 30);
            if (ButtonFour != null)
            {
                ButtonFour.SetStyle(StringTable.GetString334());
                ButtonFour.SetColor(1, 1, 1, 0.8f);
                ButtonFour.SetScale(1, 1);
                ButtonFour.SetPalette(Palette.Label);
                ButtonFour.SetCommand(StringTable.ButtonFourCommand());
            }
            else
            {
                complete = false;
            }

            LabelFour = panel.GetElements().AddText(StringTable.LabelFourName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 265, 300, 145, 30);
            if (LabelFour != null)
            {
                LabelFour.SetStyle(StringTable.GetString334());
                LabelFour.SetColor(1, 1, 1, 0.8f);
                LabelFour.SetScale(1, 1);
                LabelFour.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // BadgeThree at y 285 lies between row three (265) and row four (300).
            BadgeThree = panel.GetElements().AddText(StringTable.BadgeThreeName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 420, 285, 60, 25);
            if (BadgeThree != null)
            {
                BadgeThree.SetOutlined(true);
                BadgeThree.SetStyle(StringTable.GetString334());
                BadgeThree.SetColor(1, 1, 1, 0.7f);
                BadgeThree.SetScale(0.75f, 0.9f);
                BadgeThree.SetPalette(Palette.Normal);
                BadgeThree.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            ButtonFive = panel.GetElements().AddText(StringTable.ButtonFiveName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFiveText(), 145, 340, 115, 30);
            if (ButtonFive != null)
            {
                ButtonFive.SetStyle(StringTable.GetString334());
                ButtonFive.SetColor(1, 1, 1, 0.8f);
                ButtonFive.SetScale(1, 1);
                ButtonFive.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            // LabelFive is the only label in Slot7 and the only one with its own text,
            // LabelFiveText(), in every layout.
            LabelFive = panel.GetElements().AddText(StringTable.LabelFiveName(), TextBox.Slot.Slot7, StringTable.LabelFont(), StringTable.LabelFiveText(), 265, 340, 145, 30);
            if (LabelFive != null)
            {
                LabelFive.SetStyle(StringTable.GetString334());
                LabelFive.SetColor(1, 1, 1, 0.8f);
                LabelFive.SetScale(1, 1);
                LabelFive.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // The x of 270 with width 100 centres FooterLabel, (640 - 100) / 2 = 270, and every
            // layout centres it the same way. Only on desktop does it get a command,
            // FooterLabelCommand.
            FooterLabel = panel.GetElements().AddText(StringTable.FooterLabelName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.FooterLabelName(), 270, 390, 100, 30);
            if (FooterLabel != null)
            {
                FooterLabel.SetStyle(StringTable.GetString334());
                FooterLabel.SetColor(1, 1, 1, 0.8f);
                FooterLabel.SetScale(1, 1);
                FooterLabel.SetPalette(Palette.Normal);
                FooterLabel.SetCommand(StringTable.FooterLabelCommand());
            }
            else
            {
                complete = false;
            }

            // FooterButton shows GetString278(). Its name, FooterButtonName(), is also the
            // CloseName in every layout's panel options.
            FooterButton = panel.GetElements().AddText(StringTable.FooterButtonName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.GetString278(), 420, 390, 60, 30);
            if (FooterButton != null)
            {
                FooterButton.SetStyle(StringTable.GetString334());
                FooterButton.SetColor(1, 1, 1, 0.8f);
                FooterButton.SetScale(1, 1);
                FooterButton.SetPalette(Palette.Normal);
                FooterButton.SetCommand(StringTable.FooterButtonCommand());
            }
            else
            {
                complete = false;
            }

            // BackgroundImage is centred, (640 - 300) / 2 = 170, and spans y 15 to 105, above the
            // header box that starts at 145.
            BackgroundImage = panel.GetElements().AddText(StringTable.BackgroundImageName(), TextBox.Slot.Slot1, StringTable.BackgroundImageFont(), StringTable.GetString17(), 170, 15, 300, 90);
            if (BackgroundImage != null)
            {
                BackgroundImage.SetStyle(StringTable.GetString334());
                BackgroundImage.SetColor(1, 1, 1, 1);
                BackgroundImage.SetScale(1, 1);
                BackgroundImage.SetPalette(Palette.Normal);
            }
            else
            {
                complete = false;
            }

            // One aggregate error is logged for any number of missing elements. Which ones failed
            // shows only as null fields.
            if (complete == false)
            {
                Logger.Error(StringTable.ElementsFailedText());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same steps as CreateDesktopScene with a different options block and a
        /// PhonePortrait page layout.
        /// </summary>
        public Panel CreatePhonePortraitScene(Page page)
        {
            Scene = null;
            // The panel spans y 50 to 430, 380 units tall, and fits to the screen while keeping
            // its aspect. Both phone scenes use CompactHeaderText with LabelFont and
            // CompactHeaderCommand for the header.
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Dialog,
                Top = 50,
                Bottom = 430,
                FitToScreen = true,
                KeepAspect = true,
                FontName = StringTable.LabelFont(),
                StyleName = StringTable.GetString334(),
                TextFontName = StringTable.LabelFont(),
                Title = null,
                BackgroundName = StringTable.SceneBackground(),
                Left = 0,
                Right = 640,
                Alignment = Panel.PanelAlignment.Pixels,
                Scrollable = false,
                HeaderName = StringTable.CompactHeaderText(),
                HeaderFontName = StringTable.LabelFont(),
                CloseName = StringTable.FooterButtonName(),
                CloseText = null,
                HeaderCommand = StringTable.CompactHeaderCommand(),
                Data = null
            };

            // Sets PhonePortrait, which matches the value BuildRoot already set before dispatching
            // here.
            page.SetLayout(DeviceProfile.Layout.PhonePortrait);
            Scene = page.CreatePanel(StringTable.SceneName(), options);
            if (Scene == null)
            {
                Logger.Error(StringTable.SceneFailedText());
                return null;
            }

            Scene.SetColor(1, 1, 1, 0.8f);
            Scene.SetScale(1, 1);
            Scene.SetPalette(Palette.Normal);
            Scene.SetPosition(0, 0);
            // A partial element build is logged, but the scene is still returned with its handler
            // set.
            if (BuildPhonePortraitElements(Scene) == false)
            {
                Logger.Error(StringTable.SceneElementsFailedText());
            }

            if (Device != null && Device.Options.ShowLayoutBounds)
            {
                // The second ShowBounds flag is false here, as in all phone and tablet scenes.
                Scene.ShowBounds(true, false);
            }

            // The handler is set only on the success path, after elements and overlay.
            Scene.SetHandler(this);
            return Scene;
        }

        /// <summary>
        /// Adds the phone portrait elements. Rows are 45 high, buttons 185 wide and labels 305
        /// wide. Most text controls auto-size; ButtonFour and LabelFour do not.
        /// </summary>
        public bool BuildPhonePortraitElements(Panel panel)
        {
            HeaderBox = null;
            ButtonOne = null;
            LabelOne = null;
            BadgeOne = null;
            ButtonTwo = null;
            LabelTwo = null;
            BadgeTwo = null;
            ButtonThree = null;
            LabelThree = null;
            ButtonFour = null;
            LabelFour = null;
            BadgeThree = null;
            ButtonFive = null;
            LabelFive = null;
            FooterLabel = null;
            FooterButton = null;
            BackgroundImage = null;
            if (panel == null)
            {
                Logger.Error(StringTable.NoSceneText());
                return false;
            }

            bool complete = true;
            // The header box here is small, 82.5 by 45 at (25, 340). It is auto-sized and pinned
            // with FixPosition, and uses HeaderBoxText and HeaderBoxCommand.
            HeaderBox = panel.GetElements().AddShape(StringTable.HeaderBoxName(), StringTable.ButtonFont(), StringTable.HeaderBoxText(), 25, 340, 82.5f, 45);
            if (HeaderBox != null)
            {
                HeaderBox.SetAutoSize(true);
                HeaderBox.SetStyle(StringTable.GetString334());
                HeaderBox.SetColor(1, 1, 1, 0.8f);
                HeaderBox.SetScale(1, 1);
                HeaderBox.SetPalette(Palette.Field);
                HeaderBox.SetCommand(StringTable.HeaderBoxCommand());
                HeaderBox.FixPosition();
            }
            else
            {
                complete = false;
            }

            // Buttons start at x 15 and are 185 wide, so labels begin at 200 and end at 505;
            // badges start at 515.
            ButtonOne = panel.GetElements().AddText(StringTable.ButtonOneName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonOneText(), 15, 20, 185, 45);
            if (ButtonOne != null)
            {
                ButtonOne.SetAutoSize(true);
                ButtonOne.SetStyle(StringTable.GetString334());
                ButtonOne.SetColor(1, 1, 1, 0.8f);
                ButtonOne.SetScale(1, 1);
                ButtonOne.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelOne = panel.GetElements().AddText(StringTable.LabelOneName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 200, 20, 305, 45);
            if (LabelOne != null)
            {
                LabelOne.SetAutoSize(true);
                LabelOne.SetStyle(StringTable.GetString334());
                LabelOne.SetColor(1, 1, 1, 0.8f);
                LabelOne.SetScale(1, 1);
                LabelOne.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // BadgeOne keeps alpha 0.7 and a 0.75 by 0.9 scale but is neither outlined nor
            // auto-sized. BadgeTwo and BadgeThree below use alpha 0.8 and unit scale.
            BadgeOne = panel.GetElements().AddText(StringTable.BadgeOneName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 515, 20, 110, 39);
            if (BadgeOne != null)
            {
                BadgeOne.SetStyle(StringTable.GetString334());
                BadgeOne.SetColor(1, 1, 1, 0.7f);
                BadgeOne.SetScale(0.75f, 0.9f);
                BadgeOne.SetPalette(Palette.Normal);
                BadgeOne.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            // Rows sit at y 20, 80, 140, 190 and 255, so the steps are 60, 60, 50 and 65.
            ButtonTwo = panel.GetElements().AddText(StringTable.ButtonTwoName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonTwoText(), 15, 80, 185, 45);
            if (ButtonTwo != null)
            {
                ButtonTwo.SetAutoSize(true);
                ButtonTwo.SetStyle(StringTable.GetString334());
                ButtonTwo.SetColor(1, 1, 1, 0.8f);
                ButtonTwo.SetScale(1, 1);
                ButtonTwo.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelTwo = panel.GetElements().AddText(StringTable.LabelTwoName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 200, 80, 305, 45);
            if (LabelTwo != null)
            {
                LabelTwo.SetAutoSize(true);
                LabelTwo.SetStyle(StringTable.GetString334());
                LabelTwo.SetColor(1, 1, 1, 0.8f);
                LabelTwo.SetScale(1, 1);
                LabelTwo.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // BadgeTwo sits at y 85, 5 below its row, while BadgeOne shares row one's y of 20.
            BadgeTwo = panel.GetElements().AddText(StringTable.BadgeTwoName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 515, 85, 110, 39);
            if (BadgeTwo != null)
            {
                BadgeTwo.SetStyle(StringTable.GetString334());
                BadgeTwo.SetColor(1, 1, 1, 0.8f);
                BadgeTwo.SetScale(1, 1);
                BadgeTwo.SetPalette(Palette.Normal);
                BadgeTwo.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            ButtonThree = panel.GetElements().AddText(StringTable.ButtonThreeName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonThreeText(), 15, 140, 185, 45);
            if (ButtonThree != null)
            {
                ButtonThree.SetAutoSize(true);
                ButtonThree.SetStyle(StringTable.GetString334());
                ButtonThree.SetColor(1, 1, 1, 0.8f);
                ButtonThree.SetScale(1, 1);
                ButtonThree.SetPalette(Palette.Label);
                ButtonThree.SetCommand(StringTable.ButtonThreeCommand());
            }
            else
            {
                complete = false;
            }

            LabelThree = panel.GetElements().AddText(StringTable.LabelThreeName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 200, 140, 305, 45);
            if (LabelThree != null)
            {
                LabelThree.SetAutoSize(true);
                LabelThree.SetStyle(StringTable.GetString334());
                LabelThree.SetColor(1, 1, 1, 0.8f);
                LabelThree.SetScale(1, 1);
                LabelThree.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // ButtonFour and LabelFour are the row controls left without SetAutoSize here, as in
            // every non-desktop layout.
            ButtonFour = panel.GetElements().AddText(StringTable.ButtonFourName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFourText(), 15, 190, 185, 45);
            if (ButtonFour != null)
            {
                ButtonFour.SetStyle(StringTable.GetString334());
                ButtonFour.SetColor(1, 1, 1, 0.8f);
                ButtonFour.SetScale(1, 1);
                ButtonFour.SetPalette(Palette.Label);
                ButtonFour.SetCommand(StringTable.ButtonFourCommand());
            }
            else
            {
                complete = false;
            }

            LabelFour = panel.GetElements().AddText(StringTable.LabelFourName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 200, 190, 305, 45);
            if (LabelFour != null)
            {
                LabelFour.SetStyle(StringTable.GetString334());
                LabelFour.SetColor(1, 1, 1, 0.8f);
                LabelFour.SetScale(1, 1);
                LabelFour.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // BadgeThree at y 169 lies between row three (140) and row four (190).
            BadgeThree = panel.GetElements().AddText(StringTable.BadgeThreeName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 515, 169, 110, 39);
            if (BadgeThree != null)
            {
                BadgeThree.SetStyle(StringTable.GetString334());
                BadgeThree.SetColor(1, 1, 1, 0.8f);
                BadgeThree.SetScale(1, 1);
                BadgeThree.SetPalette(Palette.Normal);
                BadgeThree.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            ButtonFive = panel.GetElements().AddText(StringTable.ButtonFiveName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFiveText(), 15, 255, 185, 45);
            if (ButtonFive != null)
            {
                ButtonFive.SetAutoSize(true);
                ButtonFive.SetStyle(StringTable.GetString334());
                ButtonFive.SetColor(1, 1, 1, 0.8f);
                ButtonFive.SetScale(1, 1);
                ButtonFive.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelFive = panel.GetElements().AddText(StringTable.LabelFiveName(), TextBox.Slot.Slot7, StringTable.LabelFont(), StringTable.LabelFiveText(), 200, 255, 305, 45);
            if (LabelFive != null)
            {
                LabelFive.SetAutoSize(true);
                LabelFive.SetStyle(StringTable.GetString334());
                LabelFive.SetColor(1, 1, 1, 0.8f);
                LabelFive.SetScale(1, 1);
                LabelFive.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // FooterLabel is centred, (640 - 200) / 2 = 220, on the footer line at y 375. It
            // auto-sizes and has no command.
            FooterLabel = panel.GetElements().AddText(StringTable.FooterLabelName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.FooterLabelName(), 220, 375, 200, 45);
            if (FooterLabel != null)
            {
                FooterLabel.SetAutoSize(true);
                FooterLabel.SetStyle(StringTable.GetString334());
                FooterLabel.SetColor(1, 1, 1, 0.8f);
                FooterLabel.SetScale(1, 1);
                FooterLabel.SetPalette(Palette.Normal);
            }
            else
            {
                complete = false;
            }

            // FooterButton is pinned with FixPosition here and in every other non-desktop layout;
            // the desktop builder never calls FixPosition.
            FooterButton = panel.GetElements().AddText(StringTable.FooterButtonName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.GetString278(), 525, 375, 100, 45);
            if (FooterButton != null)
            {
                FooterButton.SetStyle(StringTable.GetString334());
                FooterButton.SetColor(1, 1, 1, 0.8f);
                FooterButton.SetScale(1, 1);
                FooterButton.SetPalette(Palette.Normal);
                FooterButton.SetCommand(StringTable.FooterButtonCommand());
                FooterButton.FixPosition();
            }
            else
            {
                complete = false;
            }

            // BackgroundImage spans x 325 to 620 and y 195 to 285 and is pinned with FixPosition.
            BackgroundImage = panel.GetElements().AddText(StringTable.BackgroundImageName(), TextBox.Slot.Slot1, StringTable.BackgroundImageFont(), StringTable.GetString17(), 325, 195, 295, 90);
            if (BackgroundImage != null)
            {
                BackgroundImage.SetStyle(StringTable.GetString334());
                BackgroundImage.SetColor(1, 1, 1, 1);
                BackgroundImage.SetScale(1, 1);
                BackgroundImage.SetPalette(Palette.Normal);
                BackgroundImage.FixPosition();
            }
            else
            {
                complete = false;
            }

            // One aggregate error covers all missing elements; the failed ones stay null.
            if (complete == false)
            {
                Logger.Error(StringTable.ElementsFailedText());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as the phone portrait scene apart from the vertical range and the PhoneLandscape
        /// page layout.
        /// </summary>
        public Panel CreatePhoneLandscapeScene(Page page)
        {
            Scene = null;
            // The panel spans y 55 to 425, 370 units, with the same compact header settings as
            // portrait.
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Dialog,
                Top = 55,
                Bottom = 425,
                FitToScreen = true,
                KeepAspect = true,
                FontName = StringTable.LabelFont(),
                StyleName = StringTable.GetString334(),
                TextFontName = StringTable.LabelFont(),
                Title = null,
                BackgroundName = StringTable.SceneBackground(),
                Left = 0,
                Right = 640,
                Alignment = Panel.PanelAlignment.Pixels,
                Scrollable = false,
                HeaderName = StringTable.CompactHeaderText(),
                HeaderFontName = StringTable.LabelFont(),
                CloseName = StringTable.FooterButtonName(),
                CloseText = null,
                HeaderCommand = StringTable.CompactHeaderCommand(),
                Data = null
            };

            // Sets PhoneLandscape, which matches BuildRoot's dispatch value.
            page.SetLayout(DeviceProfile.Layout.PhoneLandscape);
            Scene = page.CreatePanel(StringTable.SceneName(), options);
            if (Scene == null)
            {
                Logger.Error(StringTable.SceneFailedText());
                return null;
            }

            Scene.SetColor(1, 1, 1, 0.8f);
            Scene.SetScale(1, 1);
            Scene.SetPalette(Palette.Normal);
            Scene.SetPosition(0, 0);
            if (BuildPhoneLandscapeElements(Scene) == false)
            {
                Logger.Error(StringTable.SceneElementsFailedText());
            }

            if (Device != null && Device.Options.ShowLayoutBounds)
            {
                Scene.ShowBounds(true, false);
            }

            Scene.SetHandler(this);
            return Scene;
        }

        /// <summary>
        /// Adds the phone landscape elements. Rows are 50 high, buttons 170 wide from x 5 and
        /// labels 320 wide from x 180. Every badge keeps alpha 0.7 and the 0.75 by 0.9 scale, and
        /// none is outlined.
        /// </summary>
        public bool BuildPhoneLandscapeElements(Panel panel)
        {
            HeaderBox = null;
            ButtonOne = null;
            LabelOne = null;
            BadgeOne = null;
            ButtonTwo = null;
            LabelTwo = null;
            BadgeTwo = null;
            ButtonThree = null;
            LabelThree = null;
            ButtonFour = null;
            LabelFour = null;
            BadgeThree = null;
            ButtonFive = null;
            LabelFive = null;
            FooterLabel = null;
            FooterButton = null;
            BackgroundImage = null;
            if (panel == null)
            {
                Logger.Error(StringTable.NoSceneText());
                return false;
            }

            bool complete = true;
            // The header box, 117.5 by 50 at (20, 360), sits on the footer line with FooterLabel
            // and FooterButton at y 360. It is auto-sized and pinned.
            HeaderBox = panel.GetElements().AddShape(StringTable.HeaderBoxName(), StringTable.ButtonFont(), StringTable.HeaderBoxText(), 20, 360, 117.5f, 50);
            if (HeaderBox != null)
            {
                HeaderBox.SetAutoSize(true);
                HeaderBox.SetStyle(StringTable.GetString334());
                HeaderBox.SetColor(1, 1, 1, 0.8f);
                HeaderBox.SetScale(1, 1);
                HeaderBox.SetPalette(Palette.Field);
                HeaderBox.SetCommand(StringTable.HeaderBoxCommand());
                HeaderBox.FixPosition();
            }
            else
            {
                complete = false;
            }

            // ButtonOne ends at 175, leaving 5 units before LabelOne at 180. Labels end at 500,
            // and badges start at 525.
            ButtonOne = panel.GetElements().AddText(StringTable.ButtonOneName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonOneText(), 5, 20, 170, 50);
            if (ButtonOne != null)
            {
                ButtonOne.SetAutoSize(true);
                ButtonOne.SetStyle(StringTable.GetString334());
                ButtonOne.SetColor(1, 1, 1, 0.8f);
                ButtonOne.SetScale(1, 1);
                ButtonOne.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelOne = panel.GetElements().AddText(StringTable.LabelOneName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 180, 20, 320, 50);
            if (LabelOne != null)
            {
                LabelOne.SetAutoSize(true);
                LabelOne.SetStyle(StringTable.GetString334());
                LabelOne.SetColor(1, 1, 1, 0.8f);
                LabelOne.SetScale(1, 1);
                LabelOne.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // Badges are 90 by 40, placed 5 below their row's y: 25 for row one at 20.
            BadgeOne = panel.GetElements().AddText(StringTable.BadgeOneName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 525, 25, 90, 40);
            if (BadgeOne != null)
            {
                BadgeOne.SetStyle(StringTable.GetString334());
                BadgeOne.SetColor(1, 1, 1, 0.7f);
                BadgeOne.SetScale(0.75f, 0.9f);
                BadgeOne.SetPalette(Palette.Normal);
                BadgeOne.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            // Rows sit at y 20, 90, 160, 215 and 290, so the steps are 70, 70, 55 and 75.
            ButtonTwo = panel.GetElements().AddText(StringTable.ButtonTwoName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonTwoText(), 5, 90, 170, 50);
            if (ButtonTwo != null)
            {
                ButtonTwo.SetAutoSize(true);
                ButtonTwo.SetStyle(StringTable.GetString334());
                ButtonTwo.SetColor(1, 1, 1, 0.8f);
                ButtonTwo.SetScale(1, 1);
                ButtonTwo.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelTwo = panel.GetElements().AddText(StringTable.LabelTwoName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 180, 90, 320, 50);
            if (LabelTwo != null)
            {
                LabelTwo.SetAutoSize(true);
                LabelTwo.SetStyle(StringTable.GetString334());
                LabelTwo.SetColor(1, 1, 1, 0.8f);
                LabelTwo.SetScale(1, 1);
                LabelTwo.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            BadgeTwo = panel.GetElements().AddText(StringTable.BadgeTwoName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 525, 95, 90, 40);
            if (BadgeTwo != null)
            {
                BadgeTwo.SetStyle(StringTable.GetString334());
                BadgeTwo.SetColor(1, 1, 1, 0.7f);
                BadgeTwo.SetScale(0.75f, 0.9f);
                BadgeTwo.SetPalette(Palette.Normal);
                BadgeTwo.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            ButtonThree = panel.GetElements().AddText(StringTable.ButtonThreeName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonThreeText(), 5, 160, 170, 50);
            if (ButtonThree != null)
            {
                ButtonThree.SetAutoSize(true);
                ButtonThree.SetStyle(StringTable.GetString334());
                ButtonThree.SetColor(1, 1, 1, 0.8f);
                ButtonThree.SetScale(1, 1);
                ButtonThree.SetPalette(Palette.Label);
                ButtonThree.SetCommand(StringTable.ButtonThreeCommand());
            }
            else
            {
                complete = false;
            }

            LabelThree = panel.GetElements().AddText(StringTable.LabelThreeName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 180, 160, 320, 50);
            if (LabelThree != null)
            {
                LabelThree.SetAutoSize(true);
                LabelThree.SetStyle(StringTable.GetString334());
                LabelThree.SetColor(1, 1, 1, 0.8f);
                LabelThree.SetScale(1, 1);
                LabelThree.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            ButtonFour = panel.GetElements().AddText(StringTable.ButtonFourName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFourText(), 5, 215, 170, 50);
            if (ButtonFour != null)
            {
                ButtonFour.SetStyle(StringTable.GetString334());
                ButtonFour.SetColor(1, 1, 1, 0.8f);
                ButtonFour.SetScale(1, 1);
                ButtonFour.SetPalette(Palette.Label);
                ButtonFour.SetCommand(StringTable.ButtonFourCommand());
            }
            else
            {
                complete = false;
            }

            LabelFour = panel.GetElements().AddText(StringTable.LabelFourName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 180, 215, 320, 50);
            if (LabelFour != null)
            {
                LabelFour.SetStyle(StringTable.GetString334());
                LabelFour.SetColor(1, 1, 1, 0.8f);
                LabelFour.SetScale(1, 1);
                LabelFour.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // BadgeThree at y 195 lies between row three (160) and row four (215).
            BadgeThree = panel.GetElements().AddText(StringTable.BadgeThreeName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 525, 195, 90, 40);
            if (BadgeThree != null)
            {
                BadgeThree.SetStyle(StringTable.GetString334());
                BadgeThree.SetColor(1, 1, 1, 0.7f);
                BadgeThree.SetScale(0.75f, 0.9f);
                BadgeThree.SetPalette(Palette.Normal);
                BadgeThree.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            ButtonFive = panel.GetElements().AddText(StringTable.ButtonFiveName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFiveText(), 5, 290, 170, 50);
            if (ButtonFive != null)
            {
                ButtonFive.SetAutoSize(true);
                ButtonFive.SetStyle(StringTable.GetString334());
                ButtonFive.SetColor(1, 1, 1, 0.8f);
                ButtonFive.SetScale(1, 1);
                ButtonFive.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelFive = panel.GetElements().AddText(StringTable.LabelFiveName(), TextBox.Slot.Slot7, StringTable.LabelFont(), StringTable.LabelFiveText(), 180, 290, 320, 50);
            if (LabelFive != null)
            {
                LabelFive.SetAutoSize(true);
                LabelFive.SetStyle(StringTable.GetString334());
                LabelFive.SetColor(1, 1, 1, 0.8f);
                LabelFive.SetScale(1, 1);
                LabelFive.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // FooterLabel at x 242.5 with width 155 is centred: (640 - 155) / 2 = 242.5, so it
            // ends at 397.5.
            FooterLabel = panel.GetElements().AddText(StringTable.FooterLabelName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.FooterLabelName(), 242.5f, 360, 155, 50);
            if (FooterLabel != null)
            {
                FooterLabel.SetAutoSize(true);
                FooterLabel.SetStyle(StringTable.GetString334());
                FooterLabel.SetColor(1, 1, 1, 0.8f);
                FooterLabel.SetScale(1, 1);
                FooterLabel.SetPalette(Palette.Normal);
            }
            else
            {
                complete = false;
            }

            // FooterButton spans x 510 to 610 and is pinned, like the header box on the same line.
            FooterButton = panel.GetElements().AddText(StringTable.FooterButtonName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.GetString278(), 510, 360, 100, 50);
            if (FooterButton != null)
            {
                FooterButton.SetStyle(StringTable.GetString334());
                FooterButton.SetColor(1, 1, 1, 0.8f);
                FooterButton.SetScale(1, 1);
                FooterButton.SetPalette(Palette.Normal);
                FooterButton.SetCommand(StringTable.FooterButtonCommand());
                FooterButton.FixPosition();
            }
            else
            {
                complete = false;
            }

            // BackgroundImage is a 75 by 75 square at (545, 300), ending at 620 on the right, and
            // is pinned.
            BackgroundImage = panel.GetElements().AddText(StringTable.BackgroundImageName(), TextBox.Slot.Slot1, StringTable.BackgroundImageFont(), StringTable.GetString17(), 545, 300, 75, 75);
            if (BackgroundImage != null)
            {
                BackgroundImage.SetStyle(StringTable.GetString334());
                BackgroundImage.SetColor(1, 1, 1, 1);
                BackgroundImage.SetScale(1, 1);
                BackgroundImage.SetPalette(Palette.Normal);
                BackgroundImage.FixPosition();
            }
            else
            {
                complete = false;
            }

            if (complete == false)
            {
                Logger.Error(StringTable.ElementsFailedText());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tablet portrait scene: the same steps as the other scenes, with the TabletPortrait page
        /// layout.
        /// </summary>
        public Panel CreateTabletPortraitScene(Page page)
        {
            Scene = null;
            // Uses the desktop header settings, HeaderText with ButtonFont and HeaderCommand. It
            // also fits to the screen, keeps its aspect, and has a vertical range of 35 to 445,
            // 410 units.
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Dialog,
                Top = 35,
                Bottom = 445,
                FitToScreen = true,
                KeepAspect = true,
                FontName = StringTable.LabelFont(),
                StyleName = StringTable.GetString334(),
                TextFontName = StringTable.LabelFont(),
                Title = null,
                BackgroundName = StringTable.SceneBackground(),
                Left = 0,
                Right = 640,
                Alignment = Panel.PanelAlignment.Pixels,
                Scrollable = false,
                HeaderName = StringTable.HeaderText(),
                HeaderFontName = StringTable.ButtonFont(),
                CloseName = StringTable.FooterButtonName(),
                CloseText = null,
                HeaderCommand = StringTable.HeaderCommand(),
                Data = null
            };

            // Sets TabletPortrait, which matches BuildRoot's dispatch value.
            page.SetLayout(DeviceProfile.Layout.TabletPortrait);
            Scene = page.CreatePanel(StringTable.SceneName(), options);
            if (Scene == null)
            {
                Logger.Error(StringTable.SceneFailedText());
                return null;
            }

            Scene.SetColor(1, 1, 1, 0.8f);
            Scene.SetScale(1, 1);
            Scene.SetPalette(Palette.Normal);
            Scene.SetPosition(0, 0);
            if (BuildTabletPortraitElements(Scene) == false)
            {
                Logger.Error(StringTable.SceneElementsFailedText());
            }

            if (Device != null && Device.Options.ShowLayoutBounds)
            {
                Scene.ShowBounds(true, false);
            }

            Scene.SetHandler(this);
            return Scene;
        }

        /// <summary>
        /// Adds the tablet portrait elements. A large header box frames the rows, as on desktop.
        /// Rows are 30 high, and all three badges auto-size at unit scale and alpha 0.8.
        /// </summary>
        public bool BuildTabletPortraitElements(Panel panel)
        {
            HeaderBox = null;
            ButtonOne = null;
            LabelOne = null;
            BadgeOne = null;
            ButtonTwo = null;
            LabelTwo = null;
            BadgeTwo = null;
            ButtonThree = null;
            LabelThree = null;
            ButtonFour = null;
            LabelFour = null;
            BadgeThree = null;
            ButtonFive = null;
            LabelFive = null;
            FooterLabel = null;
            FooterButton = null;
            BackgroundImage = null;
            if (panel == null)
            {
                Logger.Error(StringTable.NoSceneText());
                return false;
            }

            bool complete = true;
            // The header box is centred, (640 - 510) / 2 = 65, and spans y 72.5 to 372.5. That
            // encloses the rows from 110 and the footer ending at 360. It is not pinned.
            HeaderBox = panel.GetElements().AddShape(StringTable.HeaderBoxName(), StringTable.ButtonFont(), StringTable.HeaderBoxText(), 65, 72.5f, 510, 300);
            if (HeaderBox != null)
            {
                HeaderBox.SetStyle(StringTable.GetString334());
                HeaderBox.SetColor(1, 1, 1, 0.8f);
                HeaderBox.SetScale(1, 1);
                HeaderBox.SetPalette(Palette.Field);
                HeaderBox.SetCommand(StringTable.HeaderBoxCommand());
            }
            else
            {
                complete = false;
            }

            // Buttons 165 wide from x 80 end at 245, where labels begin. Labels end at 460, and
            // badges start at 470.
            ButtonOne = panel.GetElements().AddText(StringTable.ButtonOneName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonOneText(), 80, 110, 165, 30);
            if (ButtonOne != null)
            {
                ButtonOne.SetAutoSize(true);
                ButtonOne.SetStyle(StringTable.GetString334());
                ButtonOne.SetColor(1, 1, 1, 0.8f);
                ButtonOne.SetScale(1, 1);
                ButtonOne.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelOne = panel.GetElements().AddText(StringTable.LabelOneName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 245, 110, 215, 30);
            if (LabelOne != null)
            {
                LabelOne.SetAutoSize(true);
                LabelOne.SetStyle(StringTable.GetString334());
                LabelOne.SetColor(1, 1, 1, 0.8f);
                LabelOne.SetScale(1, 1);
                LabelOne.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // Badges here are 85 by 30 on the row's own y; unlike the phone badges, they
            // auto-size.
            BadgeOne = panel.GetElements().AddText(StringTable.BadgeOneName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 470, 110, 85, 30);
            if (BadgeOne != null)
            {
                BadgeOne.SetAutoSize(true);
                BadgeOne.SetStyle(StringTable.GetString334());
                BadgeOne.SetColor(1, 1, 1, 0.8f);
                BadgeOne.SetScale(1, 1);
                BadgeOne.SetPalette(Palette.Normal);
                BadgeOne.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            // Rows sit at y 110, 155, 200, 235 and 280: steps of 45, except 35 between rows three
            // and four.
            ButtonTwo = panel.GetElements().AddText(StringTable.ButtonTwoName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonTwoText(), 80, 155, 165, 30);
            if (ButtonTwo != null)
            {
                ButtonTwo.SetAutoSize(true);
                ButtonTwo.SetStyle(StringTable.GetString334());
                ButtonTwo.SetColor(1, 1, 1, 0.8f);
                ButtonTwo.SetScale(1, 1);
                ButtonTwo.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelTwo = panel.GetElements().AddText(StringTable.LabelTwoName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 245, 155, 215, 30);
            if (LabelTwo != null)
            {
                LabelTwo.SetAutoSize(true);
                LabelTwo.SetStyle(StringTable.GetString334());
                LabelTwo.SetColor(1, 1, 1, 0.8f);
                LabelTwo.SetScale(1, 1);
                LabelTwo.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            BadgeTwo = panel.GetElements().AddText(StringTable.BadgeTwoName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 470, 155, 85, 30);
            if (BadgeTwo != null)
            {
                BadgeTwo.SetAutoSize(true);
                BadgeTwo.SetStyle(StringTable.GetString334());
                BadgeTwo.SetColor(1, 1, 1, 0.8f);
                BadgeTwo.SetScale(1, 1);
                BadgeTwo.SetPalette(Palette.Normal);
                BadgeTwo.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            ButtonThree = panel.GetElements().AddText(StringTable.ButtonThreeName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonThreeText(), 80, 200, 165, 30);
            if (ButtonThree != null)
            {
                ButtonThree.SetAutoSize(true);
                ButtonThree.SetStyle(StringTable.GetString334());
                ButtonThree.SetColor(1, 1, 1, 0.8f);
                ButtonThree.SetScale(1, 1);
                ButtonThree.SetPalette(Palette.Label);
                ButtonThree.SetCommand(StringTable.ButtonThreeCommand());
            }
            else
            {
                complete = false;
            }

            LabelThree = panel.GetElements().AddText(StringTable.LabelThreeName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 245, 200, 215, 30);
            if (LabelThree != null)
            {
                LabelThree.SetAutoSize(true);
                LabelThree.SetStyle(StringTable.GetString334());
                LabelThree.SetColor(1, 1, 1, 0.8f);
                LabelThree.SetScale(1, 1);
                LabelThree.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            ButtonFour = panel.GetElements().AddText(StringTable.ButtonFourName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFourText(), 80, 235, 165, 30);
            if (ButtonFour != null)
            {
                ButtonFour.SetStyle(StringTable.GetString334());
                ButtonFour.SetColor(1, 1, 1, 0.8f);
                ButtonFour.SetScale(1, 1);
                ButtonFour.SetPalette(Palette.Label);
                ButtonFour.SetCommand(StringTable.ButtonFourCommand());
            }
            else
            {
                complete = false;
            }

            LabelFour = panel.GetElements().AddText(StringTable.LabelFourName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 245, 235, 215, 30);
            if (LabelFour != null)
            {
                LabelFour.SetStyle(StringTable.GetString334());
                LabelFour.SetColor(1, 1, 1, 0.8f);
                LabelFour.SetScale(1, 1);
                LabelFour.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // BadgeThree at y 220 lies between row three (200) and row four (235).
            BadgeThree = panel.GetElements().AddText(StringTable.BadgeThreeName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 470, 220, 85, 30);
            if (BadgeThree != null)
            {
                BadgeThree.SetAutoSize(true);
                BadgeThree.SetStyle(StringTable.GetString334());
                BadgeThree.SetColor(1, 1, 1, 0.8f);
                BadgeThree.SetScale(1, 1);
                BadgeThree.SetPalette(Palette.Normal);
                BadgeThree.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            ButtonFive = panel.GetElements().AddText(StringTable.ButtonFiveName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFiveText(), 80, 280, 165, 30);
            if (ButtonFive != null)
            {
                ButtonFive.SetAutoSize(true);
                ButtonFive.SetStyle(StringTable.GetString334());
                ButtonFive.SetColor(1, 1, 1, 0.8f);
                ButtonFive.SetScale(1, 1);
                ButtonFive.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelFive = panel.GetElements().AddText(StringTable.LabelFiveName(), TextBox.Slot.Slot7, StringTable.LabelFont(), StringTable.LabelFiveText(), 245, 280, 215, 30);
            if (LabelFive != null)
            {
                LabelFive.SetAutoSize(true);
                LabelFive.SetStyle(StringTable.GetString334());
                LabelFive.SetColor(1, 1, 1, 0.8f);
                LabelFive.SetScale(1, 1);
                LabelFive.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            FooterLabel = panel.GetElements().AddText(StringTable.FooterLabelName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.FooterLabelName(), 260, 330, 120, 30);
            if (FooterLabel != null)
            {
                FooterLabel.SetAutoSize(true);
                FooterLabel.SetStyle(StringTable.GetString334());
                FooterLabel.SetColor(1, 1, 1, 0.8f);
                FooterLabel.SetScale(1, 1);
                FooterLabel.SetPalette(Palette.Normal);
            }
            else
            {
                complete = false;
            }

            // FooterButton spans x 445 to 530 on the footer line at y 330 and is pinned.
            FooterButton = panel.GetElements().AddText(StringTable.FooterButtonName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.GetString278(), 445, 330, 85, 30);
            if (FooterButton != null)
            {
                FooterButton.SetStyle(StringTable.GetString334());
                FooterButton.SetColor(1, 1, 1, 0.8f);
                FooterButton.SetScale(1, 1);
                FooterButton.SetPalette(Palette.Normal);
                FooterButton.SetCommand(StringTable.FooterButtonCommand());
                FooterButton.FixPosition();
            }
            else
            {
                complete = false;
            }

            // BackgroundImage is a 125 by 30 strip at the top right, x 495 to 620 and y 10 to 40,
            // above the header box. It is pinned.
            BackgroundImage = panel.GetElements().AddText(StringTable.BackgroundImageName(), TextBox.Slot.Slot1, StringTable.BackgroundImageFont(), StringTable.GetString17(), 495, 10, 125, 30);
            if (BackgroundImage != null)
            {
                BackgroundImage.SetStyle(StringTable.GetString334());
                BackgroundImage.SetColor(1, 1, 1, 1);
                BackgroundImage.SetScale(1, 1);
                BackgroundImage.SetPalette(Palette.Normal);
                BackgroundImage.FixPosition();
            }
            else
            {
                complete = false;
            }

            if (complete == false)
            {
                Logger.Error(StringTable.ElementsFailedText());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tablet landscape scene: the same steps as the tablet portrait scene, with the
        /// TabletLandscape page layout.
        /// </summary>
        public Panel CreateTabletLandscapeScene(Page page)
        {
            Scene = null;
            // Same options as tablet portrait except the vertical range, y 40 to 440, 400 units.
            Panel.PanelOptions options = new Panel.PanelOptions
            {
                Kind = Panel.PanelKind.Dialog,
                Top = 40,
                Bottom = 440,
                FitToScreen = true,
                KeepAspect = true,
                FontName = StringTable.LabelFont(),
                StyleName = StringTable.GetString334(),
                TextFontName = StringTable.LabelFont(),
                Title = null,
                BackgroundName = StringTable.SceneBackground(),
                Left = 0,
                Right = 640,
                Alignment = Panel.PanelAlignment.Pixels,
                Scrollable = false,
                HeaderName = StringTable.HeaderText(),
                HeaderFontName = StringTable.ButtonFont(),
                CloseName = StringTable.FooterButtonName(),
                CloseText = null,
                HeaderCommand = StringTable.HeaderCommand(),
                Data = null
            };

            page.SetLayout(DeviceProfile.Layout.TabletLandscape);
            Scene = page.CreatePanel(StringTable.SceneName(), options);
            if (Scene == null)
            {
                Logger.Error(StringTable.SceneFailedText());
                return null;
            }

            Scene.SetColor(1, 1, 1, 0.8f);
            Scene.SetScale(1, 1);
            Scene.SetPalette(Palette.Normal);
            Scene.SetPosition(0, 0);
            if (BuildTabletLandscapeElements(Scene) == false)
            {
                Logger.Error(StringTable.SceneElementsFailedText());
            }

            if (Device != null && Device.Options.ShowLayoutBounds)
            {
                Scene.ShowBounds(true, false);
            }

            Scene.SetHandler(this);
            return Scene;
        }

        /// <summary>
        /// Adds the tablet landscape elements. Rows are 35 high, the header frame is 490 by 360,
        /// and the badges are 85 by 29 at unit scale and alpha 0.8, without auto-size.
        /// </summary>
        public bool BuildTabletLandscapeElements(Panel panel)
        {
            HeaderBox = null;
            ButtonOne = null;
            LabelOne = null;
            BadgeOne = null;
            ButtonTwo = null;
            LabelTwo = null;
            BadgeTwo = null;
            ButtonThree = null;
            LabelThree = null;
            ButtonFour = null;
            LabelFour = null;
            BadgeThree = null;
            ButtonFive = null;
            LabelFive = null;
            FooterLabel = null;
            FooterButton = null;
            BackgroundImage = null;
            if (panel == null)
            {
                Logger.Error(StringTable.NoSceneText());
                return false;
            }

            bool complete = true;
            // The header box is centred, (640 - 490) / 2 = 75, and spans y 40 to 400. That
            // encloses the rows from 85 and the footer ending at 350 + 35 = 385.
            HeaderBox = panel.GetElements().AddShape(StringTable.HeaderBoxName(), StringTable.ButtonFont(), StringTable.HeaderBoxText(), 75, 40, 490, 360);
            if (HeaderBox != null)
            {
                HeaderBox.SetStyle(StringTable.GetString334());
                HeaderBox.SetColor(1, 1, 1, 0.8f);
                HeaderBox.SetScale(1, 1);
                HeaderBox.SetPalette(Palette.Field);
                HeaderBox.SetCommand(StringTable.HeaderBoxCommand());
            }
            else
            {
                complete = false;
            }

            // Buttons 130 wide from x 85 end at 215, where labels begin. Labels end at 430, and
            // badges start at 440.
            ButtonOne = panel.GetElements().AddText(StringTable.ButtonOneName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonOneText(), 85, 85, 130, 35);
            if (ButtonOne != null)
            {
                ButtonOne.SetAutoSize(true);
                ButtonOne.SetStyle(StringTable.GetString334());
                ButtonOne.SetColor(1, 1, 1, 0.8f);
                ButtonOne.SetScale(1, 1);
                ButtonOne.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelOne = panel.GetElements().AddText(StringTable.LabelOneName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 215, 85, 215, 35);
            if (LabelOne != null)
            {
                LabelOne.SetAutoSize(true);
                LabelOne.SetStyle(StringTable.GetString334());
                LabelOne.SetColor(1, 1, 1, 0.8f);
                LabelOne.SetScale(1, 1);
                LabelOne.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // BadgeOne sits at y 90, 5 below its row at 85, like the desktop offset.
            BadgeOne = panel.GetElements().AddText(StringTable.BadgeOneName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 440, 90, 85, 29);
            if (BadgeOne != null)
            {
                BadgeOne.SetStyle(StringTable.GetString334());
                BadgeOne.SetColor(1, 1, 1, 0.8f);
                BadgeOne.SetScale(1, 1);
                BadgeOne.SetPalette(Palette.Normal);
                BadgeOne.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            // Rows sit at y 85, 135, 185, 225 and 280, so the steps are 50, 50, 40 and 55.
            ButtonTwo = panel.GetElements().AddText(StringTable.ButtonTwoName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonTwoText(), 85, 135, 130, 35);
            if (ButtonTwo != null)
            {
                ButtonTwo.SetAutoSize(true);
                ButtonTwo.SetStyle(StringTable.GetString334());
                ButtonTwo.SetColor(1, 1, 1, 0.8f);
                ButtonTwo.SetScale(1, 1);
                ButtonTwo.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelTwo = panel.GetElements().AddText(StringTable.LabelTwoName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 215, 135, 215, 35);
            if (LabelTwo != null)
            {
                LabelTwo.SetAutoSize(true);
                LabelTwo.SetStyle(StringTable.GetString334());
                LabelTwo.SetColor(1, 1, 1, 0.8f);
                LabelTwo.SetScale(1, 1);
                LabelTwo.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            BadgeTwo = panel.GetElements().AddText(StringTable.BadgeTwoName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 440, 140, 85, 29);
            if (BadgeTwo != null)
            {
                BadgeTwo.SetStyle(StringTable.GetString334());
                BadgeTwo.SetColor(1, 1, 1, 0.8f);
                BadgeTwo.SetScale(1, 1);
                BadgeTwo.SetPalette(Palette.Normal);
                BadgeTwo.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            ButtonThree = panel.GetElements().AddText(StringTable.ButtonThreeName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonThreeText(), 85, 185, 130, 35);
            if (ButtonThree != null)
            {
                ButtonThree.SetAutoSize(true);
                ButtonThree.SetStyle(StringTable.GetString334());
                ButtonThree.SetColor(1, 1, 1, 0.8f);
                ButtonThree.SetScale(1, 1);
                ButtonThree.SetPalette(Palette.Label);
                ButtonThree.SetCommand(StringTable.ButtonThreeCommand());
            }
            else
            {
                complete = false;
            }

            LabelThree = panel.GetElements().AddText(StringTable.LabelThreeName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 215, 185, 215, 35);
            if (LabelThree != null)
            {
                LabelThree.SetAutoSize(true);
                LabelThree.SetStyle(StringTable.GetString334());
                LabelThree.SetColor(1, 1, 1, 0.8f);
                LabelThree.SetScale(1, 1);
                LabelThree.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            ButtonFour = panel.GetElements().AddText(StringTable.ButtonFourName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFourText(), 85, 225, 130, 35);
            if (ButtonFour != null)
            {
                ButtonFour.SetStyle(StringTable.GetString334());
                ButtonFour.SetColor(1, 1, 1, 0.8f);
                ButtonFour.SetScale(1, 1);
                ButtonFour.SetPalette(Palette.Label);
                ButtonFour.SetCommand(StringTable.ButtonFourCommand());
            }
            else
            {
                complete = false;
            }

            LabelFour = panel.GetElements().AddText(StringTable.LabelFourName(), TextBox.Slot.Slot3, StringTable.LabelFont(), StringTable.GetString17(), 215, 225, 215, 35);
            if (LabelFour != null)
            {
                LabelFour.SetStyle(StringTable.GetString334());
                LabelFour.SetColor(1, 1, 1, 0.8f);
                LabelFour.SetScale(1, 1);
                LabelFour.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // BadgeThree at y 210 lies between row three (185) and row four (225).
            BadgeThree = panel.GetElements().AddText(StringTable.BadgeThreeName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.BadgeText(), 440, 210, 85, 29);
            if (BadgeThree != null)
            {
                BadgeThree.SetStyle(StringTable.GetString334());
                BadgeThree.SetColor(1, 1, 1, 0.8f);
                BadgeThree.SetScale(1, 1);
                BadgeThree.SetPalette(Palette.Normal);
                BadgeThree.SetCommand(StringTable.BadgeCommand());
            }
            else
            {
                complete = false;
            }

            ButtonFive = panel.GetElements().AddText(StringTable.ButtonFiveName(), TextBox.Slot.Slot2, StringTable.ButtonFont(), StringTable.ButtonFiveText(), 85, 280, 130, 35);
            if (ButtonFive != null)
            {
                ButtonFive.SetAutoSize(true);
                ButtonFive.SetStyle(StringTable.GetString334());
                ButtonFive.SetColor(1, 1, 1, 0.8f);
                ButtonFive.SetScale(1, 1);
                ButtonFive.SetPalette(Palette.Label);
            }
            else
            {
                complete = false;
            }

            LabelFive = panel.GetElements().AddText(StringTable.LabelFiveName(), TextBox.Slot.Slot7, StringTable.LabelFont(), StringTable.LabelFiveText(), 215, 280, 215, 35);
            if (LabelFive != null)
            {
                LabelFive.SetAutoSize(true);
                LabelFive.SetStyle(StringTable.GetString334());
                LabelFive.SetColor(1, 1, 1, 0.8f);
                LabelFive.SetScale(1, 1);
                LabelFive.SetPalette(Palette.Field);
            }
            else
            {
                complete = false;
            }

            // FooterLabel is centred, (640 - 120) / 2 = 260, on the footer line at y 350.
            FooterLabel = panel.GetElements().AddText(StringTable.FooterLabelName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.FooterLabelName(), 260, 350, 120, 35);
            if (FooterLabel != null)
            {
                FooterLabel.SetAutoSize(true);
                FooterLabel.SetStyle(StringTable.GetString334());
                FooterLabel.SetColor(1, 1, 1, 0.8f);
                FooterLabel.SetScale(1, 1);
                FooterLabel.SetPalette(Palette.Normal);
            }
            else
            {
                complete = false;
            }

            FooterButton = panel.GetElements().AddText(StringTable.FooterButtonName(), TextBox.Slot.Slot1, StringTable.LabelFont(), StringTable.GetString278(), 425, 350, 100, 35);
            if (FooterButton != null)
            {
                FooterButton.SetStyle(StringTable.GetString334());
                FooterButton.SetColor(1, 1, 1, 0.8f);
                FooterButton.SetScale(1, 1);
                FooterButton.SetPalette(Palette.Normal);
                FooterButton.SetCommand(StringTable.FooterButtonCommand());
                FooterButton.FixPosition();
            }
            else
            {
                complete = false;
            }

            // BackgroundImage, 70 by 55 at (565, 10), starts exactly at the header box's right
            // edge, 75 + 490 = 565, and ends at 635. It is pinned.
            BackgroundImage = panel.GetElements().AddText(StringTable.BackgroundImageName(), TextBox.Slot.Slot1, StringTable.BackgroundImageFont(), StringTable.GetString17(), 565, 10, 70, 55);
            if (BackgroundImage != null)
            {
                BackgroundImage.SetStyle(StringTable.GetString334());
                BackgroundImage.SetColor(1, 1, 1, 1);
                BackgroundImage.SetScale(1, 1);
                BackgroundImage.SetPalette(Palette.Normal);
                BackgroundImage.FixPosition();
            }
            else
            {
                complete = false;
            }

            if (complete == false)
            {
                Logger.Error(StringTable.ElementsFailedText());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the root page, the scene and all seventeen element fields, nineteen references in
        /// all. Device and CurrentGame are left as they are. Both constructors call this before
        /// binding.
        /// </summary>
        public override void ClearControls()
        {
            // RootPanel and Scene are cleared here as well as the element fields; the
            // Build*Elements methods reset only the element fields.
            RootPanel = null;
            Scene = null;
            HeaderBox = null;
            ButtonOne = null;
            LabelOne = null;
            BadgeOne = null;
            ButtonTwo = null;
            LabelTwo = null;
            BadgeTwo = null;
            ButtonThree = null;
            LabelThree = null;
            ButtonFour = null;
            LabelFour = null;
            BadgeThree = null;
            ButtonFive = null;
            LabelFive = null;
            FooterLabel = null;
            FooterButton = null;
            BackgroundImage = null;
        }
    }
}
