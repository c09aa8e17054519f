/*
 * Builds one screen's page from a page request, choosing among five hard-coded layouts (desktop,
 * phone portrait and landscape, tablet portrait and landscape) by the request's layout value.
 * BuildPage gets a page from a factory and runs one canvas builder, which creates a window panel
 * on the page and then calls the matching controls builder to fill it with fifteen controls held
 * in public fields. ApplyLayout reruns only a controls builder on a panel the caller supplies. The
 * host session supplies the device profile whose debug flag turns on debug drawing, so SetHost
 * (directly, or through a constructor or NavigateTo) has to run before a canvas is built for that
 * flag to apply.
 */
using Layouts;

#region Using Directives

using App.Display;
using App.Packing;
using CardGame;
using StringResources;

#endregion

namespace App.Layouts {
    /// <summary>
    /// A page whose controls are created in code by the build methods below, each of which writes
    /// its results into the public fields of this class. Other code reaches the controls through
    /// these fields after a build, and every rebuild overwrites the fields rather than adding to
    /// them.
    /// </summary>
    public class LayoutBuilder : PageBase {

        /// <summary>
        /// Device profile taken from the host session; it stays null until a session is known. In
        /// the code shown, only the DebugMode check in the canvas builders reads it.
        /// </summary>
        public DeviceProfile ScreenDetails;
        /// <summary>
        /// Page returned by the last BuildPage call. It is cleared at the start of each call, so it
        /// stays null when that call returns early.
        /// </summary>
        public Page RootPage;
        /// <summary>
        /// Window panel from the most recent canvas builder. Each canvas builder nulls it first, so
        /// a failed page.CreatePanel leaves it null rather than pointing at an older canvas.
        /// </summary>
        public Panel Canvas;
        /// <summary>
        /// The fields from MainPanel through ActionButton are filled by whichever Build*Controls
        /// method ran last. Each of those methods nulls all fifteen before creating anything, so a
        /// control whose factory call failed reads null instead of keeping the instance from a
        /// previous layout. The shape controls (MainPanel, FooterPanel, DetailPanel) get the Frame
        /// palette; the rest get Default.
        /// </summary>
        public ShapeControl MainPanel;
        /// <summary>
        /// MainTitle, FooterTitle and DetailTitle are hover areas placed inside the matching shape
        /// panel. For example, the desktop MainTitle spans x 15 to 225 and y 45 to 130, inside
        /// MainPanel's x 5 to 330 and y 10 to 175.
        /// </summary>
        public HoverInfo MainTitle;
        /// <summary>
        /// Every text box below is created with Slot1 in all five layouts; the boxes differ only in
        /// rectangle, text, action and enabled state.
        /// </summary>
        public CardGame.TextBox PrimaryButton;
        public CardGame.TextBox PrimaryLabel;
        public CardGame.TextBox SecondaryButton;
        public CardGame.TextBox SecondaryLabel;
        /// <summary>
        /// TertiaryButton and TertiaryLabel are drawn at scale 0.71 in every layout, against 0.9
        /// for all other controls.
        /// </summary>
        public CardGame.TextBox TertiaryButton;
        public CardGame.TextBox TertiaryLabel;
        public ShapeControl FooterPanel;
        public HoverInfo FooterTitle;
        /// <summary>
        /// InfoIcon is the only control given the Info overlay. It and InfoLabel are explicitly
        /// enabled in every layout.
        /// </summary>
        public CardGame.TextBox InfoIcon;
        public CardGame.TextBox InfoLabel;
        public ShapeControl DetailPanel;
        public HoverInfo DetailTitle;
        /// <summary>
        /// ActionButton takes the close caption as both its name and its text, along with the close
        /// action. Only the desktop layout leaves it visible; the other four call Hide() on it
        /// right after styling it.
        /// </summary>
        public CardGame.TextBox ActionButton;


        //=== Constructors

public LayoutBuilder(PageRequest request, HostContext host) : base( request, host ) {
			// Resets the profile and, through ClearControls, every page and control field before
			// any host is attached.
			ScreenDetails = null;

			ClearControls();
			// SetHost asserts that the host has a session and copies that session's profile into
			// ScreenDetails. It is skipped for a null host, so constructing without a host never
			// dereferences it.
			if (host != null) {
				SetHost(host);
			}

			// Covers the null-host case: if Session already holds a value at this point, its
			// profile is still picked up. When SetHost has just run, this reassigns the same
			// profile.
			if (Session != null) {
				ScreenDetails = Session.Profile;
			}
		}


		/// <summary>
		/// Same steps as the request constructor; only the base call differs, taking no page
		/// request.
		/// </summary>
		public LayoutBuilder(HostContext host) : base( host ) {
			ScreenDetails = null;

			ClearControls();
			if (host != null) {
				SetHost(host);
			}

			if (Session != null) {
				ScreenDetails = Session.Profile;
			}
		}


		/// <summary>
		/// Attaches the host and refreshes Session and ScreenDetails from it. The order matters:
		/// base.SetHost runs first, then the session is read from the host, and finally the profile
		/// is read from that session.
		/// </summary>
		public void SetHost(HostContext host) {
			// The lines after this assert dereference host and host.GetSession() without any
			// further check, so callers must pass a host that has a non-null session.
			Logger.Assert((host != null && host.GetSession() != null), StringTable.GetString17());

			base.SetHost(host);
			Session = host.GetSession();
			// Refreshed on every call, so attaching a new host also switches the debug-draw
			// decision to that host's profile for any canvas built afterwards.
			ScreenDetails = Session.Profile;
		}





		/// <summary>
		/// Attaches the host before navigating so the page's session and profile match the host
		/// that will show it. It then returns whatever host.Navigate reports for the given
		/// arguments, with this page as the target.
		/// </summary>
		public bool NavigateTo(HostContext host, ActionArgs args) {
			// Only null is checked here; SetHost then asserts that the host has a session.
			Logger.Assert((host != null), StringTable.GetString17());

			SetHost(host);
			// The result is host.Navigate's own; this method adds no check of its own after
			// SetHost.
			return host.Navigate(args, this);
		}


		/// <summary>
		/// OnDataChanged, OnUpdate and OnEvent are empty overrides, so data changes, per-update
		/// calls and input events have no effect on this page.
		/// </summary>
		public override void OnDataChanged(object data) {
        }


		public override void OnUpdate() {
        }


		public override void OnEvent(InputEvent input) {
        }


		/// <summary>
		/// Returns false for every control and edit record, whatever their contents.
		/// </summary>
		public override bool OnControlEvent(CardGame.TextBox control, TextBox.EditRecord record) {
			return false;
		}


		/// <summary>
		/// Builds the page with the request's own factory and reduces the outcome to a bool. The
		/// built page stays reachable through RootPage.
		/// </summary>
		public override bool TryBuildPage(PageRequest request) {
			// Checked here because request.GetPageFactory() below would otherwise be called on
			// null.
			if( request == null ) {
				Logger.Error(StringTable.GetString313());
				return false;
			}

			// If the request's factory is null, BuildPage falls back to request.GetPageFactory()
			// again and gets null again. It then logs the missing-factory text and returns null,
			// so this method reports false.
			if( BuildPage(request, request.GetPageFactory()) == null ) {
				return false;
			}

			return true;
		}


