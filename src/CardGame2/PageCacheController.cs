/*
 * Builds a modal competition-setup screen over the session's AI controller, with a start button
 * row, a form of competition-type and round-count selectors, a disabled options button and a
 * summary label. Selector callbacks go through a private EntryState, which writes each choice
 * straight onto the controller and rewrites the summary label. Start runs the controller's checks
 * in order, fires a one-shot completion callback, then navigates to the play screen. Selections
 * only update the summary once Build has finished, because the summary cell is stored at the end
 * of Build.
 */
using App.Chat;
using App.Display;
using App.Packing;
using CardGame;
using Layouts;
using StringResources;
using System;
using GameSession = CardGame.TableController;

namespace CardGame2
{
	public class PageCacheController : ScreenBase
	{
		private readonly GameSession session;
		private Action completedCallback;

		public PageCacheController(GameSession session, HostContext context, ActionArgs args) : base(context, args)
		{
			this.session = session;
		}

		public override ScreenBase.ScreenOptions GetOptions()
		{
			return new ScreenBase.ScreenOptions()
			{
				IsModal = true,
				Columns = 3,
				Rows = 3,
				Title = StringTable.GetCompetitionSetupTitle(),
				ShowCloseButton = true
			};
		}

		public override bool Build(LayoutBuilder layout)
		{
			EntryState state = new EntryState();

			state.Entry = null;
			state.Setting = session.GetController();
			if (state.Setting == null)
			{
				return false;
			}

			// A round count below 3 is reset to Standard with 4 rounds, so the round-count
			// selector index computed below (RoundCount - 3) is not negative.
			if (state.Setting.RoundCount < 3)
			{
				state.Setting.Competition = AiController.CompetitionType.Standard;
				state.Setting.RoundCount = 4;
			}

			string textStyle;
			// The compact text style is used only when the device layout is Unset.
			if (GetHost().GetDeviceProfile().IsLayout(DeviceProfile.Layout.Unset))
			{
				textStyle = StringTable.GetCompactTextStyle();
			}
			else
			{
				textStyle = StringTable.GetString335();
			}

			layout.Reset();
			layout.ResetSizes();
			layout.SetRowWeight(1, 10f);
			layout.SetColumnWeight(2, 0f);
			LayoutBuilder buttonRow = layout.AddGrid(0, 2, 3, 1, LayoutBuilder.WithMargin(3));
			// Fixed 60-unit outer columns around a relative middle column place the start button,
			// added in column 1, between equal margins.
			buttonRow.SetFixedColumn(0, 60f);
			buttonRow.SetRelativeColumn(1, 1f);
			buttonRow.SetFixedColumn(2, 60f);

			int column = 1;
			int row = 0;
			string startText = StringTable.GetStartText();
			LayoutBuilder form;
			LayoutBuilder.ElementOptions buttonOptions = new LayoutBuilder.ElementOptions()
			{
				Width = 100,
			};
			buttonRow.AddButton(column, row, startText, OnStartClicked, StringTable.GetButtonStyle(), StringTable.GetString334(), StringTable.GetString335(), null, false, true, buttonOptions);
			form = layout.AddGrid(0, 0, 2, 4, LayoutBuilder.WithMargin(3));
			form.ResetSizes();
			form.SetColumnWeight(0, 0f);
			form.SetColumnWeight(1, 0f);
			form.SetColumnAlignment(0, LayoutBuilder.Alignment.Right);
			form.FitColumn(0);
			form.FitColumn(1);
			form.AddLabel(0, 0, StringTable.GetCompetitionTypeLabel(), StringTable.GetLabelStyle(), StringTable.GetString334(), textStyle);
			// SetCompetitionType casts the selected index directly to CompetitionType, so the
			// order of this list and the enum's underlying values must agree.
			form.AddSelector<sbyte>(1, 0,
				new string[] { AiController.CompetitionType.Sprint.ToString(), AiController.CompetitionType.Standard.ToString(), AiController.CompetitionType.Marathon.ToString() },
				(sbyte)state.Setting.Competition, state.SetCompetitionType,
				StringTable.GetButtonStyle(), StringTable.GetString334(), textStyle, null,
				() => Logger.Info(StringTable.GetCompetitionTypeHelp()), null, true);
			form.AddLabel(0, 1, StringTable.GetRoundCountLabel(), StringTable.GetLabelStyle(), StringTable.GetString334(), textStyle);
			// Index 0 means 3 rounds and index 1 means 4. For example, RoundCount 4 starts at
			// index 1, and SetRoundCount adds 3 back to the index.
			form.AddSelector<sbyte>(1, 1,
				new string[] { StringTable.GetThreeRoundsText(), StringTable.GetFourRoundsText() },
				(sbyte)(state.Setting.RoundCount - 3), state.SetRoundCount,
				StringTable.GetButtonStyle(), StringTable.GetString334(), textStyle, null,
				() => Logger.Info(StringTable.GetRoundCountHelp()), null, false);
			form.AddLabel(0, 2, StringTable.GetOptionsLabel(), StringTable.GetLabelStyle(), StringTable.GetString334(), textStyle);
			// The options button is wired to OnOptionsClicked but disabled as soon as it is
			// created.
			form.AddButton(1, 2, StringTable.GetOptionsText(), OnOptionsClicked, StringTable.GetButtonStyle(), StringTable.GetString334(), textStyle, null, false, false, null)
				?.Control?.Disable();
			// Entry is set last. Until then, Refresh skips the label through its null checks.
			state.Entry = form.AddLabel(0, 3, state.GetLabel(), StringTable.GetLabelStyle(), StringTable.GetString334(), StringTable.GetSummaryStyle(), Font.Palette.Muted, null, LayoutBuilder.WithMargin(2));
			GetPanel(true)?.PerformLayout();
			return true;
		}

