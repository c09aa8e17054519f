/*
 * Shows a card table's rule options and lets the user pick one of five stock presets or edit each
 * option on its own. OnDataChanged chooses a mode from the incoming data, the sticky draft and
 * review flags and the table state, then calls ApplyChoices. ApplyChoices binds each widget to a
 * byte cell of the rule block that CurrentRules returns, and sets which widgets are enabled or
 * dimmed. Change callbacks write widget values back into that block, and OnControlEvent then calls
 * UpdatePresetIndex, which matches the block against the preset table and rebinds the preset
 * chooser when the match changes. Confirm and RequestReset end or reset the session, and
 * BuildSummary renders the rules as text.
 */
using CardGame;
using CardGame2;
using App.Layouts;
using App.Layouts2;
using App.Display;
using App.Packing;
using Layouts;
using StringResources;
using TextBox = CardGame.TextBox;

namespace Dialogs
{
	/// <summary>
	/// Lets the player choose a rules preset or edit each rule option.
	/// </summary>
	public class PresetDialog : App.Layouts2.ResponsiveScreen
	{
		/// <summary>
		/// Holds the summary only while Render fills an item. Render and Confirm clear it again.
		/// </summary>
		string summaryText;
		/// <summary>
		/// The last editable and start flags are stored so that ApplyChoices can be called with
		/// null to reuse them.
		/// </summary>
		bool editable;
		bool allowStart;
		/// <summary>
		/// Both flags are three-state. True keeps OnDataChanged in that mode whatever data arrives,
		/// and it also makes CurrentRules pick the other rule block. Confirm sets them back to
		/// null.
		/// </summary>
		bool? draftMode;
		bool? reviewMode;
		readonly TableController table;

		/// <summary>
		/// These map the help icons to help strings in ShowNotice. Value 9 belongs to StatusIcon,
		/// not to a ValueIcon.
		/// </summary>
		const int HELP_OPTION_1 = 1;
		const int HELP_OPTION_2 = 2;
		const int HELP_OPTION_3 = 3;
		const int HELP_OPTION_4 = 4;
		const int HELP_OPTION_5 = 5;
		const int HELP_OPTION_6 = 6;
		const int HELP_OPTION_7 = 7;
		const int HELP_OPTION_8 = 8;
		const int HELP_OPTION_9 = 9;

		/// <summary>
		/// Entries 0 to 4 line up with PresetTable.Presets. Entry 5 is the name that
		/// FindPresetIndex reports when no preset matches.
		/// </summary>
		readonly string[] presetNames = new string[] {
			StringTable.PresetName1(),
			StringTable.PresetName2(),
			StringTable.PresetName3(),
			StringTable.PresetName4(),
			StringTable.PresetName5(),
			StringTable.PresetCustom()
		};

		/// <summary>
		/// Indexed by Cell2 in BuildSummary, so Cell2 must be 0 or 1 there.
		/// </summary>
		readonly string[] option2Labels = new string[] {
			StringTable.CommonChoiceA(),
			StringTable.Option2Second()
		};

		readonly string helpOption1 = StringTable.HelpOption1();
		readonly string helpOption2 = StringTable.HelpOption2();
		readonly string helpOption3 = StringTable.HelpOption3();

		/// <summary>
		/// Shown in the Cell5 chooser. The parallel option5SummaryLabels array supplies the wording
		/// for the same index in BuildSummary.
		/// </summary>
		readonly string[] option5Labels = new string[] {
			StringTable.CommonChoiceB(),
			StringTable.Option5Second(),
			StringTable.Option5Third()
		};

		readonly string[] option5SummaryLabels = new string[] {
			StringTable.CommonChoiceB(),
			StringTable.Option5SummarySecond(),
			StringTable.Option5SummaryThird()
		};

		readonly string helpOption4 = StringTable.HelpOption4();
		readonly string helpOption5 = StringTable.HelpOption5();

		/// <summary>
		/// Indexed by Cell7, which is bound with BindChoice rather than BindValue.
		/// </summary>
		readonly string[] option7Labels = new string[] {
			StringTable.Option7First(),
			StringTable.Option7Second()
		};

		readonly string helpOption6 = StringTable.HelpOption6();

