/*
 * Drives the heads-up layer drawn over a card table. Build creates the widgets: a row holding a
 * menu button, a clock, a secondary label and two icons, or, during the scoring phase, a ten-slot
 * button bar under the menu button. Relayout positions and styles them, and UpdateLayout,
 * UpdateOpacity and the two label refreshers all stop early while the widget fields are null, that
 * is, before Build runs or after ResetState. OnUpdate fades Alpha, refreshes the clock and
 * secondary label on timers, and carries out the single pendingAction that the menu route handlers
 * store.
 */
using System;
using System.Collections.Generic;
using App.Chat;
using App.Display;
using App.Layouts;
using App.Packing;
using CardGame;
using CardGame2;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;
using StringResources;
using TextBox = CardGame.TextBox;
using LayoutBuilder = CardGame.LayoutBuilder;

namespace App.Layouts2;

public class GameHudScreen : ScreenBase {
	/// <summary>
	/// BlackColour is applied to the menu button while the pointer is over it. GreyColour is
	/// applied when it is not, and to the labels in the non-compact layout.
	/// </summary>
	public static readonly Engine.ColourRGB BlackColour = new ColourRGB(0.0f, 0.0f, 0.0f);
	public static readonly Engine.ColourRGB GreyColour = new ColourRGB(0.2f, 0.2f, 0.2f);

	private readonly MainScreen mainScreen;
	private readonly TableController table;
	private readonly TextLine menuText;
	private TextBox menuButton;
	private TextBox secondaryLabel;
	private TextBox clockLabel;
	private TextBox primaryIcon;
	private TextBox overlayIcon;
	private TextBox hoverBox;
	private TextBox barBackground;
	private TextBox[] barButtons;
	/// <summary>
	/// Set by OnPointerMove from the menu button's rectangle, and read by UpdateOpacity to pick the
	/// button colour.
	/// </summary>
	private bool hovered;
	/// <summary>
	/// visible is the fade target that OnUpdate moves Alpha toward. compactMode is fixed by each
	/// call to Build.
	/// </summary>
	private bool visible, compactMode;
	/// <summary>
	/// shownAt is the mainScreen.yl time of the last Show, or 0. hideAt is the time of a deferred
	/// Hide, and 0 means none is scheduled.
	/// </summary>
	private double shownAt;
	private double hideAt;
	/// <summary>
	/// Fade level from 0 to 1, clamped by OnUpdate. It only scales opacity outside compact mode.
	/// </summary>
	public float Alpha;
	/// <summary>
	/// Next mainScreen.yl times at which the secondary label and the clock may refresh. A value of
	/// 0 lets the next call through.
	/// </summary>
	private double nextSecondaryUpdate;
	private double nextClockUpdate;
	private EventRouter eventRouter;
	/// <summary>
	/// Written by the route handlers and consumed once, then cleared, by the next OnUpdate.
	/// </summary>
	private ScreenAction? pendingAction;
	/// <summary>
	/// Defaults to 640x480. In compact mode UpdateLayout replaces it with the area above the menu
	/// button, and ScalePoint uses its height.
	/// </summary>
	private IDimension viewport;

	public float GetAlpha() {
		return this.Alpha;
	}

	/// <summary>
	/// Starts visible and fully opaque, with both refresh times at 0 so the first label updates are
	/// not throttled.
	/// </summary>
	public GameHudScreen(TableController table, FlowController flow, ActionArgs args) : base(flow, args) {
		this.table = table;
		this.mainScreen = this.table.A();
		this.visible = true;
		this.shownAt = 0.0;
		this.hideAt = 0.0;
		this.Alpha = 1f;
		this.nextSecondaryUpdate = 0.0;
		this.nextClockUpdate = 0.0;
		this.menuText = new TextLine(StringTable.BZI());
		this.viewport = new IDimension(0, 0, 640, 480);
	}

	public override ScreenBase.ScreenOptions GetOptions() {
		return new ScreenBase.ScreenOptions {
			bqr = StringTable.Mq(),
			bqp = 1,
			bqQ = 2,
			bqP = false
		};
	}

	internal bool IsCompactMode() {
		return this.compactMode;
	}