		/// <summary>
		/// Creates a page from the factory, stamps it with the request's layout and runs one canvas
		/// builder chosen by that layout. A non-null pageFactory overrides the request's factory.
		/// It returns the page, also stored in RootPage, or null when the request, factory or page
		/// is missing. Canvas and controls failures are only logged inside the builders, so in
		/// those cases the page is still returned, with a null or partly filled canvas.
		/// </summary>
		public Page BuildPage(PageRequest request, PageFactory pageFactory) {
			// Cleared first so that any early return leaves RootPage null rather than holding the
			// page from an earlier call.
			RootPage = null;

			if( request == null ) {
				Logger.Error(StringTable.GetString313());
				return null;
			}

			PageFactory factory;
			// An explicit factory wins; the request's factory is asked for only when none was
			// passed in.
			if( pageFactory != null ) {
				factory = pageFactory;
			} else {
				// TryBuildPage passes this same request factory, so on that path this branch runs
				// only when the factory was already null.
				factory = request.GetPageFactory();

				if( factory == null ) {
					Logger.Error(StringTable.GetMissingFactoryText());
					return null;
				}
			}

			// The page name comes from the string table, so every page built here gets the same
			// name.
			Page page = factory.CreatePage(StringTable.GetPageName());
			if (page != null) {
				bool handled = false;

				// Each canvas builder sets the page layout again to its own value, so this first
				// setting only lasts where it matches. For a layout that none of the five checks
				// match, the desktop fallback overwrites it with Desktop.
				page.SetLayout( request.GetLayout() );

				// The five checks are independent ifs, each comparing the request's layout with
				// one value, and GetLayout() is called again for each. For example, a
				// PhoneLandscape request runs only BuildPhoneLandscapeCanvas and sets handled.
				if(request.GetLayout() == DeviceProfile.Layout.Desktop) {
					BuildDesktopCanvas(page);
					handled = true;
				}

				if(request.GetLayout() == DeviceProfile.Layout.PhonePortrait) {
					BuildPhonePortraitCanvas(page);
					handled = true;
				}

				if(request.GetLayout() == DeviceProfile.Layout.PhoneLandscape) {
					BuildPhoneLandscapeCanvas(page);
					handled = true;
				}

				if(request.GetLayout() == DeviceProfile.Layout.TabletPortrait) {
					BuildTabletPortraitCanvas(page);
					handled = true;
				}

				if(request.GetLayout() == DeviceProfile.Layout.TabletLandscape) {
					BuildTabletLandscapeCanvas(page);
					handled = true;
				}

				if(!handled && request.GetLayout() == DeviceProfile.Layout.TabletPortrait) {
					BuildPhonePortraitCanvas(page);
					handled = true;
				}

				if(!handled && request.GetLayout() == DeviceProfile.Layout.TabletLandscape) {
					BuildPhoneLandscapeCanvas(page);
					handled = true;
				}

				// Any layout value not matched above gets the desktop canvas.
				if(!handled) {
					BuildDesktopCanvas(page);
					handled = true;
				}
			} else {
				// No canvas is built when the factory returns no page, and RootPage stays null
				// from the reset above.
				Logger.Error(StringTable.GetPageFailedText());
				return null;
			}

			// Reached only when the factory produced a page. RootPage is set even if the canvas
			// builder returned null.
			RootPage = page;
			return page;
		}


		/// <summary>
		/// Rebuilds only the controls of the chosen layout onto an existing panel, without creating
		/// a canvas or touching the page. It returns false only for a null panel; otherwise the
		/// desktop fallback makes sure a builder runs. A true result means a builder ran, not that
		/// all of its controls were created, because the builder's own result is not passed on. The
		/// control fields are replaced just as in a full build.
		/// </summary>
		public bool ApplyLayout(DeviceProfile.Layout layout, Panel panel) {
			if(panel == null) {
				Logger.Warn(null);
				return false;
			}

			bool handled = false;

			// Uses the same layout selection as BuildPage, but calls the Controls builders instead
			// of the Canvas builders.
			if(layout == DeviceProfile.Layout.Desktop) {
				BuildDesktopControls(panel);
				handled = true;
			}

			if(layout == DeviceProfile.Layout.PhonePortrait) {
				BuildPhonePortraitControls(panel);
				handled = true;
			}

			if(layout == DeviceProfile.Layout.PhoneLandscape) {
				BuildPhoneLandscapeControls(panel);
				handled = true;
			}

			if(layout == DeviceProfile.Layout.TabletPortrait) {
				BuildTabletPortraitControls(panel);
				handled = true;
			}

			if(layout == DeviceProfile.Layout.TabletLandscape) {
				BuildTabletLandscapeControls(panel);
				handled = true;
			}

			if(!handled && layout == DeviceProfile.Layout.TabletPortrait) {
				BuildPhonePortraitControls(panel);
				handled = true;
			}

			if(!handled && layout == DeviceProfile.Layout.TabletLandscape) {
				BuildPhoneLandscapeControls(panel);
				handled = true;
			}

			// Unmatched layout values get the desktop controls, so handled is always true past
			// this point.
			if(!handled) {
				BuildDesktopControls(panel);
				handled = true;
			}

			return handled;
		}


		/// <summary>
		/// Creates the desktop window panel on the page and fills it with the desktop controls. The
		/// steps run in a fixed order: set the page layout, create the panel, style it, build the
		/// controls, optionally enable debug drawing, then set this object as owner. It returns the
		/// panel, also stored in Canvas, or null if the page could not create it.
		/// </summary>
		public Panel BuildDesktopCanvas(Page page) {
			Canvas = null;

			// Desktop window: 640 by 480 at top 30, centered, with a title bar and close button,
			// and not resizable. It is the only canvas that sets FooterText. Desktop and both
			// tablet canvases use the canvas body style and the wide hint, while the two phone
			// canvases use the default body style and the narrow hint.
			Panel.PanelOptions options = new Panel.PanelOptions() {
				Kind = Panel.PanelKind.Window,
				Left = 0.0f,
				Top = 30.0f,
				Width = 640.0f,
				Height = 480.0f,
				Alignment = Panel.PanelAlignment.Center,
				HasTitleBar = true,
				IsResizable = false,
				HasCloseButton = true,
				Style = StringTable.GetDefaultStyle(),
				TitleStyle = StringTable.GetDefaultStyle(),
				Background = null,
				BodyStyle = StringTable.GetCanvasStyle(),
				FontName = StringTable.GetString334(),
				Title = StringTable.GetCanvasTitle(),
				CloseCaption = StringTable.GetCloseCaption(),
				CloseIcon = StringTable.GetCloseIcon(),
				HintText = StringTable.GetWideHint(),
				CloseAction = StringTable.GetCloseAction(),
				FooterText = StringTable.GetFooterText()
			};

			// Set before CreatePanel, so the panel is created on a page already marked Desktop.
			page.SetLayout(DeviceProfile.Layout.Desktop);
			Canvas = page.CreatePanel(StringTable.GetCanvasName(), options);
			// On failure the method returns before building controls, so the control fields keep
			// whatever they held before.
			if (Canvas == null) {
				Logger.Error(StringTable.GetCanvasFailedText());
				return null;
			}
			// The canvas is drawn at alpha 0.8, slightly more opaque than its controls at 0.7. Its
			// offset is zero, as for both tablet canvases, while the phone canvases use vertical
			// offsets of 560 and 795.
			Canvas.SetColor(1.0f, 1.0f, 1.0f, 0.8f);
			Canvas.SetScale(1.0f, 1.0f);
			Canvas.SetPalette(Font.Palette.Default);
			Canvas.SetOffset(0.0f, 0.0f);

			// A controls failure is logged here as well as inside the builder, but the canvas is
			// still returned, with the fields of any failed controls left null.
			if (!BuildDesktopControls(Canvas)) {
				Logger.Error(StringTable.GetControlsFailedText());
			}

			// Skipped while ScreenDetails is null, until a constructor with a session or SetHost
			// sets it.
			if (ScreenDetails != null && ScreenDetails.Settings.DebugMode) {
				Canvas.SetDebugDraw(true, false);
			}

			// Ownership is set last, once all controls have been created.
			Canvas.SetOwner(this);
			return Canvas;
		}