		/// <summary>
		/// Indexed by Cell8; three entries, so Cell8 must be 0 to 2 when the summary is built.
		/// </summary>
		readonly string[] option8Labels = new string[] {
			StringTable.Option8First(),
			StringTable.CommonChoiceC(),
			StringTable.CommonChoiceD()
		};

		readonly string helpOption7 = StringTable.HelpOption7();

		/// <summary>
		/// Indexed by Cell9; three entries, so Cell9 must be 0 to 2 when the summary is built.
		/// </summary>
		readonly string[] option9Labels = new string[] {
			StringTable.Option9First(),
			StringTable.Option9Second(),
			StringTable.Option9Third()
		};

		readonly string helpOption8 = StringTable.HelpOption8();
		readonly string helpOption9 = StringTable.HelpOption9();

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Dialogs.PresetDialog"/> class.
		/// </summary>
		/// <param name="table">Table controller.</param>
		/// <param name="host">Host context.</param>
		public PresetDialog(TableController table, HostContext host) : base(host)
		{
			this.table = table;
		}

		public override void OnEvent(InputEvent inputEvent)
		{
		}

		/// <summary>
		/// The checks run in a fixed order: draft, review, interactive table, auto-play, then the
		/// default. A true draft flag therefore wins over a review key in the data. With null data
		/// and both flags unset, the table state alone decides the mode.
		/// </summary>
		public override void OnDataChanged(object data)
		{
			if (draftMode == true || data != null && CardUtil.SameText((string)data, StringTable.DraftModeKey())) {
				draftMode = true;
				reviewMode = false;
				ApplyChoices(true, 1, false);
				ActivePanel.SetTitle(StringTable.SpecialModeTitle());
				return;
			}
			if (reviewMode == true || data != null && CardUtil.SameText((string)data, StringTable.ReviewModeKey())) {
				reviewMode = true;
				draftMode = false;
				ApplyChoices(false, 0, false);
				ActivePanel.SetTitle(StringTable.SpecialModeTitle());
				return;
			}
			// When CanInteract is true, the options are shown read-only, the preset appears as
			// plain text and starting is not allowed.
			if (table.CanInteract()) {
				draftMode = false;
				reviewMode = false;
				ApplyChoices(false, 0, false);
				ActivePanel.SetTitle(StringTable.LockedTitle());
				return;
			}
			if (table.IsAutoPlayOn()) {
				draftMode = false;
				reviewMode = false;
				ApplyChoices(true, 1, true);
				ActivePanel.SetTitle(StringTable.AutoPlayTitle());
				return;
			}
			draftMode = false;
			reviewMode = false;
			// Options can be edited only while the rules report no changes. For example, after any
			// edit has been recorded, the screen reopens read-only.
			ApplyChoices(!table.GetHeartsRules().HasChanges(null, false, false), 1, true);
			ActivePanel.SetTitle(StringTable.DefaultTitle());
		}

		/// <summary>
		/// Returns a reference into the preset table's storage, so assignments through it change
		/// the stored rules directly. The block is looked up again on every call, so writes always
		/// reach the block for the current mode.
		/// </summary>
		ref RecordSet.ByteBlock CurrentRules()
		{
			PresetTable presets = table.GetHeartsRules().Presets;
			return ref presets.GetRules(draftMode == true || reviewMode == true);
		}

