/*
 * Builds one screen of text-box controls in five arrangements, chosen by the layout value a
 * PageRequest carries. TryBuildPage passes the request to BuildLayout. BuildLayout gets a Page
 * from a factory and picks one Create…Panel method by layout. That method makes MainPanel and
 * calls the matching Populate… method to fill the fourteen control fields. ApplyLayout reruns only
 * the Populate step, on a panel the caller supplies. The host must be attached first, because
 * Display comes from it and each Create method reads it; ClearControls and every Populate method
 * null the shared fields before they are refilled.
 */
using App.Packing;
using CardGame;
using Layouts;
using StringResources;
using Palette = App.Display.Font.Palette;

namespace App.Layouts
{
	/// <summary>
	/// Keeps a public reference to every control it creates, so later layout passes and other code
	/// can reach them. Each control field is null until the Populate method for the current layout
	/// sets it. It goes back to null whenever a Populate method starts or ClearControls runs.
	/// </summary>
	public class ResponsiveScreen : PageBase
	{
		/// <summary>
		/// Read from aJR.aHW in the constructors and in Attach, and null while no host is attached.
		/// Each Create…Panel method checks it for null before it reads Display.YO.aCx.
		/// </summary>
		public DeviceProfile Display;

		/// <summary>
		/// Set only at the end of a BuildLayout call that got a page. BuildLayout nulls it first,
		/// so after a failed build it holds null rather than an older page.
		/// </summary>
		public Page RootLayout;

		/// <summary>
		/// Holds the panel from whichever Create…Panel method ran last. Each of those methods nulls
		/// it first, so it stays null when page.A returns no panel.
		/// </summary>
		public Panel MainPanel;

		/// <summary>
		/// In every layout the four main buttons share one size. Their second numbers go up in even
		/// steps in the order One, Three, Two, Four, for example 95, 145, 195, 245 on desktop.
		/// </summary>
		public CardGame.TextBox ButtonOne;
		public CardGame.TextBox ButtonTwo;
		public CardGame.TextBox ButtonThree;
		public CardGame.TextBox ButtonFour;
		/// <summary>
		/// Each side button takes its second number from ButtonOne, ButtonTwo or ButtonThree in
		/// that order. All three take StringTable.rF() as their fourth argument.
		/// </summary>
		public CardGame.TextBox SideButtonOne;
		public CardGame.TextBox SideButtonTwo;
		public CardGame.TextBox SideButtonThree;

		/// <summary>
		/// Created through panel.Bm().C, while every other control goes through panel.Bm().A.
		/// </summary>
		public ShapeControl BackgroundPanel;

		/// <summary>
		/// The only control placed in TextBox.Slot.Slot2, and the only one given StringTable.Mq()
		/// rather than Lv() as its third argument.
		/// </summary>
		public CardGame.TextBox TitleLabel;

		/// <summary>
		/// RefreshIcon and InfoIcon each get a HudRenderer.StdOverlay value and
		/// StringTable.GetString17() as their fourth argument. In every layout these two,
		/// StatusLabel and NameLabel share one second number, such as 372 on desktop.
		/// </summary>
		public CardGame.TextBox RefreshIcon;
		public CardGame.TextBox StatusLabel;
		public CardGame.TextBox InfoIcon;
		public CardGame.TextBox NameLabel;
		/// <summary>
		/// Gets 0.7 rather than 0.8 as the last value passed to B, and 0.9 rather than 1 for both
		/// values of b, in every layout.
		/// </summary>
		public CardGame.TextBox HelpButton;

		/// <summary>
		/// The order matters here. ClearControls empties the fields before Attach runs, and Display
		/// is read from aJR only after Attach may have set it. With a null host, Display stays null
		/// unless aJR is already non-null at that point.
		/// </summary>
		public ResponsiveScreen(PageRequest request, HostContext host) : base(request, host)
		{
			this.Display = null;
			this.ClearControls();
			if (host != null)
			{
				this.Attach(host);
			}
			// This second read of aJR also covers the null-host case, where Attach was skipped.
			if (this.aJR != null)
			{
				this.Display = this.aJR.aHW;
			}
		}

		/// <summary>
		/// Runs the same steps as the other constructor, without a PageRequest.
		/// </summary>
		public ResponsiveScreen(HostContext host) : base(host)
		{
			this.Display = null;
			this.ClearControls();
			if (host != null)
			{
				this.Attach(host);
			}
			if (this.aJR != null)
			{
				this.Display = this.aJR.aHW;
			}
		}

		// Change the host context given to this screen

		public void Attach(HostContext host)
		{
			// Needs both a non-null host and a non-null host.C(), because aJR and Display are read
			// from host.C() on the lines below.
			Logger.B(host != null && host.C() != null, StringTable.GetString17());
			base.A(host);
			// Display is read again here, so attaching a new host later replaces the Display read
			// by the constructor.
			this.aJR = host.C();
			this.Display = this.aJR.aHW;
		}

		/// <summary>
		/// Attaches host before calling host.A, so aJR and Display already come from that host when
		/// this screen is passed along. The result of host.A is returned unchanged.
		/// </summary>
		public bool Bind(HostContext host, ActionArgs args)
		{
			// Only host itself is checked here; Attach then checks host.C() as well.
			Logger.B(host != null, StringTable.GetString17());
			this.Attach(host);
			return host.A(args, this);
		}

		/// <summary>
		/// These four overrides do nothing, and OnControlEvent returns false for every control and
		/// record.
		/// </summary>
		public override void OnDataChanged(object value)
		{
		}

		public override void OnUpdate()
		{
		}

		public override void OnEvent(InputEvent inputEvent)
		{
		}

		public override bool OnControlEvent(CardGame.TextBox control, TextBox.EditRecord record)
		{
			return false;
		}