	/// <summary>
	/// Returns false when a grid cell or button cannot be created. When G().H().i() is true it
	/// returns true with nothing built, so menuButton stays null and the layout and opacity methods
	/// do nothing.
	/// </summary>
	public override bool Build(LayoutBuilder builder) {
		ButtonBinder binder = new ButtonBinder();
		binder.owner = this;
		// Because the early return below fires whenever that check is true, any layout actually
		// built is compact exactly when the table is in its scoring phase.
		this.compactMode = this.table.IsScoringPhase() && !this.table.G().H().i();
		if (this.table.G().H().i()) {
			return true;
		}
		MainMenuScreen.LayoutMetrics layout = MainMenuScreen.GetLayout((DeviceProfile)this.mainScreen);
		PageRequest.LayoutMetrics metrics = base.I().M();
		// num is the row height and num2 the element width. For example, when V() is false and bLq
		// is 30, the height is 35.
		float num = AppEnvironment.V() ? layout.RowHeight * 0.9f : metrics.bLq + 5f;
		float num2 = AppEnvironment.V() ? metrics.bLQ * 0.9f : metrics.bLQ * 1.1f;
		float num3 = 3f;
		// Every entry is 2, so the margin is 2 for any layout index. The index from
		// DeviceProfile.A must still fall in 0..4.
		float num4 = (new float[]{
			2f,
			2f,
			2f,
			2f,
			2f
		})[(int)((DeviceProfile)this.mainScreen).A(DeviceProfile.Layout.Unset)];
		// Row height plus 3 above and below. For example, num 35 gives a row of 41.
		float num5 = num + num3 + num3;
		builder.A(0f, num4);
		builder.b(0f);
		builder.a(0, 1f);
		builder.b(0, 1f);
		builder.B(1, num5);
		bool flag = this.table.IsAutoPlayOn();
		int num6 = 1;
		LayoutBuilder cM;
		int num7 = -1;
		int num8 = -1;
		int num9 = -1;
		int num10 = -1;
		// Compact columns are handed out left to right. With auto-play on: icons 0, column 1 left
		// empty, secondary 2, clock 3, menu 4, giving five columns. With auto-play off: column 0
		// is left empty, then secondary 1, clock 2, menu 3, giving four columns.
		if (this.IsCompactMode()) {
			int num11 = 0;
			int iconColumn;
			if (flag) {
				iconColumn = num11;
				num11 = iconColumn + 1;
			} else {
				iconColumn = -1;
			}
			num7 = iconColumn;
			num11++;
			num9 = num11++;
			num10 = num11++;
			num8 = num11++;
			cM = builder.A(0, num6, num11, 1, null);
			if (cM == null) {
				return false;
			}
			// Equal weight 1 for each column gives them equal widths.
			for (int i = 0; i < cM.A(); i++) {
				cM.a(i, 1f);
			}
			Engine.ColourRGBA? value = null;
			// The tint is used only when V() is true and C() is below 1. Otherwise value stays
			// null.
			if (AppEnvironment.V() && this.table.G().I().C() < 1f) {
				value = new ColourRGBA?(Engine.ColourRGBA.B(this.table.G().I().C()));
			}
			cM.A(this.table.GetHeartsRules().aA(), new Engine.TexCoords?(new Engine.TexCoords(0f, 0.375f, 1f, 0.5f)), new ActionCooldown.GlyphAnchor?(new ActionCooldown.GlyphAnchor(5f, 0f, 0.015f, 0f, true)), value, true, new Engine.Margin?(new Engine.Margin(0f, num4)));
		} else {
			// Fixed columns outside compact mode: icons 0, clock 1, secondary 2, menu 3.
			cM = builder.A(0, num6, 4, 1, null);
			if (cM == null) {
				return false;
			}
			for (int j = 0; j < cM.A(); j++) {
				cM.a(j, 1f);
			}
			num8 = 3;
		}

		binder.topLayoutKey = StringTable.Lv();
		binder.bottomLayoutKey = StringTable.aKW();
		binder.elementOptions = new LayoutBuilder.ElementOptions {
			bQu = new float?(num2),
			bQV = new float?(num)
		};
		// Failed starts true, and AddButton sets it false whenever a cell or button cannot be
		// made. The check after all buttons are added therefore returns false when Failed is
		// false.
		binder.Failed = true;
		// Its changed handler is SubscribeEvents, which rebuilds the menu's route entries.
		this.menuButton = binder.AddButton(cM, num8, StringTable.BZI(), new TextBox.ChangedHandler(this.SubscribeEvents), 0);
		if (!this.table.IsScoringPhase()) {
			// Both icons go in the same column and are created only with auto-play on or outside
			// compact mode.
			if (flag || !this.IsCompactMode()) {
				this.primaryIcon = binder.AddButton(cM, this.IsCompactMode() ? num7 : 0, StringTable.GetString276(), null, 0);
				this.primaryIcon.A(new TextBox.ReadyHandler(binder.OnPrimaryIconClick), false);
				this.overlayIcon = binder.AddButton(cM, this.IsCompactMode() ? num7 : 0, StringTable.GetString17(), null, 0);
				this.overlayIcon.A(HudRenderer.StdOverlay.Face);
				this.overlayIcon.A(new TextBox.ReadyHandler(binder.OnOverlayClick), false);
			}
			this.clockLabel = binder.AddButton(cM, this.IsCompactMode() ? num10 : 1, StringTable.bkS(), new TextBox.ChangedHandler(this.AnnounceClock), 0);
			this.secondaryLabel = binder.AddButton(cM, this.IsCompactMode() ? num9 : 2, StringTable.bmh(), new TextBox.ChangedHandler(this.AnnounceSecondaryLabel), 0);
			if (this.IsCompactMode()) {
				this.clockLabel?.D(StringTable.BbN());
				this.secondaryLabel?.D(StringTable.BbN());
			}
		} else if (!this.table.G().H().i()) {
			LayoutBuilder cM2 = cM.A(1, 0, 1, 1, null);
			if (cM2 == null) {
				return false;
			}
			// The bar has ten slots in one row. Index 3 is the progress text, and indexes 7-9 are
			// registered with the rules object below.
			int num12 = 10;
			LayoutBuilder cM3 = cM2.A(0, 0, num12, 1, null);
			if (cM3 == null) {
				return false;
			}
			// Margins of 2 are added only when mainScreen.F returns false.
			if (!this.mainScreen.F(DeviceProfile.Layout.Unset)) {
				cM3.B(2f);
				cM3.b(2f);
			}
			// A translucent white background with alpha 0.3, sized and stretched later by
			// UpdateLayout.
			this.barBackground = cM3.A(StringTable.ayT(), new ColourRGBA?(new ColourRGBA(1f, 1f, 1f, 0.3f)), false, null);
			binder.elementOptions = new LayoutBuilder.ElementOptions {
				bQV = new float?(num)
			};
			this.barButtons = new TextBox[num12];
			// On V() each of slots 7-9 gets its own label. Otherwise all three share the bmJ
			// string.
			string buttonStyle = AppEnvironment.V() ? StringTable.Bie() : StringTable.aKW();
			string progressLabel = AppEnvironment.V() ? StringTable.bmi() : StringTable.bmI();
			string slotSevenLabel = AppEnvironment.V() ? StringTable.Bmj() : StringTable.bmJ();
			string slotEightLabel = AppEnvironment.V() ? StringTable.BmL() : StringTable.bmJ();
			string slotNineLabel = AppEnvironment.V() ? StringTable.Bmm() : StringTable.bmJ();
			this.barButtons[0] = cM3.A(0, 0, StringTable.bmj(), new TextBox.ChangedHandler(binder.SelectModeOne), StringTable.Lv(), StringTable.GetString334(), buttonStyle, null, false, false,
				binder.elementOptions)?.bQs;
			this.barButtons[1] = cM3.A(1, 0, StringTable.bmK(), new TextBox.ChangedHandler(binder.SelectModeTwo), StringTable.Lv(), StringTable.GetString334(), buttonStyle, null, false, false,
				binder.elementOptions)?.bQs;
			this.barButtons[2] = cM3.A(2, 0, StringTable.aES(), new TextBox.ChangedHandler(binder.SelectModeThree), StringTable.Lv(), StringTable.GetString334(), buttonStyle,
				null, false, false, binder.elementOptions)?.bQs;
			// This slot gets no changed handler. Its text comes only from SetProgressText.
			this.barButtons[3] = cM3.A(3, 0, progressLabel, StringTable.Mq(), StringTable.GetString334(),
				buttonStyle, null, null, binder.elementOptions)?.bQs;
			this.barButtons[4] = cM3.A(4, 0, StringTable.aOY(), new TextBox.ChangedHandler(binder.SelectModeFour), StringTable.Lv(), StringTable.GetString334(), buttonStyle,
				null, false, false, binder.elementOptions)?.bQs;
			this.barButtons[5] = cM3.A(5, 0, StringTable.bmk(), new TextBox.ChangedHandler(binder.SelectModeFive), StringTable.Lv(), StringTable.GetString334(), buttonStyle,
				null, false, false, binder.elementOptions)?.bQs;
			this.barButtons[6] = cM3.A(6, 0, StringTable.bmL(), new TextBox.ChangedHandler(binder.SelectModeSix), StringTable.Lv(), StringTable.GetString334(), buttonStyle,
				null, false, false, binder.elementOptions)?.bQs;
			this.barButtons[7] = cM3.A(7, 0, slotSevenLabel, new TextBox.ChangedHandler(binder.SetSlotSeven), StringTable.Lv(), StringTable.GetString334(), buttonStyle,
				null, false, false, binder.elementOptions)?.bQs;
			this.barButtons[8] = cM3.A(8, 0, slotEightLabel, new TextBox.ChangedHandler(binder.SetSlotEight), StringTable.Lv(), StringTable.GetString334(),
				buttonStyle, null, false, false, binder.elementOptions)?.bQs;
			this.barButtons[9] = cM3.A(9, 0, slotNineLabel, new TextBox.ChangedHandler(binder.SetSlotNine), StringTable.Lv(), StringTable.GetString334(), buttonStyle,
				null, false, false, binder.elementOptions)?.bQs;

			// Registers slots 7, 8 and 9 with the rules with false. Their own handlers later pass
			// the same buttons back with true.
			this.table.GetHeartsRules().A(this.barButtons[7], false);
			this.table.GetHeartsRules().a(this.barButtons[8], false);
			this.table.GetHeartsRules().B(this.barButtons[9], false);
			this.barButtons[3].A(HudRenderer.TextureIds.TextEdit);
			this.barButtons[3].q();
			// A count of 0 selects the fallback string rather than a numbered one.
			this.SetProgressText(0, 0);
			// Every slot is given 0.6 through n(float), the call UpdateOpacity uses to set
			// opacity. Null slots are skipped.
			foreach (TextBox ce in this.barButtons) {
				ce?.n(0.6f);
			}
		}

		if (!binder.Failed) {
			return false;
		}
		this.table.IsAutoPlayOn();
		if (AppEnvironment.V()) {
			// Foreground tint is White.B(1 - C()). For example, C() of 0.8 passes 0.2. At C() of 1
			// or above, only the player panel tint is cleared.
			if (this.table.G().I().C() < 1f) {
				ColourRGB? colourRGB = Engine.Colour.White.B(1f - this.table.G().I().C());
				this.menuButton?.a(colourRGB);
				this.primaryIcon?.a(colourRGB);
				this.overlayIcon?.a(colourRGB);
				this.clockLabel?.a(colourRGB);
				this.secondaryLabel?.a(colourRGB);
				this.table.GetPlayerPanel()?.C()?.A(colourRGB);
			} else {
				this.table.GetPlayerPanel()?.C()?.A((ColourRGB?)null);
			}
		}
		return true;
	}

