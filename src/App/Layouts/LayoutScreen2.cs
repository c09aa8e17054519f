/*
 * Builds one page holding a single panel of controls, with the controls' placement chosen from the
 * request's device layout value. TryBuildPage calls BuildLayout, which creates the page from a
 * factory and sends it to one of five Build*Panel methods. Each of those creates MainPanel and
 * fills it through its matching Build*Controls method, which positions every control at fixed
 * coordinates. ApplyLayout runs the same per-layout choice but only adds controls to a panel the
 * caller supplies. All builders write to the same public control fields, and each one resets only
 * the fields it fills. Attach has to run before a build so that _layout is set and the panel
 * builders can read it.
 */
using DeviceProfile = Layouts.DeviceProfile;
using ActionArgs = Layouts.ActionArgs;
using Palette = App.Display.Font.Palette;

namespace App.Layouts {

/// <summary>
/// The page object holds the host link in _layout, the last page and panel built, and one field for
/// every control any of the five layouts can create. Any field may be null, either because its
/// layout does not use it or because its creation failed.
/// </summary>
public class LayoutScreen2 : CardGame.PageBase {

/// <summary>
/// Copied from aJR.aHW in the constructors and in Attach, and never reset by ClearControls. Each
/// panel builder reads _layout.YO.aCx and skips that step while _layout is null.
/// </summary>
public DeviceProfile _layout = null;
/// <summary>
/// Holds the page from the last BuildLayout call that succeeded. It is nulled at the start of every
/// BuildLayout call, so a failed build leaves it null rather than holding an older page.
/// </summary>
public CardGame.Page RootNode = null;
/// <summary>
/// All five panel builders share this field, so it holds only the panel from the most recent build.
/// Each builder nulls it first, so it is null after a failed panel creation.
/// </summary>
public CardGame.Panel MainPanel = null;
/// <summary>
/// HeaderLabel is filled by the desktop and both tablet control builders. The phone builders
/// neither create nor reset it.
/// </summary>
public CardGame.TextBox HeaderLabel = null;
public CardGame.TextBox TitleLabel = null;
public CardGame.TextBox ValueLabel = null;
public CardGame.TextBox SubtitleLabel = null;
public CardGame.TextBox DetailLabel = null;
public CardGame.TextBox NoteLabel = null;
public CardGame.TextBox StatusLabel = null;
public CardGame.TextBox FooterLabel = null;
public CardGame.TextBox CaptionLabel = null;
public CardGame.TextBox HintLabel = null;
/// <summary>
/// This field and the other two Button fields are declared as TextBox rather than CardGame.TextBox.
/// They are filled through the seven-argument creation overload, which takes no Slot value.
/// </summary>
public TextBox FirstButton = null;
/// <summary>
/// SecondLabel through ThirdButton are created only by BuildDesktopControls. Other layouts leave
/// them holding whatever an earlier desktop build stored, until ClearControls runs.
/// </summary>
public CardGame.TextBox SecondLabel = null;
public CardGame.TextBox ThirdLabel = null;
public CardGame.TextBox ThirdValueLabel = null;
public CardGame.TextBox FourthLabel = null;
public CardGame.TextBox FourthValueLabel = null;
public TextBox SecondButton = null;
public CardGame.TextBox FifthLabel = null;
public TextBox ThirdButton = null;
/// <summary>
/// TopLabel and TopButton are created by the phone and tablet control builders only.
/// BuildDesktopControls does not reset them.
/// </summary>
public CardGame.TextBox TopLabel = null;
public TextBox TopButton = null;

/// <summary>
/// ClearControls runs before Attach, so every control field starts null before any host state is
/// read. If host is null, Attach is skipped, and _layout is set only when aJR is already non-null
/// at this point.
/// </summary>
public LayoutScreen2(CardGame.PageRequest request, CardGame.HostContext host) : base(request, host) {
	ClearControls();

	if (host != null) {
		Attach(host);
	}
	// _layout stays null unless aJR is set here or later by Attach. Every Build*Panel method reads
	// _layout.YO only while it is set.
	if (aJR != null) {
		_layout = aJR.aHW;
	}
}

/// <summary>
/// Follows the same sequence as the request-taking constructor: clear the controls, attach if a
/// host was given, then copy aJR.aHW into _layout if aJR exists.
/// </summary>
public LayoutScreen2(CardGame.HostContext host) : base(host) {
	ClearControls();

	if (host != null) {
		Attach(host);
	}
	if (aJR != null) {
		_layout = aJR.aHW;
	}
}

/// <summary>
/// Binds the page to a host: the base class receives the host first, then aJR is taken from
/// host.C(), and _layout is read from it.
/// </summary>
public void Attach(CardGame.HostContext host) {
	// The condition passed to Logger.B covers both host and host.C(). The next lines dereference
	// both, so this method requires a host whose C() returns non-null.
	global::App.Packing.Logger.B(host != null && host.C() != null, StringResources.StringTable.GetString17());

	// base.A(host) runs before aJR is assigned, so the base class sees the host before this
	// class's own state changes.
	base.A(host);
	aJR = host.C();
	_layout = aJR.aHW;
}

/// <summary>
/// Attaches to the host and then hands this page and args to host.A. Its return value is host.A's
/// result.
/// </summary>
public bool AttachAndShow(CardGame.HostContext host, ActionArgs args) {
	global::App.Packing.Logger.B(host != null, StringResources.StringTable.GetString17());

	// Attach has to come first, so that _layout is set before host.A can lead to a build that
	// reads it.
	Attach(host);
	return host.A(args, (CardGame.PageBase)this);
}

/// <summary>
/// Data changes have no effect on this page, because the body is empty.
/// </summary>
public override void OnDataChanged(object value) {
}

/// <summary>
/// Per-update work is empty here, so nothing on the page changes between builds.
/// </summary>
public override void OnUpdate() {
}

/// <summary>
/// Input events reach this override and are dropped without any handling.
/// </summary>
public override void OnEvent(CardGame.InputEvent inputEvent) {
}

/// <summary>
/// Returns false for every control and record, so no control event counts as handled by this page.
/// </summary>
public override bool OnControlEvent(CardGame.TextBox textBox, CardGame.TextBox.EditRecord record) {
	return false;
}

/// <summary>
/// Returns true only when BuildLayout produces a page. A null request is logged and rejected here
/// before BuildLayout is reached.
/// </summary>
public override bool TryBuildPage(CardGame.PageRequest request) {
	if (request == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.GetString313());
		return false;
	}
	// request.N() is passed as the factory. If it returns null, BuildLayout calls request.N()
	// again on its fallback path, logs BwO and returns null, so this method returns false.
	if (BuildLayout(request, request.N()) == null) {
		return false;
	}
	return true;
}

/// <summary>
/// Creates a page from the factory, records the request's layout value on the page, and builds the
/// matching panel. RootNode is set only when a page was created. The Build*Panel return value is
/// ignored, so the page is returned even when its panel could not be made.
/// </summary>
public CardGame.Page BuildLayout(CardGame.PageRequest request, CardGame.PageFactory factory) {
	// Cleared before any check, so every failure path below leaves RootNode null.
	RootNode = null;
	if (request == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.GetString313());
		return null;
	}
	CardGame.PageFactory source;
	// A non-null factory argument takes precedence. The request's own factory is used only as a
	// fallback.
	if (factory != null) {
		source = factory;  
	}
	else {
		source = request.N();  
		if (source == null) {
			global::App.Packing.Logger.h(StringResources.StringTable.BwO());
			return null;
		}
	}
	// The page is always created under the bKH key. A null result is logged with bkO and returns
	// null, and no panel is built.
	CardGame.Page page = source.A(StringResources.StringTable.bKH());
	if (page != null) {
		bool handled = false;
		// The layout value goes to the page before a panel is built. BuildDesktopPanel then calls
		// page.A(Layout.Desktop), so for the None and default paths the page receives Desktop
		// last.
		page.A(request.b());
		// None is mapped to the desktop panel. request.b() is read again for each comparison, so
		// these checks rely on it returning the same value on each call.
		if (request.b() == DeviceProfile.Layout.None) {
			// The panel builder's return value is discarded here. A null MainPanel does not stop
			// the page from being returned below.
			BuildDesktopPanel(page);
			handled = true;
		}

		// These checks are separate ifs, not else-ifs. Since one value can equal only one enum
		// member, at most one branch runs, and handled records whether any did.
		if (request.b() == DeviceProfile.Layout.PhonePortrait) {
			BuildPhonePortraitPanel(page);
			handled = true;
		}

		if (request.b() == DeviceProfile.Layout.PhoneLandscape) {
			BuildPhoneLandscapePanel(page);
			handled = true;
		}

		if (request.b() == DeviceProfile.Layout.TabletPortrait) {
			BuildTabletPortraitPanel(page);
			handled = true;
		}

		if (request.b() == DeviceProfile.Layout.TabletLandscape) {
			BuildTabletLandscapePanel(page);
			handled = true;
		}

		// We do the default case at the end to make sure that we 
		// have done it once.
		if (handled == false) {
			// Catches any value not listed above. For example, request.b() == Layout.Desktop
			// matches none of the five checks, leaves handled false, and reaches this call.
			BuildDesktopPanel(page);
			handled = true;
		}
	}
	else {
		global::App.Packing.Logger.h(StringResources.StringTable.bkO());
		return null;
	}
	// Reached only with a non-null page, whatever happened during the panel build.
	RootNode = page;
	return page;
}