		/// <summary>
		/// A null flag keeps the stored value. Mode 0 shows the preset name as text, and mode 1
		/// binds the preset chooser. Mode 2 binds the chooser and returns before touching any other
		/// widget, which UpdatePresetIndex relies on.
		/// </summary>
		public void ApplyChoices(bool? editable, sbyte mode, bool? allowStart)
		{
			bool isEditable;
			if (!editable.HasValue) {
				isEditable = this.editable;
			} else {
				isEditable = editable.Value;
				this.editable = isEditable;
			}
			bool canStart;
			if (!allowStart.HasValue) {
				canStart = this.allowStart;
			} else {
				canStart = allowStart.Value;
				this.allowStart = canStart;
			}
			if (ActivePanel != null && ActivePanel.GetLeftButton() != null) {
				TextBox leftButton = ActivePanel.GetLeftButton();
				// The left button shows only on a read-only screen outside the draft and review
				// modes.
				leftButton.SetVisible(!isEditable && reviewMode != true && draftMode != true);
			}
			if (mode != 0) {
				DetailSubtitle.SetChoices(6, presetNames);
				DetailSubtitle.BindChoice<sbyte>(table.GetRoundData(true).Preset.Index, OnPresetChanged, false);
				DetailSubtitle.SetEnabled(isEditable);
				if (mode == 2) {
					return;
				}
			} else {
				DetailSubtitle.SetText(CardListUtil.ElementOrDefault<string>(presetNames, table.GetRoundData(true).Preset.Index, true, true));
				DetailSubtitle.SetEnabled(isEditable);
			}
			ValueCaption1.SetItems(2, option2Labels);
			ValueCaption1.BindValue<sbyte>(CurrentRules().Cell2, OnCell2Changed, false);
			ValueCaption1.SetEnabled(isEditable);
			ValueCaption2.SetChoices(2, StringTable.RuleValueKey());
			ValueCaption2.BindValue<sbyte>(CurrentRules().Cell3, OnCell3Changed, false);
			ValueCaption2.SetEnabled(isEditable);
			ValueCaption3.SetChoices(2, StringTable.RuleValueKey());
			ValueCaption3.BindValue<sbyte>(CurrentRules().Cell4, OnCell4Changed, false);
			// The Cell4 widget is usable only while the Cell3 widget has a nonzero selection. This
			// matches FindPresetIndex and BuildSummary, which both ignore Cell4 when Cell3 is 0.
			ValueCaption3.SetEnabled(isEditable && ValueCaption2.GetSelection() > 0);
			ValueCaption4.SetItems(3, option5Labels);
			ValueCaption4.BindValue<sbyte>(CurrentRules().Cell5, OnCell5Changed, false);
			ValueCaption4.SetEnabled(isEditable);
			ValueCaption5.SetChoices(2, StringTable.RuleValueKey());
			ValueCaption5.BindValue<sbyte>(CurrentRules().Cell6, OnCell6Changed, false);
			ValueCaption5.SetEnabled(isEditable);
			ValueCaption6.SetChoices(2, option7Labels);
			ValueCaption6.BindChoice<sbyte>(CurrentRules().Cell7, OnCell7Changed, false);
			ValueCaption6.SetEnabled(isEditable);
			ValueCaption7.SetItems(3, option8Labels);
			ValueCaption7.BindValue<sbyte>(CurrentRules().Cell8, OnCell8Changed, false);
			ValueCaption7.SetEnabled(isEditable);
			ValueCaption8.SetItems(3, option9Labels);
			ValueCaption8.BindValue<sbyte>(CurrentRules().Cell9, OnCell9Changed, false);
			ValueCaption8.SetEnabled(isEditable);
			// Must follow the Cell2 binding, because BindSlots picks the Cell1 label set from
			// Cell2.
			BindSlots(SubtitleCaption);
			// The start widget works only when the screen is editable and starting is allowed.
			SubtitleCaption.SetEnabled(isEditable & canStart);
			ValueCaption1.SetDimmed(!isEditable);
			ValueCaption2.SetDimmed(!isEditable);
			ValueCaption3.SetDimmed(!isEditable);
			ValueCaption4.SetDimmed(!isEditable);
			ValueCaption5.SetDimmed(!isEditable);
			ValueCaption7.SetDimmed(!isEditable);
			ValueCaption8.SetDimmed(!isEditable);
			SubtitleCaption.SetDimmed(!isEditable || !canStart);
			DetailSubtitle.Refresh();
			ValueCaption1.Refresh();
			ValueCaption2.Refresh();
			ValueCaption3.Refresh();
			ValueCaption4.Refresh();
			ValueCaption5.Refresh();
			ValueCaption6.Refresh();
			ValueCaption7.Refresh();
			ValueCaption8.Refresh();
			SubtitleCaption.Refresh();
			ActivePanel.Arrange();
			// This may call ApplyChoices again with mode 2. That call returns early, so the
			// recursion stops after one level.
			UpdatePresetIndex();
			FooterLabel?.Hide();
			// With wide buttons on desktop, WideCaption confirms and WideLabel resets, both sized
			// from the main menu layout. The reset control is collapsed when the left button is
			// hidden or a special mode is active, and the panel's own side buttons are hidden.
			if (table.GetMainMenu().UserSettings.UseWideButtons && AppEnvironment.IsDesktop()) {
				App.Display.MainMenuScreen.LayoutMetrics metrics = App.Display.MainMenuScreen.GetLayout(Layout);
				WideLabel.SetSize(metrics.ButtonWidth, metrics.ButtonHeight);
				WideCaption.SetSize(metrics.ButtonWidth, metrics.ButtonHeight);
				WideCaption.Show();
				WideCaption.Focus();
				if (!(ActivePanel.GetLeftButton()?.IsVisible ?? false) || draftMode == true || reviewMode == true) {
					WideLabel.Hide();
					WideCaption.Collapse();
				}
				ActivePanel.GetLeftButton()?.Hide();
				ActivePanel.GetRightButton()?.Hide();
			} else {
				WideLabel?.Hide();
				WideCaption?.Hide();
			}
			ActivePanel.Invalidate();
			// The fade uses the player's animation speed setting.
			ActivePanel.FadeIn(table.GetMainMenu().UserSettings.AnimationSpeed, 0.1, false, 4f, false);
		}