		/// <summary>
		/// Places the fifteen desktop controls on the given panel through its factory, in a fixed
		/// order. Every control is attempted even after an earlier one fails; ok records any
		/// failure and it is reported once at the end. Returns false for a null panel or for any
		/// failed control.
		/// </summary>
		public bool BuildDesktopControls(Panel panel) {
			// Nulled before the panel check, so even a null panel leaves no control from an
			// earlier layout behind.
			MainPanel = null;
			MainTitle = null;
			PrimaryButton = null;
			PrimaryLabel = null;
			SecondaryButton = null;
			SecondaryLabel = null;
			TertiaryButton = null;
			TertiaryLabel = null;
			FooterPanel = null;
			FooterTitle = null;
			InfoIcon = null;
			InfoLabel = null;
			DetailPanel = null;
			DetailTitle = null;
			ActionButton = null;

			if (panel == null) {
				Logger.Error(StringTable.GetNullPanelText());
				return false;
			}

			// Cleared by any null factory result below and never set back to true.
			bool ok = true;

			// The last four numbers are used throughout as left, top, width and height. Desktop
			// splits the top area into MainPanel (x 5 to 330) and FooterPanel (x 340 to 630), both
			// y 10 to 175, with DetailPanel below them at y 185 to 450.
			MainPanel = panel.GetFactory().CreateShape(StringTable.GetMainPanelName(), StringTable.GetDefaultStyle(), StringTable.GetMainPanelImage(), 5.0f, 10.0f, 325.0f, 165.0f);
			if(MainPanel != null) {
				MainPanel.SetFont( StringTable.GetString334() );
				MainPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainPanel.SetScale(0.9f, 0.9f);
				MainPanel.SetPalette(Font.Palette.Frame);
				// MainPanel gets an action in every layout. FooterPanel never does, and
				// DetailPanel gets one only on desktop.
				MainPanel.SetAction( StringTable.GetMainPanelAction() );
			} else {
				ok = false;
			}



			// MainTitle fills the left part of MainPanel (x 15 to 225, y 45 to 130), leaving room
			// for PrimaryButton beside it at x 235 to 320.
			MainTitle = panel.GetFactory().CreateHover(StringTable.GetMainTitleName(), StringTable.GetDefaultStyle(), 15.0f, 45.0f, 210.0f, 85.0f);
			if(MainTitle != null) {
				MainTitle.SetFont( StringTable.GetString334() );
				MainTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainTitle.SetScale(0.9f, 0.9f);
				MainTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}



			// PrimaryButton is an 85 by 85 square, level with MainTitle.
			PrimaryButton = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 235.0f, 45.0f, 85.0f, 85.0f);
			if(PrimaryButton != null) {
				PrimaryButton.SetFont( StringTable.GetString334() );
				PrimaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryButton.SetScale(0.9f, 0.9f);
				PrimaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}



			// The row of five small text boxes at y 140 steps by 63.75: each box is 55 wide with
			// an 8.75 gap. For example, 20 + 63.75 gives 83.75 for SecondaryButton, followed by
			// 147.5 and 211.25. TertiaryLabel at 275 is only 45 wide and ends at 320, like
			// PrimaryButton.
			PrimaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 20.0f, 140.0f, 55.0f, 25.0f);
			if(PrimaryLabel != null) {
				PrimaryLabel.SetFont( StringTable.GetString334() );
				PrimaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryLabel.SetScale(0.9f, 0.9f);
				PrimaryLabel.SetPalette(Font.Palette.Default);
				// Of the six small boxes, PrimaryLabel and InfoLabel share the label action, while
				// SecondaryLabel and TertiaryButton each have their own. PrimaryButton,
				// SecondaryButton and TertiaryLabel get no action in any layout.
				PrimaryLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}