	/// <summary>
	/// Calls b(false) on every text box in the panel's Bm().aJI. Only when auto-play is on does it
	/// then call the HUD's h().A.
	/// </summary>
	public override void OnDataChanged(object sender) {
		foreach (TextBox ce in base.A(true).Bm().aJI) {
			ce.b(false);
		}
		if (!this.table.IsAutoPlayOn()) {
			return;
		}
		this.table.GetHud()?.h()?.A(null, null, null, null, true);
	}

	/// <summary>
	/// Order matters: positions first, then text, then opacity, then forced label refreshes that
	/// bypass both timers.
	/// </summary>
	public override void Relayout() {
		this.UpdateLayout();
		this.ApplyTextStyle();
		this.UpdateOpacity();
		this.UpdateSecondaryLabel(true);
		this.UpdateClock(true);
	}

	/// <summary>
	/// Compact mode packs the row and shrinks the bar. Otherwise labels are placed in the corners
	/// and icons are sized around the menu button.
	/// </summary>
	private void UpdateLayout() {
		if (this.menuButton == null) {
			return;
		}
		// Clears the card-passing offset. It is set again below only when two labels share the top
		// row.
		this.table.GetCardPassing().A(null);
		if (this.IsCompactMode()) {
			this.UpdateOpacity();
			// The compact viewport spans the full width and ends 6 units above the menu button's
			// aF coordinate. The deck is drawn in that area.
			this.viewport = this.mainScreen.Yo.d(0, 0, ((DeviceProfile)this.mainScreen).k().W, (int)this.menuButton.aF() - 6);
			this.table.GetDeck().A(this.viewport);
			// Only widgets whose n() reports true are packed, plus any hover box. The menu button
			// is always added last.
			List<TextBox> list = new List<TextBox>();
			if (this.primaryIcon?.n() ?? false) {
				list.Add(this.primaryIcon);
			}
			if (this.overlayIcon?.n() ?? false) {
				list.Add(this.overlayIcon);
			}
			if (this.clockLabel?.n() ?? false) {
				list.Add(this.clockLabel);
			}
			if (this.secondaryLabel?.n() ?? false) {
				list.Add(this.secondaryLabel);
			}
			if (this.hoverBox != null) {
				this.hoverBox.N();
				list.Add(this.hoverBox);
			}
			list.Add(this.menuButton);
			float num2;
			float num3 = num2 = 10f;
			// Both side margins are 10. ListUtil picks the elements that get d(10) and g(width -
			// 10) before the panel arranges the list.
			ListUtil.A(list, true).d(num3);
			ListUtil.a(list, true).g(this.mainScreen.YO.a().W - num2);
			base.A(true).A(list, true, false, null);
			this.hoverBox?.at();
		} else {
			bool showSecondary = this.table.GetRoundData(true).btx.bTL;
			bool showClock = this.IsClockShown();
			// Per-layout side margin indexed by DeviceProfile.A, for example 7 for index 1. The
			// vertical gap num5 is 5.
			float num4 = (new float[]{
				3f,
				7f,
				5f,
				8f,
				6f
			})[(int)((DeviceProfile)this.mainScreen).A(DeviceProfile.Layout.Unset)];
			float num5 = 5f;
			// Methods d and g set left and right positions, E sets the top, and aG reads the
			// bottom. The menu button is right-aligned and the labels start at the left.
			this.menuButton.g(this.mainScreen.YO.a().W - num4);
			this.clockLabel?.d(num4);
			this.clockLabel?.E(num5);
			if (this.secondaryLabel != null) {
				this.secondaryLabel.d(num4);
				this.secondaryLabel.E((this.clockLabel?.n() ?? false) ? (this.clockLabel.aG() + num5) : num5);
			}
			if (this.hoverBox != null) {
				this.hoverBox.a(this.menuButton.x());
				this.hoverBox.f(num4);
			}
			List<TextBox> list2 = new List<TextBox>();
			// Both labels first take the menu button's bounds, and are then placed according to
			// which of them are shown.
			this.clockLabel?.a(this.menuButton.x());
			this.secondaryLabel?.a(this.menuButton.x());
			if (showClock && this.clockLabel != null) {
				list2.Add(this.clockLabel);
			}
			if (showSecondary && this.secondaryLabel != null) {
				list2.Add(this.secondaryLabel);
			}
			// Without auto-play and without a hover box, visible labels stack at the left, the
			// second 5 below the first.
			if (!this.table.IsAutoPlayOn() && this.hoverBox == null) {
				if (list2.Count >= 1) {
					list2[0].d(num4);
				}
				if (list2.Count >= 2) {
					list2[1].d(num4);
					list2[1].E(list2[0].aG() + num5);
				}
			} else {
				// With auto-play or a hover box, one label sits at the top left. Two labels split
				// across the top, and card passing is pushed to 5 below the second.
				if (list2.Count == 1) {
					list2[0].d(num4);
					list2[0].E(num5);
				}
				if (list2.Count == 2) {
					list2[0].d(num4);
					list2[0].E(num5);
					list2[1].g(this.mainScreen.YO.a().W - num4);
					list2[1].E(num5);
					this.table.GetCardPassing().A(list2[1].aG() + 5f);
				}
			}
		}
		// The bar shrinks only when F() is true and the background is wider than the space left.
		// For example, width 640, menu af 630 and ad 60 give num6 10 and num7 640 - 120 - 40 =
		// 480, so a 600-wide background scales by 0.8.
		if (this.compactMode) {
			if (this.barBackground != null && this.barButtons != null) {
				if (this.mainScreen.F(DeviceProfile.Layout.Unset) && this.menuButton != null) {
					float num6 = ((DeviceProfile)this.mainScreen).M().W - this.menuButton.af();
					float num7 = ((DeviceProfile)this.mainScreen).M().W - this.menuButton.ad() * 2f - num6 * 4f;
					if (this.barBackground.ad() > num7) {
						float num8 = num7 / this.barBackground.ad();
						this.barBackground.e(this.barBackground.ad() * num8);
						float num9 = this.barBackground.ac();
						TextBox[] array = this.barButtons;
						// Each button is shrunk by the same factor and placed right after the
						// previous one, starting at the background's ac().
						foreach (TextBox ce in array) {
							ce.d(num9);
							ce.e(ce.ad() * num8);
							num9 += ce.ad();
						}
						base.A(true)?.A(this.barButtons, true, false);
						// The background then stretches from 5 before the first button to 5 past
						// the last one.
						this.barBackground.d(this.barButtons[0].ae() - 5f);
						this.barBackground.aa(CardListUtil.A(this.barButtons, true, true).af() + 5f);
					}
				}
				this.barBackground.Cs();
				Panel ck = base.A(true);
				if (ck == null) {
					return;
				}
				ck.A(this.barButtons, true, false);
				return;
			}
		} else {
			// The labels are greyed before the auto-play branch decides whether the icons stay.
			ColourRGB? value = GreyColour;
			this.clockLabel?.A(value);
			this.secondaryLabel?.A(value);
			if (this.table.IsAutoPlayOn()) {
				if (this.primaryIcon != null && this.overlayIcon != null && this.menuButton != null) {
					if (!this.IsCompactMode()) {
						// The icon widths come from Board tables indexed by layout. On V() they
						// are cut to 75% and 50%.
						float num10 = Board.Hy[(int)((DeviceProfile)this.mainScreen).A(DeviceProfile.Layout.Unset)];
						float num11 = Board.HZ[(int)((DeviceProfile)this.mainScreen).A(DeviceProfile.Layout.Unset)];
						if (AppEnvironment.V()) {
							num10 *= 0.75f;
							num11 *= 0.5f;
						}
						this.primaryIcon.a(this.menuButton.x());
						this.primaryIcon.d(((DeviceProfile)this.mainScreen).M().COc - this.menuButton.af());
						// The primary icon loses num10 + num11 of width. The overlay takes num10
						// and sits num11 to the right of the primary.
						this.primaryIcon.e(this.primaryIcon.ad() - (num10 + num11));
						this.overlayIcon.e(num10);
						this.overlayIcon.d(this.primaryIcon.af() + num11);
						this.GetBoard(true)?.C(this.primaryIcon);
					}
				} else {
					Logger.M(null);
				}
				// If the clock or the secondary label sits near the top-left (ac and aD below
				// 100), the board element is pushed to 5 below it. Otherwise its offset is
				// cleared.
				if ((this.clockLabel?.n() ?? false) && this.clockLabel.ac() < 100f && this.clockLabel.aD() < 100f) {
					this.table.GetHud()?.H()?.i()?.A(this.clockLabel.aG() + 5f);
					return;
				}
				if ((this.secondaryLabel?.n() ?? false) && this.secondaryLabel.ac() < 100f && this.secondaryLabel.aD() < 100f) {
					this.table.GetHud()?.H()?.i()?.A(this.secondaryLabel.aG() + 5f);
					return;
				}
				this.table.GetHud()?.H()?.i()?.A(null);
				return;
			} else {
				// Without auto-play the icons are removed from the panel and the fields nulled.
				// Only a later Build recreates them.
				if (this.primaryIcon != null && this.overlayIcon != null) {
					base.A(true).Bm().a(this.primaryIcon);
					base.A(true).Bm().a(this.overlayIcon);
					this.primaryIcon = null;
					this.overlayIcon = null;
				}
			}
		}
	}

