/*
 * Builds one screen in five layouts: desktop, phone portrait, phone landscape, tablet portrait and
 * tablet landscape. BuildScene gets a page from a factory and picks a panel builder by the
 * requested layout. That builder creates a 640-wide panel and calls its matching controls builder,
 * which places ten controls at fixed coordinates. The page, the panel and the controls are stored
 * in public fields, and each build overwrites what the last one stored. Session, read from the
 * bound owner, decides whether the panel becomes draggable, so binding must happen before building
 * for that to take effect. ApplyLayout rebuilds only the controls on a panel that already exists.
 */
using Microsoft.Xna.Framework;
using App.Display;
using CardGame;
using App.Layouts;
using Layouts;
using App.Packing;
using StringResources;
using TextBox = CardGame.TextBox;
namespace App.Layouts2
{
	/// <summary>
	/// Every build method writes its results into the public fields below rather than returning
	/// them all. Code that reads those fields sees whichever layout was built most recently.
	/// </summary>
	public class ResponsiveLayoutPage : PageBase
	{
		/// <summary>
		/// Device profile copied from Owner during Bind or construction. The panel builders read
		/// only Options.DragEnabled from it, and they skip that step while it is null.
		/// </summary>
		public DeviceProfile Session;
		/// <summary>
		/// Page returned by the last BuildScene call. It is reset to null at the start of each
		/// call, so it stays null if that call fails before a page exists.
		/// </summary>
		public Page RootPanel;
		/// <summary>
		/// Panel created by the last panel builder. It stays null when AddPanel fails.
		/// </summary>
		public Panel Panel;
		/// <summary>
		/// The ten control fields are filled by whichever controls builder ran last. Each field is
		/// null if its own AddText, AddShape or AddImage call returned null.
		/// </summary>
		public TextBox TitleLabel;
		public TextBox SubtitleLabel;
		public ShapeControl Dial;
		public ImageItem Gauge;
		public TextBox StatusLabel;
		public TextBox ValueLabel;
		public TextBox BackButton;
		public ShapeControl Chart;
		public TextBox FooterText;
		public TextBox FaceIcon;
		/// <summary>
		/// Clears Session and every control field before binding, so the object starts empty
		/// whatever the base constructor left behind.
		/// </summary>
		public ResponsiveLayoutPage(PageRequest request, HostContext context) : base(request, context)
		{
			Session = null;
			ClearControls();
			if (context != null)
			{
				Bind(context);
			}
			// When context is null, Bind is skipped. Session is then filled only if Owner is
			// already set; otherwise it stays null and drag setup is skipped later.
			if (Owner != null)
			{
				Session = Owner.Session;
			}
		}
		
		/// <summary>
		/// Same start-up steps as the other constructor, without a page request.
		/// </summary>
		public ResponsiveLayoutPage(HostContext context) : base(context)
		{
			Session = null;
			ClearControls();
			if (context != null)
			{
				Bind(context);
			}
			if (Owner != null)
			{
				Session = Owner.Session;
			}
		}
		
		/// <summary>
		/// Precondition: both context and context.GetOwner() must be non-null. Owner is replaced by
		/// the context's owner, and Session is refreshed from it, so rebinding to another context
		/// switches both.
		/// </summary>
		public void Bind(HostContext context)
		{
			Logger.Assert(context != null && context.GetOwner() != null, StringTable.GetString17());
			// The base binding runs before Owner is replaced, so the base sees the context first.
			base.Bind(context);
			Owner = context.GetOwner();
			Session = Owner.Session;
		}
		
		/// <summary>
		/// Binds to the context, then hands this page and the arguments to context.Attach. The
		/// method's result is whatever Attach returns.
		/// </summary>
		public bool TryBind(HostContext context, ActionArgs args)
		{
			Logger.Assert(context != null, StringTable.GetString17());
			Bind(context);
			return context.Attach(args, this);
		}
		
		/// <summary>
		/// Data changes, per-frame updates and input events are all ignored by this page.
		/// </summary>
		public override void OnDataChanged(object data)
		{
		}
		
		public override void OnUpdate()
		{
		}
		
		public override void OnEvent(InputEvent inputEvent)
		{
		}
		
		/// <summary>
		/// Returns false for every text-box edit and changes nothing.
		/// </summary>
		public override bool OnControlEvent(TextBox item, TextBox.EditRecord record)
		{
			return false;
		}
		