			SecondaryButton = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryButtonText(), 83.75f, 140.0f, 55.0f, 25.0f);
			if(SecondaryButton != null) {
				SecondaryButton.SetFont( StringTable.GetString334() );
				SecondaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryButton.SetScale(0.9f, 0.9f);
				SecondaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}



			SecondaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryLabelName(), 147.5f, 140.0f, 55.0f, 25.0f);
			if(SecondaryLabel != null) {
				SecondaryLabel.SetFont( StringTable.GetString334() );
				SecondaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryLabel.SetScale(0.9f, 0.9f);
				SecondaryLabel.SetPalette(Font.Palette.Default);
				SecondaryLabel.SetAction( StringTable.GetSecondaryLabelAction() );
			} else {
				ok = false;
			}



			TertiaryButton = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryButtonName(), 211.25f, 140.0f, 55.0f, 25.0f);
			if(TertiaryButton != null) {
				TertiaryButton.SetFont( StringTable.GetString334() );
				TertiaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryButton.SetScale(0.71f, 0.71f);
				TertiaryButton.SetPalette(Font.Palette.Default);
				TertiaryButton.SetAction( StringTable.GetTertiaryButtonAction() );
			} else {
				ok = false;
			}



			TertiaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryLabelName(), 275.0f, 140.0f, 45.0f, 25.0f);
			if(TertiaryLabel != null) {
				TertiaryLabel.SetFont( StringTable.GetString334() );
				TertiaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryLabel.SetScale(0.71f, 0.71f);
				TertiaryLabel.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}



			// FooterPanel and FooterTitle mirror the main pair on the right half: 340 + 290 = 630,
			// inside the 640 canvas width.
			FooterPanel = panel.GetFactory().CreateShape(StringTable.GetFooterPanelName(), StringTable.GetDefaultStyle(), StringTable.GetFooterPanelImage(), 340.0f, 10.0f, 290.0f, 165.0f);
			if(FooterPanel != null) {
				FooterPanel.SetFont( StringTable.GetString334() );
				FooterPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterPanel.SetScale(0.9f, 0.9f);
				FooterPanel.SetPalette(Font.Palette.Frame);
			} else {
				ok = false;
			}



			FooterTitle = panel.GetFactory().CreateHover(StringTable.GetFooterTitleName(), StringTable.GetDefaultStyle(), 350.0f, 50.0f, 270.0f, 115.0f);
			if(FooterTitle != null) {
				FooterTitle.SetFont( StringTable.GetString334() );
				FooterTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterTitle.SetScale(0.9f, 0.9f);
				FooterTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}



			// InfoIcon is a 20 by 20 box in the top-right corner of FooterPanel (x 605 to 625),
			// with InfoLabel just left of it at x 530 to 595, both above FooterTitle's top at y
			// 50.
			InfoIcon = panel.GetFactory().CreateTextBox(StringTable.GetInfoIconName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 605.0f, 15.0f, 20.0f, 20.0f);
			if(InfoIcon != null) {
				// The overlay is set before the enable and style calls, the same order used in
				// every layout.
				InfoIcon.SetOverlay(HudRenderer.StdOverlay.Info);
				InfoIcon.SetEnabled( true );
				InfoIcon.SetFont( StringTable.GetString334() );
				InfoIcon.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoIcon.SetScale(0.9f, 0.9f);
				InfoIcon.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}



			InfoLabel = panel.GetFactory().CreateTextBox(StringTable.GetInfoLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 530.0f, 15.0f, 65.0f, 20.0f);
			if(InfoLabel != null) {
				InfoLabel.SetEnabled( true );
				InfoLabel.SetFont( StringTable.GetString334() );
				InfoLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoLabel.SetScale(0.9f, 0.9f);
				InfoLabel.SetPalette(Font.Palette.Default);
				InfoLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}



			// DetailPanel spans almost the full width (x 5 to 635) under the two upper panels, and
			// DetailTitle is inset by 10 on each side (x 15 to 625).
			DetailPanel = panel.GetFactory().CreateShape(StringTable.GetDetailPanelName(), StringTable.GetDefaultStyle(), StringTable.GetDetailPanelImage(), 5.0f, 185.0f, 630.0f, 265.0f);
			if(DetailPanel != null) {
				DetailPanel.SetFont( StringTable.GetString334() );
				DetailPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailPanel.SetScale(0.9f, 0.9f);
				DetailPanel.SetPalette(Font.Palette.Frame);
				DetailPanel.SetAction( StringTable.GetDetailPanelAction() );
			} else {
				ok = false;
			}



			DetailTitle = panel.GetFactory().CreateHover(StringTable.GetDetailTitleName(), StringTable.GetDefaultStyle(), 15.0f, 220.0f, 610.0f, 220.0f);
			if(DetailTitle != null) {
				DetailTitle.SetFont( StringTable.GetString334() );
				DetailTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailTitle.SetScale(0.9f, 0.9f);
				DetailTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}



			// Desktop places ActionButton at x 280, y 170; the other four layouts use x 195, y
			// 160, with the same 80 by 25 size.
			ActionButton = panel.GetFactory().CreateTextBox(StringTable.GetCloseCaption(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetCloseCaption(), 280.0f, 170.0f, 80.0f, 25.0f);
			if(ActionButton != null) {
				ActionButton.SetFont( StringTable.GetString334() );
				ActionButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				ActionButton.SetScale(0.9f, 0.9f);
				ActionButton.SetPalette(Font.Palette.Default);
				ActionButton.SetAction( StringTable.GetCloseAction() );
			} else {
				ok = false;
			}



			// One summary error covers all failures. The failed controls are not named, but their
			// fields are null.
			if (!ok) {
				Logger.Error(StringTable.GetLayoutFailedText());
				return false;
			}

			return true;
		}


		/// <summary>
		/// Phone portrait canvas: the same steps as the desktop builder, with a 640 by 480 window
		/// at top 50, the default body style, the narrow hint, no footer text and a vertical offset
		/// of 560.
		/// </summary>
		public Panel BuildPhonePortraitCanvas(Page page) {
			Canvas = null;

			Panel.PanelOptions options = new Panel.PanelOptions() {
				Kind = Panel.PanelKind.Window,
				Left = 0.0f,
				Top = 50.0f,
				Width = 640.0f,
				Height = 480.0f,
				Alignment = Panel.PanelAlignment.Center,
				HasTitleBar = true,
				IsResizable = false,
				HasCloseButton = true,
				Style = StringTable.GetDefaultStyle(),
				TitleStyle = StringTable.GetDefaultStyle(),
				Background = null,
				BodyStyle = StringTable.GetDefaultStyle(),
				FontName = StringTable.GetString334(),
				Title = StringTable.GetCanvasTitle(),
				CloseCaption = StringTable.GetCloseCaption(),
				CloseIcon = StringTable.GetCloseIcon(),
				HintText = StringTable.GetNarrowHint(),
				CloseAction = StringTable.GetCloseAction(),
				FooterText = null
			};

			page.SetLayout(DeviceProfile.Layout.PhonePortrait);
			Canvas = page.CreatePanel(StringTable.GetCanvasName(), options);
			if (Canvas == null) {
				Logger.Error(StringTable.GetCanvasFailedText());
				return null;
			}
			Canvas.SetColor(1.0f, 1.0f, 1.0f, 0.8f);
			Canvas.SetScale(1.0f, 1.0f);
			Canvas.SetPalette(Font.Palette.Default);
			Canvas.SetOffset(0.0f, 560.0f);

			if (!BuildPhonePortraitControls(Canvas)) {
				Logger.Error(StringTable.GetControlsFailedText());
			}

			if (ScreenDetails != null && ScreenDetails.Settings.DebugMode) {
				Canvas.SetDebugDraw(true, false);
			}

			Canvas.SetOwner(this);
			return Canvas;
		}


		/// <summary>
		/// Phone portrait controls stack the three shape panels vertically at a full width of 600
		/// instead of placing them side by side: MainPanel at y 10 to 245, FooterPanel at y 255 to
		/// 530 and DetailPanel at y 540 to 990.
		/// </summary>
		public bool BuildPhonePortraitControls(Panel panel) {
			MainPanel = null;
			MainTitle = null;
			PrimaryButton = null;
			PrimaryLabel = null;
			SecondaryButton = null;
			SecondaryLabel = null;
			TertiaryButton = null;
			TertiaryLabel = null;
			FooterPanel = null;
			FooterTitle = null;
			InfoIcon = null;
			InfoLabel = null;
			DetailPanel = null;
			DetailTitle = null;
			ActionButton = null;

			if (panel == null) {
				Logger.Error(StringTable.GetNullPanelText());
				return false;
			}

			bool ok = true;

			// Compared with desktop, this layout creates the same controls with the same factory
			// calls, styles and actions. Only the rectangles, a few SetEnabled calls,
			// DetailPanel's missing action and ActionButton's hiding differ.
			MainPanel = panel.GetFactory().CreateShape(StringTable.GetMainPanelName(), StringTable.GetDefaultStyle(), StringTable.GetMainPanelImage(), 10.0f, 10.0f, 600.0f, 235.0f);
			if(MainPanel != null) {
				MainPanel.SetFont( StringTable.GetString334() );
				MainPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainPanel.SetScale(0.9f, 0.9f);
				MainPanel.SetPalette(Font.Palette.Frame);
				MainPanel.SetAction( StringTable.GetMainPanelAction() );
			} else {
				ok = false;
			}


			// MainTitle (x 20 to 425) and PrimaryButton (x 435 to 595) share the top of MainPanel,
			// and both are 130 tall.
			MainTitle = panel.GetFactory().CreateHover(StringTable.GetMainTitleName(), StringTable.GetDefaultStyle(), 20.0f, 45.0f, 405.0f, 130.0f);
			if(MainTitle != null) {
				MainTitle.SetFont( StringTable.GetString334() );
				MainTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainTitle.SetScale(0.9f, 0.9f);
				MainTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			PrimaryButton = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 435.0f, 45.0f, 160.0f, 130.0f);
			if(PrimaryButton != null) {
				PrimaryButton.SetFont( StringTable.GetString334() );
				PrimaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryButton.SetScale(0.9f, 0.9f);
				PrimaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// The row at y 190 has three 105-wide boxes with 12.5 gaps, stepping by 117.5 (20,
			// 137.5, 255). TertiaryButton widens to 130 (372.5 to 502.5), and TertiaryLabel fills
			// 515 to 595.
			PrimaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 20.0f, 190.0f, 105.0f, 45.0f);
			if(PrimaryLabel != null) {
				PrimaryLabel.SetFont( StringTable.GetString334() );
				PrimaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryLabel.SetScale(0.9f, 0.9f);
				PrimaryLabel.SetPalette(Font.Palette.Default);
				PrimaryLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}


			SecondaryButton = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryButtonText(), 137.5f, 190.0f, 105.0f, 45.0f);
			if(SecondaryButton != null) {
				// Phone portrait explicitly enables the secondary pair, which desktop does not do.
				SecondaryButton.SetEnabled( true );
				SecondaryButton.SetFont( StringTable.GetString334() );
				SecondaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryButton.SetScale(0.9f, 0.9f);
				SecondaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			SecondaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryLabelName(), 255.0f, 190.0f, 105.0f, 45.0f);
			if(SecondaryLabel != null) {
				SecondaryLabel.SetEnabled( true );
				SecondaryLabel.SetFont( StringTable.GetString334() );
				SecondaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryLabel.SetScale(0.9f, 0.9f);
				SecondaryLabel.SetPalette(Font.Palette.Default);
				SecondaryLabel.SetAction( StringTable.GetSecondaryLabelAction() );
			} else {
				ok = false;
			}


			TertiaryButton = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryButtonName(), 372.5f, 190.0f, 130.0f, 45.0f);
			if(TertiaryButton != null) {
				TertiaryButton.SetFont( StringTable.GetString334() );
				TertiaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryButton.SetScale(0.71f, 0.71f);
				TertiaryButton.SetPalette(Font.Palette.Default);
				TertiaryButton.SetAction( StringTable.GetTertiaryButtonAction() );
			} else {
				ok = false;
			}


			TertiaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryLabelName(), 515.0f, 190.0f, 80.0f, 45.0f);
			if(TertiaryLabel != null) {
				TertiaryLabel.SetFont( StringTable.GetString334() );
				TertiaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryLabel.SetScale(0.71f, 0.71f);
				TertiaryLabel.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			FooterPanel = panel.GetFactory().CreateShape(StringTable.GetFooterPanelName(), StringTable.GetDefaultStyle(), StringTable.GetFooterPanelImage(), 10.0f, 255.0f, 600.0f, 275.0f);
			if(FooterPanel != null) {
				FooterPanel.SetFont( StringTable.GetString334() );
				FooterPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterPanel.SetScale(0.9f, 0.9f);
				FooterPanel.SetPalette(Font.Palette.Frame);
			} else {
				ok = false;
			}


			FooterTitle = panel.GetFactory().CreateHover(StringTable.GetFooterTitleName(), StringTable.GetDefaultStyle(), 20.0f, 290.0f, 580.0f, 175.0f);
			if(FooterTitle != null) {
				FooterTitle.SetFont( StringTable.GetString334() );
				FooterTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterTitle.SetScale(0.9f, 0.9f);
				FooterTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// Here the info pair sits at the bottom of FooterPanel (y 475 to 520) instead of its
			// top corner, with InfoLabel at x 222.5 to 417.5 and InfoIcon at x 485 to 595.
			InfoIcon = panel.GetFactory().CreateTextBox(StringTable.GetInfoIconName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 485.0f, 475.0f, 110.0f, 45.0f);
			if(InfoIcon != null) {
				InfoIcon.SetOverlay(HudRenderer.StdOverlay.Info);
				InfoIcon.SetEnabled( true );
				InfoIcon.SetFont( StringTable.GetString334() );
				InfoIcon.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoIcon.SetScale(0.9f, 0.9f);
				InfoIcon.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			InfoLabel = panel.GetFactory().CreateTextBox(StringTable.GetInfoLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 222.5f, 475.0f, 195.0f, 45.0f);
			if(InfoLabel != null) {
				InfoLabel.SetEnabled( true );
				InfoLabel.SetFont( StringTable.GetString334() );
				InfoLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoLabel.SetScale(0.9f, 0.9f);
				InfoLabel.SetPalette(Font.Palette.Default);
				InfoLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}


			DetailPanel = panel.GetFactory().CreateShape(StringTable.GetDetailPanelName(), StringTable.GetDefaultStyle(), StringTable.GetDetailPanelImage(), 10.0f, 540.0f, 600.0f, 450.0f);
			if(DetailPanel != null) {
				DetailPanel.SetFont( StringTable.GetString334() );
				DetailPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailPanel.SetScale(0.9f, 0.9f);
				DetailPanel.SetPalette(Font.Palette.Frame);
			} else {
				ok = false;
			}


			DetailTitle = panel.GetFactory().CreateHover(StringTable.GetDetailTitleName(), StringTable.GetDefaultStyle(), 20.0f, 575.0f, 580.0f, 405.0f);
			if(DetailTitle != null) {
				DetailTitle.SetFont( StringTable.GetString334() );
				DetailTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailTitle.SetScale(0.9f, 0.9f);
				DetailTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// Created at the shared x 195, y 160 rectangle, styled, and then hidden right away, so
			// the field holds a control that is not shown.
			ActionButton = panel.GetFactory().CreateTextBox(StringTable.GetCloseCaption(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetCloseCaption(), 195.0f, 160.0f, 80.0f, 25.0f);
			if(ActionButton != null) {
				ActionButton.SetFont( StringTable.GetString334() );
				ActionButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				ActionButton.SetScale(0.9f, 0.9f);
				ActionButton.SetPalette(Font.Palette.Default);
				ActionButton.SetAction( StringTable.GetCloseAction() );
				ActionButton.Hide();
			} else {
				ok = false;
			}


			if (!ok) {
				Logger.Error(StringTable.GetLayoutFailedText());
				return false;
			}

			return true;
		}


		/// <summary>
		/// Phone landscape canvas: a shorter 425-high window at top 55, with the default body
		/// style, the narrow hint, no footer text and a vertical offset of 795.
		/// </summary>
		public Panel BuildPhoneLandscapeCanvas(Page page) {
			Canvas = null;

			Panel.PanelOptions options = new Panel.PanelOptions() {
				Kind = Panel.PanelKind.Window,
				Left = 0.0f,
				Top = 55.0f,
				Width = 640.0f,
				Height = 425.0f,
				Alignment = Panel.PanelAlignment.Center,
				HasTitleBar = true,
				IsResizable = false,
				HasCloseButton = true,
				Style = StringTable.GetDefaultStyle(),
				TitleStyle = StringTable.GetDefaultStyle(),
				Background = null,
				BodyStyle = StringTable.GetDefaultStyle(),
				FontName = StringTable.GetString334(),
				Title = StringTable.GetCanvasTitle(),
				CloseCaption = StringTable.GetCloseCaption(),
				CloseIcon = StringTable.GetCloseIcon(),
				HintText = StringTable.GetNarrowHint(),
				CloseAction = StringTable.GetCloseAction(),
				FooterText = null
			};

			page.SetLayout(DeviceProfile.Layout.PhoneLandscape);
			Canvas = page.CreatePanel(StringTable.GetCanvasName(), options);
			if (Canvas == null) {
				Logger.Error(StringTable.GetCanvasFailedText());
				return null;
			}
			Canvas.SetColor(1.0f, 1.0f, 1.0f, 0.8f);
			Canvas.SetScale(1.0f, 1.0f);
			Canvas.SetPalette(Font.Palette.Default);
			Canvas.SetOffset(0.0f, 795.0f);

			if (!BuildPhoneLandscapeControls(Canvas)) {
				Logger.Error(StringTable.GetControlsFailedText());
			}

			if (ScreenDetails != null && ScreenDetails.Settings.DebugMode) {
				Canvas.SetDebugDraw(true, false);
			}

			Canvas.SetOwner(this);
			return Canvas;
		}


		/// <summary>
		/// Phone landscape controls also stack the shape panels at width 600 (x 15 to 615):
		/// MainPanel at y 10 to 255, FooterPanel at y 270 to 575 and DetailPanel at y 595 to 1215.
		/// </summary>
		public bool BuildPhoneLandscapeControls(Panel panel) {
			MainPanel = null;
			MainTitle = null;
			PrimaryButton = null;
			PrimaryLabel = null;
			SecondaryButton = null;
			SecondaryLabel = null;
			TertiaryButton = null;
			TertiaryLabel = null;
			FooterPanel = null;
			FooterTitle = null;
			InfoIcon = null;
			InfoLabel = null;
			DetailPanel = null;
			DetailTitle = null;
			ActionButton = null;

			if (panel == null) {
				Logger.Error(StringTable.GetNullPanelText());
				return false;
			}

			bool ok = true;

			// Compared with desktop, this layout keeps the same controls and styling; the
			// rectangles differ, DetailPanel has no action, ActionButton is hidden, and no
			// SetEnabled calls are added beyond the info pair.
			MainPanel = panel.GetFactory().CreateShape(StringTable.GetMainPanelName(), StringTable.GetDefaultStyle(), StringTable.GetMainPanelImage(), 15.0f, 10.0f, 600.0f, 245.0f);
			if(MainPanel != null) {
				MainPanel.SetFont( StringTable.GetString334() );
				MainPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainPanel.SetScale(0.9f, 0.9f);
				MainPanel.SetPalette(Font.Palette.Frame);
				MainPanel.SetAction( StringTable.GetMainPanelAction() );
			} else {
				ok = false;
			}


			MainTitle = panel.GetFactory().CreateHover(StringTable.GetMainTitleName(), StringTable.GetDefaultStyle(), 25.0f, 60.0f, 335.0f, 180.0f);
			if(MainTitle != null) {
				MainTitle.SetFont( StringTable.GetString334() );
				MainTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainTitle.SetScale(0.9f, 0.9f);
				MainTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// PrimaryButton is tall here, 100 by 150 at x 375 to 475, between MainTitle (x 25 to
			// 360) and the column of small boxes.
			PrimaryButton = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 375.0f, 75.0f, 100.0f, 150.0f);
			if(PrimaryButton != null) {
				PrimaryButton.SetFont( StringTable.GetString334() );
				PrimaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryButton.SetScale(0.9f, 0.9f);
				PrimaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// The small boxes form a column at x 490 instead of a row. Its rows at y 65, 111.67,
			// 158.33 and 205 step by about 46.67, which is a 40 height plus a 6.67 gap. The last
			// row splits into TertiaryButton (490 to 555) and TertiaryLabel (560 to 605).
			PrimaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 490.0f, 65.0f, 115.0f, 40.0f);
			if(PrimaryLabel != null) {
				PrimaryLabel.SetFont( StringTable.GetString334() );
				PrimaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryLabel.SetScale(0.9f, 0.9f);
				PrimaryLabel.SetPalette(Font.Palette.Default);
				PrimaryLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}


			SecondaryButton = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryButtonText(), 490.0f, 111.67f, 115.0f, 40.0f);
			if(SecondaryButton != null) {
				SecondaryButton.SetFont( StringTable.GetString334() );
				SecondaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryButton.SetScale(0.9f, 0.9f);
				SecondaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			SecondaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryLabelName(), 490.0f, 158.33f, 115.0f, 40.0f);
			if(SecondaryLabel != null) {
				SecondaryLabel.SetFont( StringTable.GetString334() );
				SecondaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryLabel.SetScale(0.9f, 0.9f);
				SecondaryLabel.SetPalette(Font.Palette.Default);
				SecondaryLabel.SetAction( StringTable.GetSecondaryLabelAction() );
			} else {
				ok = false;
			}


			TertiaryButton = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryButtonName(), 490.0f, 205.0f, 65.0f, 40.0f);
			if(TertiaryButton != null) {
				TertiaryButton.SetFont( StringTable.GetString334() );
				TertiaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryButton.SetScale(0.71f, 0.71f);
				TertiaryButton.SetPalette(Font.Palette.Default);
				TertiaryButton.SetAction( StringTable.GetTertiaryButtonAction() );
			} else {
				ok = false;
			}


			TertiaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryLabelName(), 560.0f, 205.0f, 45.0f, 40.0f);
			if(TertiaryLabel != null) {
				TertiaryLabel.SetFont( StringTable.GetString334() );
				TertiaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryLabel.SetScale(0.71f, 0.71f);
				TertiaryLabel.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			FooterPanel = panel.GetFactory().CreateShape(StringTable.GetFooterPanelName(), StringTable.GetDefaultStyle(), StringTable.GetFooterPanelImage(), 15.0f, 270.0f, 600.0f, 305.0f);
			if(FooterPanel != null) {
				FooterPanel.SetFont( StringTable.GetString334() );
				FooterPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterPanel.SetScale(0.9f, 0.9f);
				FooterPanel.SetPalette(Font.Palette.Frame);
			} else {
				ok = false;
			}


			FooterTitle = panel.GetFactory().CreateHover(StringTable.GetFooterTitleName(), StringTable.GetDefaultStyle(), 25.0f, 325.0f, 480.0f, 240.0f);
			if(FooterTitle != null) {
				FooterTitle.SetFont( StringTable.GetString334() );
				FooterTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterTitle.SetScale(0.9f, 0.9f);
				FooterTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// InfoIcon and InfoLabel are both 85 by 50 at x 520, at y 325 and y 445, to the right
			// of FooterTitle (x 25 to 505).
			InfoIcon = panel.GetFactory().CreateTextBox(StringTable.GetInfoIconName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 520.0f, 325.0f, 85.0f, 50.0f);
			if(InfoIcon != null) {
				InfoIcon.SetOverlay(HudRenderer.StdOverlay.Info);
				InfoIcon.SetEnabled( true );
				InfoIcon.SetFont( StringTable.GetString334() );
				InfoIcon.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoIcon.SetScale(0.9f, 0.9f);
				InfoIcon.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			InfoLabel = panel.GetFactory().CreateTextBox(StringTable.GetInfoLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 520.0f, 445.0f, 85.0f, 50.0f);
			if(InfoLabel != null) {
				InfoLabel.SetEnabled( true );
				InfoLabel.SetFont( StringTable.GetString334() );
				InfoLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoLabel.SetScale(0.9f, 0.9f);
				InfoLabel.SetPalette(Font.Palette.Default);
				InfoLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}


			DetailPanel = panel.GetFactory().CreateShape(StringTable.GetDetailPanelName(), StringTable.GetDefaultStyle(), StringTable.GetDetailPanelImage(), 15.0f, 595.0f, 600.0f, 620.0f);
			if(DetailPanel != null) {
				DetailPanel.SetFont( StringTable.GetString334() );
				DetailPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailPanel.SetScale(0.9f, 0.9f);
				DetailPanel.SetPalette(Font.Palette.Frame);
			} else {
				ok = false;
			}


			DetailTitle = panel.GetFactory().CreateHover(StringTable.GetDetailTitleName(), StringTable.GetDefaultStyle(), 20.0f, 650.0f, 580.0f, 555.0f);
			if(DetailTitle != null) {
				DetailTitle.SetFont( StringTable.GetString334() );
				DetailTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailTitle.SetScale(0.9f, 0.9f);
				DetailTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			ActionButton = panel.GetFactory().CreateTextBox(StringTable.GetCloseCaption(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetCloseCaption(), 195.0f, 160.0f, 80.0f, 25.0f);
			if(ActionButton != null) {
				ActionButton.SetFont( StringTable.GetString334() );
				ActionButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				ActionButton.SetScale(0.9f, 0.9f);
				ActionButton.SetPalette(Font.Palette.Default);
				ActionButton.SetAction( StringTable.GetCloseAction() );
				ActionButton.Hide();
			} else {
				ok = false;
			}


			if (!ok) {
				Logger.Error(StringTable.GetLayoutFailedText());
				return false;
			}

			return true;
		}


		/// <summary>
		/// Tablet portrait canvas: 640 by 445 at top 35, with the canvas body style and wide hint
		/// like desktop, but no footer text and a zero offset.
		/// </summary>
		public Panel BuildTabletPortraitCanvas(Page page) {
			Canvas = null;

			Panel.PanelOptions options = new Panel.PanelOptions() {
				Kind = Panel.PanelKind.Window,
				Left = 0.0f,
				Top = 35.0f,
				Width = 640.0f,
				Height = 445.0f,
				Alignment = Panel.PanelAlignment.Center,
				HasTitleBar = true,
				IsResizable = false,
				HasCloseButton = true,
				Style = StringTable.GetDefaultStyle(),
				TitleStyle = StringTable.GetDefaultStyle(),
				Background = null,
				BodyStyle = StringTable.GetCanvasStyle(),
				FontName = StringTable.GetString334(),
				Title = StringTable.GetCanvasTitle(),
				CloseCaption = StringTable.GetCloseCaption(),
				CloseIcon = StringTable.GetCloseIcon(),
				HintText = StringTable.GetWideHint(),
				CloseAction = StringTable.GetCloseAction(),
				FooterText = null
			};

			page.SetLayout(DeviceProfile.Layout.TabletPortrait);
			Canvas = page.CreatePanel(StringTable.GetCanvasName(), options);
			if (Canvas == null) {
				Logger.Error(StringTable.GetCanvasFailedText());
				return null;
			}
			Canvas.SetColor(1.0f, 1.0f, 1.0f, 0.8f);
			Canvas.SetScale(1.0f, 1.0f);
			Canvas.SetPalette(Font.Palette.Default);
			Canvas.SetOffset(0.0f, 0.0f);

			if (!BuildTabletPortraitControls(Canvas)) {
				Logger.Error(StringTable.GetControlsFailedText());
			}

			if (ScreenDetails != null && ScreenDetails.Settings.DebugMode) {
				Canvas.SetDebugDraw(true, false);
			}

			Canvas.SetOwner(this);
			return Canvas;
		}


		/// <summary>
		/// Tablet portrait controls follow the desktop arrangement: two shape panels side by side
		/// (MainPanel x 5 to 350, FooterPanel x 360 to 635, both y 5 to 175) above DetailPanel at y
		/// 180 to 445.
		/// </summary>
		public bool BuildTabletPortraitControls(Panel panel) {
			MainPanel = null;
			MainTitle = null;
			PrimaryButton = null;
			PrimaryLabel = null;
			SecondaryButton = null;
			SecondaryLabel = null;
			TertiaryButton = null;
			TertiaryLabel = null;
			FooterPanel = null;
			FooterTitle = null;
			InfoIcon = null;
			InfoLabel = null;
			DetailPanel = null;
			DetailTitle = null;
			ActionButton = null;

			if (panel == null) {
				Logger.Error(StringTable.GetNullPanelText());
				return false;
			}

			bool ok = true;

			// Compared with desktop, this layout keeps the same controls and styling; the
			// rectangles differ, more boxes are explicitly enabled, DetailPanel has no action and
			// ActionButton is hidden.
			MainPanel = panel.GetFactory().CreateShape(StringTable.GetMainPanelName(), StringTable.GetDefaultStyle(), StringTable.GetMainPanelImage(), 5.0f, 5.0f, 345.0f, 170.0f);
			if(MainPanel != null) {
				MainPanel.SetFont( StringTable.GetString334() );
				MainPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainPanel.SetScale(0.9f, 0.9f);
				MainPanel.SetPalette(Font.Palette.Frame);
				MainPanel.SetAction( StringTable.GetMainPanelAction() );
			} else {
				ok = false;
			}


			MainTitle = panel.GetFactory().CreateHover(StringTable.GetMainTitleName(), StringTable.GetDefaultStyle(), 15.0f, 30.0f, 225.0f, 95.0f);
			if(MainTitle != null) {
				MainTitle.SetFont( StringTable.GetString334() );
				MainTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainTitle.SetScale(0.9f, 0.9f);
				MainTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			PrimaryButton = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 250.0f, 43.0f, 85.0f, 60.0f);
			if(PrimaryButton != null) {
				PrimaryButton.SetFont( StringTable.GetString334() );
				PrimaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryButton.SetScale(0.9f, 0.9f);
				PrimaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// The row at y 135 uses 7.5 gaps with mixed widths: 15 to 75, 82.5 to 132.5, 140 to
			// 200, 207.5 to 282.5 and 290 to 340. Both tablet layouts explicitly enable
			// PrimaryLabel, the secondary pair and TertiaryButton, but never TertiaryLabel.
			PrimaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 15.0f, 135.0f, 60.0f, 30.0f);
			if(PrimaryLabel != null) {
				PrimaryLabel.SetEnabled( true );
				PrimaryLabel.SetFont( StringTable.GetString334() );
				PrimaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryLabel.SetScale(0.9f, 0.9f);
				PrimaryLabel.SetPalette(Font.Palette.Default);
				PrimaryLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}


			SecondaryButton = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryButtonText(), 82.5f, 135.0f, 50.0f, 30.0f);
			if(SecondaryButton != null) {
				SecondaryButton.SetEnabled( true );
				SecondaryButton.SetFont( StringTable.GetString334() );
				SecondaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryButton.SetScale(0.9f, 0.9f);
				SecondaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			SecondaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryLabelName(), 140.0f, 135.0f, 60.0f, 30.0f);
			if(SecondaryLabel != null) {
				SecondaryLabel.SetEnabled( true );
				SecondaryLabel.SetFont( StringTable.GetString334() );
				SecondaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryLabel.SetScale(0.9f, 0.9f);
				SecondaryLabel.SetPalette(Font.Palette.Default);
				SecondaryLabel.SetAction( StringTable.GetSecondaryLabelAction() );
			} else {
				ok = false;
			}


			TertiaryButton = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryButtonName(), 207.5f, 135.0f, 75.0f, 30.0f);
			if(TertiaryButton != null) {
				TertiaryButton.SetEnabled( true );
				TertiaryButton.SetFont( StringTable.GetString334() );
				TertiaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryButton.SetScale(0.71f, 0.71f);
				TertiaryButton.SetPalette(Font.Palette.Default);
				TertiaryButton.SetAction( StringTable.GetTertiaryButtonAction() );
			} else {
				ok = false;
			}


			TertiaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryLabelName(), 290.0f, 135.0f, 50.0f, 30.0f);
			if(TertiaryLabel != null) {
				TertiaryLabel.SetFont( StringTable.GetString334() );
				TertiaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryLabel.SetScale(0.71f, 0.71f);
				TertiaryLabel.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			FooterPanel = panel.GetFactory().CreateShape(StringTable.GetFooterPanelName(), StringTable.GetDefaultStyle(), StringTable.GetFooterPanelImage(), 360.0f, 5.0f, 275.0f, 170.0f);
			if(FooterPanel != null) {
				FooterPanel.SetFont( StringTable.GetString334() );
				FooterPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterPanel.SetScale(0.9f, 0.9f);
				FooterPanel.SetPalette(Font.Palette.Frame);
			} else {
				ok = false;
			}


			FooterTitle = panel.GetFactory().CreateHover(StringTable.GetFooterTitleName(), StringTable.GetDefaultStyle(), 370.0f, 30.0f, 255.0f, 95.0f);
			if(FooterTitle != null) {
				FooterTitle.SetFont( StringTable.GetString334() );
				FooterTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterTitle.SetScale(0.9f, 0.9f);
				FooterTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// InfoIcon moves to the bottom row of FooterPanel here (x 565 to 625, y 135), beside
			// InfoLabel at x 375 to 470.
			InfoIcon = panel.GetFactory().CreateTextBox(StringTable.GetInfoIconName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 565.0f, 135.0f, 60.0f, 30.0f);
			if(InfoIcon != null) {
				InfoIcon.SetOverlay(HudRenderer.StdOverlay.Info);
				InfoIcon.SetEnabled( true );
				InfoIcon.SetFont( StringTable.GetString334() );
				InfoIcon.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoIcon.SetScale(0.9f, 0.9f);
				InfoIcon.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			InfoLabel = panel.GetFactory().CreateTextBox(StringTable.GetInfoLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 375.0f, 135.0f, 95.0f, 30.0f);
			if(InfoLabel != null) {
				InfoLabel.SetEnabled( true );
				InfoLabel.SetFont( StringTable.GetString334() );
				InfoLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoLabel.SetScale(0.9f, 0.9f);
				InfoLabel.SetPalette(Font.Palette.Default);
				InfoLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}


			DetailPanel = panel.GetFactory().CreateShape(StringTable.GetDetailPanelName(), StringTable.GetDefaultStyle(), StringTable.GetDetailPanelImage(), 5.0f, 180.0f, 630.0f, 265.0f);
			if(DetailPanel != null) {
				DetailPanel.SetFont( StringTable.GetString334() );
				DetailPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailPanel.SetScale(0.9f, 0.9f);
				DetailPanel.SetPalette(Font.Palette.Frame);
			} else {
				ok = false;
			}


			DetailTitle = panel.GetFactory().CreateHover(StringTable.GetDetailTitleName(), StringTable.GetDefaultStyle(), 15.0f, 210.0f, 610.0f, 230.0f);
			if(DetailTitle != null) {
				DetailTitle.SetFont( StringTable.GetString334() );
				DetailTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailTitle.SetScale(0.9f, 0.9f);
				DetailTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			ActionButton = panel.GetFactory().CreateTextBox(StringTable.GetCloseCaption(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetCloseCaption(), 195.0f, 160.0f, 80.0f, 25.0f);
			if(ActionButton != null) {
				ActionButton.SetFont( StringTable.GetString334() );
				ActionButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				ActionButton.SetScale(0.9f, 0.9f);
				ActionButton.SetPalette(Font.Palette.Default);
				ActionButton.SetAction( StringTable.GetCloseAction() );
				ActionButton.Hide();
			} else {
				ok = false;
			}


			if (!ok) {
				Logger.Error(StringTable.GetLayoutFailedText());
				return false;
			}

			return true;
		}


		/// <summary>
		/// Tablet landscape canvas: 640 by 440 at top 40, with the canvas body style, the wide
		/// hint, no footer text and a zero offset.
		/// </summary>
		public Panel BuildTabletLandscapeCanvas(Page page) {
			Canvas = null;

			Panel.PanelOptions options = new Panel.PanelOptions() {
				Kind = Panel.PanelKind.Window,
				Left = 0.0f,
				Top = 40.0f,
				Width = 640.0f,
				Height = 440.0f,
				Alignment = Panel.PanelAlignment.Center,
				HasTitleBar = true,
				IsResizable = false,
				HasCloseButton = true,
				Style = StringTable.GetDefaultStyle(),
				TitleStyle = StringTable.GetDefaultStyle(),
				Background = null,
				BodyStyle = StringTable.GetCanvasStyle(),
				FontName = StringTable.GetString334(),
				Title = StringTable.GetCanvasTitle(),
				CloseCaption = StringTable.GetCloseCaption(),
				CloseIcon = StringTable.GetCloseIcon(),
				HintText = StringTable.GetWideHint(),
				CloseAction = StringTable.GetCloseAction(),
				FooterText = null
			};

			page.SetLayout(DeviceProfile.Layout.TabletLandscape);
			Canvas = page.CreatePanel(StringTable.GetCanvasName(), options);
			if (Canvas == null) {
				Logger.Error(StringTable.GetCanvasFailedText());
				return null;
			}
			Canvas.SetColor(1.0f, 1.0f, 1.0f, 0.8f);
			Canvas.SetScale(1.0f, 1.0f);
			Canvas.SetPalette(Font.Palette.Default);
			Canvas.SetOffset(0.0f, 0.0f);

			if (!BuildTabletLandscapeControls(Canvas)) {
				Logger.Error(StringTable.GetControlsFailedText());
			}

			if (ScreenDetails != null && ScreenDetails.Settings.DebugMode) {
				Canvas.SetDebugDraw(true, false);
			}

			Canvas.SetOwner(this);
			return Canvas;
		}


		/// <summary>
		/// Tablet landscape controls use two equal 310 by 185 shape panels at y 0 (x 5 to 315 and x
		/// 325 to 635), over DetailPanel at y 185 to 445, which starts where they end.
		/// </summary>
		public bool BuildTabletLandscapeControls(Panel panel) {
			MainPanel = null;
			MainTitle = null;
			PrimaryButton = null;
			PrimaryLabel = null;
			SecondaryButton = null;
			SecondaryLabel = null;
			TertiaryButton = null;
			TertiaryLabel = null;
			FooterPanel = null;
			FooterTitle = null;
			InfoIcon = null;
			InfoLabel = null;
			DetailPanel = null;
			DetailTitle = null;
			ActionButton = null;

			if (panel == null) {
				Logger.Error(StringTable.GetNullPanelText());
				return false;
			}

			bool ok = true;

			// Same controls, styling and enabled set as tablet portrait; only the rectangles
			// differ.
			MainPanel = panel.GetFactory().CreateShape(StringTable.GetMainPanelName(), StringTable.GetDefaultStyle(), StringTable.GetMainPanelImage(), 5.0f, 0.0f, 310.0f, 185.0f);
			if(MainPanel != null) {
				MainPanel.SetFont( StringTable.GetString334() );
				MainPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainPanel.SetScale(0.9f, 0.9f);
				MainPanel.SetPalette(Font.Palette.Frame);
				MainPanel.SetAction( StringTable.GetMainPanelAction() );
			} else {
				ok = false;
			}


			MainTitle = panel.GetFactory().CreateHover(StringTable.GetMainTitleName(), StringTable.GetDefaultStyle(), 10.0f, 35.0f, 215.0f, 95.0f);
			if(MainTitle != null) {
				MainTitle.SetFont( StringTable.GetString334() );
				MainTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				MainTitle.SetScale(0.9f, 0.9f);
				MainTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			PrimaryButton = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 235.0f, 38.0f, 70.0f, 90.0f);
			if(PrimaryButton != null) {
				PrimaryButton.SetFont( StringTable.GetString334() );
				PrimaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryButton.SetScale(0.9f, 0.9f);
				PrimaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// The row at y 140 uses 5-unit gaps: 15 to 80, 85 to 125, 130 to 180, 185 to 250 and
			// 255 to 305, ending 10 short of MainPanel's right edge at 315.
			PrimaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetPrimaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 15.0f, 140.0f, 65.0f, 35.0f);
			if(PrimaryLabel != null) {
				PrimaryLabel.SetEnabled( true );
				PrimaryLabel.SetFont( StringTable.GetString334() );
				PrimaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				PrimaryLabel.SetScale(0.9f, 0.9f);
				PrimaryLabel.SetPalette(Font.Palette.Default);
				PrimaryLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}


			SecondaryButton = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryButtonText(), 85.0f, 140.0f, 40.0f, 35.0f);
			if(SecondaryButton != null) {
				SecondaryButton.SetEnabled( true );
				SecondaryButton.SetFont( StringTable.GetString334() );
				SecondaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryButton.SetScale(0.9f, 0.9f);
				SecondaryButton.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			SecondaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetSecondaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetSecondaryLabelName(), 130.0f, 140.0f, 50.0f, 35.0f);
			if(SecondaryLabel != null) {
				SecondaryLabel.SetEnabled( true );
				SecondaryLabel.SetFont( StringTable.GetString334() );
				SecondaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				SecondaryLabel.SetScale(0.9f, 0.9f);
				SecondaryLabel.SetPalette(Font.Palette.Default);
				SecondaryLabel.SetAction( StringTable.GetSecondaryLabelAction() );
			} else {
				ok = false;
			}


			TertiaryButton = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryButtonName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryButtonName(), 185.0f, 140.0f, 65.0f, 35.0f);
			if(TertiaryButton != null) {
				TertiaryButton.SetEnabled( true );
				TertiaryButton.SetFont( StringTable.GetString334() );
				TertiaryButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryButton.SetScale(0.71f, 0.71f);
				TertiaryButton.SetPalette(Font.Palette.Default);
				TertiaryButton.SetAction( StringTable.GetTertiaryButtonAction() );
			} else {
				ok = false;
			}


			TertiaryLabel = panel.GetFactory().CreateTextBox(StringTable.GetTertiaryLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetTertiaryLabelName(), 255.0f, 140.0f, 50.0f, 35.0f);
			if(TertiaryLabel != null) {
				TertiaryLabel.SetFont( StringTable.GetString334() );
				TertiaryLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				TertiaryLabel.SetScale(0.71f, 0.71f);
				TertiaryLabel.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			FooterPanel = panel.GetFactory().CreateShape(StringTable.GetFooterPanelName(), StringTable.GetDefaultStyle(), StringTable.GetFooterPanelImage(), 325.0f, 0.0f, 310.0f, 185.0f);
			if(FooterPanel != null) {
				FooterPanel.SetFont( StringTable.GetString334() );
				FooterPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterPanel.SetScale(0.9f, 0.9f);
				FooterPanel.SetPalette(Font.Palette.Frame);
			} else {
				ok = false;
			}


			FooterTitle = panel.GetFactory().CreateHover(StringTable.GetFooterTitleName(), StringTable.GetDefaultStyle(), 330.0f, 35.0f, 230.0f, 140.0f);
			if(FooterTitle != null) {
				FooterTitle.SetFont( StringTable.GetString334() );
				FooterTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				FooterTitle.SetScale(0.9f, 0.9f);
				FooterTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			// InfoIcon is a 35-unit square at the top right of FooterPanel (x 590 to 625), and
			// InfoLabel sits lower at y 140 (x 565 to 625), so both end at the same right edge.
			InfoIcon = panel.GetFactory().CreateTextBox(StringTable.GetInfoIconName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetString17(), 590.0f, 35.0f, 35.0f, 35.0f);
			if(InfoIcon != null) {
				InfoIcon.SetOverlay(HudRenderer.StdOverlay.Info);
				InfoIcon.SetEnabled( true );
				InfoIcon.SetFont( StringTable.GetString334() );
				InfoIcon.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoIcon.SetScale(0.9f, 0.9f);
				InfoIcon.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			InfoLabel = panel.GetFactory().CreateTextBox(StringTable.GetInfoLabelName(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetLabelText(), 565.0f, 140.0f, 60.0f, 35.0f);
			if(InfoLabel != null) {
				InfoLabel.SetEnabled( true );
				InfoLabel.SetFont( StringTable.GetString334() );
				InfoLabel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				InfoLabel.SetScale(0.9f, 0.9f);
				InfoLabel.SetPalette(Font.Palette.Default);
				InfoLabel.SetAction( StringTable.GetLabelAction() );
			} else {
				ok = false;
			}


			DetailPanel = panel.GetFactory().CreateShape(StringTable.GetDetailPanelName(), StringTable.GetDefaultStyle(), StringTable.GetDetailPanelImage(), 5.0f, 185.0f, 630.0f, 260.0f);
			if(DetailPanel != null) {
				DetailPanel.SetFont( StringTable.GetString334() );
				DetailPanel.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailPanel.SetScale(0.9f, 0.9f);
				DetailPanel.SetPalette(Font.Palette.Frame);
			} else {
				ok = false;
			}


			DetailTitle = panel.GetFactory().CreateHover(StringTable.GetDetailTitleName(), StringTable.GetDefaultStyle(), 10.0f, 220.0f, 620.0f, 215.0f);
			if(DetailTitle != null) {
				DetailTitle.SetFont( StringTable.GetString334() );
				DetailTitle.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				DetailTitle.SetScale(0.9f, 0.9f);
				DetailTitle.SetPalette(Font.Palette.Default);
			} else {
				ok = false;
			}


			ActionButton = panel.GetFactory().CreateTextBox(StringTable.GetCloseCaption(), TextBox.Slot.Slot1, StringTable.GetDefaultStyle(), StringTable.GetCloseCaption(), 195.0f, 160.0f, 80.0f, 25.0f);
			if(ActionButton != null) {
				ActionButton.SetFont( StringTable.GetString334() );
				ActionButton.SetColor(1.0f, 1.0f, 1.0f, 0.7f);
				ActionButton.SetScale(0.9f, 0.9f);
				ActionButton.SetPalette(Font.Palette.Default);
				ActionButton.SetAction( StringTable.GetCloseAction() );
				ActionButton.Hide();
			} else {
				ok = false;
			}


			if (!ok) {
				Logger.Error(StringTable.GetLayoutFailedText());
				return false;
			}

			return true;
		}


		/// <summary>
		/// Nulls the page, the canvas and all fifteen control fields. Unlike the Build*Controls
		/// methods, it also drops RootPage and Canvas, while it leaves ScreenDetails and Session
		/// unchanged. The constructors call it before a host is attached.
		/// </summary>
		public override void ClearControls() {
			RootPage = null;
			Canvas = null;
			MainPanel = null;
			MainTitle = null;
			PrimaryButton = null;
			PrimaryLabel = null;
			SecondaryButton = null;
			SecondaryLabel = null;
			TertiaryButton = null;
			TertiaryLabel = null;
			FooterPanel = null;
			FooterTitle = null;
			InfoIcon = null;
			InfoLabel = null;
			DetailPanel = null;
			DetailTitle = null;
			ActionButton = null;
		}

    }
}