	/// <summary>
	/// Forces both labels to refresh, then copies menuText's COL onto the menu button.
	/// </summary>
	public void ApplyTextStyle() {
		if (this.menuButton == null) {
			return;
		}
		this.UpdateSecondaryLabel(true);
		this.UpdateClock(true);
		this.menuButton.B(this.menuText?.COL);
	}

	/// <summary>
	/// Works only while the flow reports j() with state bsR. Otherwise it logs and returns null.
	/// The hover box is created once at 20x20, matched to the menu button's bounds and laid out,
	/// and its final bounds are returned.
	/// </summary>
	internal Dimension? GetHoverBounds() {
		if (!base.i().j() || base.i().h() != FlowController.bsR) {
			Logger.M(null);
			return null;
		}
		if (this.menuButton == null) {
			return null;
		}
		if (this.hoverBox == null) {
			Panel ck = base.A(true);
			this.hoverBox = ck?.Bm()?.A(StringTable.bml(), StringTable.LJ(), new Dimension(0f, 0f, 20f, 20f), StringTable.Lv());
			this.hoverBox.at();
		}
		this.hoverBox.a(this.menuButton.x());
		this.Relayout();
		return new Dimension?(this.hoverBox.x());
	}

	/// <summary>
	/// Same flow guard as GetHoverBounds. Removes the hover box from the panel and lays out again
	/// without it.
	/// </summary>
	internal void RemoveHoverBox() {
		if (!base.i().j() || base.i().h() != FlowController.bsR) {
			Logger.M(null);
			return;
		}
		if (this.hoverBox == null) {
			return;
		}
		base.A(true)?.Bm()?.a(this.hoverBox);
		this.hoverBox = null;
		this.Relayout();
	}