		/// <summary>
		/// Returns true exactly when BuildScene produced a page. A page is still counted as built
		/// when its panel or some controls failed, because those failures are only logged.
		/// </summary>
		public override bool TryBuildPage(PageRequest request)
		{
			if (request == null)
			{
				Logger.Error(StringTable.GetString313());
				return false;
			}
			// Passing null as the factory makes BuildScene fall back to request.GetFactory().
			if (BuildScene(request, request.GetFactory()) == null)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns the new page, or null when the request, the factory or the page itself is
		/// missing. Each of those cases is logged and leaves RootPanel null.
		/// </summary>
		public Page BuildScene(PageRequest request, PageFactory factory)
		{
			RootPanel = null;
			if (request == null)
			{
				Logger.Error(StringTable.GetString313());
				return null;
			}
			PageFactory source;
			// An explicit factory argument takes priority over the request's own factory. Only the
			// fallback is checked for null.
			if (factory != null)
			{
				source = factory;
			}
			else
			{
				source = request.GetFactory();
				if (source == null)
				{
					Logger.Error(StringTable.GetMissingFactoryText());
					return null;
				}
			}
			// Every page is created under the same name from the string table, whatever the
			// layout.
			Page page = source.CreatePage(StringTable.GetPageName());
			if (page != null)
			{
				bool built = false;
				// The page layout is set from the request here, but each panel builder then sets
				// it again to its own layout. For example, a layout that no branch matches ends up
				// as Desktop.
				page.SetLayout(request.GetLayout());
				// The five layout checks are independent ifs. Each one that matches runs its panel
				// builder and sets built, and later fallbacks only run while built is still false.
				if (request.GetLayout() == DeviceProfile.Layout.Desktop)
				{
					BuildDesktopPanel(page);
					built = true;
				}
				if (request.GetLayout() == DeviceProfile.Layout.PhonePortrait)
				{
					BuildPhonePortraitPanel(page);
					built = true;
				}
				if (request.GetLayout() == DeviceProfile.Layout.PhoneLandscape)
				{
					BuildPhoneLandscapePanel(page);
					built = true;
				}
				if (request.GetLayout() == DeviceProfile.Layout.TabletPortrait)
				{
					BuildTabletPortraitPanel(page);
					built = true;
				}
				if (request.GetLayout() == DeviceProfile.Layout.TabletLandscape)
				{
					BuildTabletLandscapePanel(page);
					built = true;
				}
				if (!built && request.GetLayout() == DeviceProfile.Layout.TabletPortrait)
				{
					BuildPhonePortraitPanel(page);
					built = true;
				}
				if (!built && request.GetLayout() == DeviceProfile.Layout.TabletLandscape)
				{
					BuildPhoneLandscapePanel(page);
					built = true;
				}
				// Any layout value not matched above gets the desktop panel. That keeps the page
				// from being returned with no panel attempted.
				if (!built)
				{
					BuildDesktopPanel(page);
					built = true;
				}
			}
			else
			{
				Logger.Error(StringTable.GetPageFailedText());
				return null;
			}
			// RootPanel is set and the page returned even if the chosen panel builder returned
			// null. Callers get a page that may have no panel.
			RootPanel = page;
			return page;
		}
		
		/// <summary>
		/// Rebuilds the ten controls for a layout on a panel the caller supplies. It creates no
		/// panel and leaves the page layout alone. Unmatched layouts fall back to the desktop
		/// controls.
		/// </summary>
		public bool ApplyLayout(DeviceProfile.Layout layout, Panel panel)
		{
			if (panel == null)
			{
				Logger.Warning(null);
				return false;
			}
			// Once panel is non-null, one of the branches below always sets handled. The method
			// then returns true even when the controls builder itself reported missing controls.
			bool handled = false;
			if (layout == DeviceProfile.Layout.Desktop)
			{
				BuildDesktopControls(panel);
				handled = true;
			}
			if (layout == DeviceProfile.Layout.PhonePortrait)
			{
				BuildPhonePortraitControls(panel);
				handled = true;
			}
			if (layout == DeviceProfile.Layout.PhoneLandscape)
			{
				BuildPhoneLandscapeControls(panel);
				handled = true;
			}
			if (layout == DeviceProfile.Layout.TabletPortrait)
			{
				BuildTabletPortraitControls(panel);
				handled = true;
			}
			if (layout == DeviceProfile.Layout.TabletLandscape)
			{
				BuildTabletLandscapeControls(panel);
				handled = true;
			}
			if (!handled && layout == DeviceProfile.Layout.TabletPortrait)
			{
				BuildPhonePortraitControls(panel);
				handled = true;
			}
			if (!handled && layout == DeviceProfile.Layout.TabletLandscape)
			{
				BuildPhoneLandscapeControls(panel);
				handled = true;
			}
			if (!handled)
			{
				BuildDesktopControls(panel);
				handled = true;
			}
			return handled;
		}
		
		/// <summary>
		/// Creates the desktop panel, styles it, fills it with the desktop controls and sets this
		/// page as its owner. It returns null only when AddPanel fails.
		/// </summary>
		public Panel BuildDesktopPanel(Page page)
		{
			Panel = null;
			// The panel is 640 wide from x 0. Y 30 plus Height 450 is 480, the same bottom edge
			// the other four panel builders reach (50+430, 55+425, 35+445, 40+440). Desktop is the
			// only layout with no close button and no close text.
			Panel.PanelOptions options = new Panel.PanelOptions
			{
				Kind = Panel.PanelKind.Dialog,
				X = 0f,
				Y = 30f,
				Width = 640f,
				Height = 450f,
				Alignment = Panel.PanelAlignment.TopLeft,
				HasCloseButton = false,
				IsModal = false,
				IsVisible = true,
				Font = StringTable.GetDefaultFont(),
				TitleFont = StringTable.GetDefaultFont(),
				Icon = null,
				Texture = StringTable.GetDefaultTexture(),
				Style = StringTable.GetString334(),
				Title = StringTable.GetPanelTitle(),
				Background = StringTable.GetPanelBackground(),
				CloseText = null,
				OnClose = null,
				OnOpen = null,
				Tag = null
			};
			// The page layout is set before the panel is added, which overrides the layout
			// BuildScene applied from the request.
			page.SetLayout(DeviceProfile.Layout.Desktop);
			// On failure the Panel field stays null, because it was cleared at the start of this
			// method.
			Panel = page.AddPanel(StringTable.GetPanelName(), options);
			if (Panel == null)
			{
				Logger.Error(StringTable.GetPanelFailedText());
				return null;
			}
			Panel.SetColor(0f, 0f, 0f, 0.8f);
			Panel.SetScale(1f, 1f);
			Panel.SetPalette(Font.Palette.Primary);
			Panel.SetOffset(0f, 0f);
			// A partial control set is logged but not fatal. The panel is still returned with
			// whichever controls succeeded.
			if (!BuildDesktopControls(Panel))
			{
				Logger.Error(StringTable.GetControlsFailedText());
			}
			// Skipped while Session is null, until Bind or a constructor sets it.
			if (Session != null && Session.Options.DragEnabled)
			{
				// Desktop passes true for the second argument, while all four other panel builders
				// pass false.
				Panel.SetDraggable(true, true);
			}
			// The owner is set last, after the controls exist.
			Panel.SetOwner(this);
			return Panel;
		}
		
		/// <summary>
		/// Nulls all ten fields first, so a control that fails here reads as null instead of
		/// keeping the previous layout's control. Building continues past each failure, and the
		/// method returns false once at the end if any control is missing.
		/// </summary>
		public bool BuildDesktopControls(Panel panel)
		{
			TitleLabel = null;
			SubtitleLabel = null;
			Dial = null;
			Gauge = null;
			StatusLabel = null;
			ValueLabel = null;
			BackButton = null;
			Chart = null;
			FooterText = null;
			FaceIcon = null;
			if (panel == null)
			{
				Logger.Error(StringTable.GetMissingPanelText());
				return false;
			}
			bool complete = true;
			// The title spans x 220 to 420, which centres it on 320, half of the 640-wide panel.
			TitleLabel = panel.GetBuilder().AddText(StringTable.GetTitleId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetTitleText(), 220f, 410f, 200f, 30f);
			if (TitleLabel != null)
			{
				TitleLabel.SetStyle(StringTable.GetString334());
				TitleLabel.SetColor(0f, 0f, 0f, 0.8f);
				TitleLabel.SetScale(1f, 1f);
				TitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The subtitle uses the subordinate styling: 0.74 in the last colour argument and a
			// 0.9 scale, against 0.8 and 1 for the main controls.
			SubtitleLabel = panel.GetBuilder().AddText(StringTable.GetSubtitleText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetSubtitleText(), 10f, 15f, 90f, 25f);
			if (SubtitleLabel != null)
			{
				SubtitleLabel.SetStyle(StringTable.GetString334());
				SubtitleLabel.SetColor(0f, 0f, 0f, 0.74f);
				SubtitleLabel.SetScale(0.9f, 0.9f);
				SubtitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The dial spans x 170 to 470, centred like the title. It uses the Secondary palette
			// and a fill colour, as the chart does.
			Dial = panel.GetBuilder().AddShape(StringTable.GetDialId(), StringTable.GetDefaultFont(), StringTable.GetDialText(), 170f, 10f, 300f, 235f);
			if (Dial != null)
			{
				Dial.SetStyle(StringTable.GetString334());
				Dial.SetColor(0f, 0f, 0f, 0.8f);
				Dial.SetScale(1f, 1f);
				Dial.SetPalette(Font.Palette.Secondary);
				Dial.SetFillColor(1f, 1f, 1f, 0.75f);
			}
			else
			{
				complete = false;
			}
			// The gauge sits inside the dial's rectangle. It spans x 175 to 465 against the dial's
			// 170 to 470, and y 45 to 240 against the dial's 10 to 245.
			Gauge = panel.GetBuilder().AddImage(StringTable.GetGaugeId(), StringTable.GetGaugeTexture(), 175f, 45f, 290f, 195f);
			if (Gauge != null)
			{
				Gauge.SetStyle(StringTable.GetString334());
				Gauge.SetColor(0f, 0f, 0f, 0.74f);
				Gauge.SetScale(0.9f, 0.9f);
				Gauge.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// Left column: subtitle at y 15, status at y 50 and footer at y 140, all starting at x
			// 10.
			StatusLabel = panel.GetBuilder().AddText(StringTable.GetStatusText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetStatusText(), 10f, 50f, 90f, 25f);
			if (StatusLabel != null)
			{
				StatusLabel.SetStyle(StringTable.GetString334());
				StatusLabel.SetColor(0f, 0f, 0f, 0.74f);
				StatusLabel.SetScale(0.9f, 0.9f);
				StatusLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// Value, back button (x 10) and face icon (x 75) share y 412, next to the title at y
			// 410.
			ValueLabel = panel.GetBuilder().AddText(StringTable.GetValueId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetValueText(), 540f, 412f, 90f, 25f);
			if (ValueLabel != null)
			{
				ValueLabel.SetStyle(StringTable.GetString334());
				ValueLabel.SetColor(0f, 0f, 0f, 0.8f);
				ValueLabel.SetScale(1f, 1f);
				ValueLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			BackButton = panel.GetBuilder().AddText(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString276(), 10f, 412f, 60f, 25f);
			if (BackButton != null)
			{
				BackButton.SetStyle(StringTable.GetString334());
				BackButton.SetColor(0f, 0f, 0f, 0.8f);
				BackButton.SetScale(1f, 1f);
				BackButton.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The chart is as wide as the dial and placed beneath it: the dial ends at y 245 and
			// the chart starts at 255.
			Chart = panel.GetBuilder().AddShape(StringTable.GetChartId(), StringTable.GetDefaultFont(), StringTable.GetChartText(), 170f, 255f, 300f, 135f);
			if (Chart != null)
			{
				Chart.SetStyle(StringTable.GetString334());
				Chart.SetColor(0f, 0f, 0f, 0.8f);
				Chart.SetScale(1f, 1f);
				Chart.SetPalette(Font.Palette.Secondary);
				Chart.SetFillColor(1f, 1f, 1f, 0.75f);
			}
			else
			{
				complete = false;
			}
			// The footer is the only desktop text control with centred text.
			FooterText = panel.GetBuilder().AddText(StringTable.GetFooterId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetGaugeId(), 10f, 140f, 45f, 25f);
			if (FooterText != null)
			{
				FooterText.SetStyle(StringTable.GetString334());
				FooterText.SetColor(0f, 0f, 0f, 0.74f);
				FooterText.SetScale(0.9f, 0.9f);
				FooterText.SetPalette(Font.Palette.Primary);
				FooterText.CenterText();
			}
			else
			{
				complete = false;
			}
			// The overlay is applied before the styling, as in every layout's face icon.
			FaceIcon = panel.GetBuilder().AddText(StringTable.GetFaceIconId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString17(), 75f, 412f, 25f, 25f);
			if (FaceIcon != null)
			{
				FaceIcon.SetOverlay(HudRenderer.StdOverlay.Face);
				FaceIcon.SetStyle(StringTable.GetString334());
				FaceIcon.SetColor(0f, 0f, 0f, 0.8f);
				FaceIcon.SetScale(1f, 1f);
				FaceIcon.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// Individual failures set no message of their own. One error is logged here for the
			// whole set.
			if (!complete)
			{
				Logger.Error(StringTable.GetMissingControlsText());
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Same steps as the desktop panel builder, but this panel has a close button and close
		/// text, a different title, and sits at Y 50 with Height 430.
		/// </summary>
		public Panel BuildPhonePortraitPanel(Page page)
		{
			Panel = null;
			Panel.PanelOptions options = new Panel.PanelOptions
			{
				Kind = Panel.PanelKind.Dialog,
				X = 0f,
				Y = 50f,
				Width = 640f,
				Height = 430f,
				Alignment = Panel.PanelAlignment.TopLeft,
				HasCloseButton = true,
				IsModal = false,
				IsVisible = true,
				Font = StringTable.GetDefaultFont(),
				TitleFont = StringTable.GetDefaultFont(),
				Icon = null,
				Texture = StringTable.GetDefaultTexture(),
				Style = StringTable.GetString334(),
				Title = StringTable.GetPortraitPanelTitle(),
				Background = StringTable.GetPanelBackground(),
				CloseText = StringTable.GetString276(),
				OnClose = null,
				OnOpen = null,
				Tag = null
			};
			page.SetLayout(DeviceProfile.Layout.PhonePortrait);
			Panel = page.AddPanel(StringTable.GetPanelName(), options);
			if (Panel == null)
			{
				Logger.Error(StringTable.GetPanelFailedText());
				return null;
			}
			Panel.SetColor(0f, 0f, 0f, 0.8f);
			Panel.SetScale(1f, 1f);
			Panel.SetPalette(Font.Palette.Primary);
			Panel.SetOffset(0f, 0f);
			if (!BuildPhonePortraitControls(Panel))
			{
				Logger.Error(StringTable.GetControlsFailedText());
			}
			if (Session != null && Session.Options.DragEnabled)
			{
				Panel.SetDraggable(true, false);
			}
			Panel.SetOwner(this);
			return Panel;
		}
		
		/// <summary>
		/// Same reset, continue-on-failure and single-error rules as BuildDesktopControls, with
		/// phone-portrait coordinates.
		/// </summary>
		public bool BuildPhonePortraitControls(Panel panel)
		{
			TitleLabel = null;
			SubtitleLabel = null;
			Dial = null;
			Gauge = null;
			StatusLabel = null;
			ValueLabel = null;
			BackButton = null;
			Chart = null;
			FooterText = null;
			FaceIcon = null;
			if (panel == null)
			{
				Logger.Error(StringTable.GetMissingPanelText());
				return false;
			}
			bool complete = true;
			// The title spans x 240 to 620 on the same row (y 375) as the back button (15 to 150)
			// and the face icon (160 to 220).
			TitleLabel = panel.GetBuilder().AddText(StringTable.GetTitleId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetTitleText(), 240f, 375f, 380f, 45f);
			if (TitleLabel != null)
			{
				TitleLabel.SetStyle(StringTable.GetString334());
				TitleLabel.SetColor(0f, 0f, 0f, 0.8f);
				TitleLabel.SetScale(1f, 1f);
				TitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// Subtitle, status, footer and value form a 2×2 grid of 290×40 boxes. The columns run
			// x 20 to 310 and 330 to 620, and the rows sit at y 315 and 260.
			SubtitleLabel = panel.GetBuilder().AddText(StringTable.GetSubtitleText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetSubtitleText(), 20f, 315f, 290f, 40f);
			if (SubtitleLabel != null)
			{
				SubtitleLabel.SetStyle(StringTable.GetString334());
				SubtitleLabel.SetColor(0f, 0f, 0f, 0.8f);
				SubtitleLabel.SetScale(1f, 1f);
				SubtitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// Here the dial uses the shape font and centred text. The desktop dial uses neither.
			Dial = panel.GetBuilder().AddShape(StringTable.GetDialId(), StringTable.GetShapeFont(), StringTable.GetDialText(), 265f, 135f, 200f, 70f);
			if (Dial != null)
			{
				Dial.SetStyle(StringTable.GetString334());
				Dial.SetColor(0f, 0f, 0f, 0.8f);
				Dial.SetScale(1f, 1f);
				Dial.SetPalette(Font.Palette.Secondary);
				Dial.SetFillColor(1f, 1f, 1f, 0.75f);
				Dial.CenterText();
			}
			else
			{
				complete = false;
			}
			// The gauge (x 270 to 455, y 170 to 200) lies inside the dial (x 265 to 465, y 135 to
			// 205). It uses the default texture rather than the gauge texture.
			Gauge = panel.GetBuilder().AddImage(StringTable.GetGaugeId(), StringTable.GetDefaultTexture(), 270f, 170f, 185f, 30f);
			if (Gauge != null)
			{
				Gauge.SetStyle(StringTable.GetString334());
				Gauge.SetColor(0f, 0f, 0f, 0.8f);
				Gauge.SetScale(1f, 1f);
				Gauge.SetPalette(Font.Palette.Primary);
				Gauge.CenterText();
			}
			else
			{
				complete = false;
			}
			StatusLabel = panel.GetBuilder().AddText(StringTable.GetStatusText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetStatusText(), 330f, 315f, 290f, 40f);
			if (StatusLabel != null)
			{
				StatusLabel.SetStyle(StringTable.GetString334());
				StatusLabel.SetColor(0f, 0f, 0f, 0.8f);
				StatusLabel.SetScale(1f, 1f);
				StatusLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			ValueLabel = panel.GetBuilder().AddText(StringTable.GetValueId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetValueText(), 330f, 260f, 290f, 40f);
			if (ValueLabel != null)
			{
				ValueLabel.SetStyle(StringTable.GetString334());
				ValueLabel.SetColor(0f, 0f, 0f, 0.8f);
				ValueLabel.SetScale(1f, 1f);
				ValueLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			BackButton = panel.GetBuilder().AddText(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString276(), 15f, 375f, 135f, 45f);
			if (BackButton != null)
			{
				BackButton.SetStyle(StringTable.GetString334());
				BackButton.SetColor(0f, 0f, 0f, 0.8f);
				BackButton.SetScale(1f, 1f);
				BackButton.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The chart fills the lower area from x 15 to 625, leaving 15 on each side of the
			// 640-wide panel.
			Chart = panel.GetBuilder().AddShape(StringTable.GetChartId(), StringTable.GetDefaultFont(), StringTable.GetChartText(), 15f, 15f, 610f, 230f);
			if (Chart != null)
			{
				Chart.SetStyle(StringTable.GetString334());
				Chart.SetColor(0f, 0f, 0f, 0.8f);
				Chart.SetScale(1f, 1f);
				Chart.SetPalette(Font.Palette.Secondary);
				Chart.SetFillColor(1f, 1f, 1f, 0.75f);
			}
			else
			{
				complete = false;
			}
			FooterText = panel.GetBuilder().AddText(StringTable.GetFooterId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetGaugeId(), 20f, 260f, 290f, 40f);
			if (FooterText != null)
			{
				FooterText.SetStyle(StringTable.GetString334());
				FooterText.SetColor(0f, 0f, 0f, 0.74f);
				FooterText.SetScale(0.9f, 0.9f);
				FooterText.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			FaceIcon = panel.GetBuilder().AddText(StringTable.GetFaceIconId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString17(), 160f, 375f, 60f, 45f);
			if (FaceIcon != null)
			{
				FaceIcon.SetOverlay(HudRenderer.StdOverlay.Face);
				FaceIcon.SetStyle(StringTable.GetString334());
				FaceIcon.SetColor(0f, 0f, 0f, 0.8f);
				FaceIcon.SetScale(1f, 1f);
				FaceIcon.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			if (!complete)
			{
				Logger.Error(StringTable.GetMissingControlsText());
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Same steps as the phone-portrait builder, with the shared panel title and Y 55, Height
		/// 425.
		/// </summary>
		public Panel BuildPhoneLandscapePanel(Page page)
		{
			Panel = null;
			Panel.PanelOptions options = new Panel.PanelOptions
			{
				Kind = Panel.PanelKind.Dialog,
				X = 0f,
				Y = 55f,
				Width = 640f,
				Height = 425f,
				Alignment = Panel.PanelAlignment.TopLeft,
				HasCloseButton = true,
				IsModal = false,
				IsVisible = true,
				Font = StringTable.GetDefaultFont(),
				TitleFont = StringTable.GetDefaultFont(),
				Icon = null,
				Texture = StringTable.GetDefaultTexture(),
				Style = StringTable.GetString334(),
				Title = StringTable.GetPanelTitle(),
				Background = StringTable.GetPanelBackground(),
				CloseText = StringTable.GetString276(),
				OnClose = null,
				OnOpen = null,
				Tag = null
			};
			page.SetLayout(DeviceProfile.Layout.PhoneLandscape);
			Panel = page.AddPanel(StringTable.GetPanelName(), options);
			if (Panel == null)
			{
				Logger.Error(StringTable.GetPanelFailedText());
				return null;
			}
			Panel.SetColor(0f, 0f, 0f, 0.8f);
			Panel.SetScale(1f, 1f);
			Panel.SetPalette(Font.Palette.Primary);
			Panel.SetOffset(0f, 0f);
			if (!BuildPhoneLandscapeControls(Panel))
			{
				Logger.Error(StringTable.GetControlsFailedText());
			}
			if (Session != null && Session.Options.DragEnabled)
			{
				Panel.SetDraggable(true, false);
			}
			Panel.SetOwner(this);
			return Panel;
		}
		
		/// <summary>
		/// Same reset, continue-on-failure and single-error rules as the other controls builders,
		/// with phone-landscape coordinates.
		/// </summary>
		public bool BuildPhoneLandscapeControls(Panel panel)
		{
			TitleLabel = null;
			SubtitleLabel = null;
			Dial = null;
			Gauge = null;
			StatusLabel = null;
			ValueLabel = null;
			BackButton = null;
			Chart = null;
			FooterText = null;
			FaceIcon = null;
			if (panel == null)
			{
				Logger.Error(StringTable.GetMissingPanelText());
				return false;
			}
			bool complete = true;
			// The title spans x 180 to 460, leaving 180 on each side of 640.
			TitleLabel = panel.GetBuilder().AddText(StringTable.GetTitleId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetTitleText(), 180f, 355f, 280f, 60f);
			if (TitleLabel != null)
			{
				TitleLabel.SetStyle(StringTable.GetString334());
				TitleLabel.SetColor(0f, 0f, 0f, 0.8f);
				TitleLabel.SetScale(1f, 1f);
				TitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// Footer, subtitle, status and value form one row of 140-wide boxes at y 295. Their x
			// values are 15, 171.67, 328.33 and 485, so each gap is about 16.67 and the last box
			// ends at 625.
			SubtitleLabel = panel.GetBuilder().AddText(StringTable.GetSubtitleText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetSubtitleText(), 171.67f, 295f, 140f, 40f);
			if (SubtitleLabel != null)
			{
				SubtitleLabel.SetStyle(StringTable.GetString334());
				SubtitleLabel.SetColor(0f, 0f, 0f, 0.8f);
				SubtitleLabel.SetScale(1f, 1f);
				SubtitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The dial and the gauge are given the identical rectangle (155, 120, 190, 85), so the
			// gauge covers the dial exactly.
			Dial = panel.GetBuilder().AddShape(StringTable.GetDialId(), StringTable.GetShapeFont(), StringTable.GetDialText(), 155f, 120f, 190f, 85f);
			if (Dial != null)
			{
				Dial.SetStyle(StringTable.GetString334());
				Dial.SetColor(0f, 0f, 0f, 0.8f);
				Dial.SetScale(1f, 1f);
				Dial.SetPalette(Font.Palette.Secondary);
				Dial.SetFillColor(1f, 1f, 1f, 0.75f);
				Dial.CenterText();
			}
			else
			{
				complete = false;
			}
			Gauge = panel.GetBuilder().AddImage(StringTable.GetGaugeId(), StringTable.GetDefaultTexture(), 155f, 120f, 190f, 85f);
			if (Gauge != null)
			{
				Gauge.SetStyle(StringTable.GetString334());
				Gauge.SetColor(0f, 0f, 0f, 0.8f);
				Gauge.SetScale(1f, 1f);
				Gauge.SetPalette(Font.Palette.Primary);
				Gauge.CenterText();
			}
			else
			{
				complete = false;
			}
			StatusLabel = panel.GetBuilder().AddText(StringTable.GetStatusText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetStatusText(), 328.33f, 295f, 140f, 40f);
			if (StatusLabel != null)
			{
				StatusLabel.SetStyle(StringTable.GetString334());
				StatusLabel.SetColor(0f, 0f, 0f, 0.8f);
				StatusLabel.SetScale(1f, 1f);
				StatusLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			ValueLabel = panel.GetBuilder().AddText(StringTable.GetValueId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetValueText(), 485f, 295f, 140f, 40f);
			if (ValueLabel != null)
			{
				ValueLabel.SetStyle(StringTable.GetString334());
				ValueLabel.SetColor(0f, 0f, 0f, 0.8f);
				ValueLabel.SetScale(1f, 1f);
				ValueLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The back button (x 10 to 80) and the face icon (x 90 to 130) sit at y 365, beside
			// the title.
			BackButton = panel.GetBuilder().AddText(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString276(), 10f, 365f, 70f, 50f);
			if (BackButton != null)
			{
				BackButton.SetStyle(StringTable.GetString334());
				BackButton.SetColor(0f, 0f, 0f, 0.8f);
				BackButton.SetScale(1f, 1f);
				BackButton.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The chart spans x 37.5 to 602.5, leaving 37.5 on each side.
			Chart = panel.GetBuilder().AddShape(StringTable.GetChartId(), StringTable.GetDefaultFont(), StringTable.GetChartText(), 37.5f, 15f, 565f, 250f);
			if (Chart != null)
			{
				Chart.SetStyle(StringTable.GetString334());
				Chart.SetColor(0f, 0f, 0f, 0.8f);
				Chart.SetScale(1f, 1f);
				Chart.SetPalette(Font.Palette.Secondary);
				Chart.SetFillColor(1f, 1f, 1f, 0.75f);
			}
			else
			{
				complete = false;
			}
			FooterText = panel.GetBuilder().AddText(StringTable.GetFooterId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetGaugeId(), 15f, 295f, 140f, 40f);
			if (FooterText != null)
			{
				FooterText.SetStyle(StringTable.GetString334());
				FooterText.SetColor(0f, 0f, 0f, 0.74f);
				FooterText.SetScale(0.9f, 0.9f);
				FooterText.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			FaceIcon = panel.GetBuilder().AddText(StringTable.GetFaceIconId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString17(), 90f, 365f, 40f, 50f);
			if (FaceIcon != null)
			{
				FaceIcon.SetOverlay(HudRenderer.StdOverlay.Face);
				FaceIcon.SetStyle(StringTable.GetString334());
				FaceIcon.SetColor(0f, 0f, 0f, 0.8f);
				FaceIcon.SetScale(1f, 1f);
				FaceIcon.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			if (!complete)
			{
				Logger.Error(StringTable.GetMissingControlsText());
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Same steps as the phone builders, with Y 35 and Height 445.
		/// </summary>
		public Panel BuildTabletPortraitPanel(Page page)
		{
			Panel = null;
			Panel.PanelOptions options = new Panel.PanelOptions
			{
				Kind = Panel.PanelKind.Dialog,
				X = 0f,
				Y = 35f,
				Width = 640f,
				Height = 445f,
				Alignment = Panel.PanelAlignment.TopLeft,
				HasCloseButton = true,
				IsModal = false,
				IsVisible = true,
				Font = StringTable.GetDefaultFont(),
				TitleFont = StringTable.GetDefaultFont(),
				Icon = null,
				Texture = StringTable.GetDefaultTexture(),
				Style = StringTable.GetString334(),
				Title = StringTable.GetPanelTitle(),
				Background = StringTable.GetPanelBackground(),
				CloseText = StringTable.GetString276(),
				OnClose = null,
				OnOpen = null,
				Tag = null
			};
			page.SetLayout(DeviceProfile.Layout.TabletPortrait);
			Panel = page.AddPanel(StringTable.GetPanelName(), options);
			if (Panel == null)
			{
				Logger.Error(StringTable.GetPanelFailedText());
				return null;
			}
			Panel.SetColor(0f, 0f, 0f, 0.8f);
			Panel.SetScale(1f, 1f);
			Panel.SetPalette(Font.Palette.Primary);
			Panel.SetOffset(0f, 0f);
			if (!BuildTabletPortraitControls(Panel))
			{
				Logger.Error(StringTable.GetControlsFailedText());
			}
			if (Session != null && Session.Options.DragEnabled)
			{
				Panel.SetDraggable(true, false);
			}
			Panel.SetOwner(this);
			return Panel;
		}
		
		/// <summary>
		/// Same reset, continue-on-failure and single-error rules as the other controls builders,
		/// with tablet-portrait coordinates.
		/// </summary>
		public bool BuildTabletPortraitControls(Panel panel)
		{
			TitleLabel = null;
			SubtitleLabel = null;
			Dial = null;
			Gauge = null;
			StatusLabel = null;
			ValueLabel = null;
			BackButton = null;
			Chart = null;
			FooterText = null;
			FaceIcon = null;
			if (panel == null)
			{
				Logger.Error(StringTable.GetMissingPanelText());
				return false;
			}
			bool complete = true;
			// The title spans x 185 to 455, centred on 320.
			TitleLabel = panel.GetBuilder().AddText(StringTable.GetTitleId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetTitleText(), 185f, 400f, 270f, 35f);
			if (TitleLabel != null)
			{
				TitleLabel.SetStyle(StringTable.GetString334());
				TitleLabel.SetColor(0f, 0f, 0f, 0.8f);
				TitleLabel.SetScale(1f, 1f);
				TitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// Subtitle (60 to 235), status (260 to 380) and value (405 to 580) share y 345 with
			// gaps of 25. The row's outer edges match the dial's and the chart's 60 and 580.
			SubtitleLabel = panel.GetBuilder().AddText(StringTable.GetSubtitleText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetSubtitleText(), 60f, 345f, 175f, 30f);
			if (SubtitleLabel != null)
			{
				SubtitleLabel.SetStyle(StringTable.GetString334());
				SubtitleLabel.SetColor(0f, 0f, 0f, 0.8f);
				SubtitleLabel.SetScale(1f, 1f);
				SubtitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The dial spans y 5 to 170. The gauge below is inset 10 on each side (x 70 to 570),
			// starts at y 35 and ends at 160.
			Dial = panel.GetBuilder().AddShape(StringTable.GetDialId(), StringTable.GetShapeFont(), StringTable.GetDialText(), 60f, 5f, 520f, 165f);
			if (Dial != null)
			{
				Dial.SetStyle(StringTable.GetString334());
				Dial.SetColor(0f, 0f, 0f, 0.8f);
				Dial.SetScale(1f, 1f);
				Dial.SetPalette(Font.Palette.Secondary);
				Dial.SetFillColor(1f, 1f, 1f, 0.75f);
			}
			else
			{
				complete = false;
			}
			Gauge = panel.GetBuilder().AddImage(StringTable.GetGaugeId(), StringTable.GetDefaultTexture(), 70f, 35f, 500f, 125f);
			if (Gauge != null)
			{
				Gauge.SetStyle(StringTable.GetString334());
				Gauge.SetColor(0f, 0f, 0f, 0.8f);
				Gauge.SetScale(1f, 1f);
				Gauge.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			StatusLabel = panel.GetBuilder().AddText(StringTable.GetStatusText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetStatusText(), 260f, 345f, 120f, 30f);
			if (StatusLabel != null)
			{
				StatusLabel.SetStyle(StringTable.GetString334());
				StatusLabel.SetColor(0f, 0f, 0f, 0.8f);
				StatusLabel.SetScale(1f, 1f);
				StatusLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			ValueLabel = panel.GetBuilder().AddText(StringTable.GetValueId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetValueText(), 405f, 345f, 175f, 30f);
			if (ValueLabel != null)
			{
				ValueLabel.SetStyle(StringTable.GetString334());
				ValueLabel.SetColor(0f, 0f, 0f, 0.8f);
				ValueLabel.SetScale(1f, 1f);
				ValueLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			BackButton = panel.GetBuilder().AddText(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString276(), 10f, 400f, 85f, 35f);
			if (BackButton != null)
			{
				BackButton.SetStyle(StringTable.GetString334());
				BackButton.SetColor(0f, 0f, 0f, 0.8f);
				BackButton.SetScale(1f, 1f);
				BackButton.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The chart repeats the dial's width and starts at y 185, 15 below the dial's bottom
			// edge.
			Chart = panel.GetBuilder().AddShape(StringTable.GetChartId(), StringTable.GetDefaultFont(), StringTable.GetChartText(), 60f, 185f, 520f, 135f);
			if (Chart != null)
			{
				Chart.SetStyle(StringTable.GetString334());
				Chart.SetColor(0f, 0f, 0f, 0.8f);
				Chart.SetScale(1f, 1f);
				Chart.SetPalette(Font.Palette.Secondary);
				Chart.SetFillColor(1f, 1f, 1f, 0.75f);
			}
			else
			{
				complete = false;
			}
			// The footer is a small 60×20 box with centred text at x 15, y 220, left of the chart.
			FooterText = panel.GetBuilder().AddText(StringTable.GetFooterId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetGaugeId(), 15f, 220f, 60f, 20f);
			if (FooterText != null)
			{
				FooterText.SetStyle(StringTable.GetString334());
				FooterText.SetColor(0f, 0f, 0f, 0.74f);
				FooterText.SetScale(0.9f, 0.9f);
				FooterText.SetPalette(Font.Palette.Primary);
				FooterText.CenterText();
			}
			else
			{
				complete = false;
			}
			FaceIcon = panel.GetBuilder().AddText(StringTable.GetFaceIconId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString17(), 105f, 400f, 45f, 35f);
			if (FaceIcon != null)
			{
				FaceIcon.SetOverlay(HudRenderer.StdOverlay.Face);
				FaceIcon.SetStyle(StringTable.GetString334());
				FaceIcon.SetColor(0f, 0f, 0f, 0.8f);
				FaceIcon.SetScale(1f, 1f);
				FaceIcon.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			if (!complete)
			{
				Logger.Error(StringTable.GetMissingControlsText());
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Same steps as the other tablet builder, with Y 40 and Height 440.
		/// </summary>
		public Panel BuildTabletLandscapePanel(Page page)
		{
			Panel = null;
			Panel.PanelOptions options = new Panel.PanelOptions
			{
				Kind = Panel.PanelKind.Dialog,
				X = 0f,
				Y = 40f,
				Width = 640f,
				Height = 440f,
				Alignment = Panel.PanelAlignment.TopLeft,
				HasCloseButton = true,
				IsModal = false,
				IsVisible = true,
				Font = StringTable.GetDefaultFont(),
				TitleFont = StringTable.GetDefaultFont(),
				Icon = null,
				Texture = StringTable.GetDefaultTexture(),
				Style = StringTable.GetString334(),
				Title = StringTable.GetPanelTitle(),
				Background = StringTable.GetPanelBackground(),
				CloseText = StringTable.GetString276(),
				OnClose = null,
				OnOpen = null,
				Tag = null
			};
			page.SetLayout(DeviceProfile.Layout.TabletLandscape);
			Panel = page.AddPanel(StringTable.GetPanelName(), options);
			if (Panel == null)
			{
				Logger.Error(StringTable.GetPanelFailedText());
				return null;
			}
			Panel.SetColor(0f, 0f, 0f, 0.8f);
			Panel.SetScale(1f, 1f);
			Panel.SetPalette(Font.Palette.Primary);
			Panel.SetOffset(0f, 0f);
			if (!BuildTabletLandscapeControls(Panel))
			{
				Logger.Error(StringTable.GetControlsFailedText());
			}
			if (Session != null && Session.Options.DragEnabled)
			{
				Panel.SetDraggable(true, false);
			}
			Panel.SetOwner(this);
			return Panel;
		}
		
		/// <summary>
		/// Same reset, continue-on-failure and single-error rules as the other controls builders,
		/// with tablet-landscape coordinates.
		/// </summary>
		public bool BuildTabletLandscapeControls(Panel panel)
		{
			TitleLabel = null;
			SubtitleLabel = null;
			Dial = null;
			Gauge = null;
			StatusLabel = null;
			ValueLabel = null;
			BackButton = null;
			Chart = null;
			FooterText = null;
			FaceIcon = null;
			if (panel == null)
			{
				Logger.Error(StringTable.GetMissingPanelText());
				return false;
			}
			bool complete = true;
			// The title spans x 232.5 to 407.5, centred on 320.
			TitleLabel = panel.GetBuilder().AddText(StringTable.GetTitleId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetTitleText(), 232.5f, 390f, 175f, 40f);
			if (TitleLabel != null)
			{
				TitleLabel.SetStyle(StringTable.GetString334());
				TitleLabel.SetColor(0f, 0f, 0f, 0.8f);
				TitleLabel.SetScale(1f, 1f);
				TitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// Subtitle (110 to 235), status (257.5 to 382.5) and value (405 to 530) are 125 wide
			// with gaps of 22.5.
			SubtitleLabel = panel.GetBuilder().AddText(StringTable.GetSubtitleText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetSubtitleText(), 110f, 330f, 125f, 30f);
			if (SubtitleLabel != null)
			{
				SubtitleLabel.SetStyle(StringTable.GetString334());
				SubtitleLabel.SetColor(0f, 0f, 0f, 0.8f);
				SubtitleLabel.SetScale(1f, 1f);
				SubtitleLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			// The dial (x 10 to 310) and the chart (x 330 to 630) are two 300×300 squares side by
			// side, 20 apart.
			Dial = panel.GetBuilder().AddShape(StringTable.GetDialId(), StringTable.GetShapeFont(), StringTable.GetDialText(), 10f, 10f, 300f, 300f);
			if (Dial != null)
			{
				Dial.SetStyle(StringTable.GetString334());
				Dial.SetColor(0f, 0f, 0f, 0.8f);
				Dial.SetScale(1f, 1f);
				Dial.SetPalette(Font.Palette.Secondary);
				Dial.SetFillColor(1f, 1f, 1f, 0.75f);
			}
			else
			{
				complete = false;
			}
			// The gauge (x 15 to 305, y 45 to 305) lies inside the dial square.
			Gauge = panel.GetBuilder().AddImage(StringTable.GetGaugeId(), StringTable.GetDefaultTexture(), 15f, 45f, 290f, 260f);
			if (Gauge != null)
			{
				Gauge.SetStyle(StringTable.GetString334());
				Gauge.SetColor(0f, 0f, 0f, 0.8f);
				Gauge.SetScale(1f, 1f);
				Gauge.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			StatusLabel = panel.GetBuilder().AddText(StringTable.GetStatusText(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetStatusText(), 257.5f, 330f, 125f, 30f);
			if (StatusLabel != null)
			{
				StatusLabel.SetStyle(StringTable.GetString334());
				StatusLabel.SetColor(0f, 0f, 0f, 0.8f);
				StatusLabel.SetScale(1f, 1f);
				StatusLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			ValueLabel = panel.GetBuilder().AddText(StringTable.GetValueId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetValueText(), 405f, 330f, 125f, 30f);
			if (ValueLabel != null)
			{
				ValueLabel.SetStyle(StringTable.GetString334());
				ValueLabel.SetColor(0f, 0f, 0f, 0.8f);
				ValueLabel.SetScale(1f, 1f);
				ValueLabel.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			BackButton = panel.GetBuilder().AddText(StringTable.GetString276(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString276(), 10f, 395f, 75f, 35f);
			if (BackButton != null)
			{
				BackButton.SetStyle(StringTable.GetString334());
				BackButton.SetColor(0f, 0f, 0f, 0.8f);
				BackButton.SetScale(1f, 1f);
				BackButton.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			Chart = panel.GetBuilder().AddShape(StringTable.GetChartId(), StringTable.GetDefaultFont(), StringTable.GetChartText(), 330f, 10f, 300f, 300f);
			if (Chart != null)
			{
				Chart.SetStyle(StringTable.GetString334());
				Chart.SetColor(0f, 0f, 0f, 0.8f);
				Chart.SetScale(1f, 1f);
				Chart.SetPalette(Font.Palette.Secondary);
				Chart.SetFillColor(1f, 1f, 1f, 0.75f);
			}
			else
			{
				complete = false;
			}
			// The footer box (x 30 to 65, y 70 to 95) falls inside the gauge's rectangle.
			FooterText = panel.GetBuilder().AddText(StringTable.GetFooterId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetGaugeId(), 30f, 70f, 35f, 25f);
			if (FooterText != null)
			{
				FooterText.SetStyle(StringTable.GetString334());
				FooterText.SetColor(0f, 0f, 0f, 0.74f);
				FooterText.SetScale(0.9f, 0.9f);
				FooterText.SetPalette(Font.Palette.Primary);
				FooterText.CenterText();
			}
			else
			{
				complete = false;
			}
			FaceIcon = panel.GetBuilder().AddText(StringTable.GetFaceIconId(), TextBox.Slot.Slot1, StringTable.GetDefaultFont(), StringTable.GetString17(), 95f, 395f, 35f, 35f);
			if (FaceIcon != null)
			{
				FaceIcon.SetOverlay(HudRenderer.StdOverlay.Face);
				FaceIcon.SetStyle(StringTable.GetString334());
				FaceIcon.SetColor(0f, 0f, 0f, 0.8f);
				FaceIcon.SetScale(1f, 1f);
				FaceIcon.SetPalette(Font.Palette.Primary);
			}
			else
			{
				complete = false;
			}
			if (!complete)
			{
				Logger.Error(StringTable.GetMissingControlsText());
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Resets the page, panel and control references to null. Nothing is removed from any page
		/// or panel here; only this object's fields are cleared.
		/// </summary>
		public override void ClearControls()
		{
			RootPanel = null;
			Panel = null;
			TitleLabel = null;
			SubtitleLabel = null;
			Dial = null;
			Gauge = null;
			StatusLabel = null;
			ValueLabel = null;
			BackButton = null;
			Chart = null;
			FooterText = null;
			FaceIcon = null;
		}
	}
}