/// <summary>
/// Builds one layout's controls onto an existing panel, choosing by the same rules as BuildLayout,
/// without creating a page or panel. It does not run the panel-level steps of the Build*Panel
/// methods.
/// </summary>
public bool ApplyLayout(DeviceProfile.Layout layout, CardGame.Panel panel) {
	if (panel == null) {
		// A null panel is reported through Logger.L with a null argument and returns false. This
		// is the only way the method returns false.
		global::App.Packing.Logger.L(null);
		return false;
	}

	bool handled = false;
	if (layout == DeviceProfile.Layout.None) {
		// The Build*Controls result is ignored here too, so a partial control failure still counts
		// as handled.
		BuildDesktopControls(panel);
		handled = true;
	}

	if (layout == DeviceProfile.Layout.PhonePortrait) {
		BuildPhonePortraitControls(panel);
		handled = true;
	}

	if (layout == DeviceProfile.Layout.PhoneLandscape) {
		BuildPhoneLandscapeControls(panel);
		handled = true;
	}

	if (layout == DeviceProfile.Layout.TabletPortrait) {
		BuildTabletPortraitControls(panel);
		handled = true;
	}

	if (layout == DeviceProfile.Layout.TabletLandscape) {
		BuildTabletLandscapeControls(panel);
		handled = true;
	}

	// We do the default case at the end to make sure that we 
	// have done it once.
	if (handled == false) {
		// For example, Layout.Desktop, or any value without its own branch, gets the desktop
		// controls here.
		BuildDesktopControls(panel);
		handled = true;
	}

	// Always true at this point, because the default branch sets handled whenever no case matched.
	return handled;
}

/// <summary>
/// Creates the desktop panel on the page, fills it with the nineteen desktop controls, and links it
/// to this page. Returns null only when the panel cannot be created. A control failure is logged
/// but the panel is still returned.
/// </summary>
public CardGame.Panel BuildDesktopPanel(CardGame.Page page) {
	// Nulled first, so a failed creation below leaves MainPanel null rather than holding a panel
	// from an earlier build.
	MainPanel = null;
	// In this builder and the four others, bPf plus bPg totals 480: here 0 + 480, and in the phone
	// portrait builder 50 + 430. bPG is 640 in all five. Unlike the other four, this builder sets
	// bPh and bPi to false and leaves bPm, bPJ and bPM null.
	CardGame.Panel.PanelOptions options = new CardGame.Panel.PanelOptions() {
		bPe = CardGame.Panel.PanelKind.boy, bPF = 0.0F, bPf = 0.0F, bPG = 640.0F, bPg = 480.0F, bPH = CardGame.Panel.PanelAlignment.boX, bPh = false, bPI = false, bPi = false, bPj = StringResources.StringTable.Mq(), 
		bPm = null, bPn = null, bPK = StringResources.StringTable.Mq(), bPk = StringResources.StringTable.axB(), bPJ = null, bPM = null, bPN = null, bPO = null, bPo = null, 
		bPP = null,
	};

	// Runs after BuildLayout's page.A(request.b()), so this Desktop value is the last layout the
	// page receives on the desktop path.
	page.A(DeviceProfile.Layout.Desktop);
	// All five panel builders create their panel under the same Bwp key, with only the options
	// differing.
	MainPanel = page.A(StringResources.StringTable.Bwp(), options);

	if (MainPanel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwQ());
		return null;
	}

	// The desktop panel gets 1.0 in all four values and Palette.Byg. The other four layouts use 0,
	// 0, 0, 0.8 and Palette.ByH.
	MainPanel.A(1.0F, 1.0F, 1.0F, 1.0F);
	MainPanel.A(1.0F, 1.0F);
	MainPanel.A(Palette.Byg);

	// Called with the same 0, 0 arguments in every panel builder, after the panel's values and
	// palette are set and before any control is added.
	MainPanel.B(0, 0);

	// A false return means some controls are missing. This is logged with Bwq, but the panel is
	// kept and still linked below.
	if (BuildDesktopControls(MainPanel) == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.Bwq());
	}

	// Skipped while _layout is null (no host attached before the build). Desktop passes
	// (true, true), while the other layouts pass (true, false).
	if (_layout != null && _layout.YO.aCx)
	{
		MainPanel.A(true, true);
	}

	// Done last, after the controls and the optional step above, and on every path where the panel
	// exists.
	MainPanel.A((CardGame.PageBase)this);

	return MainPanel;
}