	/// <summary>
	/// The menu button stays shown in compact mode, with bTm off, or while Alpha is above 0. The
	/// effective opacity is base times Alpha outside compact mode. For example, bTm on gives base
	/// 0.75, and Alpha 0.5 gives 0.375.
	/// </summary>
	private void UpdateOpacity() {
		if (!base.i().j() || base.i().h() != FlowController.bsR) {
			return;
		}
		if (this.menuButton == null) {
			return;
		}
		this.menuButton.B(this.IsCompactMode() || !this.table.GetRoundData(true).btx.bTm || this.Alpha > 0f);
		this.clockLabel?.B(this.IsClockShown());
		this.secondaryLabel?.B(this.table.GetRoundData(true).btx.bTL);
		float num = this.GetBaseOpacity();
		float num2 = (this.IsCompactMode() ? num : (num * this.Alpha));
		this.menuButton.n(num2);
		this.clockLabel?.n(num2);
		this.secondaryLabel?.n(num2);
		this.table.GetPlayerPanel()?.A(num2);
		this.primaryIcon?.n(num2);
		this.overlayIcon?.n(num2);
		if (this.hovered) {
			this.menuButton.A(BlackColour);
		} else {
			this.menuButton.A(GreyColour);
		}
		this.table.GetCardPassing().a();
	}

	/// <summary>
	/// The clock is never shown in the scoring phase, and otherwise only when bTM is at least 1.
	/// </summary>
	private bool IsClockShown() {
		if (this.table.IsScoringPhase()) {
			return false;
		}
		return this.table.GetRoundData(true).btx.bTM >= 1;
	}

	/// <summary>
	/// The base is 1 in compact mode, 0.75 when bTm is on, and otherwise bTn from the round data.
	/// </summary>
	private float GetBaseOpacity() {
		if (this.IsCompactMode()) {
			return 1f;
		}
		if (this.table.GetRoundData(true).btx.bTm) {
			return 0.75f;
		}
		return this.table.GetRoundData(true).btx.bTn;
	}

	public bool CanClose() {
		return true;
	}

	public void OnShown() {
	}

	/// <summary>
	/// ApplyViewport hands the stored viewport to mainScreen.Yo, and ClearViewport calls Yo.aS.
	/// Both do nothing outside compact mode or before Build.
	/// </summary>
	public void ApplyViewport() {
		if (!this.IsCompactMode()) {
			return;
		}
		if (this.menuButton == null) {
			return;
		}
		this.mainScreen.Yo.A(this.viewport);
	}

	public void ClearViewport() {
		if (!this.IsCompactMode()) {
			return;
		}
		if (this.menuButton == null) {
			return;
		}
		this.mainScreen.Yo.aS();
	}

