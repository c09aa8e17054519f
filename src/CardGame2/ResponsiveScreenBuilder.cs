/*
 * Builds a page with one main panel of 23 controls, placing, styling and hiding them differently
 * for each of five device layouts. TryBuildPage and BuildRoot get a factory, create the page and
 * choose one panel builder by comparing the request's layout. That builder adds MainPanel and
 * calls its matching Build*Controls method, which reassigns every control field. ApplyLayout
 * instead places the controls into a panel the caller already has. Attaching a host sets Session
 * and Device, and Device is read only to decide whether debug bounds are drawn; failures here are
 * logged and returned as null or false.
 */
using System;

namespace CardGame2
{
  using boolean = System.Boolean;
  using and = System.Boolean;

  using object1 = System.Object;

  /// <summary>
  /// Keeps a reference to every control it creates so other code can reach them after a build. Each
  /// build replaces all of these references, and ClearControls sets them back to null. The builder
  /// never reads the controls back; it only creates them, styles them and stores them.
  /// </summary>
  public class ResponsiveScreenBuilder : CardGame.PageBase
  {
    /// <summary>
    /// Copied from Session.Device by both constructors and by AttachHost. The panel builders read
    /// Device.Settings.DebugBounds only after a null check, so a null Device just means debug
    /// bounds are not drawn.
    /// </summary>
    public Layouts.DeviceProfile Device;

    /// <summary>
    /// Assigned only at the very end of a successful BuildRoot. BuildRoot nulls it first, so after
    /// a failed build it is null rather than holding the page from an earlier call. ApplyLayout and
    /// the panel builders never touch it.
    /// </summary>
    public CardGame.Page CurrentPage;
    /// <summary>
    /// The panel created by whichever panel builder ran last. Each builder nulls it first and
    /// leaves it null if page.AddPanel returns null. ApplyLayout does not change it, so after
    /// ApplyLayout the control fields can belong to a different panel than this one.
    /// </summary>
    public CardGame.Panel MainPanel;
    /// <summary>
    /// HeaderLabel through StatusButton are the 23 controls that every Build*Controls method
    /// creates. The TextBox ones are added with a slot and initial text. The HoverInfo ones
    /// (LogoImage, BannerImage and the four Icon fields) are added with only a name, the frame skin
    /// and four numbers.
    /// </summary>
    public CardGame.TextBox HeaderLabel;
    public CardGame.TextBox SubHeaderLabel;
    public global::App.Layouts.HoverInfo LogoImage;
    public CardGame.TextBox NavLeftButton;
    public CardGame.TextBox NavRightButton;
    public CardGame.TextBox ContentLabel;
    public CardGame.TextBox ContentButton;
    public global::App.Layouts.HoverInfo BannerImage;
    public CardGame.TextBox FooterLeftButton;
    public CardGame.TextBox FooterCenterButton;
    public CardGame.TextBox FooterRightButton;
    public CardGame.TextBox SidePanelLabel;
    /// <summary>
    /// Hidden in the desktop and both tablet layouts, and left visible in both phone layouts, where
    /// it heads the right column.
    /// </summary>
    public CardGame.TextBox SidePanelButton;
    public global::App.Layouts.HoverInfo IconOne;
    public global::App.Layouts.HoverInfo IconTwo;
    public global::App.Layouts.HoverInfo IconThree;
    public global::App.Layouts.HoverInfo IconFour;
    /// <summary>
    /// In every layout this label uses the Subtle palette and a 0.8 scale. It is the only control
    /// given that palette.
    /// </summary>
    public CardGame.TextBox TimerLabel;
    public CardGame.TextBox TimerButton;
    /// <summary>
    /// In every layout this TextBox gets the HUD Face overlay through SetOverlay, and its text
    /// comes from GetString17.
    /// </summary>
    public CardGame.TextBox FaceOverlay;
    public CardGame.TextBox ProgressBarLabel;
    public CardGame.TextBox StatusLabel;
    /// <summary>
    /// Every layout passes GetStatusButtonName both as this button's name and as its text, so
    /// changing that string changes both.
    /// </summary>
    public CardGame.TextBox StatusButton;

    /// <summary>
    /// Starts from an empty state: Device and every field are nulled before any host is attached.
    /// If a host is given, AttachHost sets Session and Device from it. The Session check afterwards
    /// re-reads Device whenever Session is non-null at that point, whether or not a host was
    /// passed.
    /// </summary>
    public ResponsiveScreenBuilder( CardGame.PageRequest request, CardGame.HostContext host )
      : base ( request, host )
    {
      Device = null;
      // ClearControls is this class's override, so this call nulls CurrentPage, MainPanel and all
      // 23 control fields before anything else runs.
      this.ClearControls( );
      // A null host is allowed here and simply skips AttachHost, whose assertion would reject it.
      if ( host != null )
        this.AttachHost( host );
      if ( Session != null )
        Device = Session.Device;
    }

    /// <summary>
    /// Follows the same steps as the request constructor. The only difference is that the base
    /// constructor receives just the host.
    /// </summary>
    public ResponsiveScreenBuilder( CardGame.HostContext host )
      : base ( host )
    {
      Device = null;
      this.ClearControls( );
      if ( host != null )
        this.AttachHost( host );
      if ( Session != null )
        Device = Session.Device;
    }

    /// <summary>
    /// Requires a non-null host whose GetSession() is also non-null, checked by an assertion that
    /// uses GetString17 as its message. The base attachment runs first, then Session and Device are
    /// taken from this host, so after a normal return Device belongs to the attached host's
    /// session.
    /// </summary>
    public void AttachHost( CardGame.HostContext host )
    {
      global::App.Packing.Logger.Assert ( host != null && host.GetSession( ) != null, StringResources.StringTable.GetString17( ) );

      // The base attachment runs before the two assignments below, so any Session value it sets is
      // replaced by host.GetSession().
      base.AttachHost( host );

      // GetSession() is called a second time here, after the assertion's call. Device is then read
      // from the session that was just stored.
      Session = host.GetSession( );
      Device = Session.Device;
    }

    /// <summary>
    /// Attaches the host and then forwards args to host.Dispatch, passing this builder as the
    /// target. Dispatch's result is returned unchanged. Attachment has to come first so that
    /// Session and Device are set from the same host that handles the action.
    /// </summary>
    public bool AttachAndDispatch( CardGame.HostContext host, Layouts.ActionArgs args )
    {
      // Only the host is asserted here. AttachHost repeats the check and adds the requirement that
      // its session is non-null.
      global::App.Packing.Logger.Assert ( host != null, StringResources.StringTable.GetString17( ) );

      this.AttachHost( host );

      // Whatever Dispatch does with this builder happens after the attachment above, so it sees
      // the updated Session and Device.
      return ( host.Dispatch( args, this ) );
    }

    /// <summary>
    /// Does nothing when data changes. The controls keep the values the last build gave them.
    /// </summary>
    public override void OnDataChanged( object1 data )
    {
    }

    /// <summary>
    /// Does nothing on update. No control is refreshed after a build.
    /// </summary>
    public override void OnUpdate( )
    {
    }

    /// <summary>
    /// Input events are ignored at page level.
    /// </summary>
    public override void OnEvent( CardGame.InputEvent inputEvent )
    {
    }

    /// <summary>
    /// Returns false for every text box and edit record, so no control event is reported as handled
    /// by this builder.
    /// </summary>
    public override boolean OnControlEvent( CardGame.TextBox textBox, CardGame.TextBox.EditRecord record )
    {
      return ( false );
    }

    /// <summary>
    /// Turns BuildRoot's page-or-null result into true or false. It passes request.GetFactory() as
    /// the explicit factory. If that is null, BuildRoot asks the request again and logs
    /// GetNoFactoryMessage before failing.
    /// </summary>
    public override boolean TryBuildPage( CardGame.PageRequest request )
    {
      // A null request is logged with GetString313 and rejected here, before GetFactory would be
      // called on it.
      if ( request == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetString313( ) );
        return ( false );
      }

      // The built page is not returned from this method. On success it is still reachable through
      // CurrentPage, which BuildRoot sets.
      if ( this.BuildRoot( request, request.GetFactory( ) ) == null )
        return ( false );

      return ( true );
    }

    /// <summary>
    /// Resolves a factory, creates the page named by GetPageName, stores the request's layout on it
    /// and runs one panel builder. On success it returns the page and stores it in CurrentPage. It
    /// returns null, leaving CurrentPage null, when the request is null, no factory is found, or
    /// CreatePage returns null.
    /// </summary>
    public CardGame.Page BuildRoot( CardGame.PageRequest request, CardGame.PageFactory factory )
    {
      // Nulled first so that every early return leaves no page from an earlier call.
      CurrentPage = null;

      if ( request == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetString313( ) );
        return ( null );
      }

      CardGame.PageFactory pageFactory;
      // An explicit factory always wins. Only a null argument falls back to the request's own
      // factory, and if that is also null the error is logged and null is returned.
      if ( factory != null )
        pageFactory = factory;
      else
      {
        pageFactory = request.GetFactory( );
        if ( pageFactory == null )
        {
          global::App.Packing.Logger.Error ( StringResources.StringTable.GetNoFactoryMessage( ) );
          return ( null );
        }
      }