/// <summary>
/// Creates the nineteen desktop controls through panel.Bm().A and stores each in its field. A
/// control that comes back null sets ok to false, but the remaining controls are still created.
/// Returns false after logging BwW if any control failed.
/// </summary>
public bool BuildDesktopControls(CardGame.Panel panel) {
	// Resets the nineteen desktop fields, so a failed creation leaves its field null rather than
	// holding an old control. TopLabel and TopButton are not reset and keep any value from an
	// earlier phone or tablet build.
	HeaderLabel = null; TitleLabel = null; ValueLabel = null; SubtitleLabel = null; DetailLabel = null; 
	NoteLabel = null; StatusLabel = null; FooterLabel = null; CaptionLabel = null; HintLabel = null; 
	FirstButton = null; SecondLabel = null; ThirdLabel = null; ThirdValueLabel = null; FourthLabel = null; 
	FourthValueLabel = null; SecondButton = null; FifthLabel = null; ThirdButton = null;

	// The fields are already nulled when this check runs, so a null panel leaves every desktop
	// field null.
	if (panel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.aCh());
		return false;
	}

	// Collects failures across all nineteen creations, so one missing control does not stop the
	// rest from being built.
	bool ok = true;
	// The header's four floats, 102.5, 67.5, 435 and 345, span 102.5 to 537.5 and 67.5 to 412.5.
	// This frames the grid below: the columns run from 115 to 525, leaving 12.5 on each side, and
	// the rows run from 85 to 400, leaving 17.5 above and 12.5 below.
	HeaderLabel = panel.Bm().A(
		StringResources.StringTable.BwY(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.BGf(), 
		StringResources.StringTable.GetString17(), 
		102.5F, 
		67.5F, 
		435.0F, 
		345.0F
	);
	if (HeaderLabel != null) {
		HeaderLabel.a(StringResources.StringTable.GetString334());
		// The header alone uses 0.7 in the last value and 1.1, 1.2 in b(). Every other control
		// here uses 0, 0, 0, 0.8 and 1, 1.
		HeaderLabel.B(1.0F, 1.0F, 1.0F, 0.7F);
		HeaderLabel.b(1.1F, 1.2F);
		HeaderLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	// The left column uses 115 with a width of 185, ending at 300, five short of the right column
	// at 305. Rows step by 35 from 85 to 225 and have a height of 25.
	TitleLabel = panel.Bm().A(
		StringResources.StringTable.bko(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkP(), 
		115.0F, 
		85.0F, 
		185.0F, 
		25.0F
	);
	if (TitleLabel != null) {
		TitleLabel.a(StringResources.StringTable.GetString334());
		TitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		TitleLabel.b(1.0F, 1.0F);
		// Left-column controls use Slot2, Mq and Palette.Byh. Right-column controls use Lv and
		// Palette.ByH.
		TitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	// The right column starts at 305 with a width of 220, ending at 525. It mostly uses Slot9 and
	// GetString200, paired row by row with the left column.
	ValueLabel = panel.Bm().A(
		StringResources.StringTable.bkp(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		305.0F, 
		85.0F, 
		220.0F, 
		25.0F
	);
	if (ValueLabel != null) {
		ValueLabel.a(StringResources.StringTable.GetString334());
		ValueLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		ValueLabel.b(1.0F, 1.0F);
		ValueLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	SubtitleLabel = panel.Bm().A(
		StringResources.StringTable.bkQ(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkq(), 
		115.0F, 
		120.0F, 
		185.0F, 
		25.0F
	);
	if (SubtitleLabel != null) {
		SubtitleLabel.a(StringResources.StringTable.GetString334());
		SubtitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		SubtitleLabel.b(1.0F, 1.0F);
		SubtitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	DetailLabel = panel.Bm().A(
		StringResources.StringTable.bkR(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		305.0F, 
		120.0F, 
		220.0F, 
		25.0F
	);
	if (DetailLabel != null) {
		DetailLabel.a(StringResources.StringTable.GetString334());
		DetailLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		DetailLabel.b(1.0F, 1.0F);
		DetailLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	NoteLabel = panel.Bm().A(
		StringResources.StringTable.bkr(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkS(), 
		115.0F, 
		155.0F, 
		185.0F, 
		25.0F
	);
	if (NoteLabel != null) {
		NoteLabel.a(StringResources.StringTable.GetString334());
		NoteLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		NoteLabel.b(1.0F, 1.0F);
		NoteLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	StatusLabel = panel.Bm().A(
		StringResources.StringTable.bks(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		305.0F, 
		155.0F, 
		220.0F, 
		25.0F
	);
	if (StatusLabel != null) {
		StatusLabel.a(StringResources.StringTable.GetString334());
		StatusLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		StatusLabel.b(1.0F, 1.0F);
		StatusLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	FooterLabel = panel.Bm().A(
		StringResources.StringTable.bkT(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkt(), 
		115.0F, 
		190.0F, 
		185.0F, 
		25.0F
	);
	if (FooterLabel != null) {
		FooterLabel.a(StringResources.StringTable.GetString334());
		FooterLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		FooterLabel.b(1.0F, 1.0F);
		FooterLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	CaptionLabel = panel.Bm().A(
		StringResources.StringTable.bkU(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		305.0F, 
		190.0F, 
		220.0F, 
		25.0F
	);
	if (CaptionLabel != null) {
		CaptionLabel.a(StringResources.StringTable.GetString334());
		CaptionLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		CaptionLabel.b(1.0F, 1.0F);
		CaptionLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	HintLabel = panel.Bm().A(
		StringResources.StringTable.bku(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkV(), 
		115.0F, 
		225.0F, 
		185.0F, 
		25.0F
	);
	if (HintLabel != null) {
		HintLabel.a(StringResources.StringTable.GetString334());
		HintLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		HintLabel.b(1.0F, 1.0F);
		HintLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	// This is the seven-argument overload, which takes no Slot value. Its palette call goes
	// through a CardGame.TextBox cast, unlike the button's other three calls.
	FirstButton = panel.Bm().A(
		StringResources.StringTable.bkv(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		305.0F, 
		225.0F, 
		220.0F, 
		25.0F
	);
	if (FirstButton != null) {
		FirstButton.a(StringResources.StringTable.GetString334());
		FirstButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		FirstButton.b(1.0F, 1.0F);
		((CardGame.TextBox)FirstButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}
	// The gap widens from 35 to 45 here, going from 225 to 270. The rows then step by 35 again:
	// 305, 340 and 375, so the last row ends at 400.
	SecondLabel = panel.Bm().A(
		StringResources.StringTable.bkW(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkw(), 
		115.0F, 
		270.0F, 
		185.0F, 
		25.0F
	);
	if (SecondLabel != null) {
		SecondLabel.a(StringResources.StringTable.GetString334());
		SecondLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		SecondLabel.b(1.0F, 1.0F);
		SecondLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	// The only desktop control created with Slot7 and BXC rather than Slot9 and GetString200.
	ThirdLabel = panel.Bm().A(
		StringResources.StringTable.bkX(), 
		CardGame.TextBox.Slot.Slot7, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.BXC(), 
		305.0F, 
		270.0F, 
		220.0F, 
		25.0F
	);
	if (ThirdLabel != null) {
		ThirdLabel.a(StringResources.StringTable.GetString334());
		ThirdLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		ThirdLabel.b(1.0F, 1.0F);
		ThirdLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	ThirdValueLabel = panel.Bm().A(
		StringResources.StringTable.bkx(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkY(), 
		115.0F, 
		305.0F, 
		185.0F, 
		25.0F
	);
	if (ThirdValueLabel != null) {
		ThirdValueLabel.a(StringResources.StringTable.GetString334());
		ThirdValueLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		ThirdValueLabel.b(1.0F, 1.0F);
		ThirdValueLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	FourthLabel = panel.Bm().A(
		StringResources.StringTable.bky(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		305.0F, 
		305.0F, 
		220.0F, 
		25.0F
	);
	if (FourthLabel != null) {
		FourthLabel.a(StringResources.StringTable.GetString334());
		FourthLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		FourthLabel.b(1.0F, 1.0F);
		FourthLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	FourthValueLabel = panel.Bm().A(
		StringResources.StringTable.bkZ(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkz(), 
		115.0F, 
		340.0F, 
		185.0F, 
		25.0F
	);
	if (FourthValueLabel != null) {
		FourthValueLabel.a(StringResources.StringTable.GetString334());
		FourthValueLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		FourthValueLabel.b(1.0F, 1.0F);
		FourthValueLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	// Passes bLa where the other two desktop buttons pass GetString200.
	SecondButton = panel.Bm().A(
		StringResources.StringTable.bLA(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.bLa(), 
		305.0F, 
		340.0F, 
		220.0F, 
		25.0F
	);
	if (SecondButton != null) {
		SecondButton.a(StringResources.StringTable.GetString334());
		SecondButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		SecondButton.b(1.0F, 1.0F);
		((CardGame.TextBox)SecondButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}
	FifthLabel = panel.Bm().A(
		StringResources.StringTable.bLB(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bLb(), 
		115.0F, 
		375.0F, 
		185.0F, 
		25.0F
	);
	if (FifthLabel != null) {
		FifthLabel.a(StringResources.StringTable.GetString334());
		FifthLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		FifthLabel.b(1.0F, 1.0F);
		FifthLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	ThirdButton = panel.Bm().A(
		StringResources.StringTable.bLC(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		305.0F, 
		375.0F, 
		220.0F, 
		25.0F
	);
	if (ThirdButton != null) {
		ThirdButton.a(StringResources.StringTable.GetString334());
		ThirdButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		ThirdButton.b(1.0F, 1.0F);
		((CardGame.TextBox)ThirdButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}

	// One log entry covers any number of failed controls, so the log does not show which field
	// stayed null.
	if (ok == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwW());
		return false;
	}

	return true;
}

/// <summary>
/// Builds the phone portrait panel. The steps match BuildDesktopPanel except for the options, the
/// panel values and palette, the control set, and the false second argument in the optional step.
/// </summary>
public CardGame.Panel BuildPhonePortraitPanel(CardGame.Page page) {
	MainPanel = null;
	// 50 + 430 = 480. Compared with desktop, bPh and bPi are true, bPj, bPm and bPK use Lv, bPk
	// uses GetString334, and bPJ and bPM are filled.
	CardGame.Panel.PanelOptions options = new CardGame.Panel.PanelOptions() {
		bPe = CardGame.Panel.PanelKind.boy, bPF = 0.0F, bPf = 50.0F, bPG = 640.0F, bPg = 430.0F, bPH = CardGame.Panel.PanelAlignment.boX, bPh = true, bPI = false, bPi = true, bPj = StringResources.StringTable.Lv(), 
		bPm = StringResources.StringTable.Lv(), bPn = null, bPK = StringResources.StringTable.Lv(), bPk = StringResources.StringTable.GetString334(), bPJ = StringResources.StringTable.bKI(), bPM = StringResources.StringTable.wG(), bPN = null, 
		bPO = null, bPo = null, bPP = null,
	};

	page.A(DeviceProfile.Layout.PhonePortrait);
	MainPanel = page.A(StringResources.StringTable.Bwp(), options);

	if (MainPanel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwQ());
		return null;
	}

	// The same 0, 0, 0, 0.8 values and Palette.ByH are used in all four non-desktop panel
	// builders.
	MainPanel.A(0.0F, 0.0F, 0.0F, 0.8F);
	MainPanel.A(1.0F, 1.0F);
	MainPanel.A(Palette.ByH);

	MainPanel.B(0, 0);

	if (BuildPhonePortraitControls(MainPanel) == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.Bwq());
	}

	// With a host attached and _layout.YO.aCx true, this layout passes false as the second
	// argument.
	if (_layout != null && _layout.YO.aCx)
	{
		MainPanel.A(true, false);
	}

	MainPanel.A((CardGame.PageBase)this);

	return MainPanel;
}

/// <summary>
/// Creates the twelve phone portrait controls: TopLabel, TopButton and the ten
/// Title-through-FirstButton controls. Resets only those twelve fields, so HeaderLabel and the
/// desktop-only fields keep earlier values.
/// </summary>
public bool BuildPhonePortraitControls(CardGame.Panel panel) {
	TopLabel = null; TopButton = null; TitleLabel = null; ValueLabel = null; SubtitleLabel = null; 
	DetailLabel = null; NoteLabel = null; StatusLabel = null; FooterLabel = null; CaptionLabel = null; 
	HintLabel = null; FirstButton = null;

	if (panel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.aCh());
		return false;
	}

	bool ok = true;
	// The columns are at 10 and 355, with widths of 340 and 270, ending at 350 and 625. Every
	// control has a height of 40.
	TopLabel = panel.Bm().A(
		StringResources.StringTable.bLc(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bLD(), 
		10.0F, 
		10.0F, 
		340.0F, 
		40.0F
	);
	if (TopLabel != null) {
		TopLabel.a(StringResources.StringTable.GetString334());
		TopLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		TopLabel.b(1.0F, 1.0F);
		TopLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	// TopButton passes GetString17 where FirstButton passes GetString200. It uses the same
	// seven-argument overload.
	TopButton = panel.Bm().A(
		StringResources.StringTable.bLd(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString17(), 
		355.0F, 
		10.0F, 
		270.0F, 
		40.0F
	);
	if (TopButton != null) {
		TopButton.a(StringResources.StringTable.GetString334());
		TopButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		TopButton.b(1.0F, 1.0F);
		((CardGame.TextBox)TopButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}
	// Rows go 10, 75, 125, 175, 225, 270. The first gap is 65, the last is 45, and the gaps
	// between are 50.
	TitleLabel = panel.Bm().A(
		StringResources.StringTable.bko(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkP(), 
		10.0F, 
		75.0F, 
		340.0F, 
		40.0F
	);
	if (TitleLabel != null) {
		TitleLabel.a(StringResources.StringTable.GetString334());
		TitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		TitleLabel.b(1.0F, 1.0F);
		TitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	ValueLabel = panel.Bm().A(
		StringResources.StringTable.bkp(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		355.0F, 
		75.0F, 
		270.0F, 
		40.0F
	);
	if (ValueLabel != null) {
		ValueLabel.a(StringResources.StringTable.GetString334());
		ValueLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		ValueLabel.b(1.0F, 1.0F);
		ValueLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	// The portrait, landscape and tablet builders pass bLE here, while the desktop SubtitleLabel
	// passes bkq.
	SubtitleLabel = panel.Bm().A(
		StringResources.StringTable.bkQ(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bLE(), 
		10.0F, 
		125.0F, 
		340.0F, 
		40.0F
	);
	if (SubtitleLabel != null) {
		SubtitleLabel.a(StringResources.StringTable.GetString334());
		SubtitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		SubtitleLabel.b(1.0F, 1.0F);
		SubtitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	DetailLabel = panel.Bm().A(
		StringResources.StringTable.bkR(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		355.0F, 
		125.0F, 
		270.0F, 
		40.0F
	);
	if (DetailLabel != null) {
		DetailLabel.a(StringResources.StringTable.GetString334());
		DetailLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		DetailLabel.b(1.0F, 1.0F);
		DetailLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	NoteLabel = panel.Bm().A(
		StringResources.StringTable.bkr(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkS(), 
		10.0F, 
		175.0F, 
		340.0F, 
		40.0F
	);
	if (NoteLabel != null) {
		NoteLabel.a(StringResources.StringTable.GetString334());
		NoteLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		NoteLabel.b(1.0F, 1.0F);
		NoteLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	StatusLabel = panel.Bm().A(
		StringResources.StringTable.bks(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		355.0F, 
		175.0F, 
		270.0F, 
		40.0F
	);
	if (StatusLabel != null) {
		StatusLabel.a(StringResources.StringTable.GetString334());
		StatusLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		StatusLabel.b(1.0F, 1.0F);
		StatusLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	FooterLabel = panel.Bm().A(
		StringResources.StringTable.bkT(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkt(), 
		10.0F, 
		225.0F, 
		340.0F, 
		40.0F
	);
	if (FooterLabel != null) {
		FooterLabel.a(StringResources.StringTable.GetString334());
		FooterLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		FooterLabel.b(1.0F, 1.0F);
		FooterLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	CaptionLabel = panel.Bm().A(
		StringResources.StringTable.bkU(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		355.0F, 
		225.0F, 
		270.0F, 
		40.0F
	);
	if (CaptionLabel != null) {
		CaptionLabel.a(StringResources.StringTable.GetString334());
		CaptionLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		CaptionLabel.b(1.0F, 1.0F);
		CaptionLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	HintLabel = panel.Bm().A(
		StringResources.StringTable.bku(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkV(), 
		10.0F, 
		270.0F, 
		340.0F, 
		40.0F
	);
	if (HintLabel != null) {
		HintLabel.a(StringResources.StringTable.GetString334());
		HintLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		HintLabel.b(1.0F, 1.0F);
		HintLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	// The last row starts at 270 with a height of 40, so it ends at 310.
	FirstButton = panel.Bm().A(
		StringResources.StringTable.bkv(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		355.0F, 
		270.0F, 
		270.0F, 
		40.0F
	);
	if (FirstButton != null) {
		FirstButton.a(StringResources.StringTable.GetString334());
		FirstButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		FirstButton.b(1.0F, 1.0F);
		((CardGame.TextBox)FirstButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}

	// As in the desktop builder, each control was still attempted after a failure, and only the
	// outcome is logged.
	if (ok == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwW());
		return false;
	}

	return true;
}

/// <summary>
/// Builds the phone landscape panel. It follows the phone portrait builder and differs only in the
/// options, the layout value and the control builder it calls.
/// </summary>
public CardGame.Panel BuildPhoneLandscapePanel(CardGame.Page page) {
	MainPanel = null;
	// 55 + 425 = 480. The other options equal the phone portrait ones.
	CardGame.Panel.PanelOptions options = new CardGame.Panel.PanelOptions() {
		bPe = CardGame.Panel.PanelKind.boy, bPF = 0.0F, bPf = 55.0F, bPG = 640.0F, bPg = 425.0F, bPH = CardGame.Panel.PanelAlignment.boX, bPh = true, bPI = false, bPi = true, bPj = StringResources.StringTable.Lv(), 
		bPm = StringResources.StringTable.Lv(), bPn = null, bPK = StringResources.StringTable.Lv(), bPk = StringResources.StringTable.GetString334(), bPJ = StringResources.StringTable.bKI(), bPM = StringResources.StringTable.wG(), bPN = null, 
		bPO = null, bPo = null, bPP = null,
	};

	page.A(DeviceProfile.Layout.PhoneLandscape);
	MainPanel = page.A(StringResources.StringTable.Bwp(), options);

	if (MainPanel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwQ());
		return null;
	}

	MainPanel.A(0.0F, 0.0F, 0.0F, 0.8F);
	MainPanel.A(1.0F, 1.0F);
	MainPanel.A(Palette.ByH);

	MainPanel.B(0, 0);

	if (BuildPhoneLandscapeControls(MainPanel) == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.Bwq());
	}

	// Passes (true, false), as the other non-desktop builders do.
	if (_layout != null && _layout.YO.aCx)
	{
		MainPanel.A(true, false);
	}

	MainPanel.A((CardGame.PageBase)this);

	return MainPanel;
}

/// <summary>
/// Builds the same twelve controls as phone portrait and resets the same twelve fields, with
/// landscape coordinates.
/// </summary>
public bool BuildPhoneLandscapeControls(CardGame.Panel panel) {
	TopLabel = null; TopButton = null; TitleLabel = null; ValueLabel = null; SubtitleLabel = null; 
	DetailLabel = null; NoteLabel = null; StatusLabel = null; FooterLabel = null; CaptionLabel = null; 
	HintLabel = null; FirstButton = null;

	if (panel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.aCh());
		return false;
	}

	bool ok = true;
	// The columns are at 10 and 290, with widths of 275 and 330, ending at 285 and 620. Every
	// control has a height of 45.
	TopLabel = panel.Bm().A(
		StringResources.StringTable.bLc(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bLD(), 
		10.0F, 
		15.0F, 
		275.0F, 
		45.0F
	);
	if (TopLabel != null) {
		TopLabel.a(StringResources.StringTable.GetString334());
		TopLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		TopLabel.b(1.0F, 1.0F);
		TopLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	TopButton = panel.Bm().A(
		StringResources.StringTable.bLd(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString17(), 
		290.0F, 
		15.0F, 
		330.0F, 
		45.0F
	);
	if (TopButton != null) {
		TopButton.a(StringResources.StringTable.GetString334());
		TopButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		TopButton.b(1.0F, 1.0F);
		((CardGame.TextBox)TopButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}
	// Rows go 15, 90, 145, 200, 255, 310. The first gap is 75 and the others are 55, so the last
	// row ends at 355.
	TitleLabel = panel.Bm().A(
		StringResources.StringTable.bko(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkP(), 
		10.0F, 
		90.0F, 
		275.0F, 
		45.0F
	);
	if (TitleLabel != null) {
		TitleLabel.a(StringResources.StringTable.GetString334());
		TitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		TitleLabel.b(1.0F, 1.0F);
		TitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	ValueLabel = panel.Bm().A(
		StringResources.StringTable.bkp(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		290.0F, 
		90.0F, 
		330.0F, 
		45.0F
	);
	if (ValueLabel != null) {
		ValueLabel.a(StringResources.StringTable.GetString334());
		ValueLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		ValueLabel.b(1.0F, 1.0F);
		ValueLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	SubtitleLabel = panel.Bm().A(
		StringResources.StringTable.bkQ(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bLE(), 
		10.0F, 
		145.0F, 
		275.0F, 
		45.0F
	);
	if (SubtitleLabel != null) {
		SubtitleLabel.a(StringResources.StringTable.GetString334());
		SubtitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		SubtitleLabel.b(1.0F, 1.0F);
		SubtitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	DetailLabel = panel.Bm().A(
		StringResources.StringTable.bkR(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		290.0F, 
		145.0F, 
		330.0F, 
		45.0F
	);
	if (DetailLabel != null) {
		DetailLabel.a(StringResources.StringTable.GetString334());
		DetailLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		DetailLabel.b(1.0F, 1.0F);
		DetailLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	NoteLabel = panel.Bm().A(
		StringResources.StringTable.bkr(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkS(), 
		10.0F, 
		200.0F, 
		275.0F, 
		45.0F
	);
	if (NoteLabel != null) {
		NoteLabel.a(StringResources.StringTable.GetString334());
		NoteLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		NoteLabel.b(1.0F, 1.0F);
		NoteLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	StatusLabel = panel.Bm().A(
		StringResources.StringTable.bks(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		290.0F, 
		200.0F, 
		330.0F, 
		45.0F
	);
	if (StatusLabel != null) {
		StatusLabel.a(StringResources.StringTable.GetString334());
		StatusLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		StatusLabel.b(1.0F, 1.0F);
		StatusLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	FooterLabel = panel.Bm().A(
		StringResources.StringTable.bkT(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkt(), 
		10.0F, 
		255.0F, 
		275.0F, 
		45.0F
	);
	if (FooterLabel != null) {
		FooterLabel.a(StringResources.StringTable.GetString334());
		FooterLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		FooterLabel.b(1.0F, 1.0F);
		FooterLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	CaptionLabel = panel.Bm().A(
		StringResources.StringTable.bkU(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		290.0F, 
		255.0F, 
		330.0F, 
		45.0F
	);
	if (CaptionLabel != null) {
		CaptionLabel.a(StringResources.StringTable.GetString334());
		CaptionLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		CaptionLabel.b(1.0F, 1.0F);
		CaptionLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	HintLabel = panel.Bm().A(
		StringResources.StringTable.bku(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkV(), 
		10.0F, 
		310.0F, 
		275.0F, 
		45.0F
	);
	if (HintLabel != null) {
		HintLabel.a(StringResources.StringTable.GetString334());
		HintLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		HintLabel.b(1.0F, 1.0F);
		HintLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	// FirstButton shares the last row with HintLabel, in the right-hand column starting at 290.
	FirstButton = panel.Bm().A(
		StringResources.StringTable.bkv(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		290.0F, 
		310.0F, 
		330.0F, 
		45.0F
	);
	if (FirstButton != null) {
		FirstButton.a(StringResources.StringTable.GetString334());
		FirstButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		FirstButton.b(1.0F, 1.0F);
		((CardGame.TextBox)FirstButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}

	if (ok == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwW());
		return false;
	}

	return true;
}

/// <summary>
/// Builds the tablet portrait panel. It follows the phone builders' steps with its own options and
/// control set.
/// </summary>
public CardGame.Panel BuildTabletPortraitPanel(CardGame.Page page) {
	MainPanel = null;
	// 35 + 445 = 480. bPK uses Mq here and in tablet landscape, while the phone builders use Lv.
	CardGame.Panel.PanelOptions options = new CardGame.Panel.PanelOptions() {
		bPe = CardGame.Panel.PanelKind.boy, bPF = 0.0F, bPf = 35.0F, bPG = 640.0F, bPg = 445.0F, bPH = CardGame.Panel.PanelAlignment.boX, bPh = true, bPI = false, bPi = true, bPj = StringResources.StringTable.Lv(), 
		bPm = StringResources.StringTable.Lv(), bPn = null, bPK = StringResources.StringTable.Mq(), bPk = StringResources.StringTable.GetString334(), bPJ = StringResources.StringTable.bKI(), bPM = StringResources.StringTable.wG(), bPN = null, 
		bPO = null, bPo = null, bPP = null,
	};

	page.A(DeviceProfile.Layout.TabletPortrait);
	MainPanel = page.A(StringResources.StringTable.Bwp(), options);

	if (MainPanel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwQ());
		return null;
	}

	MainPanel.A(0.0F, 0.0F, 0.0F, 0.8F);
	MainPanel.A(1.0F, 1.0F);
	MainPanel.A(Palette.ByH);

	MainPanel.B(0, 0);

	if (BuildTabletPortraitControls(MainPanel) == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.Bwq());
	}

	// Passes (true, false), as the other non-desktop builders do.
	if (_layout != null && _layout.YO.aCx)
	{
		MainPanel.A(true, false);
	}

	MainPanel.A((CardGame.PageBase)this);

	return MainPanel;
}

/// <summary>
/// Creates thirteen controls, the phone set plus HeaderLabel, and resets those thirteen fields. The
/// desktop-only fields are left as they were.
/// </summary>
public bool BuildTabletPortraitControls(CardGame.Panel panel) {
	HeaderLabel = null; TopLabel = null; TopButton = null; TitleLabel = null; ValueLabel = null; 
	SubtitleLabel = null; DetailLabel = null; NoteLabel = null; StatusLabel = null; FooterLabel = null; 
	CaptionLabel = null; HintLabel = null; FirstButton = null;

	if (panel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.aCh());
		return false;
	}

	bool ok = true;
	// Read the same way as the desktop header, 5, 5, 630 and 270 span 5 to 635 and 5 to 275. The
	// controls below lie within that span: the columns run from 15 to 620, and the rows run from
	// 20 to 260.
	HeaderLabel = panel.Bm().A(
		StringResources.StringTable.BwY(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.BGf(), 
		StringResources.StringTable.GetString17(), 
		5.0F, 
		5.0F, 
		630.0F, 
		270.0F
	);
	if (HeaderLabel != null) {
		HeaderLabel.a(StringResources.StringTable.GetString334());
		// The tablet headers use the common 0, 0, 0, 0.8 and 1, 1 values, not the desktop header's
		// 0.7 and 1.1, 1.2.
		HeaderLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		HeaderLabel.b(1.0F, 1.0F);
		HeaderLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	// The columns are at 15 and 300, with widths of 280 and 320, ending at 295 and 620. Every
	// control has a height of 30.
	TopLabel = panel.Bm().A(
		StringResources.StringTable.bLc(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bLD(), 
		15.0F, 
		20.0F, 
		280.0F, 
		30.0F
	);
	if (TopLabel != null) {
		// Only the tablet builders call E(true), on every control except HeaderLabel, and always
		// before the other styling calls.
		TopLabel.E(true);
		TopLabel.a(StringResources.StringTable.GetString334());
		TopLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		TopLabel.b(1.0F, 1.0F);
		TopLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	TopButton = panel.Bm().A(
		StringResources.StringTable.bLd(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString17(), 
		300.0F, 
		20.0F, 
		320.0F, 
		30.0F
	);
	if (TopButton != null) {
		TopButton.E(true);
		TopButton.a(StringResources.StringTable.GetString334());
		TopButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		TopButton.b(1.0F, 1.0F);
		((CardGame.TextBox)TopButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}
	// Rows go 20, 70, 110, 150, 190, 230. The first gap is 50 and the others are 40.
	TitleLabel = panel.Bm().A(
		StringResources.StringTable.bko(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkP(), 
		15.0F, 
		70.0F, 
		280.0F, 
		30.0F
	);
	if (TitleLabel != null) {
		TitleLabel.E(true);
		TitleLabel.a(StringResources.StringTable.GetString334());
		TitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		TitleLabel.b(1.0F, 1.0F);
		TitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	ValueLabel = panel.Bm().A(
		StringResources.StringTable.bkp(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		300.0F, 
		70.0F, 
		320.0F, 
		30.0F
	);
	if (ValueLabel != null) {
		ValueLabel.E(true);
		ValueLabel.a(StringResources.StringTable.GetString334());
		ValueLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		ValueLabel.b(1.0F, 1.0F);
		ValueLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	SubtitleLabel = panel.Bm().A(
		StringResources.StringTable.bkQ(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bLE(), 
		15.0F, 
		110.0F, 
		280.0F, 
		30.0F
	);
	if (SubtitleLabel != null) {
		SubtitleLabel.E(true);
		SubtitleLabel.a(StringResources.StringTable.GetString334());
		SubtitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		SubtitleLabel.b(1.0F, 1.0F);
		SubtitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	DetailLabel = panel.Bm().A(
		StringResources.StringTable.bkR(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		300.0F, 
		110.0F, 
		320.0F, 
		30.0F
	);
	if (DetailLabel != null) {
		DetailLabel.E(true);
		DetailLabel.a(StringResources.StringTable.GetString334());
		DetailLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		DetailLabel.b(1.0F, 1.0F);
		DetailLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	NoteLabel = panel.Bm().A(
		StringResources.StringTable.bkr(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkS(), 
		15.0F, 
		150.0F, 
		280.0F, 
		30.0F
	);
	if (NoteLabel != null) {
		NoteLabel.E(true);
		NoteLabel.a(StringResources.StringTable.GetString334());
		NoteLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		NoteLabel.b(1.0F, 1.0F);
		NoteLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	StatusLabel = panel.Bm().A(
		StringResources.StringTable.bks(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		300.0F, 
		150.0F, 
		320.0F, 
		30.0F
	);
	if (StatusLabel != null) {
		StatusLabel.E(true);
		StatusLabel.a(StringResources.StringTable.GetString334());
		StatusLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		StatusLabel.b(1.0F, 1.0F);
		StatusLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	FooterLabel = panel.Bm().A(
		StringResources.StringTable.bkT(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkt(), 
		15.0F, 
		190.0F, 
		280.0F, 
		30.0F
	);
	if (FooterLabel != null) {
		FooterLabel.E(true);
		FooterLabel.a(StringResources.StringTable.GetString334());
		FooterLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		FooterLabel.b(1.0F, 1.0F);
		FooterLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	CaptionLabel = panel.Bm().A(
		StringResources.StringTable.bkU(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		300.0F, 
		190.0F, 
		320.0F, 
		30.0F
	);
	if (CaptionLabel != null) {
		CaptionLabel.E(true);
		CaptionLabel.a(StringResources.StringTable.GetString334());
		CaptionLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		CaptionLabel.b(1.0F, 1.0F);
		CaptionLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	HintLabel = panel.Bm().A(
		StringResources.StringTable.bku(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkV(), 
		15.0F, 
		230.0F, 
		280.0F, 
		30.0F
	);
	if (HintLabel != null) {
		HintLabel.E(true);
		HintLabel.a(StringResources.StringTable.GetString334());
		HintLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		HintLabel.b(1.0F, 1.0F);
		HintLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	// The last row ends at 260, which leaves 15 before the header's bottom edge at 275.
	FirstButton = panel.Bm().A(
		StringResources.StringTable.bkv(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		300.0F, 
		230.0F, 
		320.0F, 
		30.0F
	);
	if (FirstButton != null) {
		FirstButton.E(true);
		FirstButton.a(StringResources.StringTable.GetString334());
		FirstButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		FirstButton.b(1.0F, 1.0F);
		((CardGame.TextBox)FirstButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}

	if (ok == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwW());
		return false;
	}

	return true;
}

/// <summary>
/// Builds the tablet landscape panel. It follows the tablet portrait builder and differs only in
/// the option values, the layout value and the control builder it calls.
/// </summary>
public CardGame.Panel BuildTabletLandscapePanel(CardGame.Page page) {
	MainPanel = null;
	// 40 + 440 = 480. The rest matches the tablet portrait options.
	CardGame.Panel.PanelOptions options = new CardGame.Panel.PanelOptions() {
		bPe = CardGame.Panel.PanelKind.boy, bPF = 0.0F, bPf = 40.0F, bPG = 640.0F, bPg = 440.0F, bPH = CardGame.Panel.PanelAlignment.boX, bPh = true, bPI = false, bPi = true, bPj = StringResources.StringTable.Lv(), 
		bPm = StringResources.StringTable.Lv(), bPn = null, bPK = StringResources.StringTable.Mq(), bPk = StringResources.StringTable.GetString334(), bPJ = StringResources.StringTable.bKI(), bPM = StringResources.StringTable.wG(), bPN = null, 
		bPO = null, bPo = null, bPP = null,
	};

	page.A(DeviceProfile.Layout.TabletLandscape);
	MainPanel = page.A(StringResources.StringTable.Bwp(), options);

	if (MainPanel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwQ());
		return null;
	}

	MainPanel.A(0.0F, 0.0F, 0.0F, 0.8F);
	MainPanel.A(1.0F, 1.0F);
	MainPanel.A(Palette.ByH);

	MainPanel.B(0, 0);

	if (BuildTabletLandscapeControls(MainPanel) == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.Bwq());
	}

	// Passes (true, false), as the other non-desktop builders do.
	if (_layout != null && _layout.YO.aCx)
	{
		MainPanel.A(true, false);
	}

	MainPanel.A((CardGame.PageBase)this);

	return MainPanel;
}

/// <summary>
/// Creates and resets the same thirteen fields as tablet portrait, with landscape coordinates.
/// E(true) again goes on every control except HeaderLabel.
/// </summary>
public bool BuildTabletLandscapeControls(CardGame.Panel panel) {
	HeaderLabel = null; TopLabel = null; TopButton = null; TitleLabel = null; ValueLabel = null; 
	SubtitleLabel = null; DetailLabel = null; NoteLabel = null; StatusLabel = null; FooterLabel = null; 
	CaptionLabel = null; HintLabel = null; FirstButton = null;

	if (panel == null) {
		global::App.Packing.Logger.h(StringResources.StringTable.aCh());
		return false;
	}

	bool ok = true;
	// 35, 5, 570 and 305 span 35 to 605 and 5 to 310. The columns below run from 45 to 590,
	// leaving 10 on the left and 15 on the right.
	HeaderLabel = panel.Bm().A(
		StringResources.StringTable.BwY(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.BGf(), 
		StringResources.StringTable.GetString17(), 
		35.0F, 
		5.0F, 
		570.0F, 
		305.0F
	);
	if (HeaderLabel != null) {
		HeaderLabel.a(StringResources.StringTable.GetString334());
		HeaderLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		HeaderLabel.b(1.0F, 1.0F);
		HeaderLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	// The columns are at 45 and 270, with widths of 220 and 320, ending at 265 and 590. Every
	// control has a height of 35.
	TopLabel = panel.Bm().A(
		StringResources.StringTable.bLc(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bLD(), 
		45.0F, 
		20.0F, 
		220.0F, 
		35.0F
	);
	if (TopLabel != null) {
		TopLabel.E(true);
		TopLabel.a(StringResources.StringTable.GetString334());
		TopLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		TopLabel.b(1.0F, 1.0F);
		TopLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	TopButton = panel.Bm().A(
		StringResources.StringTable.bLd(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString17(), 
		270.0F, 
		20.0F, 
		320.0F, 
		35.0F
	);
	if (TopButton != null) {
		TopButton.E(true);
		TopButton.a(StringResources.StringTable.GetString334());
		TopButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		TopButton.b(1.0F, 1.0F);
		((CardGame.TextBox)TopButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}
	// Rows go 20, 80, 125, 170, 215, 260. The first gap is 60 and the others are 45, so the last
	// row ends at 295, within the header's 310.
	TitleLabel = panel.Bm().A(
		StringResources.StringTable.bko(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkP(), 
		45.0F, 
		80.0F, 
		220.0F, 
		35.0F
	);
	if (TitleLabel != null) {
		TitleLabel.E(true);
		TitleLabel.a(StringResources.StringTable.GetString334());
		TitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		TitleLabel.b(1.0F, 1.0F);
		TitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	ValueLabel = panel.Bm().A(
		StringResources.StringTable.bkp(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		270.0F, 
		80.0F, 
		320.0F, 
		35.0F
	);
	if (ValueLabel != null) {
		ValueLabel.E(true);
		ValueLabel.a(StringResources.StringTable.GetString334());
		ValueLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		ValueLabel.b(1.0F, 1.0F);
		ValueLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	SubtitleLabel = panel.Bm().A(
		StringResources.StringTable.bkQ(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bLE(), 
		45.0F, 
		125.0F, 
		220.0F, 
		35.0F
	);
	if (SubtitleLabel != null) {
		SubtitleLabel.E(true);
		SubtitleLabel.a(StringResources.StringTable.GetString334());
		SubtitleLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		SubtitleLabel.b(1.0F, 1.0F);
		SubtitleLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	DetailLabel = panel.Bm().A(
		StringResources.StringTable.bkR(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		270.0F, 
		125.0F, 
		320.0F, 
		35.0F
	);
	if (DetailLabel != null) {
		DetailLabel.E(true);
		DetailLabel.a(StringResources.StringTable.GetString334());
		DetailLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		DetailLabel.b(1.0F, 1.0F);
		DetailLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	NoteLabel = panel.Bm().A(
		StringResources.StringTable.bkr(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkS(), 
		45.0F, 
		170.0F, 
		220.0F, 
		35.0F
	);
	if (NoteLabel != null) {
		NoteLabel.E(true);
		NoteLabel.a(StringResources.StringTable.GetString334());
		NoteLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		NoteLabel.b(1.0F, 1.0F);
		NoteLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	StatusLabel = panel.Bm().A(
		StringResources.StringTable.bks(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		270.0F, 
		170.0F, 
		320.0F, 
		35.0F
	);
	if (StatusLabel != null) {
		StatusLabel.E(true);
		StatusLabel.a(StringResources.StringTable.GetString334());
		StatusLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		StatusLabel.b(1.0F, 1.0F);
		StatusLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	FooterLabel = panel.Bm().A(
		StringResources.StringTable.bkT(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkt(), 
		45.0F, 
		215.0F, 
		220.0F, 
		35.0F
	);
	if (FooterLabel != null) {
		FooterLabel.E(true);
		FooterLabel.a(StringResources.StringTable.GetString334());
		FooterLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		FooterLabel.b(1.0F, 1.0F);
		FooterLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	CaptionLabel = panel.Bm().A(
		StringResources.StringTable.bkU(), 
		CardGame.TextBox.Slot.Slot9, 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		270.0F, 
		215.0F, 
		320.0F, 
		35.0F
	);
	if (CaptionLabel != null) {
		CaptionLabel.E(true);
		CaptionLabel.a(StringResources.StringTable.GetString334());
		CaptionLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		CaptionLabel.b(1.0F, 1.0F);
		CaptionLabel.A(Palette.ByH);
	}
	else {
		ok = false;
	}
	HintLabel = panel.Bm().A(
		StringResources.StringTable.bku(), 
		CardGame.TextBox.Slot.Slot2, 
		StringResources.StringTable.Mq(), 
		StringResources.StringTable.bkV(), 
		45.0F, 
		260.0F, 
		220.0F, 
		35.0F
	);
	if (HintLabel != null) {
		HintLabel.E(true);
		HintLabel.a(StringResources.StringTable.GetString334());
		HintLabel.B(0.0F, 0.0F, 0.0F, 0.8F);
		HintLabel.b(1.0F, 1.0F);
		HintLabel.A(Palette.Byh);
	}
	else {
		ok = false;
	}
	// Shares the last row with HintLabel. Its 270 + 320 ends at 590.
	FirstButton = panel.Bm().A(
		StringResources.StringTable.bkv(), 
		StringResources.StringTable.Lv(), 
		StringResources.StringTable.GetString200(), 
		270.0F, 
		260.0F, 
		320.0F, 
		35.0F
	);
	if (FirstButton != null) {
		FirstButton.E(true);
		FirstButton.a(StringResources.StringTable.GetString334());
		FirstButton.B(0.0F, 0.0F, 0.0F, 0.8F);
		FirstButton.b(1.0F, 1.0F);
		((CardGame.TextBox)FirstButton).A(Palette.ByH);
	}
	else {
		ok = false;
	}

	if (ok == false) {
		global::App.Packing.Logger.h(StringResources.StringTable.BwW());
		return false;
	}

	return true;
}

/// <summary>
/// Nulls RootNode, MainPanel and all twenty-one control fields, but not _layout or aJR. This is the
/// only method that resets the desktop-only fields together with TopLabel and TopButton. Both
/// constructors call it before Attach.
/// </summary>
public override void ClearControls() {
	RootNode = null;
	MainPanel = null;
	HeaderLabel = null; TitleLabel = null; ValueLabel = null; SubtitleLabel = null; DetailLabel = null; 
	NoteLabel = null; StatusLabel = null; FooterLabel = null; CaptionLabel = null; HintLabel = null; 
	FirstButton = null; SecondLabel = null; ThirdLabel = null; ThirdValueLabel = null; FourthLabel = null; 
	FourthValueLabel = null; SecondButton = null; FifthLabel = null; ThirdButton = null; TopLabel = null; 
	TopButton = null;
}

}

}