	/// <summary>
	/// Only when bTm is on does Alpha move: up at 2 per Yv while visible in state bRz, down at 1
	/// per Yv otherwise. With Yv of 0.016, a fade-in takes about 32 frames and a fade-out about 63.
	/// </summary>
	public override void OnUpdate() {
		bool flag = false;
		if (this.table.GetRoundData(true).btx.bTm && this.visible && this.table.GetState() == TableController.TableState.bRz) {
			if (this.Alpha < 1f) {
				this.Alpha += 2f * this.mainScreen.Yv;
				if (this.Alpha > 1f) {
					this.Alpha = 1f;
				}
				flag = true;
			}
		} else if (this.table.GetRoundData(true).btx.bTm && this.Alpha > 0f) {
			this.Alpha -= 1f * this.mainScreen.Yv;
			if (this.Alpha <= 0f) {
				this.Alpha = 0f;
			}
			flag = true;
		}
		this.UpdateClock(false);
		this.UpdateSecondaryLabel(false);
		// Carries out a Hide that an earlier Hide(false) deferred.
		if (this.hideAt > 0.0 && this.visible && this.mainScreen.yl > this.hideAt) {
			this.Hide(true);
		}
		if (flag) {
			this.UpdateOpacity();
		}
		// The stored action runs after the fade and label work. It is cleared even when the value
		// matches no case.
		if (this.pendingAction == null) {
			return;
		}
		switch (this.pendingAction.Value) {
			case ScreenAction.Close:
				this.PerformClose();
				break;
			case ScreenAction.Pause:
				this.PerformPause();
				break;
			case ScreenAction.Exit:
				this.PerformExit();
				break;
			case ScreenAction.ActivateBar:
				this.PerformActivateBar();
				break;
			case ScreenAction.DeactivateBar:
				this.PerformDeactivateBar();
				break;
			case ScreenAction.Reset:
				this.PerformReset();
				break;
			case ScreenAction.Retry:
				this.PerformRetry();
				break;
			default:
				Logger.o(null);
				break;
		}
		this.pendingAction = null;
	}

	/// <summary>
	/// Throttled to one refresh per 1.0 of mainScreen.yl unless forced. The text changes only when
	/// GetDialogs().A(force) is true and the call is forced or bTL is set, but the timer always
	/// advances.
	/// </summary>
	public void UpdateSecondaryLabel(bool force = false) {
		if (!force && this.nextSecondaryUpdate != 0.0 && this.mainScreen.yl < this.nextSecondaryUpdate) {
			return;
		}
		if (this.secondaryLabel == null) {
			// No secondary label exists in the scoring phase, so its absence is logged only
			// outside that phase.
			if (!this.table.IsScoringPhase()) {
				Logger.R(null);
			}
			return;
		}
		if (this.table.GetDialogs().A(force) && (force || this.table.GetRoundData(true).btx.bTL)) {
			this.secondaryLabel.A(this.table.GetDialogs().c()?.COL);
		}
		this.nextSecondaryUpdate = this.mainScreen.yl + 1.0;
	}

	/// <summary>
	/// Unforced calls require the clock to be shown and run at most every 60.0 of mainScreen.yl.
	/// </summary>
	private void UpdateClock(bool force = false) {
		if (!force && !this.IsClockShown()) {
			return;
		}
		if (!force && this.nextClockUpdate != 0.0 && this.mainScreen.yl < this.nextClockUpdate) {
			return;
		}
		if (this.clockLabel == null) {
			if (!this.table.IsScoringPhase()) {
				Logger.R(null);
			}
			return;
		}
		DateTime now = DateTime.Now;
		int num = now.Hour;
		int num2 = now.Minute;
		// Converts to 12-hour time from the local clock. Hour 13 gives 1, hour 0 gives 12, and
		// hour 12 stays 12.
		if (num > 12) {
			num -= 12;
		}
		if (num == 0) {
			num = 12;
		}
		this.clockLabel.A(string.Format(StringTable.BEh(), num, num2));
		this.nextClockUpdate = this.mainScreen.yl + 60.0;
	}

	/// <summary>
	/// With bTm on, a non-immediate Show only sets visible and lets OnUpdate fade in. Otherwise
	/// Alpha jumps to 1. Any pending hide is cancelled.
	/// </summary>
	public void Show(bool immediate) {
		if (this.table.GetRoundData(true).btx.bTm) {
			this.visible = true;
			if (immediate) {
				this.Alpha = 1f;
				this.UpdateOpacity();
			}
		} else {
			this.visible = true;
			this.Alpha = 1f;
			this.UpdateOpacity();
		}
		this.shownAt = this.mainScreen.yl;
		this.hideAt = 0.0;
		this.table.GetCardPassing().a();
	}

	/// <summary>
	/// A non-immediate Hide within 2.0 of the last Show is deferred. For example, shown at 10 and
	/// hidden at 11 gives hideAt 13, which OnUpdate acts on.
	/// </summary>
	public void Hide(bool immediate) {
		if (!immediate && this.mainScreen.yl < this.shownAt + 2.0) {
			this.hideAt = this.mainScreen.yl + 2.0;
			return;
		}
		// Only with bTm does hiding clear visible for a fade-out. Without it the HUD stays fully
		// shown.
		if (this.table.GetRoundData(true).btx.bTm) {
			this.visible = false;
			this.table.GetCardPassing().a();
		} else {
			this.visible = true;
			this.Alpha = 1f;
			this.UpdateOpacity();
		}
		this.shownAt = 0.0;
		this.hideAt = 0.0;
	}

	public bool IsVisible() {
		return this.visible;
	}

	public override void OnEvent(InputEvent message) {
	}