		/// <summary>
		/// Turns BuildLayout's result into a bool: false for a null request or when no page comes
		/// back, true otherwise. It passes request.N() as the factory, so BuildLayout falls back to
		/// its own request.N() call only when that value is null.
		/// </summary>
		public override bool TryBuildPage(PageRequest request)
		{
			if (request == null)
			{
				Logger.h(StringTable.GetString313());
				return false;
			}
			// The page itself is not kept here; BuildLayout has already stored it in RootLayout.
			if (this.BuildLayout(request, request.N()) == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the page and stores it in RootLayout, or logs and returns null. A non-null
		/// factory argument takes priority over request.N(). The result of the chosen Create method
		/// is not checked, so the page is returned even when its MainPanel could not be made.
		/// </summary>
		public Page BuildLayout(PageRequest request, PageFactory factory)
		{
			// Cleared before anything else, so every null return leaves RootLayout null.
			this.RootLayout = null;
			if (request == null)
			{
				Logger.h(StringTable.GetString313());
				return null;
			}
			PageFactory pageFactory;
			if (factory != null)
			{
				pageFactory = factory;
			}
			else
			{
				// Without a factory argument, request.N() is the only source left, and a null here
				// ends the build.
				pageFactory = request.N();
				if (pageFactory == null)
				{
					Logger.h(StringTable.BwO());
					return null;
				}
			}
			// The page comes from the factory, called with StringTable.BzM(). A null page is
			// logged in the else branch and ends with null.
			Page page = pageFactory.A(StringTable.BzM());
			if (page != null)
			{
				bool flag = false;
				// The page gets the request's layout before any panel is built. Each Create method
				// then calls page.A again with its own layout value.
				page.A(request.b());
				// Picks the builder from request.b(), which is read again at every check. For
				// example, TabletLandscape reaches CreateTabletLandscapePanel and sets flag, so
				// the desktop fallback below is skipped.
				if (request.b() == DeviceProfile.Layout.Default)
				{
					this.CreateDesktopPanel(page);
					flag = true;
				}
				if (request.b() == DeviceProfile.Layout.PhonePortrait)
				{
					this.CreatePhonePortraitPanel(page);
					flag = true;
				}
				if (request.b() == DeviceProfile.Layout.PhoneLandscape)
				{
					this.CreatePhoneLandscapePanel(page);
					flag = true;
				}
				if (request.b() == DeviceProfile.Layout.TabletPortrait)
				{
					this.CreateTabletPortraitPanel(page);
					flag = true;
				}
				if (request.b() == DeviceProfile.Layout.TabletLandscape)
				{
					this.CreateTabletLandscapePanel(page);
					flag = true;
				}
				if (!flag && request.b() == DeviceProfile.Layout.TabletPortrait)
				{
					this.CreatePhonePortraitPanel(page);
					flag = true;
				}
				if (!flag && request.b() == DeviceProfile.Layout.TabletLandscape)
				{
					this.CreatePhoneLandscapePanel(page);
					flag = true;
				}
				// Any layout value not matched above gets the desktop panel.
				if (!flag)
				{
					this.CreateDesktopPanel(page);
					flag = true;
				}
			}
			else
			{
				// A null page from the factory ends the build here, before RootLayout is set.
				Logger.h(StringTable.Bzm());
				return null;
			}
			// Reached only with a non-null page, and set even when the chosen Create method
			// returned null.
			this.RootLayout = page;
			return page;
		}

		/// <summary>
		/// Refills a panel the caller already has, using the same layout choice as BuildLayout but
		/// calling Populate… directly. No page or MainPanel is made, and Display is not read. A
		/// null panel gives false after Logger.L. Otherwise flag always ends true, so the Populate
		/// result never reaches the caller.
		/// </summary>
		public bool ApplyLayout(DeviceProfile.Layout layout, Panel panel)
		{
			if (panel == null)
			{
				Logger.L(null);
				return false;
			}
			bool flag = false;
			if (layout == DeviceProfile.Layout.Default)
			{
				this.PopulateDesktop(panel);
				flag = true;
			}
			if (layout == DeviceProfile.Layout.PhonePortrait)
			{
				this.PopulatePhonePortrait(panel);
				flag = true;
			}
			if (layout == DeviceProfile.Layout.PhoneLandscape)
			{
				this.PopulatePhoneLandscape(panel);
				flag = true;
			}
			if (layout == DeviceProfile.Layout.TabletPortrait)
			{
				this.PopulateTabletPortrait(panel);
				flag = true;
			}
			if (layout == DeviceProfile.Layout.TabletLandscape)
			{
				this.PopulateTabletLandscape(panel);
				flag = true;
			}
			if (!flag && layout == DeviceProfile.Layout.TabletPortrait)
			{
				this.PopulatePhonePortrait(panel);
				flag = true;
			}
			if (!flag && layout == DeviceProfile.Layout.TabletLandscape)
			{
				this.PopulatePhoneLandscape(panel);
				flag = true;
			}
			if (!flag)
			{
				// As in BuildLayout, an unmatched layout falls back to the desktop controls.
				this.PopulateDesktop(panel);
				flag = true;
			}
			return flag;
		}

		/// <summary>
		/// Makes MainPanel on the page with desktop options, styles it, fills it through
		/// PopulateDesktop and passes this screen to it. Returns null only when the page gives no
		/// panel. A failed populate is logged, and the panel is still returned.
		/// </summary>
		public Panel CreateDesktopPanel(Page page)
		{
			// Nulled first, so a failed creation leaves no panel from an earlier build.
			this.MainPanel = null;
			// The options are filled field by field and passed to page.A with in. In all five
			// Create methods bPG is 640 and bPf plus bPg comes to 480 (here 30 + 450). The
			// positions in the Populate methods work out against that 640, as their notes show.
			Panel.PanelOptions options = new Panel.PanelOptions();
			options.bPe = Panel.PanelKind.boy;
			options.bPF = 0f;
			options.bPf = 30f;
			options.bPG = 640f;
			options.bPg = 450f;
			options.bPH = Panel.PanelAlignment.boX;
			options.bPh = true;
			options.bPI = true;
			options.bPi = true;
			options.bPj = StringTable.Lv();
			options.bPk = StringTable.GetString334();
			options.bPm = StringTable.Lv();
			options.bPn = StringTable.Lv();
			options.bPo = StringTable.Bwv();
			options.bPJ = StringTable.BzN();
			options.bPK = StringTable.Mq();
			options.bPM = StringTable.wG();
			options.bPN = StringTable.Bzn();
			options.bPO = StringTable.BzO();
			options.bPP = StringTable.Bzo();
			// Desktop hands DeviceProfile.Layout.Desktop to the page here, while BuildLayout and
			// ApplyLayout pick this path for Default.
			page.A(DeviceProfile.Layout.Desktop);
			this.MainPanel = page.A(StringTable.Bwp(), in options);
			if (this.MainPanel == null)
			{
				Logger.h(StringTable.BwQ());
				return null;
			}
			// All five Create methods make the same four styling calls, and they run only after
			// the null check.
			this.MainPanel.A(1f, 1f, 1f, 0.8f);
			this.MainPanel.A(1f, 1f);
			this.MainPanel.A(Palette.ByH);
			this.MainPanel.B(0f, 0f);
			// Fills the fourteen control fields. On failure the message is logged, but the panel
			// is kept and returned.
			if (!this.PopulateDesktop(this.MainPanel))
			{
				Logger.h(StringTable.Bwq());
			}
			// Display is null until a host is attached, so this check guards the read of YO.aCx.
			// Desktop passes true, true to A, and the other four layouts pass true, false.
			if (this.Display != null && this.Display.YO.aCx)
			{
				this.MainPanel.A(true, true);
			}
			// The screen is passed to the panel last, after every control has been attempted.
			this.MainPanel.A(this);
			return this.MainPanel;
		}

		/// <summary>
		/// Nulls all fourteen control fields, then creates each control and styles the ones that
		/// came back. A failed control sets flag to false but does not stop the others, so on false
		/// the fields hold a mix of controls and nulls. One message is logged for all the failures
		/// together.
		/// </summary>
		public bool PopulateDesktop(Panel panel)
		{
			// Clearing first keeps controls from a previously built layout out of the fields when
			// panel is null or a creation fails.
			this.ButtonOne = null;
			this.ButtonTwo = null;
			this.ButtonThree = null;
			this.ButtonFour = null;
			this.SideButtonOne = null;
			this.SideButtonTwo = null;
			this.SideButtonThree = null;
			this.BackgroundPanel = null;
			this.TitleLabel = null;
			this.RefreshIcon = null;
			this.StatusLabel = null;
			this.InfoIcon = null;
			this.NameLabel = null;
			this.HelpButton = null;
			// A null panel leaves every field null and returns false.
			if (panel == null)
			{
				Logger.h(StringTable.aCh());
				return false;
			}
			bool flag = true;
			// 240 equals (640 − 160) / 2, the same relation that gives 165, 187.5, 195 and 210 in
			// the other layouts. The second numbers are 95 for ButtonOne, 145 for ButtonThree, 195
			// for ButtonTwo and 245 for ButtonFour, so the field order differs from the order of
			// these values.
			this.ButtonOne = panel.Bm().A(StringTable.eX(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eX(), 240f, 95f, 160f, 35f);
			if (this.ButtonOne != null)
			{
				this.ButtonOne.a(StringTable.GetString334());
				this.ButtonOne.B(1f, 1f, 1f, 0.8f);
				this.ButtonOne.b(1f, 1f);
				this.ButtonOne.A(Palette.ByH);
				// Only the four main buttons and HelpButton get a C call; the side buttons, labels
				// and icons do not.
				this.ButtonOne.C(StringTable.BzP());
			}
			else
			{
				flag = false;
			}
			this.ButtonTwo = panel.Bm().A(StringTable.eZ(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eZ(), 240f, 195f, 160f, 35f);
			if (this.ButtonTwo != null)
			{
				this.ButtonTwo.a(StringTable.GetString334());
				this.ButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.ButtonTwo.b(1f, 1f);
				this.ButtonTwo.A(Palette.ByH);
				this.ButtonTwo.C(StringTable.Bzp());
			}
			else
			{
				flag = false;
			}
			this.ButtonThree = panel.Bm().A(StringTable.eY(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eY(), 240f, 145f, 160f, 35f);
			if (this.ButtonThree != null)
			{
				this.ButtonThree.a(StringTable.GetString334());
				this.ButtonThree.B(1f, 1f, 1f, 0.8f);
				this.ButtonThree.b(1f, 1f);
				this.ButtonThree.A(Palette.ByH);
				this.ButtonThree.C(StringTable.BzQ());
			}
			else
			{
				flag = false;
			}
			this.ButtonFour = panel.Bm().A(StringTable.Bzq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzq(), 240f, 245f, 160f, 35f);
			if (this.ButtonFour != null)
			{
				this.ButtonFour.a(StringTable.GetString334());
				this.ButtonFour.B(1f, 1f, 1f, 0.8f);
				this.ButtonFour.b(1f, 1f);
				this.ButtonFour.A(Palette.ByH);
				this.ButtonFour.C(StringTable.BzR());
			}
			else
			{
				flag = false;
			}
			// The side buttons start at 415, which is 15 past 240 + 160. They reuse the second
			// numbers of ButtonOne, ButtonTwo and ButtonThree: 95, 195 and 145.
			this.SideButtonOne = panel.Bm().A(StringTable.Bzr(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 415f, 95f, 25f, 35f);
			if (this.SideButtonOne != null)
			{
				this.SideButtonOne.a(StringTable.GetString334());
				this.SideButtonOne.B(1f, 1f, 1f, 0.8f);
				this.SideButtonOne.b(1f, 1f);
				this.SideButtonOne.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonTwo = panel.Bm().A(StringTable.BzS(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 415f, 195f, 25f, 35f);
			if (this.SideButtonTwo != null)
			{
				this.SideButtonTwo.a(StringTable.GetString334());
				this.SideButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.SideButtonTwo.b(1f, 1f);
				this.SideButtonTwo.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonThree = panel.Bm().A(StringTable.Bzs(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 415f, 145f, 25f, 35f);
			if (this.SideButtonThree != null)
			{
				this.SideButtonThree.a(StringTable.GetString334());
				this.SideButtonThree.B(1f, 1f, 1f, 0.8f);
				this.SideButtonThree.b(1f, 1f);
				this.SideButtonThree.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// 140 equals (640 − 360) / 2. TitleLabel below uses 145, which equals (640 − 350) / 2.
			this.BackgroundPanel = panel.Bm().C(StringTable.BzT(), StringTable.Lv(), StringTable.Bzn(), 140f, 365f, 360f, 80f);
			if (this.BackgroundPanel != null)
			{
				this.BackgroundPanel.a(StringTable.GetString334());
				this.BackgroundPanel.B(1f, 1f, 1f, 0.8f);
				this.BackgroundPanel.b(1f, 1f);
				((CardGame.TextBox)this.BackgroundPanel).A(Palette.Byg);
			}
			else
			{
				flag = false;
			}
			this.TitleLabel = panel.Bm().A(StringTable.Bzt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzU(), 145f, 405f, 350f, 25f);
			if (this.TitleLabel != null)
			{
				this.TitleLabel.a(StringTable.GetString334());
				this.TitleLabel.B(1f, 1f, 1f, 0.8f);
				this.TitleLabel.b(1f, 1f);
				this.TitleLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// The bottom row shares 372. Adding the first and third numbers gives 276 + 85 = 361
			// for NameLabel, 369 + 70 = 439 for StatusLabel and 447 + 20 = 467 for RefreshIcon,
			// with InfoIcon at 475, leaving a gap of 8 each time.
			this.RefreshIcon = panel.Bm().A(StringTable.Bzu(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 447f, 372f, 20f, 18f);
			if (this.RefreshIcon != null)
			{
				this.RefreshIcon.A(HudRenderer.StdOverlay.Refresh);
				this.RefreshIcon.a(StringTable.GetString334());
				this.RefreshIcon.B(1f, 1f, 1f, 0.8f);
				this.RefreshIcon.b(1f, 1f);
				this.RefreshIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.StatusLabel = panel.Bm().A(StringTable.BzV(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BXj(), 369f, 372f, 70f, 18f);
			if (this.StatusLabel != null)
			{
				this.StatusLabel.a(StringTable.GetString334());
				this.StatusLabel.B(1f, 1f, 1f, 0.8f);
				this.StatusLabel.b(1f, 1f);
				this.StatusLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.InfoIcon = panel.Bm().A(StringTable.Bzv(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 475f, 372f, 20f, 18f);
			if (this.InfoIcon != null)
			{
				this.InfoIcon.A(HudRenderer.StdOverlay.Info);
				this.InfoIcon.a(StringTable.GetString334());
				this.InfoIcon.B(1f, 1f, 1f, 0.8f);
				this.InfoIcon.b(1f, 1f);
				this.InfoIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.NameLabel = panel.Bm().A(StringTable.BzW(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzw(), 276f, 372f, 85f, 18f);
			if (this.NameLabel != null)
			{
				this.NameLabel.a(StringTable.GetString334());
				this.NameLabel.B(1f, 1f, 1f, 0.8f);
				this.NameLabel.b(1f, 1f);
				this.NameLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// 290 equals (640 − 60) / 2. HelpButton is the only desktop control given d(true) and
			// E(true).
			this.HelpButton = panel.Bm().A(StringTable.wG(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.wG(), 290f, 300f, 60f, 20f);
			if (this.HelpButton != null)
			{
				this.HelpButton.d(true);
				this.HelpButton.E(true);
				this.HelpButton.a(StringTable.GetString334());
				this.HelpButton.B(1f, 1f, 1f, 0.7f);
				this.HelpButton.b(0.9f, 0.9f);
				this.HelpButton.A(Palette.ByH);
				this.HelpButton.C(StringTable.Bwv());
			}
			else
			{
				flag = false;
			}
			// One log entry covers any number of failed controls, and the caller only sees false.
			if (!flag)
			{
				Logger.h(StringTable.BwW());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Follows CreateDesktopPanel step for step. The differences are bPJ set from BzX, bPK from
		/// Lv, bPO left null, PhonePortrait passed to page.A, and true, false passed to A when
		/// Display.YO.aCx is set.
		/// </summary>
		public Panel CreatePhonePortraitPanel(Page page)
		{
			this.MainPanel = null;
			Panel.PanelOptions options = new Panel.PanelOptions();
			options.bPe = Panel.PanelKind.boy;
			options.bPF = 0f;
			// 50 + 430 = 480, the same sum as in the other Create methods.
			options.bPf = 50f;
			options.bPG = 640f;
			options.bPg = 430f;
			options.bPH = Panel.PanelAlignment.boX;
			options.bPh = true;
			options.bPI = true;
			options.bPi = true;
			options.bPj = StringTable.Lv();
			options.bPk = StringTable.GetString334();
			options.bPm = StringTable.Lv();
			options.bPn = StringTable.Lv();
			options.bPo = StringTable.Bwv();
			options.bPJ = StringTable.BzX();
			options.bPK = StringTable.Lv();
			options.bPM = StringTable.wG();
			options.bPN = StringTable.Bzn();
			options.bPO = null;
			options.bPP = StringTable.Bzo();
			page.A(DeviceProfile.Layout.PhonePortrait);
			this.MainPanel = page.A(StringTable.Bwp(), in options);
			if (this.MainPanel == null)
			{
				Logger.h(StringTable.BwQ());
				return null;
			}
			this.MainPanel.A(1f, 1f, 1f, 0.8f);
			this.MainPanel.A(1f, 1f);
			this.MainPanel.A(Palette.ByH);
			this.MainPanel.B(0f, 0f);
			if (!this.PopulatePhonePortrait(this.MainPanel))
			{
				Logger.h(StringTable.Bwq());
			}
			if (this.Display != null && this.Display.YO.aCx)
			{
				this.MainPanel.A(true, false);
			}
			this.MainPanel.A(this);
			return this.MainPanel;
		}

		/// <summary>
		/// Uses the same structure and failure rules as PopulateDesktop. The buttons are 310 by 50
		/// at 165, which equals (640 − 310) / 2. Their second numbers are 30, 95, 160 and 225 for
		/// One, Three, Two and Four, in steps of 65.
		/// </summary>
		public bool PopulatePhonePortrait(Panel panel)
		{
			this.ButtonOne = null;
			this.ButtonTwo = null;
			this.ButtonThree = null;
			this.ButtonFour = null;
			this.SideButtonOne = null;
			this.SideButtonTwo = null;
			this.SideButtonThree = null;
			this.BackgroundPanel = null;
			this.TitleLabel = null;
			this.RefreshIcon = null;
			this.StatusLabel = null;
			this.InfoIcon = null;
			this.NameLabel = null;
			this.HelpButton = null;
			if (panel == null)
			{
				Logger.h(StringTable.aCh());
				return false;
			}
			bool flag = true;
			this.ButtonOne = panel.Bm().A(StringTable.eX(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eX(), 165f, 30f, 310f, 50f);
			if (this.ButtonOne != null)
			{
				this.ButtonOne.a(StringTable.GetString334());
				this.ButtonOne.B(1f, 1f, 1f, 0.8f);
				this.ButtonOne.b(1f, 1f);
				this.ButtonOne.A(Palette.ByH);
				this.ButtonOne.C(StringTable.BzP());
			}
			else
			{
				flag = false;
			}
			this.ButtonTwo = panel.Bm().A(StringTable.eZ(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eZ(), 165f, 160f, 310f, 50f);
			if (this.ButtonTwo != null)
			{
				this.ButtonTwo.a(StringTable.GetString334());
				this.ButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.ButtonTwo.b(1f, 1f);
				this.ButtonTwo.A(Palette.ByH);
				this.ButtonTwo.C(StringTable.Bzp());
			}
			else
			{
				flag = false;
			}
			this.ButtonThree = panel.Bm().A(StringTable.eY(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eY(), 165f, 95f, 310f, 50f);
			if (this.ButtonThree != null)
			{
				this.ButtonThree.a(StringTable.GetString334());
				this.ButtonThree.B(1f, 1f, 1f, 0.8f);
				this.ButtonThree.b(1f, 1f);
				this.ButtonThree.A(Palette.ByH);
				this.ButtonThree.C(StringTable.BzQ());
			}
			else
			{
				flag = false;
			}
			this.ButtonFour = panel.Bm().A(StringTable.Bzq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzq(), 165f, 225f, 310f, 50f);
			if (this.ButtonFour != null)
			{
				this.ButtonFour.a(StringTable.GetString334());
				this.ButtonFour.B(1f, 1f, 1f, 0.8f);
				this.ButtonFour.b(1f, 1f);
				this.ButtonFour.A(Palette.ByH);
				this.ButtonFour.C(StringTable.BzR());
			}
			else
			{
				flag = false;
			}
			// The side buttons start at 500, which is 25 past 165 + 310, and each is 80 by 50.
			this.SideButtonOne = panel.Bm().A(StringTable.Bzr(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 500f, 30f, 80f, 50f);
			if (this.SideButtonOne != null)
			{
				this.SideButtonOne.a(StringTable.GetString334());
				this.SideButtonOne.B(1f, 1f, 1f, 0.8f);
				this.SideButtonOne.b(1f, 1f);
				this.SideButtonOne.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonTwo = panel.Bm().A(StringTable.BzS(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 500f, 160f, 80f, 50f);
			if (this.SideButtonTwo != null)
			{
				this.SideButtonTwo.a(StringTable.GetString334());
				this.SideButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.SideButtonTwo.b(1f, 1f);
				this.SideButtonTwo.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonThree = panel.Bm().A(StringTable.Bzs(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 500f, 95f, 80f, 50f);
			if (this.SideButtonThree != null)
			{
				this.SideButtonThree.a(StringTable.GetString334());
				this.SideButtonThree.B(1f, 1f, 1f, 0.8f);
				this.SideButtonThree.b(1f, 1f);
				this.SideButtonThree.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// Here BackgroundPanel gets palette Byg, as on desktop; the other three layouts give
			// it ByH.
			this.BackgroundPanel = panel.Bm().C(StringTable.BzT(), StringTable.Lv(), StringTable.Bzn(), 5f, 295f, 625f, 135f);
			if (this.BackgroundPanel != null)
			{
				this.BackgroundPanel.a(StringTable.GetString334());
				this.BackgroundPanel.B(1f, 1f, 1f, 0.8f);
				this.BackgroundPanel.b(1f, 1f);
				((CardGame.TextBox)this.BackgroundPanel).A(Palette.Byg);
			}
			else
			{
				flag = false;
			}
			this.TitleLabel = panel.Bm().A(StringTable.Bzt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzU(), 10f, 330f, 615f, 25f);
			if (this.TitleLabel != null)
			{
				this.TitleLabel.a(StringTable.GetString334());
				this.TitleLabel.B(1f, 1f, 1f, 0.8f);
				this.TitleLabel.b(1f, 1f);
				this.TitleLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// The row on 370, read as first number to first plus third: NameLabel 20–190,
			// StatusLabel 200–370, RefreshIcon 480–540, InfoIcon 555–615. The two icons get both
			// d(true) and E(true), and the two labels get only E(true).
			this.RefreshIcon = panel.Bm().A(StringTable.Bzu(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 480f, 370f, 60f, 45f);
			if (this.RefreshIcon != null)
			{
				this.RefreshIcon.A(HudRenderer.StdOverlay.Refresh);
				this.RefreshIcon.d(true);
				this.RefreshIcon.E(true);
				this.RefreshIcon.a(StringTable.GetString334());
				this.RefreshIcon.B(1f, 1f, 1f, 0.8f);
				this.RefreshIcon.b(1f, 1f);
				this.RefreshIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.StatusLabel = panel.Bm().A(StringTable.BzV(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BXj(), 200f, 370f, 170f, 45f);
			if (this.StatusLabel != null)
			{
				this.StatusLabel.E(true);
				this.StatusLabel.a(StringTable.GetString334());
				this.StatusLabel.B(1f, 1f, 1f, 0.8f);
				this.StatusLabel.b(1f, 1f);
				this.StatusLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.InfoIcon = panel.Bm().A(StringTable.Bzv(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 555f, 370f, 60f, 45f);
			if (this.InfoIcon != null)
			{
				this.InfoIcon.A(HudRenderer.StdOverlay.Info);
				this.InfoIcon.d(true);
				this.InfoIcon.E(true);
				this.InfoIcon.a(StringTable.GetString334());
				this.InfoIcon.B(1f, 1f, 1f, 0.8f);
				this.InfoIcon.b(1f, 1f);
				this.InfoIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.NameLabel = panel.Bm().A(StringTable.BzW(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzw(), 20f, 370f, 170f, 45f);
			if (this.NameLabel != null)
			{
				this.NameLabel.E(true);
				this.NameLabel.a(StringTable.GetString334());
				this.NameLabel.B(1f, 1f, 1f, 0.8f);
				this.NameLabel.b(1f, 1f);
				this.NameLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// HelpButton sits at 15 here rather than at (640 − 60) / 2 as on desktop. It gets at()
			// as its last call, and the phone landscape layout does the same.
			this.HelpButton = panel.Bm().A(StringTable.wG(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.wG(), 15f, 245f, 60f, 45f);
			if (this.HelpButton != null)
			{
				this.HelpButton.a(StringTable.GetString334());
				this.HelpButton.B(1f, 1f, 1f, 0.7f);
				this.HelpButton.b(0.9f, 0.9f);
				this.HelpButton.A(Palette.ByH);
				this.HelpButton.C(StringTable.Bwv());
				this.HelpButton.at();
			}
			else
			{
				flag = false;
			}
			if (!flag)
			{
				Logger.h(StringTable.BwW());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Takes the same steps as the desktop builder with PhoneLandscape options. Here 55 + 425 =
		/// 480, bPK is Lv, and A gets true, false under the Display check.
		/// </summary>
		public Panel CreatePhoneLandscapePanel(Page page)
		{
			this.MainPanel = null;
			Panel.PanelOptions options = new Panel.PanelOptions();
			options.bPe = Panel.PanelKind.boy;
			options.bPF = 0f;
			options.bPf = 55f;
			options.bPG = 640f;
			options.bPg = 425f;
			options.bPH = Panel.PanelAlignment.boX;
			options.bPh = true;
			options.bPI = true;
			options.bPi = true;
			options.bPj = StringTable.Lv();
			options.bPk = StringTable.GetString334();
			options.bPm = StringTable.Lv();
			options.bPn = StringTable.Lv();
			options.bPo = StringTable.Bwv();
			options.bPJ = StringTable.BzN();
			options.bPK = StringTable.Lv();
			options.bPM = StringTable.wG();
			options.bPN = StringTable.Bzn();
			options.bPO = StringTable.BzO();
			options.bPP = StringTable.Bzo();
			page.A(DeviceProfile.Layout.PhoneLandscape);
			this.MainPanel = page.A(StringTable.Bwp(), in options);
			if (this.MainPanel == null)
			{
				Logger.h(StringTable.BwQ());
				return null;
			}
			this.MainPanel.A(1f, 1f, 1f, 0.8f);
			this.MainPanel.A(1f, 1f);
			this.MainPanel.A(Palette.ByH);
			this.MainPanel.B(0f, 0f);
			if (!this.PopulatePhoneLandscape(this.MainPanel))
			{
				Logger.h(StringTable.Bwq());
			}
			if (this.Display != null && this.Display.YO.aCx)
			{
				this.MainPanel.A(true, false);
			}
			this.MainPanel.A(this);
			return this.MainPanel;
		}

		/// <summary>
		/// Uses the same failure rules as PopulateDesktop. The buttons are 265 by 50 at 187.5,
		/// which equals (640 − 265) / 2, with second numbers 15, 85, 155 and 225 in steps of 70.
		/// Every main and side button gets E(true), which the phone portrait buttons do not.
		/// </summary>
		public bool PopulatePhoneLandscape(Panel panel)
		{
			this.ButtonOne = null;
			this.ButtonTwo = null;
			this.ButtonThree = null;
			this.ButtonFour = null;
			this.SideButtonOne = null;
			this.SideButtonTwo = null;
			this.SideButtonThree = null;
			this.BackgroundPanel = null;
			this.TitleLabel = null;
			this.RefreshIcon = null;
			this.StatusLabel = null;
			this.InfoIcon = null;
			this.NameLabel = null;
			this.HelpButton = null;
			if (panel == null)
			{
				Logger.h(StringTable.aCh());
				return false;
			}
			bool flag = true;
			this.ButtonOne = panel.Bm().A(StringTable.eX(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eX(), 187.5f, 15f, 265f, 50f);
			if (this.ButtonOne != null)
			{
				this.ButtonOne.E(true);
				this.ButtonOne.a(StringTable.GetString334());
				this.ButtonOne.B(1f, 1f, 1f, 0.8f);
				this.ButtonOne.b(1f, 1f);
				this.ButtonOne.A(Palette.ByH);
				this.ButtonOne.C(StringTable.BzP());
			}
			else
			{
				flag = false;
			}
			this.ButtonTwo = panel.Bm().A(StringTable.eZ(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eZ(), 187.5f, 155f, 265f, 50f);
			if (this.ButtonTwo != null)
			{
				this.ButtonTwo.E(true);
				this.ButtonTwo.a(StringTable.GetString334());
				this.ButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.ButtonTwo.b(1f, 1f);
				this.ButtonTwo.A(Palette.ByH);
				this.ButtonTwo.C(StringTable.Bzp());
			}
			else
			{
				flag = false;
			}
			this.ButtonThree = panel.Bm().A(StringTable.eY(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eY(), 187.5f, 85f, 265f, 50f);
			if (this.ButtonThree != null)
			{
				this.ButtonThree.E(true);
				this.ButtonThree.a(StringTable.GetString334());
				this.ButtonThree.B(1f, 1f, 1f, 0.8f);
				this.ButtonThree.b(1f, 1f);
				this.ButtonThree.A(Palette.ByH);
				this.ButtonThree.C(StringTable.BzQ());
			}
			else
			{
				flag = false;
			}
			this.ButtonFour = panel.Bm().A(StringTable.Bzq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzq(), 187.5f, 225f, 265f, 50f);
			if (this.ButtonFour != null)
			{
				this.ButtonFour.E(true);
				this.ButtonFour.a(StringTable.GetString334());
				this.ButtonFour.B(1f, 1f, 1f, 0.8f);
				this.ButtonFour.b(1f, 1f);
				this.ButtonFour.A(Palette.ByH);
				this.ButtonFour.C(StringTable.BzR());
			}
			else
			{
				flag = false;
			}
			// The side buttons start at 475, which is 22.5 past 187.5 + 265, and each is 50 by 50.
			this.SideButtonOne = panel.Bm().A(StringTable.Bzr(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 475f, 15f, 50f, 50f);
			if (this.SideButtonOne != null)
			{
				this.SideButtonOne.E(true);
				this.SideButtonOne.a(StringTable.GetString334());
				this.SideButtonOne.B(1f, 1f, 1f, 0.8f);
				this.SideButtonOne.b(1f, 1f);
				this.SideButtonOne.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonTwo = panel.Bm().A(StringTable.BzS(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 475f, 155f, 50f, 50f);
			if (this.SideButtonTwo != null)
			{
				this.SideButtonTwo.E(true);
				this.SideButtonTwo.a(StringTable.GetString334());
				this.SideButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.SideButtonTwo.b(1f, 1f);
				this.SideButtonTwo.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonThree = panel.Bm().A(StringTable.Bzs(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 475f, 85f, 50f, 50f);
			if (this.SideButtonThree != null)
			{
				this.SideButtonThree.E(true);
				this.SideButtonThree.a(StringTable.GetString334());
				this.SideButtonThree.B(1f, 1f, 1f, 0.8f);
				this.SideButtonThree.b(1f, 1f);
				this.SideButtonThree.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// 10 + 620 leaves 10 before 640. TitleLabel at 20 with 600 leaves 20 on each side.
			this.BackgroundPanel = panel.Bm().C(StringTable.BzT(), StringTable.Lv(), StringTable.Bzn(), 10f, 285f, 620f, 140f);
			if (this.BackgroundPanel != null)
			{
				this.BackgroundPanel.a(StringTable.GetString334());
				this.BackgroundPanel.B(1f, 1f, 1f, 0.8f);
				this.BackgroundPanel.b(1f, 1f);
				((CardGame.TextBox)this.BackgroundPanel).A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.TitleLabel = panel.Bm().A(StringTable.Bzt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzU(), 20f, 335f, 600f, 30f);
			if (this.TitleLabel != null)
			{
				this.TitleLabel.a(StringTable.GetString334());
				this.TitleLabel.B(1f, 1f, 1f, 0.8f);
				this.TitleLabel.b(1f, 1f);
				this.TitleLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// The row on 375: NameLabel 25–205, StatusLabel 215–395, RefreshIcon 485–545, InfoIcon
			// 555–615. Only the two icons get d(true), and none of the four get E(true).
			this.RefreshIcon = panel.Bm().A(StringTable.Bzu(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 485f, 375f, 60f, 40f);
			if (this.RefreshIcon != null)
			{
				this.RefreshIcon.A(HudRenderer.StdOverlay.Refresh);
				this.RefreshIcon.d(true);
				this.RefreshIcon.a(StringTable.GetString334());
				this.RefreshIcon.B(1f, 1f, 1f, 0.8f);
				this.RefreshIcon.b(1f, 1f);
				this.RefreshIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.StatusLabel = panel.Bm().A(StringTable.BzV(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BXj(), 215f, 375f, 180f, 40f);
			if (this.StatusLabel != null)
			{
				this.StatusLabel.a(StringTable.GetString334());
				this.StatusLabel.B(1f, 1f, 1f, 0.8f);
				this.StatusLabel.b(1f, 1f);
				this.StatusLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.InfoIcon = panel.Bm().A(StringTable.Bzv(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 555f, 375f, 60f, 40f);
			if (this.InfoIcon != null)
			{
				this.InfoIcon.A(HudRenderer.StdOverlay.Info);
				this.InfoIcon.d(true);
				this.InfoIcon.a(StringTable.GetString334());
				this.InfoIcon.B(1f, 1f, 1f, 0.8f);
				this.InfoIcon.b(1f, 1f);
				this.InfoIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.NameLabel = panel.Bm().A(StringTable.BzW(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzw(), 25f, 375f, 180f, 40f);
			if (this.NameLabel != null)
			{
				this.NameLabel.a(StringTable.GetString334());
				this.NameLabel.B(1f, 1f, 1f, 0.8f);
				this.NameLabel.b(1f, 1f);
				this.NameLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// As in phone portrait, HelpButton sits at 15 and gets at() last, with a second number
			// of 230 here.
			this.HelpButton = panel.Bm().A(StringTable.wG(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.wG(), 15f, 230f, 60f, 45f);
			if (this.HelpButton != null)
			{
				this.HelpButton.a(StringTable.GetString334());
				this.HelpButton.B(1f, 1f, 1f, 0.7f);
				this.HelpButton.b(0.9f, 0.9f);
				this.HelpButton.A(Palette.ByH);
				this.HelpButton.C(StringTable.Bwv());
				this.HelpButton.at();
			}
			else
			{
				flag = false;
			}
			if (!flag)
			{
				Logger.h(StringTable.BwW());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Here 35 + 445 = 480. The rest of the options match desktop, with TabletPortrait passed
		/// to page.A and true, false passed to A under the Display check.
		/// </summary>
		public Panel CreateTabletPortraitPanel(Page page)
		{
			this.MainPanel = null;
			Panel.PanelOptions options = new Panel.PanelOptions();
			options.bPe = Panel.PanelKind.boy;
			options.bPF = 0f;
			options.bPf = 35f;
			options.bPG = 640f;
			options.bPg = 445f;
			options.bPH = Panel.PanelAlignment.boX;
			options.bPh = true;
			options.bPI = true;
			options.bPi = true;
			options.bPj = StringTable.Lv();
			options.bPk = StringTable.GetString334();
			options.bPm = StringTable.Lv();
			options.bPn = StringTable.Lv();
			options.bPo = StringTable.Bwv();
			options.bPJ = StringTable.BzN();
			options.bPK = StringTable.Mq();
			options.bPM = StringTable.wG();
			options.bPN = StringTable.Bzn();
			options.bPO = StringTable.BzO();
			options.bPP = StringTable.Bzo();
			page.A(DeviceProfile.Layout.TabletPortrait);
			this.MainPanel = page.A(StringTable.Bwp(), in options);
			if (this.MainPanel == null)
			{
				Logger.h(StringTable.BwQ());
				return null;
			}
			this.MainPanel.A(1f, 1f, 1f, 0.8f);
			this.MainPanel.A(1f, 1f);
			this.MainPanel.A(Palette.ByH);
			this.MainPanel.B(0f, 0f);
			if (!this.PopulateTabletPortrait(this.MainPanel))
			{
				Logger.h(StringTable.Bwq());
			}
			if (this.Display != null && this.Display.YO.aCx)
			{
				this.MainPanel.A(true, false);
			}
			this.MainPanel.A(this);
			return this.MainPanel;
		}

		/// <summary>
		/// The buttons are 250 by 35 at 195, which equals (640 − 250) / 2, with second numbers 85,
		/// 135, 185 and 235 in steps of 50. The side buttons at 465 start 20 past 195 + 250 and are
		/// 50 wide.
		/// </summary>
		public bool PopulateTabletPortrait(Panel panel)
		{
			this.ButtonOne = null;
			this.ButtonTwo = null;
			this.ButtonThree = null;
			this.ButtonFour = null;
			this.SideButtonOne = null;
			this.SideButtonTwo = null;
			this.SideButtonThree = null;
			this.BackgroundPanel = null;
			this.TitleLabel = null;
			this.RefreshIcon = null;
			this.StatusLabel = null;
			this.InfoIcon = null;
			this.NameLabel = null;
			this.HelpButton = null;
			if (panel == null)
			{
				Logger.h(StringTable.aCh());
				return false;
			}
			bool flag = true;
			this.ButtonOne = panel.Bm().A(StringTable.eX(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eX(), 195f, 85f, 250f, 35f);
			if (this.ButtonOne != null)
			{
				this.ButtonOne.a(StringTable.GetString334());
				this.ButtonOne.B(1f, 1f, 1f, 0.8f);
				this.ButtonOne.b(1f, 1f);
				this.ButtonOne.A(Palette.ByH);
				this.ButtonOne.C(StringTable.BzP());
			}
			else
			{
				flag = false;
			}
			this.ButtonTwo = panel.Bm().A(StringTable.eZ(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eZ(), 195f, 185f, 250f, 35f);
			if (this.ButtonTwo != null)
			{
				this.ButtonTwo.a(StringTable.GetString334());
				this.ButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.ButtonTwo.b(1f, 1f);
				this.ButtonTwo.A(Palette.ByH);
				this.ButtonTwo.C(StringTable.Bzp());
			}
			else
			{
				flag = false;
			}
			this.ButtonThree = panel.Bm().A(StringTable.eY(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eY(), 195f, 135f, 250f, 35f);
			if (this.ButtonThree != null)
			{
				this.ButtonThree.a(StringTable.GetString334());
				this.ButtonThree.B(1f, 1f, 1f, 0.8f);
				this.ButtonThree.b(1f, 1f);
				this.ButtonThree.A(Palette.ByH);
				this.ButtonThree.C(StringTable.BzQ());
			}
			else
			{
				flag = false;
			}
			this.ButtonFour = panel.Bm().A(StringTable.Bzq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzq(), 195f, 235f, 250f, 35f);
			if (this.ButtonFour != null)
			{
				this.ButtonFour.a(StringTable.GetString334());
				this.ButtonFour.B(1f, 1f, 1f, 0.8f);
				this.ButtonFour.b(1f, 1f);
				this.ButtonFour.A(Palette.ByH);
				this.ButtonFour.C(StringTable.BzR());
			}
			else
			{
				flag = false;
			}
			this.SideButtonOne = panel.Bm().A(StringTable.Bzr(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 465f, 85f, 50f, 35f);
			if (this.SideButtonOne != null)
			{
				this.SideButtonOne.a(StringTable.GetString334());
				this.SideButtonOne.B(1f, 1f, 1f, 0.8f);
				this.SideButtonOne.b(1f, 1f);
				this.SideButtonOne.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonTwo = panel.Bm().A(StringTable.BzS(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 465f, 185f, 50f, 35f);
			if (this.SideButtonTwo != null)
			{
				this.SideButtonTwo.a(StringTable.GetString334());
				this.SideButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.SideButtonTwo.b(1f, 1f);
				this.SideButtonTwo.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonThree = panel.Bm().A(StringTable.Bzs(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 465f, 135f, 50f, 35f);
			if (this.SideButtonThree != null)
			{
				this.SideButtonThree.a(StringTable.GetString334());
				this.SideButtonThree.B(1f, 1f, 1f, 0.8f);
				this.SideButtonThree.b(1f, 1f);
				this.SideButtonThree.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// 15 equals (640 − 610) / 2, and TitleLabel's 17.5 equals (640 − 605) / 2.
			this.BackgroundPanel = panel.Bm().C(StringTable.BzT(), StringTable.Lv(), StringTable.Bzn(), 15f, 350f, 610f, 95f);
			if (this.BackgroundPanel != null)
			{
				this.BackgroundPanel.a(StringTable.GetString334());
				this.BackgroundPanel.B(1f, 1f, 1f, 0.8f);
				this.BackgroundPanel.b(1f, 1f);
				((CardGame.TextBox)this.BackgroundPanel).A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.TitleLabel = panel.Bm().A(StringTable.Bzt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzU(), 17.5f, 380f, 605f, 20f);
			if (this.TitleLabel != null)
			{
				this.TitleLabel.a(StringTable.GetString334());
				this.TitleLabel.B(1f, 1f, 1f, 0.8f);
				this.TitleLabel.b(1f, 1f);
				this.TitleLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// The row on 405: NameLabel 30–145, StatusLabel 160–275, RefreshIcon 475–535, InfoIcon
			// 550–610. All four get E(true), and none get d(true).
			this.RefreshIcon = panel.Bm().A(StringTable.Bzu(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 475f, 405f, 60f, 30f);
			if (this.RefreshIcon != null)
			{
				this.RefreshIcon.A(HudRenderer.StdOverlay.Refresh);
				this.RefreshIcon.E(true);
				this.RefreshIcon.a(StringTable.GetString334());
				this.RefreshIcon.B(1f, 1f, 1f, 0.8f);
				this.RefreshIcon.b(1f, 1f);
				this.RefreshIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.StatusLabel = panel.Bm().A(StringTable.BzV(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BXj(), 160f, 405f, 115f, 30f);
			if (this.StatusLabel != null)
			{
				this.StatusLabel.E(true);
				this.StatusLabel.a(StringTable.GetString334());
				this.StatusLabel.B(1f, 1f, 1f, 0.8f);
				this.StatusLabel.b(1f, 1f);
				this.StatusLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.InfoIcon = panel.Bm().A(StringTable.Bzv(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 550f, 405f, 60f, 30f);
			if (this.InfoIcon != null)
			{
				this.InfoIcon.A(HudRenderer.StdOverlay.Info);
				this.InfoIcon.E(true);
				this.InfoIcon.a(StringTable.GetString334());
				this.InfoIcon.B(1f, 1f, 1f, 0.8f);
				this.InfoIcon.b(1f, 1f);
				this.InfoIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.NameLabel = panel.Bm().A(StringTable.BzW(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzw(), 30f, 405f, 115f, 30f);
			if (this.NameLabel != null)
			{
				this.NameLabel.E(true);
				this.NameLabel.a(StringTable.GetString334());
				this.NameLabel.B(1f, 1f, 1f, 0.8f);
				this.NameLabel.b(1f, 1f);
				this.NameLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// 251.25 equals (640 − 137.5) / 2, the same relation the desktop HelpButton follows
			// with 60.
			this.HelpButton = panel.Bm().A(StringTable.wG(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.wG(), 251.25f, 295f, 137.5f, 30f);
			if (this.HelpButton != null)
			{
				this.HelpButton.a(StringTable.GetString334());
				this.HelpButton.B(1f, 1f, 1f, 0.7f);
				this.HelpButton.b(0.9f, 0.9f);
				this.HelpButton.A(Palette.ByH);
				this.HelpButton.C(StringTable.Bwv());
			}
			else
			{
				flag = false;
			}
			if (!flag)
			{
				Logger.h(StringTable.BwW());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Here 40 + 440 = 480. TabletLandscape is passed to page.A, and true, false is passed to A
		/// under the Display check.
		/// </summary>
		public Panel CreateTabletLandscapePanel(Page page)
		{
			this.MainPanel = null;
			Panel.PanelOptions options = new Panel.PanelOptions();
			options.bPe = Panel.PanelKind.boy;
			options.bPF = 0f;
			options.bPf = 40f;
			options.bPG = 640f;
			options.bPg = 440f;
			options.bPH = Panel.PanelAlignment.boX;
			options.bPh = true;
			options.bPI = true;
			options.bPi = true;
			options.bPj = StringTable.Lv();
			options.bPk = StringTable.GetString334();
			options.bPm = StringTable.Lv();
			options.bPn = StringTable.Lv();
			options.bPo = StringTable.Bwv();
			options.bPJ = StringTable.BzN();
			options.bPK = StringTable.Mq();
			options.bPM = StringTable.wG();
			options.bPN = StringTable.Bzn();
			options.bPO = StringTable.BzO();
			options.bPP = StringTable.Bzo();
			page.A(DeviceProfile.Layout.TabletLandscape);
			this.MainPanel = page.A(StringTable.Bwp(), in options);
			if (this.MainPanel == null)
			{
				Logger.h(StringTable.BwQ());
				return null;
			}
			this.MainPanel.A(1f, 1f, 1f, 0.8f);
			this.MainPanel.A(1f, 1f);
			this.MainPanel.A(Palette.ByH);
			this.MainPanel.B(0f, 0f);
			if (!this.PopulateTabletLandscape(this.MainPanel))
			{
				Logger.h(StringTable.Bwq());
			}
			if (this.Display != null && this.Display.YO.aCx)
			{
				this.MainPanel.A(true, false);
			}
			this.MainPanel.A(this);
			return this.MainPanel;
		}

		/// <summary>
		/// The buttons are 220 by 35 at 210, which equals (640 − 220) / 2, with second numbers 70,
		/// 120, 170 and 220. The side buttons at 450 start 20 past 210 + 220, and all seven buttons
		/// get E(true).
		/// </summary>
		public bool PopulateTabletLandscape(Panel panel)
		{
			this.ButtonOne = null;
			this.ButtonTwo = null;
			this.ButtonThree = null;
			this.ButtonFour = null;
			this.SideButtonOne = null;
			this.SideButtonTwo = null;
			this.SideButtonThree = null;
			this.BackgroundPanel = null;
			this.TitleLabel = null;
			this.RefreshIcon = null;
			this.StatusLabel = null;
			this.InfoIcon = null;
			this.NameLabel = null;
			this.HelpButton = null;
			if (panel == null)
			{
				Logger.h(StringTable.aCh());
				return false;
			}
			bool flag = true;
			this.ButtonOne = panel.Bm().A(StringTable.eX(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eX(), 210f, 70f, 220f, 35f);
			if (this.ButtonOne != null)
			{
				this.ButtonOne.E(true);
				this.ButtonOne.a(StringTable.GetString334());
				this.ButtonOne.B(1f, 1f, 1f, 0.8f);
				this.ButtonOne.b(1f, 1f);
				this.ButtonOne.A(Palette.ByH);
				this.ButtonOne.C(StringTable.BzP());
			}
			else
			{
				flag = false;
			}
			this.ButtonTwo = panel.Bm().A(StringTable.eZ(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eZ(), 210f, 170f, 220f, 35f);
			if (this.ButtonTwo != null)
			{
				this.ButtonTwo.E(true);
				this.ButtonTwo.a(StringTable.GetString334());
				this.ButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.ButtonTwo.b(1f, 1f);
				this.ButtonTwo.A(Palette.ByH);
				this.ButtonTwo.C(StringTable.Bzp());
			}
			else
			{
				flag = false;
			}
			this.ButtonThree = panel.Bm().A(StringTable.eY(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.eY(), 210f, 120f, 220f, 35f);
			if (this.ButtonThree != null)
			{
				this.ButtonThree.E(true);
				this.ButtonThree.a(StringTable.GetString334());
				this.ButtonThree.B(1f, 1f, 1f, 0.8f);
				this.ButtonThree.b(1f, 1f);
				this.ButtonThree.A(Palette.ByH);
				this.ButtonThree.C(StringTable.BzQ());
			}
			else
			{
				flag = false;
			}
			this.ButtonFour = panel.Bm().A(StringTable.Bzq(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzq(), 210f, 220f, 220f, 35f);
			if (this.ButtonFour != null)
			{
				this.ButtonFour.E(true);
				this.ButtonFour.a(StringTable.GetString334());
				this.ButtonFour.B(1f, 1f, 1f, 0.8f);
				this.ButtonFour.b(1f, 1f);
				this.ButtonFour.A(Palette.ByH);
				this.ButtonFour.C(StringTable.BzR());
			}
			else
			{
				flag = false;
			}
			this.SideButtonOne = panel.Bm().A(StringTable.Bzr(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 450f, 70f, 30f, 35f);
			if (this.SideButtonOne != null)
			{
				this.SideButtonOne.E(true);
				this.SideButtonOne.a(StringTable.GetString334());
				this.SideButtonOne.B(1f, 1f, 1f, 0.8f);
				this.SideButtonOne.b(1f, 1f);
				this.SideButtonOne.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonTwo = panel.Bm().A(StringTable.BzS(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 450f, 170f, 30f, 35f);
			if (this.SideButtonTwo != null)
			{
				this.SideButtonTwo.E(true);
				this.SideButtonTwo.a(StringTable.GetString334());
				this.SideButtonTwo.B(1f, 1f, 1f, 0.8f);
				this.SideButtonTwo.b(1f, 1f);
				this.SideButtonTwo.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.SideButtonThree = panel.Bm().A(StringTable.Bzs(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.rF(), 450f, 120f, 30f, 35f);
			if (this.SideButtonThree != null)
			{
				this.SideButtonThree.E(true);
				this.SideButtonThree.a(StringTable.GetString334());
				this.SideButtonThree.B(1f, 1f, 1f, 0.8f);
				this.SideButtonThree.b(1f, 1f);
				this.SideButtonThree.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// 52.5 equals (640 − 535) / 2, and TitleLabel's 62.5 equals (640 − 515) / 2.
			this.BackgroundPanel = panel.Bm().C(StringTable.BzT(), StringTable.Lv(), StringTable.Bzn(), 52.5f, 310f, 535f, 120f);
			if (this.BackgroundPanel != null)
			{
				this.BackgroundPanel.a(StringTable.GetString334());
				this.BackgroundPanel.B(1f, 1f, 1f, 0.8f);
				this.BackgroundPanel.b(1f, 1f);
				((CardGame.TextBox)this.BackgroundPanel).A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.TitleLabel = panel.Bm().A(StringTable.Bzt(), TextBox.Slot.Slot2, StringTable.Mq(), StringTable.BzU(), 62.5f, 345f, 515f, 20f);
			if (this.TitleLabel != null)
			{
				this.TitleLabel.a(StringTable.GetString334());
				this.TitleLabel.B(1f, 1f, 1f, 0.8f);
				this.TitleLabel.b(1f, 1f);
				this.TitleLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// The row on 385: NameLabel 65–175, StatusLabel 185–295, RefreshIcon 475–520, InfoIcon
			// 530–575. No control in this row gets an E or d call.
			this.RefreshIcon = panel.Bm().A(StringTable.Bzu(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 475f, 385f, 45f, 35f);
			if (this.RefreshIcon != null)
			{
				this.RefreshIcon.A(HudRenderer.StdOverlay.Refresh);
				this.RefreshIcon.a(StringTable.GetString334());
				this.RefreshIcon.B(1f, 1f, 1f, 0.8f);
				this.RefreshIcon.b(1f, 1f);
				this.RefreshIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.StatusLabel = panel.Bm().A(StringTable.BzV(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.BXj(), 185f, 385f, 110f, 35f);
			if (this.StatusLabel != null)
			{
				this.StatusLabel.a(StringTable.GetString334());
				this.StatusLabel.B(1f, 1f, 1f, 0.8f);
				this.StatusLabel.b(1f, 1f);
				this.StatusLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.InfoIcon = panel.Bm().A(StringTable.Bzv(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString17(), 530f, 385f, 45f, 35f);
			if (this.InfoIcon != null)
			{
				this.InfoIcon.A(HudRenderer.StdOverlay.Info);
				this.InfoIcon.a(StringTable.GetString334());
				this.InfoIcon.B(1f, 1f, 1f, 0.8f);
				this.InfoIcon.b(1f, 1f);
				this.InfoIcon.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			this.NameLabel = panel.Bm().A(StringTable.BzW(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.Bzw(), 65f, 385f, 110f, 35f);
			if (this.NameLabel != null)
			{
				this.NameLabel.a(StringTable.GetString334());
				this.NameLabel.B(1f, 1f, 1f, 0.8f);
				this.NameLabel.b(1f, 1f);
				this.NameLabel.A(Palette.ByH);
			}
			else
			{
				flag = false;
			}
			// 277.5 equals (640 − 85) / 2.
			this.HelpButton = panel.Bm().A(StringTable.wG(), TextBox.Slot.Slot1, StringTable.Lv(), StringTable.wG(), 277.5f, 270f, 85f, 35f);
			if (this.HelpButton != null)
			{
				this.HelpButton.a(StringTable.GetString334());
				this.HelpButton.B(1f, 1f, 1f, 0.7f);
				this.HelpButton.b(0.9f, 0.9f);
				this.HelpButton.A(Palette.ByH);
				this.HelpButton.C(StringTable.Bwv());
			}
			else
			{
				flag = false;
			}
			if (!flag)
			{
				Logger.h(StringTable.BwW());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Nulls RootLayout, MainPanel and every control field, but leaves Display and aJR alone,
		/// so a cleared screen keeps its host link. The constructors call it before Attach, and a
		/// later BuildLayout or Populate call refills what it cleared.
		/// </summary>
		public override void ClearControls()
		{
			this.RootLayout = null;
			this.MainPanel = null;
			this.ButtonOne = null;
			this.ButtonTwo = null;
			this.ButtonThree = null;
			this.ButtonFour = null;
			this.SideButtonOne = null;
			this.SideButtonTwo = null;
			this.SideButtonThree = null;
			this.BackgroundPanel = null;
			this.TitleLabel = null;
			this.RefreshIcon = null;
			this.StatusLabel = null;
			this.InfoIcon = null;
			this.NameLabel = null;
			this.HelpButton = null;
		}
	}
}