		public override void OnDataChanged(object state)
		{
			Panel panel = GetPanel(true);
			if (panel == null)
			{
				return;
			}

			// The panel is dimmed only when DimBackground is explicitly true. A missing main menu
			// or missing settings counts as false.
			panel.Fade(session.MainMenu?.UserSettings?.DimBackground == true, 0.1, false, 1f, false);
		}

		public void SetCompletedCallback(Action callback)
		{
			completedCallback = callback;
		}

		/// <summary>
		/// The controller checks run in order: settings, players, readiness. The first one that
		/// fails returns and leaves this screen open.
		/// </summary>
		private void OnStartClicked()
		{
			AiController controller = session.GetController();
			if (controller == null)
			{
				return;
			}

			if (!controller.CheckSettings())
			{
				return;
			}

			if (!controller.CheckPlayers())
			{
				return;
			}

			if (!controller.CheckReady())
			{
				return;
			}

			if (completedCallback != null)
			{
				completedCallback();
				// The callback is cleared after it is invoked, so repeated start clicks fire it at
				// most once.
				completedCallback = null;
			}

			Navigate(GameSession.PlayScreenId, null);
		}

		private void OnOptionsClicked()
		{
			session.GetController()?.ShowOptions(this, null);
		}

		public override void ResetState(ActionArgs? args)
		{
		}

		/// <summary>
		/// Holds the controller being edited and the summary label cell, so the selector callbacks
		/// can update both.
		/// </summary>
		private sealed class EntryState
		{
			public AiController Setting;
			public LayoutBuilder.Cell Entry;

			public void SetCompetitionType(TextBox box)
			{
				Setting.Competition = (AiController.CompetitionType)box.GetSelectedIndex();
				Refresh();
			}

			public void SetRoundCount(TextBox box)
			{
				Setting.RoundCount = (sbyte)(box.GetSelectedIndex() + 3);
				Refresh();
			}

			public void Refresh()
			{
				Entry?.Control?.SetWrapping(true);
				Entry?.Control?.SetText(GetLabel());
			}

			/// <summary>
			/// Chooses one of six summaries: first on whether RoundCount is 4, then Sprint,
			/// Standard, or anything else as Marathon. For example, 3 rounds with Standard gives
			/// the standard three-round summary.
			/// </summary>
			public string GetLabel()
			{
				if (Setting.RoundCount == 4)
				{
					if (Setting.Competition == AiController.CompetitionType.Sprint)
					{
						return StringTable.GetSprintFourRoundsSummary();
					}

					if (Setting.Competition == AiController.CompetitionType.Standard)
					{
						return StringTable.GetStandardFourRoundsSummary();
					}

					return StringTable.GetMarathonFourRoundsSummary();
				}

				if (Setting.Competition == AiController.CompetitionType.Sprint)
				{
					return StringTable.GetSprintThreeRoundsSummary();
				}

				if (Setting.Competition == AiController.CompetitionType.Standard)
				{
					return StringTable.GetStandardThreeRoundsSummary();
				}

				return StringTable.GetMarathonThreeRoundsSummary();
			}
		}
	}
}