	/// <summary>
	/// Ignored on V() and before Build. With bTm on, only the corners outside x 85..555 and y
	/// 35..445 show the HUD: (50, 20) shows it and (50, 200) hides it.
	/// </summary>
	public void OnPointerMove(float x, float y) {
		if (!AppEnvironment.V() && this.menuButton != null) {
			if (this.table.GetRoundData(true).btx.bTm) {
				if ((x < 85f || x > 555f) && (y < 35f || y >= 445f)) {
					this.Show(false);
				} else {
					this.Hide(false);
				}
			}
			// Hover tracking runs only while the menu button can be seen, and UpdateOpacity is
			// called only when the hover state flips.
			if (!this.table.GetRoundData(true).btx.bTm || this.Alpha > 0f) {
				if (ba.A(x, y, in this.menuButton.aGS)) {
					if (!this.hovered) {
						this.hovered = true;
						this.UpdateOpacity();
					}
				} else if (this.hovered) {
					this.hovered = false;
					this.UpdateOpacity();
				}
			}
		}
	}

	/// <summary>
	/// In compact mode Y is divided by viewport height over screen height. For example, 400 over
	/// 480 turns y 200 into 240.
	/// </summary>
	public void ScalePoint(ref Vector2 point) {
		if (!this.IsCompactMode()) {
			return;
		}
		float num = this.viewport.H / (float)this.mainScreen.YO.A().H;
		point.Y /= num;
	}

	private Board GetBoard(bool logMissing = true) {
		Board board = this.table.GetHud()?.H();
		if (board == null) {
			if (logMissing) {
				Logger.R(null);
			}
			return null;
		}
		return board;
	}

	/// <summary>
	/// Replaces any earlier router, calling its A() first when a() reports true. Pause, reset and
	/// close are always added. Retry, exit and the bar pair depend on the phase, the rules and
	/// auto-play.
	/// </summary>
	internal void SubscribeEvents() {
		if (this.eventRouter != null) {
			if (this.eventRouter.a()) {
				Logger.S(null);
				this.eventRouter?.A();
			}
			this.eventRouter = null;
		}
		this.eventRouter = new EventRouter();
		this.eventRouter.A(StringTable.bmM(), new EventRouter.RouteHandler(this.OnPauseSelected), false);
		this.eventRouter.A(StringTable.blh(), new EventRouter.RouteHandler(this.OnResetSelected), false);
		if (this.table.GetHeartsPhase() == HeartsRules.Mode.Single || this.table.IsAutoPlayOn()) {
			if (!this.table.IsPhaseActive()) {
				this.eventRouter.A(StringTable.bmm(), new EventRouter.RouteHandler(this.OnRetrySelected), false);
			}
		}
		if (!this.table.GetHeartsRules().ad()) {
			this.eventRouter.A(StringTable.bbu(), new EventRouter.RouteHandler(this.OnExitSelected), false);
		}
		if (this.table.IsAutoPlayOn()) {
			this.eventRouter.A(StringTable.GetString307(), new EventRouter.RouteHandler(this.OnActivateBarSelected), false);
			this.eventRouter.A(StringTable.GetString298(), new EventRouter.RouteHandler(this.OnDeactivateBarSelected), false);
		}
		this.eventRouter.A(StringTable.bmN(), new EventRouter.RouteHandler(this.OnCloseSelected), false);
		PageRequest.LayoutMetrics metrics = base.I().M();
		Dimension? dimension = null;
		// On V() a menu button narrower than bLQ is widened while the router records it, then
		// restored to its saved bounds.
		if (AppEnvironment.V() && this.menuButton.ad() < metrics.bLQ) {
			dimension = new Dimension?(this.menuButton.x());
			this.menuButton.e(metrics.bLQ);
			this.menuButton.g(dimension.Value.COc);
		}
		this.eventRouter.A(this.menuButton, EventRouter.dfu.bPz, null, null, false, true);
		if (dimension != null) {
			this.menuButton.a(dimension.Value);
		}
	}

	/// <summary>
	/// The route handlers only record an action. OnUpdate performs it on its next run, and a second
	/// pick before then overwrites the first.
	/// </summary>
	private bool OnPauseSelected(EventRouter.RouteEvent routeEvent) {
		this.pendingAction = new ScreenAction?(ScreenAction.Pause);
		return true;
	}

	private bool OnResetSelected(EventRouter.RouteEvent routeEvent) {
		this.pendingAction = new ScreenAction?(ScreenAction.Reset);
		return true;
	}

	private bool OnRetrySelected(EventRouter.RouteEvent routeEvent) {
		this.pendingAction = new ScreenAction?(ScreenAction.Retry);
		return true;
	}

	private bool OnExitSelected(EventRouter.RouteEvent routeEvent) {
		this.pendingAction = new ScreenAction?(ScreenAction.Exit);
		return true;
	}

	private bool OnActivateBarSelected(EventRouter.RouteEvent routeEvent) {
		this.pendingAction = new ScreenAction?(ScreenAction.ActivateBar);
		return true;
	}

	private bool OnDeactivateBarSelected(EventRouter.RouteEvent routeEvent) {
		this.pendingAction = new ScreenAction?(ScreenAction.DeactivateBar);
		return true;
	}

	private bool OnCloseSelected(EventRouter.RouteEvent routeEvent) {
		this.pendingAction = new ScreenAction?(ScreenAction.Close);
		return true;
	}

	/// <summary>
	/// Leave(true) resumes the table. PerformExit uses false and then calls g() and
	/// WindowMetrics.c.
	/// </summary>
	private bool PerformClose() {
		this.Leave(true);
		return true;
	}

	private bool PerformExit() {
		this.Leave(false);
		((de)this.table.G().D()).g();
		WindowMetrics.c(this.mainScreen);
		return true;
	}

	private bool PerformActivateBar() {
		this.table.GetHud()?.H()?.a(this.menuButton);
		return true;
	}

	private bool PerformDeactivateBar() {
		this.table.GetHud()?.H()?.B(this.menuButton);
		return true;
	}

	private bool PerformReset() {
		this.table.G().f().d();
		return true;
	}

	/// <summary>
	/// With auto-play on, retry goes straight to the board. Otherwise a confirmation popup defers
	/// it to OnRetryConfirmed.
	/// </summary>
	private bool PerformRetry() {
		if (this.table.IsAutoPlayOn()) {
			this.table.GetHud()?.H()?.A(base.I(), (Board.ckf)null);
			return true;
		}

		base.I().b(StringTable.bmn(), StringTable.bmO(), new PageRequest.PopupCallback(this.OnRetryConfirmed));
		return true;
	}