      // The page name is the same for every layout. Only the panel builders below differ between
      // layouts.
      CardGame.Page page = pageFactory.CreatePage( StringResources.StringTable.GetPageName( ) );
      if ( page != null )
      {
        and handled = false;

        // The page first gets the requested layout, and then each panel builder sets its own
        // layout again. That matters for the default case below, where an unlisted layout is
        // replaced by Desktop.
        page.SetLayout ( request.GetLayout ( ) );

        // Each of the five direct checks calls GetLayout() again and compares the result with one
        // layout. The one that matches sets handled, so the default branch below is skipped.
        if ( request.GetLayout ( ) == Layouts.DeviceProfile.Layout.Desktop )
        {
          this.BuildDesktopPanel ( page );
          handled = true;
        }

        if ( request.GetLayout ( ) == Layouts.DeviceProfile.Layout.PhonePortrait )
        {
          this.BuildPhonePortraitPanel ( page );
          handled = true;
        }

        if ( request.GetLayout ( ) == Layouts.DeviceProfile.Layout.PhoneLandscape )
        {
          this.BuildPhoneLandscapePanel ( page );
          handled = true;
        }

        if ( request.GetLayout ( ) == Layouts.DeviceProfile.Layout.TabletPortrait )
        {
          this.BuildTabletPortraitPanel ( page );
          handled = true;
        }

        if ( request.GetLayout ( ) == Layouts.DeviceProfile.Layout.TabletLandscape )
        {
          this.BuildTabletLandscapePanel ( page );
          handled = true;
        }

        if ( !( handled ) && request.GetLayout ( ) == Layouts.DeviceProfile.Layout.TabletPortrait )
        {
          this.BuildPhonePortraitPanel ( page );
          handled = true;
        }

        if ( !( handled ) && request.GetLayout ( ) == Layouts.DeviceProfile.Layout.TabletLandscape )
        {
          this.BuildPhoneLandscapePanel ( page );
          handled = true;
        }

        // Any layout value other than the five listed ends up here and gets the Desktop panel. The
        // page's layout then becomes Desktop, because BuildDesktopPanel sets it again.
        if ( !( handled ) )
        {
          this.BuildDesktopPanel ( page );
          handled = true;
        }
      }
      else
      {
        // A null page from CreatePage is the only failure after a factory has been found. The
        // panel builder's result is not checked, so a page is still returned and stored even when
        // its main panel could not be added.
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetPageCreateFailedMessage( ) );
        return ( null );
      }

      // Reached only with a non-null page.
      CurrentPage = page;
      return ( page );
    }

    /// <summary>
    /// Re-creates the 23 controls inside a panel the caller already has, for the given layout. It
    /// creates no page or panel and calls no SetLayout. Its choice order matches BuildRoot's, but
    /// it calls the Build*Controls methods directly. It returns false only for a null panel, which
    /// also logs a warning with a null message. Otherwise it returns true even if some controls
    /// failed, because the controls builders' results are ignored.
    /// </summary>
    public boolean ApplyLayout( Layouts.DeviceProfile.Layout layout, CardGame.Panel panel )
    {
      if ( panel == null )
      {
        global::App.Packing.Logger.Warning ( null );
        return ( false );
      }

      and handled = false;

      // Each branch fills the given panel and reassigns every control field. MainPanel is not
      // changed, so afterwards the fields may point into a panel other than MainPanel.
      if ( layout == Layouts.DeviceProfile.Layout.Desktop )
      {
        this.BuildDesktopControls ( panel );
        handled = true;
      }

      if ( layout == Layouts.DeviceProfile.Layout.PhonePortrait )
      {
        this.BuildPhonePortraitControls ( panel );
        handled = true;
      }

      if ( layout == Layouts.DeviceProfile.Layout.PhoneLandscape )
      {
        this.BuildPhoneLandscapeControls ( panel );
        handled = true;
      }

      if ( layout == Layouts.DeviceProfile.Layout.TabletPortrait )
      {
        this.BuildTabletPortraitControls ( panel );
        handled = true;
      }

      if ( layout == Layouts.DeviceProfile.Layout.TabletLandscape )
      {
        this.BuildTabletLandscapeControls ( panel );
        handled = true;
      }

      if ( !( handled ) && layout == Layouts.DeviceProfile.Layout.TabletPortrait )
      {
        this.BuildPhonePortraitControls ( panel );
        handled = true;
      }

      if ( !( handled ) && layout == Layouts.DeviceProfile.Layout.TabletLandscape )
      {
        this.BuildPhoneLandscapeControls ( panel );
        handled = true;
      }

      // Layout values outside the five listed get the Desktop controls, the same default that
      // BuildRoot uses.
      if ( !( handled ) )
      {
        this.BuildDesktopControls ( panel );
        handled = true;
      }

      // Every path that reaches this line has set handled to true, so false comes only from the
      // null-panel check above.
      return ( handled );
    }

    /// <summary>
    /// Adds the desktop main panel to page and fills it through BuildDesktopControls. Y = 30 with
    /// Height = 450 puts the bottom edge at 480. Every panel builder shares that bottom edge: 50 +
    /// 430, 55 + 425, 35 + 445 and 40 + 440. Returns MainPanel, or null if AddPanel fails. A
    /// controls failure is only logged, and the panel is still returned.
    /// </summary>
    public CardGame.Panel BuildDesktopPanel( CardGame.Page page )
    {
      // Nulled first so that a failed AddPanel leaves MainPanel null instead of the previous
      // panel.
      MainPanel = null;

      // Desktop

      CardGame.Panel.PanelOptions options = new global::CardGame.Panel.PanelOptions
       {
        // Only Y and Height differ between the five panel builders. The kind, X = 0, width 640,
        // alignment, flags, skins, style and the six images are all the same. PressedTexture is
        // null, and HoverTexture reuses the default skin.
        Kind = 	CardGame.Panel.PanelKind.Frame,
        X = 	0.0f,
        Y = 	30.0f,
        Width = 	640.0f,
        Height = 	450.0f,
        Alignment = 	CardGame.Panel.PanelAlignment.TopLeft,
        IsVisible = 	true,
        IsModal = 	false,
        IsEnabled = 	true,
        Texture =		StringResources.StringTable.GetDefaultSkin( ),
        HoverTexture = 	StringResources.StringTable.GetDefaultSkin( ),
        PressedTexture = 	null,
        TitleFont =		StringResources.StringTable.GetTitleSkin( ),
        Style = 	StringResources.StringTable.GetString334( ),
        BackgroundImage = 	StringResources.StringTable.GetPanelBackground( ),
        BorderImage =		StringResources.StringTable.GetPanelBorder( ),
        CornerImage =		StringResources.StringTable.GetPanelCorner( ),
        EdgeImage =		StringResources.StringTable.GetPanelEdge( ),
        ShadowImage =		StringResources.StringTable.GetPanelShadow( ),
        GlowImage =		StringResources.StringTable.GetPanelGlow( ),
       };

      // Sets Desktop on the page even when BuildRoot chose this builder as the default for an
      // unlisted layout.
      page.SetLayout ( Layouts.DeviceProfile.Layout.Desktop );

      // The panel name from GetMainPanelName is the same in every layout, so a page built by
      // BuildRoot holds one panel under that name.
      MainPanel = page.AddPanel ( StringResources.StringTable.GetMainPanelName( ), options );
      if ( MainPanel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetPanelCreateFailedMessage( ) );
        return ( null );
      }

      // Panel appearance is set before any control is added: color (1, 1, 1, 0.8), unit scale, the
      // Normal palette and a zero offset. These are identical in all five panel builders.
      MainPanel.SetColor ( 1, 1, 1, 0.8f );
      MainPanel.SetScale ( 1, 1 );
      MainPanel.SetPalette ( global::App.Display.Font.Palette.Normal );
      MainPanel.SetOffset ( 0, 0 );

      // A false result is logged here with GetControlsCreateFailedMessage, on top of the message
      // the controls builder already logged, and the build carries on.
      if ( !this.BuildDesktopControls ( MainPanel ) )
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetControlsCreateFailedMessage( ) );

      // Debug bounds are skipped while Device is null. Desktop passes true, true to SetDebugBounds,
      // while every other layout passes true, false.
      if ( Device != null && Device.Settings.DebugBounds )
        MainPanel.SetDebugBounds ( true, true );

      // SetOwner runs last, after the controls and the debug bounds, on every path that obtained a
      // panel.
      MainPanel.SetOwner ( this );
      return ( MainPanel );
    }

    /// <summary>
    /// Places all 23 controls for the desktop layout. A left column holds the header, content and
    /// IconFour blocks, a right column from x = 285 holds the side panel and three icons, and a
    /// bottom row sits at y = 420. Only SidePanelButton is hidden. Returns false if panel is null
    /// or if any Add returned null; in the second case every other control is still created.
    /// </summary>
    public boolean BuildDesktopControls( CardGame.Panel panel )
    {
      // All 23 fields are nulled before the panel check, so a null panel leaves no control from an
      // earlier build reachable through them.
      HeaderLabel = null;
      SubHeaderLabel = null;
      LogoImage = null;
      NavLeftButton = null;
      NavRightButton = null;
      ContentLabel = null;
      ContentButton = null;
      BannerImage = null;
      FooterLeftButton = null;
      FooterCenterButton = null;
      FooterRightButton = null;
      SidePanelLabel = null;
      SidePanelButton = null;
      IconOne = null;
      IconTwo = null;
      IconThree = null;
      IconFour = null;
      TimerLabel = null;
      TimerButton = null;
      FaceOverlay = null;
      ProgressBarLabel = null;
      StatusLabel = null;
      StatusButton = null;

      // A null panel is logged with GetNoPanelMessage and returns false with every field null.
      if ( panel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetNoPanelMessage( ) );
        return ( false );
      }

      and allCreated = true;

      // A text box is added with a name, a slot, a skin, initial text and four numbers. Read as
      // left, top, width and height, the header block here spans x 5..280 and y 5..120. Labels use
      // Slot2 and the clickable buttons use Slot1 in every layout.
      HeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetHeaderLabelName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetString17(),
        5.0f,

        5.0f,

        275.0f,
        115.0f
        );

      // A null control only clears allCreated. The method goes on with the rest, so one missing
      // control does not stop the others from being created.
      if ( HeaderLabel != null )
      {
        HeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        HeaderLabel.SetColor ( 1, 1, 1, 0.8f );
        HeaderLabel.SetScale ( 1, 1 );
        HeaderLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // In every layout this label gets the Highlight palette, a tooltip and a hover color.
      // Desktop is the only layout that also centers it, and it scales it to 0.8.
      SubHeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSubHeaderLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin( ),
        StringResources.StringTable.GetSubHeaderText ( ),
        8.0f,
        11.0f,
        80.0f,
        20.0f
        );

      if ( SubHeaderLabel != null )
      {
        SubHeaderLabel.SetCentered ( true );
        SubHeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SubHeaderLabel.SetColor ( 1, 1, 1, 0.7f );
        SubHeaderLabel.SetScale ( 0.8f, 0.8f );
        SubHeaderLabel.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SubHeaderLabel.SetTooltip ( StringResources.StringTable.GetSubHeaderTooltip( ) );
        SubHeaderLabel.SetHoverColor ( 1, 1, 1, 0.8666675f );
      }
      else
        allCreated = false;

      // A HoverInfo control added with the shorter Add overload, which takes no slot and no text.
      // It lies inside the header block, since 10 + 265 = 275 ends before the header's right edge
      // at 280.
      LogoImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetLogoImageName ( ),
        StringResources.StringTable.GetFrameSkin( ),
        10.0f,
        35.0f,
        265.0f,
        80.0f
        );

      if ( LogoImage != null )
      {
        LogoImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        LogoImage.SetColor ( 1, 1, 1, 0.8f );
        LogoImage.SetScale ( 1, 1 );
        LogoImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Desktop uses the short nav texts and gives the nav buttons no tooltip. The other four
      // layouts use GetNavLeftText and GetNavRightText with tooltips. The two 50-wide buttons sit
      // at x 160..210 and 220..270, with a 10 gap between them.
      NavLeftButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavLeftButtonName(),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetNavLeftShortText ( ),
        160.0f,
        13.0f,
        50.0f,
        20.0f
        );

      if ( NavLeftButton != null )
      {
        NavLeftButton.SetCentered ( true );
        NavLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavLeftButton.SetColor ( 1, 1, 1, 0.7f );
        NavLeftButton.SetScale ( 0.9f, 0.9f );
        NavLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      NavRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavRightButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetNavRightShortText ( ),
        220.0f,
        13.0f,
        50.0f,
        20.0f
        );

      if ( NavRightButton != null )
      {
        NavRightButton.SetCentered ( true );
        NavRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavRightButton.SetColor ( 1, 1, 1, 0.7f );
        NavRightButton.SetScale ( 0.9f, 0.9f );
        NavRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The second left-column block spans y 125..255, starting 5 below the header block's bottom
      // at 120.
      ContentLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentLabelName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetString17(),
        5.0f,

        125.0f,
        275.0f,
        130.0f
        );

      if ( ContentLabel != null )
      {
        ContentLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentLabel.SetColor ( 1, 1, 1, 0.8f );
        ContentLabel.SetScale ( 1, 1 );
        ContentLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Styled like SubHeaderLabel (Highlight palette, tooltip, hover color) but not centered. It
      // sits at the top left of the content block.
      ContentButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentButtonName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin( ),
        StringResources.StringTable.GetContentButtonText ( ),
        8.0f,
        130.0f,
        75.0f,
        20.0f
        );

      if ( ContentButton != null )
      {
        ContentButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentButton.SetColor ( 1, 1, 1, 0.7f );
        ContentButton.SetScale ( 0.8f, 0.8f );
        ContentButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        ContentButton.SetTooltip ( StringResources.StringTable.GetContentButtonTooltip( ) );
        ContentButton.SetHoverColor ( 1, 1, 1, 0.8666675f );
      }
      else
        allCreated = false;

      // Spans y 155..250 inside the content block, leaving 5 free above that block's bottom at
      // 255.
      BannerImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetBannerImageName ( ),
        StringResources.StringTable.GetFrameSkin( ),
        10.0f,
        155.0f,
        265.0f,
        95.0f
        );

      if ( BannerImage != null )
      {
        BannerImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        BannerImage.SetColor ( 1, 1, 1, 0.8f );
        BannerImage.SetScale ( 1, 1 );
        BannerImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The three footer buttons share the row at y = 130: 110..160, 170..225 and 235..270. Each
      // pair is 10 apart, and all three carry tooltips and are centered.
      FooterLeftButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterLeftButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterLeftText ( ),
        110.0f,
        130.0f,
        50.0f,
        20.0f
        );

      if ( FooterLeftButton != null )
      {
        FooterLeftButton.SetCentered ( true );
        FooterLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterLeftButton.SetColor ( 1, 1, 1, 0.7f );
        FooterLeftButton.SetScale ( 0.9f, 0.9f );
        FooterLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterLeftButton.SetTooltip ( StringResources.StringTable.GetFooterLeftTooltip( ) );
      }
      else
        allCreated = false;

      FooterCenterButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterCenterButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterCenterText ( ),
        170.0f,
        130.0f,
        55.0f,
        20.0f
        );

      if ( FooterCenterButton != null )
      {
        FooterCenterButton.SetCentered ( true );
        FooterCenterButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterCenterButton.SetColor ( 1, 1, 1, 0.7f );
        FooterCenterButton.SetScale ( 0.9f, 0.9f );
        FooterCenterButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterCenterButton.SetTooltip ( StringResources.StringTable.GetFooterCenterTooltip( ) );
      }
      else
        allCreated = false;

      FooterRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterRightButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin (),
        StringResources.StringTable.GetFooterRightText(),
        235.0f,
        130.0f,
        35.0f,
        20.0f
        );

      if ( FooterRightButton != null )
      {
        FooterRightButton.SetCentered ( true );
        FooterRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterRightButton.SetColor ( 1, 1, 1, 0.7f );
        FooterRightButton.SetScale ( 0.9f, 0.9f );
        FooterRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterRightButton.SetTooltip ( StringResources.StringTable.GetFooterRightTooltip( ) );
      }
      else
        allCreated = false;

      // The right-column frame: 285 + 350 = 635 across and 5 + 410 = 415 down, inside the 640 by
      // 450 panel.
      SidePanelLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetString17(),
        285.0f,
        5.0f,

        350.0f,
        410.0f
        );

      if ( SidePanelLabel != null )
      {
        SidePanelLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelLabel.SetColor ( 1, 1, 1, 0.8f );
        SidePanelLabel.SetScale ( 1, 1 );
        SidePanelLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Created and styled like the other title-skin labels, then hidden in this layout. The field
      // is still non-null, so code that uses it has to check visibility rather than null.
      SidePanelButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelButtonName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin( ),
        StringResources.StringTable.GetSidePanelButtonText( ),
        290.0f,
        11.0f,
        85.0f,
        20.0f
        );

      if ( SidePanelButton != null )
      {
        SidePanelButton.SetCentered ( true );
        SidePanelButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelButton.SetColor ( 1, 1, 1, 0.7f );
        SidePanelButton.SetScale ( 0.8f, 0.8f );
        SidePanelButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SidePanelButton.SetHoverColor ( 1, 1, 1, 0.8666675f );

        SidePanelButton.Hide ( );
      }
      else
        allCreated = false;

      // The three right-column icons: IconOne spans 290..632 by 10..345. IconTwo and IconThree sit
      // side by side at y 350..410, each 168 wide (290..458 and 462..630).
      IconOne = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconOneName( ),
        StringResources.StringTable.GetFrameSkin( ),
        290.0f,
        10.0f,
        342.0f,
        335.0f
        );

      if ( IconOne != null )
      {
        IconOne.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconOne.SetColor ( 1, 1, 1, 0.7f );
        IconOne.SetScale ( 0.9f, 0.9f );
        IconOne.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      IconTwo = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconTwoName ( ),
        StringResources.StringTable.GetFrameSkin( ),
        290.0f,
        350.0f,
        168.0f,
        60.0f
        );

      if ( IconTwo != null )
      {
        IconTwo.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconTwo.SetColor ( 1, 1, 1, 0.7f );
        IconTwo.SetScale ( 0.9f, 0.9f );
        IconTwo.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      IconThree = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconThreeName( ),
        StringResources.StringTable.GetFrameSkin( ),
        462.0f,
        350.0f,
        168.0f,
        60.0f
        );

      if ( IconThree != null )
      {
        IconThree.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconThree.SetColor ( 1, 1, 1, 0.7f );
        IconThree.SetScale ( 0.9f, 0.9f );
        IconThree.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Fills the lower left block at y 260..415, starting below the content block's bottom at
      // 255. Desktop is the only layout that gives it scale 1 and color 0.8.
      IconFour = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconFourName ( ),
        StringResources.StringTable.GetFrameSkin( ),
        5.0f,
        260.0f,
        275.0f,
        155.0f
        );

      if ( IconFour != null )
      {
        IconFour.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconFour.SetColor ( 1, 1, 1, 0.8f );
        IconFour.SetScale ( 1, 1 );
        IconFour.SetPalette ( global::App.Display.Font.Palette.Highlight );
      }
      else
        allCreated = false;

      // A 15-high strip across the top of the lower left block at x 5..280.
      TimerLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetTimerLabelText( ),
        5.0f,
        260.0f,
        275.0f,
        15.0f
        );

      if ( TimerLabel != null )
      {
        TimerLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerLabel.SetColor ( 1, 1, 1, 0.7f );
        TimerLabel.SetScale ( 0.8f, 0.8f );
        TimerLabel.SetPalette ( global::App.Display.Font.Palette.Subtle );
      }
      else
        allCreated = false;

      // The bottom row is at y = 420 and 25 high, so it ends at 445 inside the 450 panel.
      // TimerButton spans 5..40, and its text GetString276 is the same in every layout.
      TimerButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetString276(),
        5.0f,
        420.0f,
        35.0f,
        25.0f
        );

      if ( TimerButton != null )
      {
        TimerButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerButton.SetColor ( 1, 1, 1, 0.7f );
        TimerButton.SetScale ( 0.9f, 0.9f );
        TimerButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Spans 46..70 in the bottom row, just right of the timer button.
      FaceOverlay = panel.Controls ( ).Add (
        StringResources.StringTable.GetFaceOverlayName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetString17(),
        46.0f,
        420.0f,
        24.0f,
        25.0f
        );

      if ( FaceOverlay != null )
      {
        FaceOverlay.SetOverlay ( CardGame.HudRenderer.StdOverlay.Face );
        FaceOverlay.SetFontName ( StringResources.StringTable.GetString334( ) );
        FaceOverlay.SetColor ( 1, 1, 1, 0.7f );
        FaceOverlay.SetScale ( 0.9f, 0.9f );
        FaceOverlay.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Desktop is the only layout that uses GetProgressSkin here; the other four use the title
      // skin. This label spans 75..565, and StatusLabel covers 80..560 on the same row.
      ProgressBarLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetProgressBarLabelName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetProgressSkin( ),
        StringResources.StringTable.GetProgressBarText( ),
        75.0f,
        420.0f,
        490.0f,
        25.0f
        );

      if ( ProgressBarLabel != null )
      {
        ProgressBarLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ProgressBarLabel.SetColor ( 1, 1, 1, 0.8f );
        ProgressBarLabel.SetScale ( 1, 1 );
        ProgressBarLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      StatusLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetStatusLabelText( ),
        80.0f,
        420.0f,
        480.0f,
        25.0f
        );

      if ( StatusLabel != null )
      {
        StatusLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusLabel.SetColor ( 1, 1, 1, 0.8f );
        StatusLabel.SetScale ( 1, 1 );
        StatusLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Ends at 575 + 60 = 635, the right edge of the bottom row.
      StatusButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetStatusButtonName( ),
        575.0f,
        420.0f,
        60.0f,
        25.0f
        );

      if ( StatusButton != null )
      {
        StatusButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusButton.SetColor ( 1, 1, 1, 0.7f );
        StatusButton.SetScale ( 0.9f, 0.9f );
        StatusButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // A single null control fails the whole method, but only after all 23 Add calls have run.
      // The controls that were created stay in the panel and in their fields.
      if ( !( allCreated ) )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetSomeControlsFailedMessage( ) );
        return ( false );
      }

      // True means all 23 controls exist, including the ones this layout hid.
      return ( true );
    }

    /// <summary>
    /// Follows the same steps as the desktop builder, with Y = 50 and Height = 430, which makes the
    /// panel 20 shorter. Debug bounds are passed as true, false.
    /// </summary>
    public CardGame.Panel BuildPhonePortraitPanel ( CardGame.Page page )
    {
      MainPanel = null;

      // PhonePortrait

      CardGame.Panel.PanelOptions options = new global::CardGame.Panel.PanelOptions 
      {
        Kind = 	CardGame.Panel.PanelKind.Frame,
        X = 	0.0f,
        Y = 	50.0f,
        Width = 	640.0f,
        Height = 	430.0f,
        Alignment =		CardGame.Panel.PanelAlignment.TopLeft,
        IsVisible = 	true,
        IsModal = 	false,
        IsEnabled = 	true,
        Texture =		StringResources.StringTable.GetDefaultSkin( ),
        HoverTexture = 	StringResources.StringTable.GetDefaultSkin( ),
        PressedTexture = 	null,
        TitleFont =		StringResources.StringTable.GetTitleSkin( ),
        Style =		StringResources.StringTable.GetString334( ),
        BackgroundImage =		StringResources.StringTable.GetPanelBackground( ),
        BorderImage =		StringResources.StringTable.GetPanelBorder( ),
        CornerImage =		StringResources.StringTable.GetPanelCorner( ),
        EdgeImage =		StringResources.StringTable.GetPanelEdge( ),
        ShadowImage =		StringResources.StringTable.GetPanelShadow( ),
        GlowImage =		StringResources.StringTable.GetPanelGlow( ),
       };

      // Sets PhonePortrait on the page, overwriting the layout BuildRoot copied from the request;
      // here the two agree.
      page.SetLayout ( Layouts.DeviceProfile.Layout.PhonePortrait );

      MainPanel = page.AddPanel ( StringResources.StringTable.GetMainPanelName( ), options );
      if ( MainPanel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetPanelCreateFailedMessage( ) );
        return ( null );
      }

      MainPanel.SetColor ( 1, 1, 1, 0.8f );
      MainPanel.SetScale ( 1, 1 );
      MainPanel.SetPalette ( global::App.Display.Font.Palette.Normal );
      MainPanel.SetOffset ( 0, 0 );

      // A false result is logged a second time, as in every panel builder, and the panel is still
      // finished and returned.
      if ( !this.BuildPhonePortraitControls ( MainPanel ) )
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetControlsCreateFailedMessage( ) );

      // Device is checked for null first, as in every panel builder.
      if ( Device != null && Device.Settings.DebugBounds )
        MainPanel.SetDebugBounds ( true, false );

      // Ownership is set even when some controls failed.
      MainPanel.SetOwner ( this );
      return ( MainPanel );
    }

    /// <summary>
    /// Rearranges the same 23 controls for a phone in portrait. A left column up to about x = 305
    /// has larger 40-high buttons, and a right column from x = 310 holds two icons. Six controls
    /// are created and then hidden: HeaderLabel, ContentLabel, SidePanelLabel, IconThree, IconFour
    /// and ProgressBarLabel. The null and failure rules match the desktop builder.
    /// </summary>
    public boolean BuildPhonePortraitControls ( CardGame.Panel panel ) // PhonePortrait
    {
      // The same 23 resets as the other controls builders, so nothing from a desktop or tablet
      // build stays in the fields.
      HeaderLabel = null;
      SubHeaderLabel = null;
      LogoImage = null;
      NavLeftButton = null;
      NavRightButton = null;
      ContentLabel = null;
      ContentButton = null;
      BannerImage = null;
      FooterLeftButton = null;
      FooterCenterButton = null;
      FooterRightButton = null;
      SidePanelLabel = null;
      SidePanelButton = null;
      IconOne = null;
      IconTwo = null;
      IconThree = null;
      IconFour = null;
      TimerLabel = null;
      TimerButton = null;
      FaceOverlay = null;
      ProgressBarLabel = null;
      StatusLabel = null;
      StatusButton = null;

      if ( panel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetNoPanelMessage( ) );
        return ( false );
      }

      and allCreated = true;

      // Placed at 350, 45 but hidden straight away, so its rectangle does not shape the visible
      // layout. The field still refers to it.
      HeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetHeaderLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetString17(),
        350.0f,

        45.0f,
        275.0f,
        100.0f
        );

      if ( HeaderLabel != null )
      {
        HeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        HeaderLabel.SetColor ( 1, 1, 1, 0.8f );
        HeaderLabel.SetScale ( 1, 1 );
        HeaderLabel.SetPalette ( global::App.Display.Font.Palette.Normal );

        HeaderLabel.Hide ( );
      }
      else
        allCreated = false;

      // Not centered here and scaled to 0.9. It is a 275-wide strip across the top of the left
      // column.
      SubHeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSubHeaderLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin( ),
        StringResources.StringTable.GetSubHeaderText ( ),
        10.0f,
        5.0f,
        275.0f,
        20.0f
        );

      if ( SubHeaderLabel != null )
      {
        SubHeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SubHeaderLabel.SetColor ( 1, 1, 1, 0.7f );
        SubHeaderLabel.SetScale ( 0.9f, 0.9f );
        SubHeaderLabel.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SubHeaderLabel.SetTooltip ( StringResources.StringTable.GetSubHeaderTooltip( ) );
        SubHeaderLabel.SetHoverColor ( 1, 1, 1, 0.8666675f );
      }
      else
        allCreated = false;

      // Spans 10..285 by 25..140 with scale 0.9 and color 0.7, lighter than the desktop logo's 1
      // and 0.8.
      LogoImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetLogoImageName( ),
        StringResources.StringTable.GetFrameSkin( ),
        10.0f, 
        25.0f,
        275.0f,
        115.0f
        );

      if ( LogoImage != null )
      {
        LogoImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        LogoImage.SetColor ( 1, 1, 1, 0.7f );
        LogoImage.SetScale ( 0.9f, 0.9f );
        LogoImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The nav buttons grow to 120 by 40 and share y = 145: 10..130 and 165..285, with a 35 gap.
      // Both use the long texts with tooltips.
      NavLeftButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavLeftButtonName(),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin(),
        StringResources.StringTable.GetNavLeftText(),
        10.0f,
        145.0f,
        120.0f,
        40.0f
        );

      if ( NavLeftButton != null )
      {
        NavLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavLeftButton.SetColor ( 1, 1, 1, 0.7f );
        NavLeftButton.SetScale ( 0.9f, 0.9f );
        NavLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        NavLeftButton.SetTooltip ( StringResources.StringTable.GetNavLeftTooltip( ) );
      }
      else
        allCreated = false;

      NavRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavRightButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetNavRightText( ),
        165.0f,
        145.0f,
        120.0f,
        40.0f
        );

      if ( NavRightButton != null )
      {
        NavRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavRightButton.SetColor ( 1, 1, 1, 0.7f );
        NavRightButton.SetScale ( 0.9f, 0.9f );
        NavRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        NavRightButton.SetTooltip ( StringResources.StringTable.GetNavRightTooltip( ) );
      }
      else
        allCreated = false;

      // Hidden. Its 10..305 by 215..380 rectangle is kept only so the field is filled.
      ContentLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetString17(),

        10.0f,
        215.0f,
        295.0f,
        165.0f
        );

      if ( ContentLabel != null )
      {
        ContentLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentLabel.SetColor ( 1, 1, 1, 0.7f );
        ContentLabel.SetScale ( 0.9f, 0.9f );
        ContentLabel.SetPalette ( global::App.Display.Font.Palette.Normal );

        ContentLabel.Hide ( );
      }
      else
        allCreated = false;

      // Spans 10..175 on the 195 row. TimerLabel takes 195..295 on the same row, just above
      // BannerImage.
      ContentButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentButtonName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetContentButtonText ( ),
        10.0f,
        195.0f,
        165.0f,
        20.0f
        );

      if ( ContentButton != null )
      {
        ContentButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentButton.SetColor ( 1, 1, 1, 0.7f );
        ContentButton.SetScale ( 0.9f, 0.9f );
        ContentButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        ContentButton.SetTooltip ( StringResources.StringTable.GetContentButtonTooltip( ) );
        ContentButton.SetHoverColor ( 1, 1, 1, 0.8666675f );
      }
      else
        allCreated = false;

      // Spans 20..295 by 220..330, ending 5 above the footer row at 335.
      BannerImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetBannerImageName( ),
        StringResources.StringTable.GetFrameSkin( ),
        20.0f,
        220.0f,
        275.0f,
        110.0f
        );

      if ( BannerImage != null )
      {
        BannerImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        BannerImage.SetColor ( 1, 1, 1, 0.7f );
        BannerImage.SetScale ( 0.9f, 0.9f );
        BannerImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The footer row is at y = 335 and 39 high, ending at 374. The x order is left 21..111,
      // right 120..190, center 199..294, so FooterCenterButton is the rightmost of the three here.
      FooterLeftButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterLeftButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterLeftText ( ),
        21.0f,
        335.0f,
        90.0f,
        39.0f
        );

      if ( FooterLeftButton != null )
      {
        FooterLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterLeftButton.SetColor ( 1, 1, 1, 0.7f );
        FooterLeftButton.SetScale ( 0.9f, 0.9f );
        FooterLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterLeftButton.SetTooltip ( StringResources.StringTable.GetFooterLeftTooltip( ) );
      }
      else
        allCreated = false;

      FooterCenterButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterCenterButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterCenterText(),
        199.0f,
        335.0f,
        95.0f,
        39.0f
        );

      if ( FooterCenterButton != null )
      {
        FooterCenterButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterCenterButton.SetColor ( 1, 1, 1, 0.7f );
        FooterCenterButton.SetScale ( 0.9f, 0.9f );
        FooterCenterButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterCenterButton.SetTooltip ( StringResources.StringTable.GetFooterCenterTooltip( ) );
      }
      else
        allCreated = false;

      FooterRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterRightButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetFooterRightText ( ),
        120.0f,
        335.0f,
        70.0f,
        39.0f
        );

      if ( FooterRightButton != null )
      {
        FooterRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterRightButton.SetColor ( 1, 1, 1, 0.7f );
        FooterRightButton.SetScale ( 0.9f, 0.9f );
        FooterRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterRightButton.SetTooltip ( StringResources.StringTable.GetFooterRightTooltip( ) );
      }
      else
        allCreated = false;

      // Hidden in both phone layouts.
      SidePanelLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetString17(),

        305.0f,
        25.0f,
        310.0f,
        130.0f
        );

      if ( SidePanelLabel != null )
      {
        SidePanelLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelLabel.SetColor ( 1, 1, 1, 0.8f );
        SidePanelLabel.SetScale ( 1, 1 );
        SidePanelLabel.SetPalette ( global::App.Display.Font.Palette.Normal );

        SidePanelLabel.Hide ( );
      }
      else
        allCreated = false;

      // Visible here, unlike in desktop and the tablets, and it heads the right column at
      // 310..475.
      SidePanelButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelButtonName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetSidePanelButtonText ( ),
        310.0f,
        5.0f,
        165.0f,
        20.0f
        );

      if ( SidePanelButton != null )
      {
        SidePanelButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelButton.SetColor ( 1, 1, 1, 0.7f );
        SidePanelButton.SetScale ( 0.9f, 0.9f );
        SidePanelButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SidePanelButton.SetHoverColor ( 1, 1, 1, 0.8666675f );
      }
      else
        allCreated = false;

      // Both visible right-column icons are 320 wide from x = 310, ending at 630. IconOne spans y
      // 25..260 and IconTwo spans 265..380.
      IconOne = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconOneName( ),
        StringResources.StringTable.GetFrameSkin( ),
        310.0f,
        25.0f,
        320.0f,
        235.0f
        );

      if ( IconOne != null )
      {
        IconOne.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconOne.SetColor ( 1, 1, 1, 0.7f );
        IconOne.SetScale ( 0.9f, 0.9f );
        IconOne.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      IconTwo = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconTwoName( ),
        StringResources.StringTable.GetFrameSkin( ),
        310.0f,
        265.0f,
        320.0f,
        115.0f
        );

      if ( IconTwo != null )
      {
        IconTwo.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconTwo.SetColor ( 1, 1, 1, 0.7f );
        IconTwo.SetScale ( 0.9f, 0.9f );
        IconTwo.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Hidden in both phone layouts.
      IconThree = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconThreeName( ),
        StringResources.StringTable.GetFrameSkin( ),
        465.0f,
        320.0f,
        150.0f,
        85.0f
        );

      if ( IconThree != null )
      {
        IconThree.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconThree.SetColor ( 1, 1, 1, 0.7f );
        IconThree.SetScale ( 0.9f, 0.9f );
        IconThree.SetPalette ( global::App.Display.Font.Palette.Normal );

        IconThree.Hide ( );
      }
      else
        allCreated = false;

      // Hidden, and given a small 40 by 15 rectangle.
      IconFour = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconFourName( ),
        StringResources.StringTable.GetFrameSkin( ),
        325.0f,
        125.0f,
        40.0f,
        15.0f
        );

      if ( IconFour != null )
      {
        IconFour.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconFour.SetColor ( 1, 1, 1, 0.7f );
        IconFour.SetScale ( 0.9f, 0.9f );
        IconFour.SetPalette ( global::App.Display.Font.Palette.Highlight );

        IconFour.Hide ( );
      }
      else
        allCreated = false;

      // Shares the 195 row with ContentButton, at 195..295.
      TimerLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetTimerLabelText ( ),
        195.0f,
        195.0f,
        100.0f,
        20.0f
        );

      if ( TimerLabel != null )
      {
        TimerLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerLabel.SetColor ( 1, 1, 1, 0.7f );
        TimerLabel.SetScale ( 0.8f, 0.8f );
        TimerLabel.SetPalette ( global::App.Display.Font.Palette.Subtle );
      }
      else
        allCreated = false;

      // The bottom row is at y = 385 and 40 high, ending at 425 within the 430 panel. Timer
      // 15..90, face 100..140, status label 150..490, status button 505..630.
      TimerButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetString276 ( ),
        15.0f,
        385.0f,
        75.0f,
        40.0f
        );

      if ( TimerButton != null )
      {
        TimerButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerButton.SetColor ( 1, 1, 1, 0.7f );
        TimerButton.SetScale ( 0.9f, 0.9f );
        TimerButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      FaceOverlay = panel.Controls ( ).Add (
        StringResources.StringTable.GetFaceOverlayName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetString17 ( ),
        100.0f,
        385.0f,
        40.0f,
        40.0f
        );

      if ( FaceOverlay != null )
      {
        FaceOverlay.SetOverlay ( CardGame.HudRenderer.StdOverlay.Face );
        FaceOverlay.SetFontName ( StringResources.StringTable.GetString334( ) );
        FaceOverlay.SetColor ( 1, 1, 1, 0.7f );
        FaceOverlay.SetScale ( 0.9f, 0.9f );
        FaceOverlay.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Hidden in both phone layouts, so only StatusLabel shows text in that part of the screen.
      ProgressBarLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetProgressBarLabelName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetProgressBarText( ),
        200.0f,
        185.0f,
        90.0f,
        30.0f
        );

      if ( ProgressBarLabel != null )
      {
        ProgressBarLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ProgressBarLabel.SetColor ( 1, 1, 1, 0.7f );
        ProgressBarLabel.SetScale ( 0.9f, 0.9f );
        ProgressBarLabel.SetPalette ( global::App.Display.Font.Palette.Normal );

        ProgressBarLabel.Hide ( );
      }
      else
        allCreated = false;

      StatusLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetStatusLabelText( ),
        150.0f,
        385.0f,
        340.0f,
        40.0f
        );

      if ( StatusLabel != null )
      {
        StatusLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusLabel.SetColor ( 1, 1, 1, 0.7f );
        StatusLabel.SetScale ( 0.9f, 0.9f );
        StatusLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The widest status button of the five layouts, 125 wide at 505..630.
      StatusButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetStatusButtonName ( ),
        505.0f,
        385.0f,
        125.0f,
        40.0f
        );

      if ( StatusButton != null )
      {
        StatusButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusButton.SetColor ( 1, 1, 1, 0.7f );
        StatusButton.SetScale ( 0.9f, 0.9f );
        StatusButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The same failure rule as every controls builder: all Add calls run, and one null result
      // gives false.
      if ( !( allCreated ) )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetSomeControlsFailedMessage( ) );
        return ( false );
      }

      return ( true );
    }

    /// <summary>
    /// Y = 55 and Height = 425, the lowest top edge of the five panels. The other steps match the
    /// portrait phone builder, including debug bounds passed as true, false.
    /// </summary>
    public CardGame.Panel BuildPhoneLandscapePanel ( CardGame.Page page )
    {
      MainPanel = null;

      // PhoneLandscape

      CardGame.Panel.PanelOptions options = new global::CardGame.Panel.PanelOptions
      {
        Kind = 	CardGame.Panel.PanelKind.Frame,
        X = 	0.0f,
        Y = 	55.0f,
        Width = 	640.0f,
        Height = 	425.0f,
        Alignment = 	CardGame.Panel.PanelAlignment.TopLeft,
        IsVisible = 	true,
        IsModal = 	false,
        IsEnabled = 	true,
        Texture = 	StringResources.StringTable.GetDefaultSkin( ),
        HoverTexture = 	StringResources.StringTable.GetDefaultSkin( ),
        PressedTexture = 	null,
        TitleFont = 	StringResources.StringTable.GetTitleSkin( ),
        Style = 	StringResources.StringTable.GetString334( ),
        BackgroundImage = 	StringResources.StringTable.GetPanelBackground( ),
        BorderImage = 	StringResources.StringTable.GetPanelBorder( ),
        CornerImage = 	StringResources.StringTable.GetPanelCorner( ),
        EdgeImage = 	StringResources.StringTable.GetPanelEdge( ),
        ShadowImage = 	StringResources.StringTable.GetPanelShadow( ),
        GlowImage = 	StringResources.StringTable.GetPanelGlow( ),
      };

      // Sets PhoneLandscape on the page before the panel is added, as every builder does.
      page.SetLayout ( Layouts.DeviceProfile.Layout.PhoneLandscape );

      MainPanel = page.AddPanel ( StringResources.StringTable.GetMainPanelName( ), options );
      if ( MainPanel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetPanelCreateFailedMessage( ) );
        return ( null );
      }

      MainPanel.SetColor ( 1, 1, 1, 0.8f );
      MainPanel.SetScale ( 1, 1 );
      MainPanel.SetPalette ( global::App.Display.Font.Palette.Normal );
      MainPanel.SetOffset ( 0, 0 );

      if ( !this.BuildPhoneLandscapeControls ( MainPanel ) )
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetControlsCreateFailedMessage( ) );

      if ( Device != null && Device.Settings.DebugBounds )
        MainPanel.SetDebugBounds ( true, false );

      MainPanel.SetOwner ( this );
      return ( MainPanel );
    }

    /// <summary>
    /// Arranges the controls for a phone in landscape. A narrow left column (logo, banner) sits
    /// beside a stack of 70-wide buttons at x = 215, and the right column starts at x = 300. It
    /// hides the same six controls as the portrait phone builder. IconFour, TimerButton,
    /// ProgressBarLabel and StatusLabel are centered here.
    /// </summary>
    public boolean BuildPhoneLandscapeControls ( CardGame.Panel panel ) // PhoneLandscape
    {
      HeaderLabel = null;
      SubHeaderLabel = null;
      LogoImage = null;
      NavLeftButton = null;
      NavRightButton = null;
      ContentLabel = null;
      ContentButton = null;
      BannerImage = null;
      FooterLeftButton = null;
      FooterCenterButton = null;
      FooterRightButton = null;
      SidePanelLabel = null;
      SidePanelButton = null;
      IconOne = null;
      IconTwo = null;
      IconThree = null;
      IconFour = null;
      TimerLabel = null;
      TimerButton = null;
      FaceOverlay = null;
      ProgressBarLabel = null;
      StatusLabel = null;
      StatusButton = null;

      if ( panel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetNoPanelMessage( ) );
        return ( false );
      }

      and allCreated = true;

      // Uses the same hidden rectangle as the portrait phone layout.
      HeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetHeaderLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin(),
        StringResources.StringTable.GetString17(),

        350.0f,
        45.0f,
        275.0f,
        100.0f
        );

      if ( HeaderLabel != null )
      {
        HeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        HeaderLabel.SetColor ( 1, 1, 1, 0.8f );
        HeaderLabel.SetScale ( 1, 1 );
        HeaderLabel.SetPalette ( global::App.Display.Font.Palette.Normal );

        HeaderLabel.Hide ( );
      }
      else
        allCreated = false;

      // Spans 10..155 and is 25 high, narrower than in portrait.
      SubHeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSubHeaderLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin( ),
        StringResources.StringTable.GetSubHeaderText ( ),

        10.0f,
        5.0f,
        145.0f,
        25.0f
        );

      if ( SubHeaderLabel != null )
      {
        SubHeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SubHeaderLabel.SetColor ( 1, 1, 1, 0.7f );
        SubHeaderLabel.SetScale ( 0.9f, 0.9f );
        SubHeaderLabel.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SubHeaderLabel.SetTooltip ( StringResources.StringTable.GetSubHeaderTooltip ( ) );
        SubHeaderLabel.SetHoverColor ( 1, 1, 1, 0.8666675f );
      }
      else
        allCreated = false;

      // Spans 10..205 by 35..170, leaving room for the button stack at x = 215.
      LogoImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetLogoImageName ( ),
        StringResources.StringTable.GetFrameSkin( ),
        10.0f, 
        35.0f,
        195.0f,
        135.0f
        );

      if ( LogoImage != null )
      {
        LogoImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        LogoImage.SetColor ( 1, 1, 1, 0.7f );
        LogoImage.SetScale ( 0.9f, 0.9f );
        LogoImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The stack at x = 215 is 70 wide, so it ends at 285. NavLeft 35..80, NavRight 90..135,
      // FooterLeft 210..255, FooterCenter 265..310, FooterRight 320..355. Each gap is 10 except
      // the one between the nav and footer groups.
      NavLeftButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavLeftButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetNavLeftText ( ),
        215.0f,
        35.0f,
        70.0f,
        45.0f
        );

      if ( NavLeftButton != null )
      {
        NavLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavLeftButton.SetColor ( 1, 1, 1, 0.7f );
        NavLeftButton.SetScale ( 0.9f, 0.9f );
        NavLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        NavLeftButton.SetTooltip ( StringResources.StringTable.GetNavLeftTooltip( ) );
      }
      else
        allCreated = false;

      NavRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavRightButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetNavRightText ( ),
        215.0f,
        90.0f,
        70.0f,
        45.0f
        );

      if ( NavRightButton != null )
      {
        NavRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavRightButton.SetColor ( 1, 1, 1, 0.7f );
        NavRightButton.SetScale ( 0.9f, 0.9f );
        NavRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        NavRightButton.SetTooltip ( StringResources.StringTable.GetNavRightTooltip( ) );
      }
      else
        allCreated = false;

      // Hidden. It keeps a 10..290 by 200..365 rectangle.
      ContentLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin(),
        StringResources.StringTable.GetString17(),

        10.0f,
        200.0f,
        280.0f,
        165.0f
        );

      if ( ContentLabel != null )
      {
        ContentLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentLabel.SetColor ( 1, 1, 1, 0.7f );
        ContentLabel.SetScale ( 0.9f, 0.9f );
        ContentLabel.SetPalette ( global::App.Display.Font.Palette.Normal );

        ContentLabel.Hide ( );
      }
      else
        allCreated = false;

      // Spans 10..175 on the 175 row, 25 high, just above BannerImage at 205.
      ContentButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentButtonName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetContentButtonText ( ),
        10.0f,
        175.0f,
        165.0f,
        25.0f
        );

      if ( ContentButton != null )
      {
        ContentButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentButton.SetColor ( 1, 1, 1, 0.7f );
        ContentButton.SetScale ( 0.9f, 0.9f );
        ContentButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        ContentButton.SetTooltip ( StringResources.StringTable.GetContentButtonTooltip( ) );
        ContentButton.SetHoverColor ( 1, 1, 1, 0.8666675f );
      }
      else
        allCreated = false;

      // Spans 15..205 by 205..360, beside the footer part of the button stack.
      BannerImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetBannerImageName( ),
        StringResources.StringTable.GetFrameSkin(),
        15.0f,

        205.0f,
        190.0f,
        155.0f
        );

      if ( BannerImage != null )
      {
        BannerImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        BannerImage.SetColor ( 1, 1, 1, 0.7f );
        BannerImage.SetScale ( 0.9f, 0.9f );
        BannerImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      FooterLeftButton = panel.Controls ( ).Add ( 
        StringResources.StringTable.GetFooterLeftButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterLeftText ( ),
        215.0f,
        210.0f,
        70.0f,
        45.0f
        );

      if ( FooterLeftButton != null )
      {
        FooterLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterLeftButton.SetColor ( 1, 1, 1, 0.7f );
        FooterLeftButton.SetScale ( 0.9f, 0.9f );
        FooterLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterLeftButton.SetTooltip ( StringResources.StringTable.GetFooterLeftTooltip( ) );
      }
      else
        allCreated = false;

      FooterCenterButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterCenterButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterCenterText( ),
        215.0f,
        265.0f,
        70.0f,
        45.0f
        );

      if ( FooterCenterButton != null )
      {
        FooterCenterButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterCenterButton.SetColor ( 1, 1, 1, 0.7f );
        FooterCenterButton.SetScale ( 0.9f, 0.9f );
        FooterCenterButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterCenterButton.SetTooltip ( StringResources.StringTable.GetFooterCenterTooltip( ) );
      }
      else
        allCreated = false;

      FooterRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterRightButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterRightText ( ),
        215.0f,
        320.0f,
        70.0f,
        35.0f
        );

      if ( FooterRightButton != null )
      {
        FooterRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterRightButton.SetColor ( 1, 1, 1, 0.7f );
        FooterRightButton.SetScale ( 0.9f, 0.9f );
        FooterRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterRightButton.SetTooltip ( StringResources.StringTable.GetFooterRightTooltip( ) );
      }
      else
        allCreated = false;

      // Hidden. Its 290..405 rectangle lies between the stack and the icons.
      SidePanelLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetString17(),

        290.0f,
        45.0f,
        115.0f,
        90.0f
        );

      if ( SidePanelLabel != null )
      {
        SidePanelLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelLabel.SetColor ( 1, 1, 1, 0.8f );
        SidePanelLabel.SetScale ( 1, 1 );
        SidePanelLabel.SetPalette ( global::App.Display.Font.Palette.Normal );

        SidePanelLabel.Hide ( );
      }
      else
        allCreated = false;

      // Visible on this layout, spanning 300..500 at the top of the right column.
      SidePanelButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelButtonName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetSidePanelButtonText ( ),
        300.0f,
        5.0f,
        200.0f,
        25.0f
        );

      if ( SidePanelButton != null )
      {
        SidePanelButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelButton.SetColor ( 1, 1, 1, 0.7f );
        SidePanelButton.SetScale ( 0.9f, 0.9f );
        SidePanelButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SidePanelButton.SetHoverColor ( 1, 1, 1, 0.8666675f );
      }
      else
        allCreated = false;

      // IconOne spans 300..635 by 35..245 and IconTwo 300..635 by 250..365. These are the two
      // visible right-column icons.
      IconOne = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconOneName( ),
        StringResources.StringTable.GetFrameSkin( ),
        300.0f,

        35.0f,
        335.0f,
        210.0f
        );

      if ( IconOne != null )
      {
        IconOne.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconOne.SetColor ( 1, 1, 1, 0.7f );
        IconOne.SetScale ( 0.9f, 0.9f );
        IconOne.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      IconTwo = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconTwoName( ),
        StringResources.StringTable.GetFrameSkin( ),
        300.0f,
        250.0f,
        335.0f,
        115.0f
        );

      if ( IconTwo != null )
      {
        IconTwo.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconTwo.SetColor ( 1, 1, 1, 0.7f );
        IconTwo.SetScale ( 0.9f, 0.9f );
        IconTwo.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Hidden in landscape as well, at 360, 320.
      IconThree = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconThreeName( ),
        StringResources.StringTable.GetFrameSkin( ),
        360.0f,
        320.0f,
        150.0f,
        85.0f
        );

      if ( IconThree != null )
      {
        IconThree.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconThree.SetColor ( 1, 1, 1, 0.7f );
        IconThree.SetScale ( 0.9f, 0.9f );
        IconThree.SetPalette ( global::App.Display.Font.Palette.Normal );

        IconThree.Hide ( );
      }
      else
        allCreated = false;

      // Hidden. It is centered and placed at 435..530 by 140..190.
      IconFour = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconFourName( ),
        StringResources.StringTable.GetFrameSkin( ),
        435.0f,
        140.0f,
        95.0f,
        50.0f
        );

      if ( IconFour != null )
      {
        IconFour.SetCentered ( true );
        IconFour.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconFour.SetColor ( 1, 1, 1, 0.7f );
        IconFour.SetScale ( 0.9f, 0.9f );
        IconFour.SetPalette ( global::App.Display.Font.Palette.Highlight );

        IconFour.Hide ( );
      }
      else
        allCreated = false;

      // Spans 150..285 on the 175 row.
      TimerLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetTimerLabelText ( ),
        150.0f,
        175.0f,
        135.0f,
        25.0f
        );

      if ( TimerLabel != null )
      {
        TimerLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerLabel.SetColor ( 1, 1, 1, 0.7f );
        TimerLabel.SetScale ( 0.8f, 0.8f );
        TimerLabel.SetPalette ( global::App.Display.Font.Palette.Subtle );
      }
      else
        allCreated = false;

      // Phone landscape is the only layout that gives TimerButton color 0.8 and scale 1, and it is
      // centered here. The bottom row is at y = 370 and 50 high, ending at 420 within the 425
      // panel.
      TimerButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetString276 ( ),
        10.0f,
        370.0f,
        70.0f,
        50.0f
        );

      if ( TimerButton != null )
      {
        TimerButton.SetCentered ( true );
        TimerButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerButton.SetColor ( 1, 1, 1, 0.8f );
        TimerButton.SetScale ( 1, 1 );
        TimerButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      FaceOverlay = panel.Controls ( ).Add (
        StringResources.StringTable.GetFaceOverlayName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetString17 ( ),
        90.0f,
        370.0f,
        45.0f,
        50.0f
        );

      if ( FaceOverlay != null )
      {
        FaceOverlay.SetOverlay ( CardGame.HudRenderer.StdOverlay.Face );
        FaceOverlay.SetFontName ( StringResources.StringTable.GetString334( ) );
        FaceOverlay.SetColor ( 1, 1, 1, 0.7f );
        FaceOverlay.SetScale ( 0.9f, 0.9f );
        FaceOverlay.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      ProgressBarLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetProgressBarLabelName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetProgressBarText( ),
        175.0f,
        140.0f,
        135.0f,
        50.0f
        );

      if ( ProgressBarLabel != null )
      {
        ProgressBarLabel.SetCentered ( true );
        ProgressBarLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ProgressBarLabel.SetColor ( 1, 1, 1, 0.7f );
        ProgressBarLabel.SetScale ( 0.9f, 0.9f );
        ProgressBarLabel.SetPalette ( global::App.Display.Font.Palette.Normal );

        ProgressBarLabel.Hide ( );
      }
      else
        allCreated = false;

      // Centered and spanning 155..485, between the face overlay at 90..135 and the status button.
      StatusLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetStatusLabelText( ),
        155.0f,
        370.0f,
        330.0f,
        50.0f
        );

      if ( StatusLabel != null )
      {
        StatusLabel.SetCentered ( true );
        StatusLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusLabel.SetColor ( 1, 1, 1, 0.7f );
        StatusLabel.SetScale ( 0.9f, 0.9f );
        StatusLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Spans 510..630, ending 10 short of the panel's 640 width.
      StatusButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetStatusButtonName ( ),
        510.0f,
        370.0f,
        120.0f,
        50.0f
        );

      if ( StatusButton != null )
      {
        StatusButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusButton.SetColor ( 1, 1, 1, 0.7f );
        StatusButton.SetScale ( 0.9f, 0.9f );
        StatusButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Any null control gives false after all 23 have been attempted.
      if ( !( allCreated ) )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetSomeControlsFailedMessage( ) );
        return ( false );
      }

      return ( true );
    }

    /// <summary>
    /// Y = 35 and Height = 445, the second-tallest panel after desktop's 450. The other steps match
    /// the other non-desktop panel builders.
    /// </summary>
    public CardGame.Panel BuildTabletPortraitPanel ( CardGame.Page page )
    {
      MainPanel = null;

      // TabletPortrait

      CardGame.Panel.PanelOptions options = new global::CardGame.Panel.PanelOptions
      {
        Kind = 	CardGame.Panel.PanelKind.Frame,
        X = 	0.0f,
        Y = 	35.0f,
        Width = 	640.0f,
        Height = 	445.0f,
        Alignment = 	CardGame.Panel.PanelAlignment.TopLeft,
        IsVisible = 	true,
        IsModal = 	false,
        IsEnabled = 	true,
        Texture = 	StringResources.StringTable.GetDefaultSkin( ),
        HoverTexture = 	StringResources.StringTable.GetDefaultSkin( ),
        PressedTexture = 	null,
        TitleFont = 	StringResources.StringTable.GetTitleSkin( ),
        Style = 	StringResources.StringTable.GetString334( ),
        BackgroundImage = 	StringResources.StringTable.GetPanelBackground( ),
        BorderImage = 	StringResources.StringTable.GetPanelBorder( ),
        CornerImage = 	StringResources.StringTable.GetPanelCorner( ),
        EdgeImage = 	StringResources.StringTable.GetPanelEdge( ),
        ShadowImage = 	StringResources.StringTable.GetPanelShadow( ),
        GlowImage = 	StringResources.StringTable.GetPanelGlow( ),
      };

      // Sets TabletPortrait on the page. BuildRoot reaches this builder only through its direct
      // TabletPortrait check.
      page.SetLayout ( Layouts.DeviceProfile.Layout.TabletPortrait );

      MainPanel = page.AddPanel ( StringResources.StringTable.GetMainPanelName( ), options );
      if ( MainPanel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetPanelCreateFailedMessage( ) );
        return ( null );
      }

      MainPanel.SetColor ( 1, 1, 1, 0.8f );
      MainPanel.SetScale ( 1, 1 );
      MainPanel.SetPalette ( global::App.Display.Font.Palette.Normal );
      MainPanel.SetOffset ( 0, 0 );

      if ( !this.BuildTabletPortraitControls ( MainPanel ) )
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetControlsCreateFailedMessage ( ) );

      if ( Device != null && Device.Settings.DebugBounds )
        MainPanel.SetDebugBounds ( true, false );

      MainPanel.SetOwner ( this );
      return ( MainPanel );
    }

    /// <summary>
    /// Arranges the controls for a tablet in portrait. A left column reaches x = 295, and a right
    /// column from 300 holds the side panel frame and three icons. SubHeaderLabel, ContentButton
    /// and SidePanelButton are hidden, the same three as in tablet landscape. FooterLeftButton and
    /// FooterCenterButton are centered here and in desktop only.
    /// </summary>
    public boolean BuildTabletPortraitControls ( CardGame.Panel panel ) // TabletPortrait
    {
      HeaderLabel = null;
      SubHeaderLabel = null;
      LogoImage = null;
      NavLeftButton = null;
      NavRightButton = null;
      ContentLabel = null;
      ContentButton = null;
      BannerImage = null;
      FooterLeftButton = null;
      FooterCenterButton = null;
      FooterRightButton = null;
      SidePanelLabel = null;
      SidePanelButton = null;
      IconOne = null;
      IconTwo = null;
      IconThree = null;
      IconFour = null;
      TimerLabel = null;
      TimerButton = null;
      FaceOverlay = null;
      ProgressBarLabel = null;
      StatusLabel = null;
      StatusButton = null;

      if ( panel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetNoPanelMessage( ) );
        return ( false );
      }

      and allCreated = true;

      // The header block spans 5..295 by 5..150, taller than desktop's 115.
      HeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetHeaderLabelName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin ( ),
        StringResources.StringTable.GetString17(),

        5.0f,
        5.0f,
        290.0f,
        145.0f
        );

      if ( HeaderLabel != null )
      {
        HeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        HeaderLabel.SetColor ( 1, 1, 1, 0.8f );
        HeaderLabel.SetScale ( 1, 1 );
        HeaderLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Hidden. It has a 10-high rectangle at 10, 10.
      SubHeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSubHeaderLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin( ),
        StringResources.StringTable.GetSubHeaderText ( ),
        10.0f,
        10.0f,
        125.0f,
        10.0f
        );

      if ( SubHeaderLabel != null )
      {
        SubHeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SubHeaderLabel.SetColor ( 1, 1, 1, 0.7f );
        SubHeaderLabel.SetScale ( 0.8f, 0.8f );
        SubHeaderLabel.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SubHeaderLabel.SetTooltip ( StringResources.StringTable.GetSubHeaderTooltip( ) );
        SubHeaderLabel.SetHoverColor ( 1, 1, 1, 0.8666675f );

        SubHeaderLabel.Hide ( );
      }
      else
        allCreated = false;

      // Spans 10..290 by 10..115 at scale 0.8, as in tablet landscape; the phones use 0.9.
      LogoImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetLogoImageName( ),
        StringResources.StringTable.GetFrameSkin(),
        10.0f, 
        10.0f,
        280.0f,
        105.0f
        );

      if ( LogoImage != null )
      {
        LogoImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        LogoImage.SetColor ( 1, 1, 1, 0.7f );
        LogoImage.SetScale ( 0.8f, 0.8f );
        LogoImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The nav buttons are 120 by 25 at y 120..145: 20..140 and 160..280, under the logo's bottom
      // at 115.
      NavLeftButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavLeftButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetNavLeftText ( ),
        20.0f,
        120.0f,
        120.0f,
        25.0f
        );

      if ( NavLeftButton != null )
      {
        NavLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavLeftButton.SetColor ( 1, 1, 1, 0.7f );
        NavLeftButton.SetScale ( 0.9f, 0.9f );
        NavLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        NavLeftButton.SetTooltip ( StringResources.StringTable.GetNavLeftTooltip ( ) );
      }
      else
        allCreated = false;

      NavRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavRightButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetNavRightText ( ),
        160.0f,
        120.0f,
        120.0f,
        25.0f
        );

      if ( NavRightButton != null )
      {
        NavRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavRightButton.SetColor ( 1, 1, 1, 0.7f );
        NavRightButton.SetScale ( 0.9f, 0.9f );
        NavRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        NavRightButton.SetTooltip ( StringResources.StringTable.GetNavRightTooltip ( ) );
      }
      else
        allCreated = false;

      // Visible on tablets, unlike on phones. The content block spans 5..295 by 155..290.
      ContentLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin(),
        StringResources.StringTable.GetString17(),

        5.0f,

        155.0f,
        290.0f,
        135.0f
        );

      if ( ContentLabel != null )
      {
        ContentLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentLabel.SetColor ( 1, 1, 1, 0.8f );
        ContentLabel.SetScale ( 1, 1 );
        ContentLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Hidden on both tablets. It would otherwise head the content block.
      ContentButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentButtonName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetContentButtonText ( ),
        10.0f,
        160.0f,
        145.0f,
        10.0f
        );

      if ( ContentButton != null )
      {
        ContentButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentButton.SetColor ( 1, 1, 1, 0.7f );
        ContentButton.SetScale ( 0.8f, 0.8f );
        ContentButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        ContentButton.SetTooltip ( StringResources.StringTable.GetContentButtonTooltip( ) );
        ContentButton.SetHoverColor ( 1, 1, 1, 0.8666675f );

        ContentButton.Hide ( );
      }
      else
        allCreated = false;

      // Spans 10..205 by 160..285, leaving x 215 onward for the footer stack.
      BannerImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetBannerImageName( ),
        StringResources.StringTable.GetFrameSkin( ),
        10.0f,
        160.0f,
        195.0f,
        125.0f
        );

      if ( BannerImage != null )
      {
        BannerImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        BannerImage.SetColor ( 1, 1, 1, 0.7f );
        BannerImage.SetScale ( 0.8f, 0.8f );
        BannerImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The footer stack at x = 215 is 69 wide, ending at 284: left 175..205, center 215..245,
      // right 255..280. The right button is 25 high and not centered.
      FooterLeftButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterLeftButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterLeftText ( ),
        215.0f,
        175.0f,
        69.0f,
        30.0f
        );

      if ( FooterLeftButton != null )
      {
        FooterLeftButton.SetCentered ( true );
        FooterLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterLeftButton.SetColor ( 1, 1, 1, 0.7f );
        FooterLeftButton.SetScale ( 0.9f, 0.9f );
        FooterLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterLeftButton.SetTooltip ( StringResources.StringTable.GetFooterLeftTooltip( ) );
      }
      else
        allCreated = false;

      FooterCenterButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterCenterButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetFooterCenterText ( ),
        215.0f,
        215.0f,
        69.0f,
        30.0f
        );

      if ( FooterCenterButton != null )
      {
        FooterCenterButton.SetCentered ( true );
        FooterCenterButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterCenterButton.SetColor ( 1, 1, 1, 0.7f );
        FooterCenterButton.SetScale ( 0.9f, 0.9f );
        FooterCenterButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterCenterButton.SetTooltip ( StringResources.StringTable.GetFooterCenterTooltip( ) );
      }
      else
        allCreated = false;

      FooterRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterRightButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterRightText ( ),
        215.0f,
        255.0f,
        69.0f,
        25.0f
        );

      if ( FooterRightButton != null )
      {
        FooterRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterRightButton.SetColor ( 1, 1, 1, 0.7f );
        FooterRightButton.SetScale ( 0.9f, 0.9f );
        FooterRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterRightButton.SetTooltip ( StringResources.StringTable.GetFooterRightTooltip( ) );
      }
      else
        allCreated = false;

      // The right frame spans 300..635 by 5..405.
      SidePanelLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin ( ),
        StringResources.StringTable.GetString17 ( ),
        300.0f,
        5.0f,
        335.0f,
        400.0f
        );

      if ( SidePanelLabel != null )
      {
        SidePanelLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelLabel.SetColor ( 1, 1, 1, 0.8f );
        SidePanelLabel.SetScale ( 1, 1 );
        SidePanelLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Hidden on tablets as in desktop.
      SidePanelButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelButtonName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin( ),
        StringResources.StringTable.GetSidePanelButtonText(),
        300.0f,
        10.0f,
        125.0f,
        10.0f
        );

      if ( SidePanelButton != null )
      {
        SidePanelButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelButton.SetColor ( 1, 1, 1, 0.7f );
        SidePanelButton.SetScale ( 0.8f, 0.8f );
        SidePanelButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SidePanelButton.SetHoverColor ( 1, 1, 1, 0.8666675f );

        SidePanelButton.Hide ( );
      }
      else
        allCreated = false;

      // IconOne spans 305..630 by 10..310. Below it, IconTwo spans 305..460 and IconThree
      // 470..625, both at y 315..400.
      IconOne = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconOneName( ),
        StringResources.StringTable.GetFrameSkin( ),
        305.0f,
        10.0f,
        325.0f,
        300.0f
        );

      if ( IconOne != null )
      {
        IconOne.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconOne.SetColor ( 1, 1, 1, 0.7f );
        IconOne.SetScale ( 0.9f, 0.9f );
        IconOne.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      IconTwo = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconTwoName( ),
        StringResources.StringTable.GetFrameSkin( ),
        305.0f,
        315.0f,
        155.0f,
        85.0f
        );

      if ( IconTwo != null )
      {
        IconTwo.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconTwo.SetColor ( 1, 1, 1, 0.7f );
        IconTwo.SetScale ( 0.9f, 0.9f );
        IconTwo.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      IconThree = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconThreeName( ),
        StringResources.StringTable.GetFrameSkin( ),
        470.0f,
        315.0f,
        155.0f,
        85.0f
        );

      if ( IconThree != null )
      {
        IconThree.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconThree.SetColor ( 1, 1, 1, 0.7f );
        IconThree.SetScale ( 0.9f, 0.9f );
        IconThree.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Spans 5..295 by 295..405 in the lower left. TimerLabel's 15-high strip starts at the same
      // corner.
      IconFour = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconFourName( ),
        StringResources.StringTable.GetFrameSkin( ),
        5.0f,
        295.0f,
        290.0f,
        110.0f
        );

      if ( IconFour != null )
      {
        IconFour.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconFour.SetColor ( 1, 1, 1, 0.7f );
        IconFour.SetScale ( 0.9f, 0.9f );
        IconFour.SetPalette ( global::App.Display.Font.Palette.Highlight );
      }
      else
        allCreated = false;

      // The 15-high strip at the top of the lower left block.
      TimerLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetTimerLabelText( ),
        5.0f,
        295.0f,
        290.0f,
        15.0f
        );

      if ( TimerLabel != null )
      {
        TimerLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerLabel.SetColor ( 1, 1, 1, 0.7f );
        TimerLabel.SetScale ( 0.8f, 0.8f );
        TimerLabel.SetPalette ( global::App.Display.Font.Palette.Subtle );
      }
      else
        allCreated = false;

      // The bottom row is at y = 410 and 30 high, ending at 440 within the 445 panel. Timer 5..65
      // and face 70..105 come first, and TimerButton is centered here.
      TimerButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetString276 ( ),
        5.0f,
        410.0f,
        60.0f,
        30.0f
        );

      if ( TimerButton != null )
      {
        TimerButton.SetCentered ( true );
        TimerButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerButton.SetColor ( 1, 1, 1, 0.7f );
        TimerButton.SetScale ( 0.9f, 0.9f );
        TimerButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      FaceOverlay = panel.Controls ( ).Add (
        StringResources.StringTable.GetFaceOverlayName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetString17 ( ),
        70.0f,
        410.0f,
        35.0f,
        30.0f
        );

      if ( FaceOverlay != null )
      {
        FaceOverlay.SetOverlay ( CardGame.HudRenderer.StdOverlay.Face );
        FaceOverlay.SetFontName ( StringResources.StringTable.GetString334( ) );
        FaceOverlay.SetColor ( 1, 1, 1, 0.7f );
        FaceOverlay.SetScale ( 0.9f, 0.9f );
        FaceOverlay.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Here ProgressBarLabel and StatusLabel get identical rectangles, 110..530 by 410..440, and
      // both are centered.
      ProgressBarLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetProgressBarLabelName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetProgressBarText( ),
        110.0f,
        410.0f,
        420.0f,
        30.0f
        );

      if ( ProgressBarLabel != null )
      {
        ProgressBarLabel.SetCentered ( true );
        ProgressBarLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ProgressBarLabel.SetColor ( 1, 1, 1, 0.7f );
        ProgressBarLabel.SetScale ( 0.9f, 0.9f );
        ProgressBarLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      StatusLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetStatusLabelText( ),
        110.0f,
        410.0f,
        420.0f,
        30.0f
        );

      if ( StatusLabel != null )
      {
        StatusLabel.SetCentered ( true );
        StatusLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusLabel.SetColor ( 1, 1, 1, 0.7f );
        StatusLabel.SetScale ( 0.9f, 0.9f );
        StatusLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      StatusButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetStatusButtonName ( ),
        535.0f,
        410.0f,
        100.0f,
        30.0f
        );

      if ( StatusButton != null )
      {
        StatusButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusButton.SetColor ( 1, 1, 1, 0.7f );
        StatusButton.SetScale ( 0.9f, 0.9f );
        StatusButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      if ( !( allCreated ) )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetSomeControlsFailedMessage( ) );
        return ( false );
      }

      return ( true );
    }

    /// <summary>
    /// Y = 40 and Height = 440. The other steps match the other non-desktop panel builders.
    /// </summary>
    public CardGame.Panel BuildTabletLandscapePanel ( CardGame.Page page )
    {
      MainPanel = null;

      // TabletLandscape

      CardGame.Panel.PanelOptions options = new global::CardGame.Panel.PanelOptions
      {
        Kind = 	CardGame.Panel.PanelKind.Frame,
        X = 	0.0f,
        Y = 	40.0f,
        Width = 	640.0f,
        Height = 	440.0f,
        Alignment = 	CardGame.Panel.PanelAlignment.TopLeft,
        IsVisible = 	true,
        IsModal = 	false,
        IsEnabled = 	true,
        Texture = 	StringResources.StringTable.GetDefaultSkin( ),
        HoverTexture = 	StringResources.StringTable.GetDefaultSkin( ),
        PressedTexture = 	null,
        TitleFont = 	StringResources.StringTable.GetTitleSkin( ),
        Style = 	StringResources.StringTable.GetString334( ),
        BackgroundImage = 	StringResources.StringTable.GetPanelBackground( ),
        BorderImage = 	StringResources.StringTable.GetPanelBorder( ),
        CornerImage = 	StringResources.StringTable.GetPanelCorner( ),
        EdgeImage = 	StringResources.StringTable.GetPanelEdge( ),
        ShadowImage = 	StringResources.StringTable.GetPanelShadow( ),
        GlowImage = 	StringResources.StringTable.GetPanelGlow( ),
      };

      // Sets TabletLandscape on the page. BuildRoot reaches this builder only through its direct
      // TabletLandscape check.
      page.SetLayout ( Layouts.DeviceProfile.Layout.TabletLandscape );

      MainPanel = page.AddPanel ( StringResources.StringTable.GetMainPanelName( ), options );
      if ( MainPanel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetPanelCreateFailedMessage( ) );
        return ( null );
      }

      MainPanel.SetColor ( 1, 1, 1, 0.8f );
      MainPanel.SetScale ( 1, 1 );
      MainPanel.SetPalette ( global::App.Display.Font.Palette.Normal );
      MainPanel.SetOffset ( 0, 0 );

      if ( !this.BuildTabletLandscapeControls ( MainPanel ) )
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetControlsCreateFailedMessage( ) );

      if ( Device != null && Device.Settings.DebugBounds )
        MainPanel.SetDebugBounds ( true, false );

      MainPanel.SetOwner ( this );
      return ( MainPanel );
    }

    /// <summary>
    /// Arranges the controls for a tablet in landscape. The left column is widened to x = 330 and
    /// the right column starts at 335. It hides the same three controls as tablet portrait. The
    /// bottom row moves up to y = 400.
    /// </summary>
    public boolean BuildTabletLandscapeControls ( CardGame.Panel panel ) // TabletLandscape
    {
      HeaderLabel = null;
      SubHeaderLabel = null;
      LogoImage = null;
      NavLeftButton = null;
      NavRightButton = null;
      ContentLabel = null;
      ContentButton = null;
      BannerImage = null;
      FooterLeftButton = null;
      FooterCenterButton = null;
      FooterRightButton = null;
      SidePanelLabel = null;
      SidePanelButton = null;
      IconOne = null;
      IconTwo = null;
      IconThree = null;
      IconFour = null;
      TimerLabel = null;
      TimerButton = null;
      FaceOverlay = null;
      ProgressBarLabel = null;
      StatusLabel = null;
      StatusButton = null;

      if ( panel == null )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetNoPanelMessage( ) );
        return ( false );
      }

      and allCreated = true;

      // The header block spans 5..330 by 5..155.
      HeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetHeaderLabelName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin ( ),
        StringResources.StringTable.GetString17(),

        5.0f, 
        5.0f,
        325.0f,
        150.0f
        );

      if ( HeaderLabel != null )
      {
        HeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        HeaderLabel.SetColor ( 1, 1, 1, 0.8f );
        HeaderLabel.SetScale ( 1, 1 );
        HeaderLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Hidden, and placed at x = 0, the only control here with a zero left edge.
      SubHeaderLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSubHeaderLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetSubHeaderText ( ),
        0.0f,
        5.0f,
        145.0f,
        15.0f
        );

      if ( SubHeaderLabel != null )
      {
        SubHeaderLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SubHeaderLabel.SetColor ( 1, 1, 1, 0.7f );
        SubHeaderLabel.SetScale ( 0.8f, 0.8f );
        SubHeaderLabel.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SubHeaderLabel.SetTooltip ( StringResources.StringTable.GetSubHeaderTooltip ( ) );
        SubHeaderLabel.SetHoverColor ( 1, 1, 1, 0.8666675f );

        SubHeaderLabel.Hide ( );
      }
      else
        allCreated = false;

      // Spans 10..325 by 10..115 at scale 0.8.
      LogoImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetLogoImageName( ),
        StringResources.StringTable.GetFrameSkin(),
        10.0f, 
        10.0f,
        315.0f,
        105.0f
        );

      if ( LogoImage != null )
      {
        LogoImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        LogoImage.SetColor ( 1, 1, 1, 0.7f );
        LogoImage.SetScale ( 0.8f, 0.8f );
        LogoImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The nav buttons are 120 by 28 at y 120..148: 30..150 and 185..305.
      NavLeftButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavLeftButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetNavLeftText ( ),
        30.0f,
        120.0f,
        120.0f,
        28.0f
        );

      if ( NavLeftButton != null )
      {
        NavLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavLeftButton.SetColor ( 1, 1, 1, 0.7f );
        NavLeftButton.SetScale ( 0.9f, 0.9f );
        NavLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        NavLeftButton.SetTooltip ( StringResources.StringTable.GetNavLeftTooltip ( ) );
      }
      else
        allCreated = false;

      NavRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetNavRightButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetNavRightText ( ),
        185.0f,
        120.0f,
        120.0f,
        28.0f
        );

      if ( NavRightButton != null )
      {
        NavRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        NavRightButton.SetColor ( 1, 1, 1, 0.7f );
        NavRightButton.SetScale ( 0.9f, 0.9f );
        NavRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        NavRightButton.SetTooltip ( StringResources.StringTable.GetNavRightTooltip ( ) );
      }
      else
        allCreated = false;

      // The content block spans 5..330 by 160..295 and is visible.
      ContentLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin( ),
        StringResources.StringTable.GetString17(),

        5.0f,
        160.0f,
        325.0f,
        135.0f
        );

      if ( ContentLabel != null )
      {
        ContentLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentLabel.SetColor ( 1, 1, 1, 0.8f );
        ContentLabel.SetScale ( 1, 1 );
        ContentLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Hidden, at 45, 160.
      ContentButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetContentButtonName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetContentButtonText ( ),
        45.0f,
        160.0f,
        145.0f,
        15.0f
        );

      if ( ContentButton != null )
      {
        ContentButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        ContentButton.SetColor ( 1, 1, 1, 0.7f );
        ContentButton.SetScale ( 0.8f, 0.8f );
        ContentButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        ContentButton.SetTooltip ( StringResources.StringTable.GetContentButtonTooltip( ) );
        ContentButton.SetHoverColor ( 1, 1, 1, 0.8666675f );

        ContentButton.Hide ( );
      }
      else
        allCreated = false;

      // Spans 10..250 by 165..290, leaving x 255 onward for the footer stack.
      BannerImage = panel.Controls ( ).Add (
        StringResources.StringTable.GetBannerImageName( ),
        StringResources.StringTable.GetFrameSkin( ),
        10.0f,
        165.0f,
        240.0f,
        125.0f
        );

      if ( BannerImage != null )
      {
        BannerImage.SetFontName ( StringResources.StringTable.GetString334( ) );
        BannerImage.SetColor ( 1, 1, 1, 0.7f );
        BannerImage.SetScale ( 0.8f, 0.8f );
        BannerImage.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // The footer stack at x = 255 is 64 wide, ending at 319: left 170..205, center 215..250,
      // right 260..285. None of them is centered on this layout.
      FooterLeftButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterLeftButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterLeftText ( ),
        255.0f,
        170.0f,
        64.0f,
        35.0f
        );

      if ( FooterLeftButton != null )
      {
        FooterLeftButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterLeftButton.SetColor ( 1, 1, 1, 0.7f );
        FooterLeftButton.SetScale ( 0.9f, 0.9f );
        FooterLeftButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterLeftButton.SetTooltip ( StringResources.StringTable.GetFooterLeftTooltip( ) );
      }
      else
        allCreated = false;

      FooterCenterButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterCenterButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetFooterCenterText ( ),
        255.0f,
        215.0f,
        64.0f,
        35.0f
        );

      if ( FooterCenterButton != null )
      {
        FooterCenterButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterCenterButton.SetColor ( 1, 1, 1, 0.7f );
        FooterCenterButton.SetScale ( 0.9f, 0.9f );
        FooterCenterButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterCenterButton.SetTooltip ( StringResources.StringTable.GetFooterCenterTooltip( ) );
      }
      else
        allCreated = false;

      FooterRightButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetFooterRightButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetFooterRightText ( ),
        255.0f,
        260.0f,
        64.0f,
        25.0f
        );

      if ( FooterRightButton != null )
      {
        FooterRightButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        FooterRightButton.SetColor ( 1, 1, 1, 0.7f );
        FooterRightButton.SetScale ( 0.9f, 0.9f );
        FooterRightButton.SetPalette ( global::App.Display.Font.Palette.Normal );
        FooterRightButton.SetTooltip ( StringResources.StringTable.GetFooterRightTooltip( ) );
      }
      else
        allCreated = false;

      // The right frame spans 335..635 by 5..390.
      SidePanelLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin ( ),
        StringResources.StringTable.GetString17 ( ),
        335.0f,
        5.0f,
        300.0f,
        385.0f
        );

      if ( SidePanelLabel != null )
      {
        SidePanelLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelLabel.SetColor ( 1, 1, 1, 0.8f );
        SidePanelLabel.SetScale ( 1, 1 );
        SidePanelLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Hidden, as in tablet portrait.
      SidePanelButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetSidePanelButtonName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin( ),
        StringResources.StringTable.GetSidePanelButtonText(),
        310.0f,
        10.0f,
        145.0f,
        15.0f
        );

      if ( SidePanelButton != null )
      {
        SidePanelButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        SidePanelButton.SetColor ( 1, 1, 1, 0.7f );
        SidePanelButton.SetScale ( 0.8f, 0.8f );
        SidePanelButton.SetPalette ( global::App.Display.Font.Palette.Highlight );
        SidePanelButton.SetHoverColor ( 1, 1, 1, 0.8666675f );

        SidePanelButton.Hide ( );
      }
      else
        allCreated = false;

      // IconOne spans 340..630 by 10..295. IconTwo spans 340..490 and IconThree 495..630, both at
      // y 300..385.
      IconOne = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconOneName( ),
        StringResources.StringTable.GetFrameSkin( ),
        340.0f,
        10.0f,
        290.0f,
        285.0f
        );

      if ( IconOne != null )
      {
        IconOne.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconOne.SetColor ( 1, 1, 1, 0.7f );
        IconOne.SetScale ( 0.9f, 0.9f );
        IconOne.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      IconTwo = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconTwoName( ),
        StringResources.StringTable.GetFrameSkin( ),
        340.0f,
        300.0f,
        150.0f,
        85.0f
        );

      if ( IconTwo != null )
      {
        IconTwo.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconTwo.SetColor ( 1, 1, 1, 0.7f );
        IconTwo.SetScale ( 0.9f, 0.9f );
        IconTwo.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      IconThree = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconThreeName( ),
        StringResources.StringTable.GetFrameSkin( ),
        495.0f,
        300.0f,
        135.0f,
        85.0f
        );

      if ( IconThree != null )
      {
        IconThree.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconThree.SetColor ( 1, 1, 1, 0.7f );
        IconThree.SetScale ( 0.9f, 0.9f );
        IconThree.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Spans 5..330 by 300..390 with the Highlight palette. TimerLabel is a 20-high strip from
      // the same corner.
      IconFour = panel.Controls ( ).Add (
        StringResources.StringTable.GetIconFourName( ),
        StringResources.StringTable.GetFrameSkin( ),
        5.0f,
        300.0f,
        325.0f,
        90.0f
        );

      if ( IconFour != null )
      {
        IconFour.SetFontName ( StringResources.StringTable.GetString334( ) );
        IconFour.SetColor ( 1, 1, 1, 0.7f );
        IconFour.SetScale ( 0.9f, 0.9f );
        IconFour.SetPalette ( global::App.Display.Font.Palette.Highlight );
      }
      else
        allCreated = false;

      TimerLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetTimerLabelText ( ),
        5.0f,
        300.0f,
        325.0f,
        20.0f
        );

      if ( TimerLabel != null )
      {
        TimerLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerLabel.SetColor ( 1, 1, 1, 0.7f );
        TimerLabel.SetScale ( 0.8f, 0.8f );
        TimerLabel.SetPalette ( global::App.Display.Font.Palette.Subtle );
      }
      else
        allCreated = false;

      // The bottom row is at y = 400 and 35 high, ending at 435 within the 440 panel. Timer 5..60
      // is centered, followed by the face overlay at 65..95.
      TimerButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetTimerButtonName ( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin( ),
        StringResources.StringTable.GetString276(),
        5.0f,
        400.0f,
        55.0f,
        35.0f
        );

      if ( TimerButton != null )
      {
        TimerButton.SetCentered ( true );
        TimerButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        TimerButton.SetColor ( 1, 1, 1, 0.7f );
        TimerButton.SetScale ( 0.9f, 0.9f );
        TimerButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      FaceOverlay = panel.Controls ( ).Add (
        StringResources.StringTable.GetFaceOverlayName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetString17 ( ),
        65.0f,
        400.0f,
        30.0f,
        35.0f
        );

      if ( FaceOverlay != null )
      {
        FaceOverlay.SetOverlay ( CardGame.HudRenderer.StdOverlay.Face );
        FaceOverlay.SetFontName ( StringResources.StringTable.GetString334( ) );
        FaceOverlay.SetColor ( 1, 1, 1, 0.7f );
        FaceOverlay.SetScale ( 0.9f, 0.9f );
        FaceOverlay.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // As in tablet portrait, ProgressBarLabel and StatusLabel share the rectangle 115..525 by
      // 400..435 and are both centered.
      ProgressBarLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetProgressBarLabelName ( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetTitleSkin ( ),
        StringResources.StringTable.GetProgressBarText( ),
        115.0f,
        400.0f,
        410.0f,
        35.0f
        );

      if ( ProgressBarLabel != null )
      {
        ProgressBarLabel.SetCentered ( true );
        ProgressBarLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        ProgressBarLabel.SetColor ( 1, 1, 1, 0.7f );
        ProgressBarLabel.SetScale ( 0.9f, 0.9f );
        ProgressBarLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      StatusLabel = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusLabelName( ),
        CardGame.TextBox.Slot.Slot2,
        StringResources.StringTable.GetFrameSkin ( ),
        StringResources.StringTable.GetStatusLabelText ( ),
        115.0f,
        400.0f,
        410.0f,
        35.0f
        );

      if ( StatusLabel != null )
      {
        StatusLabel.SetCentered ( true );
        StatusLabel.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusLabel.SetColor ( 1, 1, 1, 0.7f );
        StatusLabel.SetScale ( 0.9f, 0.9f );
        StatusLabel.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // Spans 545..635, ending at the same right edge as on desktop and tablet portrait.
      StatusButton = panel.Controls ( ).Add (
        StringResources.StringTable.GetStatusButtonName( ),
        CardGame.TextBox.Slot.Slot1,
        StringResources.StringTable.GetDefaultSkin ( ),
        StringResources.StringTable.GetStatusButtonName ( ),
        545.0f,
        400.0f,
        90.0f,
        35.0f
        );

      if ( StatusButton != null )
      {
        StatusButton.SetFontName ( StringResources.StringTable.GetString334( ) );
        StatusButton.SetColor ( 1, 1, 1, 0.7f );
        StatusButton.SetScale ( 0.9f, 0.9f );
        StatusButton.SetPalette ( global::App.Display.Font.Palette.Normal );
      }
      else
        allCreated = false;

      // One null control among the 23 makes this return false after the log.
      if ( !( allCreated ) )
      {
        global::App.Packing.Logger.Error ( StringResources.StringTable.GetSomeControlsFailedMessage( ) );
        return ( false );
      }

      return ( true );
    }

    /// <summary>
    /// Nulls CurrentPage and MainPanel as well as the 23 control fields. By contrast, the
    /// Build*Controls methods null only the controls, and the panel builders null only MainPanel.
    /// It removes nothing from any page or panel; it only drops this builder's references.
    /// </summary>
    public override void ClearControls( )
    {
      CurrentPage = null;
      MainPanel = null;
      HeaderLabel = null;
      SubHeaderLabel = null;
      LogoImage = null;
      NavLeftButton = null;
      NavRightButton = null;
      ContentLabel = null;
      ContentButton = null;
      BannerImage = null;
      FooterLeftButton = null;
      FooterCenterButton = null;
      FooterRightButton = null;
      SidePanelLabel = null;
      SidePanelButton = null;
      IconOne = null;
      IconTwo = null;
      IconThree = null;
      IconFour = null;
      TimerLabel = null;
      TimerButton = null;
      FaceOverlay = null;
      ProgressBarLabel = null;
      StatusLabel = null;
      StatusButton = null;
    }
  }
}