		/// <summary>
		/// Binds Cell1 to the given widget after checking that it lies in 0 to 2. Any other value
		/// is logged and replaced by 2. For example, a stored 5 becomes 2. The label set depends on
		/// whether Cell2 is above 0.
		/// </summary>
		public void BindSlots(TextBox slot)
		{
			if (slot == null) {
				Logger.Warn(StringTable.MissingWidget());
				return;
			}
			if (CurrentRules().Cell1 < 0 || CurrentRules().Cell1 >= 3) {
				Logger.Warn(StringTable.InvalidRuleValue() + CurrentRules().Cell1.ToString() + StringTable.GetString39());
				CurrentRules().Cell1 = 2;
			}
			if (CurrentRules().Cell2 > 0) {
				slot.SetItems(3, PresetTable.AlternateCell1Labels);
			} else {
				slot.SetItems(3, PresetTable.DefaultCell1Labels);
			}
			slot.BindValue<sbyte>(CurrentRules().Cell1, OnCell1Changed, false);
		}

		/// <summary>
		/// Accept and cancel actions are tested first, so any widget that reports an accept action
		/// confirms the screen. Returns false only for widgets not listed here.
		/// </summary>
		public override bool OnControlEvent(TextBox widget, TextBox.EditRecord record)
		{
			if ((object)widget == WideCaption || widget.IsAcceptAction()) {
				Confirm();
			} else if ((object)widget == WideLabel || widget.IsCancelAction()) {
				RequestReset();
			} else if ((object)widget == DetailSubtitle) {
				ApplyPreset(record);
			} else if ((object)widget == DetailIcon) {
				ShowDetailHelp();
			} else if ((object)widget == ValueIcon1) {
				ShowNotice(HELP_OPTION_1);
			} else if ((object)widget == ValueIcon2) {
				ShowNotice(HELP_OPTION_2);
			} else if ((object)widget == ValueIcon3) {
				ShowNotice(HELP_OPTION_3);
			} else if ((object)widget == ValueIcon4) {
				ShowNotice(HELP_OPTION_4);
			} else if ((object)widget == ValueIcon5) {
				ShowNotice(HELP_OPTION_5);
			} else if ((object)widget == ValueIcon6) {
				ShowNotice(HELP_OPTION_6);
			} else if ((object)widget == ValueIcon7) {
				ShowNotice(HELP_OPTION_7);
			} else if ((object)widget == ValueIcon8) {
				ShowNotice(HELP_OPTION_8);
			} else if ((object)widget == StatusIcon) {
				ShowNotice(HELP_OPTION_9);
			} else if ((object)widget == ValueCaption1) {
				// Cell2 decides the label set for Cell1, so the slot is bound again before the
				// preset match is rechecked.
				BindSlots(SubtitleCaption);
				UpdatePresetIndex();
			} else if ((object)widget == ValueCaption2) {
				// A full refresh is needed because the Cell4 widget's enabled state follows this
				// selection.
				ApplyChoices(null, 0, null);
				UpdatePresetIndex();
			} else if ((object)widget == ValueCaption3) {
				UpdatePresetIndex();
			} else if ((object)widget == ValueCaption4) {
				UpdatePresetIndex();
			} else if ((object)widget == ValueCaption5) {
				UpdatePresetIndex();
			} else if ((object)widget == ValueCaption6) {
				UpdatePresetIndex();
			} else if ((object)widget == ValueCaption7) {
				UpdatePresetIndex();
			} else if ((object)widget == ValueCaption8) {
				UpdatePresetIndex();
			} else {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Copies cells 2 to 9 of the selected stock preset into the current rules, leaving Cell1
		/// untouched. Records whose Kind is 0 are ignored. An index of 5 or outside 0 to 4 leaves
		/// the rules unchanged. Afterwards ApplyChoices runs in mode 0, which shows the preset name
		/// as text.
		/// </summary>
		void ApplyPreset(TextBox.EditRecord record)
		{
			if (record != null && record.Kind == 0) {
				return;
			}
			ref RecordSet.ByteBlock rules = ref CurrentRules();
			RoundContext.PresetData preset = table.GetRoundData(true)?.Preset;
			if (preset == null) {
				Logger.Error(null);
				return;
			}
			if (preset.Index >= 0 && preset.Index < 5) {
				ref RecordSet.ByteBlock source = ref PresetTable.Presets[preset.Index];
				rules.Cell2 = source.Cell2;
				rules.Cell3 = source.Cell3;
				rules.Cell4 = source.Cell4;
				rules.Cell5 = source.Cell5;
				rules.Cell6 = source.Cell6;
				rules.Cell7 = source.Cell7;
				rules.Cell8 = source.Cell8;
				rules.Cell9 = source.Cell9;
				ApplyChoices(null, 0, null);
				return;
			}
		}

		void ShowDetailHelp()
		{
			PopupHost.ShowInfo(StringTable.PresetHelp());
		}

		/// <summary>
		/// The chooser is rebound only when the matched index actually changes, which keeps edits
		/// from redrawing it each time.
		/// </summary>
		void UpdatePresetIndex()
		{
			sbyte index = FindPresetIndex();
			if (table.GetRoundData(true).Preset.Index != index) {
				table.GetRoundData(true).Preset.Index = index;
				ApplyChoices(null, 2, null);
			}
		}

		/// <summary>
		/// Returns the first preset, in order 0 to 4, whose cells 2 to 9 equal the current rules.
		/// Cell1 is never compared, and Cell4 is compared only when Cell3 is nonzero. For example,
		/// rules equal to preset 3 except for Cell4, with Cell3 at 0, give 3. No match gives 5.
		/// </summary>
		sbyte FindPresetIndex()
		{
			ref RecordSet.ByteBlock rules = ref CurrentRules();
			for (sbyte i = 0; i < 5; i++) {
				ref RecordSet.ByteBlock preset = ref PresetTable.Presets[i];
				if (rules.Cell2 == preset.Cell2 && rules.Cell3 == preset.Cell3) {
					if (rules.Cell3 == 0 || rules.Cell4 == preset.Cell4) {
						if (rules.Cell5 == preset.Cell5 && rules.Cell6 == preset.Cell6 && rules.Cell7 == preset.Cell7 && rules.Cell8 == preset.Cell8 && rules.Cell9 == preset.Cell9) {
							return i;
						}
					}
				}
			}
			return 5;
		}

		/// <summary>
		/// Numbers outside 1 to 9 show nothing.
		/// </summary>
		public void ShowNotice(sbyte notice)
		{
			switch (notice) {
			default:
				return;
			case HELP_OPTION_1:
				PopupHost.ShowInfo(helpOption1);
				return;
			case HELP_OPTION_2:
				PopupHost.ShowInfo(helpOption2);
				return;
			case HELP_OPTION_3:
				PopupHost.ShowInfo(helpOption3);
				return;
			case HELP_OPTION_4:
				PopupHost.ShowInfo(helpOption4);
				return;
			case HELP_OPTION_5:
				PopupHost.ShowInfo(helpOption5);
				return;
			case HELP_OPTION_6:
				PopupHost.ShowInfo(helpOption6);
				return;
			case HELP_OPTION_7:
				PopupHost.ShowInfo(helpOption7);
				return;
			case HELP_OPTION_8:
				PopupHost.ShowInfo(helpOption8);
				return;
			case HELP_OPTION_9:
				PopupHost.ShowInfo(helpOption9);
				return;
			}
		}

		/// <summary>
		/// Opens a popup and binds Cell1 to its input field, with the same range check that
		/// BindSlots applies.
		/// </summary>
		public void OpenPanel()
		{
			PopupHost.Open(StringTable.PanelTitle(), null, null, StringTable.PanelText(), 300f, 210f, 1, 0, false, null);
			BindSlots(PopupHost.GetInputField());
		}
		public void d() => OpenPanel();

		/// <summary>
		/// Sets the scale and two black shadows, clears the item, then fills it with the formatted
		/// summary. The field holds the text only for the duration of this call.
		/// </summary>
		public void Render(ImageItem item)
		{
			if (item == null) {
				Logger.Warn(StringTable.MissingWidget());
				return;
			}
			item.SetScale(0.9f);
			item.SetShadow(1, Engine.Colour.Black, 0.7f, 1f);
			item.SetShadow(2, Engine.Colour.Black, 0.9f, 1f);
			item.Clear();
			summaryText = null;
			summaryText = BuildSummary(true);
			if (summaryText != null) {
				item.SetText(summaryText);
				summaryText = null;
				return;
			}
			item.SetText(null);
		}
		public void A(ImageItem item) => Render(item);

		/// <summary>
		/// Refused with a warning during auto-play or the playing phase. Confirmation is asked only
		/// when the rules have changes; otherwise the reset goes ahead at once.
		/// </summary>
		void RequestReset()
		{
			if (table.IsAutoPlayOn() || table.IsPlayingPhase()) {
				Logger.Warn(StringTable.GetString223());
				return;
			}
			if (table.GetHeartsRules().HasChanges(null, false, false)) {
				PopupHost.Ask(null, StringTable.ResetQuestion(), OnResetAnswered);
				return;
			}
			OnResetAnswered(PageRequest.PopupResult.Confirmed);
		}

		/// <summary>
		/// Any answer other than Confirmed does nothing. Afterwards OnDataChanged runs with null
		/// data, so only the mode flags and the table state choose how the screen reappears.
		/// </summary>
		void OnResetAnswered(PageRequest.PopupResult result)
		{
			if (result != PageRequest.PopupResult.Confirmed) {
				return;
			}
			table.GetHeartsRules().Restore(null, false);
			((PageBase)this).OnDataChanged(null);
		}

		/// <summary>
		/// Each path clears both mode flags, so the next OnDataChanged starts again from its data.
		/// Draft mode stores and saves the rules, review mode reloads the profile, and auto-play
		/// continues only in the setup flow.
		/// </summary>
		void Confirm()
		{
			if (draftMode == true) {
				// This must run before the flags are cleared, because CurrentRules uses draftMode
				// to choose which block to serialize.
				table.GetHost().GetProfile().GetSettings().CustomRules = CoreHelpers.ProtoSerialize<RecordSet.ByteBlock>(CurrentRules(), true);
				draftMode = null;
				reviewMode = null;
				PopupHost.Close();
				table.GetHost().GetProfile().Save(false);
				return;
			}
			if (reviewMode == true) {
				draftMode = null;
				reviewMode = null;
				PopupHost.Close();
				table.GetHost().GetProfile().Reload();
				return;
			}
			if (table.IsAutoPlayOn()) {
				if (((HostContext)table.GetHost()).GetFlow() == FlowController.Setup) {
					draftMode = null;
					reviewMode = null;
					PopupHost.Close();
					table.GetHost().GetNavigator().Continue();
					return;
				}
				Logger.Warn(string.Format(StringTable.UnexpectedFlow(), ((HostContext)table.GetHost()).GetFlow()));
				draftMode = null;
				reviewMode = null;
				PopupHost.Close();
				return;
			}
			summaryText = null;
			draftMode = null;
			reviewMode = null;
			PopupHost.Close();
		}

		/// <summary>
		/// Builds one line per rule from the current block, using tagged prefixes when formatted is
		/// true. The option labels are read by array index, so every cell must lie within its
		/// array. The Cell4 line appears only when Cell3 is nonzero.
		/// </summary>
		public string BuildSummary(bool formatted)
		{
			string linePrefix = StringTable.GetString17();
			string valuePrefix = StringTable.GetString17();
			string idPrefix = StringTable.GetString17();
			string lineEnd = StringTable.NewLine();
			if (formatted) {
				linePrefix = StringTable.SummaryLineTag();
				if (AppEnvironment.IsMobile()) {
					valuePrefix = StringTable.SummaryValueTagMobile();
				} else {
					valuePrefix = StringTable.SummaryValueTag();
				}
				idPrefix = StringTable.SummaryValueTag();
				lineEnd = StringTable.NewLine();
			}
			ref RecordSet.ByteBlock rules = ref CurrentRules();
			string text = StringTable.GetString17();
			if (formatted) {
				text = text + linePrefix + StringTable.SummaryVersionLabel() + idPrefix + table.GetHeartsRules().Presets.GetId().ToString() + StringTable.GetString200() + lineEnd;
			} else {
				text = text + linePrefix + StringTable.SummaryVersionLabel() + idPrefix + table.GetHeartsRules().Presets.GetId().ToString() + lineEnd;
			}
			text = text + linePrefix + idPrefix + lineEnd;
			text = text + linePrefix + StringTable.SummaryPresetLabel() + idPrefix + presetNames[FindPresetIndex()] + lineEnd;
			text = text + linePrefix + idPrefix + lineEnd;
			text = text + linePrefix + StringTable.SummaryOption2Label() + valuePrefix + option2Labels[rules.Cell2] + lineEnd;
			text = text + linePrefix + StringTable.SummaryOption3Label() + valuePrefix + Localization.GetIndexed(StringTable.RuleValueKey(), rules.Cell3)?.ToString() + lineEnd;
			if (rules.Cell3 != 0) {
				text = text + linePrefix + StringTable.SummaryOption4Label() + valuePrefix + Localization.GetIndexed(StringTable.RuleValueKey(), rules.Cell4)?.ToString() + lineEnd;
			}
			text = text + linePrefix + StringTable.SummaryOption5Label() + valuePrefix + option5SummaryLabels[rules.Cell5] + lineEnd;
			text = text + linePrefix + StringTable.SummaryOption6Label() + valuePrefix + Localization.GetIndexed(StringTable.RuleValueKey(), rules.Cell6)?.ToString() + lineEnd;
			text = text + linePrefix + StringTable.SummaryOption7Label() + valuePrefix + option7Labels[rules.Cell7] + lineEnd;
			text = text + linePrefix + StringTable.SummaryOption8Label() + valuePrefix + option8Labels[rules.Cell8] + lineEnd;
			text = text + linePrefix + StringTable.SummaryOption9Label() + valuePrefix + option9Labels[rules.Cell9] + lineEnd;
			// Each pass drops one character when the text ends with the line end, at most twice.
			for (int n = 0; n < 2; n++) {
				if (text.EndsWith(StringTable.NewLine())) {
					text = text.Substring(0, text.Length - 1);
				}
			}
			return text;
		}

		public override void OnUpdate()
		{
		}

		/// <summary>
		/// The preset chooser writes its index straight into the round data. The next
		/// UpdatePresetIndex may overwrite it.
		/// </summary>
		void OnPresetChanged(TextBox box)
		{
			table.GetRoundData(true).Preset.Index = box.GetChoiceValue();
		}

		void OnCell2Changed(TextBox box)
		{
			CurrentRules().Cell2 = box.GetSelectedValue();
		}

		void OnCell3Changed(TextBox box)
		{
			CurrentRules().Cell3 = box.GetSelectedValue();
		}

		void OnCell4Changed(TextBox box)
		{
			CurrentRules().Cell4 = box.GetSelectedValue();
		}

		void OnCell5Changed(TextBox box)
		{
			CurrentRules().Cell5 = box.GetSelectedValue();
		}

		void OnCell6Changed(TextBox box)
		{
			CurrentRules().Cell6 = box.GetSelectedValue();
		}

		/// <summary>
		/// Cell7 reads the choice value because its widget is bound with BindChoice.
		/// </summary>
		void OnCell7Changed(TextBox box)
		{
			CurrentRules().Cell7 = box.GetChoiceValue();
		}

		void OnCell8Changed(TextBox box)
		{
			CurrentRules().Cell8 = box.GetSelectedValue();
		}

		void OnCell9Changed(TextBox box)
		{
			CurrentRules().Cell9 = box.GetSelectedValue();
		}

		/// <summary>
		/// Written from the SubtitleCaption slot or the popup input field, depending on which
		/// widget BindSlots bound.
		/// </summary>
		void OnCell1Changed(TextBox box)
		{
			CurrentRules().Cell1 = box.GetSelectedValue();
		}
	}
}