	/// <summary>
	/// Tears down the route menu before handing interaction back to the table with the given resume
	/// flag.
	/// </summary>
	private void Leave(bool resume = true) {
		this.eventRouter?.A();
		this.eventRouter = null;
		this.table.SetInteractive(true, resume);
	}

	private void PerformPause() {
		this.table.GetCardPassing().C();
	}

	/// <summary>
	/// Changed handlers for the labels. Each passes a prefix string joined with the label's current
	/// text to mainScreen.A.
	/// </summary>
	private void AnnounceClock() {
		this.mainScreen.A($"{StringTable.bmo()}{this.clockLabel?.Ba()}", 2.0, global::Layouts.BG.cwb.bCi, 1f);
	}

	private void AnnounceSecondaryLabel() {
		this.mainScreen.A($"{StringTable.bmP()}{this.secondaryLabel?.Ba()}", 2.0, global::Layouts.BG.cwb.bCi, 1f);
	}

	/// <summary>
	/// index is zero-based and shown one-based. For example, (2, 5) formats 3 and 5. A count of 0
	/// or less shows the fallback string, and nothing happens before the bar exists.
	/// </summary>
	public void SetProgressText(int index, int count) {
		if (this.barButtons == null) {
			return;
		}
		if (count <= 0) {
			this.barButtons[3].A(StringTable.GetString17());
			return;
		}
		this.barButtons[3].A(string.Format(StringTable.bmp(), index + 1, count));
	}

	/// <summary>
	/// Only the bLF popup result leaves and restarts. Any other result does nothing.
	/// </summary>
	private void OnRetryConfirmed(PageRequest.PopupResult result) {
		if (result != PageRequest.PopupResult.bLF) {
			return;
		}
		this.Leave(false);
		this.table.G().D().A(true);
		WindowMetrics.c(this.mainScreen);
	}

	/// <summary>
	/// Dropping every widget reference makes the layout and label methods no-ops until the next
	/// Build. It also restores the 640x480 viewport and clears the player panel tint on V().
	/// </summary>
	public override void ResetState(ActionArgs? args) {
		this.menuButton = null;
		this.secondaryLabel = null;
		this.clockLabel = null;
		this.primaryIcon = null;
		this.overlayIcon = null;
		this.hoverBox = null;
		this.barBackground = null;
		this.barButtons = null;
		this.viewport = this.mainScreen.Yo.d(0, 0, 640, 480);
		this.table.GetDeck().D();
		if (AppEnvironment.V()) {
			this.table.GetPlayerPanel()?.C()?.A((ColourRGB?)null);
		}
		this.table.GetHud()?.h()?.e();
		this.OnShown();
	}

	private enum ScreenAction {
		Close,
		Pause,
		Exit,
		ActivateBar,
		DeactivateBar,
		Reset,
		Retry
	}

	/// <summary>
	/// Carries the shared layout keys and element options for each AddButton call in Build. It also
	/// holds the owner that the click and slot handlers act on.
	/// </summary>
	private sealed class ButtonBinder {
		public bool Failed;
		public string topLayoutKey;
		public string bottomLayoutKey;
		public LayoutBuilder.ElementOptions elementOptions;
		public GameHudScreen owner;

		/// <summary>
		/// A null builder or a null created button sets Failed false and returns null. Callers keep
		/// going, and Build checks Failed once at the end.
		/// </summary>
		internal TextBox AddButton(LayoutBuilder builder, int column, string text, TextBox.ChangedHandler handler = null, int row = 0) {
			if (builder == null) {
				Logger.K(null);
				this.Failed = false;
				return null;
			}
			TextBox ce = builder.A(column, row, text, handler, this.topLayoutKey, StringTable.GetString334(),
				this.bottomLayoutKey, null, false, false, this.elementOptions)?.bQs;
			if (ce == null) {
				this.Failed = false;
				return null;
			}
			return ce;
		}

		internal void OnPrimaryIconClick(TextBox sender) {
			this.owner.GetBoard(true)?.A(this.owner.primaryIcon, false);
		}

		internal void OnOverlayClick(TextBox sender) {
			this.owner.GetBoard(true)?.b(this.owner.overlayIcon);
		}

		/// <summary>
		/// Bar slots 0, 1, 2, 4, 5 and 6 each send a single command to the rules object.
		/// </summary>
		internal void SelectModeOne() {
			this.owner.table.GetHeartsRules().A(HeartsRules.Command.ShowScores, null);
		}

		internal void SelectModeTwo() {
			this.owner.table.GetHeartsRules().A(HeartsRules.Command.AutoPlay, null);
		}

		internal void SelectModeThree() {
			this.owner.table.GetHeartsRules().A(HeartsRules.Command.UndoPass, null);
		}

		internal void SelectModeFour() {
			this.owner.table.GetHeartsRules().A(HeartsRules.Command.Restart, null);
		}

		internal void SelectModeFive() {
			this.owner.table.GetHeartsRules().A(HeartsRules.Command.SortHand, null);
		}

		internal void SelectModeSix() {
			this.owner.table.GetHeartsRules().A(HeartsRules.Command.Hint, null);
		}

		/// <summary>
		/// Slots 7-9 fetch their own button from barButtons by index and hand it back to the rules
		/// with true.
		/// </summary>
		internal void SetSlotSeven() {
			this.owner.table.GetHeartsRules().A(CardListUtil.a<TextBox>(this.owner.barButtons, 7, true, true), true);
		}

		internal void SetSlotEight() {
			this.owner.table.GetHeartsRules().a(CardListUtil.a<TextBox>(this.owner.barButtons, 8, true, true), true);
		}

		internal void SetSlotNine() {
			this.owner.table.GetHeartsRules().B(CardListUtil.a<TextBox>(this.owner.barButtons, 9, true, true), true);
		}
	}
}
